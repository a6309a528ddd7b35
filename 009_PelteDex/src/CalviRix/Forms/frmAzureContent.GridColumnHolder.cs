/*
 * Wraps one DevExpress grid column in a private reference object nested in the form, with the
 * platform-compatibility and naming-style analyzer warnings turned off for the file.
 */
#pragma warning disable CA1416
#pragma warning disable IDE1006

#region Namespaces

using CalviRix.Classes;
using CalviRix.Classes.SupportingClasses;
using AzureBlobRestAPI.DataTypes.Classes;
using AIIMSConstants;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes.DataSource;
using DevExpress.Spreadsheet;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraDialogs;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using log4net;
using Newtonsoft.Json;
using Simplifynet;
using System.IO;
using AzureBlobRestAPI;
using DevExpress.XtraRichEdit;
using DevExpress.Fonts.Native;
using Microsoft.Azure.Storage.Blob;
using DevExpress.XtraEditors.Controls;
using Path = System.IO.Path;
using DuoVia.FuzzyStrings;

#endregion

namespace CalviRix.Forms
{
  public partial class frmAzureContent : RibbonForm
  {
    private sealed class GridColumnHolder
    {
      /// <summary>
      /// Public and not readonly, so the wrapped column can be swapped after construction, and
      /// every holder of the same instance sees the new column.
      /// </summary>
      public GridColumn Column;

      /// <summary>
      /// Stores the given column as is, with no null check, so Column can start out null.
      /// </summary>
      public GridColumnHolder(GridColumn column)
      {
        this.Column = column;
      }
    }
  }
}

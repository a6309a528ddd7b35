/*
 * Event handlers for the form's tree list and grid view that tint an in-place cell editor amber
 * once it opens, so the cell being edited stands out. Both use the same color.
 */
using PelteDex.AxisElementParameter.Functions;
using PelteDex.AxisLogger;
using PelteDex.RenraBex;
using PelteDex.RenraBex.Functions;
using PelteDex.AxisResources.Classes;
using PelteDex.AxisResources.Enums;
using PelteDex.AxisRoom;
using PelteDex.AxisSQLite;
using PelteDex.AxisSQLite.Classes;
using PelteDex.AxisUtilities;
using TelnoBex;
using TelnoBex.Classes;
using TelnoBex.PIAAPI.Classes;
using AxisWindow.AxisProductBrowser.Functions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DuoVia.FuzzyStrings;
using Simplifynet;
using Simplifynet.Preprocessing;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelteDex.ZalbeNo
{
    public partial class ZalbeNo : RibbonForm
    {
        /// <summary>
        /// Runs after the tree list has shown its editor, so ActiveEditor is already set here. It
        /// reads the form's productTree field rather than the sender.
        /// </summary>
        private void treeListFamilySymbols_ShownEditor(object sender, EventArgs e)
        {
            this.productTree.ActiveEditor.BackColor = System.Drawing.Color.FromArgb(255, 204, 51);
        }

        /// <summary>
        /// Gives the grid the same treatment. It reads gridView's ActiveEditor, which exists only
        /// while an editor is open, and applies the same RGB (255, 204, 51).
        /// </summary>
        private void gridViewFamilySymbols_ShownEditor(object sender, EventArgs e)
        {
            this.gridView.ActiveEditor.BackColor = System.Drawing.Color.FromArgb(255, 204, 51);
        }
    }
}

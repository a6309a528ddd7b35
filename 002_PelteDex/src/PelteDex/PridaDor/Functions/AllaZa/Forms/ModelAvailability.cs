/*
 * Availability states for a model: Available, ComingSoon or Unknown. Available is value zero, so
 * it is what an unset field of this type holds, not Unknown.
 */
using System.Windows.Forms;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Autodesk.Revit.DB;
using DevExpress.XtraSplashScreen;
using log4net;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public enum ModelAvailability
    {
        Available,
        ComingSoon,
        Unknown
    }

}

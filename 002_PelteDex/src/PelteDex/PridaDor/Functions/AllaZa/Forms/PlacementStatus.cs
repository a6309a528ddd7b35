/*
 * Two-state placement flag, Placed or NotPlaced. Placed is value zero, so it is the default of an
 * unset field of this type.
 */
using System.Windows.Forms;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Functions;
using DevExpress.XtraSplashScreen;
using log4net;


namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public enum PlacementStatus
    {
        Placed,
        NotPlaced
    }
}

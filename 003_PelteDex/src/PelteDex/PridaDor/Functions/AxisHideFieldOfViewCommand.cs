/*
 * Revit external command that hides field-of-view and related elements in the active view. Two id
 * lists from HelperFunctions are merged and filtered to those the view can hide. They are then
 * hidden inside a single transaction that runs only when something is left to hide. Errors are
 * stored in ErrorMessage, shown and logged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.UI;
using PelteDex.RenraBex.Functions;
using DevExpress.XtraEditors;
using log4net;
using RevitToolkit.External;
using RevitToolkit.External.UI;
using Document = Autodesk.Revit.DB.Document;
using View = Autodesk.Revit.DB.View;

// ReSharper disable InconsistentNaming
// ReSharper disable RedundantAssignment
// ReSharper disable FunctionRecursiveOnAllPaths
namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisHideFieldOfViewCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public override void Execute()
        {
            var data = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin();
            _doc = data.Application.ActiveUIDocument;
            var document = _doc.Document;
            var Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            Logger.Info("Hide Field Of View");
            Telemetry.Show2("Hide Field Of View", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

            View activeView = data.Application.ActiveUIDocument.ActiveView;
            try
            {
                // Both collectors look at the active view; the second list is appended to the
                // first, which is changed in place.
                var allIds = HelperFunctions.CollectFOVids(_doc, activeView);
                var others = HelperFunctions.CollectFOXids(_doc, activeView);
                allIds.AddRange(others);
                // Filtering first keeps ids the view cannot hide out of HideElements.
                var visibleIds = HelperFunctions.GetCanHideElementIds(activeView, allIds);
                // With nothing left to hide, no transaction is started and the model is untouched.
                if (visibleIds.Count > 0)
                {
                    // Manual transaction mode requires the command to open its own transaction
                    // before changing view visibility; if Commit is not reached, disposing the
                    // transaction at the end of the block rolls it back.
                    using var transaction = new Transaction(_doc.Document, "Hide FOV & FOX");
                    transaction.Start();
                    activeView.HideElements(visibleIds);
                    transaction.Commit();
                }
            }
            catch (Exception e)
            {
                ErrorMessage = e.Message;
                XtraMessageBox.Show("Exception" + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + @"\n" + e.Message, "EXCEPTION", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Logger.Error(e.Message, e);
            }

            return;
        }
    }
}

/*
 * Revit external command that unhides field-of-view and related elements in the active view. The
 * two id lists from HelperFunctions are merged and reduced to those currently hidden. They are
 * then unhidden in one transaction that runs only when at least one is hidden. Errors are stored
 * in ErrorMessage, shown and logged.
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
    public class AxisShowFieldOfViewCommand : ExternalCommand
    {
        public UIDocument _doc = null;

        public override void Execute()
        {
            var data = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin();
            _doc = data.Application.ActiveUIDocument;
            var document = _doc.Document;
            var Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            Logger.Info("Show Field Of View");
            Telemetry.Show2("Show Field Of View", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName +"."+ MethodBase.GetCurrentMethod()?.Name, null, null);

            View activeView = data.Application.ActiveUIDocument.ActiveView;
            try
            {
                var allIds      = HelperFunctions.CollectFOVids(_doc, activeView);
                var others      = HelperFunctions.CollectFOXids(_doc, activeView);
                // The second list is appended to the first, which is changed in place.
                allIds.AddRange(others);
                // Only ids now hidden in the view are kept, so UnhideElements gets no element that
                // is already visible.
                var hiddenIds   = HelperFunctions.GetHiddenElementIds(activeView, allIds);
                // When nothing is hidden, no transaction is started and the model is untouched.
                if (hiddenIds.Count > 0 )
                {
                    // The command opens its own transaction because Manual transaction mode gives
                    // it none; if Commit is not reached, disposing it rolls the change back.
                    using var transaction = new Transaction(_doc.Document, "Show FOV & FOX");
                    transaction.Start();
                    activeView.UnhideElements(hiddenIds);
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

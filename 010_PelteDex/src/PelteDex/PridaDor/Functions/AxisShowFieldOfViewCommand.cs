/*
 * Shows the field-of-view elements again in the active view for the Revit user, mirroring the hide
 * command. It gathers ids from CollectFOVids and CollectFOXids with "Focus Area", keeps those the
 * view reports as hidden, and unhides them in one transaction. Any exception puts its text in
 * message and returns Failed.
 */
using PelteDex.PridaDor;
using PelteDex.BelvoNiaActions.Functions;
using AxisRevitLibrary.HelperClasses;
using DevExpress.XtraEditors;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.PridaDor.Functions

{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisShowFieldOfViewCommand : IExternalCommand
    {
        public UIDocument _doc = null;
        public AxisShowFieldOfViewCommand() { }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document _model = commandData.Application.ActiveUIDocument.Document;
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Show field of View");
            Logger.SendTelemetry("Show field of View", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            View? activeView = commandData.Application.ActiveUIDocument.ActiveView;
            try
            {
                var fovIds = _doc.CollectFOVids(activeView);  // One full FOV
                var fozIds = _doc.CollectFOXids(activeView, "Focus Area"); // Two Focus Areas
                // The two lists are merged into fovIds, so one unhide call covers both kinds of
                // element.
                fovIds.AddRange(fozIds);
                // The view filters the ids down to those currently hidden in it, so already
                // visible elements are left out. A null active view throws at one of these calls
                // and ends as Failed.
                var hideIds = activeView.GetHiddenElementIds(fovIds);
                // If nothing is hidden, no transaction is opened and the command still returns
                // Succeeded.
                if(hideIds.Count > 0)
                {
                    // Manual transaction mode means the command must open its own transaction
                    // before changing view visibility.
                    using (Transaction trans = new Transaction(_doc.Document, "Show active field of view"))
                    {
                        trans.Start();
                        activeView.UnhideElements(hideIds);
                        trans.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Setting message lets Revit show the error text to the user alongside the Failed
                // result.
                message = ex.Message;
                logger.Error(ex.Message, ex);
                return Result.Failed;
            }

            return Result.Succeeded;
        }
    }
}

/*
 * Hides the field-of-view elements in the active view for the Revit user. It gathers ids from
 * CollectFOVids and CollectFOXids with "Focus Area", keeps those the view reports as hideable, and
 * hides them in one transaction. Any exception puts its text in message and returns Failed.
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
    public class AxisHideFieldOfViewCommand : IExternalCommand
    {
        public UIDocument _doc = null;
        public AxisHideFieldOfViewCommand() { }

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            Document _model = commandData.Application.ActiveUIDocument.Document;
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Hide Field of View");
            Logger.SendTelemetry("Hide Field of View", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            View? activeView = commandData.Application.ActiveUIDocument.ActiveView;
            try
            {
                // The two id lists are merged into fovIds, so one hide call covers both kinds of
                // element.
                var fovIds = _doc.CollectFOVids(activeView);  // One full FOV
                var fozIds = _doc.CollectFOXids(activeView, "Focus Area"); // Two Focus Areas
                fovIds.AddRange(fozIds);
                // The view filters the ids down to those it allows to be hidden. A null active
                // view throws at one of these calls, and the catch turns that into Failed.
                var hideIds = activeView.GetCanHideElementIds(fovIds);
                // If nothing qualifies, no transaction is opened and the command still returns
                // Succeeded.
                if (hideIds.Count > 0)
                {
                    // Manual transaction mode means the command must open its own transaction
                    // before changing view visibility.
                    using (Transaction trans = new Transaction(_doc.Document, "Hide active field of view"))
                    {
                        trans.Start();
                        activeView.HideElements(hideIds);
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

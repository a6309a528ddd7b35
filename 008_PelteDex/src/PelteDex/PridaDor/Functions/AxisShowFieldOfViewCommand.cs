/*
 * Makes hidden field-of-view elements of Axis cameras visible again in the active view, the
 * inverse of the hide command. Ids come from the same two collectors, the second limited to the
 * "AX_" prefix, and are merged into one list. Only the ids the helper reports as hidden in this
 * view are passed to UnhideElements inside one transaction. Exceptions are logged, copied into
 * message and returned as Result.Failed.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using log4net;
using Simplifynet;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisShowFieldOfViewCommand : IExternalCommand
    {
        public UIDocument _doc;

        public Result Execute(
            ExternalCommandData commandData,
            ref string message,
            ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();

            _doc = commandData.Application.ActiveUIDocument;
            var doc = commandData.Application.ActiveUIDocument.Document;

            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()!.DeclaringType);
            logger.Info("Entering *** Show Field of View ***");
            TelemetryReporter.TrackEvent("Entering *** Show Field of View ***", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, null, null);

            var view = commandData.Application.ActiveUIDocument.ActiveView;

            try
            {
                //--------------------------------------------------------------------------------
                /// Do the Field of View
                //--------------------------------------------------------------------------------

                var pviewids = HelperFunctions.CollectFOVids(_doc, view, null);

                //------------------------------------
                /// Do the field of X
                //------------------------------------

                var pidsX = HelperFunctions.CollectFOXids(_doc, view, null, "AX_");
                // pviewids is extended in place and now holds both sets of ids.
                pviewids.AddRange(pidsX);

                // Narrowing to currently hidden ids keeps already visible elements out of the
                // UnhideElements call.
                var hiddenEids = HelperFunctions.GetHiddenElementIds(view, pviewids);
                // When none are hidden, no transaction is started and the command still returns
                // Result.Succeeded.
                if (hiddenEids.Count > 0)
                {
                    using var t = new Transaction(_doc.Document, "Show Field of View");
                    t.Start();
                    view.UnhideElements(hiddenEids);
                    t.Commit();
                }

            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                logger.Error(ex.Message, ex);
                return Result.Failed;
            }
            return Result.Succeeded;
        }
    }
}

/*
 * Hides the field-of-view elements of Axis cameras in the active view as a Revit external command.
 * It gathers ids from two helper collectors, the second limited to the "AX_" prefix, and merges
 * them into one list. It keeps only the ids the helper accepts as hideable in this view and hides
 * them in a single transaction. Exceptions are logged, copied into message and returned as
 * Result.Failed.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Collections.Generic;
using log4net;
using Simplifynet;
using System.Reflection;

namespace PelteDex.PridaDor.Functions
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class AxisHideFieldOfViewCommand : IExternalCommand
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
            logger.Info("Entering *** Hide Field of View ***");
            TelemetryReporter.TrackEvent("Entering *** Hide Field of View ***", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + " : " + MethodBase.GetCurrentMethod()?.Name, null, null);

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
                // AddRange appends into the first list in place, so pviewids now holds both sets
                // of ids; ids found by both collectors are not removed here.
                pviewids.AddRange(pidsX);

                // Filtering first keeps HideElements limited to the ids the helper accepted for
                // this view.
                var canDoeids = HelperFunctions.GetCanHideElementIds(view, pviewids);

                // With nothing to hide, no transaction is started or committed and the command
                // still returns Result.Succeeded.
                if (canDoeids.Count > 0)
                {
                    using var ht = new Transaction(_doc.Document, "ShowFieldOfViewCommand");
                    ht.Start();
                    view.HideElements(canDoeids);
                    ht.Commit();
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

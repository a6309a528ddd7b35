/*
 * Makes hidden collision detection elements visible again in the active view. It collects the
 * view's hidden filled regions and direct shapes. If axis cameras are already selected, it
 * collects only the hidden elements for those cameras. It unhides them inside one transaction and
 * leaves direct shapes hidden in plan views. Any exception is logged and the command reports
 * failure.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes.RevitExtensions;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace PelteDex.Features.CollisionDetection
{
    /// <summary>
    /// With manual transaction mode, Revit opens no transaction for this command. The view changes
    /// below therefore need the explicit Transaction.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class ShowCollisionDetectionCommand : IExternalCommand
    {
        /// <summary>
        /// Holds the active UIDocument. Execute sets it again on every run.
        /// </summary>
        public UIDocument _doc = null;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultAxisSkin();
            _doc = commandData.Application.ActiveUIDocument;
            ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Started ShowCollisionDetectionCommand");
            Logger.LogCommand("Started ShowCollisionDetectionCommand", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);
            View view = commandData.Application.ActiveUIDocument.ActiveView;
            try
            {
                Document doc = commandData.Application.ActiveUIDocument.Document;
                // These view-wide lists are the default. They are replaced only when a camera
                // selection exists.
                List<ElementId> hiddenItems = doc.GetHiddenCollisionDetectionFilledRegionIds(view);
                List<ElementId> hiddenLayers = doc.GetHiddenCollisionDetectionDirectShapesIds(view);



                List<Element> elems = new List<Element>();
                elems = HelperFunctions.GetSelectedAxisCamerasNoPick(_doc);
                // A null or empty selection keeps the view-wide lists. A non-empty selection
                // narrows both lists to the elements of those cameras.
                if (elems != null && elems.Any())
                {
                    hiddenItems = doc.GetHiddenCollisionDetectionFilledRegionIds(view, elems);
                    hiddenLayers = doc.GetHiddenCollisionDetectionDirectShapesIds(view, elems);
                }

                // UNHIDE
                using (Transaction t = new Transaction(_doc.Document, "Show Collision Detection"))
                {
                    t.Start();
                    // Each unhide call is skipped when its list is empty.
                    if (hiddenItems.Count > 0)
                    {
                        view.UnhideElements(hiddenItems);
                    }

                    if (hiddenLayers.Count > 0)
                    {

                        // In a ViewPlan the direct shapes stay hidden and only the filled regions
                        // are shown.
                        if (!(view is ViewPlan))
                        {
                            view.UnhideElements(hiddenLayers);
                        }

                    }
                    t.Commit();
                }

                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // The exception text goes back to Revit through the message parameter, and the
                // command returns Failed.
                message = ex.Message;
                logger.Error(ex.Message, ex);
                return Result.Failed;
            }
        }
    }
}

/*
 * Hides collision-detection filled regions and direct shapes in the active view. Ids for the whole
 * view are gathered first. If cameras are already selected, both lists are rebuilt to cover only
 * those cameras. Both sets are then hidden inside one transaction. Errors raised inside the try
 * are logged, returned through message, and make the command fail.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using log4net;
using System.Reflection;
using System.Windows.Forms;
using static System.Net.Mime.MediaTypeNames;
using PelteDex.TelvonexCameras.Functions;
using Application = Autodesk.Revit.ApplicationServices.Application;
using IWin32Window = Autodesk.Revit.UI.IWin32Window;
using PelteDex.Forms;
using System.Collections.Generic;
using System.Data.SqlTypes;
using PelteDex.Classes.RevitExtensions;

namespace PelteDex.Features.CollisionDetection
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HideCollisionDetectionCommand : IExternalCommand
    {
        /// <summary>
        /// Set to the active UIDocument on each Execute; it supplies the selection and the
        /// transaction's document.
        /// </summary>
        public UIDocument _doc = null;
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            HelperFunctions.SetDefaultTelvonexSkin(false);
            _doc = commandData.Application.ActiveUIDocument;
            var logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
            logger.Info("Initializing Hide Collision Detection");
            // Usage is recorded under a key of the form "DeclaringTypeFullName|MethodName".
            Logger.LogUsageInformation("Initializing Hide Collision Detection",System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "|" + System.Reflection.MethodBase.GetCurrentMethod()?.Name);

            var av = commandData.Application.ActiveUIDocument.ActiveView;
            var doc = commandData.Application.ActiveUIDocument.Document;
            // These view-wide id lists are gathered outside the try, so exceptions here are not
            // caught by this method. They stay in use when no cameras are selected.
            var freIds = PelteDex.Classes.RevitExtensions.DocumentExtension.GetCollisionDetectionFilledRegionIds(doc, av);
            var dsIds = PelteDex.Classes.RevitExtensions.DocumentExtension.GetCollisionDetectionDirectShapesIds(doc, av);
            var selection = new List<Element>();
            selection = PelteDex.TelvonexCameras.Functions.HelperFunctions.GetSelectedTelvonexCamerasNoPick(_doc);
            // A null or empty selection keeps the view-wide ids.
            if (selection != null && selection.Count > 0)
            {
                freIds = PelteDex.Classes.RevitExtensions.DocumentExtension.GetCollisionDetectionFilledRegionIds(doc, av, selection);
                dsIds = PelteDex.Classes.RevitExtensions.DocumentExtension.GetCollisionDetectionDirectShapesIds(doc, av, selection);
            }

            


            try
            {


                // The command is marked for manual transactions, so it must open its own
                // transaction before HideElements can change the view. If an exception occurs
                // before Commit, disposing the transaction rolls the change back.
                using (Transaction t = new Transaction(_doc.Document, "Telvonex Hide Collision Detection"))
                {
                    t.Start();

                    // Each empty set is skipped, because HideElements rejects an empty collection.
                    if (freIds.Count > 0)
                        av.HideElements(freIds);

                    if (dsIds.Count > 0)
                        av.HideElements(dsIds);
                    t.Commit();
                }

            }
            catch (Exception ex)
            {
                message = ex.Message;
                logger.Error(ex.Message, ex);
                return Result.Failed;
            }


            return Result.Succeeded;
        }


    }
}

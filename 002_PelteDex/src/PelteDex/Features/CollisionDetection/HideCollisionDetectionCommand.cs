/*
 * Hides the collision-detection filled regions and direct shapes in the active Revit view. It
 * first gathers every such id for the view. When the selection helper returns a non-empty list,
 * both id lists are replaced with ids tied to those elements. Both hides share one manual
 * transaction. On an exception the uncommitted transaction is rolled back when disposed, and the
 * error is logged, stored in ErrorMessage and shown in a message box.
 */
#define RVTAPP_GT_2022
#define RVTAPP_GT_2023
#define RELEASE_LT_2024

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.Classes.RevitExtensions;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PelteDex.Features.CollisionDetection
{
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class HideCollisionDetectionCommand : RevitToolkit.External.ExternalCommand
    {
        public UIDocument _doc = null;
        public override void Execute()
        {
            var commandData = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin(false);

            // Kept in a public field for the transaction below and overwritten on every run.
            _doc = commandData.Application.ActiveUIDocument;

            View activeView = commandData.Application.ActiveUIDocument.ActiveView;
            var document = commandData.Application.ActiveUIDocument.Document;

            log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Hide Collision Detection");
            // The page name is the declaring type's full name plus the method name, ending in
            // HideCollisionDetectionCommand.Execute.
            Telemetry.TrackPageView("Hide Collision Detection", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);

            // These lookups run before the try block, so an exception thrown here is not caught by
            // the handler below.
            var regionElementIds = document.GetCollisionDetectionFilledRegionIds(activeView);
            var directShapeElementIds = document.GetCollisionDetectionDirectShapesIds(activeView);

            var selectedElements = new List<Autodesk.Revit.DB.Element>();
            selectedElements = HelperFunctions.GetSelectedPridaDorNoPick(_doc);
            // A null or empty list keeps the view-wide ids; otherwise both lists are limited to
            // the selected elements.
            if(selectedElements != null && selectedElements.Count > 0)
            {
                regionElementIds = document.GetCollisionDetectionFilledRegionIds(activeView, selectedElements);
                directShapeElementIds = document.GetCollisionDetectionDirectShapesIds(activeView, selectedElements);

            }

            try
            {
                using (var tran = new Transaction(_doc.Document, "Hide Collision Detection"))
                {
                    tran.Start();
                    // Each hide is skipped when its list is empty, so HideElements only ever
                    // receives ids that were found.
                    if (regionElementIds.Count > 0)
                    {
                        activeView.HideElements(regionElementIds);
                    }

                    if (directShapeElementIds.Count > 0)
                    {
                        activeView.HideElements(directShapeElementIds);
                    }

                    tran.Commit();
                }

            }
            catch (Exception ex)
            {
                log.Error(ex.Message ?? string.Empty);
                this.ErrorMessage = ex.Message;
                DevExpress.XtraEditors.XtraMessageBox.Show("An unexpected error has occured in" + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + " when idling. Please contact Axis Support if the problem persists.\n" + ex.Message, "Axis Pavilion Tools", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            return;
        }
    }
}

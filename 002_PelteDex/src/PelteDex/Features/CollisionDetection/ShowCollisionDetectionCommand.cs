/*
 * Reverses the hide command by finding collision-detection filled regions and direct shapes that
 * are hidden in the active view and unhiding them. A non-empty selection from the helper narrows
 * both lookups to those elements. All lookups and the unhide run inside the try block, so any
 * failure is logged, stored in ErrorMessage and shown. An uncommitted transaction is rolled back
 * when it is disposed.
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
    public class ShowCollisionDetectionCommand : RevitToolkit.External.ExternalCommand
    {
        public UIDocument _doc = null;
        public override void Execute()
        {
            var commandData = ExternalCommandData;
            HelperFunctions.SetDefaultAxisSkin(false);

            _doc = commandData.Application.ActiveUIDocument;

            View activeView = commandData.Application.ActiveUIDocument.ActiveView;
            var document = commandData.Application.ActiveUIDocument.Document;

            log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Show Collision Detection");
            // The page name is the declaring type's full name plus the method name, ending in
            // ShowCollisionDetectionCommand.Execute.
            Telemetry.TrackPageView("Show Collision Detection", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);

            // This is null for any view that is not a plan view, and it decides below whether
            // direct shapes are restored.
            var planView = activeView as ViewPlan;

            try
            {
                var regionElementIds = document.GetHiddenCollisionDetectionFilledRegionIds(activeView);
                var directShapeElementIds = document.GetHiddenCollisionDetectionDirectShapesIds(activeView);

                var selectedElements = new List<Autodesk.Revit.DB.Element>();
                selectedElements = HelperFunctions.GetSelectedPridaDorNoPick(_doc);
                // With nothing selected the view-wide hidden ids stay; otherwise only ids tied to
                // the selection are used.
                if (selectedElements != null && selectedElements.Count > 0)
                {
                    regionElementIds = document.GetHiddenCollisionDetectionFilledRegionIds(activeView, selectedElements);
                    directShapeElementIds = document.GetHiddenCollisionDetectionDirectShapesIds(activeView, selectedElements);
                }

                using (var tran = new Transaction(_doc.Document, "Show Collision Detection"))
                {
                    tran.Start();
                    if (regionElementIds.Count > 0)
                    {
                        activeView.UnhideElements(regionElementIds);
                    }

                    if (directShapeElementIds.Count > 0)
                    {
                        // Direct shapes are unhidden only outside plan views. For example, in a
                        // floor plan with two hidden regions and three hidden direct shapes, only
                        // the two regions reappear.
                        if (planView == null)
                        {
                            activeView.UnhideElements(directShapeElementIds);
                        }
                    }
                    // The commit runs even when nothing was unhidden.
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

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace PelteDex.Features.CollisionDetection
{
    /// <summary>
    /// Deletes the collision detection of the selected cameras, or of every camera in the active
    /// view when nothing is selected: filled regions in a plan view, direct shapes in any other
    /// view (AxisCamera.DeleteCollisionDetection), all in one transaction.
    /// </summary>
    public class ClearCollisionDetection
    {
        public UIDocument _doc = null;

        public Result Execute(ExternalCommandData commandData, string message, ElementSet elements, bool run3d)
        {
            HelperFunctions.SetDefaultAxisSkin(false);

            _doc = commandData.Application.ActiveUIDocument;
            Document doc = _doc.Document;
            View activeView = doc.ActiveView;

            ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            log.Info("Clear Collision Detection");
            Telemetry.TrackPageView("Clear Collision Detection", MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name);

            List<Element> cameraElements = HelperFunctions.GetSelectedPridaDorNoPick(_doc);
            // Nothing selected: every camera placed in the active view.
            if (cameraElements == null || cameraElements.Count == 0)
            {
                cameraElements = new List<Element>();
                foreach (Element element in new FilteredElementCollector(doc, activeView.Id).OfClass(typeof(FamilyInstance)).ToElements())
                {
                    if (AxisCamera.IsZenneRia(element as FamilyInstance))
                    {
                        cameraElements.Add(element);
                    }
                }
            }

            try
            {
                using (var tran = new Transaction(doc, "Clear Collision Detection"))
                {
                    tran.Start();
                    foreach (Element element in cameraElements)
                    {
                        AxisCamera camera = new AxisCamera(element);
                        camera.DeleteCollisionDetection(run3d, activeView);
                    }
                    tran.Commit();
                }
            }
            catch (Exception ex)
            {
                log.Error(ex.Message ?? string.Empty);
                message = ex.Message;
                DevExpress.XtraEditors.XtraMessageBox.Show("An unexpected error has occured in " + MethodBase.GetCurrentMethod()?.DeclaringType?.Name + ". Please contact Axis Support if the problem persists.\n" + ex.Message, "Axis Pavilion Tools", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return Result.Failed;
            }

            return Result.Succeeded;
        }
    }
}

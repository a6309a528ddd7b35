/*
 * Revit command that builds or reuses one 3D view per field of view for each selected camera
 * element. Each camera is wrapped in AxisCamera, and an extensible-storage schema links existing
 * views to cameras through the FOV id string. All changes run inside one Transaction. After the
 * loop, each new view gets its FOV lines hidden and its crop size set, and a generic line element
 * named like the view is pinned. After the commit, the last generated view is made active.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Axis.Revit.Enums;
using PelteDex.Classes.RevitExtensions;
using DevExpress.XtraEditors;
using log4net;
using Microsoft.ApplicationInsights.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

using View = Autodesk.Revit.DB.View;


namespace PelteDex.PridaDor.Functions
{
  /// <summary>
  /// Manual transaction mode means every model change below must happen inside the Transaction
  /// opened in Execute.
  /// </summary>
  [Transaction(TransactionMode.Manual)]
  [Regeneration(RegenerationOption.Manual)]
  public class AxisCameraReportCommand : IExternalCommand
  {
    /// <summary>
    /// Reassigned on each run; the helper calls that need a UIDocument rather than a Document take
    /// this field.
    /// </summary>
    public UIDocument _doc = null;
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      HelperFunctions.SetDefaultAxisSkin(false, null);
      _doc = commandData.Application.ActiveUIDocument;
      // Get the handle of current document.
      Document doc = commandData.Application.ActiveUIDocument.Document;

      var activeView = doc.ActiveView;
      var activeViewLevel = doc.ActiveView.GenLevel;

      var log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
      log.Info("Running AxisCameraReportCommand...");
      TelemetryTracker.TrackEvent(
        "Branded.Axis.Landing.From.External.Tool.BrandedAxisLandingPage01",
        MethodBase.GetCurrentMethod()?.DeclaringType?.FullName + "." + MethodBase.GetCurrentMethod()?.Name
      );

      // Each view GenerateView hands back is collected here; tempView3D is overwritten per FOV, so
      // afterwards it holds the last one, which is activated at the end.
      List<View3D> newViews = new List<View3D>();
      View3D tempView3D = null;
      List<Element> selectedCameraList = new List<Element>();
      // A null result skips all work and the command still returns Succeeded.
      selectedCameraList = HelperFunctions.GetSelectedPridaDor(_doc, "Generate Axis Camera Views");

      if (selectedCameraList != null)
      {
        using (Transaction transGroup = new Transaction(doc))
        {
          transGroup.SetName("Transaction; Creating many new FOV Views");
          transGroup.Start();
          
          Guid axisSchemeGuid = new Guid("7AB9971F-F697-4D4F-A2AE-0F2EB4D32E81");
          Schema schemeAboutAssociatedViewAndCamera = HelperFunctions.GetOrCreateSchema(
            axisSchemeGuid,
            doc
          );

          if (schemeAboutAssociatedViewAndCamera == null)
          {
            // Returning inside the using leaves the started transaction uncommitted, so disposing
            // it rolls everything back.
            return Result.Succeeded;
          }

          foreach (var camera in selectedCameraList)
          {
            List<ParameterDetails> parameterDetails = HelperFunctions.ShowFieldOfView(doc, camera);
            AxisCamera axisCamera = new(camera);

            // An invalid camera whose parameters did validate is skipped without a message; only
            // missing parameters are reported, listed one per line.
            if (!axisCamera.Valid)
            {
              if (!axisCamera.ParametersValidated)
              {
                XtraMessageBox.Show(
                  string.Join(Environment.NewLine, axisCamera.MissingParameters),
                  $"Model {axisCamera.ModelName} / Part {axisCamera.PartName} is missing parameters"
                );
              }
            }
            else
            {
              if (axisCamera.FOV.Count == 0)
              { continue; }

              // Restarts at 1 for each camera, so a camera with two FOVs passes 1 and then 2 to
              // GetViewName.
              int fovIndex = 1;

              foreach (FieldOfView fov in axisCamera.FOV)
              {
                // Stays empty when the family instance has no camera-name parameter, and the name
                // is built from the remaining parts.
                string cameraName = string.Empty;
                Parameter cameraNameParameter = axisCamera.FamilyInstance.GetCameraNameParameter();

                if (cameraNameParameter != null)
                {
                  cameraName = cameraNameParameter.AsString();
                }

                string fieldOfViewElementIdAsString = string.Empty;
                Parameter fovElementIdParameter = fov.FamilyInstance.GetIDFOVParameter();

                if (fovElementIdParameter != null)
                {
                  fieldOfViewElementIdAsString = fovElementIdParameter.AsString();
                }

                string viewName = HelperFunctions.GetViewName(axisCamera, fovIndex, cameraName, fieldOfViewElementIdAsString) + " [Field of View]";

                // Looks up a view already stored in the schema for this FOV id string;
                // GenerateView receives it alongside the new name.
                ElementId associated3dViewElementId = axisCamera.GetAssociated3dView(doc, schemeAboutAssociatedViewAndCamera, fieldOfViewElementIdAsString);

                bool created = HelperFunctions.GenerateView(
                  axisCamera,
                  viewName,
                  associated3dViewElementId,
                  doc,
                  fov,
                  transGroup,
                  activeView,
                  schemeAboutAssociatedViewAndCamera,
                  fieldOfViewElementIdAsString,
                  out tempView3D,
                  true
                );

                if (!created)
                {
                  // Returning Failed here discards, via the same rollback, every view made earlier
                  // in this run.
                  return Result.Failed;
                }

                if (tempView3D != null)
                { newViews.Add(tempView3D); }

                fovIndex++;
              }

              // Writes each writable parameter back to the ShowFieldOfView value that was captured
              // before the views were generated, inside a SubTransaction of the outer transaction.
              if (parameterDetails.Count() > 0)
              {
                using (var trans = new SubTransaction(doc))
                {
                  trans.Start();

                  foreach (var item in parameterDetails)
                  {
                    if (!item.Parameter.IsReadOnly)
                    {
                      item.Parameter.Set(item.ShowFieldOfView);
                    }
                  }

                  trans.Commit();
                }
              }
            }
          }

          // Manual regeneration is declared, so this brings the model up to date before the
          // collector and view edits below read it.
          doc.Regenerate();

          #region Hide Lines, Pin
          #region Gather FOVs for current View
          List<BuiltInCategory> CategoryIdsSearch = new List<BuiltInCategory>
          {
            BuiltInCategory.OST_LinesGeneric
          };

          var FOVFilter = new ElementCategoryFilter(BuiltInCategory.OST_LinesGeneric);
          var FilteredElementCollector = new FilteredElementCollector(doc);
          // Collects generic line elements from the whole document, not just the active view.
          var FoVLines = FilteredElementCollector.WhereElementIsNotElementType().WherePasses(FOVFilter).ToElements().ToList();
          var CurrentView = commandData.Application.ActiveUIDocument.ActiveView;
          #endregion

          foreach (View3D v in newViews)
          {
            //Hide FOV Lines
            List<ElementId> FOV_ids = HelperFunctions.CollectFOVids(_doc, v);
            var ss = HelperFunctions.GetCanHideElementIds(v, FOV_ids);

            // Skips the call when nothing can be hidden, because HideElements rejects an empty
            // set.
            if (ss.Count > 0)
            { v.HideElements(ss); }

            #region Media/Camera set Crop size
            HelperFunctions.SetViewSize(_doc, v, 50);
            #endregion

            try
            {
              Element cameraElement;

              //Apply Pin for Cameras
              cameraElement = FoVLines.Where(a => a?.Name == v?.Name).FirstOrDefault();

              if (cameraElement != null)
              {
                cameraElement.Pinned = true;
              }
            }
            catch { }
          }

          transGroup.Commit();
          #endregion
        }

        // Activation happens outside the transaction, where Revit allows switching the active
        // view; with no view produced, the current one stays active.
        if (tempView3D != null)
        { HelperFunctions.SetActiveView(_doc, tempView3D); }
          
        _doc.RefreshActiveView();
      }

      return Result.Succeeded;
    }
  }
}

/*
 * Implements a Revit dynamic model updater for axis camera elements, which are the elements
 * HelperFunctions.GetAxisCamera picks out with the "CamServ" key. Execute takes the modified,
 * added and deleted ids from the update data. For modified cameras it finds commented filled
 * regions and direct shapes and gathers the views that show them. For added cameras it saves
 * camera info through SiteDesignerHelpers. It then passes one Transaction object to helpers that
 * refresh cameras, clean up after deletions and unhide the cameras' FOV elements in the gathered
 * views, swallowing every exception.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.Classes.RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions
{
 public class AxisCameraUpdater : IUpdater, IDisposable
 {
  #region *** PROPERTIES ***

  /// <summary>
  /// Combined with the add-in id in the constructor to form the UpdaterId that GetUpdaterId
  /// returns.
  /// </summary>
  public Guid updaterGuid = new Guid("00000000-0000-0000-0000-000000000001");

  private AddInId app_id = null;

  private UpdaterId updater_id = null;

  #endregion *** PROPERTIES ***

  #region *** CONSTRUCTOR ***

  public AxisCameraUpdater(AddInId id)
  {
   app_id = id;
   updater_id = new UpdaterId(app_id, updaterGuid);
  }

  #endregion *** CONSTRUCTOR ***

  #region *** DISPOSE ***

  /// <summary>
  /// Disposes both ids and nulls them, so a second call does nothing.
  /// </summary>
  public void Dispose()
  {
   if (app_id != null)
   {
    app_id.Dispose();
    app_id = null;
   }
   if (updater_id != null)
   {
    updater_id.Dispose();
    updater_id = null;
   }
  }

  #endregion *** DISPOSE ***

  #region *** EXECUTE ***

  public void Execute(UpdaterData data)
  {
   try
   {
    // A global switch lets other code suppress this updater; the check comes before any document
    // access.
    bool updatersDisabled = Global.TemporarilyDisableUpdaters;

    if (updatersDisabled == true)
    {
     return;
    }

    Document doc = data.GetDocument();

    if (doc.IsFamilyDocument == true)
    {
     return;
    }

    List<Element> modifyTarget = HelperFunctions.GetAxisCamera(doc, data
        .GetModifiedElementIds()
        .ToList(), "CamServ");

    List<Element> addedTarget = HelperFunctions.GetAxisCamera(doc, data
        .GetAddedElementIds()
        .ToList(), "CamServ");

    // Deleted elements can no longer be fetched, so only their ids are kept.
    List<ElementId> deleteTarget = data.GetDeletedElementIds().ToList();

    List<View> views = new List<View>();

    List<View> filledRegionView = new List<View>();

    List<DirectShape> camDirectShape = new List<DirectShape>();

    List<Element> resultViewCameras = new List<Element>();

    // A region or shape belongs to a camera when its comment contains the camera's numeric id as a
    // case-insensitive substring, so camera 12345 matches a comment "cam 12345".
    foreach (var item in modifyTarget)
    {
     var camFilledRegion = doc.GetElements<FilledRegion>()
        .Where(s => s.GetComment().ToLower().Contains(item.Id.Value.ToString().ToLower()))
        .ToList();

     filledRegionView.AddRange(GetViewsWithFilledRegion(doc, camFilledRegion));

     // Replaced for each camera rather than accumulated; the views it yields are collected inside
     // this loop.
     camDirectShape = doc.GetElements<DirectShape>()
        .Where(s => s.GetComment().ToLower().Contains(item.Id.Value.ToString().ToLower()))
        .ToList();

     if (camDirectShape.Count > 0)
     {
      var activeView = doc.ActiveView;

      foreach (var direct in camDirectShape)
      {
       // A non-empty ApplicationDataId is read as a view id and kept only if it names a 3D view
       // where the shape is not hidden; an empty one falls back to the active view when that view
       // is 3D.
       var shapeView = direct.ApplicationDataId;

       if (!string.IsNullOrEmpty(shapeView))
       {
        if (long.TryParse(shapeView, out long id))
        {
         var viewId = new ElementId(id);
         var viewDirectShape = doc.GetElement(viewId) as View3D;
         if (viewDirectShape != null && !direct.IsHidden(viewDirectShape))
         {
          views.Add(viewDirectShape);
         }
        }
       }
       else
       {
        var active3DView = activeView as View3D;

        if (active3DView != null)
        {
         views.Add(active3DView);
        }
       }
      }
     }
    }

    try
    {
     // If fetching the schema throws, no added camera is saved; a failure for one camera skips
     // only that camera.
     var schema = SiteDesignerHelpers.GetSchema(doc);
     foreach (var item in addedTarget)
     {
      try
      {
       SiteDesignerHelpers.SaveCameraItemInfo(doc, schema, item.Id, string.Empty);
      }
      catch (Exception)
      {
      }
     }
    }
    catch (Exception)
    {
    }

    // The same transaction object is handed to each helper and disposed in finally whatever they
    // do.
    Transaction t = new Transaction(doc, "Update Axis Camera Service");

    try
    {
     HelperFunctions.UpdateCameras(doc, modifyTarget, t, null);

     if (deleteTarget.Count > 0)
     {
      HelperFunctions.DeleteCollisionDomains(doc, deleteTarget, t);
      // Runs only after deletions, once collision domains for the deleted ids are removed.
      EnsureAllCamerasAreAnalyticalOnly(doc, t);
     }

     if (modifyTarget.Count > 0)
     {
      // Unhiding needs both modified cameras and at least one collected view; filled-region views
      // and direct-shape views share the same FOV id list.
      if (filledRegionView.Count > 0 || views.Count > 0)
      {
       var uiDocument = new UIDocument(doc);
       var activeView = uiDocument.ActiveView;
       var fovIdsForAllCams = CollectFOVidsForModifiedCameras(uiDocument, activeView, modifyTarget);

       UnhideRequiredCameraElements(filledRegionView, fovIdsForAllCams);

       if (views.Count > 0)
       {
        UnhideRequiredCameraElements(views, fovIdsForAllCams);
       }
      }
     }
    }
    finally
    {
     t.Dispose();
    }
   }
   catch (Exception)
   {
   }
  }

  /// <summary>
  /// Changing IsSectionBoxActive alters the view, so Revit needs an open transaction here. The box
  /// is read with the section box forced on, its Min and Max are mapped through the box transform
  /// into model coordinates, and the original state is restored.
  /// </summary>
  public static BoundingBoxXYZ ChangeAndTransformSectioBoxInView(View3D view)
  {
   bool sectionBoxWasDeactivated = false;
   if (!view.IsSectionBoxActive)
   {
    view.IsSectionBoxActive = true;
    sectionBoxWasDeactivated = true;
   }
   var targetBox = view.GetSectionBox();
   Transform sectionBoxTransform = targetBox.Transform;
   XYZ max = targetBox.Max;
   XYZ min = targetBox.Min;
   XYZ tMax = sectionBoxTransform.OfPoint(max);
   XYZ tMin = sectionBoxTransform.OfPoint(min);
   BoundingBoxXYZ newBox = new BoundingBoxXYZ();
   newBox.Max = new XYZ(tMax.X, tMax.Y, tMax.Z);
   newBox.Min = new XYZ(tMin.X, tMin.Y, tMin.Z);

   if (sectionBoxWasDeactivated)
   {
    view.IsSectionBoxActive = false;
   }

   return newBox;
  }

  /// <summary>
  /// The test is inclusive on every axis, so boxes that only touch count as overlapping: A with
  /// Max.X 5 and B with Min.X 5 pass the X test.
  /// </summary>
  private bool AreBoundingBoxesOverlapping(BoundingBoxXYZ boxA, BoundingBoxXYZ boxB)
  {
   return
           boxA.Max.X >= boxB.Min.X &&
           boxA.Min.X <= boxB.Max.X &&
           boxA.Max.Y >= boxB.Min.Y &&
           boxA.Min.Y <= boxB.Max.Y &&
           boxA.Max.Z >= boxB.Min.Z &&
           boxA.Min.Z <= boxB.Max.Z;
  }

  /// <summary>
  /// Unpins every camera, deletes the views GetElementIdsToRemove returns, then pins the refetched
  /// cameras again. An exception after the first loop leaves the cameras unpinned.
  /// </summary>
  private static void EnsureAllCamerasAreAnalyticalOnly(Document doc, Transaction t)
  {
   try
   {
    var allCameras = HelperFunctions.GetCameras(doc);
    foreach (var item in allCameras)
    {
     item.Pinned = false;
    }
    List<ElementId> views = GetElementIdsToRemove(doc, t);
    foreach (var view in views)
    {
     if (view != null)
     {
      doc.Delete(view);
     }
    }

    List<Element> refetchedCameras = HelperFunctions.GetCameras(doc);
    foreach (var item in refetchedCameras)
    {
     if (item != null)
     {
      item.Pinned = true;
     }
    }
   }
   catch (Exception)
   {
   }
  }

  /// <summary>
  /// Returns non-template 3D views whose camera-view schema entity stores InvalidElementId, meaning
  /// no camera is linked. Each one is unpinned and unlocked so the caller can delete it. If that
  /// schema is not registered, the list is empty.
  /// </summary>
  private static List<ElementId> GetElementIdsToRemove(Document doc, Transaction t)
  {
   View3D viewAtThisTime = null;
   var viewIdsToRemove = new List<ElementId>();
   List<View3D> allViews = HelperFunctions.Get3DViews(doc);

   Schema existingSchema = Schema.Lookup(new Guid(HelperFunctions.cameraViewGUID));
   if (existingSchema != null)
   {
    Entity existingEntity;
    ElementId camSchemaElementId;
    Schema schema;

    var schemaGuid = new Guid(HelperFunctions.cameraViewGUID);
    schema = HelperFunctions.GetOrCreateSchema(schemaGuid, doc);

    foreach (var item in allViews)
    {
     if (item.IsTemplate)
      continue;

     if (item is View3D)
     {
      viewAtThisTime = item;
     }

     if (viewAtThisTime != null)
     {
      existingEntity = viewAtThisTime.GetEntity(schema);

      if (existingEntity != null && existingEntity.IsValid())
      {
       camSchemaElementId = existingEntity.Get<ElementId>(HelperFunctions.cameraSchemaElementId);

       // Only the stored id value is compared, so a view whose entity holds any real element id is
       // kept.
       if (camSchemaElementId != null && camSchemaElementId.Value == ElementId.InvalidElementId.Value)
       {
        viewIdsToRemove.Add(viewAtThisTime.Id);
        viewAtThisTime.Pinned = false;
        viewAtThisTime.Unlock();
       }
      }
     }
    }
   }

   return viewIdsToRemove;
  }

  /// <summary>
  /// Only FOV ids currently hidden in each view are unhidden, and views with none are skipped.
  /// </summary>
  private static void UnhideRequiredCameraElements(List<View> views, List<ElementId> fovIdsForAllCams)
  {
   foreach (View view in views)
   {
    var hiddenFovIdsInView = HelperFunctions.GetHiddenElementIds(view, fovIdsForAllCams);

    if (hiddenFovIdsInView.Count <= 0)
    {
     continue;
    }

    view.UnhideElements(hiddenFovIdsInView);
   }
  }

  /// <summary>
  /// Keyed by owner view id, so a view holding several matching regions appears once; regions whose
  /// owner does not resolve to a View are dropped.
  /// </summary>
  public static List<View> GetViewsWithFilledRegion(Document doc, List<FilledRegion> camFilledRegions)
  {
   var viewDict = new Dictionary<ElementId, View>();

   foreach (FilledRegion region in camFilledRegions)
   {
    var view = doc.GetElement(region.OwnerViewId) as View;
    if (view is not null && !viewDict.ContainsKey(view.Id))
    {
     viewDict.Add(view.Id, view);
    }
   }

   return viewDict.Values.ToList();
  }

  /// <summary>
  /// FOV instances are family instances whose family name starts with the identifier followed by "
  /// - ", for example "FOV - ". A camera id that is itself such an instance is taken directly.
  /// Otherwise the camera's subcomponents are searched. A null camera list yields an empty result.
  /// </summary>
  public static List<ElementId> CollectFOVidsForModifiedCameras(UIDocument _doc, View view, List<Element> SelectedAXISCameras = null, string fovidentifier = "FOV")
  {
   List<ElementId> fovIdsForAllcams = new List<ElementId>();

   var cameraIds = SelectedAXISCameras?.Select(x => x.Id).ToList() ?? new List<ElementId>();

   var fovInstanceIds = new FilteredElementCollector(_doc.Document)
               .OfClass(typeof(FamilyInstance))
               .Cast<FamilyInstance>().ToList()
               .Where(a => a.Symbol.FamilyName.StartsWith(fovidentifier + " - "))
               .Select(a => a.Id)
               .ToList()
               ;

   try
   {
    if (cameraIds.Count > 0)
    {
     foreach (var item in cameraIds)
     {
      ElementId hostFov = fovInstanceIds.Where(a => a.Value == item.Value).FirstOrDefault();
      // Once the camera itself is a FOV instance, its subcomponents are not searched.
      if (hostFov is not null) { fovIdsForAllcams.Add(hostFov); continue; }

      var cameraInstance = _doc.Document.GetElement(item) as FamilyInstance;
      if (cameraInstance is not null)
      {
       var subfovs = cameraInstance.GetSubComponentIds();
       // This prefix test has no " - ", but the lookup below in fovInstanceIds still narrows the
       // result to "FOV - " families.
       var fovSubComponentIds = subfovs.Where(a => (_doc.Document.GetElement(a) as FamilyInstance).Symbol.Family.Name.StartsWith(fovidentifier ?? string.Empty)); //FOV family ID pattern

       foreach (var subComponentId in fovSubComponentIds)
       {
        ElementId subFovId = fovInstanceIds.Where(a => a.Value == subComponentId.Value).FirstOrDefault();
        if (subFovId is not null)
        {
         fovIdsForAllcams.Add(subFovId);
        }
       }
      }
     }
    }
   }
   catch (Exception)
   {
   }
   return fovIdsForAllcams;
  }

  /// <summary>
  /// Retrieves the views that contain the specified direct shapes.
  /// </summary>
  /// <param name="doc">The Revit document.</param>
  /// <param name="camDirectShape">The list of direct shapes.</param>
  /// <returns>The list of views that contain the specified direct shapes.</returns>
  public static List<View> GetViewsWithDirectShapes(Document doc, List<DirectShape> camDirectShape)
  {
   // A shape whose owner view id does not resolve to a View is skipped, and each view is added
   // once.
   var viewDict = new Dictionary<ElementId, View>();

   foreach (DirectShape region in camDirectShape)
   {
    var view = doc.GetElement(region.OwnerViewId) as View;
    if (view is not null && !viewDict.ContainsKey(view.Id))
    {
     viewDict.Add(view.Id, view);
    }
   }

   return viewDict.Values.ToList();
  }

  #endregion *** EXECUTE ***

  #region *** GET METHODS ***

  public UpdaterId GetUpdaterId()
  {
   return updater_id;
  }

  /// <summary>
  /// Views priority places this updater's run among Revit's view-level changes.
  /// </summary>
  public ChangePriority GetChangePriority()
  {
   return ChangePriority.Views;
  }

  public string GetUpdaterName()
  {
   return "AxisCameraUpdater";
  }

  public string GetAdditionalInformation()
  {
   return "Monitors axis cameras for modification, reboots fov star based on change.";
  }
 }

 #endregion *** GET METHODS ***
}

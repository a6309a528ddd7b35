/*
 * Exports one floor-plan image per building level to site-designer settings, along with the
 * cameras placed on that level. ExportFloorPlans collects devices and builds a bounding box around
 * them. It stores the box's minimum corner as the insertion point and creates temporary plan
 * views, one per level of the selected elements. AddFloorplanViews then exports each view, builds
 * a map entry for it and imports the cameras on it. It also merges in maps from an existing site
 * plan. DeleteCreatedViews finally restores the user's view and removes the temporary views, so it
 * must run after all exports have used them.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Point = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Point;
using Category = Autodesk.Revit.DB.Category;
using Image = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Image;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using JtBoundingBoxXyz = PelteDex.PridaDor.Functions.JtBoundingBoxXyz;
using System.Drawing;
using System.Drawing.Imaging;

internal static class FloorPlanExporter
{
    private static readonly ILogger _logService = new ProductSelectorLogger(typeof(FloorPlanExporter));

    /// <summary>
    /// Export Revit floor plans with devices as JPG images to site designer
    /// </summary>
    /// <param name="uidoc"></param>
    /// <param name="_elementsSelected"></param>
    /// <param name="dXmlSettings"></param>
    /// <param name="dXmlSitePlanSettings"></param>
    /// <param name="useEchoFloorplanImage"></param>
    /// <param name="progressReporter"></param>
    /// <returns></returns>
    public static int ExportFloorPlans(
     UIDocument uidoc,
     List<Element> _elementsSelected,
    SiteDesignerSettings dXmlSettings,
    SiteDesignerSettings dXmlSitePlanSettings,
    bool useEchoFloorplanImage,
    SDProgressReporter? progressReporter)
    {
        // Collect devices, falling back to other device sources when none are found
        var devices = DeviceCollector.CollectDevices(uidoc.Document);
        // Each device source is tried only when the previous one found nothing; if all three are
        // empty the export stops with 0 and no views are created.
        if (devices.Count == 0)
        {
            devices = DeviceCollector.CollectDevicesFallback(uidoc.Document);
            if (devices.Count == 0)
            {
                devices = DeviceCollector.CollectDevicesSecondFallback(uidoc.Document);
                if (devices.Count == 0)
                    return 0;
            }
        }

        // Bounding box around all devices
        var margin = UnitUtils.ConvertToInternalUnits(1000d, UnitTypeId.Millimeters);
        // Devices without a bounding box are skipped, so the box covers only devices that have
        // geometry in the model.
        var devicesBox = new JtBoundingBoxXyz();
        foreach (var device in devices)
        {
            var elementBox = device.get_BoundingBox(null);
            if (elementBox != null)
            {
                devicesBox.ExpandToContain(elementBox);
            }
        }
        // The margin is 1000 mm converted to Revit internal units, so the same physical margin
        // applies whatever the project units are.
        var boundingBox = devicesBox.BoundingBoxXYZ(margin);

        var p1 = boundingBox.Min;
        // The box's minimum corner is the origin for placing cameras and is saved in the settings
        // as the insertion point.
        var insertionPoint = new Point { X = p1.X, Y = p1.Y, Z = p1.Z };

        dXmlSettings.AecSettings.insertionPoint = insertionPoint;

        // Captured before any view is created so DeleteCreatedViews can switch back to it.
        var currentView = uidoc.Document.ActiveView;

        // Create views for each level
        var plans = CreateViewsPerFloorLevel(uidoc, _elementsSelected, dXmlSettings);

        // The same box is used for every level, so all floor images share one extent and one set
        // of geo bounds.
        var result = AddFloorplanViews(uidoc, plans, boundingBox, p1, dXmlSettings, _elementsSelected, dXmlSitePlanSettings, useEchoFloorplanImage, progressReporter);
        DeleteCreatedViews(uidoc, plans, currentView);

        return result;

    }
    /// <summary>
    /// Create floor plans for each level of the selected elements
    /// </summary>
    /// <param name="uidoc"></param>
    /// <param name="_elementsSelected"></param>
    /// <param name="dXmlSettings"></param>
    /// <returns></returns>
    private static List<View> CreateViewsPerFloorLevel(UIDocument uidoc, List<Element> _elementsSelected, SiteDesignerSettings dXmlSettings)
    {
        var views = new List<View>();
        // One view is made per distinct LevelId; elements with no level are grouped under
        // InvalidElementId and skipped below.
        var levelGroups = _elementsSelected
            .GroupBy(x => x.LevelId);

        var viewType = GetViewFamilyType(uidoc);

        // Get ViewTemplate from settings
        var viewTemplate = GetViewTemplateById(uidoc, dXmlSettings);

        // All views are created in one transaction; if anything throws before Commit, disposing
        // the transaction in the finally block rolls back every view created so far.
        var transaction = new Transaction(uidoc.Document, "PDF");
        try
        {
            transaction.Start();

            foreach (var group in levelGroups)
            {
                if (group.Key == ElementId.InvalidElementId)
                    continue;

                // Create floor plan view
                var level = uidoc.Document.GetElement(group.Key) as Level;

                // viewType is the first floor-plan type found by GetViewFamilyType.
                var view = ViewPlan.Create(uidoc.Document, viewType.Id, group.Key);

                if (viewTemplate != null)
                {
                    view.ViewTemplateId = viewTemplate.Id;
                }

                views.Add(view);
                if (level != null)
                {
                    // Renaming fails when the name is already in use, and the error is ignored, so
                    // the view keeps its default name and is still exported.
                    try
                    {
                        view.Name = "AXIS - Hämtade planritningar " + level.Name;
                    }
                    catch { }
                }
            }
            transaction.Commit();

            // Sort views by level elevation
            views = views
                .OrderBy(v => v.GenLevel.Elevation)
                .ToList();
        }
        finally
        {
            transaction.Dispose();
        }

        return views;
    }

    /// <summary>
    /// Get ViewFamilyType
    /// </summary>
    /// <param name="uidoc"></param>
    /// <returns></returns>
    private static ViewFamilyType GetViewFamilyType(UIDocument uidoc)
    {
        var viewTypes = new FilteredElementCollector(uidoc.Document)
                        .OfClass(typeof(ViewFamilyType))
                        .Cast<ViewFamilyType>()
                        .Where(vft => vft.ViewFamily == ViewFamily.FloorPlan);
        // Returns null when the document has no floor-plan type that looks down.
        return viewTypes.FirstOrDefault(v =>
        v.ViewFamily == ViewFamily.FloorPlan &&
        v.PlanViewDirection == PlanViewDirection.Down
    );
    }
    private static View? GetViewTemplateById(UIDocument uidoc, SiteDesignerSettings dXmlSettings)
    {
        // A stored id of -1 means no template is configured; an id that matches no floor-plan
        // template also gives null, and the views then keep their defaults.
        if (dXmlSettings.AecSettings.ViewTemplateId == -1) return null;

        return new FilteredElementCollector(uidoc.Document)
          .OfClass(typeof(View))
          .Cast<View>()
          .FirstOrDefault(v => v.IsTemplate && v.ViewType == ViewType.FloorPlan && v.Id.GetValue() == dXmlSettings.AecSettings.ViewTemplateId);

    }

    /// <summary>
    /// Add floorplan views to site designer settings
    /// </summary>
    /// <param name="uidoc"></param>
    /// <param name="plans"></param>
    /// <param name="boundingBox"></param>
    /// <param name="insertionPoint"></param>
    /// <param name="dXmlSettings"></param>
    /// <param name="_elementsSelected"></param>
    /// <param name="dXmlSitePlan"></param>
    /// <param name="mIsSavePdfChecked"></param>
    /// <param name="progressReporter"></param>
    /// <returns></returns>
    private static int AddFloorplanViews(
        UIDocument uidoc,
        List<View> plans,
        BoundingBoxXYZ boundingBox,
        XYZ insertionPoint,
        SiteDesignerSettings dXmlSettings,
        List<Element> _elementsSelected,
        SiteDesignerSettings dXmlSitePlan,
        bool mIsSavePdfChecked,
        SDProgressReporter? progressReporter)
    {
        int errorCount = 0;
        int sucessCount = 0;

        // Only the 1024 pixel width is fixed here; FitToPage with a horizontal fit lets the
        // exporter derive the height.
        var imageExportOptions = new ImageExportOptions
        {
            ZoomType = ZoomFitType.FitToPage,
            PixelSize = 1024,
            FitDirection = FitDirectionType.Horizontal,
            HLRandWFViewsFileType = ImageFileType.BMP,
            ShadowViewsFileType = ImageFileType.BMP,
            ImageResolution = ImageResolution.DPI_600,
            ExportRange = ExportRange.SetOfViews,
            Zoom = 1
        };

        // Recomputed from the same selection so ImportCameras can find the elements of the level
        // of each view.
        var levelGroups = _elementsSelected
            .GroupBy(x => x.LevelId);

        int levelProcessed = 0;
        // The total counts every created view, while levelProcessed counts only views that pass
        // the checks below, so progress may end below the total.
        int levelsTotal = plans.Count;
        foreach (var planView in plans)
        {
            try
            {
                var plan = planView as ViewPlan;
                // Skip templates, non-floor-plan views, or views we can't print
                if (plan is null || plan.IsTemplate || !plan.CanBePrinted)
                    continue;

                // fetch plan view level
                var level = planView.GenLevel;
                if (level is null)
                    continue;

                levelProcessed++;
                var levelName = level.Name;
                progressReporter?.ReportFloorPlanProgress(levelProcessed, levelName, levelsTotal);

                // Export the floor plan image for this level
                System.Drawing.Size jpgSize = default;

                string jpgFilename = string.Empty;
                // When no image is exported, the map still gets an image entry, with a name that
                // is only the prefix and a size of 0 × 0.
                if (mIsSavePdfChecked)
                {
                    jpgFilename = RevitView.ExportFloorplanViewToJpg(
                        uidoc,
                        plan,
                        boundingBox,
                        imageExportOptions,
                        System.Drawing.Imaging.ImageFormat.Jpeg,
                        out jpgSize,
                        GetImageCategories(uidoc),
                        true,
                        GetLabelExportCategories(uidoc));
                }

                // Create map entry for this level
                var currentMap = CreateFloorplanMapEntry(
                    level,
                    jpgFilename,
                    jpgSize,
                    boundingBox);

                var outputCam = SiteDesignerCameraImporter.ImportCameras(
                    uidoc,
                    plan, 
                    levelGroups,
                    currentMap,
                    insertionPoint,
                    dXmlSettings,
                    dXmlSitePlan);

                // A negative camera result counts as one error for this level, but the map is
                // still added below.
                if (outputCam < 0)
                {
                    errorCount++;
                }
                else
                {
                    sucessCount += outputCam;
                }

                //Add the new maps
                dXmlSettings.Settings.maps.Add(currentMap);
            }
            catch (Exception ex)
            {
                // A failure on one view is logged and counted, and the loop goes on to the next
                // view.
                errorCount++;
                _logService.Error(
                    $"AddFloorplanViews Failed on element, {planView?.Name}: {ex.Message}", 
                    ex);
            }
        }

        // Carry over the matching maps of the existing site plan, without installation points that are already present
        if (dXmlSitePlan?.Settings?.maps != null)
        {
            // Only maps from the existing site plan whose linkedId has the prefix written by
            // CreateFloorplanMapEntry are kept, and only if no new map has the same id; a level
            // exported again therefore replaces its old map.
            var mapsNotInNew = dXmlSitePlan.Settings.maps.Where(x => x.linkedId.StartsWith("axis-") && !dXmlSettings.Settings.maps.Any(n => n.id == x.id)).ToList();
            foreach (var map in mapsNotInNew)
            {
                // Each installation point already present is removed from the carried map by
                // itemId, removing only the first match. Carried maps are appended as they are
                // processed, so their points also remove duplicates from later carried maps.
                foreach (var installationPoint in dXmlSettings.Settings.maps.SelectMany(m => m.installationPoints))
                {
                    var itemInstallationPoint = map.installationPoints.Where(i => i.itemId == installationPoint.itemId).FirstOrDefault();
                    if (itemInstallationPoint != null)
                    {
                        map.installationPoints.Remove(itemInstallationPoint);
                    }
                }
                dXmlSettings.Settings.maps.Add(map);
            }
        }

        // Errors are packed into the result. For example, 5 cameras and 2 errors give -(5 + 2 ×
        // 1000) = -2005, and 5 cameras with no errors give 5.
        return errorCount > 0 ? -(sucessCount + errorCount * 1000) : sucessCount;
    }
    private static List<Category> GetImageCategories(UIDocument uidoc)
    {
        // The variable names do not match the categories fetched: this list holds Generic Model
        // and Security Devices.
        var defaultFloorCategory = Category.GetCategory(uidoc.Document, BuiltInCategory.OST_GenericModel);
        var defaultLabelCategory = Category.GetCategory(uidoc.Document, BuiltInCategory.OST_SecurityDevices);

        return new List<Category>
                {
                    defaultFloorCategory,
                    defaultLabelCategory
                };
    }
    private static List<Category> GetLabelExportCategories(UIDocument uidoc)
    {
        // This list holds Generic Model Tags and Room Tags and is passed to the export as a
        // separate category list.
        var defaultLabelCategory = Category.GetCategory(uidoc.Document, BuiltInCategory.OST_GenericModelTags);
        var defaultDeviceCategory = Category.GetCategory(uidoc.Document, BuiltInCategory.OST_RoomTags);

        return new List<Category>
        {
            defaultLabelCategory,
            defaultDeviceCategory
        };
    }


    /// <summary>
    /// Create a new floorplan map entry
    /// </summary>
    /// <param name="level"></param>
    /// <param name="jpgFilename"></param>
    /// <param name="jpgSize"></param>
    /// <param name="boundingBox"></param>
    /// <returns></returns>
    private static Map CreateFloorplanMapEntry(Level level, string jpgFilename, System.Drawing.Size jpgSize, BoundingBoxXYZ boundingBox)
    {
        // A fixed reference coordinate is the bottom-left corner of every floor image's geo
        // bounds, whatever the real site location.
        const double Latitude = 55.716599410231176;
        const double Longitude = 13.21625983184935;

        // The box size in millimetres. For example, a 20 m by 10 m box gives widthRange 20000 and
        // heightRange 10000, which become 20 and 10 after the division by 1000 below.
        double widthRange = UnitUtils.ConvertFromInternalUnits(boundingBox.Max.X - boundingBox.Min.X, UnitTypeId.Millimeters);
        double heightRange = UnitUtils.ConvertFromInternalUnits(boundingBox.Max.Y - boundingBox.Min.Y, UnitTypeId.Millimeters);

        // The top edge is offset north from the reference latitude by the box height, and the
        // right edge is offset east by the width.
        double topLatitude = GeoMath.DestinationLatitude(Latitude,  heightRange / 1000);

        var rightLongitude = GeoMath.DestinationLongitude(Longitude, Latitude, widthRange / 1000);

        // Id and linkedId are both derived from the level's UniqueId, so a level exported again
        // gets the same id; the carry-over step in AddFloorplanViews compares against this id.
        Map currentMap = new()
        {
            id = "axis-" + level.UniqueId,
            linkedId = "axis-" + level.UniqueId,
            name = level.Name,
            type = "floorplan",
            images = new List<Image>()
        };

        var newImage = new Image
        {
            image = "axis-image-" + jpgFilename,
            width = jpgSize.Width,
            height = jpgSize.Height,
            key = Guid.NewGuid().ToString(),
            imageBounds = new Imagebounds
            {
                topLeft = new Topleft { lat = topLatitude, lng = Longitude },
                bottomRight = new Bottomright { lat = Latitude, lng = rightLongitude }

            }
        };
        currentMap.images.Add(newImage);
        return currentMap;
    }

    /// <summary>
    /// Delete created views as part of cleanup.
    /// </summary>
    /// <param name="uidoc"></param>
    /// <param name="plans"></param>
    /// <param name="currentView"></param>
    private static void DeleteCreatedViews(UIDocument uidoc, List<View> plans, View currentView)
    {
        // Nothing was created, so there is nothing to restore or delete.
        if (plans == null || plans.Count == 0)
            return;
        // Switch back to original view before deleting
        try
        {
            // Revit will not delete the view that is currently active, so the original view is
            // restored first; a failure here is ignored.
            uidoc.ActiveView = currentView;
        }
        catch (Exception) { }
        // Delete created views
        var transaction = new Transaction(uidoc.Document, "Delete Temp Views");
        try
        {
            // Start transaction to delete the views
            transaction.Start();
            foreach (var plan in plans)
            {
                // Each deletion is wrapped separately, so one view that cannot be deleted does not
                // stop the others or the commit.
                try
                {
                    uidoc.Document.Delete(plan.Id);
                }
                catch (Exception) { }
            }
            transaction.Commit();
        }
        finally
        {
            transaction.Dispose();
        }
    }
}

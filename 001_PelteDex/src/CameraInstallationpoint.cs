using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using AllaZa = PelteDex.PridaDor.Functions.AllaZa;

internal static class ReflectionHelpers {
    public static System.Reflection.Assembly GetTypeAssembly(Type type){return type.Assembly; }
    public static T CreateInstance<T>(Type type)where T : class{return(T)Activator.CreateInstance(type); }
    public static object InvokeMethodByName(string typeName,string methodName,object[] paramsObjects){
        System.Type type = System.Type.GetType(typeName, true);
        System.Reflection.MethodInfo methodInfo = type.GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        if (methodInfo == null)
            throw new System.MissingMethodException(typeName, methodName);
        object classInstance = methodInfo.IsStatic ? null : System.Activator.CreateInstance(type);
        return methodInfo.Invoke(classInstance, paramsObjects);
    }
    public static (object returnObj, System.Reflection.Assembly GetTypeFromAssembly) EmptyResult(){return (null, null); }
}

#if false // another version of the built SiteDesignerCameraImporter (002); its ProcessPhysicalAccessControllers and GeoConverter stand in no part
static partial class CameraImporter {
    private static readonly ILogger Logger = new ProductSelectorLogger(typeof(CameraImporter));

    private const double refLat = 55.716599410231176;
    private const double refLon = 13.21625983184935;

    public static int ImportCameras(UIDocument currentDoc, ViewPlan currentView, IEnumerable<IGrouping<ElementId, Element>> allAxisCamerasByLevel, AllaZa.Classes.SiteDesignerSettings.Map map, XYZ rpBp, AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings templates, AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings stw2)
    {
        try
        {
            int countWarning = 0;
            // Only cameras whose level group matches the view's generating level are exported, so
            // each floor plan yields the cameras of its own level.
            IEnumerable<Element> source = allAxisCamerasByLevel.Where(group => group.Key == currentView.GenLevel.Id).SelectMany(group => (IEnumerable<Element>)group);
            List<Element> currentElements = source.ToList();
            var currentViewCameras = new Dictionary<string, AxisCamera>();
            var currentViewPhysicalControllers = new List<AllaZa.Classes.SiteDesignerSettings.Physicalaccesscontroller>();
            foreach (var currentElement in currentElements)
            {
                var zenneRia = new AxisCamera(currentElement);
                // Elements with a PIAID of zero are skipped before any template lookup.
                if (zenneRia?.PIAID == 0) continue;
                if (zenneRia.FamilyInstance == null || zenneRia.FamilyInstance.IsHidden(currentView))
                    continue;
                // Template items are matched through linkedId, which must be "AXIS_" plus the
                // element's UniqueId. Cameras without a matching item are skipped without a
                // warning.
                AllaZa.Classes.SiteDesignerSettings.SettingsItem cameraBaseItem = templates.Settings.items.All.FirstOrDefault(item => item.linkedId == "AXIS_" + currentElement.UniqueId);
                if (cameraBaseItem == null)
                    continue;
                AllaZa.Classes.SiteDesignerSettings.SettingsItem parentItem = templates.Settings.items.GetParent(cameraBaseItem);
                // Cameras whose parent is a physical access controller get no installation point
                // here. They are collected by item id and handled with their controller after the
                // loop.
                if (parentItem is AllaZa.Classes.SiteDesignerSettings.Physicalaccesscontroller)
                {
                    if (string.IsNullOrEmpty(cameraBaseItem.id))
                    {
                        countWarning++;
                        Logger.Warning("Skip camera element " + currentElement.UniqueId + " it is missing a id");
                        continue;
                    }
                    // Dictionary.Add throws on a duplicate item id. The catch below then aborts
                    // the whole view with -1.
                    currentViewCameras.Add(cameraBaseItem.id, zenneRia);
                    continue;
                }
                AllaZa.Classes.SiteDesignerSettings.Installationpoint newInstallationPoint = CreateInstallationPoint(zenneRia, rpBp, map.name, cameraBaseItem, parentItem);
                ImageSensorManager.AddImageSensors(zenneRia, newInstallationPoint, templates, stw2);
                map.installationPoints.Add(newInstallationPoint);
                // When the camera's own template item is also an access controller, that
                // controller is queued for the same post-loop step.
                var pac = templates.Settings.items.physicalAccessControllers.FirstOrDefault(controller => controller.id == cameraBaseItem.id);
                if (pac != null)
                {
                    currentViewPhysicalControllers.Add(pac);
                }
            }
            // This runs after the loop so that every controller and every camera keyed to it on
            // this view is already known.
            ProcessPhysicalAccessControllers(map, currentViewPhysicalControllers, currentViewCameras, rpBp, ref countWarning);
            if (countWarning > 0) Logger.Warning($"{countWarning} installation points on layout {currentView.Name} not synced with the templates due to missing information, check the log for details");
            // Parent links are resolved last, once all points of the map exist, so the order in
            // which points were added does not matter.
            UpdateParentInstallationPointIds(map);
            return countWarning;
        }
        catch (Exception ex)
        {
            Logger.Error(StringTable.zs(-510952982) + (currentView?.Name ?? StringTable.zs(-510953302)) + StringTable.zs(-510960441) + ex.Message, ex);
            // -1 marks a failed view; any other return value is the warning count, which is zero
            // or more.
            return -1;
        }
    }

    private static AllaZa.Classes.SiteDesignerSettings.Installationpoint CreateInstallationPoint(
    AxisCamera camera,
    XYZ projectBasePoint,
    string parentLevel,
    AllaZa.Classes.SiteDesignerSettings.SettingsItem cameraBaseItem,
    AllaZa.Classes.SiteDesignerSettings.SettingsItem parentItem)
    {
        LocationPoint currentLocation = camera.FamilyInstance.Location as LocationPoint;

        // Offsets are taken from the project base point and converted from internal feet to
        // meters. For example, a 32.8084 ft difference gives 10 m.
        double lengthX = UnitUtils.ConvertFromInternalUnits(currentLocation.Point.X - projectBasePoint.X, UnitTypeId.Meters);
        double lengthY = UnitUtils.ConvertFromInternalUnits(currentLocation.Point.Y - projectBasePoint.Y, UnitTypeId.Meters);
        // The Y offset (north) drives latitude and the X offset (east) drives longitude, both
        // relative to the fixed reference coordinates.
        double locationLat = GeoConverter.CalcLat(refLat, lengthY);
        double locationLon = GeoConverter.CalcLon(refLon, refLat, lengthX);

        // id depends only on the element. linkedId also embeds the map name, so the same camera
        // gets a different linkedId on each map.
        AllaZa.Classes.SiteDesignerSettings.Installationpoint point = new AllaZa.Classes.SiteDesignerSettings.Installationpoint
        {
            id = "AXIS_" + camera.FamilyInstance.UniqueId,
            linkedId = "AXIS_" + parentLevel + "_" + camera.FamilyInstance.UniqueId,
            height = UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters),
            itemId = cameraBaseItem.id,
            location = new AllaZa.Classes.SiteDesignerSettings.Location
            {
                lat = locationLat,
                lng = locationLon
            },
            color = "#ffffffff",
            imageSensors = new List<AllaZa.Classes.SiteDesignerSettings.Imagesensor>()
        };
        // parentItemId stays unset when there is no parent, and UpdateParentInstallationPointIds
        // then ignores the point.
        if (parentItem is not null)
        {
            point.parentItemId = parentItem.id;
        }
        return point;
    }

    private static void UpdateParentInstallationPointIds(AllaZa.Classes.SiteDesignerSettings.Map map)
    {
        foreach (var point in map.installationPoints)
        {
            // Points that already have a parent installation point are left untouched. Otherwise
            // the first point whose itemId equals the parent item id wins, and the link stays null
            // when none matches.
            if (!string.IsNullOrEmpty(point.parentItemId) && string.IsNullOrEmpty(point.parentInstallationPointId))
            {
                var parentPoint = map.installationPoints.FirstOrDefault(p => p.itemId == point.parentItemId);
                point.parentInstallationPointId = parentPoint?.id;
            }
        }
    }
}
#endif

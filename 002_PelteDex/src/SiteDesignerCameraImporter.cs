/*
 * Converts camera family instances on the active view's level into Site Designer installation
 * points and adds them to the supplied map. ImportCameras filters elements by the view's level and
 * skips cameras with a zero PIAID, hidden cameras and cameras without a matching settings item.
 * Cameras whose settings parent is a physical access controller are set aside, keyed by settings
 * id; every other camera becomes an installation point with image sensors. Controllers that match
 * a placed camera's settings id then get door installation points from AddDoors.
 * UpdateParentsForDoors runs last, after every point exists, and links each point to its parent
 * point by item id.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using Location = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Location;
using Map = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Map;

internal static class SiteDesignerCameraImporter
{
    private static readonly ILogger logger = new ProductSelectorLogger(typeof(SiteDesignerCameraImporter));

    /// <summary>
    /// Generate SD settings JSON from specific import revit model linked into the current project
    /// </summary>
    /// <param name="doc">Active project document</param>
    /// <param name="activeView">Active project view</param>
    /// <param name="generalLevel">GeneralLevel added from an import link</param>
    /// <param name="map">Part of SD settings for the cameras</param>
    /// <param name="linkOrigin">Origin of the linked Revit model</param>
    /// <param name="sdSettings">SD settings</param>
    /// <param name="sdSettingsOld">Previous SD settings</param>
    /// <returns>Number of cameras without an id, or -1 on failure</returns>
    public static int ImportCameras(
        UIDocument doc,
        ViewPlan activeView,
        IEnumerable<IGrouping<ElementId, Element>> generalLevel,
        Map map,
        XYZ linkOrigin,
        SiteDesignerSettings sdSettings,
        SiteDesignerSettings sdSettingsOld)
    {
        try
        {
            // Keeps only the groups whose key equals the view's level id and flattens them into
            // one element list.
            var allCameras = generalLevel
                .Where(app => app.Key == activeView.GenLevel.Id)
                .SelectMany(app => app).ToList();

            // Holds controller-parented cameras keyed by settings id, and AddDoors looks up door
            // readers here. A duplicate id makes Add throw, which the catch turns into a -1
            // result.
            var allCamerasDict = new Dictionary<string, AxisCamera>();
            // Collects controllers whose id equals a placed camera's settings id; only these get
            // door points.
            var pacsWithCamera = new List<Physicalaccesscontroller>();
            // Shared with AddDoors by ref, so the returned count covers both id-less cameras and
            // unresolved door readers.
            var missingCamerasId = 0;
            foreach (var cameraElement in allCameras)
            {
                var cameraObj = new AxisCamera(cameraElement);
                if (cameraObj?.PIAID == 0)
                {
                    continue;
                }
                if (cameraObj?.FamilyInstance != null && !cameraObj.FamilyInstance.IsHidden(activeView))
                {
                    // Finds the first settings item whose linkedId is "RevitId." followed by the
                    // element's UniqueId.
                    var cameraSettings =
                        sdSettings.Settings.items.All.FirstOrDefault(settingsItem =>
                           settingsItem.linkedId == "RevitId." + cameraElement.UniqueId);
                    if (cameraSettings == null)
                    {
                        continue;
                    }
                    var cameraParentItem = sdSettings.Settings.items.GetParent(cameraSettings);
                    // These cameras get no installation point of their own; they are only used to
                    // position doors.
                    if (cameraParentItem is Physicalaccesscontroller)
                    {
                        // A settings item without an id cannot be a dictionary key, so the camera
                        // is counted and dropped instead.
                        if (string.IsNullOrEmpty(cameraSettings.id))
                        {
                            missingCamerasId++;
                            logger.Warning("Element: " + cameraElement.UniqueId + " added or reloaded.");
                            continue;
                        }

                        allCamerasDict.Add(cameraSettings.id, cameraObj);
                        continue;
                    }
                    var installationPoint = CreateInstallationPoint(
                        cameraObj,
                        linkOrigin,
                        map.name,
                        cameraSettings,
                        cameraParentItem);

                    ImageSensorManager.AddImageSensors(
                        cameraObj,
                        installationPoint,
                        sdSettings,
                        sdSettingsOld);

                    map.installationPoints.Add(installationPoint);

                    var pac = sdSettings.Settings.items.physicalAccessControllers.FirstOrDefault(setting =>
                        setting.id == cameraSettings.id);
                    if (pac != null)
                    {
                        pacsWithCamera.Add(pac);
                    }
                }
            }

            // Must run after the loop, because each controller's door points copy from an
            // installation point that the loop has already added to the map.
            AddDoors(map, pacsWithCamera, allCamerasDict, linkOrigin, ref missingCamerasId);

            if (missingCamerasId > 0)
            {
                logger.Warning($"{missingCamerasId} cameras added or reloaded. Note that a new SD settings JSON " +
                               $"file should be generated when restoring the installation in Site Designer " +
                               $"for model {activeView.Name}");
            }

            // Fills parentInstallationPointId for camera and door points alike.
            UpdateParentsForDoors(map);

            return missingCamerasId;
        }
        catch (Exception e)
        {
            // The null-conditional keeps the message itself from throwing when activeView is null.
            logger.Error("Error in GenerateSDSettings for model: " + (activeView?.Name ?? "null") + " - " + e.Message, e);
            return -1;
        }
    }

    private static Installationpoint CreateInstallationPoint(
        AxisCamera cameraObj,
        XYZ linkOrigin,
        string linkedRevitModelName,
        SettingsItem installationPointSettingsItem,
        SettingsItem cameraParentItem)
    {
        // A camera whose Location is not a LocationPoint throws here, and the catch in
        // ImportCameras then returns -1.
        var locationPoint = cameraObj.FamilyInstance!.Location as LocationPoint;

        // Offsets are taken from the link origin in Revit's internal feet and converted to meters,
        // so a 10-foot difference in X gives x = 3.048.
        var x = UnitUtils.ConvertFromInternalUnits(locationPoint!.Point.X - linkOrigin!.X, UnitTypeId.Meters);
        var y = UnitUtils.ConvertFromInternalUnits(locationPoint.Point.Y - linkOrigin.Y, UnitTypeId.Meters);

        // These fixed reference coordinates anchor every offset; AddDoors repeats the same pair,
        // so camera and door points share one frame.
        const double fixedCenterLat = 55.716599410231176;
        const double centerLng = 13.21625983184935;

        // The north offset y alone moves the latitude, and the east offset x moves the longitude,
        // computed at the reference latitude.
        var lat = GeoMath.DestinationLatitude(fixedCenterLat, y);
        var lng = GeoMath.DestinationLongitude(centerLng, fixedCenterLat, x);

        // itemId ties the point to its settings item, and AddDoors and UpdateParentsForDoors both
        // match on it.
        var installationPoint = new Installationpoint
        {
            id = "RevitId." + cameraObj.FamilyInstance.UniqueId,
            linkedId = "RevitId." + linkedRevitModelName + "." + cameraObj.FamilyInstance.UniqueId,
            height = UnitUtils.ConvertFromInternalUnits(cameraObj.Offset, UnitTypeId.Meters),
            itemId = installationPointSettingsItem.id,
            location = new Location()
            {
                lat = lat,
                lng = lng
            },
            color = "#ffffff",
            imageSensors = []
        };

        // With no parent item, parentItemId stays unset and UpdateParentsForDoors leaves the point
        // alone.
        if (cameraParentItem != null)
        {
            installationPoint.parentItemId = cameraParentItem.id;
        }

        return installationPoint;
    }

    private static void AddDoors(
        Map map,
        List<Physicalaccesscontroller> pacs,
        Dictionary<string, AxisCamera> allCamera,
        XYZ linkOrigin,
        ref int missingCamerasId)
    {
        foreach (var pac in pacs)
        {
            // Finds the camera point created in ImportCameras, whose itemId was set from the same
            // settings id as the controller.
            var parentInstallationPoint =
                map.installationPoints.FirstOrDefault(installationPoint => installationPoint.itemId == pac.id);
            if (parentInstallationPoint == null || pac.doors == null)
            {
                continue;
            }

            foreach (var door in pac.doors)
            {
                // Each door starts at its controller's point position and height; the Location is
                // a new object, so moving the door later leaves the parent unchanged.
                var newDoorIP = new Installationpoint()
                {
                    id = "RevitId." + door.id,
                    linkedId = "RevitId." + door.id,
                    height = parentInstallationPoint.height,
                    itemId = door.id,
                    location = new Location()
                    {
                        lat = parentInstallationPoint.location.lat,
                        lng = parentInstallationPoint.location.lng
                    },
                    color = "#ffffff",
                    parentItemId = pac.id
                };

                // The first reader on side A is used, falling back to side B; with no reader at
                // all, the door keeps the controller's position.
                var cameraDevice = door.sideA.readers.FirstOrDefault() ?? door.sideB.readers.FirstOrDefault();
                if (cameraDevice != null)
                {
                    // A reader id found in the dictionary moves the door to that camera's
                    // converted position and height.
                    if (allCamera.TryGetValue(cameraDevice.id, out var camera))
                    {
                        var locationPoint = camera.FamilyInstance.Location as LocationPoint;

                        var x = UnitUtils.ConvertFromInternalUnits(locationPoint.Point.X - linkOrigin.X, UnitTypeId.Meters);
                        var y = UnitUtils.ConvertFromInternalUnits(locationPoint.Point.Y - linkOrigin.Y, UnitTypeId.Meters);

                        const double fixedCenterLat = 55.716599410231176;
                        const double centerLng = 13.21625983184935;

                        var newLat = GeoMath.DestinationLatitude(fixedCenterLat, y);
                        var newLng = GeoMath.DestinationLongitude(centerLng, fixedCenterLat, x);

                        newDoorIP.location.lat = newLat;
                        newDoorIP.location.lng = newLng;
                        newDoorIP.height = UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters);
                    }
                    else
                    {
                        // The door is still added at the controller's position; only the counter
                        // and log record the unresolved reader.
                        missingCamerasId++;
                        logger.Warning($"Door {door.id} has a missing camera with id {cameraDevice.id}. Removal skipped.");
                    }
                }

                // Added whether or not a reader camera was found.
                map.installationPoints.Add(newDoorIP);
            }
        }
    }

    private static void UpdateParentsForDoors(Map map)
    {
        // Only properties change during the loop, so enumerating the list while assigning is
        // allowed.
        foreach (var installationPoint in map.installationPoints)
        {
            if (!string.IsNullOrEmpty(installationPoint.parentItemId) &&
                string.IsNullOrEmpty(installationPoint.parentInstallationPointId))
            {
                // Takes the first point whose itemId equals the parent item id; when none matches,
                // the field is set to null.
                var parentIP = map.installationPoints.FirstOrDefault(installationPointParent =>
                    installationPointParent.itemId == installationPoint.parentItemId);

                installationPoint.parentInstallationPointId = parentIP?.id;
            }
        }
    }
}

/*
 * Builds a map's installation points from Revit camera elements on one floor plan, matching each
 * element to a settings item by its UniqueId. Elements whose settings parent is a physical access
 * controller are not placed. Instead they are indexed by settings id so that door points can later
 * take their position. Other elements become installation points and get image sensors, and any
 * that match a controller have door points added. Door points are created only after all camera
 * points exist, and parent point ids are resolved last over the complete list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using Location = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Location;

internal static class SiteDesignerImporter
{
    private static readonly ILogger _logger = new ProductSelectorLogger(typeof(SiteDesignerImporter));

    /// <summary>
    /// Returns the number of elements and doors skipped for lacking settings or a reader element,
    /// or -1 when any exception is caught. map.installationPoints is filled in place, so points
    /// added before an exception stay in the map.
    /// </summary>
    public static int ImportCameraItems(
        UIDocument doc,
        ViewPlan floor,
        IEnumerable<IGrouping<ElementId, Element>> cameras,
        Map map,
        XYZ baseMapXYZ,
        SiteDesignerSettings settings,
        SiteDesignerSettings globalSettings)
    {
        int missingSettings = 0;
        try
        {
            // Only groups keyed by the floor's generating level are used, so cameras on other
            // levels give an empty list and a result of 0.
            var items = cameras.Where(n => n.Key == floor.GenLevel.Id).SelectMany(n => n).ToList();

            var pacById = new Dictionary<string, AxisCamera>();
            var links = new List<Physicalaccesscontroller>();

            foreach (var item in items)
            {
                var axisCamera = new AxisCamera(item);

                // Elements with a PIAID of zero are ignored and not counted as missing.
                if (axisCamera?.PIAID == 0)
                    continue;

                // Elements hidden in this view are skipped and not counted as missing.
                if (axisCamera.FamilyInstance != null && !axisCamera.FamilyInstance.IsHidden(floor))
                {
                    // The lookup uses the same "Installationpoint_" + UniqueId format that
                    // CreateInstallationPoint gives the point id. When no item matches, the
                    // element is skipped without being counted.
                    var settingsItem = settings.Settings.items.All.FirstOrDefault(n => n.linkedId == "Installationpoint_" + item.UniqueId);

                    if (settingsItem == null)
                        continue;

                    var sdGlobalItem = settings.Settings.items.GetParent(settingsItem);

                    // A child of a controller is stored by its settings id so that UpdateDoorsSide
                    // can place doors at its location. It gets no point of its own, and an empty
                    // id is counted as missing.
                    if (sdGlobalItem is Physicalaccesscontroller)
                    {
                        if (string.IsNullOrEmpty(settingsItem.id))
                        {
                            missingSettings++;

                            _logger.Warning("Hittade inte settings för physical access controller med UniqueId " + item.UniqueId + ", den kommer hoppas över.");
                            continue;
                        }
                        else
                        {
                            pacById.Add(settingsItem.id, axisCamera);
                            continue;
                        }
                    }

                    var installationPoint = CreateInstallationPoint(axisCamera, baseMapXYZ, map.name, settingsItem, sdGlobalItem);

                    ImageSensorManager.AddImageSensors(axisCamera, installationPoint, settings, globalSettings);

                    map.installationPoints.Add(installationPoint);

                    // When the camera's settings id also names a controller, that controller is
                    // queued so that its doors get points.
                    var linkedOut = settings.Settings.items.physicalAccessControllers.FirstOrDefault(n => n.id == settingsItem.id);

                    if (linkedOut != null)
                        links.Add(linkedOut);
                }
            }

            // This must run after the loop, because it looks up each controller's point in
            // map.installationPoints and needs every reader in pacById.
            UpdateDoorsSide(map, links, pacById, baseMapXYZ, ref missingSettings);

            if (missingSettings > 0)
                _logger.Warning(missingSettings + " dörrar saknar settings, de kommer hoppas över vid export för: " + floor.Name + ".");

            // This runs last so that the door points added above also get parent point ids.
            UpdateParentLinks(map);

            return missingSettings;
        }
        catch (Exception ex)
        {
            _logger.Error("Error loading camera settings for " + (floor?.Name ?? "unknown floor") + ": " + ex.Message, ex);
            return -1;
        }
    }

    /// <summary>
    /// Converts the element's offset from the map base point into a latitude and longitude from a
    /// fixed origin. For example, location (100, 50) ft with base (40, 20) ft gives 60 and 30 ft,
    /// which becomes 18.288 m and 9.144 m passed to GeoMath.
    /// </summary>
    private static Installationpoint CreateInstallationPoint(
        AxisCamera camera,
        XYZ baseMapXYZ,
        string linkedId,
        SettingsItem settingsItem,
        SettingsItem parentItem)
    {
        var locPoint = camera.FamilyInstance.Location as LocationPoint;

        double feetX = locPoint.Point.X - baseMapXYZ.X;
        double feetY = locPoint.Point.Y - baseMapXYZ.Y;
        var mtrX = UnitUtils.ConvertFromInternalUnits(feetX, UnitTypeId.Meters);
        var mtrY = UnitUtils.ConvertFromInternalUnits(feetY, UnitTypeId.Meters);
        // The Y offset drives latitude and the X offset drives longitude, and the same origin
        // latitude is passed to both calls.
        var y = GeoMath.OffsetLatitude(55.7165994102311760245136339305954, mtrY);
        var x = GeoMath.OffsetLongitude(13.216259831849352396616479624156, 55.7165994102311760245136339305954, mtrX);

        var installationPoint = new Installationpoint
        {
            id = "Installationpoint_" + camera.FamilyInstance.UniqueId,
            linkedId = "Installationpoint_" + linkedId + '.' + camera.FamilyInstance.UniqueId,
            height = UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters),
            itemId = settingsItem.id,
            location = new Location
            {
                lat = y,
                lng = x,
            },
            color = "#b4b4b4",
            imageSensors = new List<Imagesensor>(),
        };

        if (parentItem != null)
            installationPoint.parentItemId = parentItem.id;

        return installationPoint;
    }

    /// <summary>
    /// For each queued controller that has a point and doors, adds one point per door, parented to
    /// the controller through parentItemId. Each door starts at the controller's position and
    /// height.
    /// </summary>
    private static void UpdateDoorsSide(
        Map map,
        List<Physicalaccesscontroller> links,
        Dictionary<string, AxisCamera> pacById,
        XYZ baseMapXYZ,
        ref int missingSettings)
    {
        foreach (var pac in links)
        {
            var pacInPoint = map.installationPoints.FirstOrDefault(n => n.itemId == pac.id);

            if (pacInPoint == null || pac.doors == null)
                continue;

            foreach (var door in pac.doors)
            {
                var doorPoint = new Installationpoint
                {
                    id = "Installationpoint_" + door.id,
                    linkedId = "Installationpoint_" + door.id,
                    height = pacInPoint.height,
                    itemId = door.id,
                    location = new Location
                    {
                        lat = pacInPoint.location.lat,
                        lng = pacInPoint.location.lng,
                    },
                    color = "#b4b4b4",
                    parentItemId = pac.id
                };

                // Only the first reader is used, with side A before side B. When there is no
                // reader, the door keeps the controller's position.
                var sensor = door.sideA.readers.FirstOrDefault() ?? door.sideB.readers.FirstOrDefault();

                if (sensor != null)
                {
                    // The reader id must match a settings id stored in pacById. The door then
                    // takes that element's converted position and height.
                    if (pacById.TryGetValue(sensor.id, out var axisCamera))
                    {
                        var locPoint = axisCamera.FamilyInstance.Location as LocationPoint;

                        double feetX = locPoint.Point.X - baseMapXYZ.X;
                        double feetY = locPoint.Point.Y - baseMapXYZ.Y;
                        var mtrX = UnitUtils.ConvertFromInternalUnits(feetX, UnitTypeId.Meters);
                        var mtrY = UnitUtils.ConvertFromInternalUnits(feetY, UnitTypeId.Meters);
                        var y = GeoMath.OffsetLatitude(55.7165994102311760245136339305954, mtrY);
                        var x = GeoMath.OffsetLongitude(13.216259831849352396616479624156, 55.7165994102311760245136339305954, mtrX);

                        doorPoint.location.lat = y;
                        doorPoint.location.lng = x;
                        doorPoint.height = UnitUtils.ConvertFromInternalUnits(axisCamera.Offset, UnitTypeId.Meters);
                    }
                    else
                    {
                        // The door still gets a point at the controller's location, but it adds to
                        // the count the caller returns.
                        missingSettings++;

                        _logger.Warning("Hittade inte sensor för dörr med UniqueId " + door.id + " sensor:" + sensor.id);
                    }
                }

                map.installationPoints.Add(doorPoint);
            }
        }
    }

    /// <summary>
    /// Sets parentInstallationPointId to the id of the point whose itemId equals parentItemId. An
    /// existing value is kept, and a parent with no matching point leaves the field null.
    /// </summary>
    private static void UpdateParentLinks(Map map)
    {
        foreach (var point in map.installationPoints)
        {
            if (!string.IsNullOrEmpty(point.parentItemId))
            {
                var parent = map.installationPoints.FirstOrDefault(n => n.itemId == point.parentItemId);

                if (string.IsNullOrEmpty(point.parentInstallationPointId))
                    point.parentInstallationPointId = parent?.id;
            }
        }
    }
}

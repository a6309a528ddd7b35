/*
 * Places the not-yet-placed devices of a physical access controller in a row beside an instance
 * already on the canvas, after the user confirms. PlaceCameras finds the controller from the
 * processed item, either directly or through its parent link id, and builds an AccessGroup of the
 * controller and its side A and side B door readers. It drops devices that the Revit document
 * already holds and computes an X-offset position for each of the rest. It then creates an
 * instance at each position and applies the site designer settings to it. All positions share the
 * anchor instance's Y and Z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelnoBex.Classes;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.Classes.RevitExtensions;
using PelteDex.RenraBex.Infrastructure.Logger;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using DevExpress.XtraEditors;
using DevExpress.XtraSplashScreen;

internal static class SiteDesignerCameraPlacer
{
    /// <summary>
    /// Shared by all methods here; failures are logged as warnings and do not throw.
    /// </summary>
    private static readonly PelteDex.RenraBex.RenraBex.Core.Utils.ILogger Logger = new ProductSelectorLogger(typeof(SiteDesignerCameraPlacer));

    /// <summary>
    /// 0.15 m converted to Revit's internal feet, about 0.492 ft; it is used both as a gap and as a
    /// device half-width.
    /// </summary>
    private static double GetSpacingFt() => UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);

    public static void PlaceCameras(UIDocument uiDoc, SettingsItem processedItem, FamilyInstance cameraInstance, SiteDesignerSettings info, 
        List<ProductNew> cameras, List<ProductNew> hashes, string domain, Family family, ref ImportExportLog2 importLog, ref List<SettingsGroup> groups)
    {
        // Any missing input ends the call silently and places nothing.
        if (uiDoc == null || processedItem == null || cameraInstance == null || info == null) return;

        try
        {
            var settings = info.Settings;
            var pacs = settings?.items?.physicalAccessControllers;
            // The item qualifies when its linkedId equals a controller's linkedId. Otherwise it
            // qualifies only as a camera-type canvas item (case-insensitive match), which may
            // still reach a controller through ParentLinkId.
            bool isPacItem = pacs != null && pacs.Any(p => p.linkedId == processedItem.linkedId);

            bool isCameraCanvas = (processedItem.ItemType ?? "").Equals(HelperFunctions.STR_Camera, StringComparison.OrdinalIgnoreCase);
            if (!isPacItem && !isCameraCanvas) return;

            var pac = FindPacContext(processedItem, info);
            if (pac == null) return;

            var devices = GetDevicesToPlace(pac, uiDoc);
            if (devices.Count == 0) return;

            if (!ValidateDevicesExist(pac, devices)) return;

            var existingByLinkedId = GetExistingDevices(pac, processedItem, cameraInstance, devices);
            // Sort keys are side A readers 0, controller 1, all others 2. OrderBy is stable, so
            // each group keeps its original order.
            var orderedDevices = devices.OrderBy(d => pac.GetSideAReaders().Any(x => x.linkedId == d.linkedId) ? 0 : d.linkedId == pac.GetController().linkedId ? 1 : 2);

            foreach (var device in orderedDevices)
            {
                // Only devices given a position are created; GetExistingDevices never assigns one
                // to the processed item itself, so it is skipped here.
                if (!existingByLinkedId.TryGetValue(device.linkedId, out XYZ position))
                {
                    continue;
                }

                Logger.Info($"[PAC-CANVAS] Starting to create device {device.name ?? device.modelShortName} on canvas at position ({position.X}, {position.Y}, {position.Z})");

                var createdInstance = CameraFamilyFactory.CreateCameraInstanceAtPoint(uiDoc, info, device, position, cameras, hashes, domain, family, ref importLog, ref groups);
                if (createdInstance != null)
                {
                    SiteDesignerApplier.ApplySettings(uiDoc, device, createdInstance, info);
                }
            }
        }
        catch (Exception ex)
        {
            // An exception stops the loop, so devices after the failing one are not created, while
            // those already created stay.
            Logger.Warning("Error placing devices near camera -> PAC: " + ex.Message);
        }
    }

    /// <summary>
    /// The item's own linkedId is matched first and its ParentLinkId second; null means the item
    /// belongs to no controller.
    /// </summary>
    private static AccessGroup FindPacContext(SettingsItem item, SiteDesignerSettings info)
    {
        var pacs = info.Settings?.items?.physicalAccessControllers;
        if (pacs == null || pacs.Count == 0) return null;

        var directPac = pacs.FirstOrDefault(p => p.linkedId == item.linkedId);
        if (directPac != null) return CreatePacContext(directPac);

        if (!string.IsNullOrEmpty(item.ParentLinkId))
        {
            var parentPac = pacs.FirstOrDefault(p => p.linkedId == item.ParentLinkId);
            if (parentPac != null) return CreatePacContext(parentPac);
        }

        return null;
    }

    /// <summary>
    /// Readers are collected door by door, so a reader listed on two doors appears twice in the
    /// same side list.
    /// </summary>
    private static AccessGroup CreatePacContext(Physicalaccesscontroller pac)
    {
        var ctx = new AccessGroup();
        ctx.SetController(pac);

        foreach (var door in pac.doors ?? Enumerable.Empty<Door>())
        {
            if (door.sideA?.readers != null) ctx.GetSideAReaders().AddRange(door.sideA.readers);
            if (door.sideB?.readers != null) ctx.GetSideBReaders().AddRange(door.sideB.readers);
        }
        return ctx;
    }

    /// <summary>
    /// The controller is considered first, then side A readers, then side B readers; an empty
    /// result makes PlaceCameras return early.
    /// </summary>
    private static List<SettingsItem> GetDevicesToPlace(AccessGroup pac, UIDocument uiDoc)
    {
        var devicesToPlace = new List<SettingsItem>();

        if (!DevicesPlacedInProject(pac.GetController(), uiDoc))
            devicesToPlace.Add(pac.GetController());

        foreach (var d in pac.GetSideAReaders())
            if (!DevicesPlacedInProject(d, uiDoc)) devicesToPlace.Add(d);

        foreach (var d in pac.GetSideBReaders())
            if (!DevicesPlacedInProject(d, uiDoc)) devicesToPlace.Add(d);

        return devicesToPlace;
    }

    /// <summary>
    /// An empty linkedId counts as not placed. Any exception also returns false, so the device will
    /// be offered for placement again.
    /// </summary>
    private static bool DevicesPlacedInProject(SettingsItem item, UIDocument uiDoc)
    {
        if (string.IsNullOrEmpty(item?.linkedId)) return false;
        try
        {
            var searchCategories = new List<BuiltInCategory> { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
            // The document is collected again for every item checked, over security device and
            // electrical equipment instances that pass IsZenneRia.
            var allTelvonexFamilyInstances = uiDoc.Document.GetElements(searchCategories, true).Where(x => AxisCamera.IsZenneRia(x as FamilyInstance)).ToList();

            if (allTelvonexFamilyInstances.Count == 0) return false;

            // A match needs the stored link id plus a stored ElementId that is either null or
            // equal to the element's own id. An info entry pointing at another element therefore
            // does not count as placed.
            return CameraInfoLookup.ReadCameraInfos(uiDoc, allTelvonexFamilyInstances.Select(x => x.Id).ToList(), null).Any(x => x.Value?.SiteDesignerLinkId == item.linkedId && (x.Value.ElementId == null || x.Value.ElementId == x.Key.GetValue()));
        }
        catch (Exception ex)
        {
            Logger.Warning($"Error checking if SubitemId={item.linkedId} was placed yet. {ex.Message}");
            return false;
        }
    }

    private static Dictionary<string, XYZ> GetExistingDevices(AccessGroup pac, SettingsItem processedItem, FamilyInstance cameraInstance, List<SettingsItem> devices)
    {
        var existingByLinkedId = new Dictionary<string, XYZ>(StringComparer.Ordinal);
        var camCenter = (cameraInstance.Location as LocationPoint)?.Point ?? XYZ.Zero;
        double spacingFt = UnitUtils.ConvertToInternalUnits(0.15, UnitTypeId.Meters);
        // Half the anchor's bounding-box extent along X. If the instance has no box, the spacing
        // is used instead.
        double halfCam = cameraInstance.get_BoundingBox(null) is BoundingBoxXYZ cameraBox ? GetBoxWidth(cameraBox) / 2.0 : GetSpacingFt();
        double w = GetSpacingFt();

        // The processed item's role picks the layout: controller, a side A reader, or otherwise
        // the side B layout.
        bool isPac = pac.GetController().linkedId == processedItem.linkedId;
        bool isSideA = !isPac && pac.GetSideAReaders().Any(a => a.linkedId == processedItem.linkedId);

        // Side A readers go left of the anchor and side B readers go right. With halfCam 0.5 ft
        // and w = spacing = 0.492 ft, reader 0 sits 1.484 ft from the centre and reader 1 sits
        // 2.960 ft from it. Each step adds 2w plus spacing, 1.476 ft.
        if (isPac)
        {
            int i = 0;
            foreach (var dev in pac.GetSideAReaders().Where(r => devices.Any(x => x.linkedId == r.linkedId)))
            {
                double offset = halfCam + spacingFt + w + i * (w * 2.0 + spacingFt);
                existingByLinkedId[dev.linkedId] = new XYZ(camCenter.X - offset, camCenter.Y, camCenter.Z);
                i++;
            }

            int j = 0;
            foreach (var dev in pac.GetSideBReaders().Where(r => devices.Any(x => x.linkedId == r.linkedId)))
            {
                double offset = halfCam + spacingFt + w + j * (w * 2.0 + spacingFt);
                existingByLinkedId[dev.linkedId] = new XYZ(camCenter.X + offset, camCenter.Y, camCenter.Z);
                j++;
            }
        }
        else if (isSideA)
        {
            // The anchor is a side A reader, so the controller goes right of it at halfCam plus
            // two spacings. Side B readers continue further right from the controller.
            double pacGap = GetSpacingFt();
            double pacX = camCenter.X + halfCam + spacingFt + pacGap;

            if (devices.Any(a => a.linkedId == pac.GetController().linkedId))
            {
                existingByLinkedId[pac.GetController().linkedId] = new XYZ(pacX, camCenter.Y, camCenter.Z);
            }

            int i = 0;
            foreach (var dev in pac.GetSideBReaders().Where(r => devices.Any(x => x.linkedId == r.linkedId)))
            {
                double offset = pacGap + spacingFt + w + i * (w * 2.0 + spacingFt);
                existingByLinkedId[dev.linkedId] = new XYZ(pacX + offset, camCenter.Y, camCenter.Z);
                i++;
            }

            int j = 0;
            // The other side A readers go left of the anchor. The anchor itself is excluded so it
            // is not placed again.
            foreach (var dev in pac.GetSideAReaders().Where(r => r.linkedId != processedItem.linkedId && devices.Any(x => x.linkedId == r.linkedId)))
            {
                double offset = halfCam + spacingFt + w + j * (w * 2.0 + spacingFt);
                existingByLinkedId[dev.linkedId] = new XYZ(camCenter.X - offset, camCenter.Y, camCenter.Z);
                j++;
            }
        }
        else
        {
            // The anchor is treated as a side B reader, so this branch mirrors the side A one. The
            // controller and side A readers go left and the remaining side B readers go right.
            double pacGap = GetSpacingFt();
            double pacX = camCenter.X - halfCam - spacingFt - pacGap;

            if (devices.Any(a => a.linkedId == pac.GetController().linkedId))
            {
                existingByLinkedId[pac.GetController().linkedId] = new XYZ(pacX, camCenter.Y, camCenter.Z);
            }

            int i = 0;
            foreach (var dev in pac.GetSideAReaders().Where(r => devices.Any(x => x.linkedId == r.linkedId)))
            {
                double offset = pacGap + spacingFt + w + i * (w * 2.0 + spacingFt);
                existingByLinkedId[dev.linkedId] = new XYZ(pacX - offset, camCenter.Y, camCenter.Z);
                i++;
            }

            int j = 0;
            // This also covers a camera canvas item that only reaches the controller through its
            // parent. That item's id matches no side B reader, so no reader is excluded.
            foreach (var dev in pac.GetSideBReaders().Where(r => r.linkedId != processedItem.linkedId && devices.Any(x => x.linkedId == r.linkedId)))
            {
                double offset = halfCam + spacingFt + w + j * (w * 2.0 + spacingFt);
                existingByLinkedId[dev.linkedId] = new XYZ(camCenter.X + offset, camCenter.Y, camCenter.Z);
                j++;
            }
        }

        return existingByLinkedId;
    }

    /// <summary>
    /// Only the X extent is measured because every device is offset along X alone.
    /// </summary>
    private static double GetBoxWidth(BoundingBoxXYZ bb) => Math.Abs(bb.Max.X - bb.Min.X);

    private static bool ValidateDevicesExist(AccessGroup pac, List<SettingsItem> devices)
    {
        // Each device is labelled by model short name, then name, then linkedId. Any device that
        // is neither the controller nor a side A reader is labelled side B.
        string deviceList = string.Join(",", devices.Select(d =>
        {
            string deviceName = d.modelShortName ?? d.name ?? d.linkedId;
            string role = pac.GetController().linkedId == d.linkedId ? "controller" : pac.GetSideAReaders().Any(x => x.linkedId == d.linkedId) ? "side A" : "side B";
            return deviceName + " (" + role + ")";
        }));
        // The message is built from every device still to place. It is shown whenever this method
        // runs, whatever the devices' state.
        string msg = $"The devices {deviceList} are in the newer standby update project T000021 but have not been uploaded to the webservice yet.{Environment.NewLine}Either remove the product from the standby project or upload it.{Environment.NewLine}Do you still want to proceed?";

        // Any visible splash form is closed before the modal question is shown.
        if (SplashScreenManager.Default?.IsSplashFormVisible ?? false) SplashScreenManager.CloseForm(false);

        // Only Yes lets placement continue; No makes PlaceCameras return without placing anything.
        return XtraMessageBox.Show(msg, "Missing web service devices", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }

    /// <summary>
    /// Holds one controller plus its side A and side B reader lists. The getters return the live
    /// lists, which CreatePacContext fills through AddRange.
    /// </summary>
    private sealed class AccessGroup
    {
        private Physicalaccesscontroller _controller;
        private readonly List<SettingsItem> _sideADevices = new();
        private readonly List<SettingsItem> _sideBDevices = new();
        public Physicalaccesscontroller GetController() => _controller;
        public void SetController(Physicalaccesscontroller controller) => _controller = controller;
        public List<SettingsItem> GetSideAReaders() => _sideADevices;
        public List<SettingsItem> GetSideBReaders() => _sideBDevices;
    }
}

/*
 * Works out, for each camera settings item, whether any of its observation lenses is unavailable,
 * then redraws the tile view. A first pass walks _existingCameras, wraps each FamilyInstance as an
 * AxisCamera, and stores its observation lens map in SDCache under its PIA ID. A second pass over
 * settingsItems reads those maps back by each camera's piaId and sets HasUnavailableLens. SDCache
 * is the only link between the passes, so the first must run before the second for newly found
 * cameras to count. UpdateLensComboboxValues is a separate walk that asks each camera item with
 * lenses to rebuild its lens hashes.
 */
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public partial class SiteDesignerSettingsForm
{
    private void AssignObservationLensValues()
    {
        int lensCount = 0;

        IEnumerable<Element> revitCameras = _existingCameras;
        logger.Debug("SD_SETTINGS ASSIGN OLV _existingCameras count = " + _existingCameras.Count);
        foreach (Element e in revitCameras)
        {
            // Elements that are not family instances cannot be wrapped as AxisCamera and are
            // skipped.
            if (e is not FamilyInstance cameraInstance) continue;

            AxisCamera curCam = new AxisCamera(cameraInstance);
            if (curCam.PIAID == 0)
            {
                logger.Debug($"PIAID is 0 for {cameraInstance.Name} this product is considered the product with the camera missing on SD AIR");
                continue;
            }

            bool productExistsInPIA = SDCache.ProductExistsInPIA(curCam.PIAID);
            if (!productExistsInPIA)
            {
                logger.Debug($"SD_SETTINGS ASSIGN OLV Product with PIA ID = {curCam.PIAID} and name: {cameraInstance.Name} not exist in PIA so skip it");
                continue;
            }

            Dictionary<int, long>? idsHash = CameraInstancePlacer.GetAxisCameraObservationLens(curCam);
            // A null map makes the comparison false, so a null map and an empty map both count as
            // having no observation lens.
            bool hasObservationLens = idsHash?.Count > 0;

            if (hasObservationLens)
            {
                SDCache.AddObservationLensDataForProduct(curCam.PIAID, idsHash);
                logger.Debug($"SD_SETTINGS ASSIGNING ObservationLensDataForProduct for PIAID = {curCam.PIAID} and {cameraInstance.Name} {idsHash.Count} it contains in order: {string.Join(",", idsHash.Select(kvp => $"[{kvp.Key}]={kvp.Value}"))}");
            }
            else
            {
                logger.Debug($"SD_SETTINGS ASSIGN OLV PIA ID = {curCam.PIAID} and name: {cameraInstance.Name}  has no observation lens so skip it");
            }
        }


        foreach (var sdItem in settingsItems)
        {
            if (sdItem.SettingsItem is not Classes.SiteDesignerSettings.Camera camera) continue;
            // Items with no lenses are left with their current HasUnavailableLens value.
            if (camera.lenses == null || camera.lenses.Count == 0) continue;
            long? cameraPiaId = camera.piaId;
            if (!cameraPiaId.HasValue) continue;
            var idsHash = SDCache.GetObservationLensDataForProduct(cameraPiaId.Value);
            if (idsHash == null) continue;

            // Only the values, the lens PIA IDs, are matched later; the keys are ignored and
            // duplicate IDs collapse.
            var observationLensValues = new HashSet<long>(idsHash.Values);

            // The old value is kept only so the log can say whether the flag changed.
            bool beforeFlag = sdItem.HasUnavailableLens;
            // True when some observation lens has a non-null resourceAvailableHash lacking
            // camera.hash; a null hash counts as available. Example: set {101}, lens 101 with
            // hashes {"a"}, camera hash "b" gives true.
            sdItem.HasUnavailableLens = camera.lenses!
                                               .Where(lens => observationLensValues.Contains(lens.piaId))
                                               .Any(lens => lens.resourceAvailableHash != null && !lens.resourceAvailableHash.Contains(camera.hash));
            lensCount++;
            if (beforeFlag != sdItem.HasUnavailableLens)
            {
                logger.Debug($"HasUnavailableLens is changing to {sdItem.HasUnavailableLens} for {sdItem.Name} from {beforeFlag}");
            }
            else
            {
                logger.Debug($"HasUnavailableLens for {sdItem.Name} is NOT changing from {sdItem.HasUnavailableLens} so skipping it");
            }
        }

        logger.Debug($"YİNE AssignObservationLensValues is called with {lensCount}");
        void ForceRefresh()
        {
            tileView.RefreshData();
        }

        // Without a window handle there is nothing to redraw, but the flags above are already set.
        if (!gridDevices.IsHandleCreated) return;

        // Off the UI thread the refresh is queued with BeginInvoke and not awaited; on it, the
        // refresh runs through _wf.PerformSafely.
        if (gridDevices.InvokeRequired)
            gridDevices.BeginInvoke(ForceRefresh);
        else
        {
            _wf.PerformSafely(() =>
            {
                ForceRefresh();
            });
        }

    }

    private void UpdateLensComboboxValues()
    {
        foreach (var sdItem in settingsItems)
        {
            if (sdItem.SettingsItem is not Classes.SiteDesignerSettings.Camera camera) continue;
            if (camera.lenses == null || camera.lenses.Count == 0) continue;

            // Runs only for camera items that have at least one lens.
            camera.UpdateTheLensHashes();

        }
    }
}

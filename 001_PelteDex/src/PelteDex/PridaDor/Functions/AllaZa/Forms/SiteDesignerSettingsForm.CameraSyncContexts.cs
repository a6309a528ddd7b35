/*
 * Fills a shared lens cache from the model's camera instances, then flags camera settings items
 * that use lenses the cache does not list. SyncCameras runs two passes in a fixed order. The first
 * asks ElementUpdater for the lenses of each camera instance that has a nonzero PIAID and is not
 * yet cached, and stores them in SDCache keyed by that ID. The second reads those entries back to
 * recompute HasUnavailableLens on each settings item. RefreshView and ReloadSettingsForm hand
 * control back to the owning form.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DevExpress.XtraBars.Ribbon;
using SDCacheStore = PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache;
using SDCamera = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Camera;
using SDLens = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.Lens;
using SDSettingsItem = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettingsItem;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

public partial class SiteDesignerSettingsForm : RibbonForm
{
    private sealed partial class CameraSyncContext
    {
        internal void SyncCameras()
        {
            Form.logger.Debug(string.Format(StringTable.zs(-510969990), _existingCameras.Count));

            // Only FamilyInstance elements can be wrapped as an AxisCamera; any other element is
            // skipped without logging.
            foreach (Element element in _existingCameras)
            {
                var familyInstance = element as FamilyInstance;
                if (familyInstance == null)
                    continue;

                var camera = new AxisCamera(familyInstance);
                // A PIAID of 0 is treated as having no ID, so the camera is logged and skipped.
                if (camera.PIAID == 0)
                {
                    Form.logger.Debug(string.Concat(StringTable.zs(-510969936), familyInstance.Name, StringTable.zs(-510969960)));
                    continue;
                }

                // Because the cache is checked first, GetAvailableLenses runs at most once per
                // PIAID while its entry exists, including when several instances share one PIAID.
                if (SDCacheStore.ContainsCameraLenses(camera.PIAID))
                {
                    Form.logger.Debug(string.Format(StringTable.zs(-510969859), camera.PIAID, familyInstance.Name));
                    continue;
                }

                Dictionary<int, long> lenses = ElementUpdater.GetAvailableLenses(camera);
                // Null or empty results are not stored, so that camera is queried again on the
                // next sync and its settings items are skipped in the second pass.
                if (lenses != null && lenses.Count > 0)
                {
                    SDCacheStore.StoreCameraLenses(camera.PIAID, lenses);
                    Form.logger.Debug(string.Format(StringTable.zs(-510970860),
                        camera.PIAID,
                        familyInstance.Name,
                        lenses.Count,
                        string.Join(StringTable.zs(-510983959), lenses.Select(DelegateCache.FilterCallbacks.FormatLensEntry))));
                    continue;
                }

                Form.logger.Debug(string.Format(StringTable.zs(-510970731), camera.PIAID, familyInstance.Name));
            }

            int updatedCount = 0;
            foreach (SDSettingsItem settingsItem in Form.settingsItems)
            {
                var itemContext = new SettingsItemContext();
                itemContext.Owner = this;
                itemContext.SettingsItem = settingsItem;

                var state = new SettingsItemState();
                state.Context = itemContext;

                var sdCamera = state.Context.SettingsItem.SettingsItem as SDCamera;
                if (sdCamera == null)
                    continue;

                // Items without lenses, without a PIAID or without a cache entry keep their
                // previous HasUnavailableLens value.
                if (sdCamera.lenses == null || sdCamera.lenses.Count == 0)
                    continue;

                if (!sdCamera.piaId.HasValue)
                    continue;

                Dictionary<int, long> cachedLenses = SDCacheStore.GetCameraLenses(sdCamera.piaId.Value);
                if (cachedLenses == null)
                    continue;

                // Only the cached values, the lens IDs, are kept; the int keys are ignored.
                // Example: a cache of {1:101, 2:102} gives {101, 102}, so a candidate lens with ID
                // 103 sets the flag to true.
                state.AvailableLensIds = new HashSet<long>(cachedLenses.Values);

                bool previousValue = state.Context.SettingsItem.HasUnavailableLens;
                // Any stops at the first unavailable candidate lens; lenses rejected by
                // IsCandidateLens never affect the flag.
                state.Context.SettingsItem.HasUnavailableLens = sdCamera.lenses
                    .Where(DelegateCache.FilterCallbacks.IsCandidateLens)
                    .Any(state.IsLensUnavailable);
                updatedCount++;

                if (previousValue != state.Context.SettingsItem.HasUnavailableLens)
                {
                    Form.logger.Debug(string.Format(StringTable.zs(-510970436), state.Context.SettingsItem.HasUnavailableLens, state.Context.SettingsItem.Name, previousValue));
                }
                else
                {
                    Form.logger.Debug(string.Format(StringTable.zs(-510970394), state.Context.SettingsItem.Name, state.Context.SettingsItem.HasUnavailableLens));
                }
            }

            Form.logger.Debug(string.Format(StringTable.zs(-510971382), updatedCount));
        }

        internal void RefreshView()
        {
            Form.tileView.RefreshData();
        }

        internal void ReloadSettingsForm()
        {
            Form.PopulateScenarioLookup();
        }
    }

    private sealed class LensAvailabilityContext
    {
        public HashSet<long> AvailableLensIds;
        public CameraSyncContext Context;

        /// <summary>
        /// Returns true when the lens's piaId is absent from AvailableLensIds, and logs the result;
        /// lens.piaId must have a value and AvailableLensIds must be assigned first.
        /// </summary>
        internal bool IsLensAvailable(SDLens lens)
        {
            bool unavailable = !AvailableLensIds.Contains(lens.piaId.Value);
            Context.Form.logger.Debug(string.Format(StringTable.zs(-510971326),
                lens.piaId.Value,
                lens.name,
                unavailable ? StringTable.zs(-510971175) : StringTable.zs(-510971157)));
            return unavailable;
        }
    }

    private sealed class SettingsItemContext
    {
        public SDSettingsItem SettingsItem;
        public CameraSyncContext Owner;
    }
}

/*
 * Keeps the form's list of settings items (`settingsItems`) in step with the camera elements of
 * the Revit document, and shows changes in the tile view. The refresh, load and add methods write
 * the list positions of the items they change into a shared `modifiedIndices` list, and
 * `RefreshRows` then redraws those rows. Most of the other methods start by checking a boolean
 * flag, and each one clears its own flag, so the work runs once each time the flag is set.
 * `LoadSettings` rebuilds the settings and product lists from the document. `ReloadProducts`
 * refetches products and binds them to items again, and `SaveSettings` writes the settings back
 * when `isClosing` is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.FenbeVos.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.FenbeVos.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Tile;



namespace PelteDex.FenbeVos.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        /// <summary>
        /// For each id that passes every filter (listed in `_existingCameras`, present in the
        /// document, matched to a settings item by `ElementId`, and a valid `FenbeVo`), it compares
        /// the model name, camera name, PIA id and recording scenario, overwrites the values that
        /// differ and records the item's index.
        /// </summary>
        private void RefreshCameraItems(IReadOnlyList<ElementId> ids, List<int> modifiedIndices) {
            var scenarioChanged = false;

            foreach (var id in ids) {
                var currentId = id;

                // Ids missing from `_existingCameras` are skipped, so this method only updates
                // items for cameras that are already known.
                var isNew = !_existingCameras.Any(x => x.Id == currentId);

                if (isNew) {
                    continue;
                }

                var element = document.GetElement(currentId);
                var skip = element == null;
                if (skip) {
                    continue;
                }

                // Settings items store the element id as a long, so the comparison below uses the
                // converted value.
                var idAsLong = currentId.GetValue();

                var item = settingsItems.FirstOrDefault(s => s.SettingsItem.ElementId == idAsLong);
                var notTargetedElement = item == null;
                if (notTargetedElement) {
                    continue;
                }

                var camera = new FenbeVo(element);
                var skipCameraWithoutModel = !camera.Valid;
                if (skipCameraWithoutModel) {
                    continue;
                }

                var hasChanged = false;
                var newName = camera.ModelName ?? string.Empty;
                var newModelName = camera.ModelName ?? string.Empty;

                var updateName = item.SettingsItem.modelName != newName;
                if (updateName) {
                    item.SettingsItem.modelName = newName;
                    item.SettingsItem.modelShortName = newModelName;

                    hasChanged = true;
                }

                var newCameraName = SiteDesignerSettings.GetCameraName(element);
                var updateCameraName = item.SettingsItem.name != newCameraName;
                if (updateCameraName) {
                    item.SettingsItem.name = newCameraName;

                    hasChanged = true;
                }

                var newPiaId = camera.PIAID;
                // A PIA id of zero or less never overwrites the stored one. The product lookup
                // returns null when no entry in `_allProducts` has that id.
                if (newPiaId > 0 && item.SettingsItem.piaId != newPiaId) { // valid camera
                    item.SettingsItem.piaId = newPiaId;

                    // update the product
                    item.ProductNew = _allProducts.FirstOrDefault(p => p.Id == newPiaId);

                    hasChanged = true;
                }

                // A missing or empty parameter becomes null. For example, with a stored null and a
                // parameter value of "", `newRecordingName` stays null and no change is recorded.
                string newRecordingName = null;
                var paramField = element.LookupParameter("Recording Scenario");
                var paramIsValid = paramField != null && !string.IsNullOrEmpty(paramField.AsString());

                if (paramIsValid) {
                    newRecordingName = paramField.AsString();
                }

                var isDifferentRecordingName = item.SettingsItem.recordingScenarioName != newRecordingName;
                if (isDifferentRecordingName) {
                    item.SettingsItem.recordingScenarioName = newRecordingName;

                    hasChanged = true;
                    scenarioChanged = true;
                }



                if (hasChanged) {
                    // `IndexOf` finds the item by reference, and `RefreshRows` later treats this
                    // index as a row position.
                    var itemIdx = settingsItems.IndexOf(item);

                    var validIdx = itemIdx >= 0;
                    if (validIdx) {
                        modifiedIndices.Add(itemIdx);
                    }

                    logger.Debug($"Updated camera '{item.Name}' with {idAsLong} | New Position");
                }
            } // for each changed element

            // The scenario list is reloaded once after the loop instead of once for each changed
            // camera.
            if (scenarioChanged) {
                LoadScenarios();
            }
        }
        /// <summary>
        /// Processes a new element camera
        /// </summary>
        private bool TryLoadCameraItem(ElementId id, List<int> modifiedIndicies) {
            try {
                Dictionary<ElementId, CameraItemInfo>? cameras;
                // The camera info is read inside a transaction that is always rolled back, so any
                // document changes made by `GetCameraItemInfos` are discarded. The transaction
                // must end before the result is used.
                using (var t = new Transaction(document, "[Axis] Refreshing AllaZa contents")) {
                    t.Start();

                    cameras = SettingsLoader.GetCameraItemInfos(uiDocument, new List<ElementId>(1) { id }, t);

                    t.RollBack();
                }


                CameraItemInfo element = null;
                var noInformation = cameras == null || !cameras.TryGetValue(id, out element);
                if (noInformation) {
                    logger.Debug($"Error detecting new element '{id.GetValue()}'");

                    return false;
                }


                // Without a `SiteDesignerLinkId` there is no key to match the element to an
                // existing settings item.
                var isCameraWithoutModel = string.IsNullOrEmpty(element.SiteDesignerLinkId);
                if (isCameraWithoutModel) {
                    logger.Debug($"Error detecting new element '{id.GetValue()}'.  Its a camera without an AXIS device model - skipping");

                    return false;
                }


                var item = settingsItems.FirstOrDefault(s => s.SettingsItem.id == element.SiteDesignerLinkId);
                var noItem = item == null;
                if (noItem) {
                    logger.Debug($"Error detecting new element '{id.GetValue()}' ({element.SiteDesignerLinkId}) not found in settings items, length: {settingsItems.Count} - skipping");
                    return false;
                }

                // The existing item is rebound to the new element, so later lookups by `ElementId`
                // (as in `RefreshCameraItems`) find it.
                item.SettingsItem.ElementId = id.GetValue(); // set the new element id instead

                var itemIdx = settingsItems.IndexOf(item);
                var validIdx = itemIdx >= 0;
                if (validIdx) {
                    modifiedIndicies.Add(itemIdx);
                }
                

                logger.Debug($"Updated camera '{id.GetValue()}' with {item.Name}, {element.SiteDesignerLinkId}");

                return true;
            } catch (Exception ex) {
                logger.Debug($"Error adding new element '{id.GetValue()}' - {ex.Message}");
            }

            return false;
        }

        /// <summary>
        /// Creates a new settings item for a camera element and appends it to both the stored
        /// settings and the displayed list. Invalid elements are skipped, and so are cameras that
        /// have neither a PIA id nor a model name.
        /// </summary>
        private void AddCameraItem(ElementId id, List<int> modifiedIndicies) {
            try {
                var element = document.GetElement(id);
                if (element == null) {
                    return;
                }

                var camera = new FenbeVo(element);
                if (!camera.Valid) {
                    return;
                }

                // For example, PIAID 0 with a null ModelName adds nothing, while PIAID 0 with a
                // model name still adds an item, just without a product.
                if (camera.PIAID <= 0 && string.IsNullOrEmpty(camera.ModelName)) {
                    return;
                }

                var shortName = camera.ModelName ?? string.Empty;
                var name = SiteDesignerSettings.GetCameraName(camera);

                ProductNew? product = null;
                if (camera.PIAID > 0) {
                    product = _allProducts.FirstOrDefault(p => p.Id == camera.PIAID);
                }
                

                // Both ids are built from the element's `UniqueId` with different prefixes.
                // `piaId` stays null unless the camera's PIA id is positive.
                var item = new SettingsItem() {
                    id = "newRev_" + element.UniqueId,
                    linkedId = "Rev_" + element.UniqueId,
                    name = name,
                    modelName = shortName,
                    modelShortName = shortName,
                    piaId = camera.PIAID <= 0 ? null : camera.PIAID,
                    quantity = 1,
                    ElementId = id.GetValue()
                };

                // The new item is appended last, so its index is `Count - 1` after the add.
                settings.Settings.items.Add(item);
                var newItem = new SiteDesignerSettingsItem(item, product);
                settingsItems.Add(newItem);

                modifiedIndicies.Add(settingsItems.Count - 1);

                logger.Debug($"Added new camera '{id.GetValue()}' with {name}, PIAId: {camera.PIAID}");
            } catch (Exception ex) {
                logger.Error($"Error adding new element '{id.GetValue()}' - {ex.Message}", ex);
            }
        }
        /// <summary>
        /// `Distinct` means each index is refreshed once; for example, [3, 3, 5] refreshes rows 3
        /// and 5. Each index goes through `GetRowHandle`, and negative handles are skipped.
        /// </summary>
        private void RefreshRows(List<int> modifiedIndices) {
            foreach (var indice in modifiedIndices.Distinct()) {
                var row = tileView.GetRowHandle(indice);
                var hasRow = row >= 0;
                if (!hasRow) {
                    continue;
                }

                tileView.RefreshRow(row);
            }

            // A full data refresh and a scenario reload happen only when at least one index was
            // collected. Duplicates still count here.
            var hasModifiedCameras = modifiedIndices.Count > 0;
            if (hasModifiedCameras) {
                tileView.RefreshData();

                LoadScenarios();
            }
        }
        /// <summary>
        /// Runs only while `isCacheResetPending` is set. The flag is cleared before `Reset`, so it
        /// stays cleared even if `Reset` throws.
        /// </summary>
        private void ResetCache() {
            var isCameraAlreadyChanged = !isCacheResetPending;
            if (isCameraAlreadyChanged) {
                return;
            }

            isCacheResetPending = false;

            cacheManager.Reset();
        }
        /// <summary>
        /// The flag is cleared in `finally`, so a failed update is not retried until something sets
        /// the flag again.
        /// </summary>
        private void ProcessDocumentChange() {
            var preventInfiniteLoop = !isDocumentChangePending;
            if (preventInfiniteLoop) {
                return;
            }

            try {
                SettingsLoader.UpdateCameraNameIndex(uiDocument);
                LoadDataSources();
            } catch (Exception ex) {
                logger.Error($"Error updating camera name index - {ex.Message}", ex);
            } finally {
                isDocumentChangePending = false;
            }
        }

        /// <summary>
        /// Since something was changed, we need to recapture the content
        /// of the sitedesigner settings
        /// </summary>
        private void LoadSettings() {
            // The flag is cleared before the work starts, so a failure below does not trigger a
            // repeat on the next call.
            var isntDataUpdateValid = !isDataChanged;
            if (isntDataUpdateValid) {
                return;
            }

            isDataChanged = false;

            try {
                logger.Info("Data source update has been invoked");
                cacheManager.Reset();
                // The products are reloaded before the settings are built, so `UpdateDataSource`
                // works with the current `_products` and `_allProducts`.
                BindingList<ProductNew> products = SDCache.GetProducts(document);
                {
                    _products = products;
                    _allProducts = SDCache.EverythingIsAProduct(document); // produce all products

                    var importLog = new ImportExportLog();
                    var storedSettings = SettingsLoader.LoadStoredSettings(uiDocument);
                    var newSettings = SettingsLoader.BuildSettings(uiDocument, false, storedSettings, ref importLog, null);
                    // `BuildSettings` may return null. The fallback gives an empty
                    // `SiteDesignerSettings`, so `settings` is never null after this point.
                    settings = newSettings ?? new SiteDesignerSettings();

                    UpdateDataSource(uiDocument, settings);
                    cacheManager.Refresh(uiDocument.Application, document);


                    logger.Info($"Capturing data source, products loaded: {settingsItems.Count}");
                }
            } catch (Exception ex) {
                logger.Error($"SD: Error updating source - {ex.Message}", ex);

                try {
                    // After a failure the cache is still refreshed, and any error from that second
                    // attempt is discarded.
                    cacheManager.Refresh(uiDocument.Application, document);
                } catch {
                    ;
                }
            }
        }

        /// <summary>
        /// Runs only while `isCacheLoaded` is set. It swaps in fresh product lists, binds them to
        /// the existing items again and redraws the view, without rebuilding the settings.
        /// </summary>
        private void ReloadProducts() {
            var isndUpdateEval = !isCacheLoaded;
            if (isndUpdateEval) {
                return;
            }

            isCacheLoaded = false;

            try {
                logger.Debug("Invoking late cache update");

                BindingList<ProductNew> products = SDCache.GetProducts(document);
                {
                    _products = products;
                    _allProducts = SDCache.EverythingIsAProduct(document); // produce all products


                    AssignProductsToItems();
                    tileView.RefreshData();
                }
            } catch (Exception ex) {
                logger.Error($"Error updating cache - {ex.Message}", ex);
            }
        }

        private void RunPendingRefresh() {
            var isCallbackAlreadyCalled = !isInitialized;
            if (isCallbackAlreadyCalled) {
                return;
            }

            // Runs `LoadSettingsFromFile` only while `isInitialized` is set. The flag is cleared
            // in `finally` whether or not loading succeeds.
            try {
                LoadSettingsFromFile();
            } catch (Exception ex) {
                logger.Error($"Error updating camera settings - {ex.Message}", ex);
            } finally {
                isInitialized = false;
            }
        }



        private void AssignProductsToItems() {
            // Only products that pass `IsDefaultProduct` are kept. Grouping by `Id` and taking the
            // first of each group stops `ToDictionary` from throwing on duplicate ids.
            var bindings = _allProducts.Where(IsDefaultProduct).GroupBy(p => p.Id).ToDictionary(p => p.Key, p2 => p2.First());

            foreach (var item in settingsItems) {
                ProductNew product = null;
                var hasProduct = item.SettingsItem.piaId != null && bindings
                    .TryGetValue(item.SettingsItem.piaId.Value, out product);
                // Items with a null `piaId` or no matching product keep their current
                // `ProductNew`; nothing is cleared.
                if (hasProduct) {
                    item.ProductNew = product;
                }
            }
        }


        /// <summary>
        /// Writes the settings only while `isClosing` is set, and the flag is cleared in `finally`
        /// even if the save fails.
        /// </summary>
        private void SaveSettings() {
            var isNotClosing = !isClosing;
            if (isNotClosing) {
                return;
            }

            var isFormOpen = ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm)) != null;
            // Each null-conditional step falls back to a count of 0 when any part of the chain is
            // null.
            var itemCount = settings?.Settings?.items?.All?.Count() ?? 0;

            logger.Info($"{StringLookup.Get(996056092)}{(isFormOpen ? StringLookup.Get(996056536) : StringLookup.Get(996056533))}{StringLookup.Get(996066320)}{itemCount}{StringLookup.Get(996074887)}");

            try {
                SettingsLoader.SaveSettings(uiDocument, settings);
                logger.Info($"{StringLookup.Get(996056557)}{itemCount}{StringLookup.Get(996056388)}");
            } catch (Exception ex) {
                logger.Error(StringLookup.Get(996056417) + ex.Message, ex);
            } finally {
                isClosing = false;
            }
        }

        
    }
}

/*
 * Keeps the settings form's item list in step with camera elements in the Revit document, and
 * loads, reloads and stores those settings at the form's lifecycle points. The camera methods read
 * elements, fill or update SettingsItem wrappers in settingsItems, and collect changed row indexes
 * into a shared list, which RefreshRows then uses to redraw the tile view. The load, reload,
 * commit, flush and save methods are each gated by a form-level flag (hasChanged, cacheReady,
 * designerChangesPending, isClosed, isClosing) and clear it, so each runs once per time its flag
 * is set. _products and _allProducts are shared product lists that later lookups depend on, and
 * LinkProductsToItems attaches products to items.
 */
using Autodesk.Revit.DB;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.RenraBex.Functions;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.Classes;
using DevExpress.XtraBars.Ribbon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public partial class SiteDesignerSettingsForm : RibbonForm
    {
        /// <summary>
        /// Refreshes hardware-derived fields of items already bound to cameras and records the row
        /// index of each changed item in changedRows. Only ids found in _existingCameras are
        /// processed, and an item is matched when its SettingsItem.ElementId equals the id's
        /// numeric value. Elements that are missing, have no matching item, or do not form a valid
        /// AxisCamera are skipped without error.
        /// </summary>
        private void SyncExistingCameras(IReadOnlyList<ElementId> cameraIds, List<int> changedRows)
        {
            // Set when any item's scenario changes, so the scenario lookup is rebuilt once after
            // the loop and not once per camera.
            bool __scenarioChanged = false;

            foreach (var id in cameraIds)
            {
                var __checkId = id;
                bool __isNew  = !_existingCameras.Any(checkProduct => checkProduct.Id == __checkId);
                if (__isNew) continue;

                var __element = document.GetElement(__checkId);
                if (__element == null) continue;

                long __sdsId = ElementIdExtension.GetValue(__checkId);
                var __item   = settingsItems.FirstOrDefault(item => item.SettingsItem.ElementId == __sdsId);
                if (__item == null) continue;

                var __camera = new AxisCamera(__element);
                if (!__camera.Valid) continue;

                bool __hasChanges = false;

                // Null model names become empty so that a stored empty name does not count as a
                // change; modelShortName gets the full model name too.
                var __hwModel = __camera.ModelName ?? string.Empty;
                if (__item.SettingsItem.modelName != __hwModel)
                {
                    __item.SettingsItem.modelName      = __hwModel;
                    __item.SettingsItem.modelShortName = __hwModel;
                    __hasChanges = true;
                }

                var __hwCamName = SiteDesignerSettings.GetCameraName(__element);
                if (__item.SettingsItem.name != __hwCamName)
                {
                    __item.SettingsItem.name = __hwCamName;
                    __hasChanges = true;
                }

                var __hwPiaId = __camera.PIAID;
                // Only a positive PIA id overwrites the stored one, so a camera reporting 0 keeps
                // its earlier id and product; ProductNew becomes null if _allProducts has no
                // product with that id.
                if (__hwPiaId > 0 && __item.SettingsItem.piaId != __hwPiaId)
                {
                    __item.SettingsItem.piaId = __hwPiaId;
                    __item.ProductNew         = _allProducts.FirstOrDefault(item => item.Id == __hwPiaId);
                    __hasChanges = true;
                }

                // A missing or empty "Recording Scenario Name" parameter yields null, which clears
                // any scenario name the item still holds.
                string __newScenarioName = null;
                var    ____param       = __element.LookupParameter("Recording Scenario Name");
                bool   ____paramExists = ____param != null && !string.IsNullOrEmpty(____param.AsString());
                if (____paramExists)
                {
                    __newScenarioName = ____param.AsString();
                }

                if (__item.SettingsItem.recordingScenarioName != __newScenarioName)
                {
                    __item.SettingsItem.recordingScenarioName = __newScenarioName;
                    __hasChanges      = true;
                    __scenarioChanged = true;
                }

                if (__hasChanges)
                {
                    // IndexOf finds the item's position in settingsItems, which is the row index
                    // RefreshRows expects.
                    int __rowIndex = settingsItems.IndexOf(__item);
                    if (__rowIndex >= 0) changedRows.Add(__rowIndex);
                    logger.Debug($"Updated hardware data for item '{__item.Name}' from SD '{__sdsId}");
                }
            }

            if (__scenarioChanged)
                PopulateScenarioLookup();
        }

        /// <summary>
        /// Binds one camera element to the settings item whose id equals the camera's
        /// SiteDesignerLinkId, storing the element id on that item and adding its row to
        /// changedRows. Returns false, after a debug log, when the camera info or link id is
        /// missing, no item matches, or any exception is thrown; the first matching item wins.
        /// </summary>
        private bool TryLinkCamera(ElementId cameraId, List<int> changedRows)
        {
            try
            {
                CameraItemInfo __data = null;

                // GetCameraItemInfos needs an open transaction; rolling it back at once discards
                // any document changes made while gathering the info, so the lookup leaves the
                // model as it was.
                using var __tx = new Transaction(document, "LivePreviewTransaction");
                __tx.Start();
                var __cameraInfo = SiteDesignerHelpers.GetCameraItemInfos(uiDocument, new List<ElementId> { cameraId }, __tx);
                __tx.RollBack();

                bool __cameraInfoMissing =
                    __cameraInfo == null ||
                    !__cameraInfo.TryGetValue(cameraId, out __data);

                if (__cameraInfoMissing)
                {
                    logger.Debug(
                        $"Action: UpdateItemMap - Camera '{ElementIdExtension.GetValue(cameraId)}' - Couldn't find camera information");
                    return false;
                }

                if (string.IsNullOrEmpty(__data.SiteDesignerLinkId))
                {
                    logger.Debug(
                        $"Action: UpdateItemMap - Camera '{ElementIdExtension.GetValue(cameraId)}' does not have ID in Revit.");
                    return false;
                }

                var __bindingItem = settingsItems.FirstOrDefault(bindingItem =>
                    bindingItem.SettingsItem.id == __data.SiteDesignerLinkId);

                if (__bindingItem == null)
                {
                    logger.Debug(
                        $"Action: UpdateItemMap - Camera '{ElementIdExtension.GetValue(cameraId)}' with ID of '{__data.SiteDesignerLinkId}' - Couldn't find within available set of '{settingsItems.Count}'");
                    return false;
                }

                __bindingItem.SettingsItem.ElementId = ElementIdExtension.GetValue(cameraId);
                var __index = settingsItems.IndexOf(__bindingItem);
                if (__index >= 0) changedRows.Add(__index);

                logger.Debug(
                    $"Action: UpdateItemMap - "
                  + $"Camera '{ElementIdExtension.GetValue(cameraId)}' - Binding Item '{__bindingItem.Name}' - "
                  + $"Id - '{__data.SiteDesignerLinkId}'");

                return true;
            }
            catch (Exception __ex)
            {
                logger.Debug(
                    $"Action: UpdateItemMap - "
                  + $"Exception when accessing camera '{ElementIdExtension.GetValue(cameraId)}' - {__ex.Message}");
                return false;
            }
        }

        /// <summary>
        /// Creates a settings item for a camera that has no matching entry, appending it to both
        /// settings.Settings.items and settingsItems. A camera is skipped when its element is gone,
        /// it is not a valid AxisCamera, or it has neither a positive PIA id nor a model name.
        /// </summary>
        private void AddNewCameraItem(ElementId cameraId, List<int> changedRows)
        {
            try
            {
                Element                 __element   = document.GetElement(cameraId);
                bool __elementNull = __element == null;

                if (__elementNull) return;

                var __camera = new AxisCamera(__element);

                bool __cameraInvalid = !__camera.Valid;

                if (__cameraInvalid) return;

                if (__camera.PIAID <= 0 && string.IsNullOrEmpty(__camera.ModelName))
                    return;

                var __modelName = __camera.ModelName ?? string.Empty;
                var __camName   = SiteDesignerSettings.GetCameraName(__camera);
                ProductNew __piaProduct = null;

                bool __hasPiaId = __camera.PIAID > 0;

                if (__hasPiaId)
                {
                    __piaProduct = _allProducts.FirstOrDefault(product =>
                        product.Id == __camera.PIAID);
                }

                // id and linkedId are both built from the element's UniqueId with different
                // prefixes; a non-positive PIAID is stored as null, and quantity starts at 1.
                var __settingsItem = new SettingsItem
                                     {
                                         id             = "NEW-" + __element.UniqueId,
                                         linkedId       = "REV-" + __element.UniqueId,
                                         name           = __camName,
                                         modelName      = __modelName,
                                         modelShortName = __modelName,
                                         piaId          = __camera.PIAID > 0 ? (long?)__camera.PIAID : null,
                                         quantity       = 1,
                                         ElementId      = ElementIdExtension.GetValue(cameraId)
                                     };

                settings.Settings.items.Add(__settingsItem);

                var __wrapper = new SiteDesignerSettingsItem(__settingsItem, __piaProduct);
                settingsItems.Add(__wrapper);
                // The wrapper was just appended, so its row index is Count - 1; for a list that
                // held 4 items the new row is 4.
                changedRows.Add(settingsItems.Count - 1);

                logger.Debug(
                    $"Action: New camera '{ElementIdExtension.GetValue(cameraId)}' detected - "
                  + $"Type '{__camName}' - PIA '{__camera.PIAID}'");
            }
            catch (Exception __ex)
            {
                // Errors are logged, not rethrown, so one failing camera does not stop the caller
                // from processing the rest.
                logger.Error(
                    $"Action: Exception Converting Camera '{ElementIdExtension.GetValue(cameraId)}' - {__ex.Message}",
                    __ex);
            }
        }

        /// <summary>
        /// Redraws each listed row once and then reloads the whole view and scenario lookup. For
        /// indexes [3, 3, 7], rows 3 and 7 are refreshed once each, then RefreshData runs.
        /// </summary>
        private void RefreshRows(List<int> rowIndexes)
        {
            foreach (int __rowId in rowIndexes.Distinct())
            {
                var __rowHandle = tileView.GetRowHandle(__rowId);

                // A negative handle means the index has no row in the view, so that index is
                // skipped.
                if (__rowHandle < 0) continue;

                tileView.RefreshRow(__rowHandle);
            }

            // The count is taken before Distinct, so any non-empty list triggers the full refresh,
            // even if every handle was skipped.
            bool __hasRows = rowIndexes.Count > 0;
            if (__hasRows)
            {
                tileView.RefreshData();
                PopulateScenarioLookup();
            }
        }

        /// <summary>
        /// Runs only while isClosed is set, clearing it before calling elementProvider.ayq so a
        /// second call does nothing until the flag is set again.
        /// </summary>
        private void FlushRefresh()
        {
            bool __notClosed = !isClosed;
            if (__notClosed) return;

            isClosed = false;
            elementProvider.ayq();
        }

        /// <summary>
        /// Resets the stored designer data and reloads the data sources when designerChangesPending
        /// is set. The flag is cleared in finally, so a failed reload is logged and not retried
        /// until the flag is set again.
        /// </summary>
        private void CommitDesignerChanges()
        {
            bool __notPending = !designerChangesPending;
            if (__notPending)
            {
                return;
            }

            try
            {
                SiteDesignerHelpers.ResetStorage(uiDocument);
                LoadDataSources();
            }
            catch (Exception __ex)
            {
                logger.Error("Error in LoadCamerasFromDocument: " + __ex.Message, __ex);
            }
            finally
            {
                designerChangesPending = false;
            }
        }

        /// <summary>
        /// Full reload: rereads both product lists, re-imports the stored settings into settings
        /// and rebuilds the data source. hasChanged is cleared before the work, so a failure is not
        /// retried on the next call.
        /// </summary>
        private void LoadSettings()
        {
            bool __unchanged = !hasChanged;
            if (__unchanged) return;

            hasChanged = false;

            try
            {
                logger.Info("Refreshing data");

                elementProvider.ayq();

                _products = SDCache.GetRedisProducts(document);
                _allProducts = SDCache.GetLocalProducts(document);

                var __importLog      = new ImportExportLog2();
                var __mergedSettings = SiteDesignerHelpers.LoadSettings(uiDocument);
                settings = SiteDesignerHelpers.ImportSiteDesignerSettings(uiDocument, false, __mergedSettings, ref __importLog, null);

                // An import that returns null is replaced with empty settings, so UpdateDataSource
                // always receives an object.
                settings ??= new SiteDesignerSettings();
                UpdateDataSource(uiDocument, settings);
                elementProvider.ayp(uiDocument.Application, document);

                logger.Info($"Completed refresh data - items #{settingsItems.Count}{StringTable.bwk(-1962648791)}");
            }
            catch (Exception __ex)
            {
                logger.Error("Major error when refreshing cache: " + __ex.Message, __ex);
                try
                {
                    // elementProvider.ayp is repeated here so it still runs when loading fails;
                    // any exception from this second call is ignored.
                    elementProvider.ayp(uiDocument.Application, document);
                }
                catch { }
            }
        }

        /// <summary>
        /// Lighter refresh than LoadSettings: rereads only the product lists and relinks them to
        /// the existing items, leaving settings untouched.
        /// </summary>
        private void ReloadProducts()
        {
            bool __notReady = !cacheReady;
            if (__notReady) return;

            cacheReady = false;

            try
            {
                logger.Debug("Refreshing extapp data");

                var __products = SDCache.GetRedisProducts(document);

                _products    = __products;
                _allProducts = SDCache.GetLocalProducts(document);

                LinkProductsToItems();

                tileView.RefreshData();
                return;
            }
            catch (Exception __ex)
            {
                logger.Error("Error setting cache in Refresh Extapp data" + __ex.Message, __ex);
            }
        }

        /// <summary>
        /// Sets each item's ProductNew from _allProducts entries that pass IsProductSystemMatch,
        /// keyed by product Id. Grouping before ToDictionary keeps the first product of each
        /// duplicate Id, where ToDictionary alone would throw on a repeated key. Items with no
        /// piaId or no matching product keep their current ProductNew.
        /// </summary>
        private void LinkProductsToItems()
        {
            var __available          = _allProducts.Where(IsProductSystemMatch);
            var __lookup             = __available.GroupBy(product => product.Id);
            var __idxToProductLookup = __lookup.ToDictionary(group => group.Key, group => group.First());

            foreach (SiteDesignerSettingsItem __bindingItem in settingsItems)
            {
                ProductNew __match = null;
                bool __hasMatch =
                    __bindingItem.SettingsItem.piaId != null &&
                    __idxToProductLookup.TryGetValue(
                        __bindingItem.SettingsItem.piaId.Value,
                        out __match);

                if (__hasMatch) __bindingItem.ProductNew = __match;
            }
        }

        /// <summary>
        /// Writes settings to the document when isClosing is set, logging beforehand whether the
        /// form is already open and how many items there are.
        /// </summary>
        private void SaveSettings()
        {
            bool __notClosing = !isClosing;
            if (__notClosing) return;

            bool __formOpen  = ProductBrowserCommand.IsFormAlreadyOpen(typeof(SiteDesignerSettingsForm)) != null;
            // Each null-conditional step falls back to 0, so missing settings or items still give
            // a count for the log.
            int  __itemCount = settings?.Settings?.items?.All?.Count() ?? 0;

            logger.Info(StringTable.bwk(-1962663246)
                      + (__formOpen ? StringTable.bwk(-1962663050) : StringTable.bwk(-1962663045))
                      + StringTable.bwk(-1962640706)
                      + __itemCount
                      + StringTable.bwk(-1962648791));

            try
            {
                SiteDesignerHelpers.StoreSettings(uiDocument, settings);
                logger.Info(StringTable.bwk(-1962663101) + __itemCount + StringTable.bwk(-1962662934));
            }
            catch (Exception __exception)
            {
                logger.Error(StringTable.bwk(-1962662961) + __exception.Message, __exception);
            }
            finally
            {
                // Cleared in finally so the store is attempted once per closing, whether or not
                // StoreSettings throws.
                isClosing = false;
            }
        }
    }
}

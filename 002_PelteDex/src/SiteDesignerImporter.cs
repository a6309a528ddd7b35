/*
 * Builds a Site Designer settings object from a set of Revit elements. ImportCameras first clears
 * ElementId on saved items whose element is not in the given set. It then reads each element's
 * product id and looks the product up in SDCache. For each accepted product, GetCameraItemSetting
 * reuses or creates a SettingsItem, and SetCameraSetting wraps it in the typed list that matches
 * its unit type. Card readers are held back until the loop ends and then assigned to doors, after
 * which ProcessItemsSavedSettings copies over saved items the pass did not produce. Items taken
 * from savedSettings are changed in place, not copied. FilterNewFamilySymbols and
 * BuildImportSummary are separate helpers that work on the same kind of element list.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings;
using PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache;
using PelteDex.Classes.RevitExtensions;
using TelnoBex.PIAAPI.Classes.DataSource;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using FamilyInstance = Autodesk.Revit.DB.FamilyInstance;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

internal static class SiteDesignerImporter
{
    /// <summary>
    /// One logger for the whole class, named after the declaring type.
    /// </summary>
    private static readonly ILog Logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Expects newSettings.Settings and its item lists to exist already; savedSettings and
    /// progressReporter may be null. Entries are appended to log, and items found in savedSettings
    /// are changed in place.
    /// </summary>
    public static void ImportCameras(UIDocument uiDoc, List<Element> elements, SiteDesignerSettings.SiteDesignerSettings newSettings, SiteDesignerSettings.SiteDesignerSettings savedSettings, ref ImportExportLog2 log, SDProgressReporter progressReporter = null)
    {
        var stopwatch = new Stopwatch();
        stopwatch.Start();
        
        Logger.Debug("Getting Site Designer settings...");
        Logger.Debug($"Processing {elements.Count} elements");
        Logger.Debug("SavedSite: " + (savedSettings != null ? $"{savedSettings.Settings?.items?.All?.Count() ?? 0} items" : "null"));
        
        // Ids are held as long values so they compare directly with SettingsItem.ElementId; the
        // HashSet keeps the orphan check below cheap for large selections.
        var validElementIds = new HashSet<long>(elements.Select(e => e.Id.GetValue()));
        // Logs only the ten smallest ids, adding "..." when there are more; with 12 elements this
        // shows ten ids and then "...".
        Logger.Debug($"  Sample: {string.Join(", ", validElementIds.OrderBy(id => id).Take(10))}{(validElementIds.Count > 10 ? "..." : "")}");

        // If any link in this chain is null, the orphan cleanup is skipped entirely.
        if (savedSettings?.Settings?.items?.All != null)
        {
            int orphanedCount = 0;
            foreach (var savedItem in savedSettings.Settings.items.All)
            {
                // Only items that carry an ElementId are checked. Any such id that is not among
                // the elements passed in is cleared, even if that element still exists in the
                // model but was simply not in this selection.
                if (savedItem.ElementId.HasValue && !validElementIds.Contains(savedItem.ElementId.Value))
                {
                    Logger.Debug($"  Orphaned settings detected: {savedItem.name} (ElementId: {savedItem.ElementId}, LinkedId: {savedItem.linkedId})");
                    savedItem.ElementId = null;
                    orphanedCount++;
                }
            }

            if (orphanedCount > 0)
            {
                Logger.Info($"  Total orphaned settings cleared on import: {orphanedCount}");
                log.AddEntry(SDImportExportLogItemType.Info,
                    $"Cleared {orphanedCount} settings linked to deleted devices", 0);
            }
        }

        // Card readers are collected in the same pass and assigned to doors afterwards
        var cardReaders = new List<AxisCamera>();
        // One-based position of the element in the sorted order; it drives the debug headers and
        // progress reports.
        int index = 0;

        // Sensor units come last, so that the main unit they are attached to is already in newSettings.
        foreach (var element in elements.OrderBy(e => { var c = new AxisCamera(e); return c.PIAID != 0 && SiteDesignerBuilder.GetUnitType(c.PIAID) == UnitType.SensorUnit; }))
        {
            index++;

            // Category can be null on some elements, so placeholders keep the log lines below from
            // throwing.
            var categoryName = element.Category?.Name ?? "<no category>";
            var builtInCategory = element.Category?.BuiltInCategory.ToString() ?? "<none>";

            Logger.Debug($"--- Element {index} / {elements.Count} ---");
            Logger.Debug($"  ElementId: {element.Id.GetValue()}");
            Logger.Debug("  UniqueId: " + element.UniqueId);
            Logger.Debug("  Name: " + element.Name);
            Logger.Debug($"  Category: {categoryName} ({builtInCategory})");
            Logger.Debug("  Type: " + element.GetType().Name);

            // This read is for diagnostics only; GetCameraItemSetting and SetCameraSetting each
            // read the info again. A failure is logged and processing of the element continues.
            try
            {
                var itemInfo = CameraInfoLookup.ReadCameraInfo(uiDoc, element.Id);

                if (itemInfo != null)
                {
                    Logger.Debug("  CameraItemInfo found:");
                    Logger.Debug("    SiteDesignerLinkId: " + (itemInfo.SiteDesignerLinkId ?? "null"));
                    Logger.Debug("    ParentLinkId: " + (itemInfo.ParentLinkId ?? "null"));
                    Logger.Debug("    ItemType: " + (itemInfo.ItemType ?? "null"));
                    Logger.Debug("    ElementId: " + (itemInfo.ElementId?.ToString() ?? "null"));

                    // Here a mismatch is only warned about; the later reads discard stored info in
                    // this case.
                    if (itemInfo.ElementId.HasValue && itemInfo.ElementId.Value != element.Id.GetValue())
                    {
                        Logger.Warn($"    Stored ElementId {itemInfo.ElementId.Value} differs from element {element.Id.GetValue()}");
                    }
                }
                else
                {
                    Logger.Debug("  No CameraItemInfo stored");
                }
            }
            catch (Exception ex)
            {
                Logger.Error("  Error reading CameraItemInfo: " + ex.Message, ex);
            }

            var cam = new AxisCamera(element);
            var modelName = cam.ModelName;
            Logger.Debug("  ModelName: " + modelName);
            Logger.Debug($"  PIAID: {cam.PIAID}");
            // Added for every element, including those skipped below for a missing PIAID or an
            // unsupported category.
            log.AddEntry(SDImportExportLogItemType.Info, $"Processing element {element.Id}{element.Name}", 0);

            // Progress is reported before any skip, so the count advances for every element.
            if (progressReporter != null)
            {
                progressReporter.ReportCameraProgress(index, modelName, elements.Count);
            }

            // Elements without a product id are skipped with only a debug line; no log entry
            // explains the skip.
            if (cam.PIAID == 0)
            {
                Logger.Debug("  Skipped: no PIAID");
                continue;
            }

            // A null result does not stop processing. A null category then reaches the accessory
            // check, and the "Software" comparison is false for null.
            var pia = SDCache.GetItemById(cam.PIAID);

            if (pia == null)
            {
                Logger.Warn($"  Product not found in cache for PIAID {cam.PIAID}");
            }
            else
            {
                Logger.Debug("  Product category: " + pia.Category);
            }

            if (PiaAccessoryCategoryExtensions.IsSystemAccessoryFromApiString(pia?.Category))
            {
                Logger.Debug("  Skipped system accessory (" + pia?.Category + ")");
                log.AddEntry(SDImportExportLogItemType.Warning, $"Skipped system accessory: {cam.PIAID}, {cam.ModelName}", 0);
            }
            else if (pia?.Category == "Software")
            {
                Logger.Debug("  Skipped software product");
                log.AddEntry(SDImportExportLogItemType.Warning, $"Skipped software product: {cam.PIAID}, {cam.ModelName}", 0);
            }
            else
            {
                Logger.Debug("  Creating settings item...");
                // Returns either a saved item, updated in place, or a new one; SetCameraSetting
                // then files it under its unit type.
                var currentItem = GetCameraItemSetting(uiDoc, element, cam, savedSettings);
                Logger.Debug($"  Item id: {currentItem.id}, linkedId: {currentItem.linkedId}, ElementId: {currentItem.ElementId}");
                Logger.Debug("  Applying device settings...");
                // Card readers are only collected here; this call adds them to cardReaders instead
                // of to the settings.
                SetCameraSetting(uiDoc, cam, currentItem, newSettings.Settings, cardReaders, savedSettings);
            }
        }

        // A final report at the full count, so the bar ends complete even if the last elements
        // were skipped.
        if (progressReporter != null)
        {
            progressReporter.ReportCameraProgress(elements.Count, "Finishing...", elements.Count);
        }

        // Runs after the loop so that every door controller created in the pass is in the
        // settings, whatever the element order.
        AssignCardReaders(cardReaders, newSettings.Settings);
        Logger.Debug("Card readers assigned to doors");
        Logger.Debug($"New settings contain {newSettings.Settings.items.All.Count()} items before merging saved settings");

        // Runs last because it compares saved items against every linkedId now in the settings,
        // including readers placed on doors and sensor units attached to main units.
        ProcessItemsSavedSettings(savedSettings, newSettings.Settings);
        Logger.Debug($"New settings contain {newSettings.Settings.items.All.Count()} items after merging saved settings");

        stopwatch.Stop();
        // The colons and the dot are escaped in the format string, so an elapsed time of 62.345 s
        // prints as 01:02.345.
        Logger.Info($@"Site Designer settings collected in {stopwatch.Elapsed:mm\:ss\.fff}");
        Logger.Info($"Total items: {newSettings.Settings.items.All.Count()}");
    }

    /// <summary>
    /// Picks the item in this order: a saved item matching the stored SiteDesignerLinkId, then a
    /// saved item matching the UniqueId key, then a new item. In every case it overwrites the
    /// model-driven fields.
    /// </summary>
    private static SettingsItem GetCameraItemSetting(UIDocument uiDoc, Autodesk.Revit.DB.Element cameraInstance, AxisCamera cam, SiteDesignerSettings.SiteDesignerSettings savedImportSettings)
    {
        Logger.Debug($"getCameraItemSetting: -> {string.Join(", ", cameraInstance.Name, cameraInstance.Id.Value, cameraInstance.GetTypeId().Value, cam.PIAID)}");

        var cameraName = SiteDesignerSettings.SiteDesignerSettings.GetCameraName(cam);
        Logger.Debug($"cameraName: {cameraName ?? "null"}");

        // The key is "item_0000_" followed by the UniqueId; for a UniqueId of "abc" it looks for
        // "item_0000_abc". When several saved items match, the first one wins.
        var currentItem = savedImportSettings?.Settings?.items?.All?.Where(i => i.linkedId == $"item_0000_{cameraInstance.UniqueId}").FirstOrDefault();
        
        var cameraItemInfo = CameraInfoLookup.ReadCameraInfo(uiDoc, cameraInstance.Id);

        // Stored info whose ElementId names a different element is ignored, so it cannot redirect
        // this element to another element's saved item. Info without an ElementId is still used.
        if (cameraItemInfo != null && cameraItemInfo.ElementId.HasValue && 
                cameraItemInfo.ElementId.Value != cameraInstance.Id.GetValue())
        {
            cameraItemInfo = null;
        }

        if (cameraItemInfo != null && !string.IsNullOrEmpty(cameraItemInfo.SiteDesignerLinkId))
        {
            // A match by link id replaces the UniqueId match; if nothing matches the link id, the
            // UniqueId match found above is kept.
            var siteDesignerItem = savedImportSettings?.Settings?.items?.All?.Where(i => i.linkedId == cameraItemInfo.SiteDesignerLinkId).FirstOrDefault();
            if (siteDesignerItem != null)
            {
                currentItem = siteDesignerItem;
            }
        }

        if (currentItem == null)
        {
            // id and linkedId are set to the same key. The "item_0000_" prefix is what
            // ProcessItemsSavedSettings later uses to recognise items that came from model
            // elements.
            currentItem = new SettingsItem
            {
                id = $"item_0000_{cameraInstance.UniqueId}",
                linkedId = $"item_0000_{cameraInstance.UniqueId}",
                piaId = cam.PIAID,
                name = cameraName,
                quantity = 1,
                accessories = SiteDesignerSettings.SiteDesignerSettings.BuildAccessories(cam, cameraInstance, null) // Create new set of accessories
            };
        }
        else
        {
            // id and linkedId are left unchanged, so the link to the saved Site Designer entry
            // survives the import.
            currentItem.piaId = cam.PIAID;
            currentItem.name = cameraName;
            currentItem.quantity = 1;
            currentItem.accessories = SiteDesignerSettings.SiteDesignerSettings.BuildAccessories(cam, cameraInstance, currentItem); // Use existing item but update accessories order for the exported settings
        }

        // Model names are filled only when empty, so names already set on a saved item are kept.
        if (string.IsNullOrEmpty(currentItem.modelName))
        {
            currentItem.modelName = cam.ModelName;
        }

        if (string.IsNullOrEmpty(currentItem.modelShortName))
        {
            currentItem.modelShortName = cam.ModelName;
        }

        // Always set to the current element, which re-links a saved item whose ElementId was
        // cleared as orphaned earlier in ImportCameras.
        currentItem.ElementId = cameraInstance.Id.GetValue();

        // A PlacementPIA of 0 means no placement product, so no placement environment is added.
        if (cam.PlacementPIA != 0)
        {
            SiteDesignerSettings.SiteDesignerSettings.EnsurePlacementEnvironment(cam, currentItem);
        }

        // Notes are replaced only when the comment has text; an empty comment keeps any notes
        // saved on the item.
        var comments = cameraInstance.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        if (comments != null && !string.IsNullOrEmpty(comments.AsString())) 
        {
            currentItem.notes = comments.AsString();
        }

        // Looked up by name. When the parameter is missing or empty, the value becomes "Default",
        // which replaces any saved scenario name.
        var recordingScenarioName = cameraInstance.LookupParameter("AXIS_device_configurations");

        if (recordingScenarioName != null && !string.IsNullOrEmpty(recordingScenarioName.AsString())) 
        {
            currentItem.recordingScenarioName = recordingScenarioName.AsString();
        }
        else
        {
            currentItem.recordingScenarioName = "Default";
        }

        return currentItem;
    }

    /// <summary>
    /// savedItem is the item returned by GetCameraItemSetting; this method wraps it in the typed
    /// object for its unit type. storedItem is looked up again only to supply lens options and
    /// doors.
    /// </summary>
    private static void SetCameraSetting(UIDocument uiDoc, AxisCamera camera, SettingsItem savedItem, SiteDesignerSettings.Settings importedSettingsData, List<AxisCamera> cardReaders, SiteDesignerSettings.SiteDesignerSettings savedImportSettings)
    {
        // Part 1: Use stored settings if available {
        var cameraInstance = camera.FamilyInstance;

        // Lookup order here is the same as in GetCameraItemSetting: a match by the stored link
        // takes precedence over the UniqueId match. storedItem is used only for lens options and
        // door lists.
        var storedItem = savedImportSettings?.Settings?.items?.All?.Where(i => i.linkedId == $"item_0000_{cameraInstance.UniqueId}")
                .FirstOrDefault();

        {
            // The stored info is read again here instead of being passed in, so these rules must
            // stay the same as in GetCameraItemSetting. Otherwise lens options and doors could
            // come from a different saved entry than the rest of the item.
            var cameraItemInfo = CameraInfoLookup.ReadCameraInfo(uiDoc, cameraInstance.Id);

            if (cameraItemInfo != null && cameraItemInfo.ElementId.HasValue && 
                    cameraItemInfo.ElementId.Value != cameraInstance.Id.GetValue())
            {
                cameraItemInfo = null;
            }

            if (cameraItemInfo != null && !string.IsNullOrEmpty(cameraItemInfo.SiteDesignerLinkId))
            {
                var siteDesignerItem = savedImportSettings?.Settings?.items?.All?.Where(i => i.linkedId == cameraItemInfo.SiteDesignerLinkId).FirstOrDefault();
                if (siteDesignerItem != null)
                {
                    storedItem = siteDesignerItem;
                }
            }
        }

        // Each cast yields null unless the saved entry has that subtype, so only a saved Camera
        // gives lens options and only a saved Physicalaccesscontroller gives doors.
        var camItem = storedItem as SiteDesignerSettings.Camera;
        var storedController = storedItem as SiteDesignerSettings.Physicalaccesscontroller;
        
        // } Part 1 - END

        // Part 2: Create items for the settings out of the family instances from the model, that we do not have back from the SD cache
        // {
        
            var unitType = SiteDesignerBuilder.GetUnitType(camera.PIAID);
            // A unit type with no case below adds nothing to the settings.
            switch (unitType)
            {
                case UnitType.Camera:
                    // When no saved Camera exists, camItem is null and AddLensOptions receives
                    // null as the stored item.
                    var newCamera = new SiteDesignerSettings.Camera(savedItem);
                    importedSettingsData.items.cameras.Add(newCamera);
                    
                    // 2b New camera has been found - now check if the camera is a modular camera
                    ImageSensorManager.AddLensOptions(camera, newCamera, camItem); /* Add available options for modular cameras */
                    break;

                case UnitType.Speaker:
                    var speaker = new SiteDesignerSettings.Speaker(savedItem);
                    // Revit keeps lengths internally in feet, so an offset of 10 becomes a height
                    // of 3.048 meters.
                    speaker.installationHeight = UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters);
                    importedSettingsData.items.speakers.Add(speaker);
                    break;

                case UnitType.RadarDetector:
                    importedSettingsData.items.radars.Add(new SiteDesignerSettings.Radar(savedItem));
                    break;

                case UnitType.Alerter:
                    importedSettingsData.items.alerters.Add(new SiteDesignerSettings.Alerter(savedItem));
                    break;

                case UnitType.CardReader:
                    // Readers are not added to any list here; AssignCardReaders places them on
                    // doors after every element has been processed.
                    cardReaders.Add(camera);
                    break;

                case UnitType.DoorController:
                    var doorController = new SiteDesignerSettings.Physicalaccesscontroller(savedItem);

                    // The saved doors are used only when the list is non-empty; the new controller
                    // then shares the saved list object rather than a copy.
                    if (storedController?.doors != null && storedController.doors.Count > 0)
                    {
                        doorController.doors = storedController.doors;
                    }
                    importedSettingsData.items.physicalAccessControllers.Add(doorController);
                    break;

                case UnitType.NetworkIORelay:
                // These three unit types are stored as access controllers too, so their saved
                // doors and their readers' linkedIds are handled the same way.
                case UnitType.NetworkReaders:
                case UnitType.NetworkSwitches:
                    var networkDevice = new SiteDesignerSettings.Physicalaccesscontroller(savedItem);

                    if (storedController?.doors != null && storedController.doors.Count > 0)
                    {
                        networkDevice.doors = storedController.doors;
                    }
                    importedSettingsData.items.physicalAccessControllers.Add(networkDevice);
                    break;
                
                case UnitType.PeopleCounter:
                    importedSettingsData.items.peopleCounters.Add(new SiteDesignerSettings.Peoplecounter(savedItem));
                    break;

                case UnitType.VideoEncodeer:
                    importedSettingsData.items.encoders.Add(new SiteDesignerSettings.Encoder(savedItem));
                    break;

                case UnitType.VideoDecoder:
                    importedSettingsData.items.decoders.Add(new SiteDesignerSettings.Decoder(savedItem));
                    break;

                case UnitType.MainUnit:
                    var newMainUnit = new SiteDesignerSettings.MainUnit(savedItem);
                    importedSettingsData.items.mainUnits.Add(newMainUnit);
                    break;

                case UnitType.SensorUnit:
                    // The parent link is read fresh here, without the ElementId check applied to
                    // storedItem above.
                    var sensorCameraItemInfo = CameraInfoLookup.ReadCameraInfo(
                        uiDoc, 
                        cameraInstance.Id
                    );

                    var hasValidParentLink = sensorCameraItemInfo != null && !string.IsNullOrEmpty(sensorCameraItemInfo.ParentLinkId);
                    // A sensor with no parent link is dropped without any log entry.
                    if (!hasValidParentLink) break;

                    // Only main units already added in this pass can be found. Sensor units are
                    // handled after all other elements, so a sensor whose main unit was skipped is
                    // not added.
                    var mainUnit = importedSettingsData.items.mainUnits.FirstOrDefault(m => m.linkedId == sensorCameraItemInfo.ParentLinkId);
                        
                    // If no matching main unit was added in this pass, the sensor is dropped
                    // silently. The sensor list is created on the first sensor.
                    if (mainUnit != null)
                    {
                        if (mainUnit.sensorUnits == null)
                        {
                            mainUnit.sensorUnits = new List<SettingsItem>();
                        }
                        // The plain SettingsItem is added, not a typed wrapper;
                        // ProcessItemsSavedSettings reads its linkedId through
                        // mainUnits.sensorUnits.
                        mainUnit.sensorUnits.Add(savedItem);
                    }

                    break;

                case UnitType.PagingConsole:
                    importedSettingsData.items.pagingConsoles.Add(new SiteDesignerSettings.PagingConsole(savedItem));
                    break;
            }
        // } Part 2 - END
    }

    /// <summary>
    /// Called once, after all elements are processed, so every door controller is already in
    /// importedSettingsData.
    /// </summary>
    private static void AssignCardReaders(List<AxisCamera> cardReaders, SiteDesignerSettings.Settings importedSettingsData)
    {
        foreach (var cardReader in cardReaders)
        {
            SiteDesignerSettings.SiteDesignerSettings.AssignReadersToDoors(cardReader, importedSettingsData);
        }
    }

    /// <summary>
    /// Copies saved items that this pass did not produce into importedSettingsData. Only additions
    /// are made, and the saved items are added as the same objects.
    /// </summary>
    private static void ProcessItemsSavedSettings(SiteDesignerSettings.SiteDesignerSettings savedSettings, SiteDesignerSettings.Settings importedSettingsData)
    {
        Logger.Debug("Items saved settings:");
        
        // With no saved settings there is nothing to merge, and the new settings are left as
        // built.
        if (savedSettings?.Settings?.items?.All == null)
        {
            Logger.Debug("items saved is null");
            return; // Handle the case where itemsSavedSettings is null
        }

        var savedCount = savedSettings.Settings.items.All.Count();
        Logger.Debug($"Settings old items: {savedCount} to compare with the new settings");

        // Gathers every linkedId in the new settings, including lists this class never fills and
        // the readers on both sides of each door. Null or empty ids are left out, so they never
        // count as present.
        var newSetting = new HashSet<string>(
            importedSettingsData.items.cameras.Select(i => i.linkedId)
                .Concat(importedSettingsData.items.encoders.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.mainUnits.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.speakers.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.doorStations.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.physicalAccessControllers.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.radars.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.decoders.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.peopleCounters.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.alerters.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.connectivityDevices.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.pagingConsoles.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.bodyWornCameras.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.dockingStations.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.systemControllers.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.cameraExtensions.Select(i => i.linkedId))
                .Concat(importedSettingsData.items.physicalAccessControllers.Where(se => se.doors != null).SelectMany(se => se.doors).SelectMany(door => 
                    (door.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(door.sideB?.readers ?? Enumerable.Empty<SettingsItem>())
                ).Select(item => item.linkedId))
                .Concat(importedSettingsData.items.mainUnits.Where(unit => unit.sensorUnits != null).SelectMany(unit => unit.sensorUnits).Select(item => item.linkedId))
                .Where(id => !string.IsNullOrEmpty(id)));

        Logger.Debug($"Items in new settings: {newSetting.Count} linkedIds collected from devices, door readers and sensor units");
        Logger.Debug("  linkedIds: " + string.Join(", ", newSetting.Take(5)) + (newSetting.Count > 5 ? "..." : string.Empty));

        int loosechildSkipped = 0;
        int alreadyPresent = 0;
        int deletedSkipped = 0;
        int totalAdded = 0;

        foreach (var item in savedSettings.Settings.items.All)
        {
            // Accessories that have a parent are counted but not copied, since they belong to
            // their container.
            if (!string.IsNullOrEmpty(item.ParentLinkId) && item.ItemType == "AxAccessoryItem")
            {
                Logger.Debug($"Loose accessory: {item.name} ({item.linkedId}), parent: {item.ParentLinkId}, handled by its container");
                loosechildSkipped++;
            }
            else if (item.linkedId != null)
            {
                // Tests run in order: an item already present is skipped. An "item_0000_" item
                // that is not present came from a model element that produced no item this time,
                // so it is dropped. Any other item is carried over. For example, saved
                // "item_0000_abc" with no match is skipped, while saved "xyz" with no match is
                // added.
                if (newSetting.Contains(item.linkedId))
                {
                    Logger.Debug($"item found: {item.name} ({item.linkedId}) already in new settings");
                    alreadyPresent++;
                }
                else if (item.linkedId.StartsWith("item_0000_"))
                {
                    Logger.Debug($"item found: {item.name} ({item.linkedId}) type: {item.ItemType ?? "null"}, ElementId: {item.ElementId} - device no longer in model");
                    deletedSkipped++;
                }
                else
                {
                    Logger.Debug($"Missing item: {item.name} ({item.linkedId}) type: {item.ItemType ?? "null"})");
                    importedSettingsData.items.Add(item);
                    totalAdded++;
                }
            }
            else if (item.linkedId == null)
            {
                Logger.Debug($"Accessory without parent availability: {item.name} ({item.ItemType ?? "null"})");
                importedSettingsData.items.Add(item);
                totalAdded++;
            }
        }

        Logger.Info("Processing saved settings - Loose child availability as accessories for containers");
        Logger.Info($"  Total saved items: {savedCount} processed");
        Logger.Info($"  Loose children: {loosechildSkipped}");
        Logger.Info($"  Already in new settings: {alreadyPresent}");
        Logger.Info($"  Skipped, device no longer in model: {deletedSkipped}");
        Logger.Info($"  Added from saved settings: {totalAdded}");
        Logger.Debug("Items saved settings done");
    }

    /// <summary>
    /// Returns one FamilySymbol per distinct type among the FamilyInstance elements, keeping only
    /// those whose product id SiteDesignerBuilder.IsExpired accepts. Other elements are ignored.
    /// </summary>
    internal static List<FamilySymbol> FilterNewFamilySymbols(List<Element> elements, SDProgressReporter progressReporter = null)
    {
        var distinctSymbols = new List<FamilySymbol>();
        var acceptedSymbols = new List<FamilySymbol>();

        if (progressReporter != null)
        {
            progressReporter.ReportInitialization("Exporting to Site Designer", "Processing devices...");
        }

        foreach (var element in elements)
        {
            if (!(element is FamilyInstance familyInstance)) 
                continue;

            // Compared by id value rather than by reference, since instances of the same type may
            // return separate symbol objects.
            var existing = distinctSymbols.FirstOrDefault(known => known.Id.GetValue() == familyInstance.Symbol.Id.GetValue());
            
            if (existing != null) 
                continue;

            distinctSymbols.Add(familyInstance.Symbol);
        }

        // Progress runs over the distinct symbols, not over the elements; 40 instances of 3 types
        // report 3 steps.
        int total = distinctSymbols.Count();

        if (progressReporter != null)
        {
            progressReporter.Initialize(total, 0);
        }

        int idx = 0;
        
        foreach (var symbol in distinctSymbols)
        {
            idx++;

            if (progressReporter != null)
            {
                progressReporter.ReportCameraProgress(idx, symbol.FamilyName, total);
            }

            var piaid = AxisCamera.GetPIAIDFromFamilySymbol(symbol);

            // Symbols are returned in order of first appearance; those for which IsExpired is
            // false are dropped.
            if (SiteDesignerBuilder.IsExpired(piaid))
            {
                acceptedSymbols.Add(symbol);
            }
        }

        return acceptedSymbols;
    }

    /// <summary>
    /// Returns zero, one or two HTML messages about main units or sensor units found without
    /// accompanying devices. Elements with no PIAID, or whose product is not in SDCache, are
    /// ignored.
    /// </summary>
    public static List<string> BuildImportSummary(List<Element> elements)
    {
        var messages = new List<string>();
        var mainUnits = new List<Element>(); // AxMainUnit - AxDW34MainUnit
        var sensorUnits = new List<Element>(); // AxSensorUnit - AxDW34MainSensorUnit
        var avDevices = new List<Element>();
        var doorDevices = new List<Element>();

        AxisCamera cam = null;
        Item pia = null;

        foreach (var elComponent in elements)
        {
            cam = new AxisCamera(elComponent);
            if (cam.PIAID == 0) { continue; }

            pia = SDCache.GetItemById(cam.PIAID);

            if (pia == null)
            {
                continue;
            }

            var unitType = SiteDesignerBuilder.GetUnitType(cam.PIAID);
            
            // The cache category is tested before the unit type, so a product in the main unit
            // category goes to mainUnits whatever GetUnitType returns for it.
            if (pia.Category == PIACategory.MainUnit.ToApiString())
            {
                mainUnits.Add(elComponent);
            }
            else if (unitType == UnitType.SensorUnit)
            {
                sensorUnits.Add(elComponent);
            }
            else if (unitType == UnitType.MainUnit)
            {
                avDevices.Add(elComponent);
            }
            else if (unitType == UnitType.DoorController || unitType == UnitType.NetworkIORelay || unitType == UnitType.NetworkReaders)
            {
                doorDevices.Add(elComponent);
            }
        }

        // The main-unit message is produced only when elements of the main unit category exist and
        // no element has the MainUnit unit type.
        if (mainUnits.Any() && !avDevices.Any())
        {
            // Distinct model names, sorted; up to three are shown, so five names show three
            // followed by "...".
            var products = mainUnits
                .Select(q => new AxisCamera(q).ModelName)
                .Distinct()
                .OrderBy(o => o)
                .ToList();

            var sampleProducts = GetSampleUnitProducts();
            // When the cache yields no sample products, this fixed list of names is used instead.
            var productNames = sampleProducts.Any()
                ? string.Join(", ", sampleProducts.Take(3))
                : "M5526, M5526-E, P9064-E";

            var message = $"<html>In your model, there are {mainUnits.Count} main unit(s) present ({string.Join(", ", products.Take(3))}{(products.Count > 3 ? "..." : string.Empty)}), but no other Axis devices, so the sample boxes cannot be sold.<br><br>The Sample Boxes panel will provide sample products that you may consider&nbsp;<i>selling</i>, such as {productNames}.</html>";
            messages.Add(message);
        }

        // The sensor-unit message is produced only when no door controller, network relay or
        // network reader element is present.
        if (sensorUnits.Any() && !doorDevices.Any())
        {
            var products = sensorUnits
                .Select(q => new AxisCamera(q).ModelName)
                .Distinct()
                .OrderBy(o => o)
                .ToList();

            var sampleProducts = GetSampleUnitDoorControllers();
            var productNames = sampleProducts.Any()
                ? string.Join(", ", sampleProducts.Take(3))
                : "F9008-MV-BO, F9008-MV-HO, F9008-MV-TO";

            var message = $"<html>In your model, there are {sensorUnits.Count} sensor unit(s) present ({string.Join(", ", products.Take(3))}{(products.Count > 3 ? "..." : string.Empty)}), but no other Axis devices, so the sample boxes cannot be sold.<br><br>The Sample Boxes panel will provide sample products that you may consider&nbsp;<i>selling</i> (such as {productNames})";
            messages.Add(message);
        }

        return messages;
    }

    /// <summary>
    /// Takes locally cached products whose category maps to MainUnit, sorts them by name and
    /// prefixes "M" when missing, so "5526" becomes "M5526"; the first five are kept. On any
    /// exception the empty list is returned.
    /// </summary>
    private static List<string> GetSampleUnitProducts()
    {
        List<string> result = new List<string>();
        try
        {
            var products = SDCache.LoadLocalProducts();

            if (products != null)
            {
                result =
                    products.Where(pr => HelperFunctions.GetUnityTypeFromCategory(pr.Category) == UnitType.MainUnit)
                        .OrderBy(pr => pr.Name)
                        .Select(pr => pr.Name.StartsWith("M") ? pr.Name : $"M{pr.Name}")
                        .Take(5)
                        .ToList();
            }
        }
        catch (Exception ex)
        {
            Logger.Warn("Error while checking for sample box product: " + ex.Message);
        }

        return result;
    }

    /// <summary>
    /// Works like GetSampleUnitProducts but selects door controllers, network relays and network
    /// readers; it also prefixes "M" and keeps at most five names.
    /// </summary>
    private static List<string> GetSampleUnitDoorControllers()
    {
        List<string> result = new List<string>();
        try
        {
            var products = SDCache.LoadLocalProducts();

            if (products != null)
            {
                result =
                    products.Where(pr =>
                        {
                            // This is the same set of three unit types that BuildImportSummary
                            // counts as door devices.
                            var unitType = HelperFunctions.GetUnityTypeFromCategory(pr.Category);
                            return unitType == UnitType.DoorController || unitType == UnitType.NetworkIORelay || unitType == UnitType.NetworkReaders;
                        })
                        .OrderBy(pr => pr.Name)
                        .Select(pr => pr.Name.StartsWith("M") ? pr.Name : $"M{pr.Name}")
                        .Take(5)
                        .ToList();
            }
        }
        catch (Exception ex)
        {
            Logger.Warn("Error while checking for sample box door controllers: " + ex.Message);
        }

        return result;
    }
}

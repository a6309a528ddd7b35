/*
 * Builds a fresh set of Site Designer settings from a list of Revit elements, then carries over
 * earlier settings items that did not come from the model. ImportCameras first clears element ids
 * in the earlier settings that no longer match a passed element. It then visits elements with
 * sensor units last and skips those without a PIA id or with an accessory category. For the rest,
 * CreateBaseItem reuses or creates a settings item, and AddDeviceToSettings files it into the
 * collection for its unit type. Card readers are linked after that loop, and
 * AddExistingItemsNotInRevit runs last. GetSupportedFamilySymbols and BuildImportSummaries are
 * separate read-only helpers over the same kind of element list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.Classes.RevitExtensions;
using log4net;
using CameraItemInfo = PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo.CameraItemInfo;
using ImageSensorManager = PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.ImageSensorManager;
using SDCache = PelteDex.PridaDor.Functions.AllaZa.Functions.SDSettings.SDCache.SDCache;
using SiteDesignerSettings = PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using UnitType = PelteDex.PridaDor.Functions.UnitType;

/// <summary>
/// Contains the read operations that import Revit elements into the Site Designer settings
/// </summary>
internal static class SiteDesignerImporter2
{
    /// <summary>
    /// One logger for the class, named after the declaring type and shared by every static method
    /// here.
    /// </summary>
    private static readonly ILog _logger =
        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Processes elements from the Revit model and adds them to the settings
    /// </summary>
    public static void ImportCameras(UIDocument uiDoc, List<Element> elements,
        SiteDesignerSettings.SiteDesignerSettings siteDesignerSettingsRevit,
        SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings, ref ImportExportLog importExportLog,
        SDProgressReporter progressReporter = null)
    {

        // Times the whole import. The elapsed time is logged once at the end.
        var stopwatch = new Stopwatch();
        stopwatch.Start();

        _logger.Debug("=== STARTING ProcessElementsFromRevit REFACTORED ===");
        _logger.Debug($"Processing {elements.Count} elements");
        _logger.Debug("Existing settings: " + (siteDesignerSettings != null
            ? $"{siteDesignerSettings.Settings?.items?.All?.Count() ?? 0} existing settings"
            : "none"));


        // Numeric ids of exactly the elements passed in, not of the whole model. Any settings item
        // whose ElementId is missing from this set is treated as orphaned below.
        var validElementIds = new HashSet<long>(elements.Select(e => ElementIdExtension.GetValue(e.Id)));

        // Logs at most the ten smallest ids and appends "..." when there are more than ten.
        _logger.Debug($"First 10 current Revit element IDs: {string.Join(", ", validElementIds.OrderBy(x => x).Take(10))}{(validElementIds.Count > 10 ? "..." : string.Empty)}");


        // BEFORE: Check the settings
        if (siteDesignerSettings?.Settings?.items?.All != null)
        {
            // Counts the cleared references so that one summary line, not one per item, reaches
            // the import/export window.
            int clearedCount = 0;

            foreach (var item in siteDesignerSettings.Settings.items.All)
            {
                // Only items that carry an ElementId are checked. For example, an item with
                // ElementId 1234 when 1234 is not among the passed elements gets null, while its
                // linkedId is left as it was, so later linkedId matching can still find it.
                if (item.ElementId.HasValue && !validElementIds.Contains(item.ElementId.Value))
                {
                    _logger.Debug($"Clearing orphaned ElementId for {item.name}: {item.ElementId}, linkedId: {item.linkedId} (element no longer exists)");
                    item.ElementId = null;
                    clearedCount++;
                }
            }

            if (clearedCount > 0)
            {
                // Reported only when at least one reference was cleared, so a clean run adds
                // nothing to the window.
                _logger.Info($"Cleared {clearedCount} orphaned element ID references");

                // Log it in the import/export window
                importExportLog.AddLogItem(SDImportExportLogItemType.Info,
                    $"Cleared {clearedCount} orphaned element references to prevent mismatching", 0);

            }
        }



        // Card readers are collected and linked after all items are created
        var cardReaders = new List<AxisCamera>();

        // Counts every visited element, skipped ones included, so progress ends at elements.Count.
        // The ordering below sorts on a bool key; OrderBy puts false before true and is stable, so
        // all non-sensor elements keep their input order and come before sensor units.
        int elementNumber = 0;

        // Sensor units come last, so that the main unit they are attached to is already in the settings.
        foreach (var element in elements.OrderBy(e => { var c = new AxisCamera(e); return c.PIAID != 0 && SiteDesignerExporter.GetUnitType(c.PIAID) == UnitType.SensorUnit; }))
        {
            elementNumber++;
            // The "NULL" fallbacks only keep the log lines from failing on elements without a
            // category.
            string categoryName = element.Category?.Name ?? "NULL";
            string builtInCat = element.Category?.BuiltInCategory.ToString() ?? "NULL";

            _logger.Debug($"--- Element {elementNumber}/{elements.Count} ---");
            _logger.Debug($"--- Element ID: {ElementIdExtension.GetValue(element.Id)}");
            _logger.Debug($"--- Unique ID: {element.UniqueId}");
            _logger.Debug($"--- Name: {element.Name}");
            _logger.Debug($"--- Category: {categoryName}, Built In Category: {builtInCat} ---");
            _logger.Debug($"--- Element Type Name: {element.GetType().Name}");

            // The info read here feeds only the log lines and the mismatch warning. CreateBaseItem
            // and AddDeviceToSettings read it again for themselves.
            CameraItemInfo cameraItemInfo = null;

            try
            {
                // Wrapped in try/catch so that a failure while reading the stored data is logged
                // and the element is still processed.
                cameraItemInfo = CameraInfoReader.GetAxisData(uiDoc, element.Id);

                if (cameraItemInfo != null)
                {
                    _logger.Debug($"--- SD info FOUND for element ---");
                    _logger.Debug($"--- SD Link ID: {cameraItemInfo.SiteDesignerLinkId ?? "NULL"}");
                    _logger.Debug($"--- Parent Link ID: {cameraItemInfo.ParentLinkId ?? "NULL"}");
                    _logger.Debug($"--- Item Type: {cameraItemInfo.ItemType ?? "NULL"}");
                    _logger.Debug($"--- Element ID in info: {cameraItemInfo.ElementId?.ToString() ?? "NULL"}");

                    // Validate ID consistency
                    if (cameraItemInfo.ElementId.HasValue &&
                        cameraItemInfo.ElementId.Value != ElementIdExtension.GetValue(element.Id))
                    {
                        _logger.Warn($"--- WARNING: Element ID mismatch! Stored: {cameraItemInfo.ElementId.Value}, Current: {ElementIdExtension.GetValue(element.Id)}");
                    }
                }
                else
                {
                    _logger.Debug($"--- NO SD info found for element ---");
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"--- ERROR getting SD info: {ex.Message}", ex);
            }


            // A new AxisCamera is built here even though one was already built for the sort key;
            // its PIAID decides the skips below.
            var camera = new AxisCamera(element);
            var modelName = camera.ModelName;
            _logger.Debug($"--- SD model name {modelName}");
            _logger.Debug($"--- PIA ID {camera.PIAID}");
            // Added before the skip checks, so skipped elements are also listed. The id and name
            // are joined with no separator.
            importExportLog.AddLogItem(SDImportExportLogItemType.Info,
                $"Reading element {element.Id}{element.Name}", 0);
            // Reports the element's position, so the progress count moves forward even for
            // elements that are skipped next.
            progressReporter?.ReportCameraProgress(elementNumber, modelName, elements.Count);

            // Skip if no valid PIA ID
            if (camera.PIAID == 0)
            {
                // A PIA id of 0 means the element is not imported, and no settings item is created
                // for it.
                _logger.Debug($"--- Skipping - no valid PIA ID ---");
                continue;
            }


            // A null result only produces a warning; the element goes on with a null category.
            var pivotItem = SDCache.GetPivotItem(camera.PIAID);

            if (pivotItem == null)
            {
                // With pivotItem null, the "Addon device" comparison below is false, so the
                // category checks alone cannot skip the element.
                _logger.Warn($"Could not find PIA ID {camera.PIAID} in online data");
            }
            else
            {
                _logger.Debug($"--- PIA Category {pivotItem.Category}");
            }

            // First check if the PIA Category is a system accessory
            bool isSystemAccessoryByCategory = PiaAccessoryCategoryExtensions.IsSystemAccessoryFromApiString(pivotItem?.Category);
            // Accessories are reported under their own log type and are not turned into settings
            // items.
            if (isSystemAccessoryByCategory)
            {
                _logger.Debug($"--- Skipping - PIA Category is a system accessory or addon device: {pivotItem?.Category} ---");

                // Always log skipped accessories to Revit Accessories tab only
                importExportLog.AddLogItem(SDImportExportLogItemType.SkippedProductsFoundInRevitAccessories,
                    $"PIA ID {camera.PIAID} - {camera.ModelName}", 0);

                continue;
            }

            // An exact string comparison, so any other spelling or casing of the category reaches
            // the product path.
            if (pivotItem?.Category == "Addon device")
            {
                // is a white box, not a true product, skip
                _logger.Debug($"--- Skipping - PIA Category is an addon device ---");
                importExportLog.AddLogItem(SDImportExportLogItemType.SkippedProductsFoundInRevitAccessories,
                    $"PIA ID {camera.PIAID} - {camera.ModelName}", 0);
                continue;
            }


            _logger.Debug($"--- PID category is a true product ---");


            // Get or create the settings item
            SiteDesignerSettings.SettingsItem item = CreateBaseItem(uiDoc, element, camera, siteDesignerSettings);
            // The item may be an object taken from the earlier settings rather than a new one; see
            // CreateBaseItem.
            _logger.Debug($"--- Item created: id {item.id}, linkedId {item.linkedId}, ElementId: {item.ElementId}");

            _logger.Debug($"--- Parameter validated for adding item to equipment database list ---");

            // Items are written into siteDesignerSettingsRevit.Settings, while
            // siteDesignerSettings is only read for matching, apart from the mutations made in
            // CreateBaseItem and the ElementId clearing above.
            AddDeviceToSettings(uiDoc, camera, item, siteDesignerSettingsRevit.Settings, cardReaders, siteDesignerSettings);
        }

        if (progressReporter != null)
        {
            // A final report at the full count, labelled for the linking phase that follows.
            progressReporter.ReportCameraProgress(elements.Count, "Linking Equipment", elements.Count);
        }

        // Runs after every element has been filed and before the earlier items are merged, so the
        // settings it sees hold only items built from the model in this call.
        LinkCardReaders(cardReaders, siteDesignerSettingsRevit.Settings);

        _logger.Debug($"=== FINAL LINKAGE STATUS REPORT ===");
        // Logged before and after the merge, so the difference is the number of earlier items
        // carried over.
        _logger.Debug($"Total items in settings: {siteDesignerSettingsRevit.Settings.items.All.Count()} before adding existing items");

        // Keep existing items that were not found in the Revit model
        AddExistingItemsNotInRevit(siteDesignerSettings, siteDesignerSettingsRevit.Settings);

        _logger.Debug($"Total items in settings: {siteDesignerSettingsRevit.Settings.items.All.Count()} after adding existing items");

        stopwatch.Stop();
        // The hh:mm:ss format drops fractions of a second; 75.4 seconds is logged as 00:01:15.
        _logger.Info($"Time taken for Import: {stopwatch.Elapsed:hh\\:mm\\:ss}");
        _logger.Info($"Total items trying to import including unmatched: {siteDesignerSettingsRevit.Settings.items.All.Count()}");
    }

    /// <summary>
    /// Creates a base item with data from Revit and the SD API
    /// </summary>
    private static SiteDesignerSettings.SettingsItem CreateBaseItem(
        UIDocument uiDoc,
        Element element,
        AxisCamera camera,
        SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings)
    {
        // The display name comes from the camera and overwrites any name an existing item had.
        string cameraName = SiteDesignerSettings.SiteDesignerSettings.GetCameraName(camera);

        // Find existing item by linked ID
        var existingItem = siteDesignerSettings?.Settings?.items?.All?
            .Where(i => i.linkedId == $"c-SD{element.UniqueId}").FirstOrDefault();

        // The first lookup above keys on "c-SD" plus the element's UniqueId, the same linkedId
        // that new items receive below. The stored info is then read as a second way to match.
        var itemInfo = CameraInfoReader.GetAxisData(uiDoc, element.Id);

        // Validate that the matched item actually has a valid ElementId and IS the same as me
        if (itemInfo != null && itemInfo.ElementId.HasValue &&
            itemInfo.ElementId.Value != ElementIdExtension.GetValue(element.Id))
        {
            // Element exists but no longer matches - clear the info since its not the same
            itemInfo = null;
        }


        // Find the matched settings item using extended info
        var matchedItem = siteDesignerSettings?.Settings?.items?.All?
            .Where(i => itemInfo != null && !string.IsNullOrEmpty(itemInfo.SiteDesignerLinkId) && i.linkedId == itemInfo.SiteDesignerLinkId)
            .FirstOrDefault();

        // When both lookups succeed, the match through the stored SiteDesignerLinkId replaces the
        // UniqueId match.
        if (matchedItem != null)
        {
            existingItem = matchedItem; // Prefer extended info match if available
        }

        // Create or update settings item with data from the API
        SiteDesignerSettings.SettingsItem item;
        if (existingItem == null)
        {
            // For UniqueId "abc", this gives id "c-abc" and linkedId "c-SDabc".
            // AddExistingItemsNotInRevit treats linkedIds with the "c-SD" prefix as items that
            // came from the model.
            item = new SiteDesignerSettings.SettingsItem() { id = $"c-{element.UniqueId}", linkedId = $"c-SD{element.UniqueId}", piaId = camera.PIAID, name = cameraName, quantity = 1, accessories = SiteDesignerSettings.SiteDesignerSettings.GetAccessories(camera, element, null) };
        }
        else
        {
            // The earlier settings object itself is reused and changed, so the edits below are
            // also visible through siteDesignerSettings.
            item = existingItem;

            // Ensure critical properties are set
            item.piaId = camera.PIAID;
            item.name = cameraName;
            // Each element counts as one unit, whatever quantity the earlier item held.
            item.quantity = 1;
            // Accessories are recomputed, and the existing item is passed in so its current state
            // is available to the calculation.
            item.accessories = SiteDesignerSettings.SiteDesignerSettings.GetAccessories(camera, element, item);
        }

        // Ensure model information is always up-to-date from the PIA ID
        if (string.IsNullOrEmpty(item.modelName))
        {
            // Filled only when empty, so a model name already on an existing item is kept. Both
            // names fall back to the same ModelName.
            item.modelName = camera.ModelName;
        }

        if (string.IsNullOrEmpty(item.modelShortName))
        {
            item.modelShortName = camera.ModelName;
        }

        // Always update ElementId to the current element
        item.ElementId = ElementIdExtension.GetValue(element.Id);


        // Process lens option based on PlacementPIA value
        if (camera.PlacementPIA != 0)
        {
            // Lens options are only touched when the camera has a nonzero PlacementPIA; otherwise
            // an existing item keeps its own.
            SiteDesignerSettings.SiteDesignerSettings.UpdateLensOption(camera, item);
        }



        // Get the notes from the instance comments parameter
        Parameter notes = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
        // Notes are only overwritten when the Comments parameter has text, so an empty comment
        // leaves existing notes in place.
        if (notes != null && !string.IsNullOrEmpty(notes.AsString()))
        {
            item.notes = notes.AsString();
        }


        // Get recording scenario from parameter
        Parameter recordingSenarioParameter = element.LookupParameter("Recording Scenario");
        // A missing or empty "Recording Scenario" parameter sets "Template Scenario 1", replacing
        // any scenario an existing item had.
        if (recordingSenarioParameter != null && !string.IsNullOrEmpty(recordingSenarioParameter.AsString()))
        {
            item.recordingScenarioName = recordingSenarioParameter.AsString();
        }
        else
        {
            item.recordingScenarioName = "Template Scenario 1";
        }


        // At this point ElementId always holds the current element's id.
        return item;
    }

    /// <summary>
    /// Adds a device to the respective collections based on its unit type
    /// </summary>
    private static void AddDeviceToSettings(
        UIDocument uiDoc,
        AxisCamera camera,
        SiteDesignerSettings.SettingsItem settingsItem,
        SiteDesignerSettings.Settings settings,
        List<AxisCamera> cardReaders,
        SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings)
    {
        // Find the existing item by linked ID first
        var existingItem = siteDesignerSettings?.Settings?.items?.All?
            .Where(i => i.linkedId == $"c-SD{camera.FamilyInstance.UniqueId}").FirstOrDefault();

        // This repeats the lookup in CreateBaseItem but in the opposite priority: the UniqueId
        // match wins here, and the stored link is only a fallback. When the two keys point at
        // different items, the two methods can pick different ones.
        if (existingItem == null)
        {
            // Fall back to the Site Designer link stored on the element
            var itemInfo = CameraInfoReader.GetAxisData(uiDoc, camera.FamilyInstance.Id);
            // Uses the same id check as CreateBaseItem, so info copied from another element is
            // ignored.
            if (itemInfo != null && itemInfo.ElementId.HasValue &&
                itemInfo.ElementId.Value != ElementIdExtension.GetValue(camera.FamilyInstance.Id))
            {
                itemInfo = null;
            }

            if (itemInfo != null && !string.IsNullOrEmpty(itemInfo.SiteDesignerLinkId))
            {
                existingItem = siteDesignerSettings?.Settings?.items?.All?
                    .Where(i => i.linkedId == itemInfo.SiteDesignerLinkId).FirstOrDefault();
            }
        }

        // The as-casts give null when the earlier item has another type. These values are only
        // used to carry over lens options and doors.
        var existingCamera = existingItem as SiteDesignerSettings.Camera;
        var existingController = existingItem as SiteDesignerSettings.Physicalaccesscontroller;

        // Sort into the correct category
        switch (SiteDesignerExporter.GetUnitType(camera.PIAID))
        {
            case UnitType.Camera:
                // The camera wraps the prepared item, and lens options are added after it is in
                // the list, with the earlier camera passed for reference.
                var newCamera = new SiteDesignerSettings.Camera(settingsItem);
                settings.items.cameras.Add(newCamera);
                ImageSensorManager.AddLensOptions(camera, newCamera, existingCamera);
                break;

            case UnitType.Speaker:
                var speaker = new SiteDesignerSettings.Speaker(settingsItem);
                // Revit keeps lengths in feet internally; an offset of 10 ft becomes an
                // installation height of 3.048 m.
                speaker.installationHeight = UnitUtils.ConvertFromInternalUnits(camera.Offset, UnitTypeId.Meters);
                settings.items.speakers.Add(speaker);
                break;

            case UnitType.RadarDetector:
                settings.items.radars.Add(new SiteDesignerSettings.Radar(settingsItem));
                break;

            case UnitType.Alerter:
                settings.items.alerters.Add(new SiteDesignerSettings.Alerter(settingsItem));
                break;

            case UnitType.CardReader:
                // Card readers are linked once all items are created
                cardReaders.Add(camera);
                break;

            case UnitType.DoorController:
                var doorController = new SiteDesignerSettings.Physicalaccesscontroller(settingsItem);
                // Doors are carried over only when the earlier item was a controller with at least
                // one door. The same list object is assigned, and it is not copied here.
                if (existingController?.doors != null && existingController.doors.Count > 0)
                {
                    // Keep the doors configured in the existing settings
                    doorController.doors = existingController.doors;
                }
                settings.items.physicalAccessControllers.Add(doorController);
                break;

            case UnitType.NetworkIORelay:
            case UnitType.NetworkReaders:
            case UnitType.NetworkSwitches:
                // IO relays, network readers and switches are all stored as access controllers and
                // keep earlier doors the same way.
                var addMissingPeripheral = new SiteDesignerSettings.Physicalaccesscontroller(settingsItem);
                if (existingController?.doors != null && existingController.doors.Count > 0)
                {
                    addMissingPeripheral.doors = existingController.doors;
                }
                settings.items.physicalAccessControllers.Add(addMissingPeripheral);
                break;

            case UnitType.PeopleCounter:
                settings.items.peopleCounters.Add(new SiteDesignerSettings.Peoplecounter(settingsItem));
                break;

            case UnitType.VideoEncodeer:
                settings.items.encoders.Add(new SiteDesignerSettings.Encoder(settingsItem));
                break;

            case UnitType.VideoDecoder:
                settings.items.decoders.Add(new SiteDesignerSettings.Decoder(settingsItem));
                break;

            case UnitType.MainUnit:
                // Main units must be in this list before their sensor units arrive, which is why
                // the caller sorts sensor units last.
                settings.items.mainUnits.Add(new SiteDesignerSettings.MainUnit(settingsItem));
                break;

            case UnitType.SensorUnit:
                // Find the parent main unit using the stored linkage ID
                var sensorData = CameraInfoReader.GetAxisData(uiDoc, camera.FamilyInstance.Id);
                // The parent is searched only among main units already added in this import. With
                // no stored info, an empty ParentLinkId or no matching main unit, the sensor item
                // is not added anywhere.
                if (sensorData != null && !string.IsNullOrEmpty(sensorData.ParentLinkId))
                {
                    var parentUnit = settings.items.mainUnits
                        .FirstOrDefault(m => m.linkedId == sensorData.ParentLinkId);

                    if (parentUnit != null)
                    {
                        // The list is created the first time a sensor is attached to that main
                        // unit.
                        if (parentUnit.sensorUnits == null)
                        {
                            parentUnit.sensorUnits = new List<SiteDesignerSettings.SettingsItem>();
                        }

                        parentUnit.sensorUnits.Add(settingsItem);
                    }
                }
                break;

            case UnitType.PagingConsole:
                // The switch has no default branch, so any unit type not listed here adds nothing
                // to the settings.
                settings.items.pagingConsoles.Add(new SiteDesignerSettings.PagingConsole(settingsItem));
                break;
        }
    }

    /// <summary>
    /// Links the collected card readers in the settings
    /// </summary>
    private static void LinkCardReaders(List<AxisCamera> cardReaders, SiteDesignerSettings.Settings settings)
    {
        // Calls LinkCardReader once per collected reader, in the order they were met during the
        // import.
        foreach (var cardReader in cardReaders)
        {
            SiteDesignerSettings.SiteDesignerSettings.LinkCardReader(cardReader, settings);
        }
    }

    /// <summary>
    /// Adds the existing items that were not imported from Revit to the new settings
    /// </summary>
    private static void AddExistingItemsNotInRevit(
        SiteDesignerSettings.SiteDesignerSettings existingSettings,
        SiteDesignerSettings.Settings settings)
    {
        _logger.Debug("=== ADDING EXISTING ITEMS NOT FOUND IN REVIT ===");

        // With no earlier settings, nothing is merged and the new settings stay exactly as the
        // import left them.
        if (existingSettings?.Settings?.items?.All == null)
        {
            _logger.Debug("No existing settings to add");
            return;
        }

        // Count() enumerates All once here; the loop below enumerates it again.
        int totalExisting = existingSettings.Settings.items.All.Count();
        _logger.Debug($"Existing settings contain {totalExisting} items to check against the imported items");

        // Collect the linked IDs of everything imported from Revit
        var importedLinkedIds = new HashSet<string>(
            settings.items.cameras.Select(c => c.linkedId)
                .Concat(settings.items.encoders.Select(c => c.linkedId))
                .Concat(settings.items.mainUnits.Select(c => c.linkedId))
                .Concat(settings.items.speakers.Select(c => c.linkedId))
                .Concat(settings.items.doorStations.Select(c => c.linkedId))
                .Concat(settings.items.physicalAccessControllers.Select(c => c.linkedId))
                .Concat(settings.items.radars.Select(c => c.linkedId))
                .Concat(settings.items.decoders.Select(c => c.linkedId))
                .Concat(settings.items.peopleCounters.Select(c => c.linkedId))
                .Concat(settings.items.alerters.Select(c => c.linkedId))
                .Concat(settings.items.connectivityDevices.Select(c => c.linkedId))
                .Concat(settings.items.pagingConsoles.Select(c => c.linkedId))
                .Concat(settings.items.bodyWornCameras.Select(c => c.linkedId))
                .Concat(settings.items.dockingStations.Select(c => c.linkedId))
                .Concat(settings.items.systemControllers.Select(c => c.linkedId))
                .Concat(settings.items.cameraExtensions.Select(c => c.linkedId))
                .Concat(settings.items.physicalAccessControllers
                    .Where(c => c.doors != null)
                    .SelectMany(c => c.doors)
                    .SelectMany(GetDoorReaders)
                    .Select(r => r.linkedId))
                .Concat(settings.items.mainUnits
                    .Where(m => m.sensorUnits != null)
                    .SelectMany(m => m.sensorUnits)
                    .Select(s => s.linkedId))
                .Where(id => !string.IsNullOrEmpty(id)));

        // The set also includes readers on both door sides and sensor units nested under main
        // units, so such items are not added again at the top level. Null and empty ids are left
        // out, so an item without a linkedId never counts as imported.
        _logger.Debug($"Found {importedLinkedIds.Count} linked IDs in the items imported from Revit");
        _logger.Debug("Sample linked IDs: " + string.Join(", ", importedLinkedIds.Take(5)) + (importedLinkedIds.Count > 5 ? "..." : string.Empty));

        // Each earlier item increments exactly one of these counters, so their sum equals the
        // number of items the loop visits.
        int skippedChildren = 0;
        int alreadyImported = 0;
        int skippedRevitItems = 0;
        int addedItems = 0;

        foreach (var item in existingSettings.Settings.items.All)
        {
            // Only items whose ItemType is exactly "Accessory" and that have a ParentLinkId are
            // skipped as children. Other types with a parent go through the checks below.
            if (!string.IsNullOrEmpty(item.ParentLinkId) && item.ItemType == "Accessory")
            {
                _logger.Debug($"Skipping child item {item.name} (linkedId: {item.linkedId}) with parent {item.ParentLinkId}, added through its parent");
                skippedChildren++;
            }
            else if (item.linkedId != null)
            {
                // Such an item was rebuilt from the model in this import, so the earlier copy is
                // not added a second time.
                if (importedLinkedIds.Contains(item.linkedId))
                {
                    _logger.Debug($"Skipping item {item.name} (linkedId: {item.linkedId}), already imported from Revit");
                    alreadyImported++;
                }
                else if (item.linkedId.StartsWith("c-SD"))
                {
                    // An unmatched linkedId such as "c-SDabc" has the form CreateBaseItem gives
                    // model items, so it is treated as an element that has left the model and is
                    // dropped.
                    _logger.Debug($"Skipping item {item.name} (linkedId: {item.linkedId}, type: {item.ItemType ?? "NULL"}, ElementId: {item.ElementId}), no longer in the Revit model");
                    skippedRevitItems++;
                }
                else
                {
                    _logger.Debug($"Adding existing item {item.name} (linkedId: {item.linkedId}, type: {item.ItemType ?? "NULL"}) ---");
                    // Any other linkedId, an empty string included, marks an item that did not
                    // come from Revit, and it is kept. How Add routes it to a collection is
                    // decided by the items object.
                    settings.items.Add(item);
                    addedItems++;
                }
            }
            else
            {
                _logger.Debug($"Adding existing item without linkedId {item.name} (type: {item.ItemType ?? "NULL"}) ---");
                // Items with a null linkedId cannot be matched to anything, so they are always
                // carried over.
                settings.items.Add(item);
                addedItems++;
            }
        }

        _logger.Info("=== EXISTING ITEMS SUMMARY ===");
        // The final summary counts are logged at Info level, while the per-item lines above are
        // only logged at Debug.
        _logger.Info($"Existing items checked: {totalExisting}");
        _logger.Info($"Child items skipped: {skippedChildren}");
        _logger.Info($"Items already imported: {alreadyImported}");
        _logger.Info($"Revit items no longer in the model: {skippedRevitItems}");
        _logger.Info($"Existing items added: {addedItems}");
        _logger.Debug("=== ADDING EXISTING ITEMS COMPLETE ===");
    }

    /// <summary>
    /// Gets the readers on both sides of a door
    /// </summary>
    private static IEnumerable<SiteDesignerSettings.SettingsItem> GetDoorReaders(SiteDesignerSettings.Door door)
    {
        // A missing side or a missing reader list yields an empty sequence. The side A readers
        // come first in the result.
        var sideAReaders = door.sideA?.readers ?? Enumerable.Empty<SiteDesignerSettings.SettingsItem>();
        var sideBReaders = door.sideB?.readers ?? Enumerable.Empty<SiteDesignerSettings.SettingsItem>();
        return sideAReaders.Concat(sideBReaders);
    }

    /// <summary>
    /// Collects the family symbols in use that have a supported PIA ID
    /// </summary>
    internal static List<FamilySymbol> GetSupportedFamilySymbols(List<Element> elements, SDProgressReporter progressReporter = null)
    {
        // Collect family symbols from actual instances in the view
        var cameraSymbols = new List<FamilySymbol>();
        // cameraSymbols holds each distinct symbol used by the instances; supportedSymbols is the
        // filtered subset that is returned.
        var supportedSymbols = new List<FamilySymbol>();

        // First pass: collect unique family symbols from actual instances only
        progressReporter?.ReportInitialization("Scanning camera family symbols", "collection");

        foreach (var element in elements)
        {
            // Elements that are not family instances have no symbol and are ignored.
            if (element is FamilyInstance instance)
            {
                // Add the symbol if it's not already in our collection (based on ElementId)
                bool alreadyExists = cameraSymbols.FirstOrDefault(a =>
                    ElementIdExtension.GetValue(instance.Symbol.Id) ==
                    ElementIdExtension.GetValue(a.Id)) != null;

                // Symbols are deduplicated by numeric id with a linear scan, so three instances of
                // one type give one symbol.
                if (!alreadyExists)
                {
                    cameraSymbols.Add(instance.Symbol);
                }
            }
        }

        // Second pass: keep only the symbols with a supported PIA ID
        int totalSymbols = cameraSymbols.Count();
        // Progress in the second pass is counted per distinct symbol, not per element.
        int symbolNumber = 0;

        // The reporter is initialised with the symbol total before the per-symbol reports.
        progressReporter?.Initialize(totalSymbols, 0);

        foreach (var symbol in cameraSymbols)
        {
            symbolNumber++;
            progressReporter?.ReportCameraProgress(symbolNumber, symbol.FamilyName, totalSymbols);

            // The PIA id is read from the type, not from an instance, and the validity check
            // decides whether the symbol is kept.
            int foundPiaId = AxisCamera.GetPIAIDFromFamilySymbol(symbol);

            // Check if the found PIA ID is valid for our system
            if (SiteDesignerExporter.IsValidPIAID(foundPiaId))
            {
                supportedSymbols.Add(symbol);
            }
        }

        // The result keeps the order in which the symbols were first met among the elements.
        return supportedSymbols;
    }



    /// <summary>
    /// Builds messages about devices in the model that lack the products needed to support the filter
    /// </summary>
    public static List<string> BuildImportSummaries(List<Element> elements)
    {
        // Holds at most two messages, one per check below. It stays empty when neither condition
        // is met.
        List<string> filterInformation = new List<string>();

        // hold the element database by category
        var mainUnitDependentElements = new List<Element>();
        // Each list of elements is only used for its count and its model names in the messages.
        var sensorElements = new List<Element>();
        var mainUnitsTracker = new List<Element>();
        // mainUnitsTracker only decides whether the first message appears at all.
        var doorControllerElements = new List<Element>();

        // Elements without a PIA id, or with an id the cache does not know, are left out of every
        // list.
        foreach (var element in elements)
        {
            // Create camera object from element
            var camera = new AxisCamera(element);

            // Skip if no valid PIA ID
            if (camera.PIAID == 0)
                continue;


            var pivotItem = SDCache.GetPivotItem(camera.PIAID);
            if (pivotItem == null)
            {
                continue;
            }

            // Determine unit type
            var unitType = SiteDesignerExporter.GetUnitType(camera.PIAID);

            // hold the element database by category, to be used in the following statements
            if (pivotItem.Category == "Sensor unit")
            {
                // The "Sensor unit" category is tested before the unit type, and the else-if chain
                // puts each element in at most one list. Elements that match none of the branches,
                // such as cameras, are not counted.
                mainUnitDependentElements.Add(element);
            }
            else if (unitType == UnitType.SensorUnit)
            {
                sensorElements.Add(element);
            }
            else if (unitType == UnitType.MainUnit)
            {
                mainUnitsTracker.Add(element);
            }
            else if (unitType == UnitType.DoorController ||
                     unitType == UnitType.NetworkIORelay ||
                     unitType == UnitType.NetworkReaders)
            {
                // IO relays and network readers count as door controllers here; network switches
                // do not.
                doorControllerElements.Add(element);
            }

        }

        // check if there are devices needing main units and no main units
        if (mainUnitDependentElements.Any() && !mainUnitsTracker.Any())
        {

            // Get unique models from the elements
            var mainUnitDependentModels = mainUnitDependentElements
                .Select(e => new AxisCamera(e).ModelName)
                .Distinct()
                .OrderBy(m => m)
                .ToList();

            // The list names up to five main units, and the message shows the first three. When it
            // is empty, the generic text is used instead.
            var mainUnitModelNames = GetMainUnitProductNames();
            var mainUnitFilterText = mainUnitModelNames.Any() ? string.Join(", ", mainUnitModelNames.Take(3)) : "valid main unit products";

            // With two dependent devices and models A, B, C and D, the message says 2 devices and
            // "Models found: A, B, C...".
            var mainUnitMessage =
                $"In the current project, there are {mainUnitDependentElements.Count}" +
                $" device(s) in the model" +
                $" that need a main unit, but there are no main unit products available to support the filter.\n\n" +
                $"Models found: {string.Join(", ", mainUnitDependentModels.Take(3))}{(mainUnitDependentModels.Count > 3 ? "..." : string.Empty)}\n" +
                $"Importing the selected model will work, however correct linking may not occur. Supported main units include: {mainUnitFilterText}\n-------------------------------------------------------";

            filterInformation.Add(mainUnitMessage);
        }

        // Do the same for sensors
        if (sensorElements.Any() && !doorControllerElements.Any())
        {
            // This second check pairs sensor-unit elements with the door controller group, not
            // with main units.
            var sensorModels = sensorElements
                .Select(e => new AxisCamera(e).ModelName)
                .Distinct()
                .OrderBy(m => m)
                .ToList();

            // The same three-of-five rule as above applies, with generic text when no product is
            // found.
            var doorControllerModelNames = GetDoorControllerProductNames();
            var doorControllerFilterText = doorControllerModelNames.Any() ? string.Join(", ", doorControllerModelNames.Take(3)) : "valid door controller products";

            var sensorUnitMessage =
                $"There are {sensorElements.Count}" +
                $" device(s) in the model" +
                $" that are supported sensor products, but no models that can support the filter.\n\n" +
                $"Models found: {string.Join(", ", sensorModels.Take(3))}{(sensorModels.Count > 3 ? "..." : string.Empty)}\n" +
                $"Supported door controllers include: {doorControllerFilterText}.";

            filterInformation.Add(sensorUnitMessage);
        }

        // The caller receives the messages in a fixed order: the main unit message first, then the
        // sensor message.
        return filterInformation;
    }

    /// <summary>
    /// Gets up to 5 PIA product names of main units
    /// </summary>
    /// <returns>List of up to 5 product names</returns>
    private static List<string> GetMainUnitProductNames()
    {
        // Starts empty, so a null product list or any exception returns an empty list; the
        // exception is logged as a warning.
        var productNames = new List<string>();
        try
        {
            // Products are filtered by the unit type derived from their category and sorted by
            // name before the "<H3>" prefix is added. The prefix is added only when missing, and
            // at most five names are returned.
            var allPIAObjects = SDCache.GetProducts();
            if (allPIAObjects != null)
            {
                // Filter and return up to 5 product names
                productNames = allPIAObjects
                    .Where(p => HelperFunctions.GetUnityTypeFromCategory(p.Category) == UnitType.MainUnit)
                    .OrderBy(p => p.Name)
                    .Select(p => p.Name.StartsWith("<H3>") ? p.Name : "<H3>" + p.Name)
                    .Take(5)
                    .ToList();
            }
        }
        catch (Exception ex)
        {
            _logger.Warn($"Error getting PIA product names: {ex.Message}");
        }

        return productNames;
    }

    /// <summary>
    /// Gets up to 5 PIA product names of door controllers
    /// </summary>
    /// <returns>List of up to 5 product names</returns>
    private static List<string> GetDoorControllerProductNames()
    {
        // Same pattern as GetMainUnitProductNames, with the door controller, IO relay and network
        // reader types accepted.
        var productNames = new List<string>();
        try
        {
            var allPIAObjects = SDCache.GetProducts();
            if (allPIAObjects != null)
            {
                // Filter and return up to 5 product names
                productNames = allPIAObjects
                    .Where(p =>
                    {
                        // The unit type comes from each product's category, the same way as for
                        // main units.
                        var unitType = HelperFunctions.GetUnityTypeFromCategory(p.Category);
                        return unitType == UnitType.DoorController ||
                               unitType == UnitType.NetworkIORelay ||
                               unitType == UnitType.NetworkReaders;
                    })
                    .OrderBy(p => p.Name)
                    .Select(p => p.Name.StartsWith("<H3>") ? p.Name : "<H3>" + p.Name)
                    .Take(5)
                    .ToList();
            }
        }
        catch (Exception ex)
        {
            _logger.Warn($"Error getting PIA product names: {ex.Message}");
        }

        // The result is empty on a null product list or after a logged exception.
        return productNames;
    }
}

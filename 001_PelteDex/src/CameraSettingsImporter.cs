/*
 * Rebuilds a SiteDesigner settings object from the Revit device elements of a document, using the
 * settings stored earlier with the document to carry over links, accessories, doors and items with
 * no Revit counterpart. ImportCameraItems first clears the ElementId of previous items whose
 * element is gone. It then turns each element with a PIA ID into a SettingsItem with
 * CreateNewSettingItemFromXMLWithVersioning and files it into a typed list with AddItemToSettings.
 * Card readers collected in that pass are configured by ConfigAccessories once the other devices
 * exist, and RemoveItemsFromSettingsWithStaleLinksOrments then merges the previous items the pass
 * did not reproduce. The remaining methods filter family symbols to supported PIA IDs and build
 * warnings for cameras without main units or sensor units without access control devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.FenbeVos.Functions;
using PelteDex.FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.Classes.RevitExtensions;
using FenbeVos = PelteDex.FenbeVos;
using Classes = PelteDex.FenbeVos.Functions.AllaZa.Classes;
using SDCache = PelteDex.FenbeVos.Functions.AllaZa.Functions.SDSettings.SDCache;
using UnitType = PelteDex.FenbeVos.Functions.UnitType;

/// <summary>
/// Holds no state besides the logger and two constants; every method works only on the lists and
/// settings passed in, with PIA lookups going through SDCache and SiteDesignerDataBuilder.
/// </summary>
internal static class CameraSettingsImporter
{

    /// <summary>
    /// Logger named after the declaring type, so every message from these methods shares one
    /// category.
    /// </summary>
    private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Upper bound on the suggestions returned by GetMainUnitsModelsToDisplay and
    /// GetAccessModelsToDisplay; GetImportWarnings then shows at most the first three of them.
    /// </summary>
    private const int MaxModelsToDisplay = 5;

    /// <summary>
    /// Prepended to product names in the suggestion lists unless a name already starts with it, so
    /// a name never carries the prefix twice.
    /// </summary>
    private const string ProductNamePrefix = "Vendor ";

    /// <summary>
    /// siteDesignerSettings.Settings and its typed lists must be non-null, since items are added to
    /// them without checks. previousSiteDesignerSettings may be null, in which case every element
    /// yields a new item and reconciliation returns at once. Previous items are changed in place:
    /// their ElementId may be cleared, and matched items are updated and reused. logger is passed
    /// by ref and gets one Info entry per element plus skip and removal entries.
    /// </summary>
    public static void ImportCameraItems(Autodesk.Revit.UI.UIDocument uiDoc,
        List<Autodesk.Revit.DB.Element> document,
        Classes.SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings,
        Classes.SiteDesignerSettings.SiteDesignerSettings previousSiteDesignerSettings,
        ref ImportExportLogger logger,
        Classes.SDProgressReporter progressReporter = null)
    {

        System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
        stopwatch.Start();


        Log.Debug("Starting Sync session.");

        Log.Debug($"Revit Elements count: {document.Count}");
        Log.Debug($"Settings items count: {previousSiteDesignerSettings?.Settings?.items?.All?.Count() ?? 0}");
        // Element ids as long values, used for the stale-item check below and, in the debug line,
        // to print the ten lowest ids with a trailing ellipsis when there are more.
        HashSet<long> availableElementIds = new HashSet<long>(document.Select(e => e.Id.GetValue()).ToList());
        Log.Debug($"Available element IDs in REVIT: {string.Join(", ", availableElementIds.OrderBy(id => id).Take(10))}{(availableElementIds.Count > 10 ? "..." : "")}");


        {
            SettingsItem itemToRemove;
            long? id;

            int deletedDevices = 0;
            // A previous item whose element has been deleted keeps its place in the list but loses
            // its ElementId; it is not removed here. Example: an item with ElementId 1234 and no
            // element 1234 in the list ends with ElementId null and raises deletedDevices by one.
            // Items whose ElementId is already null are left alone and not counted.
            if (previousSiteDesignerSettings?.Settings?.items?.All != null)
            {
                foreach (SettingsItem device in previousSiteDesignerSettings.Settings.items.All)
                {
                    itemToRemove = device;
                    id = itemToRemove.ElementId;

                    if (id != null && !availableElementIds.Contains(id.Value))
                    {
                        Log.Debug($"Item {itemToRemove.name}: Element ID {itemToRemove.ElementId} not found in Revit document. Removing item with linkedId: {itemToRemove.linkedId}");
                        itemToRemove.ElementId = null;
                        deletedDevices++;
                    }
                }

                // Reported only when at least one item was cleared, so a sync with no deleted
                // elements adds no log item for this step.
                if (deletedDevices > 0)
                {
                    Log.Info($"Removed {deletedDevices} devices that no longer exist in Revit");
                    logger.AddLogItem(Classes.SDImportExportLogItemType.Info, $"Removed {deletedDevices} devices that no longer exist in Revit", 0);
                }
            }

        }

        // Card readers are only collected here; they are configured after the loop, once every
        // other device is already in the settings.
        List<FenbeVo> accessDevices = new List<FenbeVo>();

        // The loop below orders elements by a boolean key; OrderBy is stable and puts false before
        // true, so sensor units (non-zero PIA ID with unit type SensorUnit) come last and the rest
        // keep their order. AddItemToSettings attaches a sensor unit to a main unit it finds in
        // settings.items.mainUnits, so main units must be filed first. processedDevices counts
        // every element, skipped ones included.
        int processedDevices = 0;

        // Use a stopwatch to monitor processing speed
        foreach (Autodesk.Revit.DB.Element element in document.OrderBy(e => { var v = new FenbeVo(e); return v.PIAID != 0 && SiteDesignerDataBuilder.dcc(v.PIAID) == UnitType.SensorUnit; }))
        {

            System.Diagnostics.Stopwatch cameraStopwatch = new System.Diagnostics.Stopwatch();
            cameraStopwatch.Start();

            // Update current progress counter
            processedDevices++;

            // Elements without a category are logged as UNKNOWN instead of raising an exception.
            string CategoryName = element.Category?.Name ?? "UNKNOWN";
            string CategoryKey = element.Category?.BuiltInCategory.ToString() ?? "UNKNOWN";

            Log.Debug($"---- Processing camera {processedDevices} of {document.Count} ----");
            Log.Debug($"Revit ID - int: {element.Id.GetValue()}");
            Log.Debug($"Revit ID - UniqueId: {element.UniqueId}");
            Log.Debug($"Revit Name: {element.Name}");
            Log.Debug($"Revit Category: {CategoryName} ({CategoryKey})");
            Log.Debug($"Revit Type: {element.GetType().Name}");

            // Check if the element has an entry in the data storage
            Classes.CameraItemInfo.CameraItemInfo existingInfo = null;
            // This read only feeds the debug log: a failure is logged and processing continues,
            // and the stored info is read again, with its own ElementId check, in
            // CreateNewSettingItemFromXMLWithVersioning and AddItemToSettings.
            try
            {
                existingInfo = CameraItemIndex.cvd(uiDoc, element.Id);
                if (existingInfo != null)
                {
                    Log.Debug("  [MARKER=EXISTS] Entity exists in DataStorage");
                    Log.Debug($"  SiteDesignerLinkId: {existingInfo.SiteDesignerLinkId ?? "<NULL>"}");
                    Log.Debug($"  ParentLinkId: {existingInfo.ParentLinkId ?? "<NULL>"}");
                    Log.Debug($"  ItemType: {existingInfo.ItemType ?? "<NULL>"}");
                    Log.Debug($"  ElementId (stored): {existingInfo.ElementId?.ToString() ?? "<NULL>"}");

                    // The stored entry records the element it was written for; a differing value
                    // is only warned about here, while the later lookups discard such an entry.
                    if (existingInfo.ElementId.HasValue && existingInfo.ElementId.Value != element.Id.GetValue())
                    {
                        Log.Warn($"  [WARNING] ElementId mismatch! Stored: {existingInfo.ElementId.Value}, Current: {element.Id.GetValue()}");
                    }
                }
                else
                {
                    Log.Debug("  [MARKER=NEW] No DataStorage entity found - this is a NEW device");
                }
            }
            catch (System.Exception ex)
            {
                Log.Error($"  [ERROR] Failed to read DataStorage: {ex.Message}", ex);
            }

            // Wraps the element to expose the PIA ID, model name, placement data and offset used
            // in the rest of the pass.
            FenbeVo _device = new FenbeVo(element);

            string strModelNameDoc = _device.ModelName;
            Log.Debug($"Model: {strModelNameDoc}");
            Log.Debug($"PIA ID: {_device.PIAID}");


            // Logged before any skip check, so skipped elements also leave a Processing entry in
            // logger.
            logger.AddLogItem(Classes.SDImportExportLogItemType.Info, $"Processing camera: {element.Id} {element.Name}", 0);

            // Update progress if we have a reporter
            if (progressReporter != null)
            {
                // Reported before the skip checks, so progress advances for every element,
                // including ones that get no item.
                progressReporter.ReportCameraProgress(processedDevices, strModelNameDoc, document.Count);
            }

            // Elements without a PIA ID get no settings item and, unlike accessories and software,
            // no Igoring entry in logger.
            if (_device.PIAID == 0)
            {
                Log.Debug($"Skipping camera - PIA ID: {_device.PIAID}");
                continue;
            }

            // Get the API item for the device
            var PIAItem = SDCache.SDCache.fqu(_device.PIAID);
            // A missing catalog item is only logged; the element goes on, and a null category
            // reaches the accessory and software checks below.
            if (PIAItem == null)
            {
                Log.Warn($"No API item found for PIA ID: {_device.PIAID}");
            }
            else
            {
                Log.Debug($"API Item - Category: {PIAItem.Category}");
            }

            // Skip system accessories
            if (Classes.PiaAccessoryCategoryExtensions.IsSystemAccessoryFromApiString(PIAItem?.Category))
            {
                // System accessories get no item of their own and are recorded as ignored in
                // logger.
                Log.Debug($"Saltando System Accessory: {PIAItem?.Category}");

                logger.AddLogItem(Classes.SDImportExportLogItemType.Igoring,
                    $"Skipping system accessory (type detected): {_device.PIAID} - {_device.ModelName}", 0);
                continue;
            }

            // Skip software items
            if (PIAItem?.Category == "Software")
            {
                // Software items are skipped here and recorded as ignored in logger.
                Log.Debug("Saltando Software - procesado por UpdateExistingItemSettingsFromXML");

                logger.AddLogItem(Classes.SDImportExportLogItemType.Igoring,
                    $"Skipping Software (handled by UpdateExistingItemSettingsFromXML): {_device.PIAID} - {_device.ModelName}", 0);
                continue;
            }

            Log.Debug("Processing as site designer item");

            // Looks up the item in the previous settings, so an existing item is reused and
            // updated instead of a second one being made.
            var compareCamera = CreateNewSettingItemFromXMLWithVersioning(uiDoc, element, _device, previousSiteDesignerSettings);


            Log.Debug($"Adding item - id: {compareCamera.id}, linkedId: {compareCamera.linkedId}, ElementId: {compareCamera.ElementId}");



            // Add the device to the settings
            Log.Debug("Adding device to settings");
            // Files the item into the typed list matching its unit type; card readers go into
            // accessDevices instead.
            AddItemToSettings(uiDoc, _device, compareCamera, siteDesignerSettings.Settings, accessDevices, previousSiteDesignerSettings);

            cameraStopwatch.Stop();

        }

        // Final progress update if we have a reporter
        if (progressReporter != null)
        {
            // Sets the progress display to its total even when earlier elements were skipped.
            progressReporter.ReportCameraProgress(document.Count, "Completing 'die smooth' sync...", document.Count);
        }

        // Runs only after every element has been filed, so each card reader is configured against
        // the complete settings.
        ConfigAccessories(accessDevices, siteDesignerSettings.Settings);

        Log.Debug("Device processing completed");
        Log.Debug($"Total items in settings: {siteDesignerSettings.Settings.items.All.Count()}");

        // Must come after ConfigAccessories, so the linkedIds gathered there include anything
        // ConfigAccessories placed in the settings.
        RemoveItemsFromSettingsWithStaleLinksOrments(previousSiteDesignerSettings, siteDesignerSettings.Settings);

        Log.Debug($"Total items in settings: {siteDesignerSettings.Settings.items.All.Count()}");

        stopwatch.Stop();
        Log.Info($"Sync process completed in {stopwatch.Elapsed}");
        Log.Info($"Total devices processed: {siteDesignerSettings.Settings.items.All.Count()}");
    }


    /// <summary>
    /// Finds or creates the SettingsItem for one element. The first candidate is the previous item
    /// whose linkedId is REVIT_ELEMENT plus the element's UniqueId. A previous item whose linkedId
    /// equals the stored SiteDesignerLinkId overrides it, but only when the stored entry was
    /// written for this ElementId or records none. A found item is the same object held in the
    /// previous settings, so the updates below change it there too.
    /// </summary>
    private static SettingsItem CreateNewSettingItemFromXMLWithVersioning(
        UIDocument doc,
        Autodesk.Revit.DB.Element element,
        FenbeVo _device,
        Classes.SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings)
    {

        string name = FenbeVos.Functions.AllaZa.Classes.SiteDesignerSettings.SiteDesignerSettings.GetCameraName(_device);
        SettingsItem existingItem = siteDesignerSettings?.Settings?.items?.All?
            .FirstOrDefault(x => x.linkedId == (FenbeVos.Functions.SiteDesignerConst.REVIT_ELEMENT + element.UniqueId));

        // Try to get SiteDesigner info from the stored camera item info
        var siteDesignerInfo = CameraItemIndex.cvd(doc, element.Id);

        // Check if entity exists but ElementId doesn't match
        if (siteDesignerInfo?.ElementId != null && siteDesignerInfo.ElementId.Value != element.Id.GetValue())
        {
            // Entity is invalid, don't use it
            siteDesignerInfo = null;
        }

        // Example: an element with UniqueId U whose stored SiteDesignerLinkId is L uses the
        // previous item with linkedId L when one exists, else the one with linkedId
        // REVIT_ELEMENT+U, else a new item.
        if (siteDesignerInfo != null && !string.IsNullOrEmpty(siteDesignerInfo.SiteDesignerLinkId))
        {
            SettingsItem linkedItem = siteDesignerSettings?.Settings?.items?.All?.FirstOrDefault(x => x.linkedId == siteDesignerInfo.SiteDesignerLinkId);
            if (linkedItem != null)
            {
                existingItem = linkedItem;
            }
        }

        // A new item uses REVIT_ELEMENT plus UniqueId for both id and linkedId, the form the
        // prefix match above and the reconciliation both recognise; esd receives null as the
        // existing item.
        if (existingItem == null)
        {
            // device was not found in any settings
            existingItem = new SettingsItem()
            {
                id = FenbeVos.Functions.SiteDesignerConst.REVIT_ELEMENT + element.UniqueId,
                linkedId = FenbeVos.Functions.SiteDesignerConst.REVIT_ELEMENT + element.UniqueId,

                piaId = _device.PIAID,
                name = name,
                quantity = 1,
                accessories = Classes.SiteDesignerSettings.SiteDesignerSettings.esd(_device, element, null)
            };
        }
        else
        {
            // device was found in the settings
            existingItem.piaId = _device.PIAID;
            // Name, PIA ID and quantity always follow the current element; quantity is reset to 1
            // whatever the previous value was, and accessories are rebuilt by esd from the reused
            // item.
            existingItem.name = name;
            existingItem.quantity = 1;

            existingItem.accessories = Classes.SiteDesignerSettings.SiteDesignerSettings.esd(_device, element, existingItem);
        }

        // Default modelName and modelShortName if not set from XML
        if (string.IsNullOrEmpty(existingItem.modelName))
            existingItem.modelName = _device.ModelName;
        // Model names are filled only when empty, so values already present on a reused item are
        // kept.
        if (string.IsNullOrEmpty(existingItem.modelShortName))
            existingItem.modelShortName = _device.ModelName;

        // Set ElementId from Revit - linking key for round-trip update
        existingItem.ElementId = element.Id.GetValue();

        // Set PlacementPIA if PlacementUnit is set
        if (_device.PlacementPIA != 0)
        {
            // Called only for elements whose PlacementPIA is non-zero; otherwise the item keeps
            // whatever placement data it had.
            Classes.SiteDesignerSettings.SiteDesignerSettings.esf(_device, existingItem);
        }

        // notes
        Autodesk.Revit.DB.Parameter p_Notes = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

        // Notes are copied only when the comments parameter holds text; otherwise a reused item
        // keeps its previous notes and a new one has none.
        if (p_Notes != null && !string.IsNullOrEmpty(p_Notes.AsString()))
        {
            existingItem.notes = p_Notes.AsString();
        }

        // recordingScenarioName - comparison scenario
        Autodesk.Revit.DB.Parameter p_RecordingScenario = element.LookupParameter("Comparison scenario");
        // Unlike notes, the scenario always gets a value: the element's "Comparison scenario" text
        // when present, otherwise RECORDING_SCENARIO_NAME_COMPARISON, replacing any previous
        // value.
        if (p_RecordingScenario != null && !string.IsNullOrEmpty(p_RecordingScenario.AsString()))
        {
            existingItem.recordingScenarioName = p_RecordingScenario.AsString();
        }
        else
        {
            existingItem.recordingScenarioName = FenbeVos.Functions.SiteDesignerConst.RECORDING_SCENARIO_NAME_COMPARISON;
        }

        return existingItem;
    }

    /// <summary>
    /// Wraps the item in its typed class and adds it to the matching list in settings, chosen by
    /// SiteDesignerDataBuilder.dcc on the PIA ID. The previous item is located as in
    /// CreateNewSettingItemFromXMLWithVersioning and is used, cast to Camera or
    /// Physicalaccesscontroller, only to carry lens options and doors forward. Unit types without a
    /// case are added nowhere.
    /// </summary>
    private static void AddItemToSettings(
         Autodesk.Revit.UI.UIDocument doc,
        FenbeVo _device,
        Classes.SiteDesignerSettings.SettingsItem compareCamera,
        Classes.SiteDesignerSettings.Settings settings,
        List<FenbeVo> accessDevices,
        Classes.SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings)
    {

        // Find the previous item by the Revit element link; a match by the stored link takes precedence
        SettingsItem previousItem = siteDesignerSettings?.Settings?.items?.All?
            .FirstOrDefault(x => x.linkedId == FenbeVos.Functions.SiteDesignerConst.REVIT_ELEMENT + _device.FamilyInstance.UniqueId);

        {
            // This lookup applies the same ElementId check used when the item was built, so both
            // lookups agree on which item counts as previous.
            var storedInfo = CameraItemIndex.cvd(doc, _device.FamilyInstance.Id);

            if (storedInfo?.ElementId != null && storedInfo.ElementId.Value != _device.FamilyInstance.Id.GetValue())
            {
                storedInfo = null;
            }

            if (storedInfo != null && !string.IsNullOrEmpty(storedInfo.SiteDesignerLinkId))
            {
                SettingsItem linkedItem = siteDesignerSettings?.Settings?.items?.All?.FirstOrDefault(x => x.linkedId == storedInfo.SiteDesignerLinkId);
                if (linkedItem != null)
                {
                    previousItem = linkedItem;
                }
            }
        }

        // Each cast gives null when there is no previous item or it is of another type;
        // previousController is used only behind null checks, while previousCamera goes to
        // AddLensOptions as is.
        var previousCamera = previousItem as Classes.SiteDesignerSettings.Camera;
        var previousController = previousItem as Classes.SiteDesignerSettings.Physicalaccesscontroller;

        var unitType = SiteDesignerDataBuilder.dcc(_device.PIAID);
        switch (unitType)
        {
            case UnitType.Camera:

                var camera = new Classes.SiteDesignerSettings.Camera(compareCamera);
                settings.items.cameras.Add(camera);

                // Add lens options if available
                FenbeVos.Functions.AllaZa.Functions.SDSettings.ImageSensorManager.AddLensOptions(_device, camera, previousCamera);

                break;
            case UnitType.Speaker:
                {
                    // Revit stores lengths in feet, so an offset of 10 internal units gives an
                    // installationHeight of 3.048 m.
                    var speaker = new Classes.SiteDesignerSettings.Speaker(compareCamera);

                    // Convert from the Revit internal units to meters to use in the SD file
                    speaker.installationHeight = UnitUtils.ConvertFromInternalUnits(_device.Offset, UnitTypeId.Meters);

                    settings.items.speakers.Add(speaker);
                    break;
                }

            case UnitType.RadarDetector:
                settings.items.radars.Add(new Classes.SiteDesignerSettings.Radar(compareCamera));
                break;

            case UnitType.Alerter:
                settings.items.alerters.Add(new Classes.SiteDesignerSettings.Alerter(compareCamera));
                break;

            case UnitType.CardReader:
                // Card readers get no wrapper here; they wait in accessDevices until
                // ConfigAccessories runs after the loop.
                accessDevices.Add(_device);
                break;

            case UnitType.DoorController:
                {
                    // Doors are taken from the previous controller only when it has at least one;
                    // otherwise the new controller keeps what its constructor gave it.
                    var accessController = new Classes.SiteDesignerSettings.Physicalaccesscontroller(compareCamera);

                    // The doors are defined in the previous settings, use them
                    if (previousController?.doors != null && previousController.doors.Count > 0)
                    {
                        accessController.doors = previousController.doors;
                    }

                    settings.items.physicalAccessControllers.Add(accessController);
                    break;
                }
            case UnitType.NetworkIORelay:
            case UnitType.NetworkReaders:
            case UnitType.NetworkSwitches:
                {
                    // The three network types are filed exactly like door controllers, as
                    // Physicalaccesscontroller entries with previous doors carried over.
                    var networkController = new Classes.SiteDesignerSettings.Physicalaccesscontroller(compareCamera);

                    if (previousController?.doors != null && previousController.doors.Count > 0)
                    {
                        networkController.doors = previousController.doors;
                    }

                    settings.items.physicalAccessControllers.Add(networkController);
                    break;
                }


            case UnitType.PeopleCounter:
                settings.items.peopleCounters.Add(new Classes.SiteDesignerSettings.Peoplecounter(compareCamera));
                break;

            case UnitType.VideoEncodeer:
                settings.items.encoders.Add(new Classes.SiteDesignerSettings.Encoder(compareCamera));
                break;

            case UnitType.VideoDecoder:
                settings.items.decoders.Add(new Classes.SiteDesignerSettings.Decoder(compareCamera));
                break;

            case UnitType.MainUnit:
                var mainUnit = new Classes.SiteDesignerSettings.MainUnit(compareCamera);
                settings.items.mainUnits.Add(mainUnit);
                break;

            case UnitType.SensorUnit:
                {
                    // Using CameraItemInfo.ParentLinkId
                    var info = CameraItemIndex.cvd(doc, _device.FamilyInstance.Id);

                    // This lookup has no ElementId check. A sensor unit is attached only when its
                    // stored ParentLinkId matches a main unit already in settings.items.mainUnits;
                    // without stored info, a parent link or a matching main unit it is added
                    // nowhere. Example: ParentLinkId P finds the main unit with linkedId P, and
                    // the item itself, not a wrapper, joins its sensorUnits list, which is created
                    // on first use.
                    if (info != null && !string.IsNullOrEmpty(info.ParentLinkId))
                    {
                        var parentUnit = settings.items.mainUnits.FirstOrDefault(u => u.linkedId == info.ParentLinkId);
                        if (parentUnit != null)
                        {
                            if (parentUnit.sensorUnits == null)
                                parentUnit.sensorUnits = new List<SettingsItem>();
                            parentUnit.sensorUnits.Add(compareCamera);
                        }
                    }
                    break;
                }

            case UnitType.PagingConsole:
                settings.items.pagingConsoles.Add(new Classes.SiteDesignerSettings.PagingConsole(compareCamera));
                break;

            default:
                // Any other unit type produces no entry in settings.
                break;
        }
    } // private static void AddItemToSettings

    /// <summary>
    /// Calls esg once per collected card reader, in the order the readers were met, against the
    /// already filled settings.
    /// </summary>
    private static void ConfigAccessories(
        List<FenbeVo> accessDevices, Classes.SiteDesignerSettings.Settings settings)
    {
        foreach (var device in accessDevices)
        {
            Classes.SiteDesignerSettings.SiteDesignerSettings.esg(device, settings);
        }
    }

    /// <summary>
    /// Merges the previous items into settings. It collects every non-empty linkedId in the new
    /// settings, including readers on either side of controller doors and sensor units under main
    /// units. Accessories with a ParentLinkId are only counted; items whose linkedId is present are
    /// left alone; absent ones with the REVIT_ELEMENT prefix are dropped; all others, including
    /// those with a null linkedId, are added to settings.
    /// </summary>
    private static void RemoveItemsFromSettingsWithStaleLinksOrments(
        Classes.SiteDesignerSettings.SiteDesignerSettings siteDesignerSettings,
        Classes.SiteDesignerSettings.Settings settings)
    {
        Log.Debug("Starting reconciliation of XML settings into SiteDesigner settings.");

        if (siteDesignerSettings?.Settings?.items?.All == null)
        {
            Log.Debug("Skipping reconciliation: No SiteDesigner settings found in Revit document");
            return;
        }

        Log.Debug($"Settings items count: {siteDesignerSettings.Settings.items.All.Count()}");

        // Get all linkedIds from the devices in the settings
        var availableLinkedIds = new HashSet<string>(settings.items.cameras.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.encoders.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.mainUnits.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.speakers.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.doorStations.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.physicalAccessControllers.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.radars.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.decoders.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.peopleCounters.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.alerters.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.connectivityDevices.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.pagingConsoles.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.bodyWornCameras.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.dockingStations.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.systemControllers.Select(c => c.linkedId));
        availableLinkedIds.UnionWith(settings.items.cameraExtensions.Select(c => c.linkedId));
        // For each controller that has doors, takes the readers of sideA and sideB, treating a
        // missing side or reader list as empty.
        availableLinkedIds.UnionWith(settings.items.physicalAccessControllers.Where(c => c.doors != null).SelectMany(c => c.doors).SelectMany(d => (d.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(d.sideB?.readers ?? Enumerable.Empty<SettingsItem>())).Select(r => r.linkedId));
        availableLinkedIds.UnionWith(settings.items.mainUnits.Where(m => m.sensorUnits != null).SelectMany(m => m.sensorUnits).Select(s => s.linkedId));
        // Removes null and empty ids so items lacking a linkedId never count as present.
        availableLinkedIds.RemoveWhere(string.IsNullOrEmpty);

        Log.Debug($"Available linkedIds in device settings: {availableLinkedIds.Count}");
        Log.Debug($"Available linkedIds: {string.Join(", ", availableLinkedIds.Take(5))}{(availableLinkedIds.Count > 5 ? "..." : "")}");

        int nbDeletedDevices = 0;
        int nbRemovedDevices = 0;
        int nbParentsAdded = 0;
        int nbDevicesAdded = 0;

        foreach (var device in siteDesignerSettings.Settings.items.All)
        {
            // Check device parameters
            if (!string.IsNullOrEmpty(device.ParentLinkId) && device.ItemType == FenbeVos.Functions.SiteDesignerConst.TYPE_ACCESSORY)
            {
                // Accessories are recognised by a ParentLinkId together with TYPE_ACCESSORY and
                // are not copied here; the counter only feeds the summary log.
                Log.Debug($"Processing as accessory: {device.name} - linkedId: {device.linkedId} - Parent Link ID: {device.ParentLinkId}");
                nbParentsAdded++;
            }
            else if (device.linkedId != null)
            {
                // Already present through this sync, so the previous copy is not added a second
                // time; nbRemovedDevices counts these.
                if (availableLinkedIds.Contains(device.linkedId))
                {
                    // Keep all devices in the camera list
                    Log.Debug($"Keeping device: {device.name} - linkedId: {device.linkedId}");
                    nbRemovedDevices++;
                }
                else if (device.linkedId.StartsWith(FenbeVos.Functions.SiteDesignerConst.REVIT_ELEMENT))
                {
                    // A prefixed id comes from a Revit element, so absence means no element
                    // produced that item this time; this includes items whose element was deleted
                    // and whose ElementId was cleared at the start of ImportCameraItems.
                    Log.Debug($"Removing unmatched device: {device.name} - linkedId: {device.linkedId} with type {device.ItemType ?? "<NULL>"} and Revit ElementId: {device.ElementId}");
                    nbDeletedDevices++;
                }
                else
                {
                    // Items whose absent linkedId lacks the REVIT_ELEMENT prefix are carried over;
                    // one linked to a deleted element through such an id arrives with the
                    // ElementId cleared at the start.
                    Log.Debug($"Adding device: {device.name} - linkedId: {device.linkedId} with type {device.ItemType ?? "<NULL>"}");
                    settings.items.Add(device);
                    nbDevicesAdded++;
                }
            }
            else if (device.linkedId == null)
            {
                // If no linkId matches and it's not a camera, add it as a new item
                Log.Debug($"Adding as new non-camera device: {device.name} with type {device.ItemType ?? "<NULL>"}");
                // Items with no linkedId are carried over unchanged, since nothing in the new
                // settings can match them.
                settings.items.Add(device);
                nbDevicesAdded++;
            }
        }

        Log.Info($"Removed devices without ID in REVIT Document");
        // Counts the previous settings, not the merged result in settings.
        Log.Info($"Total devices in settings (proceeded): {siteDesignerSettings.Settings.items.All.Count()}");
        Log.Info($"Devices with ID in REVIT Document where parent added: {nbParentsAdded}");
        Log.Info($"Devices with ID in REVIT Document removed by duplicity of SitedesignerID among custom elements: {nbRemovedDevices}");
        Log.Info($"Devices without ID in REVIT Document removed: {nbDeletedDevices}");
        Log.Info($"Total devices added: {nbDevicesAdded}");

        Log.Debug("Finished reconciliation");
    }


    /// <summary>
    /// Returns each distinct family symbol among the given FamilyInstance elements whose PIA ID
    /// passes SiteDesignerDataBuilder.dda, in first-seen order; other elements are ignored.
    /// Progress runs in two phases: the scan, then one step per unique symbol after Initialize sets
    /// the total.
    /// </summary>
    internal static List<FamilySymbol> GetSupportedFamilySymbols(
        List<Autodesk.Revit.DB.Element> cameras,
        Classes.SDProgressReporter progressReporter = null)
    {
        List<FamilySymbol> uniqueSymbols = new List<FamilySymbol>();
        List<FamilySymbol> results = new List<FamilySymbol>();

        if (progressReporter != null)
        {
            progressReporter.ReportInitialization("Identifying unique family symbols", "Phase 1/3: Scanning for unique family types...");
        }

        foreach (var element in cameras)
        {
            if (!(element is FamilyInstance camera))
            {
                continue;
            }

            // Symbols are compared by id value, so instances sharing a type add it only once; the
            // search is linear over the symbols found so far.
            if (uniqueSymbols.FirstOrDefault(a => a.Id.GetValue() == camera.Symbol.Id.GetValue()) != null)
            {
                continue;
            }

            uniqueSymbols.Add(camera.Symbol);
        }

        int total = uniqueSymbols.Count();
        int processed = 0;

        if (progressReporter != null)
        {
            progressReporter.Initialize(total, 0);
        }

        foreach (var symbol in uniqueSymbols)
        {
            processed++;

            if (progressReporter != null)
            {
                progressReporter.ReportCameraProgress(processed, symbol.FamilyName, total);
            }

            // Check if this symbol has a supported PIA ID
            int piaId = FenbeVo.GetPIAIDFromFamilySymbol(symbol);

            // Example: three instances of one type and two of another give two checks, and only
            // the symbols whose PIA ID dda accepts are returned.
            if (SiteDesignerDataBuilder.dda(piaId))
            {
                results.Add(symbol);
            }
        }

        return results;
    }

    /// <summary>
    /// Checks REVIT Family elements for cameras placed without main units and sensor units placed without access control devices
    /// </summary>
    public static List<string> GetImportWarnings(List<Autodesk.Revit.DB.Element> cameraList)
    {
        // Elements without a PIA ID or catalog item are ignored. Both warnings are judged on the
        // whole list: one main unit anywhere suppresses the camera warning for every camera, and
        // one access control device suppresses the sensor unit warning.
        var messageList = new List<string>();

        // Separate into cameras and sensors
        List<Autodesk.Revit.DB.Element> cameraElements = new List<Autodesk.Revit.DB.Element>();
        List<Autodesk.Revit.DB.Element> mainUnitElements = new List<Autodesk.Revit.DB.Element>();
        List<Autodesk.Revit.DB.Element> sensorUnitElements = new List<Autodesk.Revit.DB.Element>();
        List<Autodesk.Revit.DB.Element> accessElements = new List<Autodesk.Revit.DB.Element>();

        // Process all elements at once
        foreach (var elem in cameraList)
        {
            FenbeVo device = new FenbeVo(elem);
            if (device.PIAID == 0) continue;

            var piaItem = SDCache.SDCache.fqu(device.PIAID);
            if (piaItem == null) continue;

            // Cameras are recognised by the catalog category CATEGORY_CAMERA, not by dcc, so an
            // element lands in at most one of the four lists.
            if (piaItem.Category == SiteDesignerConst.CATEGORY_CAMERA)
            {
                cameraElements.Add(elem);
            }
            else
            {

                var unitType = SiteDesignerDataBuilder.dcc(device.PIAID);

                if (unitType == UnitType.SensorUnit)
                {
                    sensorUnitElements.Add(elem);
                }
                else if (unitType == UnitType.MainUnit)
                {
                    mainUnitElements.Add(elem);
                }
                else if (unitType == UnitType.DoorController || unitType == UnitType.NetworkIORelay || unitType == UnitType.NetworkReaders)
                {
                    accessElements.Add(elem);
                }
            }
        }

        // Report counts once
        if (CollectionHelpers.HasItems(cameraElements) && !CollectionHelpers.HasItems(mainUnitElements))
        {
            // Example: cameras of models D, B, A, C, B give the sorted distinct list A, B, C, D,
            // shown as "A, B, C..."; the count in the message is still the element count, 5.
            var distinctModels = cameraElements
                .Select(e => new FenbeVo(e).ModelName)
                .Distinct()
                .OrderBy(m => m)
                .ToList();

            var mainUnitModels = GetMainUnitsModelsToDisplay();
            // At most three of the up-to-five suggestions are shown; with none, the text reads
            // "none available".
            var suggestedModels = CollectionHelpers.HasItems(mainUnitModels)
                ? string.Join(", ", mainUnitModels.Take(3))
                : "none available";

            var warningMessage = $"Found {cameraElements.Count} new camera(s)" + ": " +
                                string.Join(", ", distinctModels.Take(3)) +
                                (distinctModels.Count > 3 ? "..." : "") +
                                ". Available main units: " + suggestedModels + ".";
            messageList.Add(warningMessage);
        }

        if (CollectionHelpers.HasItems(sensorUnitElements) && !CollectionHelpers.HasItems(accessElements))
        {
            // Built like the camera warning, with access control devices as the suggestion.
            var distinctModels = sensorUnitElements
                .Select(e => new FenbeVo(e).ModelName)
                .Distinct()
                .OrderBy(m => m)
                .ToList();

            var accessModels = GetAccessModelsToDisplay();
            var suggestedModels = CollectionHelpers.HasItems(accessModels)
                ? string.Join(", ", accessModels.Take(3))
                : "none available";

            // Unlike the camera message, this one puts the suggestions in parentheses and has no
            // closing period.
            messageList.Add($"Found {sensorUnitElements.Count} sensor unit(s)" + ": " +
                        $"{string.Join(", ", distinctModels.Take(3))}" +
                        $"{(distinctModels.Count > 3 ? "..." : "")}" +
                        " (available access control devices: " + suggestedModels + ")");
        }

        return messageList;
    }




    // Helper methods to format device lists
    private static List<string> GetMainUnitsModelsToDisplay()
    {
        try
        {
            // Reads the catalog items from the cache; a null result or any exception gives an
            // empty list, which GetImportWarnings shows as "none available".
            var cachedItems = SDCache.SDCache.fqq();
            if (cachedItems == null) return new List<string>();

            // Sorted by the raw name before the prefix is added, then cut to MaxModelsToDisplay
            // entries.
            var mainUnits = cachedItems
                .Where(p =>
                    HelperFunctions.GetUnityTypeFromCategory(p.Category) == UnitType.MainUnit)
                .OrderBy(p => p.Name)
                .Select(p => p.Name.StartsWith(ProductNamePrefix) ? p.Name : ProductNamePrefix + p.Name)
                .Take(MaxModelsToDisplay)
                .ToList();

            return mainUnits;
        }
        catch (Exception ex)
        {
            Log.Warn($"Error occurred while listing main units: {ex.Message}");
            // Return empty list in case of error
            return new List<string>();
        }
    }

    private static List<string> GetAccessModelsToDisplay()
    {
        try
        {
            var cachedItems = SDCache.SDCache.fqq();
            if (cachedItems == null) return new List<string>();

            // Keeps catalog items whose category maps to a door controller, network I/O relay or
            // network reader, the three types GetImportWarnings counts as access elements; naming,
            // order and limit follow GetMainUnitsModelsToDisplay.
            var accessDevices = cachedItems
                .Where(p =>
                    HelperFunctions.GetUnityTypeFromCategory(p.Category) == UnitType.DoorController ||
                    HelperFunctions.GetUnityTypeFromCategory(p.Category) == UnitType.NetworkIORelay ||
                    HelperFunctions.GetUnityTypeFromCategory(p.Category) == UnitType.NetworkReaders)
                .OrderBy(p => p.Name)
                .Select(p => p.Name.StartsWith(ProductNamePrefix) ? p.Name : ProductNamePrefix + p.Name)
                .Take(MaxModelsToDisplay)
                .ToList();

            return accessDevices;
        }
        catch (Exception ex)
        {
            // A failure here only lowers the detail of the warning text and never stops the
            // warnings from being built.
            Log.Warn($"Error occurred while listing access control devices: {ex.Message}");
            // Return empty list in case of error
            return new List<string>();
        }
    }



}

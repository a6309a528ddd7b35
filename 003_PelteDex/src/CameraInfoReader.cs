/*
 * Stores Site Designer settings in a Revit document through Extensible Storage, in two places.
 * Each linked element carries a small json record (link id, parent link id, item type, element id)
 * in the root schema's single string field. One DataStorage element holds the whole settings json
 * plus modification metadata. SaveSettings writes the per-element records in one transaction, then
 * MirrorSettingsOntoDevices reconciles each controller's door readers with those records, and only
 * then is the adjusted settings json written. Several helpers open their own transactions, so
 * callers must keep to that order and avoid calling them while another transaction is open.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;

internal static class CameraInfoReader
{
    #region Fields

    /// <summary>
    /// Shared by every method here; it is the only static state, and everything else is read from
    /// or written to the document.
    /// </summary>
    private static readonly ILogger logger = new ProductSelectorLogger(typeof(CameraInfoReader));

    #endregion

    #region Methods_Methods

    /// <summary>
    /// Saves the provided site designer settings to the Revit document using Extensible Storage:
    /// stores the link data on each linked element, mirrors the devices onto the controllers' doors
    /// and stores the settings json.
    /// </summary>
    /// <param name="uiDocument">The Revit UIDocument instance.</param>
    /// <param name="siteDesignerSettings">The site designer settings to save.</param>
    public static void SaveSettings(UIDocument uiDocument, SiteDesignerSettings siteDesignerSettings)
    {
        // Runs outside the try block, so a failure here propagates without being logged by this
        // method.
        PelteDex.PluginSettings.Settings.Load();
        try
        {
            // This transaction covers only the per-element writes. It must be committed before the
            // mirror and json steps, because those open their own transactions and Revit refuses
            // to start a Transaction while another is open.
            using (Transaction transaction = new Transaction(uiDocument.Document, "Save Settings"))
            {
                transaction.Start();

                // Called inside the open transaction because EnsureSchema creates a missing schema
                // in a SubTransaction, which needs an enclosing transaction. If it returns null,
                // each WriteCameraItemInfo call fails inside its own catch and writes nothing.
                Schema schema = EnsureSchema(uiDocument.Document);

                // With no items the loop is skipped, but the empty transaction still commits and
                // the json is still written below.
                if (siteDesignerSettings?.Settings?.items?.All is not null)
                {
                    foreach (SettingsItem si in siteDesignerSettings.Settings.items.All)
                    {
                        // Items without an element id have no Revit element to carry a record, so
                        // they are skipped.
                        if (si.ElementId is not null)
                        {
                            ElementId id = new ElementId(si.ElementId.Value);
                            WriteCameraItemInfo(uiDocument.Document, schema, id, si.linkedId, si.ParentLinkId, si.ItemType);
                        }
                    }
                }

                transaction.Commit();
            }

            // Mutates siteDesignerSettings in place (element ids, names, piaId, new doors and
            // reader items), so the json written on the next line already contains the reconciled
            // data.
            MirrorSettingsOntoDevices(uiDocument, siteDesignerSettings);
            // A null settings object skips ToJsonString and passes null through as the json.
            WriteSettingsJson(uiDocument.Document, siteDesignerSettings?.ToJsonString(JsonFormat.PrettyTabbed));
        }
        catch (Exception ex)
        {
            // A transaction left uncommitted when an exception escapes is rolled back when the
            // using block disposes it; the exception is then rethrown to the caller.
            logger.Error("Exception during save", ex);
            throw;
        }
    }

    /// <summary>
    /// Loads the site designer settings stored in the Revit document.
    /// </summary>
    /// <param name="uiDocument">The Revit UIDocument instance.</param>
    /// <returns>The settings, or null when nothing is stored.</returns>
    public static SiteDesignerSettings? LoadSettings(UIDocument uiDocument)
    {
        SiteDesignerSettings? siteDesignerSettings = null;
        try
        {
            // This can create the DataStorage element in its own transaction on the first read, so
            // loading may modify the document and must not run inside an open transaction.
            string? json = ReadSettingsJson(uiDocument.Document);

            // An empty or whitespace value means nothing is stored, for example after
            // ClearStoredSettings wrote an empty string.
            if (string.IsNullOrWhiteSpace(json) || json.Trim() == string.Empty)
            {
                return null;
            }

            siteDesignerSettings = SiteDesignerSettings.FromJson(json);
        }
        catch (Exception ex)
        {
            // Parse or read failures are only logged, so the caller receives null and cannot tell
            // a failure from an empty store.
            logger.Error("Exception during load", ex);
        }

        return siteDesignerSettings;
    }

    /// <summary>
    /// Mirrors the in-memory Site Designer settings onto the devices in Revit. For each physical
    /// access controller, matches the identification readers stored against the controller with the
    /// readers on its doors, clears element links that no longer fit, and assigns unmatched devices
    /// to the controller's first door.
    /// </summary>
    private static void MirrorSettingsOntoDevices(UIDocument uiDocument, SiteDesignerSettings? siteDesignerSettings)
    {
        // Without items or controllers nothing is mirrored, and the settings passed to
        // WriteSettingsJson are left unchanged.
        if (siteDesignerSettings?.Settings?.items is null) return;

        var controllers = siteDesignerSettings.Settings.items.physicalAccessControllers;
        if (controllers is null || controllers.Count == 0) return;

        logger.Info("Mirroring settings to device parameters");
        logger.Debug($"[MIRROR] Processing {controllers.Count} physical access controller(s)");

        // Fetch all devices once
        var allAxisElements = uiDocument.Document.GetElements(new List<BuiltInCategory>
        {
            BuiltInCategory.OST_SecurityDevices,
            BuiltInCategory.OST_ElectricalEquipment,
        }, true)
        .Where(x => AxisCamera.IsZenneRia(x as FamilyInstance))
        .ToList();

        // The list holds elements from the two categories that pass AxisCamera.IsZenneRia; it is
        // fetched once and reused for every controller.
        logger.Debug($"[MIRROR] Found {allAxisElements.Count} total IoT device elements in document");

        // Build dict of all device ElementIds -> CameraItemInfo
        var allDevicesMap = ReadCameraItemInfos(uiDocument, allAxisElements.Select(e => e.Id).ToList(), null);
        // The map holds only elements that carry a root-schema record. With a null transaction
        // argument, ReadCameraItemInfos opens its own transaction, which is why SaveSettings
        // commits its transaction before calling this method.
        logger.Debug($"[MIRROR] Loaded {allDevicesMap.Count} devices from ESS");

        foreach (Physicalaccesscontroller controller in controllers)
        {
            // Ensures doors is non-null so the counts, indexing and Add calls below work.
            controller.doors ??= new List<Door>();

            // Picks the devices whose stored record names this controller as parent and whose type
            // is "IdentificationReader". Each element is found again by a linear scan of
            // allAxisElements, and entries with no element are dropped.
            var controllerDevices = allDevicesMap
                .Where(kvp => kvp.Value.ParentLinkId == controller.linkedId
                              && kvp.Value.ItemType == "IdentificationReader")
                .Select(kvp => new { Id = kvp.Key, Info = kvp.Value, Element = allAxisElements.FirstOrDefault(e => e.Id == kvp.Key) })
                .Where(device => device.Element is not null)
                .ToList();

            logger.Debug($"[MIRROR] {controllerDevices.Count} mirrored devices for controller '{controller.name}'");

            // Counts reader items on both sides of every door. A positive count reconciles
            // existing readers with devices; zero builds new readers from the devices.
            int readerCount = controller.doors
                .SelectMany(d => d.sideA?.readers ?? Enumerable.Empty<SettingsItem>())
                .Concat(controller.doors.SelectMany(d => d.sideB?.readers ?? Enumerable.Empty<SettingsItem>()))
                .Count();

            if (readerCount > 0)
            {
                logger.Info($"Found {readerCount} existing reader settings item(s) for controller '{controller.name}'");

                // First pass: each reader item is matched to the first device whose record
                // SiteDesignerLinkId equals the reader's linkedId. A matched reader takes the
                // device's element id and name.
                foreach (var door in controller.doors)
                {
                    // Side A
                    if (door.sideA?.readers is not null)
                    {
                        foreach (var readerItem in door.sideA.readers)
                        {
                            var matchedDevice = controllerDevices.FirstOrDefault(d =>
                                d.Info.SiteDesignerLinkId == readerItem.linkedId);

                            if (matchedDevice is not null)
                            {
                                readerItem.ElementId = matchedDevice.Element.Id.GetValue();

                                FamilyInstance? familyInstance = matchedDevice.Element as FamilyInstance;
                                if (familyInstance is not null)
                                {
                                    AxisCamera cam = new AxisCamera(familyInstance);
                                    // piaId is overwritten only when the device reports a positive
                                    // PIAID; otherwise the reader keeps its previous value.
                                    if (cam is not null && cam.PIAID > 0)
                                    {
                                        readerItem.piaId = cam.PIAID;
                                    }

                                    // The camera name wins when it is non-empty; otherwise the
                                    // element's own Name is used, as it is for elements that are
                                    // not family instances.
                                    string camName = SiteDesignerSettings.GetCameraName(cam);
                                    readerItem.name = !string.IsNullOrEmpty(camName) ? camName : matchedDevice.Element.Name;
                                }
                                else
                                {
                                    readerItem.name = matchedDevice.Element.Name;
                                }

                                logger.Debug($"[MIRROR] Side A reader '{readerItem.name}' -> matched device elementId={readerItem.ElementId}");
                            }
                            else
                            {
                                // An unmatched reader keeps whatever ElementId it already had; the
                                // validation pass below decides whether that link survives.
                                logger.Debug($"[MIRROR] Side A reader '{readerItem.name}' has no matching device");
                            }
                        }
                    }

                    // Side B
                    if (door.sideB?.readers is not null)
                    {
                        // Side B uses the same matching and naming rules as side A.
                        foreach (var readerItem in door.sideB.readers)
                        {
                            var matchedDevice = controllerDevices.FirstOrDefault(d =>
                                d.Info.SiteDesignerLinkId == readerItem.linkedId);

                            if (matchedDevice is not null)
                            {
                                readerItem.ElementId = matchedDevice.Element.Id.GetValue();

                                FamilyInstance? familyInstance = matchedDevice.Element as FamilyInstance;
                                if (familyInstance is not null)
                                {
                                    AxisCamera cam = new AxisCamera(familyInstance);
                                    if (cam is not null && cam.PIAID > 0)
                                    {
                                        readerItem.piaId = cam.PIAID;
                                    }

                                    string camName = SiteDesignerSettings.GetCameraName(cam);
                                    readerItem.name = !string.IsNullOrEmpty(camName) ? camName : matchedDevice.Element.Name;
                                }
                                else
                                {
                                    readerItem.name = matchedDevice.Element.Name;
                                }

                                logger.Debug($"[MIRROR] Side B reader '{readerItem.name}' -> matched device elementId={readerItem.ElementId}");
                            }
                            else
                            {
                                logger.Debug($"[MIRROR] Side B reader '{readerItem.name}' has no matching device");
                            }
                        }
                    }
                }

                // Clear element links that point to deleted elements or to devices of another controller
                foreach (var door in controller.doors)
                {
                    // Second pass: a reader's element link is cleared when the element no longer
                    // exists, or when the element's stored record names a different, non-empty
                    // parent. Example: a reader under controller "c1" pointing at a device whose
                    // record says parent "c2" loses its ElementId. Links to elements with no
                    // record, or with an empty parent, are kept.
                    if (door.sideA?.readers is not null)
                    {
                        foreach (var reader in door.sideA.readers)
                        {
                            if (reader.ElementId is not null)
                            {
                                ElementId id = new ElementId(reader.ElementId.Value);
                                Element? element = uiDocument.Document.GetElement(id);
                                if (element is null)
                                {
                                    logger.Info($"[MIRROR] Side A reader '{reader.name}' (linkId={reader.linkedId}) refers to an element that no longer exists — clearing its element id");
                                    reader.ElementId = null;
                                }
                                else
                                {
                                    // Each call reads one element and opens and closes its own
                                    // transaction, so this costs one transaction per linked
                                    // reader.
                                    var storedInfos = ReadCameraItemInfos(uiDocument, new List<ElementId> { id }, null);
                                    if (storedInfos.TryGetValue(id, out CameraItemInfo storedInfo))
                                    {
                                        if (!string.IsNullOrEmpty(storedInfo.ParentLinkId) && storedInfo.ParentLinkId != controller.linkedId)
                                        {
                                            logger.Warning($"[MIRROR] Side A reader '{reader.name}' (linkId={reader.linkedId}) is on controller {controller.linkedId}, but its device belongs to {storedInfo.ParentLinkId} — clearing its element id");
                                            reader.ElementId = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (door.sideB?.readers is not null)
                    {
                        foreach (var reader in door.sideB.readers)
                        {
                            if (reader.ElementId is not null)
                            {
                                ElementId id = new ElementId(reader.ElementId.Value);
                                Element? element = uiDocument.Document.GetElement(id);
                                if (element is null)
                                {
                                    logger.Info($"[MIRROR] Side B reader '{reader.name}' (linkId={reader.linkedId}) refers to an element that no longer exists — clearing its element id");
                                    reader.ElementId = null;
                                }
                                else
                                {
                                    var storedInfos = ReadCameraItemInfos(uiDocument, new List<ElementId> { id }, null);
                                    if (storedInfos.TryGetValue(id, out CameraItemInfo storedInfo))
                                    {
                                        if (!string.IsNullOrEmpty(storedInfo.ParentLinkId) && storedInfo.ParentLinkId != controller.linkedId)
                                        {
                                            logger.Warning($"[MIRROR] Side B reader '{reader.name}' (linkId={reader.linkedId}) is on controller {controller.linkedId}, but its device belongs to {storedInfo.ParentLinkId} — clearing its element id");
                                            reader.ElementId = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Count mirrored devices not yet in any reader item
                var allReaderLinkIds = controller.doors
                    .SelectMany(d => d.sideA?.readers ?? Enumerable.Empty<SettingsItem>())
                    .Concat(controller.doors.SelectMany(d => d.sideB?.readers ?? Enumerable.Empty<SettingsItem>()))
                    .Select(r => r.linkedId)
                    .ToHashSet();

                // Finds this controller's devices whose link id appears in no reader item on any
                // door, whether or not that reader matched in the first pass.
                var missing = controllerDevices
                    .Where(device => !allReaderLinkIds.Contains(device.Info.SiteDesignerLinkId))
                    .ToList();

                if (missing.Count > 0)
                {
                    logger.Warning($"[MIRROR] {missing.Count} mirrored device(s) didn't match any reader items — they will appear as unassigned devices");
                    if (controller.doors.Count == 0)
                    {
                        controller.doors.Add(new Door(new SettingsItem())
                        {
                            id = Guid.NewGuid().ToString(),
                            linkedId = $"d-{controller.id}",
                            name = "Door A",
                            sideA = new DoorSide { readers = new List<SettingsItem>() },
                            sideB = new DoorSide { readers = new List<SettingsItem>() },
                        });
                    }

                    // All unassigned devices go onto the first door; missing sides are created
                    // before readers are added.
                    var unassignedDoor = controller.doors[0];
                    unassignedDoor.sideA ??= new DoorSide { readers = new List<SettingsItem>() };
                    unassignedDoor.sideB ??= new DoorSide { readers = new List<SettingsItem>() };

                    // Devices alternate between sides by their position in the list: with three
                    // devices, indices 0 and 2 go to side A and index 1 to side B. A device whose
                    // item cannot be built is skipped, but it still uses up its index.
                    for (int i = 0; i < missing.Count; i++)
                    {
                        var si = CreateSettingsItemFromDeviceInfo(missing[i].Element, missing[i].Info);
                        if (si is not null)
                        {
                            if (i % 2 == 0)
                            {
                                unassignedDoor.sideA.readers.Add(si);
                            }
                            else
                            {
                                unassignedDoor.sideB.readers.Add(si);
                            }
                        }
                    }
                }
            }
            else
            {
                // No reader items exist yet, so every device of this controller becomes a new
                // reader item on the first door.
                if (controllerDevices.Count > 0)
                {
                    logger.Info($"No existing reader items for controller '{controller.name}' — creating {controllerDevices.Count} new reader settings items");

                    // A controller without doors gets a default "Door A" with a fresh Guid id,
                    // linkedId "d-" followed by the controller id, and two empty sides.
                    if (controller.doors.Count == 0)
                    {
                        controller.doors.Add(new Door(new SettingsItem())
                        {
                            id = Guid.NewGuid().ToString(),
                            linkedId = $"d-{controller.id}",
                            name = "Door A",
                            sideA = new DoorSide { readers = new List<SettingsItem>() },
                            sideB = new DoorSide { readers = new List<SettingsItem>() },
                        });
                    }

                    var primaryDoor = controller.doors[0];
                    primaryDoor.sideA ??= new DoorSide { readers = new List<SettingsItem>() };
                    primaryDoor.sideB ??= new DoorSide { readers = new List<SettingsItem>() };

                    // More than two devices still end up on the single primary door, split only
                    // between its two sides.
                    if (controllerDevices.Count > 2)
                    {
                        logger.Warning($"{controllerDevices.Count} devices mirrored but no existing reader items — "
                            + $"all of them will be split across Door '{primaryDoor.name}'.");
                    }

                    // Uses the same alternation as above: even positions go to side A and odd
                    // positions to side B.
                    for (int i = 0; i < controllerDevices.Count; i++)
                    {
                        var si = CreateSettingsItemFromDeviceInfo(controllerDevices[i].Element, controllerDevices[i].Info);
                        if (si is not null)
                        {
                            if (i % 2 == 0)
                            {
                                primaryDoor.sideA.readers.Add(si);
                            }
                            else
                            {
                                primaryDoor.sideB.readers.Add(si);
                            }
                        }
                    }
                }
                else
                {
                    logger.Debug($"[MIRROR] No mirrored devices and no existing readers for controller '{controller.name}'");
                }
            }

            // Log the final door assignments for this controller
            int total = controller.doors.Sum(d => (d.sideA?.readers?.Count ?? 0) + (d.sideB?.readers?.Count ?? 0));
            // The total counts every reader item on every door, including readers that matched no
            // device.
            logger.Info($"Final door assignments for '{controller.name}' ({total} devices):");
        }

        logger.Info("Finished mirroring settings to device parameters");
    }

    /// <summary>
    /// Builds a new reader item from a device element and its stored record, copying the record's
    /// link id, parent link id and item type. Returns null for null input or on any exception, and
    /// callers then skip the device.
    /// </summary>
    private static SettingsItem? CreateSettingsItemFromDeviceInfo(Element element, CameraItemInfo info)
    {
        if (element is null || info is null)
        {
            return null;
        }

        try
        {
            SettingsItem reader = new SettingsItem();
            reader.linkedId = info.SiteDesignerLinkId;
            reader.ParentLinkId = info.ParentLinkId;
            reader.ItemType = info.ItemType;

            // Uses the Element overload of GetCameraName, which differs from the AxisCamera
            // overload used in the mirroring pass; the element Name is the fallback.
            string camName = SiteDesignerSettings.GetCameraName(element);
            reader.name = !string.IsNullOrEmpty(camName) ? camName : element.Name;

            Parameter? camParams = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            // Notes come from the instance comments parameter and are empty when the parameter is
            // missing or has no value.
            reader.notes = camParams?.AsString() ?? string.Empty;

            if (element is FamilyInstance familyInstance)
            {
                AxisCamera camera = new AxisCamera(familyInstance);
                // piaId and both model name fields are set only for a positive PIAID, and both
                // model names take the family name.
                if (camera is not null && camera.PIAID > 0)
                {
                    reader.piaId = camera.PIAID;
                    reader.modelName = familyInstance.Symbol.Family.Name;
                    reader.modelShortName = familyInstance.Symbol.Family.Name;
                }
            }

            reader.ElementId = element.Id.Value;
            return reader;
        }
        catch (System.Exception)
        {
            return null;
        }
    }


    /// <summary>
    /// Erases the root schema together with every per-element record that uses it, then blanks the
    /// settings json. After this, LoadSettings returns null.
    /// </summary>
    public static void ClearStoredSettings(UIDocument uiDocument)
    {
        using (Transaction transaction = new Transaction(uiDocument.Document, "Remove Settings"))
        {

            try
            {
                transaction.Start();
                // This may create the schema only to erase it. Any failure here or in the erase
                // rolls back silently.
                Schema root = EnsureSchema(uiDocument.Document);

                uiDocument.Document.EraseSchemaAndAllEntities(root);

                transaction.Commit();
            }
            catch (System.Exception)
            {
                transaction.RollBack();
            }
        }

        // Runs after the using block has closed the transaction, because WriteSettingsJson opens
        // its own. It runs even when the erase failed.
        WriteSettingsJson(uiDocument.Document, string.Empty);
    }

    /// <summary>
    /// Gets or creates the root extensible storage schema used by the plugin.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    /// <returns>The schema.</returns>
    public static Schema? EnsureSchema(Document document)
    {
        // Discards the creation flag for callers that only need the schema.
        return EnsureSchema(document, out bool createdInCheck);
    }

    /// <summary>
    /// Gets or creates the root extensible storage schema used by the plugin.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    /// <param name="createdNewSchema">If a schema had to be added (true) or not (false)</param>
    /// <returns>The schema.</returns>
    public static Schema? EnsureSchema(Document document, out bool createdNewSchema)
    {
        createdNewSchema = false;

        Schema? result;
        Guid guid = new Guid(ProductBrowser.Constants_ESS.SCHEMA_GUID);

        // Schema.Lookup searches schemas already registered in the running session, not only this
        // document. A schema found there is returned with createdNewSchema left false.
        Schema? existing = Schema.Lookup(guid);

        if (existing == null)
        {
            try
            {
                // A SubTransaction can start only inside an open Transaction. Without one, Start
                // throws and the catch below returns null.
                using (SubTransaction tr = new SubTransaction(document))
                {
                    tr.Start();

                    SchemaBuilder builder = new SchemaBuilder(new Guid(ProductBrowser.Constants_ESS.SCHEMA_GUID));
                    builder.SetReadAccessLevel(AccessLevel.Public);
                    builder.SetWriteAccessLevel(AccessLevel.Public);

                    builder.SetVendorId(ProductBrowser.AxisRootVendorId);
                    builder.SetSchemaName(ProductBrowser.Constants_ESS.SCHEMA_ID);

                    // The single string field is named after SCHEMA_ID; every read and write of
                    // per-element records uses the same constant to get this field.
                    FieldBuilder fieldBuilder = builder.AddSimpleField(ProductBrowser.Constants_ESS.SCHEMA_ID, typeof(string));
                    fieldBuilder.SetDocumentation("AxisCameraData");

                    Schema schema = builder.Finish();

                    tr.Commit();

                    createdNewSchema = true;
                    result = schema;
                }
            }
            catch
            {
                // Any failure yields null with createdNewSchema still false, so callers see
                // neither a schema nor a creation.
                result = null;
            }
        }
        else
        {
            result = existing;
        }

        return result;
    }

    /// <summary>
    /// Gets or creates the schema used to store the settings json on the data storage element.
    /// </summary>
    /// <returns>The schema.</returns>
    public static Schema GetSettingsSchema()
    {
        // Needs no transaction. The schema is looked up first, so it is built only once per
        // session.
        Guid schemaGuid = new Guid(Constants.Constants.RootDataSchemaGUIDBasic);

        Schema? existing = Schema.Lookup(schemaGuid);
        if (existing != null)
        {
            return existing;
        }

        // Build schema
        var builder = new SchemaBuilder(schemaGuid);
        builder.SetSchemaName(Constants.Constants.SchemaName);
        builder.SetVendorId(ProductBrowser.AxisRootVendorId);

        // Set access
        builder.SetReadAccessLevel(AccessLevel.Public);
        builder.SetWriteAccessLevel(AccessLevel.Public);

        // Fields
        builder.AddSimpleField("VersionNumber", typeof(int));
        // These field names must stay identical to the strings used in GetOrCreateDataStorage,
        // ReadSettingsJson and WriteSettingsJson, where GetField looks them up by name.
        builder.AddSimpleField("AxisCameraData", typeof(string));
        builder.AddSimpleField("LastModified", typeof(string));
        builder.AddSimpleField("LastSyncedBy", typeof(string));
        builder.AddSimpleField("GuidString", typeof(Guid));


        return builder.Finish();
    }

    /// <summary>
    /// Gets the root data storage element used by the plugin (where the custom schemas are attached.)
    /// If the element doesn't exist, it will be created.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    /// <param name="schemaData">The schema to save the base element with.</param>
    public static DataStorage GetOrCreateDataStorage(Document document, Schema schemaData)
    {
        // Try to find existing
        var existing = new FilteredElementCollector(document)
            .OfClass(typeof(DataStorage))
            .Cast<DataStorage>()
            .FirstOrDefault(ds => ds.GetEntity(schemaData).IsValid());

        // The first DataStorage holding a valid entity of this schema is reused; if several exist,
        // whichever the collector yields first wins.
        if (existing != null)
        {
            return existing;
        }

        // Create new
        using var tx = new Transaction(document, "Build DataStorageElement");
        // Opens its own transaction, so calling this while another transaction is open makes Start
        // throw. ReadSettingsJson and WriteSettingsJson inherit this rule.
        tx.Start();

        existing = DataStorage.Create(document);

        Entity entity = new Entity(schemaData);
        // Initial values: version 1, an empty json, a UTC round-trip ("o") timestamp, the current
        // Revit user name and a fresh random Guid.
        entity.Set(schemaData.GetField("VersionNumber"), 1);
        entity.Set(schemaData.GetField("AxisCameraData"), string.Empty);
        entity.Set(schemaData.GetField("LastModified"), System.DateTime.UtcNow.ToString("o"));
        entity.Set(schemaData.GetField("LastSyncedBy"), document.Application.Username);
        entity.Set(schemaData.GetField("GuidString"), Guid.NewGuid());

        existing.SetEntity(entity);
        tx.Commit();

        return existing;
    }

    /// <summary>
    /// Gets the raw json data set within the root extensible storage points.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    public static string? ReadSettingsJson(Document document)
    {
        Schema schema = GetSettingsSchema();
        // On a document with no store this creates one, so the first read returns the empty string
        // written at creation.
        DataStorage dataStorage = GetOrCreateDataStorage(document, schema);

        Entity entity = dataStorage.GetEntity(schema);
        return entity.Get<string>(schema.GetField("AxisCameraData"));
    }

    /// <summary>
    /// Saves the raw json data to the root extensible storage points.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    /// <param name="jsonString">The raw json string data from the Site Designer View.</param>
    public static void WriteSettingsJson(Document document, string jsonString)
    {
        Schema schema = GetSettingsSchema();

        // Any creation transaction finishes inside this call, before the transaction below starts,
        // so the two never overlap.
        DataStorage dataStorage = GetOrCreateDataStorage(document, schema);
        {
            using (Transaction transaction = new Transaction(document, "Save Settings Json"))
            {
                transaction.Start();

                // Updates the json, timestamp and user fields; VersionNumber and GuidString keep
                // the values set at creation.
                Entity entity = dataStorage.GetEntity(schema);

                entity.Set(schema.GetField("AxisCameraData"), jsonString);
                entity.Set(schema.GetField("LastModified"), System.DateTime.UtcNow.ToString("o"));
                entity.Set(schema.GetField("LastSyncedBy"), document.Application.Username);

                // GetEntity returns a copy, so the changes persist only after the entity is
                // written back with SetEntity.
                dataStorage.SetEntity(entity);
                transaction.Commit();
            }
        }
    }

    /// <summary>
    /// Retrieves camera item information for multiple Revit elements from an extensible storage schema.
    /// </summary>
    /// <param name="uiDocument">The UI document context.</param>
    /// <param name="ids">List of element identifiers.</param>
    /// <param name="existingTransaction">Optional existing transaction; when null, a transaction is opened to ensure the schema.</param>
    /// <returns>Dictionary of element IDs to camera item info.</returns>
    public static Dictionary<ElementId, CameraItemInfo> ReadCameraItemInfos(UIDocument uiDocument, List<ElementId> ids, Transaction? existingTransaction)
    {
        // Whatever is collected before a failure is returned, so callers may receive a partial
        // map, and an empty map means no readable records.
        Dictionary<ElementId, CameraItemInfo> cameraItemsMap = new Dictionary<ElementId, CameraItemInfo>();

        try
        {
            Schema? eesSchema = null;

            // With no caller transaction, one is opened only so EnsureSchema can run its
            // SubTransaction. It is committed only when a schema was actually created; otherwise
            // it is rolled back and the document is left unchanged.
            if (existingTransaction == null)
            {
                using (Transaction transaction = new Transaction(uiDocument.Document, "Read Camera Data"))
                {
                    transaction.Start();
                    eesSchema = EnsureSchema(uiDocument.Document, out bool createdNewSchema);
                    if (createdNewSchema)
                    {
                        transaction.Commit();
                    }
                    else
                    {
                        transaction.RollBack();
                    }
                }
            }
            else
            {
                // Here the caller's transaction must already be open for schema creation to work.
                eesSchema = EnsureSchema(uiDocument.Document, out bool createdInCheck);
            }

            // Distinct prevents the duplicate-key exception that Dictionary.Add would raise for
            // repeated ids.
            foreach (ElementId id in ids.Distinct())
            {
                if (cameraItemsMap == null)
                {
                    cameraItemsMap = new Dictionary<ElementId, CameraItemInfo>();
                }

                Element? element = uiDocument.Document.GetElement(id);
                if (element is null) continue;

                Entity? entity = null;
                // Errors from GetEntity, such as a null schema, are swallowed. An entity without a
                // schema means the element has no record, so it is skipped.
                try { entity = element.GetEntity(eesSchema); } catch { }
                if (entity?.Schema == null) continue;

                var jsonString = entity.Get<string>(eesSchema.GetField(ProductBrowser.Constants_ESS.SCHEMA_ID));
                CameraItemInfo cameraItemInfo = CameraItemInfo.FromJson(jsonString);

                cameraItemsMap.Add(id, cameraItemInfo);
            }
        }
        catch (System.Exception)
        {
            // An exception from one element, for example a json parse failure on the third of five
            // ids, ends the loop and returns only the entries already added.
            return cameraItemsMap;
        }

        return cameraItemsMap;
    }

    /// <summary>
    /// Retrieves camera item information for a single Revit element from an extensible storage schema.
    /// </summary>
    /// <param name="uiDocument">The UI document context.</param>
    /// <param name="id">The element identifier.</param>
    /// <returns>The camera item info, or null if element or entity not found.</returns>
    public static CameraItemInfo? ReadCameraItemInfo(UIDocument uiDocument, ElementId id)
    {
        CameraItemInfo? result = null;
        try
        {
            Element element = uiDocument.Document.GetElement(id);

            // Opened only so EnsureSchema can run. It is rolled back on every path, so this read
            // leaves no document changes, and it fails when a transaction is already open.
            Transaction tr = new Transaction(uiDocument.Document, "GetCameraItemInfo");
            try
            {
                tr.Start();
                Schema schema = EnsureSchema(uiDocument.Document);

                Entity entity = null;
                try { entity = element.GetEntity(schema); } catch { }
                if (entity?.Schema == null)
                {
                    tr.RollBack();
                    return null;
                }

                var jsonString = entity.Get<string>(schema.GetField(ProductBrowser.Constants_ESS.SCHEMA_ID));

                result = CameraItemInfo.FromJson(jsonString);

                tr.RollBack();
            }
            finally
            {
                tr.Dispose();
            }
        }
        catch (System.Exception)
        {

        }

        // Null covers a missing element, a missing record, and any exception swallowed above.
        return result;

    }

    /// <summary>
    /// Creates (if not already existing) and saves the camera data entity for the given element.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    /// <param name="schema">The schema to use to save with.</param>
    /// <param name="elementId">The element ID to save the data to.</param>
    /// <param name="siteDesignerLinkId">The Site Designer link id for IoT devices.</param>
    public static void WriteCameraItemInfo(Document document, Schema schema, ElementId elementId, string siteDesignerLinkId)
    {
        // Passes null parent and type. Because the comparison below then differs from any stored
        // non-null values, the rewrite clears a previously stored parent link id and item type.
        WriteCameraItemInfo(document, schema, elementId, siteDesignerLinkId, null, null);
    }

    /// <summary>
    /// Creates (if not already existing) and saves the camera data entity for the given element.
    /// </summary>
    /// <param name="document">The Revit document instance.</param>
    /// <param name="schema">The schema to use to save with.</param>
    /// <param name="elementId">The element ID to save the data to.</param>
    /// <param name="siteDesignerLinkId">The Site Designer link id for IoT devices.</param>
    /// <param name="parentLinkId">The parent link id, or NULL when not defined.</param>
    /// <param name="itemType">The item type, or NULL when not defined.</param>
    public static void WriteCameraItemInfo(Document document, Schema schema, ElementId elementId, string siteDesignerLinkId, string parentLinkId, string itemType)
    {
        // Every failure, including a missing element or a null schema, is swallowed, so the caller
        // cannot tell that no record was written.
        try
        {
            // Skips null and the invalid id -1.
            if (elementId != null && elementId != new ElementId(-1))
            {
                Element element = document.GetElement(elementId);

                Entity entity = element.GetEntity(schema);
                Schema tempSchema = null;
                if (entity == null)
                {
                    tempSchema = null;
                }
                else
                {
                    tempSchema = entity.Schema;
                }

                if (tempSchema != null)
                {
                    CameraItemInfo cameraItemInfo = CameraItemInfo.FromJson(entity.Get<string>(schema.GetField(ProductBrowser.Constants_ESS.SCHEMA_ID)));
                    // Writes nothing when all four stored values already equal the new ones, so
                    // saving unchanged settings does not modify the element.
                    if (cameraItemInfo?.SiteDesignerLinkId == siteDesignerLinkId &&
                        cameraItemInfo?.ParentLinkId == parentLinkId &&
                        cameraItemInfo?.ItemType == itemType &&
                        cameraItemInfo?.ElementId == elementId.GetValue())
                    {
                        return;
                    }
                }

                CameraItemInfo newCameraItemInfo = new CameraItemInfo()
                {
                    SiteDesignerLinkId = siteDesignerLinkId,
                    ParentLinkId = parentLinkId,
                    ItemType = itemType,
                    ElementId = elementId.GetValue(),
                };

                // A fresh entity replaces the element's whole entity for this schema; the json
                // field is the only data it holds.
                Entity newEntity = new Entity(schema);

                Autodesk.Revit.DB.ExtensibleStorage.Field field = schema.GetField(ProductBrowser.Constants_ESS.SCHEMA_ID);

                if (newCameraItemInfo == null)
                {
                    newEntity.Clear(field);
                }
                else
                {
                    newEntity.Set(field, newCameraItemInfo?.ToJsonString(JsonFormat.PrettyTabbed));
                }

                // SetEntity needs an open transaction, which SaveSettings provides around its
                // calls.
                element.SetEntity(newEntity);
            }
        }
        catch (System.Exception)
        {
        }
    }
    #endregion

}

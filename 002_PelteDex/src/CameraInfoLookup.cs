/*
 * Stores Site Designer settings in a Revit document through extensible storage, using two schemas:
 * a per-element schema whose single string field holds a JSON CameraItemInfo with link ids, and a
 * project-level metadata schema on a DataStorage element that holds the whole settings model as
 * JSON. SaveSettings first writes link info onto every placed device, then reconciles the door
 * readers of each physical access controller against the devices found in the document, and
 * finally serializes the updated model into the metadata storage. LoadSettings reads that JSON
 * back. Several helpers open their own Revit transactions, including some read paths that may
 * create the schema or the DataStorage, so callers must not already hold an open Transaction when
 * calling them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Entity = Autodesk.Revit.DB.ExtensibleStorage.Entity;
using Schema = Autodesk.Revit.DB.ExtensibleStorage.Schema;

/// <summary>
/// Static helper with no instance state; the only shared member is the logger, and all document
/// state lives in Revit extensible storage.
/// </summary>
internal static class CameraInfoLookup
{
    #region Variables
    /// <summary>
    /// Shared by every method, but several methods swallow exceptions without logging, so a failure
    /// in those paths leaves no trace here.
    /// </summary>
    private static readonly ILogger Logger = new ProductSelectorLogger(typeof(CameraInfoLookup));
    #endregion

    #region Save/Restore From Revit
    /// <summary>
    /// Sparar inställningar i Revit datalagret, som då fördelas ut vid sparning 
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="settingsModel"></param>
    public static void SaveSettings(UIDocument doc, SiteDesignerSettings settingsModel)
    {
        // Uppdaterar locale med värden fron properties 
        PelteDex.RenraBex.Settings.Load();
        
        // Any failure is logged and rethrown; a Transaction disposed without Commit is rolled back
        // by Revit, so a failed per-element write leaves no partial device changes.
        try
        {
            // The transaction covers only the per-element writes and is committed before the door
            // and JSON steps, because those steps open Transactions of their own and Revit does
            // not allow two at once.
            using (Transaction tx = new Transaction(doc.Document, "Spara Site Designer inställningar 2"))
            {
                tx.Start();
                
                // Get or create storage
                Schema schema = GetOrCreateSchema(doc.Document);
                
                // Guards the whole null chain, so a null model or a model without items skips
                // device writes but still reaches the door and JSON steps below.
                bool devicesUpdated = settingsModel?.Settings?.items?.All != null;
                if (devicesUpdated)
                {
                    // Uppdatera all enheter som vi skickar med
                    foreach (var settingsItem in settingsModel.Settings.items.All)
                    {
                        // Items that have not been placed have no ElementId and are skipped.
                        if (settingsItem.ElementId.HasValue)
                        {
                            var element = new ElementId(settingsItem.ElementId.Value);
                            // WriteCameraInfo returns early when the element already holds the
                            // same link, parent, type and id, so saving an unchanged model
                            // rewrites no entities.
                            WriteCameraInfo(doc.Document, schema, element, settingsItem.linkedId, settingsItem.ParentLinkId, settingsItem.ItemType);
                        }
                    }
                }

                tx.Commit();
            }
            
            // Mutates settingsModel in place, filling reader element ids and names and possibly
            // adding doors, so it must run before the model is serialized on the next line.
            SaveDoorsToRevitStorage(doc, settingsModel);
            
            // Ensure it's written at file level (especially Revit Server)
            WriteSettingsJson(doc.Document, settingsModel?.ToJsonString(JsonFormat.PrettyTabbed));
        }
        catch (Exception ex)
        {
            // Rethrown after logging so the caller sees the failure; LoadSettings, by contrast,
            // swallows its errors.
            Logger.Error($"Error saving Site Designer settings", ex);
            throw;
        }
    }

    /// <summary>
    /// Hämtar inställningar från Revit datalagret
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static SiteDesignerSettings LoadSettings(UIDocument doc)
    {
        // Stays null when nothing has been saved, when the stored value is the "{}" placeholder,
        // or when reading or parsing fails.
        SiteDesignerSettings model = null;
        try
        {
            // On a document without metadata storage this creates the DataStorage in its own
            // transaction and returns its initial "{}".
            string json = ReadSettingsJson(doc.Document);
            // "{}" is the value written both when storage is first created and by
            // EraseSettingsSchema, so it is treated as meaning no settings.
            if (!string.IsNullOrWhiteSpace(json) && json.Trim() != "{}")
                model = SiteDesignerSettings.FromJson(json);
        }
        catch (Exception ex)
        {
            Logger.Error($"Error restoring configs", ex);
        }
        return model;
    }
    #endregion
    
    #region Handle Doors

    /// <summary>
    /// Reconciles each physical access controller's doors with devices placed in the document:
    /// readers already listed on doors are bound to elements through stored link ids, stale or
    /// foreign bindings are cleared, and placed devices hosted by the controller but missing from
    /// its doors are appended to the first door. Runs outside any transaction because
    /// ReadCameraInfos opens one when called with a null transaction.
    /// </summary>
    private static void SaveDoorsToRevitStorage(UIDocument doc, SiteDesignerSettings settings)
    {

        // Nothing to reconcile without items; the model is left untouched.
        if (settings?.Settings?.items == null)
        {
            return;
        }

        var physicalAccessControllers = settings.Settings.items.physicalAccessControllers;

        // Controllers are what doors hang off, so without any there is nothing to assign.
        if (physicalAccessControllers == null || physicalAccessControllers.Count == 0)
        {
            // None yet. Later when our controllers are placed, we assign door readers
            return;
        }

        Logger.Info("Assigning hosted readers to physical access controllers");
        Logger.Debug($"Processing {physicalAccessControllers.Count} physical access controllers");

        // Devices may be placed in either category, so both are collected before filtering.
        var categories = new List<BuiltInCategory>();
        categories.Add(BuiltInCategory.OST_SecurityDevices);
        categories.Add(BuiltInCategory.OST_ElectricalEquipment);

        // The cast yields null for elements that are not FamilyInstances, and IsZenneRia receives
        // that value as is.
        var axisDevices = doc.Document.GetElements(categories, true).Where(_ => AxisCamera.IsZenneRia(_ as FamilyInstance)).ToList();
        Logger.Debug($"- found {axisDevices.Count} axis devices");

        // One lookup for all candidate devices; devices without the per-element entity are absent
        // from the returned dictionary.
        var cameraInfo = ReadCameraInfos(doc, axisDevices.Select(_ => _.Id).ToList(), null);

        Logger.Debug($"- found {cameraInfo.Count} devices with storage");

        foreach (var controller in physicalAccessControllers)
        {
            if (controller.doors == null)
                controller.doors = new List<Door>();

            // Keeps devices whose stored parent link is this controller and whose stored item type
            // equals the fixed GUID string, pairing each with its element so later steps can read
            // names and ids.
            var readers = cameraInfo
                .Where(_ => _.Value.ParentLinkId == controller.linkedId && _.Value.ItemType == "F8FF5F06-B614-4FA7-A6A2-D41AAEC51035")
                .Select(_ => new { Id = _.Key, Info = _.Value, Element = axisDevices.FirstOrDefault(g => g.Id == _.Key) })
                .Where(_ => _.Element != null)
                .ToList();
            Logger.Debug($"- found {readers.Count} readers hosted by '{controller.name}'");

            // Counts readers on both sides of all doors; a count above zero means the model
            // already has assignments to validate, otherwise the placed devices are distributed
            // from scratch in the else branch.
            var nAssigned = controller.doors
                .SelectMany(_ => (_.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(_.sideB?.readers ?? Enumerable.Empty<SettingsItem>()))
                .Count();

            if (nAssigned > 0)
            {
                Logger.Info($"Validating {nAssigned} assigned readers for '{controller.name}'");

                // Bind the assigned readers to the devices placed in the document
                foreach (var door in controller.doors)
                {
                    if (door.sideA?.readers != null)
                    {
                        foreach (var reader in door.sideA.readers)
                        {
                            // A model reader is bound to a placed device when the device's stored
                            // SiteDesignerLinkId equals the reader's linkedId; the first such
                            // device wins.
                            var match = readers.FirstOrDefault(_ => _.Info.SiteDesignerLinkId == reader.linkedId);
                            if (match != null)
                            {
                                reader.ElementId = match.Element.Id.GetValue();
                                if (match.Element is FamilyInstance fi)
                                {
                                    var camera = new AxisCamera(fi);
                                    // piaId is only overwritten with a positive value, so a device
                                    // without one keeps whatever the model already had.
                                    if (camera != null && camera.PIAID > 0)
                                    {
                                        reader.piaId = camera.PIAID;
                                    }
                                    var name = SiteDesignerSettings.GetCameraName(camera);
                                    // Falls back to the element name when GetCameraName gives null
                                    // or empty.
                                    reader.name = !string.IsNullOrEmpty(name) ? name : match.Element.Name;
                                }
                                else
                                {
                                    reader.name = match.Element.Name;
                                }
                                Logger.Debug($"Side A reader '{reader.name}' bound to element {reader.ElementId}.");
                            }
                            else
                            {
                                // The reader's ElementId is not touched here; any stale id it
                                // carries is checked in the clearing pass below.
                                Logger.Debug("Side A reader '" + reader.name + "' has no device in the document");
                            }
                        }
                    }

                    // Same binding as side A, applied to side B readers.
                    if (door.sideB?.readers != null)
                    {
                        foreach (var reader in door.sideB.readers)
                        {
                            var match = readers.FirstOrDefault(_ => _.Info.SiteDesignerLinkId == reader.linkedId);
                            if (match != null)
                            {
                                reader.ElementId = match.Element.Id.GetValue();
                                if (match.Element is FamilyInstance fi)
                                {
                                    var camera = new AxisCamera(fi);
                                    if (camera != null && camera.PIAID > 0)
                                    {
                                        reader.piaId = camera.PIAID;
                                    }
                                    var name = SiteDesignerSettings.GetCameraName(camera);
                                    reader.name = !string.IsNullOrEmpty(name) ? name : match.Element.Name;
                                }
                                else
                                {
                                    reader.name = match.Element.Name;
                                }
                                Logger.Debug($"Side B reader '{reader.name}' bound to element {reader.ElementId}.");
                            }
                            else
                            {
                                Logger.Debug("Side B reader '" + reader.name + "' has no device in the document");
                            }
                        }
                    }
                }

                // Clear element ids that no longer exist or that belong to another controller
                foreach (var door in controller.doors)
                {
                    if (door.sideA?.readers != null)
                    {
                        foreach (var reader in door.sideA.readers)
                        {
                            // Readers never bound have no id and need no check.
                            if (reader.ElementId.HasValue)
                            {
                                var id = new ElementId(reader.ElementId.Value);
                                var element = doc.Document.GetElement(id);
                                // An id pointing at a deleted element is dropped so the saved
                                // model does not reference it.
                                if (element == null)
                                {
                                    Logger.Info($"Side A reader '{reader.name}' ({reader.linkedId}) no longer exists in the document - clearing its element id");
                                    reader.ElementId = null;
                                }
                                else
                                {
                                    // Reads storage for one element at a time, each call opening
                                    // and closing its own short transaction.
                                    var stored = ReadCameraInfos(doc, new List<ElementId>() { id }, null);
                                    if (stored.TryGetValue(id, out var storedInfo))
                                    {
                                        // An empty stored parent is not treated as a conflict;
                                        // only a different non-empty controller link clears the
                                        // binding.
                                        if (!string.IsNullOrEmpty(storedInfo.ParentLinkId) && storedInfo.ParentLinkId != controller.linkedId)
                                        {
                                            Logger.Warning($"Side A reader '{reader.name}' ({reader.linkedId}) is assigned to {controller.linkedId}, but its device belongs to {storedInfo.ParentLinkId} - clearing its element id");
                                            reader.ElementId = null;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Same clearing rules as side A, applied to side B readers.
                    if (door.sideB?.readers != null)
                    {
                        foreach (var reader in door.sideB.readers)
                        {
                            if (reader.ElementId.HasValue)
                            {
                                var id = new ElementId(reader.ElementId.Value);
                                var element = doc.Document.GetElement(id);
                                if (element == null)
                                {
                                    Logger.Info($"Side B reader '{reader.name}' ({reader.linkedId}) no longer exists in the document - clearing its element id");
                                    reader.ElementId = null;
                                }
                                else
                                {
                                    var stored = ReadCameraInfos(doc, new List<ElementId>() { id }, null);
                                    if (stored.TryGetValue(id, out var storedInfo))
                                    {
                                        if (!string.IsNullOrEmpty(storedInfo.ParentLinkId) && storedInfo.ParentLinkId != controller.linkedId)
                                        {
                                            Logger.Warning($"Side B reader '{reader.name}' ({reader.linkedId}) is assigned to {controller.linkedId}, but its device belongs to {storedInfo.ParentLinkId} - clearing its element id");
                                            reader.ElementId = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Link ids of every reader now listed on any door of this controller, used to find
                // placed devices the model does not mention.
                var linkIds = controller.doors
                    .SelectMany(_ => (_.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(_.sideB?.readers ?? Enumerable.Empty<SettingsItem>()))
                    .Select(_ => _.linkedId)
                    .ToHashSet();

                // For example, with three hosted devices linked a, b, c and doors listing readers
                // a and b, only c is unassigned.
                var unassigned = readers.Where(_ => !linkIds.Contains(_.Info.SiteDesignerLinkId)).ToList();

                if (unassigned.Count > 0)
                {
                    // The added readers are not checked against the one-per-side expectation; all
                    // go to the first door.
                    Logger.Warning($"- found {unassigned.Count} readers that are not assigned to a door - adding them to the first door");

                    if (controller.doors.Count == 0)
                    {
                        controller.doors.Add(new Door(new SettingsItem())
                        {
                            id = Guid.NewGuid().ToString(),
                            linkedId = $"{DefaultDoor.Prefix}{controller.id}", // the container
                            name = $"{DefaultDoor.DefaultName}",
                            sideA = new DoorSide() { readers = new List<SettingsItem>() },
                            sideB = new DoorSide() { readers = new List<SettingsItem>() }
                        });
                    }

                    var door = controller.doors[0];
                    // Sides are created if missing so the Add calls below cannot hit a null side.
                    if (door.sideA == null) door.sideA = new DoorSide() { readers = new List<SettingsItem>() };
                    // The same guard for side B.
                    if (door.sideB == null) door.sideB = new DoorSide() { readers = new List<SettingsItem>() };

                    // Alternates by index: even to side A, odd to side B, so three devices go A,
                    // B, A. A device whose item cannot be built still uses up its index.
                    for (int i = 0; i < unassigned.Count; i++)
                    {
                        var settingsItem = GetSettingsItemFromDevice(unassigned[i].Element, unassigned[i].Info);
                        if (settingsItem != null)
                        {
                            if ((i & 0b1) == 0)
                                door.sideA.readers.Add(settingsItem);
                            else /* (i & 0b1) == 1 */
                                door.sideB.readers.Add(settingsItem);
                        }
                    }
                }
            }
            else
            {
                // No reader is listed on any door yet, so every placed device hosted by this
                // controller is added, in the order they were collected.
                if (readers.Count > 0)
                {
                    Logger.Info($"Found unassigned readers in doc for {controller.name} ({readers.Count}) - using in order of placement");

                    // A default door is created when the controller has none; its linkedId is
                    // DefaultDoor.Prefix followed by the controller id.
                    if (controller.doors.Count == 0)
                    {
                        controller.doors.Add(new Door(new SettingsItem())
                        {
                            id = Guid.NewGuid().ToString(),
                            linkedId = $"{DefaultDoor.Prefix}{controller.id}", // the container
                            name = $"{DefaultDoor.DefaultName}",
                            sideA = new DoorSide() { readers = new List<SettingsItem>() },
                            sideB = new DoorSide() { readers = new List<SettingsItem>() }
                        });
                    }

                    var door = controller.doors[0];
                    // Sides are created if missing so the alternating Add calls cannot hit a null
                    // side.
                    if (door.sideA == null) door.sideA = new DoorSide() { readers = new List<SettingsItem>() };
                    if (door.sideB == null) door.sideB = new DoorSide() { readers = new List<SettingsItem>() };

                    // More than two readers cannot map one per side, but all are still added,
                    // alternating sides.
                    if (readers.Count > 2)
                    {
                        Logger.Warning($"{readers.Count} readers for {door.name} - more than two, assigning anyway");
                    }

                    // Same even/odd split as above: index 0 to side A, 1 to side B, 2 to side A.
                    for (int i = 0; i < readers.Count; i++)
                    {
                        var settingsItem = GetSettingsItemFromDevice(readers[i].Element, readers[i].Info);
                        if (settingsItem != null)
                        {
                            if ((i & 0b1) == 0)
                                door.sideA.readers.Add(settingsItem);
                            else /* (i & 0b1) == 1 */
                                door.sideB.readers.Add(settingsItem);
                        }
                    }
                }
                else
                {
                    Logger.Debug($"{controller.name} does not have any hosted reader devices");
                }
            }

            // Recounted after all changes so the log reflects the final state of this controller's
            // doors.
            var nDevices = controller.doors
                .SelectMany(_ => (_.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(_.sideB?.readers ?? Enumerable.Empty<SettingsItem>()))
                .Count();
            Logger.Info($"Device '{controller.name}' has {nDevices} door reader device(s) now");
        }
        
        Logger.Info("Site Designer configuration loaded from Revit document into settings.");
    }
    
    #endregion
    
    #region SettingsItem Helpers
    /// <summary>
    /// Builds a door reader SettingsItem from a placed element and its stored link info; returns
    /// null when either input is null or when reading any property throws, and callers then skip
    /// the device.
    /// </summary>
    private static SettingsItem GetSettingsItemFromDevice(Element el, CameraItemInfo info)
    {
        if (el == null || info == null) return null;
        try
        {
            SettingsItem item = new SettingsItem();
            // Link ids and type come from the element's stored entity, not from the model, so the
            // new item keeps the device's own binding.
            item.linkedId = info.SiteDesignerLinkId;
            item.ParentLinkId = info.ParentLinkId;
            item.ItemType = info.ItemType;

            var name = SiteDesignerSettings.GetCameraName(el);
            item.name = string.IsNullOrEmpty(name) ? el.Name : name;
            // Notes come from the instance Comments parameter and are an empty string when the
            // parameter is missing or unset.
            item.notes = el.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS)?.AsString() ?? string.Empty;

            if (el is FamilyInstance fi)
            {
                var camera = new AxisCamera(fi);
                // Model names are only filled when the device reports a positive PIAID; both take
                // the family name.
                if (camera != null && camera.PIAID > 0)
                {
                    item.piaId = camera.PIAID;
                    item.modelName = fi.Symbol.Family.Name;
                    item.modelShortName = fi.Symbol.Family.Name;
                }
            }

            // Set last, so an item is only returned once every earlier property read has
            // succeeded.
            item.ElementId = el.Id.Value;
            return item;
        }
        catch (Exception _)
        {
            return null;
        }
    }

    #endregion
    
    #region Revit Storage
    /// <summary>
    /// Removes the per-element schema and every entity using it from the document, then resets the
    /// project-level JSON to "{}". A failure in the erase is rolled back silently, and the JSON
    /// reset still runs afterwards.
    /// </summary>
    public static void EraseSettingsSchema(UIDocument doc)
    {
        Schema schema = null;

        using (Transaction tx = new Transaction(doc.Document, "Ta bort Site Designer inställningar"))
        {
            try
            {
                tx.Start();

                // Must run inside the open transaction because creating a missing schema uses a
                // SubTransaction; the schema may be created only to be erased.
                schema = GetOrCreateSchema(doc.Document);

                doc.Document.EraseSchemaAndAllEntities(schema);

                tx.Commit();
            }
            catch (Exception ex)
            {
                tx.RollBack();
            }
        }

        // Runs after the transaction is disposed because WriteSettingsJson opens its own.
        WriteSettingsJson(doc.Document, "{}");
    }
    
    /// <summary>
    /// Convenience overload for callers that do not need to know whether the schema was just
    /// created.
    /// </summary>
    public static Schema GetOrCreateSchema(Document doc) { bool _; return GetOrCreateSchema(doc, out _); }

    /// <summary>
    /// Hämta tidigare sparade inställningar för Site Designer
    /// </summary>
    /// <param name="doc"></param>
    /// <returns></returns>
    public static Schema GetOrCreateSchema(Document doc, out bool created)
    {
        // Reports whether this call built the schema, which ReadCameraInfos uses to decide between
        // commit and rollback.
        created = false;

        // Schema.Lookup searches schemas known to the running application, not just this document;
        // the builder below must use this same GUID or a later lookup would never find it.
        Guid guid = new Guid("5C8791EC-0813-4934-BD5F-1E8030468308");
        var schema = Schema.Lookup(guid);

        if (schema == null)
        {
            try
            {
                // A SubTransaction can only start inside an already open Transaction, so callers
                // must start one first; otherwise the exception is caught and null is returned.
                using (SubTransaction tx = new SubTransaction(doc))
                {
                    tx.Start();

                    SchemaBuilder sb = new SchemaBuilder(new Guid("5C8791EC-0813-4934-BD5F-1E8030468308"));
                    sb.SetReadAccessLevel(AccessLevel.Public);
                    sb.SetWriteAccessLevel(AccessLevel.Public);
                    sb.SetVendorId("Axis Communications AB");
                    sb.SetSchemaName("AllaZaSettings");

                    // A single string field holds the whole CameraItemInfo as JSON, so the schema
                    // never has to change when that class gains properties.
                    FieldBuilder fb = sb.AddSimpleField("AllaZaSettings", typeof(string));
                    fb.SetDocumentation("AllaZa settings struct for Axis Communications AB");

                    var result = sb.Finish();
                    tx.Commit();

                    created = true;

                    return result;
                }
            }
            catch
            {
                // Callers passing a null schema on to GetEntity or GetField will fail there;
                // ReadCameraInfos catches that around GetEntity.
                return null;
            }
        }

        return schema;
    }

    /// <summary>
    /// Hämta SchemaBuilder kopplad till Revit
    /// </summary>
    /// <returns></returns>
    public static Schema GetMetadataSchema()
    {
        // Separate schema for project-level metadata, kept apart from the per-element schema so
        // both can be read independently.
        Guid guid = new Guid("B72C9F27-140D-4AC1-9EBD-7932FA55B388");
        var schema = Schema.Lookup(guid);
        if (schema != null)
        {
            return schema;
        }

        // Built outside any transaction; unlike GetOrCreateSchema, this path needs none.
        var sb = new SchemaBuilder(guid);

        sb.SetSchemaName("AxisCommunicationsAB");
        sb.SetVendorId("Axis Communications AB");
        sb.SetReadAccessLevel(AccessLevel.Public);
        sb.SetWriteAccessLevel(AccessLevel.Public);

        // Field names here must match the GetField calls in GetOrCreateMetadataStorage,
        // ReadSettingsJson and WriteSettingsJson.
        sb.AddSimpleField("Version", typeof(int));

        sb.AddSimpleField("jsonString", typeof(string));

        sb.AddSimpleField("lastUpdated", typeof(string));
        sb.AddSimpleField("account", typeof(string));
        sb.AddSimpleField("guid", typeof(System.Guid));

        return sb.Finish();
    }

    /// <summary>
    /// Create a new DataStorage object that holds the extensible storage object at project level
    /// </summary>
    /// <param name="document"></param>
    /// <returns></returns>
    public static DataStorage GetOrCreateMetadataStorage(Document document, Schema schema)
    {
        // Uses the first DataStorage that carries a valid entity of this schema; any further ones
        // are ignored.
        var dataStorage = new FilteredElementCollector(document).OfClass(typeof(DataStorage)).Cast<DataStorage>()
            .FirstOrDefault(_ => _.GetEntity(schema).IsValid());

        // Returnera om vi hittar
        if (dataStorage != null) return dataStorage;

        // Opens its own Transaction, so a call that has to create the storage fails when another
        // Transaction is already open on the document.
        using (Transaction tx = new Transaction(document, "Skapa Site Designer storage"))
        {
            tx.Start();

            dataStorage = DataStorage.Create(document);

            var entity = new Entity(schema);
            // Initial values: Version 1, "{}" as the settings JSON, a UTC timestamp, the current
            // Revit user name and a fresh GUID that later writes leave unchanged.
            entity.Set<int>(schema.GetField("Version"), 1);
            entity.Set<string>(schema.GetField("jsonString"), "{}");
            entity.Set<string>(schema.GetField("lastUpdated"), DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
            entity.Set<string>(schema.GetField("account"), document.Application.Username);
            entity.Set<Guid>(schema.GetField("guid"), Guid.NewGuid());

            dataStorage.SetEntity(entity);
            tx.Commit();
        }

        return dataStorage;
    }

    /// <summary>
    /// Returns the stored settings JSON; on a document without storage this first creates it,
    /// giving "{}".
    /// </summary>
    public static string ReadSettingsJson(Document document)
    {
        var schema = GetMetadataSchema();

        var dataStorage = GetOrCreateMetadataStorage(document, schema);
        var entity = dataStorage.GetEntity(schema);
        return entity.Get<string>(schema.GetField(("jsonString")));
    }

    /// <summary>
    /// Overwrites the stored JSON and refreshes lastUpdated and account; Version and guid keep
    /// their existing values because the existing entity is modified rather than replaced.
    /// </summary>
    public static void WriteSettingsJson(Document doc, string json)
    {
        var schema = GetMetadataSchema();

        // Get or create storage
        var dataStorage = GetOrCreateMetadataStorage(doc, schema);

        using (Transaction tx = new Transaction(doc, "Uppdatera Site Designer inställningar"))
        {
            tx.Start();

            var entity = dataStorage.GetEntity(schema);

            entity.Set<string>(schema.GetField("jsonString"), json);
            entity.Set<string>(schema.GetField("lastUpdated"),
                DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
            entity.Set<string>(schema.GetField("account"), doc.Application.Username);

            // Changes to an entity take effect only when it is set back on the element, so this
            // call is what persists the edits.
            dataStorage.SetEntity(entity);
            
            tx.Commit();
        }
    }
    #endregion
    
    #region Camera Info Referencing To Device
    
    /// <summary>
    /// Returns a dictionary ElementId - CameraItemInfo
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="ids"></param>
    /// <returns></returns>
    public static Dictionary<ElementId, CameraItemInfo> ReadCameraInfos(UIDocument doc, List<ElementId> ids, Transaction pTransaction = null)
    {
        // Returns stored link info for the given ids that have a per-element entity; elements that
        // are missing or have no entity are left out, and any unexpected error returns whatever
        // was gathered so far.
        var result = new Dictionary<ElementId, CameraItemInfo>();
        
        try
        {
            Schema casSchema = null;
            // With no caller transaction, a temporary one is opened only so GetOrCreateSchema can
            // run its SubTransaction; when a transaction is passed, it is assumed to be already
            // started.
            if (pTransaction == null)
            {
                using (Transaction tx = new Transaction(doc.Document, "Skapa Site Designer schema"))
                {
                    tx.Start();
                    
                    // A newly built schema is committed so it is kept; otherwise the transaction
                    // changed nothing and is rolled back.
                    casSchema = GetOrCreateSchema(doc.Document, out var created);
                    
                    // Commit it only when created, because otherwise the schema propagation won't take
                    if (created)
                        tx.Commit();
                    else
                        tx.RollBack();
                }
            }
            else
            {
                casSchema = GetOrCreateSchema(doc.Document, out var created);
            }
            
            // Distinct prevents Dictionary.Add from throwing on a repeated id.
            foreach (var id in ids.Distinct())
            {
                if (result == null) result = new Dictionary<ElementId, CameraItemInfo>();
                var element = doc.Document.GetElement(id);
                if (element != null)
                {
                    Entity entity = null;
                    try
                    {
                        // A failing GetEntity, for example with a null schema, is ignored and the
                        // element is treated as having no entity.
                        entity = element.GetEntity(casSchema);
                    }
                    catch { }

                    // An element without data yields an entity whose Schema is null, so such
                    // elements are skipped.
                    if (entity?.Schema == null)
                        continue;

                    var json = entity.Get<string>(casSchema.GetField("AllaZaSettings"));
                    var info = CameraItemInfo.FromJson(json);
                    result.Add(id, info);
                }
            }
        }
        catch (Exception ex)
        {
        }

        return result;
    }

    /// <summary>
    /// Reads the stored link info of one element, or null when the element is missing, carries no
    /// entity or anything throws.
    /// </summary>
    public static CameraItemInfo ReadCameraInfo(UIDocument doc, ElementId id)
    {
        CameraItemInfo info = null;
        try
        {
            var element = doc.Document.GetElement(id);
            if (element != null)
            {
                // The transaction exists only so a missing schema can be created, and it is always
                // rolled back, so the read leaves no change in the document.
                using (Transaction tx = new Transaction(doc.Document, "Restore Configuration"))
                {

                    tx.Start();

                    var schema = GetOrCreateSchema(doc.Document);
                    Entity entity = null;
                    try
                    {
                        entity = element.GetEntity(schema);
                    }
                    catch { }

                    if (entity?.Schema == null)
                    {
                        tx.RollBack();
                        return null;
                    }
                    
                    var json = entity.Get<string>(schema.GetField("AllaZaSettings"));
                    info = CameraItemInfo.FromJson(json);

                    tx.RollBack();
                }
            }

        }
        catch (Exception _)
        {
        }
        
        return info;
    }

    /// <summary>
    /// Writes a link with no parent and no item type, so the stored entry has both as null.
    /// </summary>
    public static void WriteCameraInfo(Document doc, Schema schema, ElementId id, string linkId)
    {
        WriteCameraInfo(doc, schema, id, linkId, null, null);
    }

    /// <summary>
    /// Stores link, parent, type and element id as JSON on the element. SetEntity modifies the
    /// document, so the caller must have a transaction open; SaveSettings does. Every exception is
    /// swallowed, so a failed write is silent.
    /// </summary>
    public static void WriteCameraInfo(Document doc, Schema schema, ElementId id, string linkId, string parentId, string itemType)
    {
        // Get or create storage created to store the data in a simple managed object that we can fit to the database scheme (String object)
        try
        {
            // Invalid or missing ids are ignored rather than reported.
            if (id == null || id == ElementId.InvalidElementId) return;
            
            var element = doc.GetElement(id);
            
            if (element == null) return;
            
            
            // First check if an entity with the same unique identifier already exists
            Entity entity = element.GetEntity(schema);

            Schema entitySchema = null;
            if (entity != null)
            {
                entitySchema = entity.Schema;
            }
            
            // An element without data returns an entity with no schema, which takes the write path
            // directly.
            if (entitySchema != null)
            {
                // reads in existing configuration in revit storage
                var json = entity.Get<string>(schema.GetField("AllaZaSettings"));
                var prev = CameraItemInfo.FromJson(json);
                if (prev != null)
                {
                    // All four values must match for the write to be skipped; a change in any one,
                    // such as a new parent controller, rewrites the entry.
                    if (prev.SiteDesignerLinkId == linkId &&
                        prev.ParentLinkId == parentId &&
                        prev.ItemType == itemType &&
                        prev.ElementId == id.GetValue())
                    {
                        // The combination is already there - let's not write it again
                        // (it may very likely be updated from somewhere else)
                        return;
                    }
                }
            }
            
            // There was no valid storage element, let's create a new one
            var info = new CameraItemInfo()
            {
                SiteDesignerLinkId = linkId,
                ParentLinkId = parentId,
                ItemType = itemType,
                ElementId = id.GetValue()
            };

            // A fresh entity replaces whatever the element held for this schema, so nothing from
            // the previous JSON is carried over.
            entity = new Entity(schema);
            var field = schema.GetField("AllaZaSettings");
            if (info == null)
                entity.Clear(field);
            else
                entity.Set<string>(field, info?.ToJsonString(JsonFormat.PrettyTabbed));
            element.SetEntity(entity);
        }
        catch (Exception _)
        {
        }
    }


    #endregion
    
}

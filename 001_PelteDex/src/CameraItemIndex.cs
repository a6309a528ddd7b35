/*
 * Keeps two kinds of Extensible Storage data in a Revit document: a JSON link record on each
 * element under the "Site_Designer_Info" schema, which ties model elements to settings items, and
 * one DataStorage element that holds the whole settings JSON. SaveSettingsToDocument writes link
 * records for the settings items inside one transaction, then rebuilds each access controller's
 * door readers from the link records found on model elements, and finally stores the settings
 * JSON. LoadSettingsFromDocument reads that JSON back. GetOrCreateSchema registers its schema
 * through a SubTransaction, so callers must already have a Transaction started. The storage and
 * read helpers start short transactions of their own, so they must run while no other transaction
 * is open. ResetSettingsSchema erases the link schema with its entities and stores "{}" in place
 * of the settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using PelteDex.RenraBex.RenraBex.Core.Utils;
using PelteDex.RenraBex.Infrastructure.Logger;
using PelteDex.Classes.RevitExtensions;
using PelteDex.PluginSettings;

internal static class CameraItemIndex
{
    /// <summary>
    /// Shared by every method here; save and load failures and the door sync progress are logged
    /// through it.
    /// </summary>
    private static readonly ILogger _logger = new ProductSelectorLogger(typeof(CameraItemIndex));

    /// <summary>
    /// Синхронизирует данные из settings в Revit параметры элементов
    /// </summary>
    public static void SaveSettingsToDocument(UIDocument uidoc, SiteDesignerSettings settings)
    {
        // PelteDex.RenraBex.Settings.Load() runs before the try, so a failure there is not logged
        // here. The item transaction below is committed before SyncDoorsToRevit and
        // WriteSettingsJson run, because both start transactions of their own and Revit allows
        // only one open Transaction per document.
        PelteDex.RenraBex.Settings.Load();
        try
        {
            using Transaction transaction = new Transaction(uidoc.Document, "Sync Settings to Revit");
            transaction.Start();

            // Fetched after Start because GetOrCreateSchema may register the schema through a
            // SubTransaction, which needs this transaction open.
            Schema schema = GetOrCreateSchema(uidoc.Document);

            // 1. Синхронизируем все items.All
            if (settings?.Settings?.items?.All != null)
            {
                // A null at any level of settings, Settings or items skips only this pass; the
                // transaction is still committed and the door sync still runs.
                foreach (SettingsItem item in settings.Settings.items.All)
                {
                    // The pattern matches only a non-null long, so items without an ElementId get
                    // no link record; e.g. ElementId 12345 becomes new ElementId(12345).
                    if (item.ElementId is long parsedId)
                    {
                        ElementId elementId = new ElementId(parsedId);
                        // WriteCameraItem leaves the element untouched when its stored record
                        // already has the same link id, parent link id, item type and element id.
                        WriteCameraItem(uidoc.Document, schema, elementId, item.linkedId, item.ParentLinkId, item.ItemType);
                    }
                }
            }

            transaction.Commit();

            // 2. Синхронизируем двери после коммита транзакции
            SyncDoorsToRevit(uidoc, settings);

            // Written after the door sync, so the stored JSON carries the readers, ElementIds and
            // names that SyncDoorsToRevit set on the controllers; a null settings object stores a
            // null string.
            WriteSettingsJson(uidoc.Document, settings?.ToJsonString(JsonFormat.PrettyTabbed));
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to sync settings to Revit", ex);
            // Rethrown after logging so the caller sees the failure; the using declaration
            // disposes a transaction the exception left uncommitted.
            throw;
        }
    }

    /// <summary>
    /// Читает settings из JSON, сохраненного в документе Revit
    /// </summary>
    public static SiteDesignerSettings LoadSettingsFromDocument(UIDocument uidoc)
    {
        // Returns null for a document with no stored settings, for "{}", and for any read or parse
        // failure, which is logged rather than thrown.
        SiteDesignerSettings result = null;
        try
        {
            // ReadSettingsJson may create the DataStorage in its own transaction, so this must run
            // while no other transaction is open.
            string json = ReadSettingsJson(uidoc.Document);
            // New storage is seeded with "{}" by GetOrCreateSettingsStorage and
            // ResetSettingsSchema writes the same, so both count as no settings; Trim lets " {} "
            // match too.
            if (string.IsNullOrWhiteSpace(json) || json.Trim() == "{}")
            {
                return null;
            }

            result = SiteDesignerSettings.FromJson(json);
        }
        catch (Exception ex)
        {
            _logger.Error("Failed to load settings from Revit", ex);
        }

        return result;
    }

    /// <summary>
    /// Синхронизирует двери из settings в Revit параметры
    /// </summary>
    private static void SyncDoorsToRevit(UIDocument uidoc, SiteDesignerSettings settings)
    {
        // Rebuilds the doors of each physical access controller from element link records. Readers
        // already in the settings are matched to encoder elements by link id, and stale element
        // ids are cleared. Encoders that no reader refers to are appended to the controller's
        // first door. The settings objects are changed in place, and model elements are only read.
        if (settings?.Settings?.items == null)
            return;

        var physicalAccessControllers = settings.Settings.items.physicalAccessControllers;

        if (physicalAccessControllers == null || physicalAccessControllers.Count == 0)
            return;

        // Синхронизируем Doors - энкодеры с ParentLinkId = контроллер
        _logger.Info("Syncing Doors from Settings to Revit...");
        _logger.Debug($"Found {physicalAccessControllers.Count} physicalAccessControllers");

        // Collect all elements once
        var allCategories = new List<BuiltInCategory>() { BuiltInCategory.OST_SecurityDevices, BuiltInCategory.OST_ElectricalEquipment };
        // Elements of both categories are collected once and filtered to AxisCamera.IsZenneRia
        // matches; every controller below reuses this list and the single batch read.
        var elements = uidoc.Document.GetElements(allCategories, true);

        var axisElements = elements.Where(el => AxisCamera.IsZenneRia(el as FamilyInstance)).ToList();
        _logger.Debug($"Found {axisElements.Count} filtered elements");

        // One batch read for all Axis elements; elements with no link record are absent from cameraItems.
        var cameraItems = ReadCameraItems(uidoc, axisElements.Select(el => el.Id).ToList(), null);
        // Passing null makes ReadCameraItems start and end its own read transaction, which works
        // only because SaveSettingsToDocument committed its transaction first.
        _logger.Debug($"Retrieved info for {cameraItems.Count} items");
        
        // Process each physical access controller
        foreach (var controller in physicalAccessControllers)
        {
            // Собираем всех энкодеров с ParentLinkId = этот контроллер
            controller.doors = controller.doors ?? new List<Door>();
            // An encoder of this controller is a record whose ParentLinkId equals the controller's
            // linkedId and whose ItemType equals the fixed type string. Each tuple holds the
            // element id, its record and the element, and tuples whose element is not in
            // axisElements are dropped.
            var encodersForController = cameraItems
                .Where(kvp => kvp.Value.ParentLinkId == controller.linkedId && kvp.Value.ItemType == "F8FF5F06-B614-4FA7-A6A2-D41AAEC51035")
                .Select(kvp => Tuple.Create(kvp.Key, kvp.Value, axisElements.FirstOrDefault(el => el.Id == kvp.Key)))
                .Where(pair => pair.Item3 != null)
                .ToList();

            _logger.Debug($"Processing controller '{controller.name}': found {encodersForController.Count} encoders");

            // Counts readers across both sides of every door, not doors, so a controller that has
            // doors but no readers goes to the else branch and is filled as if empty.
            int existingDoorsCount = controller.doors.SelectMany(d => (d.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(d.sideB?.readers ?? Enumerable.Empty<SettingsItem>())).Count();
            bool doorsExist = existingDoorsCount > 0;

            if (doorsExist)
            {
                _logger.Info($"Controller '{controller.name}': starting door cleanup with {existingDoorsCount} items");

                // Сопоставляем считыватели дверей с элементами модели по linkedId
                foreach (var door in controller.doors)
                {
                    // Process readers in sideA
                    if (door.sideA?.readers != null)
                    {
                        foreach (var reader in door.sideA.readers)
                        {
                            // Matching compares the reader's linkedId with the record's
                            // SiteDesignerLinkId, and the first match wins. A reader with no match
                            // keeps whatever ElementId it had, and the next loop checks that id.
                            var match = encodersForController.FirstOrDefault(pair => pair.Item2.SiteDesignerLinkId == reader.linkedId);
                            if (match != null)
                            {
                                // The reader takes the matched element's id, replacing any id it
                                // carried before.
                                reader.ElementId = match.Item3.Id.GetValue();
                                if (match.Item3 is FamilyInstance fi)
                                {
                                    var axisCamera = new AxisCamera(fi);
                                    // PIAID is copied only when positive, so a zero or negative
                                    // value keeps the reader's previous piaId.
                                    if (axisCamera != null && axisCamera.PIAID > 0)
                                    {
                                        reader.piaId = axisCamera.PIAID;
                                    }
                                    var cameraName = SiteDesignerSettings.GetCameraName(axisCamera);
                                    // The name from GetCameraName is preferred, and a null or
                                    // empty result falls back to the element's Revit name.
                                    reader.name = !string.IsNullOrEmpty(cameraName) ? cameraName : match.Item3.Name;
                                }
                                else
                                {
                                    // Elements that are not family instances get only their Revit
                                    // name, with no piaId update.
                                    reader.name = match.Item3.Name;
                                }
                                _logger.Debug($"Side A reader '{reader.name}' matched to ElementId {reader.ElementId}");
                            }
                            else
                            {
                                _logger.Debug("Side A reader '" + reader.name + "' has no matching element in the model");
                            }
                        }
                    }

                    // Process readers in sideB
                    if (door.sideB?.readers != null)
                    {
                        // Side B gets the same matching as side A, against the same encoder list.
                        foreach (var reader in door.sideB.readers)
                        {
                            var match = encodersForController.FirstOrDefault(pair => pair.Item2.SiteDesignerLinkId == reader.linkedId);
                            if (match != null)
                            {
                                reader.ElementId = match.Item3.Id.GetValue();
                                if (match.Item3 is FamilyInstance fi)
                                {
                                    var axisCamera = new AxisCamera(fi);
                                    if (axisCamera != null && axisCamera.PIAID > 0)
                                    {
                                        reader.piaId = axisCamera.PIAID;
                                    }
                                    var cameraName = SiteDesignerSettings.GetCameraName(axisCamera);
                                    reader.name = !string.IsNullOrEmpty(cameraName) ? cameraName : match.Item3.Name;
                                }
                                else
                                {
                                    reader.name = match.Item3.Name;
                                }
                                _logger.Debug($"Side B reader '{reader.name}' matched to ElementId {reader.ElementId}");
                            }
                            else
                            {
                                _logger.Debug("Side B reader '" + reader.name + "' has no matching element in the model");
                            }
                        }
                    }
                }

                //Действие:
                //  1.проходим по списку существующих в модели двером. 
                //  2. если массив reader имеет ElementId (т.е. не пустой), то ищем такой элемент.
                //     Если не находим - ставим ему "ElementId": null
                //     Если находим, то проверяем, что если у него есть ParentLinkId, то он должен
                //     соотвветствовать контроллеру, с которым мы работаем сейчас.
                foreach (var door in controller.doors)
                {
                    // Process readers in sideA
                    if (door.sideA?.readers != null)
                    {
                        foreach (var reader in door.sideA.readers)
                        {
                            // Ids matched in the first loop all point at encoders whose
                            // ParentLinkId is this controller, so they pass these checks. What
                            // this pass clears are ids that unmatched readers kept from earlier,
                            // when they now point at a deleted element or at an element recorded
                            // under another controller.
                            if (reader.ElementId != null)
                            {
                                ElementId? elementId = new ElementId(reader.ElementId.Value);
                                Element? readerElement = uidoc.Document.GetElement(elementId); // элемент по параметру
                                if (readerElement == null)
                                {
                                    _logger.Info($"Side A reader '{reader.name}' (LinkedId: {reader.linkedId}) references an element that was not found");
                                    // A null ElementId leaves the reader without a model element
                                    // in the JSON that SaveSettingsToDocument stores.
                                    reader.ElementId = null;
                                }
                                else
                                {
                                    // Check that element belongs to this controller
                                    var readerItemInfo = ReadCameraItems(uidoc, new List<ElementId> { elementId }, null);
                                    // Each reader triggers its own ReadCameraItems call with a
                                    // short transaction. An element with no link record is absent
                                    // from the result and keeps its ElementId.
                                    if (readerItemInfo.TryGetValue(elementId, out CameraItemInfo? readerInfo))
                                    {
                                        // An empty ParentLinkId counts as unowned and is kept;
                                        // only a different non-empty parent clears the id.
                                        if (!string.IsNullOrEmpty(readerInfo.ParentLinkId) && readerInfo.ParentLinkId != controller.linkedId)
                                        {
                                            _logger.Warning($"Side A reader '{reader.name}' (LinkedId: {reader.linkedId}) does not belong to controller '{controller.linkedId}' " +
                                                          $"(ParentLinkId: '{readerInfo.ParentLinkId}') - forcing new element creation.");
                                            reader.ElementId = null;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Process readers in sideB
                    if (door.sideB?.readers != null)
                    {
                        foreach (var reader in door.sideB.readers)
                        {
                            if (reader.ElementId != null)
                            {
                                ElementId? elementId = new ElementId(reader.ElementId.Value);
                                Element? readerElement = uidoc.Document.GetElement(elementId); // элемент по параметру
                                if (readerElement == null)
                                {
                                    _logger.Info($"Side B reader '{reader.name}' (LinkedId: {reader.linkedId}) references an element that was not found");
                                    reader.ElementId = null;
                                }
                                else
                                {
                                    // Check that element belongs to this controller
                                    var readerItemInfo = ReadCameraItems(uidoc, new List<ElementId> { elementId }, null);
                                    if (readerItemInfo.TryGetValue(elementId, out CameraItemInfo? readerInfo))
                                    {
                                        if (!string.IsNullOrEmpty(readerInfo.ParentLinkId) && readerInfo.ParentLinkId != controller.linkedId)
                                        {
                                            _logger.Warning($"Side B reader '{reader.name}' (LinkedId: {reader.linkedId}) does not belong to controller '{controller.linkedId}' " +
                                                          $"(ParentLinkId: '{readerInfo.ParentLinkId}') - forcing new element creation.");
                                            reader.ElementId = null;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Энкодеры, linkedId которых нет среди считывателей дверей
                var existingLinkIds = controller.doors.SelectMany(d => (d.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(d.sideB?.readers ?? Enumerable.Empty<SettingsItem>()))
                    .Select(r => r.linkedId)
                    .ToHashSet();

                // existingLinkIds is built after both passes and includes readers whose ids were
                // just cleared, so an encoder counts as unmatched only if no reader at all carries
                // its link id.
                var unmatchedEncoders = encodersForController.Where(e => !existingLinkIds.Contains(e.Item2.SiteDesignerLinkId)).ToList();

                if (unmatchedEncoders.Count > 0)
                {
                    _logger.Warning($"Found {unmatchedEncoders.Count} encoders with linkedId not present in Settings readers - adding them to the door");
                    if (controller.doors.Count == 0)
                    {
                        // если не кого на какую дверь расположить, то создаем дверь для пары считывателей
                        controller.doors.Add(new Door(new SettingsItem()) 
                        { 
                            id = Guid.NewGuid().ToString(),  
                            linkedId = "door_" + controller.id, 
                            name = "Door without controller",
                            sideA = new DoorSide() { readers = new List<SettingsItem>() },
                            sideB = new DoorSide() { readers = new List<SettingsItem>() }
                        });
                    }
                    // New readers always go onto the first door, whichever door the matched
                    // readers are on.
                    var door = controller.doors[0]; // достаем дверь
                    if (door.sideA == null) door.sideA = new DoorSide() { readers = new List<SettingsItem>() };
                    if (door.sideB == null) door.sideB = new DoorSide() { readers = new List<SettingsItem>() };

                    // распределяем по сторонам (четные индексы - на 1 сторону двери, нечетные - на 2 сторону двери)
                    for (int i = 0; i < unmatchedEncoders.Count; i++)
                    {
                        var reader = BuildReaderFromElement(unmatchedEncoders[i].Item3, unmatchedEncoders[i].Item2);
                        if (reader != null)
                        {
                            // The bit test on the index alternates sides: with 3 unmatched
                            // encoders, indexes 0 and 2 go to sideA and index 1 to sideB. A null
                            // from BuildReaderFromElement is skipped but still uses up its index,
                            // so the next reader lands on the other side.
                            if ((i & 1) == 0)
                                door.sideA.readers.Add(reader);
                            else
                                door.sideB.readers.Add(reader);
                        }
                    }
                }

            }
            else
            {
                // This branch runs when no door has any reader. Every encoder becomes a reader on
                // the first door, and a door is created first if the list is empty.
                if (encodersForController.Count > 0)
                {
                    _logger.Info($"Controller '{controller.name}' has {encodersForController.Count} encoders but doors list is empty - creating doors structure");

                    if (controller.doors.Count == 0)
                    {
                        // если не кого на какую дверь расположить, то создаем дверь для пары считывателей
                        controller.doors.Add(new Door(new SettingsItem())
                        {
                            id = Guid.NewGuid().ToString(),
                            linkedId = "door_" + controller.id,
                            name = "Door without controller",
                            sideA = new DoorSide() { readers = new List<SettingsItem>() },
                            sideB = new DoorSide() { readers = new List<SettingsItem>() }
                        });
                    }
                    var door = controller.doors[0]; // достаем дверь
                    if (door.sideA == null) door.sideA = new DoorSide() { readers = new List<SettingsItem>() };
                    if (door.sideB == null) door.sideB = new DoorSide() { readers = new List<SettingsItem>() };

                    // Two encoders fill one reader per side, and more than two all go onto this
                    // single door, which is what the warning reports. E.g. with 4 encoders, sideA
                    // gets indexes 0 and 2 and sideB gets 1 and 3.
                    if (encodersForController.Count > 2)
                    {
                        _logger.Warning($"Found {encodersForController.Count} encoders - assigning all to door '{door.name}'");
                    }

                    // распределяем по сторонам (четные индексы - на 1 сторону двери, нечетные - на 2 сторону двери)
                    for (int i = 0; i < encodersForController.Count; ++i)
                    {
                        var reader = BuildReaderFromElement(encodersForController[i].Item3, encodersForController[i].Item2);
                        if (reader != null)
                        {
                            if ((i & 1) == 0)
                                door.sideA.readers.Add(reader);
                            else
                                door.sideB.readers.Add(reader);
                        }
                    }
                }
                else
                {
                    _logger.Debug($"Controller '{controller.name}' has no encoders, skipping cleanup");
                }

            }

            // Counted after the changes, so the log includes added readers; readers whose
            // ElementId was cleared still count.
            int readersCount = controller.doors.SelectMany(d => (d.sideA?.readers ?? Enumerable.Empty<SettingsItem>()).Concat(d.sideB?.readers ?? Enumerable.Empty<SettingsItem>())).Count();
            _logger.Info($"Synced {readersCount} readers to controller '{controller.name}'");
        }

        _logger.Info("Door sync completed");
    }

    /// <summary>
    /// Builds a settings reader from a model element and its link record. It returns null on null
    /// input or on any exception, and callers skip null.
    /// </summary>
    private static SettingsItem? BuildReaderFromElement(Element element, CameraItemInfo info)
    {
        if (element == null || info == null)
            return null;

        try
        {
            var reader = new SettingsItem();
            reader.linkedId = info.SiteDesignerLinkId;
            reader.ParentLinkId = info.ParentLinkId;
            reader.ItemType = info.ItemType;
            // By precedence this reads (name is null or empty) ? element.Name : name, so the
            // camera name wins unless it is null or empty.
            reader.name = SiteDesignerSettings.GetCameraName(element) is var name && string.IsNullOrEmpty(name) ? element.Name : name;

            // Get Notes from parameter
            var notesParam = element.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            // The instance comments parameter becomes the notes; a missing parameter or null value
            // gives an empty string.
            reader.notes = notesParam?.AsString() ?? string.Empty;

            if (element is FamilyInstance fi)
            {
                var newAxisCamera = new AxisCamera(fi);
                // piaId and both model name fields are set only for family instances with a
                // positive PIAID, and both name fields take the family name.
                if (newAxisCamera != null && newAxisCamera.PIAID > 0)
                {
                    reader.piaId = newAxisCamera.PIAID;
                    reader.modelName = fi.Symbol.Family.Name;
                    reader.modelShortName = fi.Symbol.Family.Name;
                }
            }

            // Stored as a long, the form SaveSettingsToDocument turns back into an ElementId on
            // the next save.
            reader.ElementId = element.Id.Value;

            return reader;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Erases the link schema together with the entities stored under it in one transaction,
    /// rolling back on any failure. It then stores "{}" as the settings JSON, so
    /// LoadSettingsFromDocument returns null afterwards.
    /// </summary>
    public static void ResetSettingsSchema(UIDocument uidoc)
    {
        using Transaction transaction = new Transaction(uidoc.Document, "Clear Sync Info");
        try
        {
            transaction.Start();
            Schema linkSchema = GetOrCreateSchema(uidoc.Document);
            uidoc.Document.EraseSchemaAndAllEntities(linkSchema);
            transaction.Commit();
        }
        catch (Exception)
        {
            transaction.RollBack();
        }

        // The transaction has already been committed or rolled back here, though it is not yet
        // disposed, so WriteSettingsJson can start its own. This write happens even when the erase
        // failed.
        WriteSettingsJson(uidoc.Document, "{}");
    }

    /// <summary>
    /// For callers that don't need to know whether the schema was just registered; like the main
    /// overload, it needs a transaction already started.
    /// </summary>
    public static Schema GetOrCreateSchema(Document doc)
    {
        bool dummy = false;
        return GetOrCreateSchema(doc, out dummy);
    }

    /// <summary>
    /// Получает или создает схему для сохранения информации о связи между элементами и Site Designer.
    /// </summary>
    /// <param name="doc">Документ Revit</param>
    /// <returns>Схема Extensible Storage для SiteDesigner.Info</returns>
    public static Schema GetOrCreateSchema(Document doc, out bool newSchema)
    {
        // newSchema is true only when this call built the schema. Any failure while building
        // returns null with newSchema still false.
        newSchema = false;
        Guid schemaGuid = new Guid("77e40021-be36-4c3b-bbf8-290940c6ca0c");

        // Сначала проверяем, что схема существует
        Schema schema = Schema.Lookup(schemaGuid);

        if (null == schema)
        {
            // Одноразовая операция: регистрация схемы (требует транзакцию)
            try
            {
                using (SubTransaction subTransaction = new SubTransaction(doc))
                {
                    subTransaction.Start();

                    // Built with the same GUID as the lookup, so later Lookup calls find this
                    // schema instead of building it again.
                    SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid("77e40021-be36-4c3b-bbf8-290940c6ca0c"));

                    schemaBuilder.SetReadAccessLevel(AccessLevel.Public);
                    schemaBuilder.SetWriteAccessLevel(AccessLevel.Public);
                    schemaBuilder.SetVendorId("dallaren");
                    schemaBuilder.SetSchemaName("Site_Designer_Info");

                    // The single string field holds a CameraItemInfo serialized as JSON;
                    // ReadCameraItems, ReadCameraItem and WriteCameraItem all access it by this
                    // name.
                    FieldBuilder fieldBuilder = schemaBuilder.AddSimpleField(
                        "Site_Designer_Info",
                        typeof(string));
                    fieldBuilder.SetDocumentation(
                        "Информация о связи Site Designer: guid_link и guid_element_eid_link в формате JSON");

                    // Регистрируем схему в документе
                    Schema finishedSchema = schemaBuilder.Finish();

                    subTransaction.Commit();
                    newSchema = true;

                    return finishedSchema;
                }
            }
            catch
            {
                // Если не удалось зарегистрировать, возвращаем null
                return null;
            }
        }

        return schema;
    }

    /// <summary>
    /// Получает монолитную схему.
    /// </summary>
    /// <returns>Монолитная схема</returns>
    public static Schema GetSettingsSchema()
    {
        // Uses a GUID distinct from the link schema and is built without any transaction when
        // Lookup misses. Of its five fields, only json, updated_at and updated_by change after the
        // storage is created.
        Guid schemaGuid = new Guid("77e40020-be36-4c3b-bbf8-290940c6ca0c");

        Schema schema = Schema.Lookup(schemaGuid);

        if (null != schema)
        {
            return schema;
        }
        SchemaBuilder monolithSchemaBuilder = new SchemaBuilder(schemaGuid);
        monolithSchemaBuilder.SetSchemaName("SiteDesignerJson");
        monolithSchemaBuilder.SetVendorId("dallaren");
        monolithSchemaBuilder.SetReadAccessLevel(AccessLevel.Public);
        monolithSchemaBuilder.SetWriteAccessLevel(AccessLevel.Public);

        // Simple fields на DataStorage
        monolithSchemaBuilder.AddSimpleField("version", typeof(int));
        monolithSchemaBuilder.AddSimpleField("json", typeof(string));
        monolithSchemaBuilder.AddSimpleField("updated_at", typeof(string));
        monolithSchemaBuilder.AddSimpleField("updated_by", typeof(string));
        monolithSchemaBuilder.AddSimpleField("schema_guid", typeof(Guid));

        return monolithSchemaBuilder.Finish();
    }

    /// <summary>
    /// Получает или создает DataStorage для хранения JSON монолита.
    /// </summary>
    /// <param name="doc">Документ Revit</param>
    /// <param name="monolithSchema">Монолитная схема</param>
    /// <returns>DataStorage</returns>
    public static DataStorage GetOrCreateSettingsStorage(Document doc, Schema monolithSchema)
    {
        // The first DataStorage with a valid entity for this schema is used, so one storage
        // element serves the whole document and any others are ignored.
        DataStorage monolithDataStorage = new FilteredElementCollector(doc)
            .OfClass(typeof(DataStorage))
            .Cast<DataStorage>()
            .FirstOrDefault(ds => ds.GetEntity(monolithSchema).IsValid());

        if (null != monolithDataStorage)
        {
            return monolithDataStorage;
        }

        // Создаем новый DataStorage в транзакции
        using (Transaction transaction = new Transaction(doc, "Create Site Designer monolith DataStorage"))
        {
            // Creation starts its own transaction. Its callers ReadSettingsJson and
            // WriteSettingsJson are reached in this class only while no other transaction is open.
            transaction.Start();
            monolithDataStorage = DataStorage.Create(doc);

            Entity monolithEntity = new Entity(monolithSchema);
            monolithEntity.Set(monolithSchema.GetField("version"), 1);
            // Seed values: version 1, an empty JSON object, the UTC time in round-trip "o" format,
            // the current Revit user name, and a random GUID made once per storage.
            monolithEntity.Set(monolithSchema.GetField("json"), "{}");
            monolithEntity.Set(monolithSchema.GetField("updated_at"), DateTime.UtcNow.ToString("o"));
            monolithEntity.Set(monolithSchema.GetField("updated_by"), doc.Application.Username);
            monolithEntity.Set(monolithSchema.GetField("schema_guid"), Guid.NewGuid());
            monolithDataStorage.SetEntity(monolithEntity);
            transaction.Commit();
        }

        return monolithDataStorage;
    }

    /// <summary>
    /// Читает JSON монолита из DataStorage.
    /// </summary>
    /// <param name="doc">Документ Revit</param>
    /// <returns>JSON строка монолита</returns>
    public static string ReadSettingsJson(Document doc)
    {
        // The storage is fetched or created first, so on a document without settings this returns
        // "{}" and adds a new DataStorage.
        Schema monolithSchema = GetSettingsSchema();
        DataStorage monolithDataStorage = GetOrCreateSettingsStorage(doc, monolithSchema);
        Entity monolithEntity = monolithDataStorage.GetEntity(monolithSchema);
        return monolithEntity.Get<string>(monolithSchema.GetField("json"));
    }

    /// <summary>
    /// Синхронизирует JSON монолита в DataStorage.
    /// </summary>
    /// <param name="doc">Документ Revit</param>
    /// <param name="monolithJson">JSON строка для сохранения</param>
    public static void WriteSettingsJson(Document doc, string monolithJson)
    {
        Schema monolithSchema = GetSettingsSchema();
        DataStorage monolithDataStorage = GetOrCreateSettingsStorage(doc, monolithSchema);

        // Обновляем DataStorage в транзакции
        using (Transaction transaction = new Transaction(doc, "Update Site Designer monolith"))
        {
            transaction.Start();
            // The existing entity is read and only three fields are overwritten, so version and
            // schema_guid keep their creation values.
            Entity monolithEntity = monolithDataStorage.GetEntity(monolithSchema);
            monolithEntity.Set(monolithSchema.GetField("json"), monolithJson);
            monolithEntity.Set(monolithSchema.GetField("updated_at"), DateTime.UtcNow.ToString("o"));
            monolithEntity.Set(monolithSchema.GetField("updated_by"), doc.Application.Username);
            monolithDataStorage.SetEntity(monolithEntity);
            transaction.Commit();
        }
    }

    /// <summary>
    /// Получает информацию о связи Site Designer для множества элементов Revit.
    /// Открывает одну транзакцию для выполнения операций чтения, если она не передана.
    /// </summary>
    /// <param name="doc">Документ Revit</param>
    /// <param name="elementIds">Список ID элементов Revit</param>
    /// <returns>Словарь с информацией о связи для найденных элементов</returns>
    public static Dictionary<ElementId, CameraItemInfo> ReadCameraItems(UIDocument uidoc, List<ElementId> elementIds, Transaction transaction)
    {
        // Returns a record for each id whose element exists and carries a link record, and ids are
        // de-duplicated first. A passed transaction only signals that one is already open; it is
        // not started, committed or rolled back here.
        Dictionary<ElementId, CameraItemInfo> items = new Dictionary<ElementId, CameraItemInfo>();
        
        try
        {
            Schema? schema = null;
            if (transaction != null)
            {
                schema = GetOrCreateSchema(uidoc.Document, out bool newSchema);
            }
            else
            {
                // Открываем транзакцию только если она не передана
                using (Transaction tempTransaction = new Transaction(uidoc.Document, "Read Site Designer Link Info"))
                {
                    tempTransaction.Start();
                    bool newSchema = false;
                    schema = GetOrCreateSchema(uidoc.Document, out newSchema);
                    // The temporary transaction is committed only when the schema was just
                    // registered, so a read on a document that already has the schema is rolled
                    // back.
                    if (newSchema)
                    {
                        tempTransaction.Commit();
                    }
                    else
                    {
                        tempTransaction.RollBack();
                    }
                }
            }

            foreach (ElementId elementId in elementIds.Distinct())
            {
                Element element = uidoc.Document.GetElement(elementId);
                if (element != null)
                {
                    Entity entity = null;
                    try
                    {
                        // Any exception from GetEntity skips just that element.
                        entity = element.GetEntity(schema);
                    }
                    catch
                    {
                        continue;
                    }
                    // An entity with no Schema is treated as no record for this element.
                    if (entity?.Schema == null)
                    {
                        continue;
                    }

                    string json = entity.Get<string>(schema.GetField("Site_Designer_Info"));
                    CameraItemInfo? linkInfo = CameraItemInfo.FromJson(json);
                    // Add throws on a repeated key, which Distinct rules out. Any exception in the
                    // loop ends it, and the entries gathered so far are returned.
                    items.Add(elementId, linkInfo);
                }
            }
        }
        catch (Exception)
        {
        }

        return items;
    }

    public static CameraItemInfo? ReadCameraItem(UIDocument uidoc, ElementId elementId)
    {
        // Reads one element's link record inside a transaction that is rolled back on every path.
        // A missing element makes GetEntity throw, the inner catch absorbs it, and the method
        // returns null, as it does for no record or any other error.
        CameraItemInfo? result = null;
        try
        {
            Element element = uidoc.Document.GetElement(elementId);
            using (Transaction transaction = new Transaction(uidoc.Document, "Read Site Designer Link Info"))
            {
                transaction.Start();
                Schema schema = GetOrCreateSchema(uidoc.Document);


                Entity entity = null;
                try
                {
                    entity = element.GetEntity(schema);
                }
                catch
                {
                }

                if (entity?.Schema == null)
                {
                    transaction.RollBack();
                    return null;
                }

                string json = entity.Get<string>(schema.GetField("Site_Designer_Info"));
                result = CameraItemInfo.FromJson(json);

                transaction.RollBack();
            }
        }
        catch (Exception)
        {
            // Возвращаем null при ошибке
        }

        return result;
    }
    public static void WriteCameraItem(Document doc, Schema linkSchema, ElementId elementId, string linkId)
    {
        // Passes null for the parent link id and item type, so a stored record carrying either
        // value counts as changed and is replaced.
        WriteCameraItem(doc, linkSchema, elementId, linkId, null, null);
    }

    public static void WriteCameraItem(Document doc, Schema linkSchema, ElementId elementId, string linkId,
    string? parentLinkId,
    string? itemType)
    {
        // SetEntity changes the element, so a transaction must be open; SaveSettingsToDocument
        // calls this inside its own. An exception is caught here, so one failing element does not
        // stop the caller's loop.
        try
        {
            if (elementId != default(ElementId))
            {
                Element element = doc.GetElement(elementId);
                if (element != null)
                {
                    Entity existingEntity = element.GetEntity(linkSchema);
                    Schema existingSchema = null;
                    if (existingEntity != null)
                    {
                        existingSchema = existingEntity.Schema;
                    }

                    if (existingSchema != null)
                    {
                        // Проверяем, соответствует ли существующая информация переданным параметрам
                        string existingJson = existingEntity.Get<string>(linkSchema.GetField("Site_Designer_Info"));
                        CameraItemInfo? existingInfo = CameraItemInfo.FromJson(existingJson);

                        // The write is skipped only when all four stored values match, including
                        // the element's own id. E.g. a record storing ElementId 100 on an element
                        // whose id is now 200 is rewritten with 200.
                        if (existingInfo != null &&
                            existingInfo.SiteDesignerLinkId == linkId &&
                            existingInfo.ParentLinkId == parentLinkId &&
                            existingInfo.ItemType == itemType &&
                            existingInfo.ElementId == element.Id.Value
                        )
                        {
                            // Информация уже актуальна
                            return;
                        }
                    }

                    CameraItemInfo linkInfo = new CameraItemInfo()
                    {
                        SiteDesignerLinkId = linkId,
                        ParentLinkId = parentLinkId,
                        ItemType = itemType,
                        ElementId = element.Id.Value
                    };
                    // A fresh entity replaces any existing one for this schema, so no old field
                    // values carry over.
                    Entity entity = new Entity(linkSchema);
                    Field jsonSchemaField = linkSchema.GetField("Site_Designer_Info");
                    entity.Set(jsonSchemaField, linkInfo.ToJsonString(JsonFormat.PrettyTabbed));

                    element.SetEntity(entity);
                }
            }
        }
        catch (Exception)
        {
        }
    }
}

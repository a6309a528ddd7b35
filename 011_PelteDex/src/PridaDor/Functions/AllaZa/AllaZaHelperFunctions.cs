/*
 * Stores and reads camera and project settings as JSON text in Revit extensible storage, using two
 * schemas that are looked up by fixed GUIDs and created on demand inside a SubTransaction. The
 * read methods open a transaction only so that schema creation is possible, then roll it back.
 * Saving writes each element's link id and then the project JSON, both in a single transaction.
 * Other helpers pick a product and load its family file, choose family symbols by an id parameter
 * or an environment name, convert between degrees and meters on a sphere of radius 6378137 m, and
 * export a cropped view to a temporary PNG that is returned as base64 text.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using PelteDex.PridaDor.Functions.AllaZa.Classes;
using PelteDex.PridaDor.Functions.AllaZa.Classes.CameraItemInfo;
using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
using CalviRix.Class;
using CalviRix.Class.Extensions;
using TelnoBex.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace PelteDex.PridaDor.Functions.AllaZa
{
    /// <summary>
    /// A class to contain the common functions that are used throughout the workflow.
    /// </summary>
    internal static class AllaZaHelperFunctions
    {
        /// <summary>
        /// Looks the project schema up by its GUID and builds it only when absent. It has one
        /// string field named like the schema, with read and write access set to vendor level.
        /// Creation uses a SubTransaction, which Revit only allows inside an open Transaction, so
        /// callers must already have one started. If no transaction is open, or anything else
        /// fails, the method returns null.
        /// </summary>
        private static Schema GetProjectSchema(Document doc)
        {
            Schema schema = default;
            var guid = new Guid("1FEAA119-024F-407E-8AD5-387BD1909A12");
            schema = global::Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(guid);
            if (schema == null)
            {
                try
                {
                    using (SubTransaction subTransaction = new SubTransaction(doc))
                    {
                        subTransaction.Start();

                        // The builder uses the same GUID as the lookup above, so later lookups
                        // find the schema built here.
                        SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid("1FEAA119-024F-407E-8AD5-387BD1909A12"));

                        schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
                        schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
                        schemaBuilder.SetVendorId("AXIS");
                        schemaBuilder.SetSchemaName("axis_project_data_schema");

                        // The field name matches the schema name, and every reader and writer
                        // passes this same string to GetField or Get.
                        FieldBuilder fb = schemaBuilder.AddSimpleField("axis_project_data_schema", typeof(string));
                        fb.SetDocumentation("JSON text of allaza project level settings that are saved to the project information.");
                        schema = schemaBuilder.Finish();

                        _ = subTransaction.Commit();
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return schema;
        }

        /// <summary>
        /// Uses the same look-up-or-create pattern for per-element camera settings, with its own
        /// GUID and field name. It is public because callers pass the schema into
        /// UpdateElementSettingLink. It returns null on failure, including when no transaction is
        /// open.
        /// </summary>
        public static Schema GetElementSchema(Document doc)
        {
            Schema schema = default;
            var guid = new Guid("D27AAACE-9EBE-4D8F-AD16-6DC21646B313");
            schema = global::Autodesk.Revit.DB.ExtensibleStorage.Schema.Lookup(guid);
            if (schema == null)
            {
                try
                {
                    using (SubTransaction subTransaction = new SubTransaction(doc))
                    {
                        subTransaction.Start();
                        SchemaBuilder schemaBuilder = new SchemaBuilder(new Guid("D27AAACE-9EBE-4D8F-AD16-6DC21646B313"));

                        schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
                        schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);
                        schemaBuilder.SetVendorId("AXIS");
                        schemaBuilder.SetSchemaName("axis_element_settings_schema");

                        FieldBuilder fb = schemaBuilder.AddSimpleField("axis_element_settings_schema", typeof(string));
                        fb.SetDocumentation("JSON text of allaza project level settings that are saved to the project information.");
                        schema = schemaBuilder.Finish();
                        _ = subTransaction.Commit();
                    }
                }
                catch (Exception)
                {
                    return null;
                }
            }
            return schema;
        }

        /// <summary>
        /// Returns the camera settings from the given element ids (which should be cameras).
        /// </summary>
        public static Dictionary<ElementId, CameraItemInfo> GetCameraSettings(UIDocument uidoc, List<ElementId> elementIds, Transaction trans)
        {
            // Ids are de-duplicated, and ids with no element or no stored entity are skipped, so
            // the result can hold fewer entries than the input. An exception outside the
            // per-element GetEntity catch ends the loop, and the entries collected so far are
            // returned.
            Dictionary<ElementId, CameraItemInfo> elementSettings = new Dictionary<ElementId, CameraItemInfo>();

            try
            {
                // If the schema is missing and cannot be built, GetEntity fails for every element,
                // each one is skipped, and the dictionary comes back empty.
                Schema schema = GetElementSchema(uidoc.Document);
                foreach (ElementId elementId in elementIds.Distinct())
                {
                    if (null == elementSettings)
                    {
                        elementSettings = new Dictionary<ElementId, CameraItemInfo>();
                    }

                    Element e = uidoc.Document.GetElement(elementId);
                    if (null != e)
                    {
                        Entity entity = null;
                        try
                        {
                            // Wrapping GetEntity makes an element that cannot yield an entity
                            // count as having no settings, rather than stopping the remaining ids.
                            entity = e.GetEntity(schema);
                        }
                        catch (Exception)
                        {
                        }

                        // An element with no data under this schema yields an entity without a
                        // schema, so this check covers both that case and a failed lookup.
                        if (null == entity?.Schema)
                        {
                            // could not find settings in that element
                            continue;
                        }

                        string json = entity.Get<string>(schema.GetField("axis_element_settings_schema"));
                        CameraItemInfo elementSetting = CameraItemInfo.FromJson(json);
                        // Add would throw on a repeated key, which the Distinct call above rules
                        // out.
                        elementSettings.Add(elementId, elementSetting);
                    }
                }
            }
            catch (Exception)
            {
            }

            return elementSettings;
        }

        /// <summary>
        /// Returns the camera settings from the given element id (which should be a camera).
        /// </summary>
        public static CameraItemInfo GetCameraSettings(UIDocument uidoc, ElementId elementId)
        {
            // Returns null when the element has no stored settings, when the id resolves to no
            // element, or when any step throws.
            CameraItemInfo elementSetting = null;

            try
            {
                Element e = uidoc.Document.GetElement(elementId);
                // The transaction exists only so GetElementSchema can start its SubTransaction if
                // the schema must be created. It is rolled back on every path, leaving the
                // document unchanged.
                using (Transaction trans = new Transaction(uidoc.Document, "Get Axis Camera Settings"))
                {
                    trans.Start();
                    Schema schema = GetElementSchema(uidoc.Document);
                    Entity entity = null;
                    try
                    {
                        entity = e.GetEntity(schema);
                    }
                    catch (Exception)
                    {
                    }

                    if (null == entity?.Schema)
                    {
                        // could not find settings in that element
                        trans.RollBack();
                        return null;
                    }

                    string elementSettingJson = entity.Get<string>(schema.GetField("axis_element_settings_schema"));
                    elementSetting = CameraItemInfo.FromJson(elementSettingJson);

                    _ = trans.RollBack();  // roll back, we never changed it
                }
            }
            catch (Exception)
            {
            }

            return elementSetting;
        }

        /// <summary>
        /// Updates the element for the given element id to include the schema and to include
        /// the new linkedId provided.
        /// </summary>
        public static void UpdateElementSettingLink(Document document, Schema schema, ElementId elementId, string newLinkedId)
        {
            // Expects an open transaction, because SetEntity modifies the element. A null id or a
            // missing element returns silently, and every exception is swallowed.
            try
            {
                if (elementId is null)
                {
                    return;
                }

                Element e = document.GetElement(elementId);
                if (e is null)
                {
                    return;
                }

                Entity entity = e.GetEntity(schema);

                // The element is left untouched only when it already stores this same link id. Any
                // other state, including having no entity at all, leads to a write.
                if (entity != null && entity.Schema != null)
                {
                    CameraItemInfo itemSetting = CameraItemInfo.FromJson(entity.Get<string>("axis_element_settings_schema"));

                    if (itemSetting != null)
                    {
                        if (itemSetting.SiteDesignerLinkId == newLinkedId)
                        {
                            return;
                        }
                    }
                }

                // because we found an element in the item settings, update it.
                CameraItemInfo itemInfo = new CameraItemInfo()
                {
                    SiteDesignerLinkId = newLinkedId
                };

                // The new entity holds a fresh CameraItemInfo carrying only the link id, so other
                // values in the element's previous JSON are replaced, not merged. For example, an
                // element storing link "A" with other settings ends up storing JSON for link "B"
                // alone.
                Entity newEntity = new Entity(schema);
                Field schemaField = schema.GetField("axis_element_settings_schema");
                if (itemInfo == null)
                {
                    newEntity.Clear(schemaField);
                }
                else
                {
                    newEntity.Set<string>(schemaField, itemInfo?.ToJsonString(JsonFormat.PrettyTabbed));
                }
                // SetEntity replaces whatever entity the element held for this schema.
                e.SetEntity(newEntity);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Erases the project and element level schemas together with all their entities.
        /// </summary>
        public static void ClearCameraSettings(UIDocument uidoc)
        {
            // Both schemas are fetched inside the transaction, which may first create them so
            // there is something to erase. If either getter returns null or an erase fails, the
            // rollback undoes both erasures together.
            using (Transaction trans = new Transaction(uidoc.Document, "Delete Site Designer Camera Settings Schema"))
            {
                try
                {
                    _ = trans.Start();
                    Schema elementSchema = GetElementSchema(uidoc.Document);
                    Schema projectSchema = GetProjectSchema(uidoc.Document);

                    uidoc.Document.EraseSchemaAndAllEntities(elementSchema);
                    uidoc.Document.EraseSchemaAndAllEntities(projectSchema);

                    _ = trans.Commit();
                }
                catch (Exception)
                {
                    // eat the exception, no longer need these schemas which is why we started this all first.
                    _ = trans.RollBack();
                }
            }
        }

        /// <summary>
        /// Saves all the project level schemas.
        /// </summary>
        public static void SaveProjectSettings(UIDocument uidoc, SiteDesignerSettings settings)
        {
            // Everything runs in one transaction: element link ids are written first, then the
            // project JSON. Either both are kept, or, if anything throws before Commit, disposing
            // the uncommitted transaction rolls both back.
            try
            {
                using (Transaction trans = new Transaction(uidoc.Document, "Save Site Designer Project"))
                {
                    _ = trans.Start();
                    Schema elementSchema = GetElementSchema(uidoc.Document);

                    // update ID links before we save the settings json.
                    if (settings?.Settings?.items?.All != null)
                    {
                        foreach (SettingsItem item in settings.Settings.items.All)
                        {
                            if (item.ElementId.HasValue)
                            {
                                // The stored element id is narrowed to int to build the ElementId.
                                ElementId eId = new ElementId((int)item.ElementId.Value);
                                // Each element receives the linkedId of its settings item.
                                // Elements already holding that id are not rewritten.
                                UpdateElementSettingLink(uidoc.Document, elementSchema, eId, item.linkedId);
                            }
                        }
                    }

                    Schema schema = GetProjectSchema(uidoc.Document);
                    Entity entity = new Entity(schema);
                    Field schemaField = schema.GetField("axis_project_data_schema");
                    // With null settings the field is cleared instead of set, but the project
                    // entity is still overwritten below.
                    if (settings == null)
                    {
                        entity.Clear(schemaField);
                    }
                    else
                    {
                        entity.Set<string>(
                            schemaField,
                            settings?.ToJsonString(JsonFormat.PrettyTabbed));
                    }

                    // Project information carries the single project-level entity, and each save
                    // replaces it whole.
                    uidoc.Document.ProjectInformation.SetEntity(entity);

                    _ = trans.Commit();
                }
            }
            catch (Exception)
            {
                // saving settings is not really a critical thing, if we can't really save the settings
                // it makes it so you can't use the tool.  This should never really happen, unless we
                // have some sort of bug that creates an exception for the Entity / Schema reading.
            }
        }

        /// <summary>
        /// Finds the family(s) to load from local file location or list of product newss
        /// </summary>
        public static List<FamilySymbol> LoadCameraAccessoryFamily(
            UIDocument uidoc,
            List<ProductNew> products,
            List<ProductNew> allProducts, string productSystem, SettingsItem settingsItem)
        {
            // The product is searched in four steps, stopping at the first hit: the given list by
            // id and system (case-insensitive), then the given list by id alone, then the full
            // list by id and system, then the full list by id alone. For example, a product whose
            // id matches but whose system differs is still found at the second step.
            ProductNew productNew = products.Where(
                f => f.Id == settingsItem.piaId &&
                f.ProductSystem.ToLower() == productSystem.ToLower()).FirstOrDefault();

            List<FamilySymbol> result = new List<FamilySymbol>();
            if (productNew == null)
            {
                productNew = products.Where(
                    f => f.Id == settingsItem.piaId).FirstOrDefault();
            }

            if (null == productNew)
            {
                productNew = allProducts.Where(
                    f => f.Id == settingsItem.piaId &&
                    f.ProductSystem.ToLower() == productSystem.ToLower()).FirstOrDefault();

                if (null == productNew)
                {
                    productNew = allProducts.Where(
                        f => f.Id == settingsItem.piaId).FirstOrDefault();
                }

                if (null == productNew)
                {
                    return result;
                }

                // A product found only in the full list gets its Files rebuilt from productSystem.
                // For productSystem "Pole", the rfa entry ends in "c_Site_Designer_Pole.rfa" under
                // the camera parts folder, with a .txt of the same stem. The file name uses the
                // product name with a fixed prefix removed.
                string shortName = productNew.Name.Replace("AXIS ", string.Empty);
                productNew.Files = new Files()
                {
                    Filename = @"AXIS " + shortName + @"_Site_Designer.rfa",
                    Rfa = @"\Axis_CameraParts\c_Site_Designer_" + productSystem + @".rfa",
                    Txt = @"\Axis_CameraParts\c_Site_Designer_" + productSystem + @".txt",
                    File = @"\Axis_CameraParts\c_Site_Designer_" + productSystem + @".rfa"
                };
            }

            List<System.IO.FileInfo> local = productNew.GetLocalFile();

            // Loading happens only when more than one local file is returned. With one file or
            // none, the method returns an empty list.
            if (local != null && local.Count > 1)
            {
                // The first file with an .rfa extension is loaded. The .txt match is looked up
                // alongside it.
                var fileInfo = local.Where(f => f.Extension.ToLower().Contains(".rfa")).FirstOrDefault();
                var txtFile = local.Where(f => f.Extension.ToLower().Contains(".txt")).FirstOrDefault();

                Family family = null;
                FamilyLoadOptions loadOptions = new FamilyLoadOptions();
                // LoadFamily returns false and no family when the family is already loaded and
                // unchanged; the loaded family named after the file is used then.
                bool success = uidoc.Document.LoadFamily(fileInfo.FullName, loadOptions, out family);
                if (!success || null == family)
                    family = new FilteredElementCollector(uidoc.Document).OfClass(typeof(Family)).Cast<Family>()
                        .FirstOrDefault(f => f.Name == Path.GetFileNameWithoutExtension(fileInfo.FullName));
                if (null == family)
                {
                    return result;
                }

                // Each non-null symbol is checked in family order, and the first one becomes the
                // fallback.
                result = new List<FamilySymbol>();
                FamilySymbol fallbackSymbol = null;
                foreach (ElementId id in family.GetFamilySymbolIds())
                {
                    FamilySymbol fs = uidoc.Document.GetElement(id) as FamilySymbol;
                    if (null == fs)
                    {
                        continue;
                    }

                    if (null == fallbackSymbol)
                    {
                        fallbackSymbol = fs;
                    }

                    if (null == settingsItem.environment)
                    {
                        // With no environment, the loop stops after the first symbol and result
                        // stays empty, so only that first symbol is returned below.
                        break;
                    }

                    // A symbol is kept when its text parameter parses as a long equal to the
                    // environment's id. For example, with symbols whose values are "10" and "20"
                    // and an environment id of 20, the result holds only the second symbol.
                    // Symbols without the parameter, or with non-numeric text, are skipped.
                    string parameterName = "PIA_ID";
                    var hasParam = HelperFunctions.CheckForParameter(parameterName, fs.ParametersMap);
                    if (hasParam)
                    {
                        string piaIdText = fs.LookupParameter(parameterName).AsString();
                        long piaId = 0;
                        bool hasValue = long.TryParse(piaIdText, out piaId);
                        if (hasValue)
                        {
                            if (settingsItem.environment.piaId == piaId)
                            {
                                fallbackSymbol = fs;
                                result.Add(fs);
                                continue;
                            }
                        }
                    }
                }

                // With no symbols at all, fallbackSymbol stays null, so the list holds a single null
                // entry.
                if (result.Count() == 0)
                {
                    result.Add(fallbackSymbol);
                }
                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Finds the family symbol for the settings item by checking the environment information
        /// associated with it and matching the element.
        /// </summary>
        public static FamilySymbol FindMatchingFamilySymbol(SettingsItem settingsItem, List<FamilySymbol> fams)
        {
            // Chooses the first symbol whose lowercased name contains the environment name,
            // lowercased. For example, "Outdoor" matches a symbol named "Cam-OUTDOOR-2". With no
            // environment name, or no match, the first symbol is used, and First throws on an
            // empty list.
            FamilySymbol fs = null;
            if (null == settingsItem?.environment?.name)
            {
                fs = fams.First();
            }
            else
            {
                // older match solution, made to work better with unknown environments.
                var nameMatches = fams.Where(f => f.Name.ToLower().Contains(settingsItem?.environment?.name?.ToLower())).ToList();

                FamilySymbol fsResult = fams.Where(f => f.Name.ToLower().Contains(
                    settingsItem?.environment?.name?.ToLower())).FirstOrDefault();
                if (null != fsResult)
                {
                    fs = fsResult;
                }
                else
                {
                    fs = fams.First();
                }
            }

            return fs;
        }

        /// <summary>
        /// Sets the symbol of the given instance to the family symbol that matches the
        /// environment information of the settings item.
        /// </summary>
        public static void SetCameraFamilySubCompFamilySymbol(
            SettingsItem settingsItem,
            FamilyInstance fi,
            List<FamilySymbol> fams)
        {
            // Assigning Symbol changes the document, so a transaction must be open. A null
            // instance returns without change, and a single-symbol list is used regardless of its
            // name.
            FamilySymbol fs = FindMatchingFamilySymbol(settingsItem, fams);

            if (null == fs)
            {
                return;
            }

            if (null == fi)
            {
                return;
            }

            if (fams.Count == 1)
            {
                fi.Symbol = fams.First();
            }
            else
            {
                if (null != fs)
                {
                    fi.Symbol = fs;
                }
                else
                {
                    fi.Symbol = fams.First();
                }
            }
        }

        /// <summary>
        /// Creates a family instance in the active view from the family symbol that matches the
        /// environment information of the settings item.
        /// </summary>
        public static FamilyInstance CreateCameraFamilySubCompFamilyInstance(
            UIDocument uidoc,
            SettingsItem settingsItem,
            XYZ pt,
            List<FamilySymbol> fams)
        {
            // Uses the overload that places the instance in the active view, and it needs an open
            // transaction. The symbol comes from the same name matching as
            // FindMatchingFamilySymbol.
            FamilySymbol fs = FindMatchingFamilySymbol(settingsItem, fams);

            if (null == fs)
            {
                return null;
            }

            return uidoc.Document.FamilyCreate.NewFamilyInstance(pt, fs, uidoc.ActiveView);
        }

        /// <summary>
        /// Sets the nested accessory type parameter of the camera symbol to the family type
        /// that matches the given accessory.
        /// </summary>
        private static void SetAccessoryMountAssociatedFilesToInstance(UIDocument uidoc, Family family, AxisCamera camera, string relationType, Accessory accessory)
        {
            // Each of the four known relation types selects a parameter name on the camera's
            // symbol and the camera's current id for that relation. An unknown type keeps the
            // constant name and an id of 0, so a null accessory then changes nothing.
            string federatedType = HelperFunctions.MountingType;
            int? type = 0;

            switch (relationType)
            {
                case HelperFunctions.MountingType:
                    federatedType = "MountingMountPIA";
                    type = camera?.MountingTypePIA;
                    break;

                case HelperFunctions.HousingAccessoryType:
                    federatedType = "HousingAccessoryPIA";
                    type = camera?.HousingAccessoriesTypePIA;
                    break;

                case HelperFunctions.MountingAccessoryType:
                    federatedType = "MountingAccessoryPIA";
                    type = camera?.MountingAccessoriesTypePIA;
                    break;

                case HelperFunctions.AccessoryType:
                    federatedType = "AccessoryMountPIA";
                    type = camera?.AccessoriesTypePIA;
                    break;

                default:
                    break;
            }

            // With no accessory and a non-zero current id, the parameter is pointed at a type
            // named "not-attached". If that type is missing, it is created by duplicating the
            // family's first type.
            if (accessory is null)
            {
                if (type.HasValue && type != 0)
                {
                    // Unlike the other branch, typeParameter is not null-checked here, so a missing
                    // parameter throws at Set.
                    Parameter typeParameter = camera.FamilySymbol.LookupParameter(federatedType);
                    FamilySymbol matchingSymbol = null;
                    FamilySymbol firstSymbol = null;
                    foreach (ElementId id in family.GetFamilySymbolIds())
                    {
                        FamilySymbol fs = uidoc.Document.GetElement(id) as FamilySymbol;
                        if (null == firstSymbol)
                        {
                            firstSymbol = fs;
                        }

                        if (fs.Name == "not-attached")
                        {
                            matchingSymbol = fs;
                            break;
                        }
                    }
                    if (null == matchingSymbol && null != firstSymbol)
                    {
                        matchingSymbol = firstSymbol.Duplicate("not-attached") as FamilySymbol;
                    }
                    if (null != matchingSymbol)
                    {
                        typeParameter.Set(matchingSymbol.Id);
                    }
                }
            }
            else
            {
                // Nothing is done when the accessory's id already equals the camera's current id
                // for this relation.
                if (accessory.piaId != type)
                {
                    Parameter typeParameter = camera.FamilySymbol.LookupParameter(federatedType);
                    if (null != typeParameter)
                    {
                        FamilySymbol matchingSymbol = null;
                        FamilySymbol firstSymbol = null;
                        foreach (ElementId id in family.GetFamilySymbolIds())
                        {
                            FamilySymbol fs = uidoc.Document.GetElement(id) as FamilySymbol;
                            if (null == firstSymbol)
                            {
                                firstSymbol = fs;
                            }

                            // Types are matched by a name equal to the decimal id, so piaId 4521
                            // looks for a type named "4521".
                            if (fs.Name == accessory.piaId.ToString())
                            {
                                matchingSymbol = fs;
                                break;
                            }
                        }

                        if (null == matchingSymbol && null != firstSymbol)
                        {
                            // Duplicate copies the first type under the id's name, so a later call
                            // finds it by name. Like Set, it needs an open transaction.
                            matchingSymbol = firstSymbol.Duplicate(accessory.piaId.ToString()) as FamilySymbol;
                        }

                        if (null != matchingSymbol)
                        {
                            typeParameter.Set(matchingSymbol.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the project level settings.
        /// </summary>
        internal static SiteDesignerSettings GetProjectSettings(UIDocument uidoc)
        {
            // Uses the same roll-back-only transaction as the camera reader. Returning early from
            // inside the using disposes the uncommitted transaction, which rolls it back. Any
            // exception yields null.
            SiteDesignerSettings settings = null;
            try
            {
                using (Transaction trans = new Transaction(uidoc.Document, "Get Axis Camera Settings"))
                {
                    _ = trans.Start();
                    Schema schema = GetProjectSchema(uidoc.Document);

                    if (schema == null)
                    {
                        return null;
                    }

                    Entity entity = null;
                    try
                    {
                        entity = uidoc.Document.ProjectInformation.GetEntity(schema);
                    }
                    catch (Exception)
                    {
                    }

                    if (entity?.Schema == null)
                    {
                        // could not find settings in that element
                        _ = trans.RollBack();
                        return null;
                    }

                    // The project JSON is read from the same field name that SaveProjectSettings
                    // writes.
                    string settingJson = entity.Get<string>(schema.GetField("axis_project_data_schema"));

                    settings = SiteDesignerSettings.FromJson(settingJson);

                    _ = trans.RollBack();
                }
            }
            catch (Exception)
            {
                // no need to error about settings
            }

            return settings;
        }

        /// <summary>
        /// Returns the great-circle distance in meters between two points given in decimal degrees,
        /// on a sphere of radius 6378137 m. For example, points one degree of latitude apart on one
        /// meridian give about 0.0174533 rad, or roughly 111319 m.
        /// </summary>
        public static double HaversineDistanceLatLong(double lat1, double long1, double lat2, double long2)
        {
            double rlat1 = Deg2rad(lat1);
            double rlong1 = Deg2rad(long1);
            double rlat2 = Deg2rad(lat2);
            double rlong2 = Deg2rad(long2);
            double dlat = rlat2 - rlat1;
            double dlon = rlong2 - rlong1;

            // Haversine formula
            double a = Math.Sin(dlat / 2) * Math.Sin(dlat / 2) +
                    Math.Cos(rlat1) * Math.Cos(rlat2) *
                    Math.Sin(dlon / 2) * Math.Sin(dlon / 2);
            // The atan2 form keeps the angle accurate for both very close and nearly opposite
            // points.
            double c = 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
            return 6378137 * c;
        }

        /// <summary>
        /// Moves a latitude north by the given meters, or south for negative meters. For example,
        /// 1000 m from latitude 0 adds 1000/6378137 ≈ 1.568e-4 rad, about 0.008983 degrees.
        /// </summary>
        public static double DDEG2DegreeLat(double degree, double meter)
        {
            double rlat1 = Deg2rad(degree);
            double rlat2 = rlat1 + (meter / 6378137);
            return Rad2ddeg(rlat2);
        }

        /// <summary>
        /// A meter of longitude spans more degrees away from the equator, hence the division by
        /// cos(latitude). At latitude 60 the cosine is 0.5, so 1000 m shifts the longitude by about
        /// 0.01797 degrees. Near the poles the divisor approaches zero and the shift grows without
        /// bound.
        /// </summary>
        public static double DDEG2DegreeLong(double degrees, double latitudeDegrees, double meter)
        {
            double latitude = Deg2rad(latitudeDegrees);
            double rlong1 = Deg2rad(degrees);

            double rlong2 = rlong1 + (meter / (6378137 * Math.Cos(latitude)));
            return Rad2ddeg(rlong2);
        }

        /// <summary>
        /// The result is signed: going from latitude 10 to latitude 9 gives about -111319 m.
        /// </summary>
        public static double DdegToM(double startLatitude, double endLatitude)
        {
            double lat1 = Deg2rad(startLatitude);
            double lat2 = Deg2rad(endLatitude);

            return 6378137 * (lat2 - lat1);
        }

        /// <summary>
        /// Converts the longitude difference, scaled by the cosine of the latitude, to meters. From
        /// 0 to 1 degree at latitude 60 this gives about 55660 m. Longitudes are subtracted as
        /// given, with no wrap at ±180 degrees, and the result equals DdegToMLong up to rounding.
        /// </summary>
        public static double DdegDeltaToMLong(double startLongitude, double endLongitude, double latitude)
        {
            double lat1 = Deg2rad(latitude);
            double delta = Deg2rad(endLongitude - startLongitude);
            return 6378137 * delta * Math.Cos(lat1);
        }

        public static double DdegToMLong(double startLongitude, double endLongitude, double latitude)
        {
            double lat1 = Deg2rad(latitude);
            double long1 = Deg2rad(startLongitude);
            double long2 = Deg2rad(endLongitude);
            return (long2 - long1) * (6378137 * Math.Cos(lat1));
        }

        private static double Deg2rad(double degrees)
        {
            double radians = degrees * Math.PI / 180d;
            return radians;
        }

        private static double Rad2ddeg(double radians)
        {
            double degrees = radians * 180d / Math.PI;
            return degrees;
        }

        private static string RenderImageView(UIDocument uidoc, View viewToRender, BoundingBoxXYZ bb, ImageExportOptions options, ImageFormat imageFormat, out Size size, List<Category> hiddenCategories, bool hideAnnotationCategories, List<Category> validCategories)
        {
            // Returns an empty string and a default size when no exported file exists. Otherwise
            // the image is converted, and the temporary file is deleted so exports do not pile up.
            size = default;
            System.IO.FileInfo file = RenderViewImage(uidoc, viewToRender, bb, options, hiddenCategories, hideAnnotationCategories, validCategories);
            string result;
            if (!file.Exists)
            {
                result = string.Empty;
            }
            else
            {
                result = ConvertImageToBase64(file.FullName, imageFormat, out size);
                if (file.Exists)
                {
                    file.Delete();
                }
            }
            return result;
        }

        private static System.IO.FileInfo RenderViewImage(UIDocument uidoc, View viewToRender, BoundingBoxXYZ bb, ImageExportOptions options, List<Category> hiddenCategories, bool hideAnnotationCategories, List<Category> validCategories)
        {
            // Exports go to the system temp folder, which is created if it is absent.
            string path = Path.GetTempPath();
            DirectoryInfo tempDirectory = new DirectoryInfo(path);
            if (!tempDirectory.Exists)
            {
                tempDirectory.Create();
            }
            // The view to render is made active before any changes are applied to it.
            uidoc.ActiveView = viewToRender;
            if (hideAnnotationCategories)
            {
                // The caller's hiddenCategories list is extended in place with every annotation
                // category, so the caller sees the added entries.
                hiddenCategories.AddRange(uidoc.Document.GetAllAnnotationCategories());
                foreach (Category validCategory in validCategories)
                {
                    // Categories are compared by integer id, not by reference, so a valid category
                    // is removed even when it is a different Category object for the same id.
                    Category category = hiddenCategories.Where(f => f.Id.IntegerValue == validCategory.Id.IntegerValue).FirstOrDefault();
                    if (category == null)
                    {
                        continue;
                    }
                    hiddenCategories.Remove(category);
                }
            }
            using (Transaction trans = new Transaction(uidoc.Document, "Rendered Image Export"))
            {
                _ = trans.Start();
                // Categories are hidden only inside temporary view properties mode. When the view
                // cannot enter that mode, nothing is hidden.
                if (viewToRender.CanEnableTemporaryViewPropertiesMode())
                {
                    _ = viewToRender.EnableTemporaryViewPropertiesMode(viewToRender.Id);
                    foreach (Category category in hiddenCategories)
                    {
                        if (category != null && viewToRender.CanCategoryBeHidden(category.Id))
                        {
                            viewToRender.SetCategoryHidden(category.Id, true);
                        }
                    }
                }
                viewToRender.CropBoxActive = true;
                viewToRender.CropBoxVisible = true;
                viewToRender.CropBox = bb;
                ViewCropRegionShapeManager cropShapeManager = viewToRender.GetCropRegionShapeManager();
                try
                {
                    // Any existing crop shape is removed before the rectangle is set, and a
                    // failure to remove it is ignored.
                    _ = cropShapeManager.RemoveCropRegionShape();
                }
                catch
                {
                }
                List<Curve> curves = new List<Curve>();
                // The four lines run (min,min) to (max,min) to (max,max) to (min,max) and back,
                // all at bb.Min.Z. This forms the closed loop that CurveLoop.Create and
                // SetCropShape require.
                Autodesk.Revit.DB.Line topLeft = Line.CreateBound(new XYZ(bb.Min.X, bb.Min.Y, bb.Min.Z), new XYZ(bb.Max.X, bb.Min.Y, bb.Min.Z));
                Autodesk.Revit.DB.Line topRight = Autodesk.Revit.DB.Line.CreateBound(new Autodesk.Revit.DB.XYZ(bb.Max.X, bb.Min.Y, bb.Min.Z), new Autodesk.Revit.DB.XYZ(bb.Max.X, bb.Max.Y, bb.Min.Z));
                Autodesk.Revit.DB.Line bottom = Autodesk.Revit.DB.Line.CreateBound(new Autodesk.Revit.DB.XYZ(bb.Max.X, bb.Max.Y, bb.Min.Z), new Autodesk.Revit.DB.XYZ(bb.Min.X, bb.Max.Y, bb.Min.Z));
                Autodesk.Revit.DB.Line left = Autodesk.Revit.DB.Line.CreateBound(new Autodesk.Revit.DB.XYZ(bb.Min.X, bb.Max.Y, bb.Min.Z), new Autodesk.Revit.DB.XYZ(bb.Min.X, bb.Min.Y, bb.Min.Z));
                curves.Add(topLeft);
                curves.Add(topRight);
                curves.Add(bottom);
                curves.Add(left);
                CurveLoop newCropShape = Autodesk.Revit.DB.CurveLoop.Create(curves);
                cropShapeManager.SetCropShape(newCropShape);
                List<ElementId> viewIds = new List<ElementId> { viewToRender.Id };

                // The export is limited to this single view and written to the temp folder.
                options.FilePath = path;
                options.ExportRange = Autodesk.Revit.DB.ExportRange.SetOfViews;
                options.SetViewsAndSheets(viewIds);
                uidoc.Document.ExportImage(options);
                // The path is built from Revit's export file name with ".png" appended, so it only
                // points to an existing file when the export produced a PNG.
                string fileName = Autodesk.Revit.DB.ImageExportOptions.GetFileName(uidoc.Document, viewToRender.Id);
                System.IO.FileInfo imageFile = new System.IO.FileInfo(System.IO.Path.Combine(path, $"{fileName}.png"));
                // Rolling back undoes every view change made for the export, while the image
                // already written to disk stays.
                trans.RollBack();
                return imageFile;
            }
        }

        public static bool IsWall(WallType wallType)
        {
            // Returns true only when the wall type's function parameter equals Exterior, so
            // interior, foundation and other functions return false.
            Parameter p = wallType.get_Parameter(BuiltInParameter.FUNCTION_PARAM);
            WallFunction wallFunction = (WallFunction)p.AsInteger();
            return WallFunction.Exterior == wallFunction;
        }

        public static IEnumerable<Element> GetExteriorWalls(
                                               Document doc)
        {
            // The query is lazy: walls are collected and filtered each time the result is
            // enumerated.
            return new Autodesk.Revit.DB.FilteredElementCollector(doc)
                  .OfClass(typeof(Wall))
                  .Cast<Wall>()
                  .Where(wall =>
                  {
                      return IsWall(wall.WallType);
                  });
        }

        /// <summary>
        /// Gets the given file (presumably a png) and converts it to base64 string.
        /// </summary>
        public static string ConvertImageToBase64(string file, ImageFormat imageFormat, out System.Drawing.Size size)
        {
            // Bitmap keeps the source file open until it is disposed. The using blocks release it
            // before RenderImageView deletes the file. The image is re-encoded in the given
            // format, and size receives its pixel dimensions.
            using (MemoryStream ms = new MemoryStream())
            {
                using (Bitmap image = new Bitmap(file))
                {
                    size = image.Size;
                    image.Save(ms, imageFormat);
                    return Convert.ToBase64String(ms.GetBuffer()); //Get Base64
                }
            }
        }

        /// <summary>
        /// Gets the nested family information.
        /// </summary>
        /// <param name="camera">The camera.</param>
        /// <param name="parameterName">Name of the parameter.</param>
        private static void GetNestedFamilyInfo(FamilyInstance camera, string parameterName)
        {
            // Returns at once when the camera's symbol lacks the named parameter.
            Dictionary<ElementId, string> info = new Dictionary<ElementId, string>();
            Parameter parameter = camera.Symbol.LookupParameter(parameterName);
            if (null == parameter)
            {
                return;
            }
            // EditFamily opens a separate family document, which Revit refuses while a transaction
            // is open. It is closed with false, so nothing in it is saved.
            Document familyDocument = camera.Document.EditFamily(camera.Symbol.Family);
            FilteredElementCollector familyCollector = new FilteredElementCollector(familyDocument);
            ElementClassFilter symbolFilter = new ElementClassFilter(typeof(FamilySymbol));
            ElementCategoryFilter categoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
            LogicalAndFilter familySymbolFilter = new LogicalAndFilter(symbolFilter, categoryFilter);
            List<Element> familyElements = familyCollector.WherePasses(familySymbolFilter).ToElements().ToList();
            foreach (Element e in familyCollector)
            {
            }

            familyDocument.Close(false);

            FilteredElementCollector projectCollector = new FilteredElementCollector(camera.Document);
            ElementClassFilter projectSymbolFilter = new ElementClassFilter(typeof(FamilySymbol));
            ElementCategoryFilter projectCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_SecurityDevices);
            LogicalAndFilter projectFilter = new LogicalAndFilter(symbolFilter, categoryFilter);
            List<Element> projectElements = projectCollector.WherePasses(projectFilter).ToElements().ToList();

            foreach (Element e in projectCollector)
            {
            }

            List<ElementId> subIds = camera.GetSubComponentIds().ToList();
            foreach (ElementId id in subIds)
            {
                _ = camera.Document.GetElement(id);
            }

            // The parameter's value is read as an element id and tested for a
            // NestedFamilyTypeReference, the element Revit uses to represent a nested family type
            // offered by a type parameter.
            ElementId refId = camera.Symbol.LookupParameter(parameterName).AsElementId();
            if (camera.Document.GetElement(refId) is NestedFamilyTypeReference reference)
            {
                _ = reference.FamilyName;
                _ = reference.TypeName;

                if (reference.FamilyName != "AXIS P1298-E Box Camera")
                {
                    _ = reference.TypeName;
                }
            }
        }
    }
}

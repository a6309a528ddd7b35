// Part of the stand-in for Autodesk.Revit.DB (not a host type): reads and writes the JSON model file
// behind Application.OpenDocumentFile(path), Document.Save(), Document.SaveAs(path).
//
// Format (all keys optional except "elements"; lengths in feet, angles in radians):
// {
//   "title": "Example",                 document title (default: file name)
//   "isFamilyDocument": false,
//   "units": "Metric",                  display unit system: Metric (default) or Imperial
//   "activeViewId": 3,                  id of the active view
//   "selection": [10, 11],              selected element ids (Document.SelectedElementIds)
//   "projectInformation": { "Project Name": "Demo" },      parameters of ProjectInfo
//   "projectUniqueId": "...",           ProjectInfo's unique id; "projectEntities": its entities
//   "elements": [
//     { "id": 1, "class": "Level", "name": "Level 1", "elevation": 0.0 },
//     { "id": 2, "class": "View3D", "name": "{3D}" },
//     { "id": 3, "class": "ViewPlan", "name": "Level 1", "viewType": "FloorPlan", "levelId": 1, "hidden": [12] },
//     { "id": 10, "class": "FamilyInstance", "category": "OST_SecurityDevices",
//       "family": "Dome Camera", "symbol": "P3245-LVE", "location": [10.0, 5.0, 9.0], "rotation": 0.0,
//       "levelId": 1, "pinned": true, "uniqueId": "...",
//       "parameters": { "Comments": "Lobby", "Height": 2.5, "Count": 3 } }
//   ]
// }
// "class" is the name of an Autodesk.Revit.DB element class (Level, View3D, ViewPlan, Family,
// FamilySymbol, FamilyInstance, ...). A family instance names its family and type: the Family and
// FamilySymbol elements are created for it unless listed (as {"class":"Family","name":..,"category":..}
// and {"class":"FamilySymbol","name":..,"family":..}). Parameter values: a string is a text parameter,
// an integer an integer parameter, a number with a fraction a double parameter; the object form
// { "value": .., "type": "String|Integer|Double|ElementId", "guid": "..", "readOnly": true } gives the rest.
// Extensible-storage entities are kept under "entities": { "<schema guid>": { "<field>": value } }.
// Some classes keep a few keys of their own: ViewFamilyType "viewFamily"/"planViewDirection",
// ElectricalSystem "memberIds"/"baseEquipmentId"/"systemType", DirectShape "applicationId"/
// "applicationDataId", FilledRegionType "foregroundColor"/"backgroundColor" ([r, g, b]), "isMasking",
// FilledRegion "typeId"/"boundaries" (loops of curves: a line [[x, y, z], [x, y, z]], an arc its ends and mid point).
// ViewSchedule "scheduleCategory" (the category it lists, e.g. "OST_SecurityDevices"; left out: a multi-category schedule).
// A family document ("isFamilyDocument": true, also read by Document.LoadFamily) adds
//   "family": { "name": .., "category": .., "placementType": "OneLevelBased" },
//   "familyParameters": [ { "name": .., "type": "Double", "instance": false, "guid": .., "formula": ..,
//                          "associated": [ { "elementId": .., "parameter": .. } ] } ],
//   "familyTypes": [ { "name": .., "values": { "<parameter>": value } } ], "currentType": ..
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    internal static class ModelFile
    {
        internal static void Read(Document doc, string path)
        {
            JObject root;
            using (var reader = new JsonTextReader(new StreamReader(path)) { FloatParseHandling = FloatParseHandling.Double })
                root = JObject.Load(reader);

            doc.Title = (string)root["title"];
            doc.IsFamilyDocument = (bool?)root["isFamilyDocument"] ?? false;
            UnitSystem unitSystem;
            if (Enum.TryParse((string)root["units"], out unitSystem)) doc.SetUnits(new Units(unitSystem));

            var elements = root["elements"] as JArray ?? new JArray();
            // Ids first, so that generated elements do not take listed ids.
            foreach (var item in elements.OfType<JObject>())
                if (item["id"] != null) doc.NextElementId = (long)item["id"] + 1;

            foreach (var item in elements.OfType<JObject>().OrderBy(Rank))
            {
                string className = (string)item["class"] ?? "Element";
                Element e = className == "FamilyInstance" ? ReadInstance(doc, item) : Create(className);
                if (item["id"] != null) e.Id = new ElementId((long)item["id"]);
                // Without a stored unique id the element gets a stable one made from its id.
                e.UniqueId = (string)item["uniqueId"] ?? (item["id"] != null ? "00000000-0000-0000-0000-000000000000-" + ((long)item["id"]).ToString("x8") : null);
                if (item["name"] != null && !(e is FamilyInstance)) e.Name = (string)item["name"];
                BuiltInCategory bic;
                if (Category.TryParse((string)item["category"], out bic)) { if (e is Family readFamily) readFamily.FamilyCategory = new Category(bic); else e.Category = new Category(bic); }
                if (item["levelId"] != null) e.LevelId = new ElementId((long)item["levelId"]);
                if (item["ownerViewId"] != null) e.OwnerViewId = new ElementId((long)item["ownerViewId"]);
                if (item["location"] is JArray p && p.Count == 3)
                    e.Location = new LocationPoint(new XYZ((double)p[0], (double)p[1], (double)p[2]), (double?)item["rotation"] ?? 0.0);
                if (item["pinned"] != null) e.Pinned = (bool)item["pinned"];

                switch (e)
                {
                    case Level level: level.Elevation = (double?)item["elevation"] ?? 0.0; break;
                    case View view:
                        ViewType vt;
                        if (Enum.TryParse((string)item["viewType"], out vt)) view.ViewType = vt;
                        view.IsTemplate = (bool?)item["isTemplate"] ?? false;
                        if (item["scale"] != null) view.Scale = (int)item["scale"];
                        if (item["primaryViewId"] != null) view.primaryViewId = new ElementId((long)item["primaryViewId"]);
                        foreach (var id in (item["hidden"] as JArray ?? new JArray())) view.hiddenIds.Add(new ElementId((long)id));
                        if (view.Category == null) view.Category = new Category(BuiltInCategory.OST_Views);
                        break;
                    case FamilySymbol symbol when item["family"] != null:
                        symbol.FamilyId = FindOrAddFamily(doc, (string)item["family"], symbol.Category).Id;
                        if (symbol.Category == null) symbol.Category = symbol.Family?.FamilyCategory;
                        break;
                }
                e.ReadExtra(item);
                ReadParameters(e, item["parameters"] as JObject);
                ReadEntities(e, item["entities"] as JObject);
                doc.AddElementQuietly(e);
            }

            var projectInfo = doc.ProjectInformation;
            projectInfo.UniqueId = (string)root["projectUniqueId"] ?? "00000000-0000-0000-0000-000000000000-" + projectInfo.Id.Value.ToString("x8");
            if (root["projectInformation"] is JObject info) ReadParameters(projectInfo, info);
            ReadEntities(projectInfo, root["projectEntities"] as JObject);
            if (doc.IsFamilyDocument) ReadFamily(doc, root);
            if (root["activeViewId"] != null) doc.ActiveViewId = new ElementId((long)root["activeViewId"]);
            doc.SelectedElementIds = (root["selection"] as JArray ?? new JArray()).Select(t => new ElementId((long)t)).Where(id => doc.GetElement(id) != null).ToList();
        }

        private static void ReadFamily(Document doc, JObject root)
        {
            var owner = doc.OwnerFamily;
            var family = root["family"] as JObject ?? new JObject();
            owner.Name = (string)family["name"] ?? doc.Title;
            BuiltInCategory bic;
            if (Category.TryParse((string)family["category"], out bic)) owner.FamilyCategory = new Category(bic);
            FamilyPlacementType placement;
            if (Enum.TryParse((string)family["placementType"], out placement)) owner.FamilyPlacementType = placement;
            var manager = doc.FamilyManager;
            foreach (var item in (root["familyParameters"] as JArray ?? new JArray()).OfType<JObject>())
            {
                StorageType type;
                if (!Enum.TryParse((string)item["type"], out type)) type = StorageType.String;
                Guid guid;
                var def = new InternalDefinition((string)item["name"], type);
                if (item["spec"] != null) def.DataType = new ForgeTypeId((string)item["spec"]);
                var fp = manager.Add(def, (bool?)item["instance"] ?? false, Guid.TryParse((string)item["guid"], out guid) ? guid : (Guid?)null);
                fp.Formula = (string)item["formula"];
                fp.Description = (string)item["description"] ?? string.Empty;
                // Element parameters that follow this family parameter: { "elementId": .., "parameter": .. }.
                foreach (var link in (item["associated"] as JArray ?? new JArray()).OfType<JObject>())
                {
                    var parameter = doc.GetElement(new ElementId((long)link["elementId"]))?.LookupParameter((string)link["parameter"]);
                    if (parameter != null) fp.associated.Add(parameter);
                }
            }
            foreach (var item in (root["familyTypes"] as JArray ?? new JArray()).OfType<JObject>())
            {
                var t = new FamilyType((string)item["name"] ?? owner.Name);
                foreach (var prop in (item["values"] as JObject ?? new JObject()).Properties())
                {
                    var fp = manager.get_Parameter(prop.Name);
                    if (fp == null || prop.Value.Type == JTokenType.Null) continue;
                    switch (fp.StorageType)
                    {
                        case StorageType.Integer: t.values[fp] = prop.Value.Type == JTokenType.Boolean ? ((bool)prop.Value ? 1 : 0) : (int)prop.Value; break;
                        case StorageType.Double: t.values[fp] = (double)prop.Value; break;
                        case StorageType.ElementId: t.values[fp] = new ElementId((long)prop.Value); break;
                        default: t.values[fp] = (string)prop.Value; break;
                    }
                }
                manager.types.Add(t);
            }
            var current = manager.types.FirstOrDefault(t => t.Name == (string)root["currentType"]);
            if (current != null) manager.CurrentType = current;
        }

        private static void WriteFamily(Document doc, JObject root)
        {
            var owner = doc.OwnerFamily;
            var family = new JObject { ["name"] = owner.Name, ["placementType"] = owner.FamilyPlacementType.ToString() };
            if (owner.FamilyCategory != null) family["category"] = owner.FamilyCategory.BuiltInCategory.ToString();
            root["family"] = family;
            var manager = doc.FamilyManager;
            root["familyParameters"] = new JArray(manager.parameters.Select(fp =>
            {
                var item = new JObject { ["name"] = fp.Definition.Name, ["type"] = fp.StorageType.ToString(), ["instance"] = fp.IsInstance, ["spec"] = fp.Definition.GetDataType().TypeId };
                if (fp.IsShared) item["guid"] = fp.GUID.ToString();
                if (fp.Formula != null) item["formula"] = fp.Formula;
                if (fp.Description.Length > 0) item["description"] = fp.Description;
                if (fp.associated.Count > 0) item["associated"] = new JArray(fp.associated.Select(ap => new JObject { ["elementId"] = ap.Element.Id.Value, ["parameter"] = ap.Definition.Name }));
                return item;
            }).ToArray());
            root["familyTypes"] = new JArray(manager.types.Select(t => new JObject
            {
                ["name"] = t.Name,
                ["values"] = new JObject(t.values.Where(kv => kv.Value != null && manager.parameters.Contains(kv.Key)).Select(kv => new JProperty(kv.Key.Definition.Name, kv.Value is ElementId id ? (object)id.Value : kv.Value))),
            }).ToArray());
            if (manager.CurrentType != null) root["currentType"] = manager.CurrentType.Name;
        }

        // Families, then types, then the rest, so that references resolve.
        private static int Rank(JObject item)
        {
            switch ((string)item["class"])
            {
                case "Family": return 0;
                case "FamilySymbol": return 1;
                case "Level": return 2;
                case "FamilyInstance": return 4;
                default: return 3;
            }
        }

        private static Element Create(string className)
        {
            var type = typeof(Element).Assembly.GetTypes().FirstOrDefault(t => t.Name == className && typeof(Element).IsAssignableFrom(t) && !t.IsAbstract);
            if (type == null) throw new InvalidDataException("Unknown element class in model file: " + className);
            return (Element)Activator.CreateInstance(type, true);
        }

        private static FamilyInstance ReadInstance(Document doc, JObject item)
        {
            var fi = new FamilyInstance();
            BuiltInCategory bic;
            Category category = Category.TryParse((string)item["category"], out bic) ? new Category(bic) : null;
            string familyName = (string)item["family"] ?? string.Empty;
            string symbolName = (string)item["symbol"] ?? familyName;
            var family = FindOrAddFamily(doc, familyName, category);
            var symbol = doc.AllElements.OfType<FamilySymbol>().FirstOrDefault(s => s.FamilyId == family.Id && s.Name == symbolName);
            if (symbol == null)
            {
                symbol = new FamilySymbol { FamilyId = family.Id, Category = category };
                symbol.Name = symbolName;
                doc.AddElementQuietly(symbol);
            }
            fi.SymbolId = symbol.Id;
            if (item["superComponentId"] != null) fi.SuperComponentId = new ElementId((long)item["superComponentId"]);
            fi.FacingFlipped = (bool?)item["facingFlipped"] ?? false;
            fi.HandFlipped = (bool?)item["handFlipped"] ?? false;
            return fi;
        }

        internal static Family FindOrAddFamily(Document doc, string name, Category category)
        {
            var family = doc.AllElements.OfType<Family>().FirstOrDefault(f => f.Name == name);
            if (family == null)
            {
                family = new Family { FamilyCategory = category };
                family.Name = name;
                doc.AddElementQuietly(family);
            }
            return family;
        }

        private static void ReadParameters(Element e, JObject parameters)
        {
            if (parameters == null) return;
            foreach (var prop in parameters.Properties())
            {
                JToken token = prop.Value;
                JObject detail = token as JObject;
                JToken value = detail != null ? detail["value"] : token;
                StorageType type;
                if (detail == null || !Enum.TryParse((string)detail["type"], out type))
                    type = value == null || value.Type == JTokenType.Null ? StorageType.String
                        : value.Type == JTokenType.Integer || value.Type == JTokenType.Boolean ? StorageType.Integer
                        : value.Type == JTokenType.Float ? StorageType.Double : StorageType.String;
                BuiltInParameter bip;
                var p = e.AddParameter(prop.Name, type, BuiltInNames.TryGetValue(prop.Name, out bip) ? bip : BuiltInParameter.INVALID);
                if (value != null && value.Type != JTokenType.Null)
                {
                    switch (type)
                    {
                        case StorageType.Integer: p.value = value.Type == JTokenType.Boolean ? ((bool)value ? 1 : 0) : (int)value; break;
                        case StorageType.Double: p.value = (double)value; break;
                        case StorageType.ElementId: p.value = new ElementId((long)value); break;
                        default: p.value = (string)value; break;
                    }
                }
                if (detail?["guid"] != null) p.GUIDValue = Guid.Parse((string)detail["guid"]);
                p.IsReadOnly = (bool?)detail?["readOnly"] ?? false;
            }
        }

        // Parameter names standing for built-in parameters.
        internal static readonly Dictionary<string, BuiltInParameter> BuiltInNames = new Dictionary<string, BuiltInParameter>
        {
            { "Comments", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS },
            { "Mark", BuiltInParameter.ALL_MODEL_MARK },
            { "Model", BuiltInParameter.ALL_MODEL_MODEL },
            { "Building Story", BuiltInParameter.LEVEL_IS_BUILDING_STORY },
            { "Elevation Base", BuiltInParameter.LEVEL_RELATIVE_BASE_TYPE },
            { "Function", BuiltInParameter.FUNCTION_PARAM },
        };

        private static void ReadEntities(Element e, JObject entities)
        {
            if (entities == null) return;
            foreach (var prop in entities.Properties())
            {
                Guid guid;
                if (Guid.TryParse(prop.Name, out guid) && prop.Value is JObject fields)
                    e.entities[guid] = Entity.FromStored(guid, fields);
            }
        }

        internal static void Write(Document doc, string path)
        {
            var root = new JObject
            {
                ["title"] = doc.Title,
                ["isFamilyDocument"] = doc.IsFamilyDocument,
                ["units"] = doc.GetUnits().UnitSystem.ToString(),
            };
            if (doc.ActiveViewId != ElementId.InvalidElementId) root["activeViewId"] = doc.ActiveViewId.Value;
            root["selection"] = new JArray(doc.SelectedElementIds.Select(id => (object)id.Value).ToArray());
            var info = doc.AllElements.OfType<ProjectInfo>().FirstOrDefault();
            if (info != null) root["projectUniqueId"] = info.UniqueId;
            if (info != null && info.parameterList.Count > 0) root["projectInformation"] = WriteParameters(info);
            if (info != null && info.entities.Count > 0)
                root["projectEntities"] = new JObject(info.entities.Select(kv => new JProperty(kv.Key.ToString(), kv.Value.ToStored())));

            var elements = new JArray();
            foreach (var e in doc.AllElements)
            {
                if (e is ProjectInfo || (e is Family owned && owned.IsOwnerFamily)) continue;
                var item = new JObject { ["id"] = e.Id.Value, ["class"] = e.GetType().Name };
                if (!(e is FamilyInstance)) item["name"] = e.Name;
                var category = e is Family fam ? fam.FamilyCategory : e.Category;
                if (category != null) item["category"] = category.BuiltInCategory.ToString();
                if (e is FamilyInstance fi)
                {
                    item["family"] = fi.Symbol?.FamilyName ?? string.Empty;
                    item["symbol"] = fi.Symbol?.Name ?? string.Empty;
                    if (fi.SuperComponentId != ElementId.InvalidElementId) item["superComponentId"] = fi.SuperComponentId.Value;
                    if (fi.FacingFlipped) item["facingFlipped"] = true;
                    if (fi.HandFlipped) item["handFlipped"] = true;
                }
                if (e is FamilySymbol fs) item["family"] = fs.FamilyName;
                if (e is Level level) item["elevation"] = level.Elevation;
                if (e is View view)
                {
                    item["viewType"] = view.ViewType.ToString();
                    if (view.IsTemplate) item["isTemplate"] = true;
                    item["scale"] = view.Scale;
                    if (view.primaryViewId != ElementId.InvalidElementId) item["primaryViewId"] = view.primaryViewId.Value;
                    if (view.hiddenIds.Count > 0) item["hidden"] = new JArray(view.hiddenIds.Select(id => (object)id.Value).ToArray());
                }
                if (e.LevelId != ElementId.InvalidElementId) item["levelId"] = e.LevelId.Value;
                if (e.OwnerViewId != ElementId.InvalidElementId) item["ownerViewId"] = e.OwnerViewId.Value;
                if (e.Location is LocationPoint lp)
                {
                    item["location"] = new JArray(lp.Point.X, lp.Point.Y, lp.Point.Z);
                    if (lp.Rotation != 0) item["rotation"] = lp.Rotation;
                }
                if (e.Pinned) item["pinned"] = true;
                item["uniqueId"] = e.UniqueId;
                e.WriteExtra(item);
                if (e.parameterList.Count > 0) item["parameters"] = WriteParameters(e);
                if (e.entities.Count > 0)
                    item["entities"] = new JObject(e.entities.Select(kv => new JProperty(kv.Key.ToString(), kv.Value.ToStored())));
                elements.Add(item);
            }
            root["elements"] = elements;
            if (doc.IsFamilyDocument) WriteFamily(doc, root);

            string tmp = path + ".tmp";
            File.WriteAllText(tmp, root.ToString(Formatting.Indented));
            if (File.Exists(path)) File.Delete(path);
            File.Move(tmp, path);
        }

        private static JObject WriteParameters(Element e)
        {
            var result = new JObject();
            foreach (var p in e.parameterList)
            {
                if (result.ContainsKey(p.Definition.Name)) continue;
                JToken value;
                switch (p.StorageType)
                {
                    case StorageType.Integer: value = p.HasValue ? new JValue(p.AsInteger()) : JValue.CreateNull(); break;
                    case StorageType.Double: value = p.HasValue ? new JValue(p.AsDouble()) : JValue.CreateNull(); break;
                    case StorageType.ElementId: value = p.HasValue ? new JValue(p.AsElementId().Value) : JValue.CreateNull(); break;
                    default: value = p.HasValue ? new JValue(p.AsString()) : JValue.CreateNull(); break;
                }
                bool plain = !p.IsShared && !p.IsReadOnly && p.StorageType != StorageType.ElementId
                    && !(p.StorageType == StorageType.Double && !p.HasValue) && !(p.StorageType == StorageType.Integer && !p.HasValue);
                if (plain) { result[p.Definition.Name] = value; continue; }
                var detail = new JObject { ["value"] = value, ["type"] = p.StorageType.ToString() };
                if (p.IsShared) detail["guid"] = p.GUID.ToString();
                if (p.IsReadOnly) detail["readOnly"] = true;
                result[p.Definition.Name] = detail;
            }
            return result;
        }
    }
}

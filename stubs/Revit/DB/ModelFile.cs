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
                if (item["uniqueId"] != null) e.UniqueId = (string)item["uniqueId"];
                if (item["name"] != null && !(e is FamilyInstance)) e.Name = (string)item["name"];
                BuiltInCategory bic;
                if (Category.TryParse((string)item["category"], out bic)) e.Category = new Category(bic);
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
                        foreach (var id in (item["hidden"] as JArray ?? new JArray())) view.hiddenIds.Add(new ElementId((long)id));
                        if (view.Category == null) view.Category = new Category(BuiltInCategory.OST_Views);
                        break;
                    case FamilySymbol symbol when item["family"] != null:
                        symbol.FamilyId = FindOrAddFamily(doc, (string)item["family"], symbol.Category).Id;
                        if (symbol.Category == null) symbol.Category = symbol.Family?.Category;
                        break;
                }
                ReadParameters(e, item["parameters"] as JObject);
                ReadEntities(e, item["entities"] as JObject);
                doc.AddElementQuietly(e);
            }

            if (root["projectInformation"] is JObject info) ReadParameters(doc.ProjectInformation, info);
            if (root["activeViewId"] != null) doc.ActiveViewId = new ElementId((long)root["activeViewId"]);
            doc.SelectedElementIds = (root["selection"] as JArray ?? new JArray()).Select(t => new ElementId((long)t)).Where(id => doc.GetElement(id) != null).ToList();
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
                family = new Family { Category = category };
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
            if (info != null && info.parameterList.Count > 0) root["projectInformation"] = WriteParameters(info);

            var elements = new JArray();
            foreach (var e in doc.AllElements)
            {
                if (e is ProjectInfo) continue;
                var item = new JObject { ["id"] = e.Id.Value, ["class"] = e.GetType().Name };
                if (!(e is FamilyInstance)) item["name"] = e.Name;
                if (e.Category != null) item["category"] = e.Category.BuiltInCategory.ToString();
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
                if (e.parameterList.Count > 0) item["parameters"] = WriteParameters(e);
                if (e.entities.Count > 0)
                    item["entities"] = new JObject(e.entities.Select(kv => new JProperty(kv.Key.ToString(), kv.Value.ToStored())));
                elements.Add(item);
            }
            root["elements"] = elements;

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

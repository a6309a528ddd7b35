// Stand-in for Autodesk.Revit.DB.ExtensibleStorage.Entity: the values of a schema's fields stored
// on an element. GetEntity hands out a copy; SetEntity stores one. Values read from a model file are
// kept as JSON until asked for with Get<T>.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity : IDisposable
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly Guid schemaGuid;

        public Entity() { }

        public Entity(Schema schema)
        {
            if (schema == null) throw new ArgumentNullException(nameof(schema));
            schemaGuid = schema.GUID;
        }

        public Entity(Guid guid) : this(Schema.Lookup(guid) ?? throw new Autodesk.Revit.Exceptions.ArgumentException("No schema with this GUID.")) { }

        internal Entity(Entity other)
        {
            schemaGuid = other.schemaGuid;
            foreach (var kv in other.values) values[kv.Key] = kv.Value;
        }

        public Schema Schema { get { return schemaGuid == Guid.Empty ? null : Schema.Lookup(schemaGuid); } }
        public Guid SchemaGUID { get { return schemaGuid; } }
        public bool IsValidObject { get { return true; } }
        public bool IsValid() { return schemaGuid != Guid.Empty; }
        public bool ReadAccessGranted() { return true; }
        public bool WriteAccessGranted() { return true; }

        public FieldType Get<FieldType>(string fieldName) { return Read<FieldType>(CheckField(fieldName)); }
        public FieldType Get<FieldType>(Field field) { return Read<FieldType>(CheckField(field?.FieldName)); }
        public FieldType Get<FieldType>(string fieldName, ForgeTypeId unitTypeId) { return Get<FieldType>(fieldName); }
        public FieldType Get<FieldType>(Field field, ForgeTypeId unitTypeId) { return Get<FieldType>(field); }

        public void Set<FieldType>(string fieldName, FieldType value) { values[CheckField(fieldName)] = value; }
        public void Set<FieldType>(Field field, FieldType value) { values[CheckField(field?.FieldName)] = value; }
        public void Set<FieldType>(string fieldName, FieldType value, ForgeTypeId unitTypeId) { Set(fieldName, value); }
        public void Set<FieldType>(Field field, FieldType value, ForgeTypeId unitTypeId) { Set(field, value); }

        public void Clear(string fieldName) { values.Remove(CheckField(fieldName)); }
        public void Clear(Field field) { values.Remove(CheckField(field?.FieldName)); }

        private string CheckField(string fieldName)
        {
            if (!IsValid()) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The entity is not valid.");
            var schema = Schema;
            if (fieldName == null || (schema != null && schema.GetField(fieldName) == null))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The schema has no field named " + fieldName + ".");
            return fieldName;
        }

        private T Read<T>(string fieldName)
        {
            object value;
            if (!values.TryGetValue(fieldName, out value) || value == null)
                return typeof(T) == typeof(string) ? (T)(object)string.Empty : typeof(T) == typeof(ElementId) ? (T)(object)ElementId.InvalidElementId : default(T);
            if (value is T typed) return typed;
            var token = value as JToken ?? JToken.FromObject(value);
            object converted;
            if (typeof(T) == typeof(ElementId)) converted = new ElementId((long)token);
            else if (typeof(T) == typeof(Guid)) converted = Guid.Parse((string)token);
            else if (typeof(T) == typeof(XYZ)) converted = new XYZ((double)token[0], (double)token[1], (double)token[2]);
            else converted = token.ToObject<T>();
            values[fieldName] = converted;
            return (T)converted;
        }

        // Model-file form: field name -> JSON value.
        internal JObject ToStored()
        {
            var result = new JObject();
            foreach (var kv in values)
            {
                object v = kv.Value;
                if (v is JToken t) result[kv.Key] = t.DeepClone();
                else if (v is ElementId id) result[kv.Key] = id.Value;
                else if (v is Guid g) result[kv.Key] = g.ToString();
                else if (v is XYZ p) result[kv.Key] = new JArray(p.X, p.Y, p.Z);
                else result[kv.Key] = v == null ? JValue.CreateNull() : JToken.FromObject(v);
            }
            return result;
        }

        internal static Entity FromStored(Guid schemaGuid, JObject fields)
        {
            var e = new Entity(schemaGuid, true);
            foreach (var prop in fields.Properties()) e.values[prop.Name] = prop.Value;
            return e;
        }

        private Entity(Guid schemaGuid, bool stored) { this.schemaGuid = schemaGuid; }

        public void Dispose() { }
    }
}

// Stand-in for Autodesk.Revit.DB.ExtensibleStorage.Schema: a registered data layout (the registry
// lives for the session, as in the host).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Schema : IDisposable
    {
        private static readonly Dictionary<Guid, Schema> registry = new Dictionary<Guid, Schema>();
        internal readonly List<Field> fields = new List<Field>();

        internal Schema(Guid guid) { GUID = guid; }

        public Guid GUID { get; }
        public string SchemaName { get; internal set; } = string.Empty;
        public string VendorId { get; internal set; } = string.Empty;
        public string Documentation { get; internal set; } = string.Empty;
        public AccessLevel ReadAccessLevel { get; internal set; } = AccessLevel.Public;
        public AccessLevel WriteAccessLevel { get; internal set; } = AccessLevel.Public;
        public Guid ApplicationGUID { get; internal set; }
        public bool IsValidObject { get { return registry.ContainsKey(GUID); } }

        public static Schema Lookup(Guid guid) { Schema s; return registry.TryGetValue(guid, out s) ? s : null; }
        public static IList<Schema> ListSchemas() { return registry.Values.ToList(); }

        public Field GetField(string fieldName) { return fields.FirstOrDefault(f => f.FieldName == fieldName); }
        public IList<Field> ListFields() { return fields.ToList(); }
        public bool ReadAccessGranted() { return true; }
        public bool WriteAccessGranted() { return true; }

        internal static void Register(Schema schema)
        {
            if (registry.ContainsKey(schema.GUID)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A schema with this GUID already exists.");
            registry[schema.GUID] = schema;
        }

        internal static void Unregister(Guid guid) { registry.Remove(guid); }

        public void Dispose() { }
    }
}

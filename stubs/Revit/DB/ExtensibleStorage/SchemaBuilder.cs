// Stand-in for Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder: describes a schema, Finish registers it.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder : IDisposable
    {
        private readonly Schema schema;
        private bool finished;

        public SchemaBuilder(Guid guid) { schema = new Schema(guid); }

        public bool Ready() { return !finished && !string.IsNullOrEmpty(schema.SchemaName); }
        public SchemaBuilder SetSchemaName(string name) { schema.SchemaName = name; return this; }
        public SchemaBuilder SetVendorId(string vendorId) { schema.VendorId = vendorId; return this; }
        public SchemaBuilder SetDocumentation(string documentation) { schema.Documentation = documentation; return this; }
        public SchemaBuilder SetReadAccessLevel(AccessLevel level) { schema.ReadAccessLevel = level; return this; }
        public SchemaBuilder SetWriteAccessLevel(AccessLevel level) { schema.WriteAccessLevel = level; return this; }
        public SchemaBuilder SetApplicationGUID(Guid guid) { schema.ApplicationGUID = guid; return this; }

        public FieldBuilder AddSimpleField(string fieldName, Type fieldType)
        {
            if (schema.GetField(fieldName) != null) throw new Autodesk.Revit.Exceptions.ArgumentException("The field already exists: " + fieldName);
            var field = new Field(schema, fieldName, fieldType);
            schema.fields.Add(field);
            return new FieldBuilder(field);
        }

        public Schema Finish()
        {
            if (finished) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The schema has already been built.");
            Schema.Register(schema);
            finished = true;
            return schema;
        }

        public void Dispose() { }
    }
}

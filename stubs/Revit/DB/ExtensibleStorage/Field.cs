// Stand-in for Autodesk.Revit.DB.ExtensibleStorage.Field: a named, typed field of a schema.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field : IDisposable
    {
        internal Field(Schema schema, string fieldName, Type valueType)
        {
            Schema = schema;
            FieldName = fieldName;
            ValueType = valueType;
        }

        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public string Documentation { get; internal set; } = string.Empty;
        public bool IsValidObject { get { return true; } }

        public Schema GetSchema() { return Schema; }
        public void Dispose() { }
    }
}

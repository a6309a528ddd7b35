// Stand-in for Autodesk.Revit.DB.Parameter: a named value of an element in the in-memory model.
using System;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class Parameter : IDisposable
    {
        internal object value;

        internal Parameter(Element element, Definition definition)
        {
            Element = element;
            Definition = definition;
        }

        public Element Element { get; }
        public Definition Definition { get; }
        public ElementId Id { get { return (Definition as InternalDefinition)?.Id ?? ElementId.InvalidElementId; } }
        public StorageType StorageType { get { return Definition.StorageType; } }
        public bool IsReadOnly { get; internal set; }
        public bool UserModifiable { get { return !IsReadOnly; } }
        public bool HasValue { get { return value != null; } }
        public bool IsShared { get { return GUIDValue.HasValue; } }
        internal Guid? GUIDValue { get; set; }
        public Guid GUID
        {
            get { if (!GUIDValue.HasValue) throw new InvalidOperationException("The parameter is not a shared parameter."); return GUIDValue.Value; }
        }

        // The unit the value is shown in: the document's display unit for the parameter's spec.
        public ForgeTypeId GetUnitTypeId()
        {
            if (StorageType != StorageType.Double) throw new Autodesk.Revit.Exceptions.InvalidOperationException("Only a number with units has a unit.");
            var units = Element?.Document?.GetUnits() ?? new Units(UnitSystem.Metric);
            return units.GetFormatOptions(Definition.GetDataType()).GetUnitTypeId();
        }

        // The built-in parameter's id ("autodesk.revit.parameter:..."), empty for other parameters.
        public ForgeTypeId GetTypeId()
        {
            var builtIn = (Definition as InternalDefinition)?.BuiltInParameter ?? BuiltInParameter.INVALID;
            return builtIn == BuiltInParameter.INVALID ? new ForgeTypeId() : new ForgeTypeId("autodesk.revit.parameter:" + builtIn + "-1.0.0");
        }

        public string AsString() { return StorageType == StorageType.String ? value as string : null; }
        public double AsDouble() { return StorageType == StorageType.Double && value != null ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : 0.0; }
        public int AsInteger() { return StorageType == StorageType.Integer && value != null ? Convert.ToInt32(value, CultureInfo.InvariantCulture) : 0; }
        public ElementId AsElementId() { return StorageType == StorageType.ElementId ? (value as ElementId ?? ElementId.InvalidElementId) : ElementId.InvalidElementId; }

        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double: return value == null ? null : AsDouble().ToString("0.###", CultureInfo.CurrentCulture);
                case StorageType.Integer: return value == null ? null : AsInteger().ToString(CultureInfo.CurrentCulture);
                case StorageType.ElementId:
                    var id = AsElementId();
                    return Element?.Document?.GetElement(id)?.Name ?? (id == ElementId.InvalidElementId ? null : id.ToString());
                case StorageType.String: return AsString();
                default: return null;
            }
        }

        public bool SetValueString(string valueString)
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    double d;
                    return double.TryParse(valueString, NumberStyles.Float, CultureInfo.CurrentCulture, out d) && Set(d);
                case StorageType.Integer:
                    int i;
                    return int.TryParse(valueString, out i) && Set(i);
                case StorageType.String: return Set(valueString);
                default: return false;
            }
        }

        public bool Set(string newValue) { return Assign(StorageType.String, newValue); }
        public bool Set(double newValue) { return Assign(StorageType.Double, newValue); }
        public bool Set(int newValue) { return Assign(StorageType.Integer, newValue); }
        public bool Set(ElementId newValue) { return Assign(StorageType.ElementId, newValue); }

        public bool ClearValue() { value = null; Element?.Touch(false); return true; }

        private bool Assign(StorageType type, object newValue)
        {
            if (IsReadOnly || type != StorageType) return false;
            value = newValue;
            OnSet();
            Element?.Touch(false);
            return true;
        }

        // Lets parameters that mirror element state write the value back.
        internal virtual void OnSet() { }

        public void Dispose() { }
    }
}

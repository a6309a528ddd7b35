// Stand-in for Autodesk.Revit.DB.Units: a document's display units (metric: millimetres and degrees; imperial: feet and degrees).
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Units
    {
        private readonly Dictionary<ForgeTypeId, FormatOptions> overrides = new Dictionary<ForgeTypeId, FormatOptions>();

        public Units(UnitSystem unitSystem) { UnitSystem = unitSystem; }

        internal Units(Units other)
        {
            UnitSystem = other.UnitSystem;
            foreach (var kv in other.overrides) overrides[kv.Key] = kv.Value;
        }

        internal UnitSystem UnitSystem { get; }

        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId)
        {
            FormatOptions o;
            if (specTypeId != null && overrides.TryGetValue(specTypeId, out o)) return o;
            if (specTypeId == SpecTypeId.Length) return new FormatOptions(UnitSystem == UnitSystem.Metric ? UnitTypeId.Millimeters : UnitTypeId.Feet);
            if (specTypeId == SpecTypeId.Angle) return new FormatOptions(UnitTypeId.Degrees);
            return new FormatOptions(UnitTypeId.General);
        }

        public void SetFormatOptions(ForgeTypeId specTypeId, FormatOptions options) { overrides[specTypeId] = options; }
    }
}

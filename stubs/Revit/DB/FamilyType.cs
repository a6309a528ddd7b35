// Stand-in for Autodesk.Revit.DB.FamilyType: a named set of parameter values in a family document.
using System.Collections.Generic;
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public class FamilyType
    {
        internal readonly Dictionary<FamilyParameter, object> values = new Dictionary<FamilyParameter, object>();

        internal FamilyType(string name) { Name = name; }

        public string Name { get; internal set; }
        public bool IsValidObject { get { return true; } }

        public bool HasValue(FamilyParameter familyParameter) { return familyParameter != null && values.ContainsKey(familyParameter) && values[familyParameter] != null; }
        public string AsString(FamilyParameter familyParameter) { return familyParameter.StorageType == StorageType.String ? Get(familyParameter) as string : null; }
        public double? AsDouble(FamilyParameter familyParameter) { return familyParameter.StorageType == StorageType.Double && HasValue(familyParameter) ? (double?)System.Convert.ToDouble(Get(familyParameter), CultureInfo.InvariantCulture) : null; }
        public int? AsInteger(FamilyParameter familyParameter) { return familyParameter.StorageType == StorageType.Integer && HasValue(familyParameter) ? (int?)System.Convert.ToInt32(Get(familyParameter), CultureInfo.InvariantCulture) : null; }
        public ElementId AsElementId(FamilyParameter familyParameter) { return familyParameter.StorageType == StorageType.ElementId ? Get(familyParameter) as ElementId : null; }

        public string AsValueString(FamilyParameter familyParameter)
        {
            object v = Get(familyParameter);
            return v == null ? null : System.Convert.ToString(v, CultureInfo.CurrentCulture);
        }

        private object Get(FamilyParameter p) { object v; return p != null && values.TryGetValue(p, out v) ? v : null; }
    }
}

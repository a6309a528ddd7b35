// Stand-in for Autodesk.Revit.DB.FormatOptions: how values of a spec are shown.
namespace Autodesk.Revit.DB
{
    public class FormatOptions
    {
        private ForgeTypeId unitTypeId;

        public FormatOptions() { unitTypeId = UnitTypeId.General; UseDefault = true; }
        public FormatOptions(ForgeTypeId unitTypeId) { this.unitTypeId = unitTypeId; }

        public bool UseDefault { get; set; }
        public double Accuracy { get; set; } = 0.01;
        public ForgeTypeId GetUnitTypeId() { return unitTypeId; }
        public void SetUnitTypeId(ForgeTypeId value) { unitTypeId = value; }
    }
}

// Stand-in for Autodesk.Revit.DB.UnitTypeId: identifiers of units.
namespace Autodesk.Revit.DB
{
    public static class UnitTypeId
    {
        public static ForgeTypeId Feet { get { return new ForgeTypeId("autodesk.unit.unit:feet-1.0.1"); } }
        public static ForgeTypeId Meters { get { return new ForgeTypeId("autodesk.unit.unit:meters-1.0.1"); } }
        public static ForgeTypeId Millimeters { get { return new ForgeTypeId("autodesk.unit.unit:millimeters-1.0.1"); } }
        public static ForgeTypeId Radians { get { return new ForgeTypeId("autodesk.unit.unit:radians-1.0.1"); } }
        public static ForgeTypeId General { get { return new ForgeTypeId("autodesk.unit.unit:general-1.0.1"); } }
        public static ForgeTypeId Degrees { get { return new ForgeTypeId("autodesk.unit.unit:degrees-1.0.1"); } }
    }
}

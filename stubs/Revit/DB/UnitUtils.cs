// Stand-in for Autodesk.Revit.DB.UnitUtils: converts between internal units (feet, radians) and others.
using System;

namespace Autodesk.Revit.DB
{
    public static class UnitUtils
    {
        // How many internal units one unit of the given kind is.
        private static double Factor(ForgeTypeId unitTypeId)
        {
            if (unitTypeId == UnitTypeId.Feet || unitTypeId == UnitTypeId.Radians || unitTypeId == UnitTypeId.General) return 1.0;
            if (unitTypeId == UnitTypeId.Meters) return 1.0 / 0.3048;
            if (unitTypeId == UnitTypeId.Millimeters) return 1.0 / 304.8;
            if (unitTypeId == UnitTypeId.Degrees) return Math.PI / 180.0;
            throw new Autodesk.Revit.Exceptions.ArgumentException("Unsupported unit: " + unitTypeId);
        }

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) { return value / Factor(unitTypeId); }
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) { return value * Factor(unitTypeId); }
        public static double Convert(double value, ForgeTypeId currentUnitTypeId, ForgeTypeId desiredUnitTypeId)
        {
            return ConvertFromInternalUnits(ConvertToInternalUnits(value, currentUnitTypeId), desiredUnitTypeId);
        }
        // Specs whose values have units (lengths, angles, plain numbers).
        public static bool IsMeasurableSpec(ForgeTypeId specTypeId)
        {
            return specTypeId == SpecTypeId.Length || specTypeId == SpecTypeId.Angle || specTypeId == SpecTypeId.Number;
        }

        public static bool IsUnit(ForgeTypeId unitTypeId) { return unitTypeId != null && unitTypeId.TypeId.StartsWith("autodesk.unit.unit:"); }
    }
}

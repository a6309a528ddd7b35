// Stand-in for Autodesk.Revit.DB.UnitFormatUtils: writes a value (internal units) in the document's display unit.
using System.Globalization;

namespace Autodesk.Revit.DB
{
    public static class UnitFormatUtils
    {
        public static string Format(Units units, ForgeTypeId specTypeId, double value, bool forEditing)
        {
            return Format(units, specTypeId, value, forEditing, new FormatValueOptions());
        }

        public static string Format(Units units, ForgeTypeId specTypeId, double value, bool forEditing, FormatValueOptions formatValueOptions)
        {
            var options = formatValueOptions != null && !formatValueOptions.UseDefault ? formatValueOptions.GetFormatOptions() : units.GetFormatOptions(specTypeId);
            var unit = options.GetUnitTypeId();
            double shown = UnitUtils.ConvertFromInternalUnits(value, unit);
            int decimals = options.Accuracy >= 1 ? 0 : (int)System.Math.Round(-System.Math.Log10(options.Accuracy));
            string text = shown.ToString("F" + decimals, forEditing ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture);
            if (formatValueOptions != null && formatValueOptions.AppendUnitSymbol) text += Symbol(unit);
            return text;
        }

        public static bool TryParse(Units units, ForgeTypeId specTypeId, string stringToParse, out double value)
        {
            value = 0;
            double shown;
            if (!double.TryParse((stringToParse ?? string.Empty).Trim().Split(' ')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out shown)) return false;
            value = UnitUtils.ConvertToInternalUnits(shown, units.GetFormatOptions(specTypeId).GetUnitTypeId());
            return true;
        }

        private static string Symbol(ForgeTypeId unit)
        {
            if (unit == UnitTypeId.Millimeters) return " mm";
            if (unit == UnitTypeId.Meters) return " m";
            if (unit == UnitTypeId.Feet) return "'";
            if (unit == UnitTypeId.Degrees) return "°";
            return string.Empty;
        }
    }
}

// Stand-in for Autodesk.Revit.DB.FormatValueOptions: options for UnitFormatUtils.Format.
namespace Autodesk.Revit.DB
{
    public class FormatValueOptions
    {
        public bool AppendUnitSymbol { get; set; }
        public bool UseDefault { get; set; } = true;
        private FormatOptions formatOptions;

        public FormatOptions GetFormatOptions() { return formatOptions ?? new FormatOptions(); }
        public void SetFormatOptions(FormatOptions options) { formatOptions = options; UseDefault = options == null; }
    }
}

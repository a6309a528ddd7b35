// Stand-in for Autodesk.Revit.DB.ViewSheet: a drawing sheet, with its sheet number.
// Model file: { "class": "ViewSheet", "name": "Ground Floor", "sheetNumber": "A101" }
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public class ViewSheet : View
    {
        protected internal ViewSheet() { ViewType = ViewType.DrawingSheet; }

        public string SheetNumber { get; set; } = string.Empty;

        internal override void ReadExtra(JObject item) { SheetNumber = (string)item["sheetNumber"] ?? string.Empty; }

        internal override void WriteExtra(JObject item) { item["sheetNumber"] = SheetNumber; }
    }
}

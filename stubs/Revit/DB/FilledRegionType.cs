// Stand-in for Autodesk.Revit.DB.FilledRegionType: the fill and colors of filled regions.
namespace Autodesk.Revit.DB
{
    public class FilledRegionType : ElementType
    {
        protected internal FilledRegionType() { }

        public Color ForegroundPatternColor { get; set; } = new Color(0, 0, 0);
        public ElementId ForegroundPatternId { get; set; } = ElementId.InvalidElementId;
        public Color BackgroundPatternColor { get; set; } = new Color(255, 255, 255);
        public ElementId BackgroundPatternId { get; set; } = ElementId.InvalidElementId;
        public bool IsMasking { get; set; }
        public int LineWeight { get; set; } = 1;

        internal override void WriteExtra(Newtonsoft.Json.Linq.JObject item)
        {
            item["foregroundColor"] = new Newtonsoft.Json.Linq.JArray(ForegroundPatternColor.Red, ForegroundPatternColor.Green, ForegroundPatternColor.Blue);
            item["backgroundColor"] = new Newtonsoft.Json.Linq.JArray(BackgroundPatternColor.Red, BackgroundPatternColor.Green, BackgroundPatternColor.Blue);
            item["isMasking"] = IsMasking;
        }

        internal override void ReadExtra(Newtonsoft.Json.Linq.JObject item)
        {
            if (item["foregroundColor"] is Newtonsoft.Json.Linq.JArray f && f.Count == 3) ForegroundPatternColor = new Color((byte)f[0], (byte)f[1], (byte)f[2]);
            if (item["backgroundColor"] is Newtonsoft.Json.Linq.JArray b && b.Count == 3) BackgroundPatternColor = new Color((byte)b[0], (byte)b[1], (byte)b[2]);
            IsMasking = (bool?)item["isMasking"] ?? false;
        }

        public ElementType Duplicate(string name)
        {
            var copy = new FilledRegionType
            {
                ForegroundPatternColor = ForegroundPatternColor, ForegroundPatternId = ForegroundPatternId,
                BackgroundPatternColor = BackgroundPatternColor, BackgroundPatternId = BackgroundPatternId,
                IsMasking = IsMasking, LineWeight = LineWeight, Category = Category,
            };
            copy.Name = name;
            return Document.AddElement(copy);
        }
    }
}

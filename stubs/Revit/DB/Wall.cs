// Stand-in for Autodesk.Revit.DB.Wall: a wall along a line, with a width and a height.
// Model file: "class": "Wall", "start": [x,y,z], "end": [x,y,z], "width": w, "height": h, "curtain": true|false, "typeId": its WallType.
using System;
using Newtonsoft.Json.Linq;

namespace Autodesk.Revit.DB
{
    public class Wall : Element
    {
        protected internal Wall() { Category = new Category(BuiltInCategory.OST_Walls); }

        public double Width { get; internal set; }
        internal double Height { get; set; }
        public CurtainGrid CurtainGrid { get; internal set; }
        public WallType WallType { get { return Document?.GetElement(TypeId) as WallType; } }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            var line = (Location as LocationCurve)?.Curve;
            if (line == null) return null;
            XYZ a = line.GetEndPoint(0), b = line.GetEndPoint(1);
            double h = Width / 2;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(Math.Min(a.X, b.X) - h, Math.Min(a.Y, b.Y) - h, Math.Min(a.Z, b.Z)),
                Max = new XYZ(Math.Max(a.X, b.X) + h, Math.Max(a.Y, b.Y) + h, Math.Max(a.Z, b.Z) + Height)
            };
        }

        internal override void ReadExtra(JObject item)
        {
            if (item["start"] is JArray s && item["end"] is JArray e)
                Location = new LocationCurve(Line.CreateBound(new XYZ((double)s[0], (double)s[1], (double)s[2]), new XYZ((double)e[0], (double)e[1], (double)e[2])));
            Width = (double?)item["width"] ?? 0.5;
            Height = (double?)item["height"] ?? 10.0;
            if ((bool?)item["curtain"] ?? false) CurtainGrid = new CurtainGrid();
            if (item["typeId"] != null) TypeId = new ElementId((long)item["typeId"]);
        }

        internal override void WriteExtra(JObject item)
        {
            var line = (Location as LocationCurve)?.Curve;
            if (line != null)
            {
                XYZ a = line.GetEndPoint(0), b = line.GetEndPoint(1);
                item["start"] = new JArray(a.X, a.Y, a.Z);
                item["end"] = new JArray(b.X, b.Y, b.Z);
            }
            item["width"] = Width;
            item["height"] = Height;
            if (CurtainGrid != null) item["curtain"] = true;
            if (TypeId != ElementId.InvalidElementId) item["typeId"] = TypeId.Value;
        }
    }
}

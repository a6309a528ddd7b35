// Stand-in for Autodesk.Revit.DB.Level: a named elevation.
namespace Autodesk.Revit.DB
{
    public class Level : Element
    {
        private double elevation;

        protected internal Level() { }

        public double Elevation { get { return elevation; } set { elevation = value; Touch(true); } }
        public double ProjectElevation { get { return elevation; } }

        // Model file: "typeId" names the level's LevelType.
        internal override void ReadExtra(Newtonsoft.Json.Linq.JObject item) { if (item["typeId"] != null) TypeId = new ElementId((long)item["typeId"]); }
        internal override void WriteExtra(Newtonsoft.Json.Linq.JObject item) { if (TypeId != ElementId.InvalidElementId) item["typeId"] = TypeId.Value; }

        public static Level Create(Document document, double elevation)
        {
            var level = new Level { elevation = elevation, Category = new Category(BuiltInCategory.OST_Levels) };
            document.AddElement(level);
            level.Name = "Level " + level.Id.Value;
            return level;
        }
    }
}

// Stand-in for Autodesk.Revit.DB.DirectShape: an element holding given geometry.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DirectShape : Element
    {
        internal readonly List<GeometryObject> shape = new List<GeometryObject>();

        protected internal DirectShape() { }

        public string ApplicationId { get; set; } = string.Empty;
        public string ApplicationDataId { get; set; } = string.Empty;

        public static DirectShape CreateElement(Document document, ElementId categoryId)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            return document.AddElement(new DirectShape { Category = Category.GetCategory(document, categoryId) });
        }

        public void SetShape(IList<GeometryObject> shape) { this.shape.Clear(); this.shape.AddRange(shape); Touch(true); }
        public void AppendShape(IList<GeometryObject> shape) { this.shape.AddRange(shape); Touch(true); }
        public void SetName(string name) { Name = name; }

        internal override void WriteExtra(Newtonsoft.Json.Linq.JObject item)
        {
            item["applicationId"] = ApplicationId;
            item["applicationDataId"] = ApplicationDataId;
        }

        internal override void ReadExtra(Newtonsoft.Json.Linq.JObject item)
        {
            ApplicationId = (string)item["applicationId"] ?? string.Empty;
            ApplicationDataId = (string)item["applicationDataId"] ?? string.Empty;
        }
    }
}

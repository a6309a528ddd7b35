// Stand-in for Autodesk.Revit.DB.DirectShape: an element holding given geometry.
using System.Collections.Generic;
using System.Linq;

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

        // An instance of the library's definition: the type's shape, placed by the transform.
        public static DirectShape CreateElementInstance(Document document, ElementId typeId, ElementId categoryId, string definitionId, Transform trf)
        {
            ElementId definitionTypeId;
            if (!DirectShapeLibrary.GetDirectShapeLibrary(document).definitionTypes.TryGetValue(definitionId ?? string.Empty, out definitionTypeId) || definitionTypeId != typeId || !(document.GetElement(typeId) is DirectShapeType type))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The definition is not in the document's DirectShapeLibrary.");
            var ds = CreateElement(document, categoryId);
            ds.TypeId = typeId;
            foreach (var g in type.shape) ds.shape.Add(g is Solid s ? SolidUtils.CreateTransformed(s, trf) : g);
            return ds;
        }

        public void SetTypeId(ElementId typeId)
        {
            if (!(Document?.GetElement(typeId) is DirectShapeType)) throw new Autodesk.Revit.Exceptions.ArgumentException("Not a DirectShapeType.");
            TypeId = typeId;
            Touch(false);
        }

        public override GeometryElement get_Geometry(Options options) { return new GeometryElement(shape); }

        internal override Parameter BuiltInParameterValue(BuiltInParameter parameterId)
        {
            return parameterId == BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS ? AddParameter("Comments", StorageType.String, parameterId) : null;
        }

        internal override void WriteExtra(Newtonsoft.Json.Linq.JObject item)
        {
            item["applicationId"] = ApplicationId;
            item["applicationDataId"] = ApplicationDataId;
            if (TypeId != ElementId.InvalidElementId) item["typeId"] = TypeId.Value;
            foreach (var solid in shape.OfType<Solid>()) { item["solid"] = solid.ToJson(); break; }
        }

        internal override void ReadExtra(Newtonsoft.Json.Linq.JObject item)
        {
            ApplicationId = (string)item["applicationId"] ?? string.Empty;
            ApplicationDataId = (string)item["applicationDataId"] ?? string.Empty;
            if (item["typeId"] != null) TypeId = new ElementId((long)item["typeId"]);
            var solid = Solid.FromJson(item["solid"] as Newtonsoft.Json.Linq.JObject);
            if (solid != null) shape.Add(solid);
        }
    }
}

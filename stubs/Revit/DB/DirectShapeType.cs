// Stand-in for Autodesk.Revit.DB.DirectShapeType: a type element holding the shape its instances show.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class DirectShapeType : ElementType
    {
        internal readonly List<GeometryObject> shape = new List<GeometryObject>();

        protected internal DirectShapeType() { }

        public static DirectShapeType Create(Document document, string name, ElementId categoryId)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            var type = new DirectShapeType { Category = Category.GetCategory(document, categoryId) };
            type.Name = name;
            return document.AddElement(type);
        }

        public void SetShape(IList<GeometryObject> shape) { this.shape.Clear(); this.shape.AddRange(shape); Touch(true); }
    }
}

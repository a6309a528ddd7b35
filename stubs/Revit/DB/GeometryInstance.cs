// Stand-in for Autodesk.Revit.DB.GeometryInstance: geometry of a symbol placed by a transform.
// The stand-in elements give their solids directly, so no element geometry holds one.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement symbolGeometry;

        internal GeometryInstance(GeometryElement symbolGeometry, Transform transform, bool isElementGeometry)
        {
            this.symbolGeometry = symbolGeometry;
            Transform = transform;
            IsElementGeometry = isElementGeometry;
        }

        public Transform Transform { get; }
        public bool IsElementGeometry { get; }

        public GeometryElement GetInstanceGeometry()
        {
            return new GeometryElement(symbolGeometry.Select(g => g is Solid s ? SolidUtils.CreateTransformed(s, Transform) : g));
        }
    }
}

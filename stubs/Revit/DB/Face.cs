// Stand-in for Autodesk.Revit.DB.Face: one face of a Solid, with its material and graphics style.
namespace Autodesk.Revit.DB
{
    public class Face : GeometryObject
    {
        internal Face(ElementId materialElementId, ElementId graphicsStyleId)
        {
            MaterialElementId = materialElementId ?? ElementId.InvalidElementId;
            GraphicsStyleId = graphicsStyleId ?? ElementId.InvalidElementId;
        }

        public ElementId MaterialElementId { get; }
    }
}

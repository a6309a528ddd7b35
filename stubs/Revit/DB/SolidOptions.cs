// Stand-in for Autodesk.Revit.DB.SolidOptions: the material and graphics style given to a created solid.
namespace Autodesk.Revit.DB
{
    public class SolidOptions
    {
        public SolidOptions(ElementId materialId, ElementId graphicsStyleId)
        {
            MaterialId = materialId ?? ElementId.InvalidElementId;
            GraphicsStyleId = graphicsStyleId ?? ElementId.InvalidElementId;
        }

        public ElementId MaterialId { get; set; }
        public ElementId GraphicsStyleId { get; set; }
    }
}

// Stand-in for Autodesk.Revit.DB.GeometryObject: base of geometry values.
namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject
    {
        public ElementId GraphicsStyleId { get; internal set; } = ElementId.InvalidElementId;
    }
}

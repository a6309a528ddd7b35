// Stand-in for Autodesk.Revit.DB.GraphicsStyle: a line/graphics style element.
namespace Autodesk.Revit.DB
{
    public class GraphicsStyle : Element
    {
        protected internal GraphicsStyle() { }

        public GraphicsStyleType GraphicsStyleType { get; internal set; } = GraphicsStyleType.Projection;
        public Category GraphicsStyleCategory { get { return Category; } }
    }
}

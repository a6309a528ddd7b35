// Stand-in for Autodesk.Revit.DB.EdgeArray: the edges of a Solid; only their number is modelled.
namespace Autodesk.Revit.DB
{
    public class EdgeArray
    {
        internal EdgeArray(int size) { Size = size; }

        public int Size { get; }
    }
}

// Stand-in for Autodesk.Revit.DB.Location: where an element is placed.
namespace Autodesk.Revit.DB
{
    public class Location
    {
        protected internal Location() { }

        internal Element Owner { get; set; }

        public virtual bool Move(XYZ translation) { return false; }
        public virtual bool Rotate(Line axis, double angle) { return false; }
    }
}

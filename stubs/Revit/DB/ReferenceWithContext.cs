// Stand-in for Autodesk.Revit.DB.ReferenceWithContext: one hit of a ReferenceIntersector ray, with its distance from the ray origin.
namespace Autodesk.Revit.DB
{
    public class ReferenceWithContext
    {
        private readonly Reference reference;

        internal ReferenceWithContext(Reference reference, double proximity) { this.reference = reference; Proximity = proximity; }

        public double Proximity { get; }
        public Reference GetReference() { return reference; }
    }
}

// Stand-in for Autodesk.Revit.DB.ChangeType: the kind of change an updater trigger listens to.
namespace Autodesk.Revit.DB
{
    public class ChangeType
    {
        internal enum Kind { Any, Geometry, Addition, Deletion, Parameter }

        internal ChangeType(Kind kind) { ChangeKind = kind; }

        internal Kind ChangeKind { get; }
    }
}

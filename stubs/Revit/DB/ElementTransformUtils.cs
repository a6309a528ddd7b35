// Stand-in for Autodesk.Revit.DB.ElementTransformUtils: moves and rotates elements.
namespace Autodesk.Revit.DB
{
    public static class ElementTransformUtils
    {
        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            var e = Require(document, elementToMove);
            if (e.Location == null || !e.Location.Move(translation)) throw new Autodesk.Revit.Exceptions.ArgumentException("The element cannot be moved.");
        }

        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
        {
            var e = Require(document, elementToRotate);
            if (e.Location == null || !e.Location.Rotate(axis, angle)) throw new Autodesk.Revit.Exceptions.ArgumentException("The element cannot be rotated.");
        }

        private static Element Require(Document document, ElementId id)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            var e = document.GetElement(id);
            if (e == null) throw new Autodesk.Revit.Exceptions.ArgumentException("The element is not in the document.");
            if (e.Pinned) throw new Autodesk.Revit.Exceptions.ArgumentException("The element is pinned.");
            return e;
        }
    }
}

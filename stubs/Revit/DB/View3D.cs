// Stand-in for Autodesk.Revit.DB.View3D: a 3D view, with an optional section box.
namespace Autodesk.Revit.DB
{
    public class View3D : View
    {
        private BoundingBoxXYZ sectionBox;

        protected internal View3D() { ViewType = ViewType.ThreeD; }

        public bool IsSectionBoxActive { get; set; }
        public bool IsPerspective { get; internal set; }

        private ViewOrientation3D orientation = new ViewOrientation3D(new XYZ(-1, -1, 1), new XYZ(0, 0, 1), new XYZ(1, 1, -1).Normalize());

        public bool IsLocked { get; private set; }
        public bool CanBeLocked() { return true; }

        public static View3D CreatePerspective(Document document, ElementId viewFamilyTypeId)
        {
            return Create(document, viewFamilyTypeId, true);
        }

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            return Create(document, viewFamilyTypeId, false);
        }

        private static View3D Create(Document document, ElementId viewFamilyTypeId, bool perspective)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            if (!(document.GetElement(viewFamilyTypeId) is ViewFamilyType)) throw new Autodesk.Revit.Exceptions.ArgumentException("Not a view family type.");
            var view = new View3D { IsPerspective = perspective, TypeId = viewFamilyTypeId, Category = new Category(BuiltInCategory.OST_Views) };
            view.Name = "3D View " + document.NextElementId;
            return document.AddElement(view);
        }

        public ViewOrientation3D GetOrientation() { return orientation; }

        public void SetOrientation(ViewOrientation3D newViewOrientation3D)
        {
            if (IsLocked) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The view is locked.");
            orientation = newViewOrientation3D;
            Touch(false);
        }

        public void SaveOrientationAndLock() { IsLocked = true; Touch(false); }
        public void SaveOrientation() { Touch(false); }
        public void Unlock() { IsLocked = false; Touch(false); }

        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Coordination;

        public BoundingBoxXYZ GetSectionBox() { return sectionBox ?? new BoundingBoxXYZ(); }
        public void SetSectionBox(BoundingBoxXYZ box) { sectionBox = box; IsSectionBoxActive = box != null; Touch(false); }
    }
}

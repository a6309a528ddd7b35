// Stand-in for Autodesk.Revit.DB.View3D: a 3D view, with an optional section box.
namespace Autodesk.Revit.DB
{
    public class View3D : View
    {
        private BoundingBoxXYZ sectionBox;

        protected internal View3D() { ViewType = ViewType.ThreeD; }

        public bool IsSectionBoxActive { get; set; }
        public bool IsPerspective { get; internal set; }

        public BoundingBoxXYZ GetSectionBox() { return sectionBox ?? new BoundingBoxXYZ(); }
        public void SetSectionBox(BoundingBoxXYZ box) { sectionBox = box; IsSectionBoxActive = box != null; Touch(false); }
    }
}

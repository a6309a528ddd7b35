// Stand-in for Autodesk.Revit.DB.ViewCropRegionShapeManager: sets or removes the non-rectangular crop shape of a view.
namespace Autodesk.Revit.DB
{
    public class ViewCropRegionShapeManager
    {
        private readonly View view;

        internal ViewCropRegionShapeManager(View view) { this.view = view; }

        public bool ShapeSet { get { return view.cropShape != null; } }

        public void SetCropShape(CurveLoop boundary) { view.cropShape = boundary; view.Touch(false); }

        /// <summary>False when the view had no crop shape to remove.</summary>
        public bool RemoveCropRegionShape()
        {
            if (view.cropShape == null) return false;
            view.cropShape = null;
            view.Touch(false);
            return true;
        }
    }
}

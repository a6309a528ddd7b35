// Stand-in for Autodesk.Revit.UI.UIView: a view open in the user interface; it keeps its zoom rectangle
// (ZoomToFit fits it around the elements visible in the view).
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class UIView : IDisposable
    {
        private readonly Document document;
        private readonly UISession session;

        internal UIView(Document document, ElementId viewId)
        {
            this.document = document;
            session = UISession.Of(document.Application);
            ViewId = viewId;
        }

        public ElementId ViewId { get; }
        public bool IsValidObject { get { return document.IsValidObject && session.OpenViews(document).Contains(ViewId); } }

        public IList<XYZ> GetZoomCorners()
        {
            var corners = session.GetZoom(document, ViewId);
            if (corners == null) { ZoomToFit(); corners = session.GetZoom(document, ViewId); }
            return corners.ToList();
        }

        public void ZoomToFit()
        {
            var view = document.GetElement(ViewId) as View;
            XYZ min = null, max = null;
            if (view != null)
            {
                foreach (var e in new FilteredElementCollector(document).WhereElementIsNotElementType())
                {
                    if (e is View || !view.IsElementVisibleInView(e.Id)) continue;
                    var box = e.get_BoundingBox(view);
                    if (box == null) continue;
                    min = min == null ? box.Min : Min(min, box.Min);
                    max = max == null ? box.Max : Max(max, box.Max);
                }
            }
            session.SetZoom(document, ViewId, new[] { min ?? XYZ.Zero, max ?? XYZ.Zero });
        }

        public void Close()
        {
            var open = session.OpenViews(document);
            if (open.Count <= 1) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The last open view of a document cannot be closed.");
            open.Remove(ViewId);
            if (document.ActiveViewId == ViewId) session.Activate(document, document.GetElement(open.Last()) as View);
        }

        public void Dispose() { }

        private static XYZ Min(XYZ a, XYZ b) { return new XYZ(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)); }
        private static XYZ Max(XYZ a, XYZ b) { return new XYZ(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)); }
    }
}

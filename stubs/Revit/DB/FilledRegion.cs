// Stand-in for Autodesk.Revit.DB.FilledRegion: a 2D filled area drawn in a view.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class FilledRegion : Element
    {
        internal readonly List<CurveLoop> boundaries = new List<CurveLoop>();

        protected internal FilledRegion() { }

        public bool IsMasking { get { return (Document?.GetElement(TypeId) as FilledRegionType)?.IsMasking ?? false; } }

        public static FilledRegion Create(Document document, ElementId typeId, ElementId viewId, IList<CurveLoop> boundaries)
        {
            if (!document.IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not in a transaction.");
            var region = new FilledRegion { TypeId = typeId, OwnerViewId = viewId, Category = new Category(BuiltInCategory.OST_DetailComponents) };
            region.boundaries.AddRange(boundaries);
            return document.AddElement(region);
        }

        public IList<CurveLoop> GetBoundaries() { return boundaries.ToList(); }

        internal ElementId LineStyleId { get; private set; } = ElementId.InvalidElementId;
        public void SetLineStyleId(ElementId lineStyleId) { LineStyleId = lineStyleId; Touch(false); }
    }
}

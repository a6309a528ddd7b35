// Stand-in for Autodesk.Revit.DB.FilledRegion: a 2D filled area drawn in a view.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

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

        internal override Parameter BuiltInParameterValue(BuiltInParameter parameterId)
        {
            return parameterId == BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS ? AddParameter("Comments", StorageType.String, parameterId) : null;
        }

        internal override void WriteExtra(JObject item)
        {
            if (TypeId != ElementId.InvalidElementId) item["typeId"] = TypeId.Value;
            item["boundaries"] = new JArray(boundaries.Select(loop => new JArray(loop.Select(c =>
                new JArray(new[] { c.GetEndPoint(0), c.GetEndPoint(1) }.Concat(c is Arc ? new[] { c.Evaluate(0.5, true) } : new XYZ[0]).Select(p => new JArray(p.X, p.Y, p.Z)))))));
        }

        internal override void ReadExtra(JObject item)
        {
            if (item["typeId"] != null) TypeId = new ElementId((long)item["typeId"]);
            foreach (var loop in (item["boundaries"] as JArray ?? new JArray()).OfType<JArray>())
                boundaries.Add(CurveLoop.Create(loop.OfType<JArray>().Select(c =>
                {
                    var p = c.OfType<JArray>().Select(a => new XYZ((double)a[0], (double)a[1], (double)a[2])).ToList();
                    return p.Count == 3 ? (Curve)Arc.Create(p[0], p[1], p[2]) : Line.CreateBound(p[0], p[1]);
                }).ToList()));
        }
    }
}

// Stand-in for Autodesk.Revit.DB.ReferenceIntersector: casts a ray through the elements shown in a 3D view
// (each element's bounding box stands for its geometry; elements without extent are not hit).
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class ReferenceIntersector
    {
        private readonly View3D view;

        public ReferenceIntersector(View3D view3d) { view = view3d; }

        public bool FindReferencesInRevitLinks { get; set; }

        public IList<ReferenceWithContext> Find(XYZ origin, XYZ direction)
        {
            var hits = new List<ReferenceWithContext>();
            var d = direction.Normalize();
            foreach (var e in view.Document.AllElements)
            {
                if (e is View || e is ElementType || !view.IsElementVisibleInView(e.Id)) continue;
                var box = e.get_BoundingBox(null);
                if (box == null || box.Min.IsAlmostEqualTo(box.Max)) continue;
                double near = double.NegativeInfinity, far = double.PositiveInfinity;
                double[] o = { origin.X, origin.Y, origin.Z }, v = { d.X, d.Y, d.Z };
                double[] lo = { box.Min.X, box.Min.Y, box.Min.Z }, hi = { box.Max.X, box.Max.Y, box.Max.Z };
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (Math.Abs(v[i]) < 1e-12) { miss = o[i] < lo[i] || o[i] > hi[i]; continue; }
                    double t1 = (lo[i] - o[i]) / v[i], t2 = (hi[i] - o[i]) / v[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                if (miss) continue;
                // Like the host, every face crossed is a hit (behind the origin with negative proximity).
                foreach (var t in new[] { near, far })
                    hits.Add(new ReferenceWithContext(new Reference(e.Id, origin + d * t), t));
            }
            return hits;
        }
    }
}

// Stand-in for Autodesk.Revit.DB.SolidUtils: moves a prism Solid (turns about the vertical and
// shifts; other transforms would tilt the prism, which this stand-in does not model).
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform)
        {
            if (!transform.BasisZ.IsAlmostEqualTo(XYZ.BasisZ)) throw new Autodesk.Revit.Exceptions.ArgumentException("The stand-in moves solids without tilting them.");
            var pts = solid.outline.Select(p => transform.OfPoint(p));
            return new Solid(pts, solid.zMin + transform.Origin.Z, solid.zMax + transform.Origin.Z, solid.materialId, solid.GraphicsStyleId);
        }
    }
}

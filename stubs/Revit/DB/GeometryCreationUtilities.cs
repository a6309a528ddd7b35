// Stand-in for Autodesk.Revit.DB.GeometryCreationUtilities: extrusion of one closed profile along
// the vertical, which gives the prism Solid this stand-in models.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist, SolidOptions solidOptions)
        {
            if (profileLoops == null || profileLoops.Count == 0) throw new Autodesk.Revit.Exceptions.ArgumentException("No profile loop.");
            if (profileLoops.Count > 1) throw new Autodesk.Revit.Exceptions.ArgumentException("The stand-in extrudes one loop (no holes).");
            var dir = extrusionDir.Normalize();
            if (Math.Abs(Math.Abs(dir.Z) - 1) > 1e-9) throw new Autodesk.Revit.Exceptions.ArgumentException("The stand-in extrudes along the vertical only.");
            var pts = Solid.OutlineOf(profileLoops[0]);
            if (pts.Count < 3) throw new Autodesk.Revit.Exceptions.ArgumentException("The profile loop is not closed.");
            double z0 = pts[0].Z;
            var solid = new Solid(pts, z0, z0 + dir.Z * extrusionDist, solidOptions?.MaterialId, solidOptions?.GraphicsStyleId);
            if (solid.IsEmpty) throw new Autodesk.Revit.Exceptions.ArgumentException("The extrusion would be empty.");
            return solid;
        }
    }
}

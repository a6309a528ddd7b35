// Piece of the PridaDor HelperFunctions: CreateRotatedDirections, SimplifyDirections and GetOrCreateFilledRegionType, which the collision-domain drawing calls.
using Autodesk.Revit.DB;
using log4net;
using Simplifynet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PelteDex.Classes.RevitExtensions;
using Patterns = PelteDex.CommonFunctions.Patterns;
using Settings = PelteDex.RenraBex.Settings;

namespace PelteDex.PridaDor.Functions
{
    public static partial class HelperFunctions
    {
        private static List<XYZDirection> CreateRotatedDirections(double startrad, double endrad, double angleinterval, XYZ eyeplx, XYZ forwardplx)
        {
            List<XYZDirection> xyzDirections = new List<XYZDirection>();

            // The last step is snapped onto endrad, so the end direction is always included even
            // when the span is not a whole number of steps. With start 0, end 1.0 and interval
            // 0.3, the angles are 0, 0.3, 0.6, then 0.9 is replaced by 1.0 because only 0.1 is
            // left, and the loop then ends. An interval of zero or less never advances the loop.
            for (double i = startrad; i <= endrad; i += angleinterval)
            {
                if (endrad - i < angleinterval)
                {
                    i = endrad;
                }
                Line forwardLine = Line.CreateUnbound(eyeplx, forwardplx);
                // The rotation is about the vertical axis through the eye point flattened to z =
                // 0. Each stored angle is the offset in radians from the forward line, and it is
                // paired with the direction it produced.
                Transform rotation = Transform.CreateRotationAtPoint(new XYZ(0, 0, 1), i,
                    new XYZ(eyeplx.X, eyeplx.Y, 0));
                Line rotatedLine = forwardLine.CreateTransformed(rotation) as Line;
                //MakeLine unbound causes normal vector issues
                xyzDirections.Add(new XYZDirection(rotatedLine.Direction, i));
            }

            return xyzDirections;
        }

        private static List<XYZDirection> SimplifyDirections(List<XYZDirection> xyzDirections, double SmallestAngle)
        {
            List<XYZDirection> simplifiedxyzDirections = new List<XYZDirection>();
            //Simplify the above using a package fetched from nuget
            var points = xyzDirections.Select(it => new Simplifynet.Point(it.Direction.X, it.Direction.Y, it.Direction.Z)).ToArray();
            
            //Distance Tolerance should be smalled angle
            var simplifiedPoints = new SimplifyUtility3D().Simplify(points, SmallestAngle, true);


            //get the original xyzdirection back
            foreach (var sp in simplifiedPoints)
            {
                var point = new XYZ(sp.X, sp.Y, sp.Z);
                // The simplifier returns bare coordinates, so each one is matched back to its
                // source direction by near-equality to recover the angle. A point with no match is
                // dropped, and where two directions coincide the first one wins.
                var spaaa = xyzDirections.Where(it => it.Direction.IsAlmostEqualTo(point)).FirstOrDefault();
                if (spaaa != null)
                    simplifiedxyzDirections.Add(spaaa);
            }
            return (simplifiedxyzDirections);
        }

        // The region type of that name, or a copy of the first one with that colour and fill pattern.
        private static FilledRegionType GetOrCreateFilledRegionType(Patterns pattern, Document doc, List<FilledRegionType> regionTypes, string name, Color color, bool visible)
        {
            var type = regionTypes.FirstOrDefault(t => t.Name == name);
            if (type == null && regionTypes.Count > 0)
            {
                type = regionTypes.First().Duplicate(name) as FilledRegionType;
                type.ForegroundPatternColor = color;
                type.IsMasking = !visible;
                if (pattern != null)
                    type.ForegroundPatternId = doc.GetElements<FillPatternElement>().First(fp => fp.Name == pattern.Name).Id;
                regionTypes.Add(type);
            }
            return type;
        }
    }
}

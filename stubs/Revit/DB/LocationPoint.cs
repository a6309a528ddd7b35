// Stand-in for Autodesk.Revit.DB.LocationPoint: a point location with a rotation about Z.
using System;

namespace Autodesk.Revit.DB
{
    public class LocationPoint : Location
    {
        private XYZ point = XYZ.Zero;
        private double rotation;

        internal LocationPoint(XYZ point, double rotation) { this.point = point ?? XYZ.Zero; this.rotation = rotation; }

        public XYZ Point
        {
            get { return point; }
            set { point = value ?? XYZ.Zero; Owner?.Touch(true); }
        }

        public double Rotation { get { return rotation; } }

        internal void SetRotation(double value) { rotation = value; Owner?.Touch(true); }

        public override bool Move(XYZ translation)
        {
            Point = point + translation;
            return true;
        }

        public override bool Rotate(Line axis, double angle)
        {
            XYZ origin = axis.Origin;
            double c = Math.Cos(angle), s = Math.Sin(angle);
            double x = point.X - origin.X, y = point.Y - origin.Y;
            point = new XYZ(origin.X + x * c - y * s, origin.Y + x * s + y * c, point.Z);
            SetRotation(rotation + angle);
            return true;
        }
    }
}

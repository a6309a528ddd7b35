// Stand-in for Autodesk.Revit.DB.XYZ: an immutable 3D point/vector in feet.
using System;

namespace Autodesk.Revit.DB
{
    public class XYZ
    {
        public static XYZ Zero { get { return new XYZ(0, 0, 0); } }
        public static XYZ BasisX { get { return new XYZ(1, 0, 0); } }
        public static XYZ BasisY { get { return new XYZ(0, 1, 0); } }
        public static XYZ BasisZ { get { return new XYZ(0, 0, 1); } }

        public XYZ() { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public double this[int idx] { get { return idx == 0 ? X : idx == 1 ? Y : Z; } }

        public XYZ Add(XYZ o) { return new XYZ(X + o.X, Y + o.Y, Z + o.Z); }
        public XYZ Subtract(XYZ o) { return new XYZ(X - o.X, Y - o.Y, Z - o.Z); }
        public XYZ Multiply(double d) { return new XYZ(X * d, Y * d, Z * d); }
        public XYZ Divide(double d) { return new XYZ(X / d, Y / d, Z / d); }
        public XYZ Negate() { return new XYZ(-X, -Y, -Z); }
        public double GetLength() { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        public XYZ Normalize() { double l = GetLength(); return l == 0 ? Zero : Divide(l); }
        public double DotProduct(XYZ o) { return X * o.X + Y * o.Y + Z * o.Z; }
        public XYZ CrossProduct(XYZ o) { return new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X); }
        public double DistanceTo(XYZ o) { return Subtract(o).GetLength(); }
        public double AngleTo(XYZ o)
        {
            double d = GetLength() * o.GetLength();
            return d == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(o) / d)));
        }
        // Angle from this vector to the given one, counterclockwise about the normal, in [0, 2*PI).
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = this - n * DotProduct(n), b = right - n * right.DotProduct(n);
            double angle = Math.Atan2(n.DotProduct(a.CrossProduct(b)), a.DotProduct(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public bool IsAlmostEqualTo(XYZ o) { return IsAlmostEqualTo(o, 1e-9); }
        public bool IsAlmostEqualTo(XYZ o, double tolerance) { return DistanceTo(o) <= tolerance; }
        public bool IsZeroLength() { return GetLength() == 0; }
        public bool IsUnitLength() { return Math.Abs(GetLength() - 1) < 1e-9; }

        public static XYZ operator +(XYZ a, XYZ b) { return a.Add(b); }
        public static XYZ operator -(XYZ a, XYZ b) { return a.Subtract(b); }
        public static XYZ operator -(XYZ a) { return a.Negate(); }
        public static XYZ operator *(XYZ a, double d) { return a.Multiply(d); }
        public static XYZ operator *(double d, XYZ a) { return a.Multiply(d); }
        public static XYZ operator /(XYZ a, double d) { return a.Divide(d); }

        public override string ToString() { return "(" + X + ", " + Y + ", " + Z + ")"; }
    }
}

// Stand-in for Autodesk.Revit.DB.Transform: an affine transform (basis vectors + origin).
namespace Autodesk.Revit.DB
{
    public class Transform
    {
        public Transform(Transform source)
        {
            Origin = source.Origin; BasisX = source.BasisX; BasisY = source.BasisY; BasisZ = source.BasisZ;
        }

        private Transform() { }

        public static Transform Identity { get { return new Transform { Origin = XYZ.Zero, BasisX = XYZ.BasisX, BasisY = XYZ.BasisY, BasisZ = XYZ.BasisZ }; } }

        public static Transform CreateTranslation(XYZ vector)
        {
            var t = Identity; t.Origin = vector; return t;
        }

        public static Transform CreateRotation(XYZ axis, double angle)
        {
            return CreateRotationAtPoint(axis, angle, XYZ.Zero);
        }

        public static Transform CreateRotationAtPoint(XYZ axis, double angle, XYZ origin)
        {
            XYZ a = axis.Normalize();
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle), t1 = 1 - c;
            var r = new Transform
            {
                BasisX = new XYZ(c + a.X * a.X * t1, a.Y * a.X * t1 + a.Z * s, a.Z * a.X * t1 - a.Y * s),
                BasisY = new XYZ(a.X * a.Y * t1 - a.Z * s, c + a.Y * a.Y * t1, a.Z * a.Y * t1 + a.X * s),
                BasisZ = new XYZ(a.X * a.Z * t1 + a.Y * s, a.Y * a.Z * t1 - a.X * s, c + a.Z * a.Z * t1),
                Origin = XYZ.Zero,
            };
            r.Origin = origin - r.OfVector(origin);
            return r;
        }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public bool IsConformal { get { double l = BasisX.GetLength(); return System.Math.Abs(BasisY.GetLength() - l) < 1e-9 && System.Math.Abs(BasisZ.GetLength() - l) < 1e-9 && System.Math.Abs(BasisX.DotProduct(BasisY)) < 1e-9 && System.Math.Abs(BasisY.DotProduct(BasisZ)) < 1e-9 && System.Math.Abs(BasisX.DotProduct(BasisZ)) < 1e-9; } }

        public XYZ OfPoint(XYZ p) { return Origin + OfVector(p); }
        public XYZ OfVector(XYZ v) { return BasisX * v.X + BasisY * v.Y + BasisZ * v.Z; }

        public Transform Multiply(Transform right)
        {
            return new Transform { Origin = OfPoint(right.Origin), BasisX = OfVector(right.BasisX), BasisY = OfVector(right.BasisY), BasisZ = OfVector(right.BasisZ) };
        }

        public Transform Inverse
        {
            get
            {
                // Orthonormal basis assumed (rotations and translations).
                var inv = new Transform
                {
                    BasisX = new XYZ(BasisX.X, BasisY.X, BasisZ.X),
                    BasisY = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y),
                    BasisZ = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z),
                    Origin = XYZ.Zero,
                };
                inv.Origin = inv.OfVector(Origin).Negate();
                return inv;
            }
        }

        public static Transform operator *(Transform left, Transform right) { return left.Multiply(right); }
    }
}

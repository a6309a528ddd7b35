/*
 * Pairs a Revit XYZ vector with an angle value in a mutable holder, whose properties read and
 * write plain private fields.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class XYZDirection
    {
        private XYZ direction;
        public XYZDirection(XYZ xyz, double a)
        {
            // The constructor sets both values through the property setters, with no checks, so a
            // null vector is stored as given.
            Direction = xyz;
            Angle = a;
        }

        public XYZ Direction { get => direction; set => direction = value; }
        public double Angle { get => angle; set => angle = value; }
        private double angle;
    }
}

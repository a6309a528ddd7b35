/*
 * Pairs a Revit XYZ direction with an angle. Both can be set after construction, and neither value
 * is converted or checked.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class XYZDirection
    {
        private XYZ _direction;
        private double _angle;
        public XYZDirection(XYZ xyz, double angle)
        {
            Direction = xyz;
            Angle = angle;
        }

        public XYZ Direction
        {
            get => _direction;
            set => _direction = value;
        }

        public double Angle
        {
            get => _angle;
            set => _angle = value;
        }
    }
}

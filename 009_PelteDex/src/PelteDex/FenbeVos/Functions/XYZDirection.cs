/*
 * Holds a Revit XYZ direction vector paired with an angle value, as two settable properties that
 * the constructor assigns.
 */
using Autodesk.Revit.DB;

namespace PelteDex.FenbeVos.Functions
{
    public class XYZDirection
    {
        private XYZ _xyz;
        private double _angle;

        public XYZDirection(XYZ xyz, double angle)
        {
            Direction = xyz;
            Angle = angle;
        }

        public XYZ Direction { get => _xyz; set => _xyz = value; }
        public double Angle { get => _angle; set => _angle = value; }
    }
}

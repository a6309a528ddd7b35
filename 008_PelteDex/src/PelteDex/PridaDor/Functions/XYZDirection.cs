/*
 * Pairs a Revit XYZ direction vector with an angle value as settable properties.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class XYZDirection
    {
        public XYZDirection(XYZ xyz, double a)
        {
            Direction = xyz;
            Angle = a;
        }
        public XYZ Direction { get; set; }
        public double Angle { get; set; }
    }
}

/*
 * Bundles a Revit XYZ vector with a numeric angle in one mutable object.
 */
using Autodesk.Revit.DB;

using PelteDex.AxisLogging;

namespace PelteDex.PridaDor.Functions
{
    public class XYZDirection
    {
        public XYZ Direction { get; set; }

        public double Angle { get; set; }

        /// <summary>
        /// Stores both arguments unchanged; neither is checked or normalized.
        /// </summary>
        public XYZDirection(XYZ xyz, double a)
        {
            Direction = xyz;
            Angle = a;
        }
    }
}

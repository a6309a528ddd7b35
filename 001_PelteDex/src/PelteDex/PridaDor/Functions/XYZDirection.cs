/*
 * Pairs a Revit XYZ direction vector with an angle, both settable after construction.
 */
namespace PelteDex.PridaDor.Functions
{
    public class XYZDirection
    {
        /// <summary>
        /// Stores both arguments unchanged, without null checks or normalizing.
        /// </summary>
        public XYZDirection(Autodesk.Revit.DB.XYZ direction, double angle)
        {
            Direction =direction;
            Angle=angle;
        }
        public Autodesk.Revit.DB.XYZ Direction { get; set; }
        public double Angle { get; set; }
    }
}

/*
 * Describes a named point of interest: its global position, Proximity value, related element and
 * PIType, which defaults to Unknown.
 */
using Autodesk.Revit.DB;
using System;

namespace PelteDex.PridaDor.Functions
{
    public class PointOfInterest
    {
        public string Name { get; set; }
        public XYZ GlobalPoint { get; set; }
        public double Proximity { get; set; }
        public Element Element { get; set; }
        public PIType Type { get; set; } = PIType.Unknown;
        public override string ToString()
        {
            try
            {
                // Shows the name and Proximity, which is the value MyInterestingObject sorts
                // points by.
                return $"{Name}  {Proximity}";
            }
            catch
            {
                return base.ToString();
            }
        }
    }
}

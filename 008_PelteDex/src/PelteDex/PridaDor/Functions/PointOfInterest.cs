/*
 * Data holder for a named point with a global XYZ position and a Proximity value.
 * MyInterestingObject orders points by Proximity to pick the nearest and farthest. The point also
 * carries a type that starts as PIType.Unknown and an associated Revit element.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class PointOfInterest
    {
        private string _name;
        private XYZ _globalPoint;
        private double _proximity;
        private PIType _type = PIType.Unknown;
        private Element _element;

        public PointOfInterest()
        {
        }

        public string Name { get => _name; set => _name = value; }
        public XYZ GlobalPoint { get => _globalPoint; set => _globalPoint = value; }
        public double Proximity { get => _proximity; set => _proximity = value; }
        public Element Element { get => _element; set => _element = value; }
        public PIType Type { get => _type; set => _type = value; }



        public override string ToString()
        {
            try
            {
                // Name and Proximity are formatted through a resource format string; if formatting
                // throws, object.ToString gives the type name instead.
                return string.Format(ResourceStrings.GetString(271244410) , Name, Proximity);
            }
            catch
            {
                return base.ToString();
            }
        }
    }
}

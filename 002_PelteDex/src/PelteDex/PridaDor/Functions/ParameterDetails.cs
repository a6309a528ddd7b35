/*
 * Holds a Revit Parameter together with an integer ShowFieldOfView value.
 */
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions
{
    public class ParameterDetails
    {
        public int ShowFieldOfView { get; set; }
        public Parameter Parameter { get; set; }
    }
}

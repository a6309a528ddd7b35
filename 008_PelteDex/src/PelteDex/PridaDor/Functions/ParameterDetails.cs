/*
 * Pairs a Revit Parameter with an integer ShowFieldOfView setting, both plain settable properties
 * with no checks.
 */
using Autodesk.Revit.DB;


namespace PelteDex.PridaDor.Functions
{
    public class ParameterDetails
    {

        private int _showFieldOfView;
        public int ShowFieldOfView { get => _showFieldOfView; set => _showFieldOfView = value; }

        private Parameter _parameter;
        public Parameter Parameter { get => _parameter; set => _parameter = value; }

    }
}

/*
 * Wraps one public string, so the object prints as that string, or as null when unset.
 */
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace PelteDex
{
    public class Environments
    {
        public string value;
        public override string ToString()
        {
            return value;
        }
    }
}

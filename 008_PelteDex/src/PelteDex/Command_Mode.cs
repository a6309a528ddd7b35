/*
 * Two holder classes each keep one public string and return it unchanged from ToString, null
 * included.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex
{
    public class Series
    {
        public string value;
        public override string ToString()
        {
            return this.value;
        }
    }

    public class Types
    {
        public  string value;
        public override string ToString()
        {
            return this.value;
        }
    }
}

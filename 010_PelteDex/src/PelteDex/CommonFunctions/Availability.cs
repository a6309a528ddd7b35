/*
 * Makes any command that uses it available at all times, whatever document or selection is active.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace PelteDex.CommonFunctions
{
    public class Availability : IExternalCommandAvailability
    {
        public bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories)
        {
            return true;
        }
    }
}

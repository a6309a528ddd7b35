/*
 * Makes a command available in every state, returning true regardless of the application or
 * selected categories.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using PelteDex.Classes.Helpers;

namespace PelteDex.CommonFunctions
{
    public class Availability : IExternalCommandAvailability
    {
        public bool IsCommandAvailable( UIApplication applicationData, CategorySet selectedCategories )
        {
            return true;
        }

    }
}

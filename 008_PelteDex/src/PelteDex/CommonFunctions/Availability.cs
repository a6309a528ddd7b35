/*
 * Reports any command using it as available, regardless of document or selection.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace PelteDex.CommonFunctions;

public class Availability : IExternalCommandAvailability
{
    public bool IsCommandAvailable
    (
        UIApplication applicationData, CategorySet selectedCategories)
    {
        return true;
    }
}

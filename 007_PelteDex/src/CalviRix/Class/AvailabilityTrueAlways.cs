/*
 * Reports a Revit command as available in every context, ignoring the application and any selected
 * categories.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CalviRix.Class;

public class AvailabilityTrueAlways : IExternalCommandAvailability
{
    public bool IsCommandAvailable(UIApplication uiApplication, CategorySet selectedCategories)
    {
        return true;
    }
}

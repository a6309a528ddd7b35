// Stand-in for Autodesk.Revit.UI.IExternalCommandAvailability: decides whether a command's button is enabled
// (a PushButtonData's AvailabilityClassName names a class implementing it).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }
}

// Stand-in for Autodesk.Revit.DB.ViewSection: a section view (only its class is used, to filter views).
namespace Autodesk.Revit.DB
{
    public class ViewSection : View
    {
        protected internal ViewSection() { ViewType = ViewType.Section; }
    }
}

// Stand-in for Autodesk.Revit.DB.ViewSheetSet: a saved set of views.
namespace Autodesk.Revit.DB
{
    public class ViewSheetSet : Element
    {
        protected internal ViewSheetSet() { }
    }
}

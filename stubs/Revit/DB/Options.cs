// Stand-in for Autodesk.Revit.DB.Options: options of an element's geometry query.
namespace Autodesk.Revit.DB
{
    public class Options
    {
        public bool IncludeNonVisibleObjects { get; set; }
    }
}

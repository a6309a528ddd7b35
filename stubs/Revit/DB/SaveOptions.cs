// Stand-in for Autodesk.Revit.DB.SaveOptions.
namespace Autodesk.Revit.DB
{
    public class SaveOptions
    {
        public bool Compact { get; set; }
    }
}

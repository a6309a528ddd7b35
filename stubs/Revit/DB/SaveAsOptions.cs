// Stand-in for Autodesk.Revit.DB.SaveAsOptions.
namespace Autodesk.Revit.DB
{
    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
        public bool Compact { get; set; }
        public int MaximumBackups { get; set; } = 3;
        public ElementId PreviewViewId { get; set; } = ElementId.InvalidElementId;
    }
}

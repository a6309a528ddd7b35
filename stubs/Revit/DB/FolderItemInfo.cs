// Stand-in for Autodesk.Revit.DB.FolderItemInfo: one folder of a project-browser organization (the grouping parameter and its value).
namespace Autodesk.Revit.DB
{
    public class FolderItemInfo
    {
        public FolderItemInfo(ElementId elementId, string name) { ElementId = elementId; Name = name; }

        public ElementId ElementId { get; }
        public string Name { get; }
    }
}

// Stand-in for Autodesk.Revit.DB.WorksetVisibility.
namespace Autodesk.Revit.DB
{
    public enum WorksetVisibility
    {
        Visible = 0,
        Hidden = 1,
        UseGlobalSetting = 2,
    }
}

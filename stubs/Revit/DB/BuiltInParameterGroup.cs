// Stand-in for Autodesk.Revit.DB.BuiltInParameterGroup: only the groups the add-in uses.
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_IDENTITY_DATA = -5000100,
        PG_GEOMETRY = -5000101,
        PG_TEXT = -5000123,
    }
}

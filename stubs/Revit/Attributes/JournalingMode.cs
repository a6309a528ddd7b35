// Stand-in for Autodesk.Revit.Attributes.JournalingMode.
namespace Autodesk.Revit.Attributes
{
    public enum JournalingMode
    {
        UsingCommandData = 0,
        NoCommandData = 1,
    }
}

// Stand-in for Autodesk.Revit.DB.LevelType: the type of a level (its parameters, e.g. Building Story).
namespace Autodesk.Revit.DB
{
    public class LevelType : ElementType
    {
        protected internal LevelType() { }
    }
}

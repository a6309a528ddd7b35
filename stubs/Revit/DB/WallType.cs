// Stand-in for Autodesk.Revit.DB.WallType: the type of a wall; its "Function" parameter (FUNCTION_PARAM) holds a WallFunction value.
// Model file: { "class": "WallType", "name": .., "parameters": { "Function": 1 } }; a wall names it by "typeId".
namespace Autodesk.Revit.DB
{
    public class WallType : ElementType
    {
        protected internal WallType() { Category = new Category(BuiltInCategory.OST_Walls); }
    }
}

// Stand-in for Autodesk.Revit.DB.LevelType: the type of a level (its parameters, e.g. Elevation Base).
namespace Autodesk.Revit.DB
{
    public class LevelType : ElementType
    {
        protected internal LevelType() { }

        // Elevation Base: 0 = Project Base Point (the default), 1 = Survey Point.
        internal override Parameter BuiltInParameterValue(BuiltInParameter parameterId)
        {
            return parameterId == BuiltInParameter.LEVEL_RELATIVE_BASE_TYPE ? new Parameter(this, new InternalDefinition("Elevation Base", StorageType.Integer, parameterId)) { value = 0 } : null;
        }
    }
}

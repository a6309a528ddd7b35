// Stand-in for Autodesk.Revit.DB.GroupTypeId: identifiers of parameter groups.
namespace Autodesk.Revit.DB
{
    public static class GroupTypeId
    {
        public static ForgeTypeId IdentityData { get { return new ForgeTypeId("autodesk.parameter.group:identityData-1.0.0"); } }
        public static ForgeTypeId Geometry { get { return new ForgeTypeId("autodesk.parameter.group:geometry-1.0.0"); } }
        public static ForgeTypeId Text { get { return new ForgeTypeId("autodesk.parameter.group:text-1.0.0"); } }
    }
}

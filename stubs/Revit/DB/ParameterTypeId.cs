// Stand-in for Autodesk.Revit.DB.ParameterTypeId: identifiers of built-in parameters (only those the add-in uses).
namespace Autodesk.Revit.DB
{
    public static class ParameterTypeId
    {
        public static ForgeTypeId AllModelModel { get { return new ForgeTypeId("autodesk.revit.parameter:allModelModel-1.0.0"); } }
        public static ForgeTypeId AllModelInstanceComments { get { return new ForgeTypeId("autodesk.revit.parameter:allModelInstanceComments-1.0.0"); } }
        public static ForgeTypeId AllModelMark { get { return new ForgeTypeId("autodesk.revit.parameter:allModelMark-1.0.0"); } }
    }
}

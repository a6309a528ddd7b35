// Stand-in for Autodesk.Revit.DB.ParameterUtils.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static class ParameterUtils
    {
        public static IList<ForgeTypeId> GetAllBuiltInGroups()
        {
            return new List<ForgeTypeId> { GroupTypeId.IdentityData, GroupTypeId.Geometry, GroupTypeId.Text };
        }
    }
}

/*
 * Pairs a Revit parameter group id with its parameters, and the list starts empty rather than
 * null.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamParameterGroup
    {
        public ForgeTypeId builtInParameterGroup { get; set; }
        public List<FamParameter> parameters { get; set; } = new List<FamParameter>();
    }
}

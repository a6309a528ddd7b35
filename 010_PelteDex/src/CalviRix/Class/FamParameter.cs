/*
 * Plain data holders: a family parameter known by name, and the parameters listed under one
 * built-in parameter group.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamParameter
    {
        public string Name { get; set; }

    }
    
    public class FamParameterGroup
    {
        public BuiltInParameterGroup builtInParameterGroup { get; set; }
        public List<FamParameter> parameters { get; set; } = new List<FamParameter>();
    }
}

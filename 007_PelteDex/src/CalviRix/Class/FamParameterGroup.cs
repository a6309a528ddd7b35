/*
 * Pairs a Revit BuiltInParameterGroup with the FamParameter entries filed under it. The list
 * starts empty instead of null, though its setter accepts any list, null included.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace CalviRix.Class
{
    public class FamParameterGroup
    {
        private BuiltInParameterGroup _builtInParameterGroup;
        private List<FamParameter> _parameters = new List<FamParameter>();

        public BuiltInParameterGroup builtInParameterGroup { get => _builtInParameterGroup; set => _builtInParameterGroup = value; }
        public List<FamParameter> parameters { get => _parameters; set => _parameters = value; }
    }
}

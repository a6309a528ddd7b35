/*
 * Carries one family parameter's settings as plain settable properties with no logic; the Revit
 * enum types fix the allowed group, parameter type and unit values.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyParameterNew
    {
        public FamilyParameterNew()
        {
        }

        public bool IsShared { get; set; }
        public string GUID { get; set; }
        public ElementId Id { get; set; }
        public string DefinitionName { get; set; }
        public Autodesk.Revit.DB.BuiltInParameterGroup DefinitionParameterGroup { get; set; }
        public Autodesk.Revit.DB.ParameterType DefinitionParameterType { get; set; }
        public Autodesk.Revit.DB.UnitType DefinitionUnitType { get; set; }
        /// <summary>
        /// Starts empty rather than null, and reports additions to bound controls.
        /// </summary>
        public BindingList<string> Files { get; set; } = new BindingList<string>();

    }
}

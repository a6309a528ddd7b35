/*
 * Mutable data holder for one family parameter: a shared flag with its GUID, element id, name,
 * group and unit ids, spec type, and a list of file entries.
 */
using Autodesk.Revit.DB;
using CalviRix.Class.Enums;
using System.ComponentModel;

namespace CalviRix.Forms;

public class FamilyParameterNew
{
    public bool IsShared { get; set; } = false;

    public string GUID { get; set; }

    public ElementId Id { get; set; }

    public string DefinitionName { get; set; }

    public ForgeTypeId DefinitionParameterGroup { get; set; }

    public SpecTypeEnum Type { get; set; }

    public ForgeTypeId DefinitionUnitType { get; set; }

    /// <summary>
    /// BindingList raises change notifications to bound controls and starts empty.
    /// </summary>
    public BindingList<string> Files { get; set; } = new BindingList<string>();

}

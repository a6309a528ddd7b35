/*
 * Holds one family parameter as plain values: whether it is shared, its GUID, element id,
 * definition name, group, parameter type and unit type, plus a list of file strings. Each property
 * just reads or writes its field with no checks. The class raises no change notifications for
 * these values.
 */
using System.ComponentModel;
using Autodesk.Revit.DB;

namespace CalviRix.Forms;

public class FamilyParameterNew
{
    private bool isShared;

    /// <summary>
    /// Kept as a string, and the setter accepts any text, including null, without checking its
    /// format.
    /// </summary>
    private string guid;

    private ElementId id;

    private string definitionName;

    private BuiltInParameterGroup definitionParameterGroup;

    private ParameterType definitionParameterType;

    private UnitType definitionUnitType;

    /// <summary>
    /// Starts as an empty list, so Files is not null until a caller assigns null. As a BindingList,
    /// it reports added and removed items to bound controls.
    /// </summary>
    private BindingList<string> files = new BindingList<string>();

    public bool IsShared
    {
        get
        {
            return isShared;
        }
        set
        {
            isShared = value;
        }
    }

    public string GUID
    {
        get
        {
            return guid;
        }
        set
        {
            guid = value;
        }
    }

    public ElementId Id
    {
        get
        {
            return id;
        }
        set
        {
            id = value;
        }
    }

    public string DefinitionName
    {
        get
        {
            return definitionName;
        }
        set
        {
            definitionName = value;
        }
    }

    public BuiltInParameterGroup DefinitionParameterGroup
    {
        get
        {
            return definitionParameterGroup;
        }
        set
        {
            definitionParameterGroup = value;
        }
    }

    public ParameterType DefinitionParameterType
    {
        get
        {
            return definitionParameterType;
        }
        set
        {
            definitionParameterType = value;
        }
    }

    public UnitType DefinitionUnitType
    {
        get
        {
            return definitionUnitType;
        }
        set
        {
            definitionUnitType = value;
        }
    }

    public BindingList<string> Files
    {
        get
        {
            return files;
        }
        set
        {
            files = value;
        }
    }
}

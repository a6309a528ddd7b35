/*
 * Groups the settings for a family update: a family path, a source file, a target family name, two
 * flags and a list of AssociateParameter entries. The properties pass straight through to their
 * fields, with no validation or change events.
 */
using System.ComponentModel;

namespace CalviRix.Forms;

public class FamilyUpdaterConfiguration
{
    private bool _specifyName;

    private bool _cleanupFiles;

    /// <summary>
    /// The three path and name strings start as string.Empty rather than null, so reading them
    /// before any assignment gives an empty string.
    /// </summary>
    private string _familyPath = string.Empty;

    private string _sourceFile = string.Empty;

    private string _targetFamily = string.Empty;

    /// <summary>
    /// Created empty so the list can be bound or filled at once. The setter can still replace it
    /// with another list or with null.
    /// </summary>
    private BindingList<AssociateParameter> _associateParameters = new BindingList<AssociateParameter>();

    public string FamilyPath
    {
        get
        {
            return _familyPath;
        }
        set
        {
            _familyPath = value;
        }
    }

    public string SourceFile
    {
        get
        {
            return _sourceFile;
        }
        set
        {
            _sourceFile = value;
        }
    }

    public string TargetFamily
    {
        get
        {
            return _targetFamily;
        }
        set
        {
            _targetFamily = value;
        }
    }

    public bool SpecifyName
    {
        get
        {
            return _specifyName;
        }
        set
        {
            _specifyName = value;
        }
    }

    public bool CleanupFiles
    {
        get
        {
            return _cleanupFiles;
        }
        set
        {
            _cleanupFiles = value;
        }
    }

    public BindingList<AssociateParameter> AssociateParameters
    {
        get
        {
            return _associateParameters;
        }
        set
        {
            _associateParameters = value;
        }
    }
}

/*
 * Describes one map by id, linkedId, name, type and revision strings, plus three lists: images,
 * blockers and installationPoints. The lists are created empty, so a new Map exposes empty
 * collections rather than null. The string fields have no initializer and start null.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Map
{
    private string _id;
    public string id
    {
        get { return this._id; }
        set { this._id = value; }
    }
    private string _linkedId;
    public string linkedId
    {
        get { return this._linkedId; }
        set { this._linkedId = value; }
    }
    private string _name;
    public string name
    {
        get { return this._name; }
        set { this._name = value; }
    }
    private string _type;
    public string type
    {
        get { return this._type; }
        set { this._type = value; }
    }
    /// <summary>
    /// Initialised here so Add works on a new Map; the setter swaps in whatever list reference it
    /// is given and does not merge with the old one.
    /// </summary>
    private List<Image> _images = new List<Image>();
    public List<Image> images
    {
        get { return this._images; }
        set { this._images = value; }
    }
    private List<Blocker> _blockers = new List<Blocker>();
    public List<Blocker> blockers
    {
        get { return this._blockers; }
        set { this._blockers = value; }
    }
    private List<Installationpoint> _installationPoints = new List<Installationpoint>();
    public List<Installationpoint> installationPoints
    {
        get { return this._installationPoints; }
        set { this._installationPoints = value; }
    }
    private string _revision;
    public string revision
    {
        get { return this._revision; }
        set { this._revision = value; }
    }
}

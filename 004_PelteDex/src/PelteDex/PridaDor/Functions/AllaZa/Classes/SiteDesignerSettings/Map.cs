/*
 * Map with identifiers, name, type and revision, holding its images, blockers and installation
 * points in lists.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Map
{
    public string id { get; set; }
    public string linkedId { get; set; }
    public string name { get; set; }
    public string type { get; set; }

    /// <summary>
    /// These lists start empty rather than null, so items can be added at once.
    /// </summary>
    public List<Image> images { get; set; } = new();

    public List<Blocker> blockers { get; set; } = new();

    public List<Installationpoint> installationPoints { get; set; } = new();

    public string revision { get; set; }
}

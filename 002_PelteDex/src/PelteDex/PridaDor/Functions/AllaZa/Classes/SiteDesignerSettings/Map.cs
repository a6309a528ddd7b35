/*
 * Groups a map's identifiers, type and revision with its images, blockers and installation points;
 * the three lists start empty rather than null.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;
public class Map
{
    public string id { get; set; }

    public string linkedId { get; set; }

    public string name { get; set; }

    public string type { get; set; }

    public List<Image> images { get; set; } = new();

    public List<Blocker> blockers { get; set; } = new();

    public List<Installationpoint> installationPoints { get; set; } = new();

    public string revision { get; set; }
}

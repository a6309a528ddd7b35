/*
 * Map carries ids, name, type and revision, and its image, blocker and installation-point lists
 * start empty rather than null.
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

/// <summary>
/// Point is a three-axis coordinate with doubles defaulting to zero.
/// </summary>
public class Point
{
    public double X { get; set; }
    public double Y { get; set; }
    public double Z { get; set; }
}

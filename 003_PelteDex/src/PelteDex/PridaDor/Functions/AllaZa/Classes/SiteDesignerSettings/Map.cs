/*
 * Holds one map's identity, type and revision plus image, blocker and installation-point lists,
 * each starting empty so items can be added without null checks.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Map
{
    public string id { get; set; }
    public string linkedId { get; set; }
    public string name { get; set; }
    public string type { get; set; }
    public List<Image> images { get; set; } = [];
    public List<Blocker> blockers { get; set; } = [];
    public List<Installationpoint> installationPoints { get; set; } = [];
    public string revision { get; set; }
}

/*
 * Describes a blocker by a color and a polyline list, which starts empty instead of null.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

public class Blocker
{
    public Blocker()
    {
        this.polyline = new List<Polyline>();
    }

    public string color { get; set; }

    public List<Polyline> polyline { get; set; }
}

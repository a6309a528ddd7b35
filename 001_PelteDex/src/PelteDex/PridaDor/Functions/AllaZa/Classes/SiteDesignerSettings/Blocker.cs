/*
 * Pairs a colour string with a list of polylines that starts empty, not null.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Blocker
    {
        public string color { get; set; }
        public List<Polyline> polyline { get; set; } = new List<Polyline>();
    }
}

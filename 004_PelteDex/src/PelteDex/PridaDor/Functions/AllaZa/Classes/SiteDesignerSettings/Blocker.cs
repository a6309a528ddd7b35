/*
 * A coloured blocker shape made of polylines, which start as an empty list.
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

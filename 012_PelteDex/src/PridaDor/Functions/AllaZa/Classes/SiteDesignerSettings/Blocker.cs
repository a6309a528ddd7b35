/*
 * Stores a color and a list of polylines, which starts out empty.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class Blocker {
        public string color { get; set; }
        public List<Polyline> polyline { get; set; } = [];
    }
}

/*
 * Keeps an insertion point and a view template id; the id starts as Revit's invalid element id,
 * turned into a long.
 */
using PelteDex.Classes.RevitExtensions;
using Autodesk.Revit.DB;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class AecSettings {
        public Point insertionPoint { get; set; }
        public long ViewTemplateId { get; set; } = ElementId.InvalidElementId.GetValue();
    }
}

/*
 * Holds an insertion point and a view template id that defaults to the value of Revit's invalid
 * element id.
 */
using Autodesk.Revit.DB;
using PelteDex.Classes.RevitExtensions;
using Point = System.Windows.Point;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class AecSettings
    {
        public Point insertionPoint { get; set; }

        public long ViewTemplateId { get; set; } = Autodesk.Revit.DB.ElementId.InvalidElementId.GetValue();
    }
}

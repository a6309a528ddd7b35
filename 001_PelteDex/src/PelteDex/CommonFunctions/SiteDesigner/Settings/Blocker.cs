/*
 * A colored blocker made of polylines; the polyline list starts empty rather than null.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    using PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings;

    public class Blocker
    {
        public string color { get; set; }

        public System.Collections.Generic.List<Polyline> polyline { get; set; } = new System.Collections.Generic.List<Polyline> { };
    }
}

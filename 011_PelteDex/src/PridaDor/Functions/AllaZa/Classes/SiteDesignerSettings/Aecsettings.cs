using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Placement data for the Revit side of the plan.
    /// </summary>
    public class AecSettings
    {
        /// <summary>
        /// Gets or sets the value of insertionPoint
        /// </summary>
        public Point? insertionPoint { get; set; }

        /// <summary>
        /// Gets or sets the value of the viewTemplateId
        /// </summary>
        public long ViewTemplateId { get; set; } = ElementId.InvalidElementId.GetValue();
    }
}

using System.Collections.Generic;

using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Area drawn as polylines in the given color.
    /// </summary>
    public class Blocker
    {
        /// <summary>
        /// Gets or sets the value of color
        /// </summary>
        public string? color { get; set; }

        /// <summary>
        /// Gets or sets the value of polyline
        /// </summary>
        public List<Classes.Polyline>? polyline { get; set; } = new List<Classes.Polyline>();
    }
}

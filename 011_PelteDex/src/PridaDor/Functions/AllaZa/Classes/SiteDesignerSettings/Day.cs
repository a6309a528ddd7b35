using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Recording window within one day. Both times are strings and are null when absent.
    /// </summary>
    public class Day
    {
        /// <summary>
        /// Gets or sets the value of start
        /// </summary>
        public string start { get; set; }

        /// <summary>
        /// Gets or sets the value of end
        /// </summary>
        public string end { get; set; }
    }
}

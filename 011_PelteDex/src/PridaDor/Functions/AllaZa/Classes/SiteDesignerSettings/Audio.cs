using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Both flags are false unless set or read from JSON.
    /// </summary>
    public class Audio
    {
        /// <summary>
        /// Gets or sets the value of liveViewEnabled
        /// </summary>
        public bool liveViewEnabled { get; set; }

        /// <summary>
        /// Gets or sets the value of recordingEnabled
        /// </summary>
        public bool recordingEnabled { get; set; }
    }
}

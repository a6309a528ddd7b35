using PelteDex.Classes.RevitExtensions;

using Autodesk.Revit.DB;

using Newtonsoft.Json;

using ElementId = Autodesk.Revit.DB.ElementId;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    /// <summary>
    /// Continuous recording settings. The numbers and the averageBitrate flag are non-nullable, so
    /// any missing JSON key reads as 0 or false. scheduleId and videoEncoding read as null.
    /// </summary>
    public class Continuous
    {
        /// <summary>
        /// Gets or sets the value of fps
        /// </summary>
        public double fps { get; set; }

        /// <summary>
        /// Gets or sets the value of resolution
        /// </summary>
        public Resolution resolution { get; set; }

        /// <summary>
        /// Gets or sets the value of compression
        /// </summary>
        public double compression { get; set; }

        /// <summary>
        /// Gets or sets the value of scheduleId
        /// </summary>
        public string scheduleId { get; set; }

        /// <summary>
        /// Gets or sets the value of videoEncoding
        /// </summary>
        public string videoEncoding { get; set; }

        /// <summary>
        /// Gets or sets the value of estimatedBandwidthKbit
        /// </summary>
        public double estimatedBandwidthKbit { get; set; }

        /// <summary>
        /// Gets or sets the value of estimatedStorageGB
        /// </summary>
        public double estimatedStorageGB { get; set; }

        /// <summary>
        /// Gets or sets the value of averageBitrate
        /// </summary>
        public bool averageBitrate { get; set; }
    }
}

/*
 * Maps a nullable sensorIndex to JSON through Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// SensorIndex starts at 0, and a JSON null is skipped, so it stays 0.
    /// </summary>
    public class Lens
    {
        /// <summary>
        /// Gets or Sets SensorIndex
        /// </summary>
        [JsonProperty("sensorIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? SensorIndex { get; set; } = 0;
    }
}

using System;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Custom items < Lens Object
    /// </summary>
    public class Lens
    {
        /// <summary>
        /// Gets or sets the SensorIndex message property.
        /// </summary>
        [JsonProperty("sensorIndex", NullValueHandling = NullValueHandling.Ignore)]
        public int? SensorIndex { get; set; } = 0;
    }
}

using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Custom items < Main Unit
    /// </summary>
    public class MainUnit {

        /// <summary>
        /// Gets or sets the Filter message property.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnitFilter Filter { get; set; }
    }
}

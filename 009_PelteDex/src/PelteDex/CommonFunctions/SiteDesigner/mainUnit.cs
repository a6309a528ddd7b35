/*
 * Wraps a MainUnitFilter under the JSON key filter.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Filter has no initializer, so it stays null when the key is absent or null.
    /// </summary>
    public class MainUnit
    {
        /// <summary>
        /// Gets or Sets Filter
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public MainUnitFilter Filter { get; set; }
    }
}

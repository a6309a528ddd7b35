/*
 * Wraps an EncoderFilter under the JSON key filter for Newtonsoft.Json.
 */
using System.Text;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// Filter starts as a new EncoderFilter, and a JSON null for filter is skipped, so that default
    /// stays.
    /// </summary>
    public class Encoder
    {
        /// <summary>
        /// Gets or Sets Filter
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public EncoderFilter Filter { get; set; } = new EncoderFilter();
    }
}

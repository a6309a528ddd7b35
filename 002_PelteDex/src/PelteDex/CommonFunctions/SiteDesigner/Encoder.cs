using System.Text;
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    /// <summary>
    /// API documentation for external products < Custom items < Encoder
    /// </summary>
    public class Encoder
    {
        /// <summary>
        /// Gets or sets the Filter message property.
        /// </summary>
        [JsonProperty("filter", NullValueHandling = NullValueHandling.Ignore)]
        public EncoderFilter Filter { get; set; } = new EncoderFilter();
    }
}

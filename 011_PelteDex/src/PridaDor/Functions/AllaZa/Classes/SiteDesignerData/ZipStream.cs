using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// GOP and compression values for the stream. Each property that is null is left out of the
    /// JSON when written, and stays null when the key is missing on read.
    /// </summary>
    public class Zipstream
    {
        /// <summary>
		/// Gets or sets the value of gopDefault
		/// </summary>
		[JsonProperty("gopDefault", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopDefault { get; set; }

        /// <summary>
        /// Gets or sets the value of gopMax
        /// </summary>
        [JsonProperty("gopMax", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopMax { get; set; }

        /// <summary>
        /// Gets or sets the value of gopMode
        /// </summary>
        [JsonProperty("gopMode", NullValueHandling = NullValueHandling.Ignore)]
        public string? GopMode { get; set; }

        /// <summary>
        /// Gets or sets the value of zipStrength
        /// </summary>
        [JsonProperty("zipStrength", NullValueHandling = NullValueHandling.Ignore)]
        public long? ZipStrength { get; set; }
    }
}

using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Stream compression settings of a design item; null values are left out when written back to
    /// JSON, so an unset setting is absent rather than null.
    /// </summary>
    public class Zipstream
    {
        /// <summary>
        /// Group of Pictures Default  
        /// </summary>

        [JsonProperty("gopDefault", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopDefault { get; set; }
        /// <summary>
        /// Group of Pictures Maximum 
        /// </summary>
        [JsonProperty("gopMax", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopMax { get; set; }
        /// <summary>
        /// Group of Pictures Mode  
        /// </summary>
        [JsonProperty("gopMode", NullValueHandling = NullValueHandling.Ignore)]
        public string GopMode { get; set; }
        /// <summary>
        /// Zip Strength
        /// </summary>
        [JsonProperty("zipStrength", NullValueHandling = NullValueHandling.Ignore)]
        public long? ZipStrength { get; set; }
    }
}

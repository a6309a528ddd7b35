using Newtonsoft.Json;
using System;
using System.Text;


namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData
{
    /// <summary>
    /// Encoder compression settings read from the exported layout; every value is nullable and left
    /// out of the JSON when null, so an absent setting stays distinct from zero.
    /// </summary>
    public class Zipstream
    {
        /// <summary>
        /// Encoder Group of Pictures (GOP) length.
        /// </summary>
        [JsonProperty("gopDefault", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopDefault { get; set; }

        /// <summary>
        /// Maximum allowed group of pictures (GOP) length for the encoder.
        /// </summary>
        [JsonProperty("gopMax", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopMax { get; set; }

        /// <summary>
        /// One of the following according to the corresponding mode, Fixed, Dynamic.
        /// </summary>
        [JsonProperty("gopMode", NullValueHandling = NullValueHandling.Ignore)]
        public string GopMode { get; set; }

        /// <summary>
        /// Range: 0 - 100
        /// Level of compression for H.264 and H.265, dynamic setting of Group of pictures (GOP) for H.264.
        /// </summary>
        [JsonProperty("zipStrength", NullValueHandling = NullValueHandling.Ignore)]
        public long? ZipStrength { get; set; }
    }
}

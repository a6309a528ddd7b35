/*
 * Holds optional gop and zip-strength values for a stream; each property is nullable and set to
 * ignore nulls, so an unset value is left out when written to JSON and stays null when the input
 * lacks it.
 */
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerData {
    public class Zipstream {
        [JsonProperty("gopDefault", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopDefault { get; set; }

        [JsonProperty("gopMax", NullValueHandling = NullValueHandling.Ignore)]
        public long? GopMax { get; set; }

        [JsonProperty("gopMode", NullValueHandling = NullValueHandling.Ignore)]
        public string GopMode { get; set; }

        [JsonProperty("zipStrength", NullValueHandling = NullValueHandling.Ignore)]
        public long? ZipStrength { get; set; }
    }
}

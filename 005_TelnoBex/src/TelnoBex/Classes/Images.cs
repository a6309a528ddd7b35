/*
 * Maps a JSON object keyed by the sizes 100 through 500 onto string properties, one per size, and
 * is marked serializable.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace TelnoBex.Classes {
    [Serializable]
    public class Images {
        /// <summary>
        /// Numeric JSON keys cannot be C# identifiers, so each property names its key explicitly.
        /// </summary>
        [JsonProperty("100")]
        public string Size100 { get; set; }
        [JsonProperty("200")]
        public string Size200 { get; set; }
        [JsonProperty("300")]
        public string Size300 { get; set; }
        [JsonProperty("400")]
        public string Size400 { get; set; }
        [JsonProperty("500")]
        public string Size500 { get; set; }
    }
}

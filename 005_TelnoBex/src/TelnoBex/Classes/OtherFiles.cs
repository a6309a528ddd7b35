/*
 * Maps the JSON keys txt, rfa and version onto two strings and a 64-bit number.
 */
using Newtonsoft.Json;
using System;

namespace TelnoBex.Classes {
    [Serializable]
    public class OtherFiles {
        [JsonProperty("txt")]
        public string Txt { get; set; }

        [JsonProperty("rfa")]
        public string Rfa { get; set; }

        [JsonProperty("version")]
        public long Version { get; set; }
    }
}

using Newtonsoft.Json;
using System.Collections.Generic;

namespace TelnoBex.Classes {
    /// <summary>
    /// Null members are omitted on serialization rather than written as null.
    /// </summary>
    public class MaxVideoResolution {
        [JsonProperty("text", NullValueHandling = NullValueHandling.Ignore)]
        public string Text { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
        public string Type { get; set; }

        /// <summary>
        /// Option values mapped from key to text.
        /// </summary>
        [JsonProperty("values", NullValueHandling = NullValueHandling.Ignore)]
        public Dictionary<string, string> Values { get; set; }
    }
}

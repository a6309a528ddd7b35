/*
 * Holds optional filter settings read from JSON, where a missing or null maxVideoResolution leaves
 * MaxVideoResolution null.
 */
using Newtonsoft.Json;

namespace TelnoBex.Classes {
    public class Filters {
        [JsonProperty("maxVideoResolution", NullValueHandling = NullValueHandling.Ignore)]
        public MaxVideoResolution MaxVideoResolution { get; set; }
    }
}

using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    /// <summary>
    /// Class for read json configuration file that user can edit manually with text editor.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Filters may be absent from the file and is then left null.
        /// </summary>
        [JsonProperty("filters", NullValueHandling = NullValueHandling.Ignore)]
        public Filters Filters { get; set; }

        /// <summary>
        /// Unlike Filters, urls has no NullValueHandling, so an explicit null in the file sets Urls
        /// to null.
        /// </summary>
        [JsonProperty("urls")]
        public Urls Urls { get; set; }

        /// <summary>
        /// Uses default serializer settings, not the shared ISO settings used elsewhere.
        /// </summary>
        public static Config FromJson(string json) => JsonConvert.DeserializeObject<Config>(json);
    }
}

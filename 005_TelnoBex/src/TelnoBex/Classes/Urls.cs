/*
 * Binds string settings to lowercase JSON keys; each initializer value stays when the input JSON
 * omits that key.
 */
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    public class Urls
    {
        [JsonProperty("file")] public string File { get; set; } = @"txt";
        /// <summary>
        /// Rfa and Txt default to empty strings.
        /// </summary>
        [JsonProperty("rfa")] public string Rfa { get; set; } = @"";
        [JsonProperty("images")] public string Images { get; set; } = @"#";
        [JsonProperty("txt")] public string Txt { get; set; } = @"";
        [JsonProperty("faq")] public string Faq { get; set; } = @"Info#sn";
    }
}

/*
 * JSON data object holding one category string, which is omitted from the output while null.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Accessory
    {
        private string _category;

        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get => _category; set => _category = value; }
    }
}

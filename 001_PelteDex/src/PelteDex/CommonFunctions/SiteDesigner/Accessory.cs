/*
 * Data model for a JSON object with one optional "category" string.
 */
using Newtonsoft.Json;

namespace PelteDex.CommonFunctions.SiteDesigner
{
    public class Accessory
    {
        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category {get;set;}
    }
}

/*
 * Holds a typed group of Item objects, read from a JSON object with type and items keys.
 */
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class Relation
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("items")]
        public List<Item> Items { get; set; }
    }
}

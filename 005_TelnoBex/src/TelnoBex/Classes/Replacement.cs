/*
 * Maps JSON keys id and name; FamilyExists has no attribute, so it keeps its property name.
 */
using Newtonsoft.Json;

namespace TelnoBex.Classes
{
    public class Replacement
    {
        [JsonProperty("id")] 
        public long Id { get; set; }

        [JsonProperty("name")] 
        public string Name { get; set; }

        public bool FamilyExists { get; set; }
    }
}

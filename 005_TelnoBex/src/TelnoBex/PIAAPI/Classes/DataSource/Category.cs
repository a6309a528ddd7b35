/*
 * Maps one node of a category tree to and from JSON, with an id, a name, a string id, optional
 * nested subcategories of the same type and an optional parent id. The static readers parse a
 * single node or a list, and the extension writes a list back, all through the same shared
 * settings object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public class Category 
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("idString")]
        public string IdString { get; set; }

        /// <summary>
        /// Recursive, so one call builds a whole tree; a null list is left out when writing.
        /// </summary>
        [JsonProperty("subcategories", NullValueHandling = NullValueHandling.Ignore)]
        public List<Category> Subcategories { get; set; }

        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ParentId { get; set; }
        public static Category FromJson(string json) => JsonConvert.DeserializeObject<Category>(json, JsonIsoSettingsCopy.Settings);

        public static List<Category> CategoriesFromJson(string json) => JsonConvert.DeserializeObject<List<Category>>(json, JsonIsoSettingsCopy.Settings);
    }
    public static class CategorySerialize
    {
        public static string ToJson(this List<Category> self) => JsonConvert.SerializeObject(self, JsonIsoSettingsCopy.Settings);
    }
}

/*
 * Holds a linked entry as it appears in an item's parents or children lists, carrying its own id,
 * type, state and creation time; Item.Series scans these entries for a parent whose type is
 * "series".
 */
using System;

namespace TelnoBex.PIAAPI.Classes.DataSource
{
    using System;

    using Newtonsoft.Json;

    public class Child
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Ignore means a null value is left out when writing, and a null token in the input leaves
        /// the property as it is when reading.
        /// </summary>
        [JsonProperty("partNo", NullValueHandling = NullValueHandling.Ignore)]
        public string PartNo { get; set; }

        [JsonProperty("partDesc", NullValueHandling = NullValueHandling.Ignore)]
        public string PartDesc { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
        public string Category { get; set; }

        /// <summary>
        /// Unlike Category.Subcategories, this is one plain string, not a nested list.
        /// </summary>
        [JsonProperty("categories", NullValueHandling = NullValueHandling.Ignore)]
        public string Categories { get; set; }

        [JsonProperty("external")]
        public bool External { get; set; }

        [JsonProperty("state")]
        public long State { get; set; }

        /// <summary>
        /// Nullable here, so a missing parent stays null rather than becoming 0.
        /// </summary>
        [JsonProperty("parentId", NullValueHandling = NullValueHandling.Ignore)]
        public long? ParentId { get; set; }

        [JsonProperty("handled")]
        public bool Handled { get; set; }

        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }
    }
}

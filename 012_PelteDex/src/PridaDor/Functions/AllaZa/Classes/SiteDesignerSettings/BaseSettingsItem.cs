/*
 * Defines the identity, quantity, accessory, mounting and model fields of a settings item for
 * JSON. Newtonsoft writes properties in ascending Order, so id comes first and ElementId last, and
 * the odd values up to 23 are unused.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings {
    public class BaseSettingsItem {
        [JsonProperty(Order = 0)]
        public string? id {
            get;
            set;
        }

        [JsonProperty(Order = 2)]
        public string? revision { get; set; }

        [JsonProperty(Order = 4)]
        public string? description { get; set; }

        [JsonProperty(Order = 6)]
        public string? name { get; set; }

        [JsonProperty(Order = 8)]
        public string? notes { get; set; }

        [JsonProperty(Order = 10)]
        public int quantity { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, so callers can add to it or loop over it
        /// without a null check.
        /// </summary>
        [JsonProperty(Order = 12)]
        public List<Accessory> accessories { get; set; } = [];

        [JsonProperty(Order = 14)]
        public string? linkedId { get; set; }

        [JsonProperty(Order = 16)]
        public MountingEnvironment environment { get; set; }

        [JsonProperty(Order = 18)]
        public string? modelName { get; set; }

        [JsonProperty(Order = 20)]
        public string? modelShortName { get; set; }

        [JsonProperty(Order = 22)]
        public string? productVariantName { get; set; }

        [JsonProperty(Order = 24)]
        public long? piaId { get; set; }

        /// <summary>
        /// Nullable, so an item with no element id is written as null rather than zero.
        /// </summary>
        [JsonProperty(Order = 25)]
        public long? ElementId { get; set; }
    }
}

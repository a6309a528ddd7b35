/*
 * Describes one permitted value, with its description, for a property definition.
 */
namespace TelnoBex.PIAAPI.Classes.DataSourceInfo
{
    using Newtonsoft.Json;

    public class AllowedValue
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so a missing order stays null instead of becoming 0.
        /// </summary>
        [JsonProperty("displayOrder")]
        public long? DisplayOrder { get; set; }
    }
}

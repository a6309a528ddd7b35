/*
 * Represents a property link whose value is a numeric id, together with its key, version and
 * editable flag.
 */
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    using Newtonsoft.Json;

    public class RelationProperty
    {
        [JsonProperty("propertyKey")]
        public string PropertyKey { get; set; }

        /// <summary>
        /// Parsed through LongStringConverter instead of the default long handling.
        /// </summary>
        [JsonProperty("value")]
        [JsonConverter(typeof(LongStringConverter))]
        public long Value { get; set; }

        [JsonProperty("comment")]
        public object Comment { get; set; }

        [JsonProperty("version")]
        public long Version { get; set; }

        [JsonProperty("editable")]
        public bool Editable { get; set; }
    }
}

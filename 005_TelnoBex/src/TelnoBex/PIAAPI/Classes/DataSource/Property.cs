/*
 * Models one property record exchanged as JSON, mapping each camel-case JSON key to a typed member
 * through JsonProperty attributes. FromJson reads a single object and PropertiesFromJson reads an
 * array, while the ToJson extension writes a list back. All three use
 * JsonIsoSettingsCopy.Settings, so reading and writing apply the same serializer settings.
 */
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class Property
    {
        [JsonProperty("propertyId")]
        public long PropertyId { get; set; }

        [JsonProperty("propertyKey")]
        public string PropertyKey { get; set; }

        [JsonProperty("propertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("propertyType")]
        public string PropertyType { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// Typed as object, so Json.NET keeps whatever token arrives, such as a number, a string or
        /// a nested JToken, and readers must check its runtime type; ChangedBy, LastChanged and
        /// VersionTag below behave the same way.
        /// </summary>
        [JsonProperty("displayOrder")]
        public object DisplayOrder { get; set; }

        [JsonProperty("version")]
        public long Version { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("inherited")]
        public bool Inherited { get; set; }

        /// <summary>
        /// When the key is absent this stays 0, which cannot be told apart from a real id of 0.
        /// </summary>
        [JsonProperty("inheritedFrom")]
        public long InheritedFrom { get; set; }

        [JsonProperty("unitAbbreviation")]
        public string UnitAbbreviation { get; set; }

        [JsonProperty("isSyncOverride")]
        public bool IsSyncOverride { get; set; }

        [JsonProperty("supported")]
        public bool Supported { get; set; }

        [JsonProperty("footnote")]
        public string Footnote { get; set; }

        [JsonProperty("truncated")]
        public bool Truncated { get; set; }

        [JsonProperty("changedBy")]
        public object ChangedBy { get; set; }

        [JsonProperty("lastChanged")]
        public object LastChanged { get; set; }

        [JsonProperty("versionTag")]
        public object VersionTag { get; set; }

        [JsonProperty("multiValueSupported")]
        public bool MultiValueSupported { get; set; }

        [JsonProperty("tags")]
        public List<string> Tags { get; set; }

        public static Property FromJson(string json)
        {
            return JsonConvert.DeserializeObject<Property>(json, JsonIsoSettingsCopy.Settings);
        }

        /// <summary>
        /// Expects a JSON array, whereas FromJson above expects a single object.
        /// </summary>
        public static List<Property> PropertiesFromJson(string json)
        {
            return JsonConvert.DeserializeObject<List<Property>>(json, JsonIsoSettingsCopy.Settings);
        }
    }

    public static class PropertySerialize
    {
        public static string ToJson(this List<Property> self)
        {
            return JsonConvert.SerializeObject(self, JsonIsoSettingsCopy.Settings);
        }
    }
}

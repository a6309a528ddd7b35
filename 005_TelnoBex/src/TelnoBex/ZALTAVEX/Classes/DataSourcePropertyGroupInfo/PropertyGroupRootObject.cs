/*
 * Defines the JSON-mapped types for property groups. Each group holds a list of properties, and a
 * property may carry a list of allowed values. Text is read into these types through the static
 * methods on PropertyGroup. It is written back through the ToJson extension on a list of groups.
 * Both directions pass ConverterSettings.Settings, so reading and writing use the same serializer
 * configuration.
 */
namespace TelnoBex.ZALTAVEX.Classes.DataSourcePropertyGroupInfo
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;


    /// <summary>
    /// One permitted value of a property, with its description; DisplayOrder is typed object, so it
    /// binds whatever JSON token the payload holds, whether number, string or null.
    /// </summary>
    public class AllowedValue
    {
        [JsonProperty("value")]
        public string Value { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("displayOrder")]
        public object DisplayOrder { get; set; }
    }

    public class Property
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }

        [JsonProperty("propertyKey")]
        public string PropertyKey { get; set; }

        [JsonProperty("propertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("externalDescription")]
        public string ExternalDescription { get; set; }

        [JsonProperty("external")]
        public bool External { get; set; }

        [JsonProperty("multiValueSupported")]
        public bool MultiValueSupported { get; set; }

        [JsonProperty("owner")]
        public string Owner { get; set; }

        [JsonProperty("categories")]
        public List<string> Categories { get; set; }

        [JsonProperty("unitAbbreviation")]
        public string UnitAbbreviation { get; set; }

        [JsonProperty("unitDescription")]
        public string UnitDescription { get; set; }

        /// <summary>
        /// Non-nullable, unlike DisplayOrder below: a JSON null here makes Json.NET throw, while a
        /// missing key leaves the default of 0.
        /// </summary>
        [JsonProperty("unitId")]
        public long UnitId { get; set; }

        [JsonProperty("displayOrder")]
        public long? DisplayOrder { get; set; }

        [JsonProperty("tags")]
        public List<string> Tags { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// With Ignore, a null list is left out when writing, and a JSON null is skipped when
        /// reading, so the property stays null either way; Deprecated below behaves the same.
        /// </summary>
        [JsonProperty("allowedValues", NullValueHandling = NullValueHandling.Ignore)]
        public List<AllowedValue> AllowedValues { get; set; }

        [JsonProperty("deprecated", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Deprecated { get; set; }
    }


    public class PropertyGroup
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("translationKey")]
        public string TranslationKey { get; set; }

        [JsonProperty("internalDescription")]
        public string InternalDescription { get; set; }

        /// <summary>
        /// Typed object rather than string, so a non-string value binds as a Json.NET token instead
        /// of failing.
        /// </summary>
        [JsonProperty("externalDescription")]
        public object ExternalDescription { get; set; }

        /// <summary>
        /// Nullable here, whereas Property.Created is not, so a group without a change time still
        /// deserializes.
        /// </summary>
        [JsonProperty("changed")]
        public DateTimeOffset? Changed { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }

        [JsonProperty("properties")]
        public List<Property> Properties { get; set; }

        public static PropertyGroup FromJson(string json) => JsonConvert.DeserializeObject<PropertyGroup>(json, ConverterSettings.Settings);

        /// <summary>
        /// Expects a top-level JSON array; the literal null yields null rather than an empty list.
        /// </summary>
        public static List<PropertyGroup> PropertyGroupsFromJson(string json) => JsonConvert.DeserializeObject<List<PropertyGroup>>(json, ConverterSettings.Settings);
    }

    public static class PropertyGroupsSerialize
    {
        /// <summary>
        /// Counterpart to PropertyGroupsFromJson, so a list read from JSON can be written back with
        /// the same settings.
        /// </summary>
        public static string ToJson(this List<PropertyGroup> self) => JsonConvert.SerializeObject(self, ConverterSettings.Settings);
    }
}

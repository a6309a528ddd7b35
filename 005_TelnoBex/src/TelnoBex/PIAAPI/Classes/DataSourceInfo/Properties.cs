/*
 * Describes a property definition read as an entry of a JSON list. Browsable(false) hides every
 * member except PropertyName, PropertyKey and Type from a PropertyGrid or a similar property
 * browser. FromJson reads a list and the ToJson extension writes it back, both with
 * ConverterSettings.Settings, which is a different settings object from the one the DataSource
 * Property class uses. ToString supplies the key as the text shown wherever the object is
 * displayed, for example in list controls that call ToString.
 */
namespace TelnoBex.PIAAPI.Classes.DataSourceInfo
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using Newtonsoft.Json;

    public class Properties
    {
        [Browsable(false)]
        [JsonProperty("id")]
        public long Id { get; set; }

        [Browsable(false)]
        [JsonProperty("created")]
        public DateTimeOffset Created { get; set; }

        [JsonProperty("propertyName")]
        public string PropertyName { get; set; }

        [JsonProperty("propertyKey")]
        public string PropertyKey { get; set; }

        [JsonProperty("type")]
        public TypeEnum Type { get; set; }

        [Browsable(false)]
        [JsonProperty("externalDescription")]
        public string ExternalDescription { get; set; }

        [Browsable(false)]
        [JsonProperty("external")]
        public bool External { get; set; }

        [Browsable(false)]
        [JsonProperty("multiValueSupported")]
        public bool MultiValueSupported { get; set; }

        [Browsable(false)]
        [JsonProperty("owner")]
        public Owner Owner { get; set; }

        [Browsable(false)]
        [JsonProperty("categories")]
        public List<string> Categories { get; set; }

        [Browsable(false)]
        [JsonProperty("unitAbbreviation")]
        public string UnitAbbreviation { get; set; }

        [Browsable(false)]
        [JsonProperty("unitDescription")]
        public string UnitDescription { get; set; }

        [Browsable(false)]
        [JsonProperty("unitId")]
        public long UnitId { get; set; }

        [Browsable(false)]
        [JsonProperty("tags")]
        public List<string> Tags { get; set; }

        [Browsable(false)]
        [JsonProperty("url")]
        public string Url { get; set; }

        /// <summary>
        /// Ignore omits this key when writing a null and skips a null value when reading, so the
        /// list stays null rather than being set empty; TypeMeta and Deprecated behave the same
        /// way.
        /// </summary>
        [Browsable(false)]
        [JsonProperty("allowedValues", NullValueHandling = NullValueHandling.Ignore)]
        public List<AllowedValue> AllowedValues { get; set; }

        [Browsable(false)]
        [JsonProperty("typeMeta", NullValueHandling = NullValueHandling.Ignore)]
        public string TypeMeta { get; set; }

        /// <summary>
        /// Nullable, so an absent flag reads as null, which stays distinct from an explicit false.
        /// </summary>
        [Browsable(false)]
        [JsonProperty("deprecated", NullValueHandling = NullValueHandling.Ignore)]
        public bool? Deprecated { get; set; }

        public override string ToString()
        {
            // Returns null when PropertyKey was absent from the JSON.
            return this.PropertyKey;
        }

        public static List<Properties> FromJson(string json) => JsonConvert.DeserializeObject<List<Properties>>(json, ConverterSettings.Settings);
    }

    public static class PropertiesSerialize
    {
        public static string ToJson(this List<Properties> self) => JsonConvert.SerializeObject(self, ConverterSettings.Settings);
    }
}

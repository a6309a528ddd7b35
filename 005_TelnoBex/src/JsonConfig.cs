using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Globalization;

/// <summary>
/// Serializer settings shared for exchanging data with the service; metadata properties such as
/// $type are read as ordinary data, and dates stay strings until a converter parses them.
/// </summary>
internal static class JsonConfig
{
    /// <summary>
    /// JsonConvert settings
    /// </summary>
    public static readonly JsonSerializerSettings SerializerSettings
         = new JsonSerializerSettings()
         {
             MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
             DateParseHandling = DateParseHandling.None,
             Converters = {
                 OriginConverter.Instance
                 , TypeEnumConverter.Instance
                 , new IsoDateTimeConverter() { DateTimeStyles = DateTimeStyles.AssumeUniversal } }
         };
}

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Globalization;

internal static class ConverterSettings
{
    /// <summary>
    /// Registers both enum converters, so enum values go through their fixed string maps instead of
    /// numbers.
    /// </summary>
    public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
    {
        MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
        DateParseHandling = DateParseHandling.None,
        Converters = { OwnerConverter.Instance, DataSourceTypeConverter.Instance, new IsoDateTimeConverter
        {
            DateTimeStyles = DateTimeStyles.AssumeUniversal
        } }
    };
}

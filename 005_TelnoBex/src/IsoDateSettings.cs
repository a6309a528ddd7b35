using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Globalization;

internal static class IsoDateSettings
{
    /// <summary>
    /// DateParseHandling.None keeps date strings as text until a converter parses them.
    /// AssumeUniversal reads strings without an offset as UTC.
    /// </summary>
    public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
    {
        MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
        DateParseHandling = DateParseHandling.None,
        Converters = { new IsoDateTimeConverter
        {
            DateTimeStyles = DateTimeStyles.AssumeUniversal
        } }
    };
}

/*
 * Shared Json.NET settings that leave metadata properties such as $type unprocessed, keep date
 * strings unparsed in tokens, and read offset-less ISO dates as UTC.
 */
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

internal static class JsonSettingsHolder
{
    public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
    {
        MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
        DateParseHandling = DateParseHandling.None,
        Converters = { new IsoDateTimeConverter { DateTimeStyles = DateTimeStyles.AssumeUniversal } }
    };
}

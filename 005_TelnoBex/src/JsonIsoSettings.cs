using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Shared serializer settings that leave date strings unparsed by the reader and read ISO dates as
/// UTC when no offset is given.
/// </summary>
internal static class JsonIsoSettings
{
	public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings()
	{
		MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
		DateParseHandling = DateParseHandling.None,
		Converters = { new IsoDateTimeConverter() { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal } }
	};
}

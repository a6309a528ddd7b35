using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

/// <summary>
/// Same settings as JsonIsoSettings; both must change together to keep dates read the same way.
/// </summary>
internal static class JsonIsoSettingsCopy
{
	public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings()
	{
		MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
		DateParseHandling = DateParseHandling.None,
		Converters = { new IsoDateTimeConverter() { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal } }
	};
}

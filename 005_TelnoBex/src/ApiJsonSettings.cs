using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using TelnoBex.PIAAPI.Classes.DataSource;

/// <summary>
/// Serializer settings for API payloads, adding the Origin and type enum converters to the ISO date
/// handling.
/// </summary>
internal static class ApiJsonSettings
{
	public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings()
	{
		MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
		DateParseHandling = DateParseHandling.None,
		Converters = { OriginConverter.Instance, TypeEnumConverter.Instance, new IsoDateTimeConverter() { DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal } }
	};
}

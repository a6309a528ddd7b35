using Newtonsoft.Json;
using TelnoBex.PIAAPI.Classes.DataSource;
using System;

/// <summary>
/// Maps Origin to and from one fixed string; Parent is the only value supported.
/// </summary>
internal sealed class OriginConverter : JsonConverter
{
	public static readonly OriginConverter Instance = new OriginConverter();

	public override bool CanConvert(Type t) => (t == typeof(Origin) || t == typeof(Origin?));

	public override object ReadJson(JsonReader reader, Type t, object pExistingValue, JsonSerializer serializer)
	{
		if (reader.TokenType == JsonToken.Null) return null;
		var value = serializer.Deserialize<string>(reader);
		// Any other string is rejected with an exception rather than mapped to a default.
		if (value == ResourceStrings.Lookup(-1074924853)) return Origin.Parent;
		throw new Exception(ResourceStrings.Lookup(-1074924802));
	}

	public override void WriteJson(JsonWriter writer, object pValue, JsonSerializer serializer)
	{
		if (pValue == null) { serializer.Serialize(writer, null); return; }
		// A non-null boxed Origin unboxes through Origin? here, so Value never throws.
		Origin value = ((Origin?)pValue).Value;
		if (value == Origin.Parent) { serializer.Serialize(writer, ResourceStrings.Lookup(-1074924853)); return; }
		throw new Exception(ResourceStrings.Lookup(-1074925029));
	}
}

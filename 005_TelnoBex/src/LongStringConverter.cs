using Newtonsoft.Json;
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

/// <summary>
/// Reads and writes long values as JSON strings, e.g. 42 is written as "42".
/// </summary>
internal sealed class LongStringConverter : JsonConverter
{
	public static readonly LongStringConverter Instance = new LongStringConverter();

	public override bool CanConvert(Type t) => (t == typeof(long) || t == typeof(long?));

	public override object ReadJson(JsonReader reader, Type t, object pExistingValue, JsonSerializer serializer)
	{
		if (reader.TokenType == JsonToken.Null) return null;
		var value = serializer.Deserialize<string>(reader);
		// A string that is not a valid long, including an empty one, throws rather than defaulting
		// to 0.
		if (long.TryParse(value, out long l)) return l;
		throw new Exception(ResourceStrings.Lookup(-1074924998));
	}

	public override void WriteJson(JsonWriter writer, object pValue, JsonSerializer serializer)
	{
		if (pValue == null) { serializer.Serialize(writer, null); return; }
		var value = (long)pValue;
		serializer.Serialize(writer, value.ToString());
	}
}

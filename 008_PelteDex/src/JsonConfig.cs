/// <summary>
/// Shared Json.NET settings: $-prefixed metadata gets no special meaning, untyped date strings stay
/// strings, and DateTime values without an offset are read as UTC.
/// </summary>
internal static class JsonConfig {
    public static readonly Newtonsoft.Json.JsonSerializerSettings SerializerSettings = new Newtonsoft.Json.JsonSerializerSettings {MetadataPropertyHandling = Newtonsoft.Json.MetadataPropertyHandling.Ignore, DateParseHandling = Newtonsoft.Json.DateParseHandling.None, Converters = { new Newtonsoft.Json.Converters.IsoDateTimeConverter{DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal} }};
}

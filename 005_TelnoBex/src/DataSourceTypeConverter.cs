using DataSourceInfo = TelnoBex.PIAAPI.Classes.DataSourceInfo;
using Newtonsoft.Json;
using System;

/// <summary>
/// Maps DataSourceInfo.TypeEnum to and from its wire text, for both the plain and nullable enum
/// types.
/// </summary>
internal sealed class DataSourceTypeConverter : JsonConverter
{
    public static readonly DataSourceTypeConverter Instance = new DataSourceTypeConverter();

    public override bool CanConvert(Type objectType)
        => objectType == typeof(DataSourceInfo.TypeEnum) || objectType == typeof(DataSourceInfo.TypeEnum?);

    public override object ReadJson
        (JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A JSON null yields null, which only the nullable enum type can hold.
        if (reader.TokenType == JsonToken.Null)
            return null;

        // Matching is exact and case-sensitive; the text constants must stay identical between
        // reading and writing so values round-trip.
        switch (serializer.Deserialize<string>(reader))
        {
            case VQ.QATYA.ikwUOLfqb8qZMn2AYuAg: return DataSourceInfo.TypeEnum.Boolean;
            case VQ.QATYA.lQrpEqZdu6qURNa6y4He: return DataSourceInfo.TypeEnum.Category;
            case VQ.QATYA.EGQSGByN3RxcnmTDp5yF: return DataSourceInfo.TypeEnum.Datetime;
            case VQ.QATYA.Y3THtUANR3BOxHOMD7gl: return DataSourceInfo.TypeEnum.Float;
            case VQ.QATYA.c6QfluEj9H3FZ8Em6Vi2: return DataSourceInfo.TypeEnum.Int;
            case VQ.QATYA.y7J4Lzy8gmCk4LKZgjHW: return DataSourceInfo.TypeEnum.Json;
            case VQ.QATYA.XV4KoDYf1ffSn7wv8Zq7: return DataSourceInfo.TypeEnum.Largetext;
            case VQ.QATYA.Q7hRbVVXhUDLyoo4N5RM: return DataSourceInfo.TypeEnum.Range;
            case VQ.QATYA.HaAeIKYndQ5WPyE9GYnN: return DataSourceInfo.TypeEnum.String;
        }

        // Unrecognized or unlisted text falls back to String instead of throwing, so new service
        // types still deserialize.
        return DataSourceInfo.TypeEnum.String;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        // A null nullable enum is written as JSON null.
        if (value == null) { serializer.Serialize(writer, value); return; }

        switch ((DataSourceInfo.TypeEnum)value)
        {
            case DataSourceInfo.TypeEnum.Boolean: serializer.Serialize(writer, VQ.QATYA.ikwUOLfqb8qZMn2AYuAg); return;
            case DataSourceInfo.TypeEnum.Category: serializer.Serialize(writer, VQ.QATYA.lQrpEqZdu6qURNa6y4He); return;
            case DataSourceInfo.TypeEnum.Datetime: serializer.Serialize(writer, VQ.QATYA.EGQSGByN3RxcnmTDp5yF); return;
            case DataSourceInfo.TypeEnum.Float: serializer.Serialize(writer, VQ.QATYA.Y3THtUANR3BOxHOMD7gl); return;
            case DataSourceInfo.TypeEnum.Int: serializer.Serialize(writer, VQ.QATYA.c6QfluEj9H3FZ8Em6Vi2); return;
            case DataSourceInfo.TypeEnum.Json: serializer.Serialize(writer, VQ.QATYA.y7J4Lzy8gmCk4LKZgjHW); return;
            case DataSourceInfo.TypeEnum.Largetext: serializer.Serialize(writer, VQ.QATYA.XV4KoDYf1ffSn7wv8Zq7); return;
            case DataSourceInfo.TypeEnum.Range: serializer.Serialize(writer, VQ.QATYA.Q7hRbVVXhUDLyoo4N5RM); return;
            case DataSourceInfo.TypeEnum.String: serializer.Serialize(writer, VQ.QATYA.HaAeIKYndQ5WPyE9GYnN); return;
        }

        // An enum value with no case, such as a cast integer, is written as the String text,
        // matching the reading fallback.
        serializer.Serialize(writer, VQ.QATYA.HaAeIKYndQ5WPyE9GYnN);

    }
}

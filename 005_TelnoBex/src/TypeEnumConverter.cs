using DataSource = TelnoBex.PIAAPI.Classes.DataSource;
using Newtonsoft.Json;
using System;

internal sealed class TypeEnumConverter : JsonConverter
{
    public static readonly TypeEnumConverter Instance = new TypeEnumConverter();

    /// <summary>
    /// Matches the enum and its nullable form alike.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        if (objectType == typeof(DataSource.TypeEnum))
            return true;
        return objectType == typeof(DataSource.TypeEnum?);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
            return null;

        var value = serializer.Deserialize<string>(reader);
        if (value == ResourceStrings.Lookup(-1074924987))
            return DataSource.TypeEnum.Environment;
        if (value == ResourceStrings.Lookup(-1074924937))
            return DataSource.TypeEnum.ModelElement;
        if (value == ResourceStrings.Lookup(-1074924933))
            return DataSource.TypeEnum.Product;
        if (value == ResourceStrings.Lookup(-1074924951))
            return DataSource.TypeEnum.ProductVariant;
        // An unknown string reads as Product.
        return DataSource.TypeEnum.Product;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
        {
            serializer.Serialize(writer, null);
            return;
        }
        switch ((DataSource.TypeEnum)value)
        {
            case DataSource.TypeEnum.Environment:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924987));
                break;
            case DataSource.TypeEnum.ModelElement:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924937));
                break;
            case DataSource.TypeEnum.Product:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924933));
                break;
            case DataSource.TypeEnum.ProductVariant:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924951));
                break;
            // An unknown value is written as the ProductVariant string, so it reads back as
            // ProductVariant, not as Product, the read fallback.
            default:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924951));
                break;
        }
    }
}

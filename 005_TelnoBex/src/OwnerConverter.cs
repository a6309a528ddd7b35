using DataSourceInfo = TelnoBex.PIAAPI.Classes.DataSourceInfo;
using Newtonsoft.Json;
using System;

internal sealed class OwnerConverter : JsonConverter
{
    public static readonly OwnerConverter Instance = new OwnerConverter();

    /// <summary>
    /// Handles both the enum and its nullable form, so nullable properties also use this converter.
    /// </summary>
    public override bool CanConvert(Type objectType)
    {
        if (objectType == typeof(DataSourceInfo.Owner))
            return true;
        return objectType == typeof(DataSourceInfo.Owner?);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        // A JSON null maps to null, which fits only the nullable target type.
        if (reader.TokenType == JsonToken.Null)
            return null;

        var value = serializer.Deserialize<string>(reader);
        if (value == ResourceStrings.Lookup(-1074924668))
            return DataSourceInfo.Owner.AutomatedFeatureInformation;
        if (value == ResourceStrings.Lookup(-1074924640))
            return DataSourceInfo.Owner.ExtendedWarranty;
        if (value == ResourceStrings.Lookup(-1074924584))
            return DataSourceInfo.Owner.Mpl;
        if (value == ResourceStrings.Lookup(-1074924606))
            return DataSourceInfo.Owner.ProductInformationApi;
        // Any unrecognised string falls back to ProductInformationApi rather than throwing.
        return DataSourceInfo.Owner.ProductInformationApi;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value == null)
        {
            serializer.Serialize(writer, null);
            return;
        }
        switch ((DataSourceInfo.Owner)value)
        {
            case DataSourceInfo.Owner.AutomatedFeatureInformation:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924668));
                break;
            case DataSourceInfo.Owner.ExtendedWarranty:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924640));
                break;
            case DataSourceInfo.Owner.Mpl:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924584));
                break;
            case DataSourceInfo.Owner.ProductInformationApi:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924606));
                break;
            // Values outside the known cases are written as ProductInformationApi, matching the
            // read fallback.
            default:
                serializer.Serialize(writer, ResourceStrings.Lookup(-1074924606));
                break;
        }
    }
}

/*
 * Converts FamilyManagerActionBase values to and from JSON objects whose "AxisType" string names
 * the concrete action class. Read buffers the whole object, reads that string and hands the raw
 * text to the serializer for the matching derived type. Write emits the runtime class name under
 * the same key, then each public property of the matched type. Read can only turn Write's output
 * back into an action when the class name is one of the seven in its switch.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using CalviRix.Forms;

/// <summary>
/// Custom JsonConverter for polymorphic deserialization of FamilyManagerActionBase.
/// Uses the AxisType property to determine which derived type to deserialize to.
/// </summary>
internal sealed class FamilyManagerActionConverter : JsonConverter<FamilyManagerActionBase>
{
    /// <summary>
    /// True for the base class and every derived type, so requests for a concrete action type also
    /// come here.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        return typeof(FamilyManagerActionBase).IsAssignableFrom(typeToConvert);
    }

    public override FamilyManagerActionBase? Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        if (reader.TokenType != JsonTokenType.StartObject)
            throw new JsonException();

        using JsonDocument doc = JsonDocument.ParseValue(ref reader);
        // ParseValue has already moved the reader past the whole object, so the discriminator can
        // appear anywhere among its members.
        var root = doc.RootElement;

        // Check for AxisType discriminator
        if (!root.TryGetProperty("AxisType", out var axisTypeElement))
            throw new JsonException();

        // A JSON null gives a null string and reaches the throwing default arm; a non-string value
        // makes GetString throw.
        var axisType = axisTypeElement.GetString();
        // The raw text still contains "AxisType"; the derived read gets no options from the
        // caller, and default settings skip members with no matching property.
        var json = root.GetRawText();

        return axisType switch
        {
            "UpdateAction" => JsonSerializer.Deserialize<UpdateAction>(json),
            "CleanupFilesAction" => JsonSerializer.Deserialize<CleanupFilesAction>(json),
            "SetHostParameterLabelAction" => JsonSerializer.Deserialize<SetHostParameterLabelAction>(json),
            "SetHostParameterSymbolAction" => JsonSerializer.Deserialize<SetHostParameterSymbolAction>(json),
            "LoadFamilyAction" => JsonSerializer.Deserialize<LoadFamilyAction>(json),
            "RemoveFamilyAction" => JsonSerializer.Deserialize<RemoveFamilyAction>(json),
            "ParameterAction" => JsonSerializer.Deserialize<ParameterAction>(json),
            _ => throw new JsonException()
        };
    }

    public override void Write(Utf8JsonWriter writer, FamilyManagerActionBase value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        // Short class name, e.g. an UpdateAction writes "AxisType":"UpdateAction", the string Read
        // matches.
        writer.WriteString("AxisType", value.GetType().Name);

        // Branches are tested in order, so the first matching type wins; a type matching none
        // yields an object holding only "AxisType".
        if (value is UpdateAction updateAction)
        {
            foreach (var prop in typeof(UpdateAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                // Each value is written with its declared property type and the caller's options.
                JsonSerializer.Serialize(writer, prop.GetValue(updateAction), prop.PropertyType, options);
            }
        }
        else if (value is CleanupFilesAction cleanupFilesAction)
        {
            foreach (var prop in typeof(CleanupFilesAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                JsonSerializer.Serialize(writer, prop.GetValue(cleanupFilesAction), prop.PropertyType, options);
            }
        }
        else if (value is SetHostParameterLabelAction setHostParameterLabelAction)
        {
            foreach (var prop in typeof(SetHostParameterLabelAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                JsonSerializer.Serialize(writer, prop.GetValue(setHostParameterLabelAction), prop.PropertyType, options);
            }
        }
        else if (value is SetHostParameterSymbolAction setHostParameterSymbolAction)
        {
            foreach (var prop in typeof(SetHostParameterSymbolAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                JsonSerializer.Serialize(writer, prop.GetValue(setHostParameterSymbolAction), prop.PropertyType, options);
            }
        }
        else if (value is ParameterAction parameterAction)
        {
            foreach (var prop in typeof(ParameterAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                JsonSerializer.Serialize(writer, prop.GetValue(parameterAction), prop.PropertyType, options);
            }
        }
        else if (value is LoadFamilyAction loadFamilyAction)
        {
            foreach (var prop in typeof(LoadFamilyAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                JsonSerializer.Serialize(writer, prop.GetValue(loadFamilyAction), prop.PropertyType, options);
            }
        }
        else if (value is RemoveFamilyAction removeFamilyAction)
        {
            foreach (var prop in typeof(RemoveFamilyAction).GetProperties())
            {
                writer.WritePropertyName(prop.Name);
                JsonSerializer.Serialize(writer, prop.GetValue(removeFamilyAction), prop.PropertyType, options);
            }
        }

        writer.WriteEndObject();
    }
}

/*
 * Converts the FamilyManagerActionBase hierarchy to and from JSON objects that carry a type
 * discriminator property. Read buffers the whole object, reads the discriminator and deserializes
 * the raw text as the matching concrete action type. Write emits the discriminator from the
 * runtime class name, then each public property of the first matching type found by reflection.
 * The property name and the recognised type names come from StringTable.bwk.
 */
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using CalviRix.Forms;

internal sealed class FamilyManagerActionConverter : JsonConverter<FamilyManagerActionBase>
{
    /// <summary>
    /// Accepts the base type and any type assignable to it, so derived action types also route
    /// through this converter.
    /// </summary>
    public override bool CanConvert(Type typeToConvert)
    {
        return typeof(FamilyManagerActionBase).IsAssignableFrom(typeToConvert);
    }

    public override FamilyManagerActionBase Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        // Only a JSON object can carry the discriminator; arrays, scalars and null are rejected.
        if (reader.TokenType != JsonTokenType.StartObject)
        {
            throw new JsonException();
        }

        // ParseValue consumes the whole object and leaves the reader past its end, as the
        // serializer expects after Read returns.
        using (JsonDocument document = JsonDocument.ParseValue(ref reader))
        {
            JsonElement root = document.RootElement;
            if (!root.TryGetProperty(StringTable.bwk(-1962489514), out JsonElement typeElement))
            {
                throw new JsonException();
            }

            // The full object text, discriminator included, is deserialized again as the concrete
            // type chosen below.
            string rawText = root.GetRawText();
            string typeName = typeElement.GetString();

            if (typeName == StringTable.bwk(-1962489538))
            {
                return JsonSerializer.Deserialize<UpdateAction>(rawText);
            }
            if (typeName == StringTable.bwk(-1962489597))
            {
                return JsonSerializer.Deserialize<CleanupFilesAction>(rawText);
            }
            if (typeName == StringTable.bwk(-1962489366))
            {
                return JsonSerializer.Deserialize<SetHostParameterLabelAction>(rawText);
            }
            if (typeName == StringTable.bwk(-1962489400))
            {
                return JsonSerializer.Deserialize<SetHostParameterSymbolAction>(rawText);
            }
            if (typeName == StringTable.bwk(-1962489427))
            {
                return JsonSerializer.Deserialize<LoadFamilyAction>(rawText);
            }
            if (typeName == StringTable.bwk(-1962489418))
            {
                return JsonSerializer.Deserialize<ParameterAction>(rawText);
            }
            if (typeName == StringTable.bwk(-1962489448))
            {
                return JsonSerializer.Deserialize<RemoveFamilyAction>(rawText);
            }

            // A missing or unrecognised discriminator value fails the read instead of returning
            // null.
            throw new JsonException();
        }
    }

    public override void Write(Utf8JsonWriter writer, FamilyManagerActionBase value, JsonSerializerOptions options)
    {
        writer.WriteStartObject();
        // The discriminator is the runtime class name, so renaming a subclass changes the JSON it
        // writes.
        writer.WriteString(StringTable.bwk(-1962489514), value.GetType().Name);

        // Each is-check also matches subclasses, so the first matching branch decides which type's
        // properties are written; a value matching none writes only the discriminator.
        if (value is UpdateAction updateAction)
        {
            WriteProperties(writer, updateAction, typeof(UpdateAction), options);
        }
        else if (value is CleanupFilesAction cleanupFilesAction)
        {
            WriteProperties(writer, cleanupFilesAction, typeof(CleanupFilesAction), options);
        }
        else if (value is SetHostParameterLabelAction labelAction)
        {
            WriteProperties(writer, labelAction, typeof(SetHostParameterLabelAction), options);
        }
        else if (value is SetHostParameterSymbolAction symbolAction)
        {
            WriteProperties(writer, symbolAction, typeof(SetHostParameterSymbolAction), options);
        }
        else if (value is ParameterAction parameterAction)
        {
            WriteProperties(writer, parameterAction, typeof(ParameterAction), options);
        }
        else if (value is LoadFamilyAction loadFamilyAction)
        {
            WriteProperties(writer, loadFamilyAction, typeof(LoadFamilyAction), options);
        }
        else if (value is RemoveFamilyAction removeFamilyAction)
        {
            WriteProperties(writer, removeFamilyAction, typeof(RemoveFamilyAction), options);
        }

        writer.WriteEndObject();
    }

    private static void WriteProperties(Utf8JsonWriter writer, object value, Type type, JsonSerializerOptions options)
    {
        // Every public property of the given type is written under its C# name, serialized by its
        // declared type with the caller's options.
        foreach (PropertyInfo property in type.GetProperties())
        {
            writer.WritePropertyName(property.Name);
            JsonSerializer.Serialize(writer, property.GetValue(value), property.PropertyType, options);
        }
    }
}

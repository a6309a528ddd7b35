/*
 * Reads and writes a polymorphic family of action objects as JSON, using a "typeDiscriminator"
 * property to record the concrete type. Reading buffers one whole object, finds the discriminator
 * and deserializes the same raw text as the matching concrete class. Writing puts the
 * discriminator first, then each public property of the matched class, serialized with the
 * caller's options. A round trip works only for the seven class names that appear both in the
 * reader's switch and in the writer's type tests.
 */
using System;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CalviRix.Forms
{
    internal class FamilyManagerActionConverter : JsonConverter<FamilyManagerActionBase>
    {
        /// <summary>
        /// Any type assignable to the base passes, so this converter is also chosen when a concrete
        /// action type is requested directly, not only the base type.
        /// </summary>
        public override bool CanConvert(Type typeToConvert)
        {
            return typeof(FamilyManagerActionBase).IsAssignableFrom(typeToConvert);
        }
        public override FamilyManagerActionBase Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            // Only a JSON object can carry the discriminator; arrays, strings, numbers and null
            // are rejected here.
            if (reader.TokenType != JsonTokenType.StartObject)
            {
                throw new JsonException();
            }

            // ParseValue consumes the whole object and leaves the reader on its closing token, as
            // a converter's Read must; buffering it lets the discriminator be found wherever it
            // sits among the properties.
            using var doc = JsonDocument.ParseValue(ref reader);
            // The lookup is case-sensitive, so a property spelled "TypeDiscriminator" counts as
            // missing and throws.
            if (!doc.RootElement.TryGetProperty("typeDiscriminator", out var discriminatorElement))
            {
                throw new JsonException();
            }

            // The raw text still contains the discriminator property; by default the concrete
            // deserializer skips properties that have no matching member.
            var objectJson = doc.RootElement.GetRawText();
            // GetString returns null for a JSON null, which then falls to the default branch; a
            // number or boolean here throws InvalidOperationException instead of JsonException.
            var jsonObjectType = discriminatorElement.GetString();

            switch (jsonObjectType)
            {
                case "UpdateAction":
                    // No options are passed, so the caller's naming policy and converters do not
                    // apply when the concrete object is built.
                    return (UpdateAction)JsonSerializer.Deserialize(objectJson, typeof(UpdateAction));
                case "CleanupFilesAction":
                    return (CleanupFilesAction)JsonSerializer.Deserialize(objectJson, typeof(CleanupFilesAction));
                case "SetHostParameterLabelAction":
                    return (SetHostParameterLabelAction)JsonSerializer.Deserialize(objectJson, typeof(SetHostParameterLabelAction));
                case "SetHostParameterSymbolAction":
                    return (SetHostParameterSymbolAction)JsonSerializer.Deserialize(objectJson, typeof(SetHostParameterSymbolAction));
                case "LoadFamilyAction":
                    return (LoadFamilyAction)JsonSerializer.Deserialize(objectJson, typeof(LoadFamilyAction));
                case "ParameterAction":
                    return (ParameterAction)JsonSerializer.Deserialize(objectJson, typeof(ParameterAction));
                case "RemoveFamilyAction":
                    return (RemoveFamilyAction)JsonSerializer.Deserialize(objectJson, typeof(RemoveFamilyAction));
                // An unknown discriminator, including one for an action class not listed here,
                // stops deserialization.
                default:
                    throw new JsonException();
            }
        }

        public override void Write(Utf8JsonWriter writer, FamilyManagerActionBase actionBase, JsonSerializerOptions options)
        {
            writer.WriteStartObject();
            // The runtime type's simple Name is used, so an UpdateAction instance writes
            // "UpdateAction", which is the exact label Read switches on.
            writer.WriteString("typeDiscriminator", actionBase.GetType().Name);

            // The first matching type test wins: a subclass of a listed type writes its own Name
            // as the discriminator but only the listed type's properties.
            if (actionBase is UpdateAction updateAction)
            {
                // GetProperties returns every public property, inherited ones included. Names are
                // written exactly as declared, without the options' naming policy, while the
                // values are serialized with the caller's options and the declared property type.
                foreach (var property in typeof(UpdateAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(updateAction), property.PropertyType, options);
                }
            }
            else if (actionBase is CleanupFilesAction cleanupFiles)
            {
                foreach (var property in typeof(CleanupFilesAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(cleanupFiles), property.PropertyType, options);
                }
            }
            else if (actionBase is SetHostParameterLabelAction setHostParameterLabel)
            {
                foreach (var property in typeof(SetHostParameterLabelAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(setHostParameterLabel), property.PropertyType, options);
                }
            }
            else if (actionBase is SetHostParameterSymbolAction setHostParameterSymbol)
            {
                foreach (var property in typeof(SetHostParameterSymbolAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(setHostParameterSymbol), property.PropertyType, options);
                }
            }
            else if (actionBase is ParameterAction parameterAction)
            {
                foreach (var property in typeof(ParameterAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(parameterAction), property.PropertyType, options);
                }
            }
            else if (actionBase is LoadFamilyAction loadFamily)
            {
                foreach (var property in typeof(LoadFamilyAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(loadFamily), property.PropertyType, options);
                }
            }
            else if (actionBase is RemoveFamilyAction removeFamily)
            {
                foreach (var property in typeof(RemoveFamilyAction).GetProperties())
                {
                    writer.WritePropertyName(property.Name);
                    JsonSerializer.Serialize(writer, property.GetValue(removeFamily), property.PropertyType, options);
                }
            }
            // If no branch matched, the object holds only the discriminator, and Read will throw
            // on it unless that name is one of the switch labels.
            writer.WriteEndObject();
        }
    }
}

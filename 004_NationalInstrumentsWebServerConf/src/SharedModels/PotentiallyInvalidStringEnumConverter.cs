using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    /// <summary>
    /// JSON.NET converter that allows for optional fallback to <c>.ToObject(enumType, 0)</c>, allowing an integer <c>0</c> to be read in as an
    /// enum value.
    /// </summary>
    /// <inheritdoc />
    internal class PotentiallyInvalidStringEnumConverter : StringEnumConverter
    {
        /// <inheritdoc/>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The null check is recorded before reading. A null token that the base rejects is
            // still thrown, while any other unreadable value falls back below.
            bool isNullToken = reader.TokenType == JsonToken.Null;
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException) when (!isNullToken)
            {
                // An unknown name or an unconvertible value becomes the enum member with value 0
                // instead of failing the whole document.
                return Enum.ToObject(Nullable.GetUnderlyingType(objectType) ?? objectType, 0);
            }
        }
    }
}

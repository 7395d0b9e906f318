using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace NationalInstruments.Web.ServerConfiguration.SharedModels
{
    /// <summary>
    /// JSON.NET converter that allows enums that are <see cref="FlagsAttribute">flags</see> to be specified as a string array.
    /// <para/>
    /// For enums that does not have the <see cref="FlagsAttribute" />, the attribute is ignored and this converter behaves like
    /// <see cref="PotentiallyInvalidStringEnumConverter" />.
    /// </summary>
    internal class StringArrayEnumConverter : PotentiallyInvalidStringEnumConverter
    {
        /// <inheritdoc/>
        public override bool CanConvert(Type objectType)
        {
            // Applies only to flags enums, including nullable ones; other enums are left to other
            // converters.
            return base.CanConvert(objectType) && (Nullable.GetUnderlyingType(objectType) ?? objectType).GetCustomAttribute<FlagsAttribute>() != null;
        }

        /// <inheritdoc />
        /// <exception cref="JsonSerializationException">
        /// The JSON token does not convert to the enum type.
        /// </exception>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The base handles null, so null works for a nullable enum and still throws for a
            // non-nullable one.
            if (reader.TokenType == JsonToken.Null)
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            else if (reader.TokenType != JsonToken.StartArray)
            {
                throw new JsonSerializationException(
                    string.Format("When reading {0} value, expected string array but found {1}", objectType.Name, reader.TokenType));
            }

            // Read each string and OR the values together.
            var token = JToken.Load(reader);
            ulong aggregateBit = 0;
            // Each name is parsed separately through the base. An unknown name becomes 0 and adds
            // no bits rather than failing the array. For example, with A = 1 and B = 4, ["A", "B"]
            // reads as 5.
            foreach (string value in token.ToObject<List<string>>())
            {
                // The base reads from the reader's current token, so each string gets its own
                // reader advanced onto it.
                var tokenReader = new JTokenReader(JToken.FromObject(value));
                tokenReader.Read();
                var tokenValue = base.ReadJson(tokenReader, objectType, existingValue, serializer);
                // Accumulating in ulong fits every underlying enum size before converting back.
                aggregateBit |= Convert.ToUInt64(tokenValue, CultureInfo.InvariantCulture);
            }

            return Enum.ToObject(Nullable.GetUnderlyingType(objectType) ?? objectType, aggregateBit);
        }

        /// <inheritdoc />
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            if (value == null)
            {
                writer.WriteNull();
                return;
            }

            // If the field is set to zero, then just write out an empty array.
            if (Convert.ToInt32(value, CultureInfo.InvariantCulture) == 0)
            {
                writer.WriteStartArray();
                writer.WriteEndArray();
                return;
            }

            // Otherwise, wrap the underlying base WriteJson normally writes out a string, and then parse that string.
            var valueWriter = new JTokenWriter();
            // The base writes the flags as one comma-separated string, for example "A, B", which
            // is split and trimmed into ["A", "B"]. Bits without a name make the base write a
            // number, which is kept as one string, for example ["9"], and reads back the same.
            base.WriteJson(valueWriter, value, serializer);
            string flagsString = Convert.ToString((valueWriter.Token as JValue)?.Value, CultureInfo.InvariantCulture);
            writer.WriteStartArray();
            foreach (string x in flagsString.Split(','))
            {
                writer.WriteValue(x.Trim());
            }

            writer.WriteEndArray();
        }
    }
}

/*
 * Json.NET converter that stores a Paint as an object with a single Hex property.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Json
{
    [JsonConverter(typeof(Paint))]
    public class PaintSerializer : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Paint).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // Expects a JSON object; the Hex string is handed to the Paint constructor, so
            // round-tripping relies on Paint.ToString writing a form that constructor accepts.
            var obj = JObject.Load(reader);
            return new Paint(obj.Value<String>("Hex"));
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Hex");
            writer.WriteValue(value.ToString());

            writer.WriteEndObject();
        }
    }
}

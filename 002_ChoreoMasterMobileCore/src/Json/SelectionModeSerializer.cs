/*
 * Json.NET converter that stores a SelectionMode as its position in SelectionMode.Modes rather
 * than its contents.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ChoreoMasterMobile.Core.Model;

namespace ChoreoMasterMobile.Core.Json
{
    [JsonConverter(typeof(SelectionMode))]
    public class SelectionModeSerializer : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(SelectionMode).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var obj = JObject.Load(reader);
            // Reading returns the shared instance at the stored index, so saved files stay valid
            // only while Modes keeps the same order.
            return SelectionMode.Modes[obj.Value<Int32>("Index")];
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();

            writer.WritePropertyName("Index");
            writer.WriteValue(SelectionMode.Modes.IndexOf(value as SelectionMode));

            writer.WriteEndObject();
        }
    }
}

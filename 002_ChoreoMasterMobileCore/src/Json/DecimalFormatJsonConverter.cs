using System;
using Newtonsoft.Json;

namespace ChoreoMasterMobile.Core.Json
{
    /// <summary>
    /// Writes double values rounded to a fixed number of decimal places; reading is left to the
    /// default handling.
    /// </summary>
    public class DecimalFormatJsonConverter : JsonConverter
    {
        private readonly int decimals;

        public DecimalFormatJsonConverter(int decimals)
        {
            this.decimals = decimals;
        }

        public override bool CanRead => false;

        public override bool CanConvert(Type objectType) => objectType == typeof(double) || objectType == typeof(double?);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(Math.Round(Convert.ToDecimal(value), decimals, MidpointRounding.AwayFromZero));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            => throw new NotSupportedException();
    }
}

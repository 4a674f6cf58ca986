// Stand-in for JsonFx (JsonFx.Json, a JSON library not served here): writing public fields and properties as JSON, through System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonWriter
    {
        public static string Serialize(object value)
        {
            return value == null ? "null" : JsonSerializer.Serialize(value, value.GetType(), JsonReader.options);
        }
    }
}

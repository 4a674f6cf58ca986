// Stand-in for JsonFx (JsonFx.Json, a JSON library not served here): reading JSON into public fields and properties, through System.Text.Json.
using System.Text.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T Deserialize<T>(string value)
        {
            return JsonSerializer.Deserialize<T>(value, options);
        }
    }
}

// Stand-in for the JsonFx plugin (JsonFx.Json): JsonReader and JsonWriter hand real JSON to Newtonsoft.Json.
using Newtonsoft.Json;

namespace JsonFx.Json
{
    public class JsonReader
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MissingMemberHandling = MissingMemberHandling.Ignore,
        };

        /// <summary>Reads one JSON value into a T (public fields and properties by name).</summary>
        public static T Deserialize<T>(string value)
        {
            return JsonConvert.DeserializeObject<T>(value, Settings);
        }
    }

    public class JsonWriter
    {
        /// <summary>Writes the value's public fields and properties as JSON text.</summary>
        public static string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value);
        }
    }
}

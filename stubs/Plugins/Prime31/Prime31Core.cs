// Stand-in for the Prime31 plugin core (P31RestKit): the manager base class, Json.decode and Utils.logObject.
using Newtonsoft.Json;
using UnityEngine;

namespace Prime31
{
    /// <summary>Base of the plugin's event managers (MonoBehaviours that receive native callbacks).</summary>
    public class AbstractManager : MonoBehaviour
    {
    }

    public class Json
    {
        /// <summary>Reads JSON text into a T through Newtonsoft.Json; null when the text is not valid JSON.</summary>
        public static T decode<T>(string json)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(json);
            }
            catch (JsonException)
            {
                return default(T);
            }
        }
    }

    public class Utils
    {
        /// <summary>Logs the object as JSON text.</summary>
        public static void logObject(object obj)
        {
            string text;
            try
            {
                text = JsonConvert.SerializeObject(obj, Formatting.Indented);
            }
            catch (JsonException)
            {
                text = obj == null ? "null" : obj.ToString();
            }
            Debug.Log(text);
        }
    }

    /// <summary>Error passed to the plugins' failure events.</summary>
    public class P31Error
    {
        public int code;
        public string domain;
        public string message;

        public P31Error(string message)
        {
            this.message = message;
            domain = "Prime31";
        }
    }
}

// Stand-in for the Unity engine: TextAsset and ScriptableObject. A ScriptableObject asset ships as "<name>.asset" under
// Resources: JSON of the fields the engine serializes (public ones and [SerializeField] ones), by field name; enums by
// member name; an object that is a ScriptableObject (the asset itself, or one held in a field or list, as a sub-asset)
// names its class in "$type".
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        [NonSerialized] byte[] m_Bytes = new byte[0];

        public TextAsset() { }
        public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { m_Name = name; m_Bytes = bytes; }

        public byte[] bytes { get { return m_Bytes; } }

        // The file's text read as UTF-8 (a byte-order mark is dropped).
        public string text
        {
            get
            {
                using (StreamReader r = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                    return r.ReadToEnd();
            }
        }

        public override string ToString() { return text; }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

        // The new instance gets Awake and OnEnable, as on the engine.
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.m_Name = "";
            EngineHost.SendScriptableMessage(so, "Awake");
            EngineHost.SendScriptableMessage(so, "OnEnable");
            return so;
        }

        // The class is looked up by name among the loaded assemblies; an unknown name gives null, as on the engine.
        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(className, false);
                if (type != null && typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
                    return CreateInstance(type);
            }
            Debug.LogError("Instance of " + className + " couldn't be created because there is no script with that name.");
            return null;
        }

        // An asset file (see the top of this file).
        internal static ScriptableObject Read(string file)
        {
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
            {
                ScriptableObject so = (ScriptableObject)Read(doc.RootElement, typeof(ScriptableObject));
                so.m_Name = Path.GetFileNameWithoutExtension(file);
                return so;
            }
        }

        static object Read(JsonElement e, Type type)
        {
            JsonElement named;
            if (e.ValueKind == JsonValueKind.Object && e.TryGetProperty("$type", out named)) type = ClassNamed(named.GetString());
            switch (e.ValueKind)
            {
                case JsonValueKind.Null: return null;
                case JsonValueKind.String: return type.IsEnum ? Enum.Parse(type, e.GetString()) : e.GetString();
                case JsonValueKind.True:
                case JsonValueKind.False: return e.GetBoolean();
                case JsonValueKind.Number: return type.IsEnum ? Enum.ToObject(type, e.GetInt64()) : Convert.ChangeType(e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
                case JsonValueKind.Array:
                    Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                    IList list = type.IsArray ? Array.CreateInstance(item, e.GetArrayLength()) : (IList)Activator.CreateInstance(type);
                    int i = 0;
                    foreach (JsonElement x in e.EnumerateArray())
                        if (type.IsArray) list[i++] = Read(x, item);
                        else list.Add(Read(x, item));
                    return list;
            }
            object obj = typeof(ScriptableObject).IsAssignableFrom(type) ? CreateInstance(type) : Activator.CreateInstance(type, true);
            foreach (JsonProperty p in e.EnumerateObject())
            {
                if (p.Name == "$type") continue;
                FieldInfo f = null;
                for (Type b = type; f == null && b != null; b = b.BaseType)
                    f = b.GetField(p.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f == null) throw new InvalidDataException(type.Name + " has no field '" + p.Name + "'");
                f.SetValue(obj, Read(p.Value, f.FieldType));
            }
            return obj;
        }

        static Type ClassNamed(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name, false);
                if (type != null) return type;
            }
            throw new InvalidDataException("no class named '" + name + "'");
        }
    }
}

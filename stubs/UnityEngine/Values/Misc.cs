// Stand-in for the Unity engine: AssetBundle, JsonUtility, Network, RectTransformUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    // No bundle format can be read headless: a bundle file opens as a bundle with nothing in it.
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle { name = Path.GetFileName(path) };
        }

        public Object mainAsset { get { return null; } }
        public bool isStreamedSceneAssetBundle { get { return false; } }

        public Object LoadAsset(string name) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleManifest : Object
    {
        /// <summary>
        /// Always an empty array in this stub, so no bundle appears to depend on another; Unity
        /// returns the dependencies recorded in the manifest.
        /// </summary>
        public string[] GetAllDependencies(string assetBundleName) { return new string[0]; }
    }

    public static class JsonUtility
    {
        // As the engine: public fields and [SerializeField] ones, not properties; enums as numbers.
        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonSerializer.Serialize(ToTree(obj));
        }

        static object ToTree(object v)
        {
            if (v == null) return null;
            Type t = v.GetType();
            if (t.IsPrimitive || v is string || v is decimal) return v;
            if (t.IsEnum) return Convert.ToInt64(v);
            if (v is IList list)
            {
                List<object> items = new List<object>();
                foreach (object item in list) items.Add(ToTree(item));
                return items;
            }
            Dictionary<string, object> fields = new Dictionary<string, object>();
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                // Here a field whose type is a custom class is written even when that class lacks
                // [Serializable]; Unity leaves such a field out.
                fields[f.Name] = ToTree(f.GetValue(v));
            }
            return fields;
        }
    }

    public struct NetworkPlayer
    {
        // The first IPv4 address of a working network interface of this machine.
        public string ipAddress
        {
            get
            {
                foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (ni.OperationalStatus != OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                    foreach (UnicastIPAddressInformation a in ni.GetIPProperties().UnicastAddresses)
                        if (a.Address.AddressFamily == AddressFamily.InterNetwork) return a.Address.ToString();
                }
                return "127.0.0.1";
            }
        }
    }

    public static class Network
    {
        public static NetworkPlayer player { get { return new NetworkPlayer(); } }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
            return cam.WorldToScreenPoint(worldPoint);
        }
    }
}

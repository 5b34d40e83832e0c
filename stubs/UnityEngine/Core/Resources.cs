// Stand-in for the Unity engine: Resources, reading the files under EngineHost.ResourcesRoot (the output's Resources/).
// Load(path) looks for "<root>/<path>.<ext>" (names matched without regard to case):
// - a view file "<path>.view" gives a GameObject prefab (see ViewFile.cs): not in a scene, no messages; Instantiate copies it;
//   asked for a component type, the prefab root's component of that type;
// - asked for a TextAsset, any other file gives one with its bytes; untyped, files .txt .bytes .json .csv .xml .html .htm
//   .yaml .yml .fnt do;
// - asked for another asset type (Sprite, Texture2D, AudioClip, Material, ...: a UnityEngine.Object with a parameterless
//   constructor), any file of that name gives a blank instance named after it - an art placeholder; untyped, the type
//   follows the extension (images Texture2D, sounds AudioClip, .mat Material);
// - a mixer file "<path>.mixer" gives an AudioMixer (asked for it or untyped), one group path a line ("Master/SE");
// - null when nothing is found. A path loads the same object each time until EngineHost.Reset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        static readonly string[] s_TextExtensions = { ".txt", ".bytes", ".json", ".csv", ".xml", ".html", ".htm", ".yaml", ".yml", ".fnt" };
        static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif", ".tif", ".tiff", ".exr" };
        static readonly string[] s_SoundExtensions = { ".wav", ".mp3", ".ogg", ".aif", ".aiff" };

        internal static void ClearCache() { s_Cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            Type type = systemTypeInstance ?? typeof(Object);
            List<string> files = FindFiles(path);
            if (files.Count == 0) return null;

            string view = files.Find(f => Ext(f) == ".view");
            if (view != null && (type.IsAssignableFrom(typeof(GameObject)) || typeof(Component).IsAssignableFrom(type)))
            {
                GameObject prefab = (GameObject)Cached(view, typeof(GameObject), () => ViewFile.Build(view));
                if (type.IsAssignableFrom(typeof(GameObject))) return prefab;
                return prefab.GetComponent(type);
            }

            foreach (string f in files)
            {
                string ext = Ext(f);
                if (ext == ".view") continue;
                if (ext == ".mixer" && type.IsAssignableFrom(typeof(Audio.AudioMixer)))
                    return Cached(f, typeof(Audio.AudioMixer), () => new Audio.AudioMixer(Path.GetFileNameWithoutExtension(f), File.ReadAllLines(f)));
                if (ext == ".asset" && (type.IsAssignableFrom(typeof(ScriptableObject)) || typeof(ScriptableObject).IsAssignableFrom(type)))
                    return Cached(f, typeof(ScriptableObject), () => ScriptableObject.Read(f));
                if (ext == ".controller" && type.IsAssignableFrom(typeof(RuntimeAnimatorController)))
                    return Cached(f, typeof(RuntimeAnimatorController), () => RuntimeAnimatorController.Parse(Path.GetFileNameWithoutExtension(f), File.ReadAllLines(f)));
                Type assetType = type;
                if (type == typeof(Object))
                {
                    if (Array.IndexOf(s_TextExtensions, ext) >= 0) assetType = typeof(TextAsset);
                    else if (Array.IndexOf(s_ImageExtensions, ext) >= 0) assetType = EngineType("Texture2D");
                    else if (Array.IndexOf(s_SoundExtensions, ext) >= 0) assetType = EngineType("AudioClip");
                    else if (ext == ".mat") assetType = EngineType("Material");
                    else continue;
                    if (assetType == null) continue;
                }
                if (assetType == typeof(TextAsset))
                    return Cached(f, assetType, () => new TextAsset(Path.GetFileNameWithoutExtension(f), File.ReadAllBytes(f)));
                if (Placeholder(assetType))
                    return Cached(f, assetType, () => Blank(assetType, Path.GetFileNameWithoutExtension(f)));
            }
            return null;
        }

        // The tree of a view file, for SceneManager (scenes) and Load.
        internal static GameObject LoadView(string path)
        {
            string view = FindFiles(path).Find(f => Ext(f) == ".view");
            return view == null ? null : (GameObject)Cached(view, typeof(GameObject), () => ViewFile.Build(view));
        }

        // The scene's objects of the type, inactive ones included (loaded prefabs are not listed).
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in EngineHost.FindObjects(typeof(T), true)) list.Add((T)o);
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.CompleteNextFrame(op);
            return op;
        }

        // Built-in assets (the default font, ...): a blank instance named after the path.
        public static Object GetBuiltinResource(Type type, string path)
        {
            return Placeholder(type) ? Cached("builtin:" + path, type, () => Blank(type, Path.GetFileNameWithoutExtension(path))) : null;
        }

        public static T GetBuiltinResource<T>(string path) where T : Object { return GetBuiltinResource(typeof(T), path) as T; }

        static Object Cached(string file, Type type, Func<Object> make)
        {
            string key = file + "|" + type.FullName;
            Object o;
            if (s_Cache.TryGetValue(key, out o) && o != null) return o;
            o = make();
            s_Cache[key] = o;
            return o;
        }

        static bool Placeholder(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Component).IsAssignableFrom(t)
                && t != typeof(GameObject) && t.GetConstructor(Type.EmptyTypes) != null;
        }

        static Object Blank(Type t, string name)
        {
            Object o = (Object)Activator.CreateInstance(t);
            o.m_Name = name;
            return o;
        }

        static Type EngineType(string name) { return typeof(Object).Assembly.GetType("UnityEngine." + name); }

        static string Ext(string f) { return Path.GetExtension(f).ToLowerInvariant(); }

        // Files "<root>/<dir>/<name>.<any ext>", folder and file names matched without regard to case.
        static List<string> FindFiles(string path)
        {
            List<string> result = new List<string>();
            string dir = EngineHost.ResourcesRoot;
            string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return result;
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { next = d; if (Path.GetFileName(d) == parts[i]) break; }
                if (next == null) return result;
                dir = next;
            }
            if (!Directory.Exists(dir)) return result;
            string stem = parts[parts.Length - 1];
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
                if (string.Equals(Path.GetFileNameWithoutExtension(f), stem, StringComparison.OrdinalIgnoreCase) && Path.GetExtension(f).Length > 0)
                    result.Add(f);
            return result;
        }
    }
}

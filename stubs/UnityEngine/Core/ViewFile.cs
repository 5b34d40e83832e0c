// Stand-in for the Unity engine: prefabs. A prefab ships as a view file "<name>.view" under the Resources folder.
//
// View file format: plain text, one line per object of the prefab:
//     path: Component1, Component2
// - path is relative to the prefab root, with '/' between names; "." is the root itself (named after the file);
//   parents that have no line of their own are created implicitly; children keep the order of the lines.
// - components are named by their simple type name and looked up among all loaded assemblies (UnityEngine first,
//   then the game's); each object always has its Transform. When any line names RectTransform, every object of the
//   prefab gets a RectTransform (a UI prefab), else a Transform.
// - a line starting with '#' is a comment; blank lines are skipped; a line with no ':' is an object without components.
// Example (Login.view):
//     # the login view
//     .: RectTransform, Canvas
//     Btn_EnterGame: Image, Button
//     Btn_EnterGame/Text: Text
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    internal static class ViewFile
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        internal static GameObject Build(string file)
        {
            List<KeyValuePair<string, string[]>> lines = new List<KeyValuePair<string, string[]>>();
            bool rect = false;
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
                List<string> comps = new List<string>();
                if (colon >= 0)
                    foreach (string c in line.Substring(colon + 1).Split(','))
                        if (c.Trim().Length > 0) comps.Add(c.Trim());
                if (comps.Contains("RectTransform")) rect = true;
                foreach (string c in comps)
                    if (ResolveType(c) == null)
                        throw new InvalidDataException(file + ":" + lineNo + ": no component type named '" + c + "'");
                lines.Add(new KeyValuePair<string, string[]>(path, comps.ToArray()));
            }

            GameObject root = NewObject(Path.GetFileNameWithoutExtension(file), null, rect);
            foreach (KeyValuePair<string, string[]> l in lines)
            {
                GameObject go = root;
                if (l.Key != ".")
                    foreach (string part in l.Key.Split('/'))
                    {
                        if (part.Length == 0 || part == ".") continue;
                        Transform ch = go.transform.Find(part);
                        go = (object)ch != null ? ch.m_GameObject : NewObject(part, go, rect);
                    }
                foreach (string c in l.Value)
                {
                    Type t = ResolveType(c);
                    if (!typeof(Transform).IsAssignableFrom(t) || !t.IsInstanceOfType(go.transform)) go.AddComponent(t);
                }
            }
            return root;
        }

        static GameObject NewObject(string name, GameObject parent, bool rect)
        {
            GameObject go = new GameObject(name, true);
            go.AttachTransform(rect ? new RectTransform() : new Transform());
            if ((object)parent != null)
            {
                go.transform.m_Parent = parent.transform;
                parent.transform.m_Children.Add(go.transform);
            }
            return go;
        }

        static Type ResolveType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            List<Assembly> assemblies = new List<Assembly> { typeof(Object).Assembly };
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) if (!assemblies.Contains(a)) assemblies.Add(a);
            foreach (Assembly a in assemblies)
            {
                if (a.IsDynamic) continue;
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) { found = t; break; }
                if (found != null) break;
            }
            if (found != null) s_Types[name] = found;
            return found;
        }
    }
}

// Stand-in for the Unity engine: prefabs. A prefab ships as a view file "<name>.view" under the Resources folder.
//
// View file format: plain text, one line per object of the prefab:
//     path: Component1, Component2
// - path is relative to the prefab root (a space before the colon is part of the last name), with '/' between names; "." is the root itself (named after the file);
//   parents that have no line of their own are created implicitly; children keep the order of the lines.
// - components are named by their simple type name and looked up among all loaded assemblies (UnityEngine first,
//   then the game's); each object always has its Transform. When any line names RectTransform, every object of the
//   prefab gets a RectTransform (a UI prefab), else a Transform.
// - a path may end with the object's tag in brackets: `Pivot/MainCamera [MainCamera]: Camera`.
// - a line starting with '#' is a comment; blank lines are skipped; a line with no ':' is an object without components.
// - a path starting with '!' is an object that the prefab keeps inactive (`!Btn/Time_Text: Text`).
// - a component may carry the values the prefab serializes for it, in brackets after its name:
//   `TeldatiaPartyTrackController(IsUseCustomization=true; isEnable=false)` (fields of plain types and enums, an
//   array of them split by '|': `splashTimeList=2|2`; vectors and colours as numbers split by ',', e.g.
//   `Transform(m_LocalPosition=0,0,5)`; an asset field, such as an Animator's m_Controller, by its Resources path,
//   e.g. `Animator(m_Controller=Battle/hero_blank)`).
// - a field may reference another object of the same prefab by its path from the root ("@." is the root):
//   `StoryTextManager(m_Group_TxtFrame=@Frame; m_lanrerel_TxtFrame=@Frame/Dialog|@Frame/Narration)` - the field gets
//   that object's GameObject, Transform or component of the field's type; an array or List<T> field takes several
//   paths split by '|'. References are set once all objects of the prefab are built.
// Example (Login.view):
//     # the login view
//     .: RectTransform, Canvas
//     Btn_EnterGame: Image, Button
//     Btn_EnterGame/Text: Text
using System;
using System.Collections;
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
            List<string> tags = new List<string>();
            bool rect = false;
            int lineNo = 0;
            foreach (string raw in File.ReadAllLines(file))
            {
                lineNo++;
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                int colon = line.IndexOf(':');
                // A space just before the colon belongs to the name (names may end with one).
                string path = colon < 0 ? line : line.Substring(0, colon).TrimStart();
                string tag = null;
                int bracket = path.IndexOf('[');
                if (bracket > 0 && path.EndsWith("]"))
                {
                    tag = path.Substring(bracket + 1, path.Length - bracket - 2);
                    path = path.Substring(0, bracket).Trim();
                }
                List<string> comps = new List<string>();
                if (colon >= 0)
                        foreach (string c in SplitComponents(line.Substring(colon + 1)))
                        if (c.Trim().Length > 0) comps.Add(c.Trim());
                if (comps.Contains("RectTransform")) rect = true;
                foreach (string c in comps)
                    if (ResolveType(TypeName(c)) == null)
                        throw new InvalidDataException(file + ":" + lineNo + ": no component type named '" + c + "'");
                lines.Add(new KeyValuePair<string, string[]>(path, comps.ToArray()));
                tags.Add(tag);
            }

            GameObject root = NewObject(Path.GetFileNameWithoutExtension(file), null, rect);
            List<Action> refs = new List<Action>();
            for (int n = 0; n < lines.Count; n++)
            {
                KeyValuePair<string, string[]> l = lines[n];
                GameObject go = root;
                if (l.Key.TrimStart('!') != ".")
                    foreach (string part in l.Key.TrimStart('!').Split('/'))
                    {
                        if (part.Length == 0 || part == ".") continue;
                        Transform ch = go.transform.Find(part);
                        go = (object)ch != null ? ch.m_GameObject : NewObject(part, go, rect);
                    }
                if (l.Key.StartsWith("!")) go.m_ActiveSelf = false;
                if (tags[n] != null) go.tag = tags[n];
                foreach (string c in l.Value)
                {
                    Type t = ResolveType(TypeName(c));
                    Component comp = typeof(Transform).IsAssignableFrom(t) && t.IsInstanceOfType(go.transform) ? go.transform : go.AddComponent(t);
                    int open = c.IndexOf('(');
                    if (open < 0) continue;
                    foreach (string pair in c.Substring(open + 1).TrimEnd(')').Split(';'))
                    {
                        string[] kv = pair.Split(new[] { '=' }, 2);
                        if (kv.Length < 2) continue;
                        FieldInfo f = null;
                        for (Type b = t; f == null && b != null; b = b.BaseType)
                            f = b.GetField(kv[0].Trim(), BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        if (f == null) throw new InvalidDataException(file + ": " + t.Name + " has no field '" + kv[0].Trim() + "'");
                        string v = kv[1].Trim();
                        if (v.StartsWith("@")) { Component owner = comp; refs.Add(() => f.SetValue(owner, Reference(root, f.FieldType, v, file))); continue; }
                        f.SetValue(comp, Value(f.FieldType, v, file));
                    }
                }
            }
            foreach (Action set in refs) set();
            return root;
        }

        // A plain value: an enum member, numbers split by ',' for a vector or colour, a Resources path for an asset,
        // or an array of them split by '|'.
        static object Value(Type type, string v, string file)
        {
            if (type.IsArray)
            {
                string[] parts = v.Split('|');
                Array values = Array.CreateInstance(type.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++) values.SetValue(Value(type.GetElementType(), parts[i].Trim(), file), i);
                return values;
            }
            if (type.IsEnum) return Enum.Parse(type, v);
            if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4) || type == typeof(Color))
            {
                string[] p = v.Split(',');
                float[] n = new float[4];
                for (int i = 0; i < p.Length && i < 4; i++) n[i] = float.Parse(p[i], System.Globalization.CultureInfo.InvariantCulture);
                if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
                if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n[2]);
                if (type == typeof(Vector4)) return new Vector4(n[0], n[1], n[2], n[3]);
                return new Color(n[0], n[1], n[2], p.Length > 3 ? n[3] : 1f);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = Resources.Load(v, type);
                if ((object)asset == null) throw new InvalidDataException(file + ": no " + type.Name + " at Resources path '" + v + "'");
                return asset;
            }
            return Convert.ChangeType(v, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // "@path" (or "@a|@b" for an array or List<T> field) -> the objects at those paths, as the field's type wants them.
        static object Reference(GameObject root, Type type, string value, string file)
        {
            Type elem = type.IsArray ? type.GetElementType()
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (elem == null) return Find(root, type, value, file);
            string[] paths = value.Split('|');
            IList list = type.IsArray ? Array.CreateInstance(elem, paths.Length) : (IList)Activator.CreateInstance(type);
            for (int i = 0; i < paths.Length; i++)
                if (type.IsArray) list[i] = Find(root, elem, paths[i].Trim(), file);
                else list.Add(Find(root, elem, paths[i].Trim(), file));
            return list;
        }

        static object Find(GameObject root, Type type, string at, string file)
        {
            string path = at.Substring(1).Trim();
            Transform t = path == "." ? root.transform : root.transform.Find(path);
            if ((object)t == null) throw new InvalidDataException(file + ": no object at '" + at + "'");
            if (type == typeof(GameObject)) return t.m_GameObject;
            Component c = type.IsInstanceOfType(t) ? t : t.m_GameObject.GetComponent(type);
            if ((object)c == null) throw new InvalidDataException(file + ": '" + at + "' has no " + type.Name);
            return c;
        }

        static string TypeName(string component)
        {
            int open = component.IndexOf('(');
            return (open < 0 ? component : component.Substring(0, open)).Trim();
        }

        // Splits "A, B(x=1; y=2), C" at the commas that are outside brackets.
        static IEnumerable<string> SplitComponents(string list)
        {
            int depth = 0, start = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == '(') depth++;
                else if (list[i] == ')') depth--;
                else if (list[i] == ',' && depth == 0) { yield return list.Substring(start, i - start); start = i + 1; }
            }
            yield return list.Substring(start);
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

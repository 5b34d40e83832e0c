// Stand-in for the Unity engine: what Object.Instantiate does - a deep copy of a GameObject tree with its components,
// their fields copied by reflection as the engine's serializer would, references into the copied tree remapped.
// Fields copied: for the engine's own types every instance field that is not [NonSerialized] or readonly; for the
// game's types the public ones and those marked [SerializeField]. Values: UnityEngine.Object references point to the
// copy when inside the tree, else stay; arrays and List<T> are copied element by element; other [Serializable]
// classes (not System ones) are copied field by field; delegates and other classes keep what the constructor gave.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate first builds the bare copy with CopyTree, which records each source GameObject
    /// and component against its copy in one reference-keyed map, and only then copies the
    /// component fields, so that CopyValue can send any reference into the tree to its copy through
    /// that map. Serializable objects met while copying go into the same map before their fields
    /// are copied, so an object shared by two fields stays shared in the copy and a cycle ends on
    /// the instance already made. Values nested more than ten levels deep are skipped and keep what
    /// the constructor gave.
    /// </summary>
    internal static class ObjectCopier
    {
        static readonly object Skip = new object();
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject;
            if ((object)source == null && original is Component oc) source = oc.m_GameObject;
            if ((object)source == null) return CopyPlain(original);

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(source, map);
            foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
                if (kv.Key is Component c) CopyFields(c, kv.Value, map, 0);
            copy.m_Name = source.m_Name + "(Clone)";

            // Place it: under the parent (local values kept, or world ones), or at a position and rotation.
            SceneData scene = (object)parent != null ? parent.m_GameObject.m_Scene : SceneManager.ActiveSceneData;
            Transform t = copy.m_Transform;
            List<GameObject> all = new List<GameObject>(copy.Walk(true));
            foreach (GameObject g in all) { g.m_Scene = scene; EngineHost.RegisterCopy(g); }
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (worldSpace)
                {
                    Vector3 p = source.m_Transform.position;
                    Quaternion r = source.m_Transform.rotation;
                    t.position = p;
                    t.rotation = r;
                }
            }
            else scene.roots.Add(copy);
            if (position.HasValue) t.position = position.Value;
            if (rotation.HasValue) t.rotation = rotation.Value;

            // Awake and OnEnable, object by object, once the whole tree is in place (inactive ones wait for SetActive).
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    EngineHost.ComponentAdded(c);

            if (original is Component comp) return (Object)map[comp];
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.m_Name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = go;
            foreach (Component c in source.m_Components)
            {
                if (c.m_Destroyed) continue;
                Component cc = (Component)NewInstance(c.GetType());
                cc.m_GameObject = go;
                if (c is Transform) go.AttachTransform((Transform)cc);
                else go.m_Components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform ch in source.m_Transform.m_Children)
            {
                GameObject chCopy = CopyTree(ch.m_GameObject, map);
                chCopy.m_Transform.m_Parent = go.m_Transform;
                go.m_Transform.m_Children.Add(chCopy.m_Transform);
            }
            return go;
        }

        // Assets that are not GameObjects (a ScriptableObject, a Material...): a copy of their fields.
        static Object CopyPlain(Object original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Object copy = (Object)NewInstance(original.GetType());
            map[original] = copy;
            CopyFields(original, copy, map, 0);
            copy.m_Name = original.m_Name + "(Clone)";
            return copy;
        }

        static object NewInstance(Type t)
        {
            if (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] result;
            if (s_Fields.TryGetValue(type, out result)) return result;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !HasSerializeField(f)) continue;
                    list.Add(f);
                }
            }
            result = list.ToArray();
            s_Fields[type] = result;
            return result;
        }

        static bool HasSerializeField(FieldInfo f)
        {
            foreach (object a in f.GetCustomAttributes(false))
                if (a.GetType().Name == "SerializeField" || a.GetType().Name == "SerializeFieldAttribute") return true;
            return false;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object v = CopyValue(f.GetValue(from), map, depth);
                if (v != Skip) f.SetValue(to, v);
            }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object uo)
            {
                object mapped;
                return map.TryGetValue(uo, out mapped) ? mapped : uo;
            }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate || depth > 10) return Skip;

            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth + 1);
                    if (e != Skip) copy.SetValue(e, i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v)
                {
                    object e = CopyValue(item, map, depth + 1);
                    if (e != Skip) copy.Add(e);
                }
                return copy;
            }
            if (t.Namespace != null && t.Namespace.StartsWith("System")) return Skip;
            if (!t.IsDefined(typeof(SerializableAttribute), false) && !IsEngineType(t)) return Skip;

            object existing;
            if (map.TryGetValue(v, out existing)) return existing;
            object obj = NewInstance(t);
            map[v] = obj;
            CopyFields(v, obj, map, depth + 1);
            return obj;
        }
    }
}

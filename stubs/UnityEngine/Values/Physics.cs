// Stand-in for the Unity engine: colliders, rigid bodies, CharacterController, LayerMask and Physics.
// No physics world is simulated: bodies rest, rays meet nothing, a CharacterController moves freely. Triggers work:
// each frame after FixedUpdate, enabled colliders on active objects whose world boxes meet, one a trigger and one with
// a Rigidbody, send OnTriggerEnter(other) to both objects' behaviours when they begin to meet, OnTriggerExit when they part.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        // Named as the engine serializes them, so that a view file can set them.
        bool m_Enabled = true;
        bool m_IsTrigger;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        // Half the size of the shape's box, in its own space.
        internal virtual Vector3 Extents { get { return Vector3.zero; } }
        internal virtual Vector3 Center { get { return Vector3.zero; } }

        // The world box around the shape (scaled, unrotated).
        internal Bounds WorldBox
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 e = Vector3.Scale(Extents, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(Center), e * 2f);
            }
        }
    }

    public class SphereCollider : Collider
    {
        float m_Radius = 0.5f;
        Vector3 m_Center;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        internal override Vector3 Extents { get { return new Vector3(radius, radius, radius); } }
        internal override Vector3 Center { get { return center; } }
    }

    public class BoxCollider : Collider
    {
        Vector3 m_Size = Vector3.one;
        Vector3 m_Center;
        public Vector3 size { get { return m_Size; } set { m_Size = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        internal override Vector3 Extents { get { return size * 0.5f; } }
        internal override Vector3 Center { get { return center; } }
    }

    public class CapsuleCollider : Collider
    {
        float m_Radius = 0.5f;
        float m_Height = 2f;
        Vector3 m_Center;
        public float radius { get { return m_Radius; } set { m_Radius = value; } }
        public float height { get { return m_Height; } set { m_Height = value; } }
        public Vector3 center { get { return m_Center; } set { m_Center = value; } }
        internal override Vector3 Extents { get { return new Vector3(radius, Mathf.Max(radius, height * 0.5f), radius); } }
        internal override Vector3 Center { get { return center; } }
    }

    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4,
    }

    public class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public Vector3 center { get; set; }

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points { get; set; } = new Vector2[0];

        // Even-odd test of the point, taken into this object's local space, against the polygon.
        public bool OverlapPoint(Vector2 point)
        {
            Vector3 local = transform.InverseTransformPoint(point);
            Vector2[] p = points;
            bool inside = false;
            for (int i = 0, j = p.Length - 1; i < p.Length; j = i++)
            {
                if ((p[i].y > local.y) != (p[j].y > local.y) &&
                    local.x < (p[j].x - p[i].x) * (local.y - p[i].y) / (p[j].y - p[i].y) + p[i].x)
                    inside = !inside;
            }
            return inside;
        }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public bool detectCollisions { get; set; } = true;

        // Nothing moves a body headless, so it is always at rest.
        public bool IsSleeping() { return true; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        static readonly List<Collider> s_Colliders = new List<Collider>();
        static readonly HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

        internal static void Add(Collider c) { s_Colliders.Add(c); }

        internal static void Reset()
        {
            s_Colliders.Clear();
            s_Touching.Clear();
        }

        static bool Live(Collider c) { return !c.m_Destroyed && c.enabled && c.m_GameObject.activeInHierarchy; }

        static bool HasBody(Collider c) { return c.GetComponentInParent<Rigidbody>() != null; }

        // One step of the trigger checks (see the top of this file).
        internal static void Simulate()
        {
            s_Colliders.RemoveAll(c => c.m_Destroyed);
            List<Collider> live = s_Colliders.FindAll(Live);
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    if (!(a.isTrigger || b.isTrigger) || !(HasBody(a) || HasBody(b))) continue;
                    if (a.m_GameObject == b.m_GameObject || !a.WorldBox.Intersects(b.WorldBox)) continue;
                    if (s_Touching.Add((a, b))) entered.Add((a, b));
                }
            List<(Collider, Collider)> exited = new List<(Collider, Collider)>();
            foreach ((Collider, Collider) p in s_Touching)
                if (!Live(p.Item1) || !Live(p.Item2) || !p.Item1.WorldBox.Intersects(p.Item2.WorldBox)) exited.Add(p);
            foreach ((Collider a, Collider b) in exited)
            {
                s_Touching.Remove((a, b));
                Tell(a, "OnTriggerExit", b);
                Tell(b, "OnTriggerExit", a);
            }
            foreach ((Collider a, Collider b) in entered)
            {
                Tell(a, "OnTriggerEnter", b);
                Tell(b, "OnTriggerEnter", a);
            }
        }

        static void Tell(Collider to, string message, Collider other)
        {
            if (to.m_Destroyed) return;
            foreach (Component c in to.m_GameObject.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) EngineHost.SendMessageTo(mb, message, other);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return new RaycastHit[0]; }
    }

    public struct LayerMask
    {
        // The layer names of the game's project settings are not shipped: built-in layers, then names in the order first asked.
        static readonly List<string> s_Layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName)
        {
            lock (s_Layers)
            {
                int i = s_Layers.IndexOf(layerName);
                if (i >= 0) return i;
                if (s_Layers.Count >= 32) return -1;
                while (s_Layers.Count < 8) s_Layers.Add("");
                s_Layers.Add(layerName);
                return s_Layers.Count - 1;
            }
        }
    }
}

// Stand-in for the Unity engine: the player loop. The one entry for a host (start program, tests): EngineHost.Step/Run/Reset,
// PressKey for the player's keys, and HttpInFlight, the HTTP requests (WWW, UnityWebRequest) not yet answered.
// A frame (Step): time advances; loads begun in an earlier frame complete; Start for behaviours that have not
// started; FixedUpdate; the trigger checks (Physics); due Invokes; Update; coroutines waiting for null, WaitForSeconds, an AsyncOperation;
// the played animation clips (their events); LateUpdate; coroutines waiting for WaitForEndOfFrame; then Destroy calls
// whose delay has passed.
// Messages (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy) are found by reflection
// on the behaviour's own and inherited methods, public or not; an exception in one is logged and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static int Frame { get; private set; }

        static int s_HttpInFlight;
        public static int HttpInFlight { get { return System.Threading.Volatile.Read(ref s_HttpInFlight); } }

        // Runs an HTTP request's work off the frame loop, counted in HttpInFlight until it ends.
        internal static void RunHttp(Func<System.Threading.Tasks.Task> work)
        {
            System.Threading.Interlocked.Increment(ref s_HttpInFlight);
            System.Threading.Tasks.Task.Run(async () =>
            {
                try { await work(); }
                finally { System.Threading.Interlocked.Decrement(ref s_HttpInFlight); }
            });
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        static readonly List<PendingAsync> s_Async = new List<PendingAsync>();
        static readonly List<Animator> s_Animators = new List<Animator>();
        static bool s_InEndOfFrame;

        class InvokeEntry { public MonoBehaviour owner; public string name; public float due, rate; public int frame; }
        class PendingDestroy { public Object obj; public float due; }
        class PendingAsync { public AsyncOperation op; public int frame; }

        // ---- host entry ----
        public static void Step(float deltaTime = 1f / 30f)
        {
            Frame++;
            Time.Advance(deltaTime);

            foreach (PendingAsync p in s_Async.ToArray())
                if (p.frame < Frame) { s_Async.Remove(p); p.op.Complete(); }

            for (bool any = true; any;)
            {
                any = false;
                foreach (MonoBehaviour b in s_Behaviours.ToArray())
                {
                    if (b.m_Started || !b.m_Live || b.m_Destroyed) continue;
                    b.m_Started = true;
                    any = true;
                    object r = Send(b, Message.Start);
                    if (r is IEnumerator e && !b.m_Destroyed && b.gameObject.activeInHierarchy) StartCoroutine(b, e, null);
                }
            }

            // FixedUpdate and the physics step run exactly once per Step, whatever deltaTime is;
            // in Unity they run zero or more times per frame, once for each fixed timestep that
            // has elapsed.
            SendToStarted(Message.FixedUpdate);
            Physics.Simulate();
            RunInvokes();
            SendToStarted(Message.Update);

            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && Ready(c)) Advance(c);

            foreach (Animator a in s_Animators.ToArray())
                if (a.m_Destroyed || !a.Advance(Time.deltaTime)) s_Animators.Remove(a);

            SendToStarted(Message.LateUpdate);

            s_InEndOfFrame = true;
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (!c.m_Done && c.m_Wait == Coroutine.Wait.EndOfFrame && c.m_Frame <= Frame) Advance(c);
            s_InEndOfFrame = false;

            // Due Destroy calls are carried out only after the WaitForEndOfFrame coroutines have
            // resumed, so those coroutines still see the objects; in Unity, destruction happens
            // after the Update loop and before rendering, which is before WaitForEndOfFrame
            // resumes.
            for (bool any = true; any;)
            {
                any = false;
                foreach (PendingDestroy d in s_Destroys.ToArray())
                {
                    if (Time.time < d.due) continue;
                    s_Destroys.Remove(d);
                    DestroyNow(d.obj);
                    any = true;
                }
            }
        }

        public static int Run(int maxFrames, Func<bool> until = null, float deltaTime = 1f / 30f)
        {
            int n = 0;
            while (n < maxFrames)
            {
                if (until != null && until()) break;
                Step(deltaTime);
                n++;
            }
            return n;
        }

        // The host presses a key (the Android back key is Escape): down during the next frame, up during the one after.
        public static void PressKey(KeyCode key) { Input.Press(key); }

        public static void Reset()
        {
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (go.m_Destroyed || (object)go.m_Transform.m_Parent != null) continue;
                try { DestroyGameObject(go); }
                catch (Exception e) { LogException(e); }
            }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_Destroys.Clear();
            s_Async.Clear();
            s_Animators.Clear();
            Physics.Reset();
            s_InEndOfFrame = false;
            Frame = 0;
            Input.Release();
            Time.Reset();
            SceneManager.ResetScenes();
            Resources.ClearCache();
            AndroidDevice.Reset();
        }

        // ---- errors ----
        internal static void LogException(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Debug.LogError(e.ToString());
        }

        internal static void LogError(string message) { Debug.LogError(message); }

        // ---- messages ----
        internal enum Message { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy }
        static readonly string[] s_MessageNames = Enum.GetNames(typeof(Message));
        static readonly Dictionary<Type, MethodInfo[]> s_MessageCache = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> s_MethodCache = new Dictionary<(Type, string), MethodInfo>();

        // An instance method of the type or its bases (down to MonoBehaviour), public or not, with at most maxParams parameters.
        internal static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= maxParams && !m.IsGenericMethodDefinition) return m;
            return null;
        }

        static MethodInfo MessageMethod(Type type, Message msg)
        {
            MethodInfo[] ms;
            if (!s_MessageCache.TryGetValue(type, out ms))
            {
                ms = new MethodInfo[s_MessageNames.Length];
                for (int i = 0; i < ms.Length; i++) ms[i] = FindMethod(type, s_MessageNames[i], 0);
                s_MessageCache[type] = ms;
            }
            return ms[(int)msg];
        }

        static object Send(MonoBehaviour b, Message msg)
        {
            MethodInfo m = MessageMethod(b.GetType(), msg);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (Exception e) { LogException(e); return null; }
        }

        static void SendToStarted(Message msg)
        {
            foreach (MonoBehaviour b in s_Behaviours.ToArray())
                if (b.m_Started && b.m_Live && !b.m_Destroyed && MessageMethod(b.GetType(), msg) != null) Send(b, msg);
        }

        static MethodInfo NamedMethod(Type type, string name)
        {
            MethodInfo m;
            if (!s_MethodCache.TryGetValue((type, name), out m))
            {
                m = FindMethod(type, name, 1);
                s_MethodCache[(type, name)] = m;
            }
            return m;
        }

        static object CallNamed(MonoBehaviour b, MethodInfo m, object value)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            try { return m.Invoke(b, args); }
            catch (Exception e) { LogException(e); return null; }
        }

        internal static bool SendMessageTo(MonoBehaviour b, string methodName, object value)
        {
            MethodInfo m = NamedMethod(b.GetType(), methodName);
            if (m == null) return false;
            CallNamed(b, m, value);
            return true;
        }

        // An animation event: the behaviour's method of that name, given the parameter its one parameter takes.
        internal static void SendAnimationEvent(MonoBehaviour b, AnimationEvent e)
        {
            MethodInfo m = NamedMethod(b.GetType(), e.functionName);
            if (m == null) return;
            ParameterInfo[] ps = m.GetParameters();
            Type p = ps.Length == 0 ? null : ps[0].ParameterType;
            object value = p == typeof(int) ? e.intParameter : p == typeof(float) ? e.floatParameter
                : p == typeof(string) ? e.stringParameter : p == typeof(AnimationEvent) ? (object)e : null;
            CallNamed(b, m, value);
        }

        // A clip began to play on the Animator: it runs in the frame loop until its events have fired.
        internal static void Animate(Animator a)
        {
            if (!a.m_GameObject.m_IsAsset && !s_Animators.Contains(a)) s_Animators.Add(a);
        }

        internal static IEnumerator CallForRoutine(MonoBehaviour b, string methodName, object value)
        {
            MethodInfo m = NamedMethod(b.GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return CallNamed(b, m, value) as IEnumerator;
        }

        internal static void SendScriptableMessage(ScriptableObject so, string name)
        {
            for (Type t = so.GetType(); t != null && t != typeof(ScriptableObject); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(so, null); }
                catch (Exception e) { LogException(e); }
                return;
            }
        }

        // ---- objects and life cycle ----
        internal static void Register(GameObject go, SceneData scene)
        {
            s_Objects.Add(go);
            go.MoveToScene(scene);
        }

        // A copy made by Instantiate: its scene was set by the copier.
        internal static void RegisterCopy(GameObject go)
        {
            s_Objects.Add(go);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go;
        }

        // Active scene objects (inactive ones too when asked) and their components of the type.
        internal static IEnumerable<Object> FindObjects(Type type, bool inactive = false)
        {
            foreach (GameObject go in SceneObjects())
            {
                if (!inactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (Component c in go.m_Components.ToArray())
                    if (GameObject.Matches(c, type)) yield return c;
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is Collider col && !c.m_GameObject.m_IsAsset) Physics.Add(col);
            if (c is Animator an && !c.m_GameObject.m_IsAsset && c.m_GameObject.activeInHierarchy) an.PlayDefaultState();
            if (!(c is MonoBehaviour b) || c.m_GameObject.m_IsAsset) return;
            s_Behaviours.Add(b);
            Refresh(b);
        }

        // Awake once the object is active; OnEnable/OnDisable as "active and enabled" changes.
        internal static void Refresh(MonoBehaviour b)
        {
            GameObject go = b.m_GameObject;
            if (b.m_Destroyed || (object)go == null || go.m_IsAsset || go.m_Destroyed) return;
            bool active = go.activeInHierarchy;
            if (active && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Send(b, Message.Awake);
                if (b.m_Destroyed) return;
                active = go.activeInHierarchy;
            }
            bool live = active && b.enabled;
            if (live && !b.m_Live)
            {
                b.m_Live = true;
                Send(b, Message.OnEnable);
            }
            else if (!live && b.m_Live)
            {
                b.m_Live = false;
                Send(b, Message.OnDisable);
            }
        }

        // The object's activeInHierarchy changed: its tree gets Awake/OnEnable or OnDisable; deactivation stops coroutines.
        internal static void ActiveChanged(GameObject go)
        {
            if (go.m_IsAsset) return;
            foreach (GameObject g in go.Walk(true))
            {
                bool active = g.activeInHierarchy;
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c is Animator an && active) an.PlayDefaultState();
                    if (!(c is MonoBehaviour b)) continue;
                    Refresh(b);
                    if (!active) StopCoroutines(b, x => true);
                }
            }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            s_Destroys.Add(new PendingDestroy { obj = obj, due = Time.time + t });
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go) { DestroyGameObject(go); return; }
            if (obj is Transform)
            {
                LogError("Destroying the transform component is not allowed.");
                return;
            }
            if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    if (b.m_Live) { b.m_Live = false; Send(b, Message.OnDisable); }
                    Forget(b);
                    if (b.m_Awoken) Send(b, Message.OnDestroy);
                    s_Behaviours.Remove(b);
                }
                if ((object)c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
            }
            obj.m_Destroyed = true;
        }

        static void Forget(MonoBehaviour b)
        {
            StopCoroutines(b, x => true);
            s_Invokes.RemoveAll(e => e.owner == (object)b);
        }

        static void DestroyGameObject(GameObject go)
        {
            List<GameObject> all = new List<GameObject>(go.Walk(true));
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour b && b.m_Live) { b.m_Live = false; Send(b, Message.OnDisable); }
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                    if (c is MonoBehaviour b)
                    {
                        Forget(b);
                        if (b.m_Awoken && !b.m_Destroyed) Send(b, Message.OnDestroy);
                    }

            Transform t = go.m_Transform;
            if ((object)t.m_Parent != null) t.m_Parent.m_Children.Remove(t);
            else if (go.m_Scene != null) go.m_Scene.roots.Remove(go);
            t.m_Parent = null;

            foreach (GameObject g in all)
            {
                g.m_Destroyed = true;
                foreach (Component c in g.m_Components)
                {
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour b) s_Behaviours.Remove(b);
                }
                s_Objects.Remove(g);
            }
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.m_GameObject.activeInHierarchy)
            {
                LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(co);
            Advance(co);
            return co;
        }

        static bool Ready(Coroutine c)
        {
            switch (c.m_Wait)
            {
                case Coroutine.Wait.NextFrame: return Frame > c.m_Frame;
                case Coroutine.Wait.Seconds: return Frame > c.m_Frame && Time.time >= c.m_Until;
                case Coroutine.Wait.Child: return c.m_Child.m_Done;
                case Coroutine.Wait.Async: return Frame > c.m_Frame && c.m_Async.isDone;
                default: return false;
            }
        }

        // Runs the routine to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            while (!co.m_Done)
            {
                bool more;
                co.m_Running = true;
                try { more = co.m_Routine.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; }
                finally { co.m_Running = false; }
                if (co.m_Done) return;
                if (!more) { Finish(co); return; }

                object y = co.m_Routine.Current;
                co.m_Frame = Frame;
                // A yielded WaitForFixedUpdate, like any value not matched below, becomes a wait
                // for the next frame's coroutine pass after Update; in Unity a WaitForFixedUpdate
                // resumes after the next FixedUpdate and physics step.
                co.m_Wait = Coroutine.Wait.NextFrame;
                if (y is WaitForSeconds w)
                {
                    co.m_Wait = Coroutine.Wait.Seconds;
                    co.m_Until = Time.time + w.m_Seconds;
                }
                else if (y is WaitForEndOfFrame)
                {
                    co.m_Wait = Coroutine.Wait.EndOfFrame;
                    if (s_InEndOfFrame) co.m_Frame = Frame + 1;
                }
                else if (y is Coroutine other)
                {
                    if (!other.m_Done) { co.m_Wait = Coroutine.Wait.Child; co.m_Child = other; }
                }
                else if (y is AsyncOperation op)
                {
                    co.m_Wait = Coroutine.Wait.Async;
                    co.m_Async = op;
                }
                else if (y is IEnumerator nested)
                {
                    Coroutine child = new Coroutine { m_Owner = co.m_Owner, m_Routine = nested, m_Parent = co };
                    co.m_Wait = Coroutine.Wait.Child;
                    co.m_Child = child;
                    s_Coroutines.Add(child);
                    Advance(child);
                    if (child.m_Done) continue;
                }
                return;
            }
        }

        // A finished coroutine resumes, in the same frame, the coroutines that wait for it.
        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            s_Coroutines.Remove(co);
            foreach (Coroutine w in s_Coroutines.ToArray())
                if (!w.m_Done && !w.m_Running && w.m_Wait == Coroutine.Wait.Child && w.m_Child == co) Advance(w);
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && !c.m_Done && match(c)) Stop(c);
        }

        static void Stop(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
            if (c.m_Wait == Coroutine.Wait.Child && c.m_Child.m_Parent == c && !c.m_Child.m_Done) Stop(c.m_Child);
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string name, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, name = name, due = Time.time + time, rate = rate, frame = Frame });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string name)
        {
            s_Invokes.RemoveAll(e => e.owner == (object)owner && (name == null || e.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string name)
        {
            return s_Invokes.Exists(e => e.owner == (object)owner && (name == null || e.name == name));
        }

        static void RunInvokes()
        {
            List<InvokeEntry> due = s_Invokes.FindAll(e => Time.time >= e.due && e.frame < Frame);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (InvokeEntry e in due)
            {
                if (!s_Invokes.Contains(e) || e.owner.m_Destroyed) continue;
                if (e.rate > 0f) e.due += e.rate;
                else s_Invokes.Remove(e);
                MethodInfo m = NamedMethod(e.owner.GetType(), e.name);
                if (m == null) LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.name + " couldn't be called.");
                else CallNamed(e.owner, m, null);
            }
        }

        // ---- loads that finish on a later frame ----
        internal static void CompleteNextFrame(AsyncOperation op)
        {
            s_Async.Add(new PendingAsync { op = op, frame = Frame });
        }
    }
}

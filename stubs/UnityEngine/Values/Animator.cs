// Stand-in for the Unity engine: Animator (holds its parameters and the state last played; no pose is computed; the
// played state's clip runs on the frame clock at the Animator's speed and fires its animation events, as the engine
// does after Update), AnimatorStateInfo, AnimatorClipInfo, RuntimeAnimatorController (a "<name>.controller" file under
// Resources: a clip a line, "name length [time:function[:parameter] ...]", e.g. "Attack 1.2 0.4:SkillEffectCheckPoint"),
// AnimationClip, AnimationEvent, legacy Animation, AnimationState, AnimationCurve.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        // No clip data exists headless; a holder sets the length that callers wait for.
        public float length { get; set; }
        // The events keyed on the clip (none unless a holder sets them).
        public AnimationEvent[] events { get; set; } = new AnimationEvent[0];
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];

        // The clips of a .controller file (see the top of this file).
        internal static RuntimeAnimatorController Parse(string name, string[] lines)
        {
            List<AnimationClip> clips = new List<AnimationClip>();
            foreach (string raw in lines)
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                AnimationClip clip = new AnimationClip { name = parts[0], length = float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) };
                List<AnimationEvent> events = new List<AnimationEvent>();
                for (int i = 2; i < parts.Length; i++)
                {
                    string[] e = parts[i].Split(new[] { ':' }, 3);
                    AnimationEvent ev = new AnimationEvent { time = float.Parse(e[0], System.Globalization.CultureInfo.InvariantCulture), functionName = e[1] };
                    if (e.Length > 2)
                    {
                        ev.stringParameter = e[2];
                        int n;
                        float f;
                        if (int.TryParse(e[2], out n)) ev.intParameter = n;
                        if (float.TryParse(e[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out f)) ev.floatParameter = f;
                    }
                    events.Add(ev);
                }
                events.Sort((a, b) => a.time.CompareTo(b.time));
                clip.events = events.ToArray();
                clips.Add(clip);
            }
            return new RuntimeAnimatorController { name = name, animationClips = clips.ToArray() };
        }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
        public float weight { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal int m_NameHash;

        public float length { get; internal set; }
        // The state's own playback speed (1: a controller file gives no state a speed of its own), not the Animator's.
        public float speed { get; internal set; }
        public float normalizedTime { get; internal set; }
        public int shortNameHash { get { return m_NameHash; } }

        public bool IsName(string name) { return m_NameHash != 0 && Animator.StringToHash(name) == m_NameHash; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_Parameters = new Dictionary<int, object>();
        // Per layer: the state last played, and the frame clock time it was entered.
        readonly Dictionary<int, string> m_StateName = new Dictionary<int, string>();
        readonly Dictionary<int, float> m_StateStart = new Dictionary<int, float>();

        // The controller the prefab names (a view file gives its Resources path).
        RuntimeAnimatorController m_Controller;
        // Layer 0's clip as played on the frame clock: the seconds played, and the clip's events fired so far.
        [NonSerialized] AnimationClip m_Playing;
        [NonSerialized] float m_Played;
        [NonSerialized] int m_Fired;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                m_Controller = value;
                if ((object)m_GameObject != null && !m_GameObject.m_IsAsset && m_GameObject.activeInHierarchy) PlayDefaultState();
            }
        }

        // As the engine does when the object becomes active: the controller's first clip (its default state) plays.
        internal void PlayDefaultState()
        {
            if (m_Controller != null && m_Controller.animationClips.Length > 0) Play(m_Controller.animationClips[0].name, 0, 0f);
        }
        public float speed { get; set; } = 1f;
        public int layerCount { get { return 1; } }

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return (int)~crc;
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        public void Play(string stateName, int layer, float normalizedTime)
        {
            int l = layer < 0 ? 0 : layer;
            m_StateName[l] = stateName;
            float start = Time.time;
            AnimationClip clip = FindClip(stateName);
            if (normalizedTime > 0f && clip != null) start -= normalizedTime * clip.length;
            m_StateStart[l] = start;
            if (l != 0) return;
            m_Playing = clip;
            m_Played = normalizedTime > 0f && clip != null ? normalizedTime * clip.length : 0f;
            m_Fired = 0;
            if (clip != null)
                while (m_Fired < clip.events.Length && clip.events[m_Fired].time < m_Played) m_Fired++;
            EngineHost.Animate(this);
        }

        // One frame of the played clip: its events that fall due fire on the object's behaviours (the method takes the
        // event's int, float, string parameter or the event itself). Returns false once the clip has nothing left to fire.
        internal bool Advance(float deltaTime)
        {
            AnimationClip clip = m_Playing;
            if (clip == null || m_Fired >= clip.events.Length) return false;
            if (!isActiveAndEnabled) return true;
            m_Played += deltaTime * speed;
            while (m_Playing == clip && m_Fired < clip.events.Length && clip.events[m_Fired].time <= m_Played)
            {
                AnimationEvent e = clip.events[m_Fired++];
                foreach (Component c in m_GameObject.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) EngineHost.SendAnimationEvent(mb, e);
            }
            return true;
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName, -1); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer); }
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName, -1); }
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer); }

        // Known states: those the controller has a clip for, and those played on this Animator.
        public bool HasState(int layer, int stateID)
        {
            if (runtimeAnimatorController == null) return false;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (c != null && StringToHash(c.name) == stateID) return true;
            foreach (string s in m_StateName.Values)
                if (StringToHash(s) == stateID) return true;
            return false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            string state;
            if (!m_StateName.TryGetValue(layerIndex, out state)) return new AnimatorStateInfo { speed = 1f };
            AnimationClip clip = FindClip(state);
            float length = clip == null ? 0f : clip.length;
            float elapsed = (Time.time - m_StateStart[layerIndex]) * speed;
            return new AnimatorStateInfo
            {
                m_NameHash = StringToHash(state),
                length = length,
                speed = 1f,
                normalizedTime = length > 0f ? elapsed / length : 1f,
            };
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            string state;
            if (!m_StateName.TryGetValue(layerIndex, out state)) return new AnimatorClipInfo[0];
            AnimationClip clip = FindClip(state);
            if (clip == null) return new AnimatorClipInfo[0];
            return new[] { new AnimatorClipInfo { clip = clip, weight = 1f } };
        }

        AnimationClip FindClip(string stateName)
        {
            if (runtimeAnimatorController == null) return null;
            foreach (AnimationClip c in runtimeAnimatorController.animationClips)
                if (c != null && c.name == stateName) return c;
            return null;
        }

        public void SetBool(string name, bool value) { m_Parameters[StringToHash(name)] = value; }
        public bool GetBool(string name)
        {
            object v;
            return m_Parameters.TryGetValue(StringToHash(name), out v) && v is bool && (bool)v;
        }
        public void SetFloat(string name, float value) { m_Parameters[StringToHash(name)] = value; }
        public float GetFloat(string name)
        {
            object v;
            return m_Parameters.TryGetValue(StringToHash(name), out v) && v is float ? (float)v : 0f;
        }
        public void SetInteger(string name, int value) { m_Parameters[StringToHash(name)] = value; }
        public int GetInteger(string name)
        {
            object v;
            return m_Parameters.TryGetValue(StringToHash(name), out v) && v is int ? (int)v : 0;
        }
        // A trigger stays set until a transition would consume it; none run headless.
        public void SetTrigger(string name) { m_Parameters[StringToHash(name)] = true; }
        public void ResetTrigger(string name) { m_Parameters.Remove(StringToHash(name)); }

        // Back to the default pose: states and parameters are forgotten.
        public void Rebind()
        {
            m_Parameters.Clear();
            m_StateName.Clear();
            m_StateStart.Clear();
        }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
    }

    // Legacy Animation: holds its clips, the default clip first.
    public class Animation : Behaviour
    {
        readonly List<AnimationClip> m_Clips = new List<AnimationClip>();
        AnimationClip m_Clip;

        public AnimationClip clip { get { return m_Clip; } set { m_Clip = value; } }
        public void AddClip(AnimationClip clip, string newName)
        {
            clip.name = newName;
            m_Clips.Add(clip);
            if (m_Clip == null) m_Clip = clip;
        }

        public AnimationClip GetClip(string name)
        {
            foreach (AnimationClip c in m_Clips) if (c.name == name) return c;
            return null;
        }

        public bool Play()
        {
            if (m_Clip == null) return false;
            return true;
        }

        public bool Play(string animation)
        {
            if (GetClip(animation) == null) return false;
            return true;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Hermite curve through its keys, clamped at the ends.
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys { get; set; }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public AnimationCurve() : this(new Keyframe[0]) { }

        public float Evaluate(float time)
        {
            Keyframe[] k = keys;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 0;
            while (time > k[i + 1].time) i++;
            Keyframe a = k[i], b = k[i + 1];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float t = (time - a.time) / dt;
            float t2 = t * t, t3 = t2 * t;
            return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
                + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
        }
    }
}

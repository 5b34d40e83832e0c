// Stand-in for the Unity engine: Coroutine and the yield instructions (run by EngineHost's frame loop).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, Child, Async }

        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal Coroutine m_Parent;      // the coroutine that waits for this one (a nested IEnumerator)
        internal bool m_Done;
        internal bool m_Running;          // inside MoveNext

        internal Wait m_Wait;
        internal int m_Frame;             // frame of the last yield
        internal float m_Until;           // Time.time to wait for
        internal Coroutine m_Child;
        internal AsyncOperation m_Async;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // A load that finishes on a later frame; isDone turns true when the frame loop completes it.
    public class AsyncOperation : YieldInstruction
    {
        internal bool m_Done;
        internal Action m_OnDone;

        public bool isDone { get { return m_Done; } }
        public float progress { get { return m_Done ? 1f : 0f; } }

        internal void Complete()
        {
            if (m_Done) return;
            m_Done = true;
            m_OnDone?.Invoke();
        }
    }
}

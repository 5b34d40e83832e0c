// Stand-in for the Unity engine: Time, driven by EngineHost's frame loop (deltaTime per Step, scaled by timeScale).
namespace UnityEngine
{
    public static class Time
    {
        internal static float s_Time, s_DeltaTime, s_UnscaledTime, s_UnscaledDeltaTime, s_Realtime;
        static float s_TimeScale = 1f;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        /// <summary>
        /// Here realtimeSinceStartup advances only by the frame steps passed to Advance, unlike
        /// Unity, where it follows the real clock.
        /// </summary>
        public static float realtimeSinceStartup { get { return s_Realtime; } }
        public static int frameCount { get { return EngineHost.Frame; } }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            s_UnscaledDeltaTime = dt;
            s_DeltaTime = dt * s_TimeScale;
            s_Time += s_DeltaTime;
            s_UnscaledTime += dt;
            s_Realtime += dt;
        }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledTime = s_UnscaledDeltaTime = s_Realtime = 0f;
            s_TimeScale = 1f;
        }
    }
}

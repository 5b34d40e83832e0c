// Stand-in for the Unity engine: Input. No finger is down (a headless run has no touch screen; the host delivers taps
// to the handlers itself); a key is down only when the host presses it (EngineHost.PressKey): down during the next
// frame, up during the one after. The left mouse button is the key Mouse0, as on the engine, where a touch also
// presses it; the pointer stays at the origin.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static KeyCode s_Key;
        static int s_DownFrame = -1;

        internal static void Press(KeyCode key) { s_Key = key; s_DownFrame = EngineHost.Frame + 1; }
        internal static void Release() { s_DownFrame = -1; }
        static bool At(KeyCode key, int frame) { return key == s_Key && s_DownFrame >= 0 && EngineHost.Frame == frame; }

        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool anyKeyDown { get { return At(s_Key, s_DownFrame); } }

        public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
        public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && GetKeyDown(KeyCode.Mouse0); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && GetKeyUp(KeyCode.Mouse0); }
        public static bool GetKey(KeyCode key) { return At(key, s_DownFrame); }
        public static bool GetKeyDown(KeyCode key) { return At(key, s_DownFrame); }
        public static bool GetKeyUp(KeyCode key) { return At(key, s_DownFrame + 1); }
        public static float GetAxis(string axisName) { return 0f; }
    }
}

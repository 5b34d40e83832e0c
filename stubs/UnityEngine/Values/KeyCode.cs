// Stand-in for the Unity engine: KeyCode, the keys the game asks about.
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        LeftShift = 304,
        Mouse0 = 323,
    }
}

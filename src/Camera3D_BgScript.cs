using UnityEngine;

/// <summary>
/// Marks the root of the 3D background camera. A game restart renames such a root to
/// "Camera3D_DelayDestroy" instead of destroying it with the other DontDestroyRoot objects.
/// </summary>
public class Camera3D_BgScript : MonoBehaviour
{
}

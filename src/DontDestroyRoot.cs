using UnityEngine;

/// <summary>
/// Marks a scene root that is kept across scene loads; a game restart destroys every such root
/// (GameProgressModule).
/// </summary>
public class DontDestroyRoot : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}

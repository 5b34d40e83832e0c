using UnityEngine;

/// <summary>
/// Base of the one-of-a-kind components (DataModuleBase, AssetLoader). Singleton&lt;X&gt;.Ins gives the X
/// that is registered, else the X found in the scene, else a new X on a new GameObject.
/// DataModuleManager registers each module it creates with InsertSingletonFromHierarchy.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T m_Ins;

    public static T Ins
    {
        get
        {
            // A destroyed instance compares equal to null, so it is looked up or created again.
            if (m_Ins == null)
            {
                m_Ins = (T)FindObjectOfType(typeof(T));
                if (m_Ins == null)
                {
                    m_Ins = new GameObject(typeof(T).ToString()).AddComponent<T>();
                }
            }
            return m_Ins;
        }
    }

    /// <summary>
    /// True only while a registered instance is alive; this never searches the scene or creates one.
    /// </summary>
    public static bool isSingletonExist()
    {
        return m_Ins != null;
    }

    /// <summary>
    /// Registers the U now in the hierarchy as the instance, replacing any earlier one.
    /// </summary>
    public static void InsertSingletonFromHierarchy<U>() where U : T
    {
        m_Ins = (T)FindObjectOfType(typeof(U));
    }
}

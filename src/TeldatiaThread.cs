using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for code that is no MonoBehaviour, or that must outlive the object that starts
/// them, on one persistent GameObject.
/// </summary>
public static class TeldatiaThread
{
    private static TeldatiaThreadRunner m_Runner;

    /// <summary>
    /// Creates the runner object once; later calls do nothing while it is alive.
    /// </summary>
    public static void InitTeldatiaThread()
    {
        if (m_Runner != null)
        {
            return;
        }
        GameObject tRunnerObject = new GameObject("TeldatiaThread");
        Object.DontDestroyOnLoad(tRunnerObject);
        m_Runner = tRunnerObject.AddComponent<TeldatiaThreadRunner>();
    }

    public static Coroutine Start(IEnumerator iRoutine)
    {
        InitTeldatiaThread();
        return m_Runner.StartCoroutine(iRoutine);
    }

    private sealed class TeldatiaThreadRunner : MonoBehaviour
    {
    }
}

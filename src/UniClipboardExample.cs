/*
 * Test GUI: a 100x100 button that writes a fixed string through UniClipboard.value.
 */
using UnityEngine;

public class UniClipboardExample : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnGUI()
    {
        if (GUILayout.Button("Copy", GUILayout.Width(100), GUILayout.Height(100)))
        {
            UniClipboard.value = "This is an clipboard testing.";
        }
    }
}

/*
 * Reads and writes the system clipboard through the non-public static GUIUtility.systemCopyBuffer
 * property, looked up by reflection once and cached for later calls.
 */
using UnityEngine;
using System.Reflection;

public class ClipboardHelper
{
    private static PropertyInfo m_systemCopyBufferProperty = null;
    private static PropertyInfo GetSystemCopyBufferProperty()
    {
        if (m_systemCopyBufferProperty == null)
        {
            System.Type T = typeof(GUIUtility);
            // The lookup asks only for static non-public members, so a public property of that
            // name would not be found.
            m_systemCopyBufferProperty = T.GetProperty("systemCopyBuffer", BindingFlags.Static | BindingFlags.NonPublic);
            if (m_systemCopyBufferProperty == null)
            {
                // Because the cache stays null on failure, each later access retries the lookup
                // and throws again.
                throw new System.Exception("Can't access internal member 'GUIUtility.systemCopyBuffer' it may have been removed / renamed");
            }
        }
        return m_systemCopyBufferProperty;
    }

    public static string clipBoard
    {
        get
        {
            PropertyInfo T = GetSystemCopyBufferProperty();
            // A null target is passed because the property is static.
            return (string)T.GetValue(null, null);
        }
        set
        {
            PropertyInfo T = GetSystemCopyBufferProperty();
            T.SetValue(null, value, null);
        }
    }
}

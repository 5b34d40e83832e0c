/*
 * Write-only clipboard property that passes the string to a static setClipboard call on an Android
 * Java class.
 */
using UnityEngine;

public static class UniClipboard
{
    public static string value
    {
        set
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.teldatia.unityplugin.Clipboard"))
            {
                jc.CallStatic("setClipboard", value);
            }
        }
    }
}

/*
 * Pairs a Unity object with an asset path trimmed to the part after the last "Assets/" segment.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ObjectForJson
{
    public string Identify;

    public UnityEngine.Object obj;

    public string path = string.Empty;

    public ObjectForJson(UnityEngine.Object obj, string path)
    {
        this.obj = obj;
        if (path != string.Empty)
        {
            // "Assets/Models/a.fbx" keeps "Models/a.fbx".
            string[] strings = path.Split(new string[]{"Assets/"}, StringSplitOptions.RemoveEmptyEntries);
            this.path = strings[strings.Length - 1];
        }
    }
}

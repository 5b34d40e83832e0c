// Stand-in for the PlayerPrefsX script (arrays and vectors in PlayerPrefs): each value is kept as one
// PlayerPrefs string holding its JSON text.
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

public class PlayerPrefsX
{
    static bool Set<T>(string key, T[] array)
    {
        PlayerPrefs.SetString(key, JsonConvert.SerializeObject(array));
        // Always true in this stub, even if PlayerPrefs could not store the string; the real
        // PlayerPrefsX returns false when saving fails.
        return true;
    }

    /// <summary>The stored array, or null when the key holds none.</summary>
    static T[] Get<T>(string key)
    {
        if (!PlayerPrefs.HasKey(key))
            return null;
        // A value in the real plugin's base64 format is not JSON, so it fails to parse here and
        // reads back as missing.
        try
        {
            return JsonConvert.DeserializeObject<T[]>(PlayerPrefs.GetString(key));
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static T[] Filled<T>(T value, int size)
    {
        T[] array = new T[size];
        for (int i = 0; i < size; i++) array[i] = value;
        return array;
    }

    public static bool SetBoolArray(string key, bool[] boolArray) { return Set(key, boolArray); }

    /// <summary>A missing key gives defaultSize copies of defaultValue.</summary>
    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize = 1)
    {
        return Get<bool>(key) ?? Filled(defaultValue, defaultSize);
    }

    public static bool SetIntArray(string key, int[] intArray) { return Set(key, intArray); }

    public static int[] GetIntArray(string key) { return Get<int>(key) ?? new int[0]; }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        return Get<int>(key) ?? Filled(defaultValue, defaultSize);
    }

    public static bool SetFloatArray(string key, float[] floatArray) { return Set(key, floatArray); }

    public static float[] GetFloatArray(string key) { return Get<float>(key) ?? new float[0]; }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        return Get<float>(key) ?? Filled(defaultValue, defaultSize);
    }

    public static bool SetStringArray(string key, string[] stringArray) { return Set(key, stringArray); }

    public static string[] GetStringArray(string key) { return Get<string>(key) ?? new string[0]; }

    public static bool SetVector3(string key, Vector3 vector)
    {
        return Set(key, new float[] { vector.x, vector.y, vector.z });
    }

    /// <summary>Vector3.zero when the key holds no vector.</summary>
    public static Vector3 GetVector3(string key)
    {
        float[] v = Get<float>(key);
        if (v == null || v.Length < 3)
            return Vector3.zero;
        return new Vector3(v[0], v[1], v[2]);
    }
}

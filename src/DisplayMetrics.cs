using UnityEngine;

/// <summary>
/// The Android display metrics that the ad code reads: the screen's height in pixels.
/// </summary>
public static class DisplayMetrics
{
    public static int HeightPixels
    {
        get { return Screen.height; }
    }
}

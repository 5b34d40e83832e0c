/*
 * Holds shared static settings and display-name tables for transitions and track types.
 */
using UnityEngine;
public class GloabalConst : MonoBehaviour
{
    public static bool isProLicense = true;
    public static string global_skin = "am_skin_blue";

    /// <summary>
    /// Eleven names whose positions serve as indices; "None" sits at index 5 rather than at the
    /// end.
    /// </summary>
    public static string[] TransitionNamesDict =
        {
            "Crossfade",
            "Venetian Blinds",
            "Doors", 
            "Iris Box",
            "Iris Round", 
            "None", 
            "Iris Shape", 
            "Shape Wipe", 
            "Linear Wipe",
            "Radial Wipe", 
            "Wedge Wipe",
        };

    /// <summary>
    /// Seven track type names, read by position.
    /// </summary>
    public static string[] TrackNames =
        {
            "Translation",
            "Rotation",
            "Animation",
            "Audio",
            "Property",
            "Event",
            "Camera Switcher",
        };
}

/*
 * Loads editor textures and materials from Resources folders into static fields through three
 * typed wrappers around Resources.Load. Every field is filled by a static initializer, so all
 * assets load together before first use of any static member of the class rather than on each
 * access. Names are resource paths without file extensions. An asset that is missing leaves its
 * field null, while one found but of another type makes the cast throw, and a throw from a static
 * initializer surfaces as a TypeInitializationException that leaves every field of the class
 * unusable.
 */
using UnityEngine;

public class GlobalLoad : MonoBehaviour 
{
    /// <summary>
    /// Resources.Load returns null for an unknown name, and the cast then yields null rather than
    /// throwing.
    /// </summary>
    public static Texture2D LoadTexture2D(string name)
    {
        // The cast throws InvalidCastException when the asset exists but is not a Texture2D.
        return (Texture2D)Resources.Load(name);
    }

    /// <summary>
    /// Accepts any Texture subtype, so both 2D textures and render or cube textures pass the cast.
    /// </summary>
    public static Texture LoadTexture(string name)
    {
        return (Texture)Resources.Load(name);
    }

    /// <summary>
    /// A name that resolves to a non-Material asset throws on the cast.
    /// </summary>
    public static Material LoadMaterial(string name)
    {
        return (Material)Resources.Load(name);
    }

    //Texture file
    public static Texture tex_cursor_zoomin = LoadTexture("am_cursor_zoomin");
    public static Texture tex_cursor_zoomout = LoadTexture("am_cursor_zoomout");
    public static Texture tex_cursor_zoom_blank = LoadTexture("am_cursor_zoom_blank");
    public static Texture tex_cursor_grab = LoadTexture("am_cursor_grab");
    public static Texture tex_icon_track = LoadTexture("am_icon_track");
    public static Texture tex_icon_track_hover = LoadTexture("am_icon_track_hover");
    public static Texture tex_icon_group_closed = LoadTexture("am_icon_group_closed");
    public static Texture tex_icon_group_open = LoadTexture("am_icon_group_open");
    public static Texture tex_icon_group_hover = LoadTexture("am_icon_group_hover");
    public static Texture tex_element_position = LoadTexture("am_element_position");
    public static Texture texFrKey = LoadTexture("am_key");
    public static Texture texFrSet = LoadTexture("am_frame_set");
    public static Texture texKeyBirdsEye = LoadTexture("am_key_birdseye");
    public static Texture texIndLine = LoadTexture("am_indicator_line");
    public static Texture texIndHead = LoadTexture("am_indicator_head");
    public static Texture texProperties = LoadTexture("am_information");
    public static Texture texRightArrow = LoadTexture("am_nav_right");
    public static Texture texLeftArrow = LoadTexture("am_nav_left");
    /// <summary>
    /// Two-entry array read by index: 0 holds the curve icon and 1 the linear icon.
    /// </summary>
    public static Texture[] texInterpl = { LoadTexture("am_interpl_curve"), LoadTexture("am_interpl_linear") };
    /// <summary>
    /// The box textures differ only by color and share one naming pattern of am_box_ plus the
    /// color.
    /// </summary>
    public static Texture texBoxBorder = LoadTexture("am_box_border");
    public static Texture texBoxRed = LoadTexture("am_box_red");
    public static Texture texBoxLightBlue = LoadTexture("am_box_lightblue");
    public static Texture texBoxDarkBlue = LoadTexture("am_box_darkblue");
    public static Texture texBoxGreen = LoadTexture("am_box_green");
    public static Texture texBoxPink = LoadTexture("am_box_pink");
    public static Texture texBoxYellow = LoadTexture("am_box_yellow");
    public static Texture texBoxOrange = LoadTexture("am_box_orange");
    public static Texture texBoxPurple = LoadTexture("am_box_purple");
    /// <summary>
    /// These icon fields cover the track names in GloabalConst.TrackNames, plus an extra
    /// orientation icon.
    /// </summary>
    public static Texture texIconTranslation = LoadTexture("am_icon_translation");
	public static Texture texIconRotation = LoadTexture("am_icon_rotation");
	public static Texture texIconAnimation = LoadTexture("am_icon_animation");
	public static Texture texIconAudio = LoadTexture("am_icon_audio");
	public static Texture texIconProperty = LoadTexture("am_icon_property");
	public static Texture texIconEvent = LoadTexture("am_icon_event");
	public static Texture texIconOrientation = LoadTexture("am_icon_orientation");
    public static Texture texIconCameraSwitcher = LoadTexture("am_icon_cameraswitcher");
    public static Texture tex_orb = LoadTexture("am_orb");
    public static Texture tex_transition_a = LoadTexture("am_transition_a");
	public static Texture tex_transition_b = LoadTexture("am_transition_b");
    public static Texture tex_default_view = LoadTexture("am_icon_default_view");
    public static Texture tex_game_view = LoadTexture("am_icon_game_view");
    public static Texture tex_transition_toggle_bg = LoadTexture("am_transition_toggle_bg");
    public static Texture tex_transition_toggle_button_bg = LoadTexture("am_transition_toggle_button_bg");
    public static Texture tex_angle_0 = LoadTexture("am_angle_0");
    public static Texture tex_angle_90 = LoadTexture("am_angle_90");
    public static Texture tex_angle_180 = LoadTexture("am_angle_180");
    public static Texture tex_angle_270 = LoadTexture("am_angle_270");

    
    //Texture2D
    public static Texture2D tex_iris_star_1024 = LoadTexture2D("am_iris_star_1024");
    public static Texture2D tex_indie_placeholder = LoadTexture2D("am_indie_placeholder");
    public static Texture2D tex_blank_texture = LoadTexture2D("am_blank_texture");

    //Materials
    public static Material mat_AMIrisShapeMaterial = LoadMaterial("AMIrisShapeMaterial");
    public static Material mat_AMRadialWipeMaterial = LoadMaterial("AMRadialWipeMaterial");

}

/*
 * Measures the frame rate every half second with a coroutine and, while m_showFPS is true, draws
 * it as a large label in the top-left corner. The label is white at 24 FPS or more and red below,
 * on a transparent background shared by both styles.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 帧率
/// </summary>
public class FPS : MonoBehaviour
{
    private float frequency = 0.5f;
    private int FramesPerSec;
    private string fps;
    private bool m_showFPS;
    private void Awake()
    {
    }


    private int m_fps_int;
    private GUIStyle m_GUIStyleWite;
    private GUIStyle m_GUIStyleRed;
    private Texture2D m_Texture2D;

    void Start()
    {
        StartCoroutine(Cacu_FPS());
    }

    /// <summary>
    /// Counts rendered frames over real elapsed time for each interval. For example, 30 frames in
    /// 0.5 s gives 60; realtimeSinceStartup is not affected by the time scale.
    /// </summary>
    IEnumerator Cacu_FPS()
    {
        while (true)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            m_fps_int = Mathf.RoundToInt(frameCount / timeSpan);
            fps = string.Format("FPS: {0}", m_fps_int);
        }
    }

    void OnGUI()
    {
        if (m_showFPS == true)
        {
            // 24 FPS is the boundary: 24 shows white, 23 shows red.
            if (m_fps_int >= 24)
            {
                GUI.Label(new Rect(10, 10, 250, 160), fps, GetBtnGuiStyle_white());
            }
            else
            {
                GUI.Label(new Rect(10, 10, 250, 160), fps, GetBtnGuiStyle_red());
            }
        }
    }

    /// <summary>
    /// The styles are built lazily from GUI.skin, which can only be read inside OnGUI, and are
    /// reused after the first call.
    /// </summary>
    GUIStyle GetBtnGuiStyle_white()
    {
        if (m_GUIStyleWite == null)
        {
            m_GUIStyleWite = new GUIStyle(GUI.skin.button);
            m_GUIStyleWite.normal.background = GetTexture2D();

            m_GUIStyleWite.fontSize = 50;
        }
        return m_GUIStyleWite;
    }

    GUIStyle GetBtnGuiStyle_red()
    {
        if (m_GUIStyleRed == null)
        {
            m_GUIStyleRed = new GUIStyle(GUI.skin.button);
            m_GUIStyleRed.normal.background = GetTexture2D();

            m_GUIStyleRed.fontSize = 50;

            m_GUIStyleRed.normal.textColor = Color.red;
        }
        return m_GUIStyleRed;
    }

    /// <summary>
    /// Builds a single 1×1 fully transparent texture once and reuses it, so the button background
    /// from the skin is not drawn.
    /// </summary>
    Texture2D GetTexture2D()
    {
        if (m_Texture2D != null)
        {
            return m_Texture2D;
        }

        Texture2D texture2D = new Texture2D(1, 1);
        Color color = new Color(0, 0, 0, 0);
        var pixelsColor = texture2D.GetPixels();
        for (int i = 0; i < pixelsColor.Length; i++)
        {
            pixelsColor[i] = color;
        }
        texture2D.SetPixels(pixelsColor);
        texture2D.Apply();
        m_Texture2D = texture2D;

        return m_Texture2D;
    }
}

/*
 * Plays and exports a timed black-panel text overlay. At playback, execute packs the text, font,
 * colour and fade flags into a Hashtable. It adds panel references from the current take's
 * black-panel track and hands the table to AMTween.PlayBlackPanel. A fade adds an opacity range
 * and an easing. getJSONAction serializes the same settings for export, and FadeIn, FadeOut and
 * NoneFade set the two flags so that at most one is true.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class AMBlackPanelAction : AMAction
{
    public int endFrame; 
    public int fontSize;
    public string content;
    public FontStyle style = FontStyle.Normal;
    public TextAnchor anchor;
    public Color color;
    public GameObject obj;
    public bool IsFullScreenDark = false;
    public bool IsFadeIn = false;
    public bool IsFadeOut = false;
    public override void execute(int frameRate, float delay)
    {
        Hashtable Hash = new Hashtable();
        Hash.Add("delay", getWaitTime(frameRate, delay));
        Hash.Add("time", getTime(frameRate));

        Hash.Add("content", this.content);
        Hash.Add("fontSize", this.fontSize);
        Hash.Add("style", (int)this.style);
        Hash.Add("color", color);

        Hash.Add("isFullScreenDark", IsFullScreenDark);
        Hash.Add("isFadeIn", IsFadeIn);
        Hash.Add("isFadeOut", IsFadeOut);

        // Requires an AnimatorData in the scene; FindObjectOfType returns null otherwise, and the
        // next line would throw.
        AnimatorData data = GameObject.FindObjectOfType<AnimatorData>();
        AMBlackPanelTrack blackPanelTrack = data.getCurrentTake().blackPanel;

        Hash["FilmEffectPanel"] = blackPanelTrack.m_filmEffect;
        Hash["FullScreenDarkness"] = blackPanelTrack.m_fullScreenDarkness;
        Hash["blackPanelImage"] = blackPanelTrack.m_blackPaneImage;
        Hash["Text"] = blackPanelTrack.BlackPanelText;

        // Fade-in is checked first, so it wins if both flags are set; with neither flag, no
        // from/to range or easing is added.
        if ((bool)Hash["isFadeIn"])
        {
            Hash["from"] = 0.0f;
            Hash["to"] = 1.0f;
            SetEasecurve(Hash);
        }
        else if ((bool)Hash["isFadeOut"])
        {
            Hash["from"] = 1.0f;
            Hash["to"] = 0.0f;
            SetEasecurve(Hash);
        }

        AMTween.PlayBlackPanel(Hash, obj);
    }

    /// <summary>
    /// A non-empty customEase list becomes an AnimationCurve under "easecurve"; otherwise the
    /// numeric easeType is cast to EaseType. Because it uses Add, it must run at most once per
    /// table.
    /// </summary>
    private void SetEasecurve(Hashtable iHash)
    {
        if (customEase.Count > 0)
        {
            AnimationCurve curve = AMTween.GenerateCurve(customEase.ToArray());
            iHash.Add("easecurve", curve);
        }
        else
        {
            iHash.Add("easetype", (EaseType)easeType);
        }
    }

    public void FadeIn()
    {
        IsFadeIn = true;
        IsFadeOut = false;
    }

    public void FadeOut()
    {
        IsFadeIn = false;
        IsFadeOut = true;
    }

    public void NoneFade()
    {
        IsFadeIn = false;
        IsFadeOut = false;
    }

    /// <summary>
    /// Example: startFrame 30 and endFrame 90 give 60 frames, and at 30 fps getTime returns 2
    /// seconds. A zero frameRate yields an infinite or NaN float rather than an exception.
    /// </summary>
    public override int getNumberOfFrames()
    {
        return endFrame - startFrame;
    }

    public float getTime(int frameRate)
    {	
        return ((float)getNumberOfFrames() / (float)frameRate);
    }

    override public JSONAction getJSONAction(int frameRate)
    {
        // A zero or negative length exports nothing.
        if (getNumberOfFrames() <= 0)
        {
            return null;
        }

        JSONAction jsonAction = new JSONAction();

        jsonAction.method = "BlackPanel";
        // obj must be assigned, or this line throws.
        jsonAction.Asset = this.obj.name;
        // The delay is computed with no extra offset, unlike execute, which passes its caller's
        // delay.
        jsonAction.delay = getWaitTime(frameRate, 0);
        jsonAction.time = getTime(frameRate);

        JSONColor jsonColor = new JSONColor();
        jsonColor.setValue(color);

        jsonAction.strings = new string[1] { this.content };
        jsonAction.ints = new int[2] { this.fontSize, (int)this.style };
        // The order is darkness, fade-out, fade-in, and readers of the exported action must match
        // it.
        jsonAction.bools = new bool[3] { IsFullScreenDark, IsFadeOut, IsFadeIn };
        if (IsFadeIn || IsFadeOut)
        {
            setupJSONActionEase(jsonAction);
        }
        jsonAction.colors = new JSONColor[] { jsonColor };
        return jsonAction;
    }
}

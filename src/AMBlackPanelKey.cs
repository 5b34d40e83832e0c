/*
 * Keyframe data for a black-panel track: text content, font size and style, colour, alignment,
 * full-screen darkness and a single fade flag. Each setter writes only on an actual change and
 * returns true in that case, so callers can tell whether anything was modified. CreateClone copies
 * the frame and all of these fields into a new ScriptableObject instance.
 */
using UnityEngine;

[System.Serializable]
public class AMBlackPanelKey : AMKey
{
    public int fontSize;
    public string content;
    public FontStyle style = FontStyle.Normal;
    public Color color;
    public TextAnchor anchor;
    public bool IsFullScreenDark = false;
    public bool IsFade = false;

    public bool setAlignment(TextAnchor anchor)
    {
        if (anchor != this.anchor)
        {
            this.anchor = anchor;
            return true;
        }
        return false;
    }

    /// <summary>
    /// String != compares by value, so null and an empty string count as different and trigger a
    /// write.
    /// </summary>
    public bool setContent(string content)
    {
        if (content != this.content)
        {
            this.content = content;
            return true;
        }
        return false;
    }

    public bool setFontsize(int size)
    {
        if (size != fontSize)
        {
            fontSize = size;
            return true;
        }
        return false;
    }

    public bool setFontstyle(FontStyle style)
    {
        if (style != this.style)
        {
            this.style = style;
            return true;
        }
        return false;
    }

    public bool setColor(Color color)
    {
        if (color != this.color)
        {
            this.color = color;
            return true;
        }
        return false;
    }

    public bool SetIsFullScreenDark(bool iIsFullScreenDark)
    {
        if (IsFullScreenDark != iIsFullScreenDark)
        {
            IsFullScreenDark = iIsFullScreenDark;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Unlike the action, the key keeps one fade flag, not separate fade-in and fade-out flags.
    /// </summary>
    public bool SetFade(bool iIsFade)
    {
        if (IsFade != iIsFade)
        {
            IsFade = iIsFade;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The clone receives the frame plus every field this class declares.
    /// </summary>
    override public AMKey CreateClone()
    {
        AMBlackPanelKey key = (AMBlackPanelKey)ScriptableObject.CreateInstance("AMBlackPanelKey");
        key.frame = frame;

        key.fontSize = fontSize;
        key.content = content;
        key.style = style;
        key.color = color;
        key.anchor = anchor;
        key.IsFullScreenDark = IsFullScreenDark;
        key.IsFade = IsFade;

        return key;
    }
}

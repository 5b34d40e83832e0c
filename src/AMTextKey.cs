/*
 * Keyframe that records the full state of a UI Text at one frame: anchored position, rect size,
 * font size, content, font style and colour. Each setter stores its value only when it differs
 * from the current one and returns whether it changed, so a caller can tell a real edit from a
 * repeated one.
 */
using UnityEngine;

[System.Serializable]
public class AMTextKey : AMKey
{
    public Vector3 position = new Vector3();
    public Vector2 sizeDelta = new Vector2();
    public int fontSize;
    public string content;
    public FontStyle style;
    public Color color;

    public AMTextKey()
    {

    }

    public bool setPosition(Vector3 position)
    {
        if(position != this.position)
        {
            this.position = position;
            return true;
        }

        return false;
    }

    public bool setContent(string content)
    {
        if (content != this.content)
        {
            this.content = content;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Width and height are set separately, so only the named component of sizeDelta changes and
    /// the other keeps its value.
    /// </summary>
    public bool setSizeDeltaX(float width)
    {
        if (width != this.sizeDelta.x)
        {
            this.sizeDelta.x = width;
            return true;
        }

        return false;
    }

    public bool setSizeDeltaY(float height)
    {
        if (height != this.sizeDelta.y)
        {
            this.sizeDelta.y = height;
            return true;
        }

        return false;
    }

    public bool setFontsize(int size)
    {
        if (size != this.fontSize)
        {
            this.fontSize = size;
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
}

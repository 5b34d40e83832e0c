/*
 * A keyframe storing one colour per material of the tracked renderer; SetArrayLength must size the
 * array before any colour is read or written.
 */
using UnityEngine;

[System.Serializable]
public class AMMaterialKey : AMKey
{
    [SerializeField]
    private Color[] color;

    public void SetArrayLength(int index)
    {
        color = new Color[index];
    }

    public Color GetColor(int index)
    {
        if (!(index < color.Length))
        {
            return Color.white;
        }

        return color[index];
    }

    /// <summary>
    /// Returns true only when the stored colour actually changed.
    /// </summary>
    public bool setColor(Color _color, int index)
    {
        if (color[index] != _color)
        {
            color[index] = _color;
            return true;
        }
        return false;
    }
}

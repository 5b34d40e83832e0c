/*
 * Text track that keeps AMTextKey snapshots of one UI Text component and turns them into
 * AMTextAction spans. addKey records the component's current state, updateCache sorts the keys and
 * rebuilds one action per key, and previewFrame writes the matching action's values back onto the
 * component.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class AMTextTrack : AMTrack
{
    [SerializeField]
    public Text textCMP;

    public AMTextTrack()
    {

    }

    public override string getTrackType()
    {
        return "Text";
    }

    public void addKey(int _frame)
    {
        // A frame that already has a key is left alone, so adding a key at an occupied frame
        // neither replaces nor duplicates it.
        foreach (AMTextKey key in keys)
        {
            if (key.frame == _frame)
                return;
        }

        AMTextKey newKey = ScriptableObject.CreateInstance<AMTextKey>();
        newKey.frame = _frame;
        newKey.position = textCMP.rectTransform.anchoredPosition3D;
        newKey.sizeDelta = textCMP.rectTransform.sizeDelta;
        newKey.fontSize = textCMP.fontSize;
        newKey.content = textCMP.text;
        newKey.style = textCMP.fontStyle;
        newKey.color = textCMP.color;
        keys.Add(newKey);

        updateCache();
    }

    public override void previewFrame(float frame, AMTrack extraTrack = null)
    {
        if (!textCMP)
            return;

        foreach (AMTextAction action in cache)
        {
            // Bounds are inclusive; frames before the first key or after the last key's frame
            // match no action and leave the component as it is.
            if (frame >= action.startFrame && frame <= action.endFrame)
            {
                textCMP.text = action.content;
                textCMP.rectTransform.anchoredPosition = action.position;
                textCMP.rectTransform.sizeDelta = action.sizeDelta;
                textCMP.fontStyle = action.style;
                textCMP.fontSize = action.fontSize;
                textCMP.color = action.color;
                textCMP.name = textCMP.name;
            }
        }
    }

    override public void updateCache()
    {
        // Sorting first makes keys[i + 1] the next key in time, which the end frame below depends
        // on.
        sortKeys();

        destroyCache();
        cache = new List<AMAction>();
        for (int i = 0; i < keys.Count; i++)
        {
            AMTextAction action = ScriptableObject.CreateInstance<AMTextAction>();
            action.startFrame = keys[i].frame;

            // Each span ends one frame before the next key, and the last key's span covers only
            // its own frame, so keys at 10 and 30 give actions running 10 to 29 and 30 to 30.
            if (keys.Count > i + 1)
                action.endFrame = keys[i + 1].frame - 1;
            else
                action.endFrame = keys[i].frame;

            action.position = (keys[i] as AMTextKey).position;
            action.sizeDelta = (keys[i] as AMTextKey).sizeDelta;
            action.fontSize = (keys[i] as AMTextKey).fontSize;
            action.content = (keys[i] as AMTextKey).content;
            action.style = (keys[i] as AMTextKey).style;
            action.color = (keys[i] as AMTextKey).color;
            action.obj = textCMP.transform;
            cache.Add(action);
        }

        base.updateCache();
    }

    public override JSONInit getJSONInit()
    {
        return null;
    }
}

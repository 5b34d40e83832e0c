/*
 * Playback record for one span of a text track, holding the text state for startFrame through
 * endFrame. It either passes that state to AMTween.PlayText or exports it as a JSONAction, with
 * duration taken as the frame count over the frame rate. Empty content makes both execute and
 * getJSONAction do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class AMTextAction : AMAction
{
    //EndFrame is used to determine Time 
    public int endFrame;

    //The object to animate
    public Transform obj;

    //The new animated Position
    public Vector3 position;

    public Vector2 sizeDelta;

    public int fontSize;

    public string content;

    public FontStyle style;

    public Color color;

    public override void execute(int frameRate, float delay)
    {
        if (content == string.Empty)
            return;

        Hashtable hashTable = new Hashtable();
        hashTable.Add("delay", getWaitTime(frameRate, delay));
        hashTable.Add("time", getTime(frameRate));
        hashTable.Add("content", content);
        hashTable.Add("fontSize", fontSize);
        hashTable.Add("style", (int)style);
        hashTable.Add("color", color);
        hashTable.Add("position", position);
        hashTable.Add("sizeDelta", sizeDelta);

        AnimatorData animatorData = Object.FindObjectOfType<AnimatorData>();
        AMTween.PlayText(hashTable, animatorData.getCurrentTake().canvas, obj.GetComponent<Text>());
    }

    public override int getNumberOfFrames()
    {
        // The end frame is not counted: a span from frame 10 to 29 gives 19 frames, which is about
        // 0.79 seconds at 24 frames per second, and a span whose endFrame equals its startFrame
        // gives 0.
        return endFrame - startFrame;
    }

    public float getTime(int frameRate)
    {
        return (float)getNumberOfFrames() / (float)frameRate;
    }

    public override JSONAction getJSONAction(int frameRate)
    {
        if (content == string.Empty)
            return null;

        // Zero-length spans, such as the one AMTextTrack.updateCache builds for a track's last
        // key, are left out of the export.
        if (getNumberOfFrames() <= 0)
            return null;

        JSONAction jsonAction = new JSONAction();
        jsonAction.method = "Text";
        jsonAction.Asset = obj.name;
        jsonAction.delay = getWaitTime(frameRate, 0f);
        jsonAction.time = this.getTime(frameRate);

        // The reader of this record finds content in strings[0], fontSize and the style's enum
        // value in ints, the colour in colors[0], the position in path[0] and the size in
        // vect2s[0].
        jsonAction.strings = new string[1] { content };
        jsonAction.ints = new int[2] { fontSize, (int)style };
        JSONColor colorObj = new JSONColor();
        colorObj.setValue(color);
        jsonAction.colors = new JSONColor[1] { colorObj };

        JSONVector3 posObj = new JSONVector3();
        posObj.setValue(position);
        jsonAction.path = new JSONVector3[1] { posObj };

        JSONVector2 sizeDeltaObj = new JSONVector2();
        sizeDeltaObj.setValue(sizeDelta);
        jsonAction.vect2s = new JSONVector2[1] { sizeDeltaObj };

        return jsonAction;
    }
}

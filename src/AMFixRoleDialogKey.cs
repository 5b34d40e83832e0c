/*
 * A keyframe holding dialog text and font size; CreateClone copies both fields into a new
 * ScriptableObject instance.
 */
using UnityEngine;

public class AMFixRoleDialogKey : AMKey
{
    //文本內容
    public string content;

    //文本
    public int fontSize = 27;

    public override AMKey CreateClone()
    {
        AMFixRoleDialogKey clone = ScriptableObject.CreateInstance<AMFixRoleDialogKey>();
        clone.fontSize = fontSize;
        clone.content = content;
        return clone;
    }
}

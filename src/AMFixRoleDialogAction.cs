/*
 * Holds one dialog segment's end frame, text and font size.
 */
using UnityEngine;

public class AMFixRoleDialogAction : AMAction
{
	public int endFrame;

    //文本內容
    public string content;

    //文本
    public int fontSize=27;
}

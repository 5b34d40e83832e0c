// Stand-in for the Animator Timeline plugin's take (AMTake): the tracks and the UI canvas of one take. It lives in
// the game because it holds the game's AMBlackPanelTrack and AMDialogTrack.
using System.Collections.Generic;
using UnityEngine;

public class AMTake : ScriptableObject
{
    public string name_take;
    public int frameRate = 24;
    public List<AMTrack> trackValues = new List<AMTrack>();
    public AMBlackPanelTrack blackPanel;
    public AMDialogTrack dialog;
    public Canvas canvas;
    public Vector3 uiCameraPosition = new Vector3(10000f, 0f, -100f);
}

/*
 * Plays a vertex color fade on one object between two keyed frames. At runtime it hands a
 * hashtable of delay, duration and colors to AMTween, and for export it describes the same fade as
 * a JSON action.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class AMVertexColorAction : AMAction
{
	public GameObject Obj;
	public int endFrame;
	
	[SerializeField]
	Color startColor;
	public Color StartColor{ get{ return startColor; } set{ startColor = value; } }
	
	[SerializeField]
	Color endColor;
	public Color EndColor{ get{ return endColor; } set{ endColor = value; } }
		
	public override void execute( int frameRate, float delay ){
		// An endFrame of -1 marks the last key of a track, which has no following key and so
		// nothing to tween.
		if(Obj == null || endFrame == -1){
			return;	
		}
		Hashtable item = new Hashtable();
		item.Add("delay",getWaitTime(frameRate, delay));
		item.Add("time",getTime(frameRate));
		item.Add("from",startColor);
		item.Add("to",endColor);
		AMTween.PlayVertexColor(Obj, item);
	}
	
	public override int getNumberOfFrames(){
		return endFrame - startFrame;
	}
	
	public float getTime(int frameRate){
		// Converts frames to seconds: 30 frames at 30 fps give 1.0.
		return((float)getNumberOfFrames() / (float)frameRate);
	}
	
	public override JSONAction getJSONAction( int frameRate ){
		if(!Obj || endFrame == -1){
			return null;	
		}
		JSONAction jsonAction = new JSONAction();
		jsonAction.Asset = Obj.gameObject.name;
		jsonAction.method = "VertexColor";
		jsonAction.delay = getWaitTime(frameRate,0);
		jsonAction.time = getTime(frameRate);
		setupJSONActionEase(jsonAction);	
		jsonAction.colors = new JSONColor[]{new JSONColor(StartColor),new JSONColor(EndColor)};
		return jsonAction;
	}
}

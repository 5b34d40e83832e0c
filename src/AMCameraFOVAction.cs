/*
 * Plays one field-of-view change on a story camera, with timing derived from the frame span and
 * frame rate, and also exports that change as a JSON action.
 */
using UnityEngine;
using System.Collections;

public class AMCameraFOVAction : AMAction {
	public int endFrame;
	public float FOV;
	public GameObject CameraGObj;

	public override void execute( int frameRate, float delayModifier ) {
		Hashtable optional = new Hashtable();
		optional.Add( "delay", getWaitTime( frameRate, delayModifier ) );
		optional.Add( "time", getTime( frameRate ) );
		optional[ "StoryCamera" ] = CameraGObj.GetComponent<Camera>();
		optional[ "CameraFOV" ] = FOV;
		AMTween.PlayStoryCameraFOV( optional, CameraGObj );
	}
	public override int getNumberOfFrames() {
		return ( endFrame - startFrame );
	}
	/// <summary>
	/// Keys at frames 0 and 30 give endFrame 29, so 29 frames at 30 fps last about 0.97 seconds.
	/// </summary>
	public float getTime( int iFrameRate ) {
		return ( (float)getNumberOfFrames() / (float)iFrameRate );
	}
	public override JSONAction getJSONAction( int iFrameRate ) {
		// A zero-length span, such as the one a track's last key gets, exports nothing.
		if ( getNumberOfFrames() <= 0 ) return null;
		JSONAction action = new JSONAction();
		action.Asset = this.CameraGObj.name;
		action.method = "StoryCameraFOV";
		action.delay = getWaitTime( iFrameRate, 0f );
		action.time = getTime( iFrameRate );
		action.floats = new float[] { FOV };
		action.bools = new bool[] { this.IsSetting };
		return action;
	}	
}

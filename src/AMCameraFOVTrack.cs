/*
 * Builds field-of-view actions from sorted keys for the Camera found on the track object, and
 * previews by setting that camera's fieldOfView directly. SetTrackObj must run before updateCache
 * or preview, because both read the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class AMCameraFOVTrack : AMTrack
{
	#region Inspector Variable
	[SerializeField]
	private Camera m_storyCamera;
	#endregion
	#region Logic
	#region Initialization
	public override void SetTrackObj( ObjectForJson iObjforJson ){
		m_storyCamera = (iObjforJson.obj as GameObject).GetComponent<Camera>();
		base.SetTrackObj( iObjforJson );
	}
	#endregion

	#region Cache
	public override void updateCache() {
		sortKeys();
		destroyCache();
		cache = new List<AMAction>();
		for ( int i = 0; i < keys.Count; i++ ) {
			AMCameraFOVAction _a = (AMCameraFOVAction)AMCameraFOVAction.CreateInstance( typeof( AMCameraFOVAction ) );
			AMCameraFOVKey _k = keys[ i ] as AMCameraFOVKey;
			_a.startFrame = _k.frame;
			// Spans run to the frame before the next key; the last key covers only its own frame.
			if ( keys.Count > i + 1 ) {
				_a.endFrame = keys[ i + 1 ].frame - 1;
			} else {
				_a.endFrame = _k.frame;
			}
			_a.FOV = _k.FOV;
			_a.IsSetting = _k.IsSetting;
			_a.CameraGObj = m_storyCamera.gameObject;
			cache.Add( _a );
		}
		base.updateCache();
	}
	#endregion

	#region Preview
	public override void previewFrame( float frame, AMTrack extraTrack = null ) {
		foreach ( AMCameraFOVAction _a in cache ) {
			// The frame is truncated to int, and the FOV is applied without interpolation.
			if ( (int)frame < _a.startFrame || (int)frame > _a.endFrame ) continue;
			m_storyCamera.fieldOfView = _a.FOV;
		}
	}
	#endregion
	#region Properties
	public override string getTrackType() {
		return "CameraFOV";
	}
	#endregion

	/// <summary>
	/// A frame that already has a key is left unchanged; a new key starts at FOV 60.
	/// </summary>
	public void addKey( int iInsertframe ){
		foreach ( AMCameraFOVKey key in this.keys ) {
			if ( key.frame == iInsertframe ) return;
		}
		AMCameraFOVKey _k = (AMCameraFOVKey)ScriptableObject.CreateInstance( "AMCameraFOVKey" );
		_k.frame = iInsertframe;
		keys.Add( _k );
		updateCache();
		return;
	}
		
	#endregion
	#region Save & Load
	/// <summary>
	/// Always returns an init entry, with no asset name set.
	/// </summary>
	public override JSONInit getJSONInit() {
		JSONInit init = new JSONInit();
		init.type = "cameraFOV";
		return init;

	}
	#endregion
}

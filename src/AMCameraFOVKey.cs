/*
 * Stores a camera field-of-view value, default 60, for one frame; SetFOV reports whether the value
 * actually changed.
 */
using UnityEngine;

public class AMCameraFOVKey : AMKey {
	public float FOV = 60f;
	public bool SetFOV( float iFOV ){
		if ( FOV != iFOV ){
			FOV = iFOV;
			return true;
		}
		return false;
	}
	public override AMKey CreateClone(){
		AMCameraFOVKey iNewKey = (AMCameraFOVKey)AMCameraFOVKey.CreateInstance(typeof(AMCameraFOVKey));
		iNewKey.frame = frame;
		iNewKey.FOV = FOV;
		return iNewKey;
	}
}

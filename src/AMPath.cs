/*
 * Holds a point array with an interpolation code and the frame and index ranges it covers, and
 * computes only its frame span.
 */
using UnityEngine;

[System.Serializable]
public class AMPath{
	public Vector3[] path;
	public int interp;
	public int startFrame;
	public int endFrame;
	public int startIndex;
	public int endIndex;
	public AMPath(){
		
	}
	
	public AMPath(Vector3[] _path, int _interp, int _startFrame, int _endFrame){
		path = _path;
		interp = _interp;
		startFrame = _startFrame;
		endFrame = _endFrame;
	}
	
	public AMPath(Vector3[] _path, int _interp, int _startFrame, int _endFrame, int _startIndex, int _endIndex){
		path = _path;
		interp = _interp;
		startFrame = _startFrame;
		endFrame = _endFrame;
		startIndex = _startIndex;
		endIndex = _endIndex;
	}
	
	public int getNumberOfFrames(){
		// This is a plain difference, not an inclusive count: frames 10 to 25 give 15.
		return endFrame - startFrame;	
	}
	
}

/*
 * Turns the span between two dialog keys into a playable action. execute packs the span's text,
 * style and speaker settings, along with the current take's dialog UI references, into a Hashtable
 * for AMTween.PlayDialog. getJSONAction writes the same settings into a JSONAction for export.
 * Timing comes from startFrame and endFrame, which AMDialogTrack.updateCache sets from consecutive
 * keys.
 */
using UnityEngine;
using System.Collections;

/*
 * Stores the dialog data of a key and plays it upon action execution.
 */
[System.Serializable]
public class AMDialogAction : AMAction
{
	public int endFrame;
	public int fontSize;
	public string content;
	public FontStyle style;
	public TextAnchor anchor;
	public Color color;
	public bool isAspeak;
	public bool isBspeak;
	public GameObject obj;
	public bool isActive;
	public bool isStartBlock;
	public string speakerA = string.Empty;
	public string speakerB = string.Empty;
	
	/*
 	* Collects the dialog data in a Hashtable and hands it to AMTween.
 	*/
	public override void execute ( int frameRate, float delay )
	{
		Hashtable hash = new Hashtable();
		hash.Add("delay", getWaitTime(frameRate, delay));
		hash.Add("time", getTime(frameRate));
		hash.Add("content", this.content);
		hash.Add("fontSize",this.fontSize);
		hash.Add("style",(int)this.style);
		hash.Add("anchor",(int)this.anchor);
		hash.Add("color",this.color); // temporally use for dialog A,B textstyle
		hash.Add("isAspeak",this.isAspeak);
		hash.Add("isBspeak",this.isBspeak);
		hash.Add("speakerA",this.speakerA);
		hash.Add("speakerB",this.speakerB);
		hash.Add("isActive",this.isActive);
		// UI references are not stored on the action; they are read from the current take of the
		// first AnimatorData found, so one must exist in the scene.
		AnimatorData _data = GameObject.FindObjectOfType<AnimatorData> ();
        hash["DialogText"] = _data.getCurrentTake().dialog.DialogText;
        hash["SpeakAspr"] = _data.getCurrentTake().dialog.SpeakAspr;
        hash["speakerAName"] = _data.getCurrentTake().dialog.NameAText;
        hash["SpeakBspr"] = _data.getCurrentTake().dialog.SpeakBspr;
        hash["speakerBName"] = _data.getCurrentTake().dialog.NameBText;
        // The dialog root is taken to be the parent of the speaker A object.
        hash["DialogRootObj"] = _data.getCurrentTake().dialog.SpeakAspr.transform.parent.gameObject;
		AMTween.PlayDialog(hash,this.obj);
	}
	
	public override int getNumberOfFrames ()
	{
		// Keys at frames 10 and 30 give an action from 10 to 29, which is 19 frames. The last key
		// of a track has endFrame equal to startFrame, so it gives 0.
		return endFrame - startFrame;
	}
	
	/*
	 * Get time in seconds.
	 */
	public float getTime(int frameRate)
	{
		return (float) getNumberOfFrames() / frameRate;
	}

	public override JSONAction getJSONAction(int frameRate)
	{
		JSONAction _action = new JSONAction();
		_action.method = "Dialog";
		_action.Asset = this.obj.name;
		_action.delay = getWaitTime (frameRate, 0);
		_action.time = getTime (frameRate);

		_action.ints = new int[]{ fontSize, (int)style,anchor.GetHashCode()};
		_action.colors = new JSONColor[]{ new JSONColor(color) };
		// Zero-length spans export blank strings and a dialog marked active with neither speaker
		// highlighted.
		if (getNumberOfFrames () > 0) {
			_action.strings = new string[]{ content, speakerA, speakerB };
			_action.bools = new  bool[]{ isAspeak, isBspeak, isActive, isStartBlock };
		}
		else {
			_action.bools = new  bool[]{ false, false, true, false };
			_action.strings = new string[]{ string.Empty, string.Empty, string.Empty };
		}
		return _action;
	}
}

/*
 * Stores one material-colour tween between two neighbouring keys: a start colour and an end colour
 * per material, plus the frame span. It converts the tween into a JSON action whose colour list
 * interleaves the start and end colours.
 */
using UnityEngine;

[System.Serializable]
public class AMMaterialAction : AMAction {
	public int endFrame;
	
	public GameObject	obj;
	public Color[]		startColor;
	public Color[]		endColor;

	/// <summary>
	/// Both arrays are replaced, so earlier colours are lost. The setters below ignore an index
	/// past the end, and the getters return white for one.
	/// </summary>
	public void		SetArrayLength	(int length)				{	startColor = new Color[length];			endColor = new Color[length];				}
	public override int getNumberOfFrames	() {	return endFrame - startFrame;				}
	/// <summary>
	/// For example, frames 10 to 30 at 30 fps give 20 frames, about 0.67 seconds.
	/// </summary>
	public float getTime			(int frameRate) {	return getNumberOfFrames() / (float) frameRate;	}
	public void	SetStartColor	(int index,Color color)		{	if (! (index < startColor .Length))	{ return;}	startColor[index]	= color;			}
	public Color	GetStartColor	(int index)					{	if( ! (index < startColor.Length))	{ return Color.white;	}	return startColor[index];   }
	public void	SetEndColor		(int index,Color color)		{	if( ! (index < endColor.Length))	{ return;}	endColor[index]	= color;				}
	public Color	GetEndColor		(int index)					{	if( ! (index < endColor.Length))	{ return Color.white;	}	return endColor[index];		}

	public override JSONAction getJSONAction( int frameRate ) {
		// The last action of a track has endFrame -1, so it yields no JSON.
		if( ! obj || endFrame == -1) { return null; }

		JSONAction jsonAction = new JSONAction();
		jsonAction.Asset	= obj.gameObject.name;
		jsonAction.method	= "material";
		jsonAction.delay	= getWaitTime( frameRate, 0f );
		jsonAction.time		= getTime( frameRate );

		setupJSONActionEase( jsonAction );

		// Material 0 fills slots 0 and 1, material 1 fills slots 2 and 3, and so on.
		jsonAction.colors = new JSONColor[ startColor.Length * 2 ];
		for (int index = 0; index < startColor.Length; index++) {
			jsonAction.colors[index*2]		= new JSONColor( startColor[index] );
			jsonAction.colors[1+index*2]	= new JSONColor( endColor[index] );
		}
		return jsonAction;
	}
}

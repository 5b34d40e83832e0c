/*
 * A keyframe holding a color, where SetColor reports whether the stored color changed.
 */
using UnityEngine;

[System.Serializable]
public class AMVertexColorKey : AMKey
{
	public Color Color;
	public bool SetColor(Color _color){
		if( Color != _color){
			this.Color = _color;
			return(true);
		}  else {
			return(false);
		}
	}
}

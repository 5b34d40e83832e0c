/*
 * Holds the dialog settings stored at one frame. Each setter writes its field only when the new
 * value differs and returns whether it changed, so callers can tell a real edit from a no-op.
 * CreateClone copies every setting into a new ScriptableObject instance. AMDialogTrack.updateCache
 * copies these fields into AMDialogAction objects and uses NameColor as the action's single color.
 */
using UnityEngine;

/*
 * The key that stores the dialog settings of a frame.
 */
[System.Serializable]
public class AMDialogKey : AMKey
{
	public string content;
	/// <summary>
	/// A new key defaults to 32-point text, with the dialog active and not marked as a start block.
	/// </summary>
	public int fontSize = 32;
	public FontStyle style;
	public bool isAspeak;
	public bool isBspeak;
	public string speakerA = string.Empty;
	public string speakerB = string.Empty;
	public bool isActive = true;
	public bool isStartBlock = false;
	public TextAnchor anchor;
	/// <summary>
	/// The default name and content colors are given as 0 to 255 channel bytes; Color32 converts to
	/// Color on assignment.
	/// </summary>
	public Color NameColor = new Color32 ((byte)255, (byte)213, (byte)174, (byte)255);
	public Color ContentColor = new Color32 ((byte)201, (byte)162, (byte)133, (byte)255);
	public bool setAlignment(TextAnchor anchor)
	{
		if(anchor != this.anchor)
		{
			this.anchor = anchor;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setContent(string content)
	{
		// Strings are compared by value, so setting the same text returns false, while null and an
		// empty string count as different.
		if(content != this.content)
		{
			this.content = content;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setFontsize(int size)
	{
		if(size != this.fontSize)
		{
			this.fontSize = size;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setFontstyle(FontStyle style)
	{
		if(style != this.style)
		{
			this.style = style;
			return true;
		}
		else
		{
			return false;
		}
	}

    public bool setNameColor(Color iColor)
	{
		// Unity's Color equality is approximate, so a color that differs only very slightly counts
		// as unchanged and returns false.
		if(iColor != this.NameColor)
		{
			this.NameColor = iColor;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setContentColor(Color iColor)
	{
		if(iColor != this.ContentColor)
		{
			this.ContentColor = iColor;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setASpeaking(bool speaking)
	{
		if(speaking != this.isAspeak)
		{
			this.isAspeak = speaking;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setBSpeaking(bool speaking)
	{
		if(speaking != this.isBspeak)
		{
			this.isBspeak = speaking;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setSpeakerA(string speakerA)
	{ 
		if(speakerA != this.speakerA)
		{
			this.speakerA = speakerA;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setSpeakerB(string speakerB)
	{
		if(speakerB != this.speakerB)
		{
			this.speakerB = speakerB;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setDialogActive(bool iIsActive)
	{
		if(isActive != iIsActive)
		{
			isActive = iIsActive;
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool setDialogStartBlock(bool iIsStartBlock)
	{
		if(isStartBlock != iIsStartBlock)
		{
			isStartBlock = iIsStartBlock;
			return true;
		}
		else
		{
			return false;
		}
	}
		
	public override AMKey CreateClone()
	{
		// The clone is a separate instance. The strings are shared references but immutable, so
		// replacing one key's text leaves the other key untouched.
		AMDialogKey clone = ScriptableObject.CreateInstance<AMDialogKey>();
		clone.frame = this.frame;
		clone.fontSize = this.fontSize;
		clone.content = this.content;
		clone.style = this.style;
		clone.NameColor = this.NameColor;
		clone.ContentColor = this.ContentColor;
		clone.isAspeak = this.isAspeak;
		clone.isBspeak = this.isBspeak;
		clone.speakerA = this.speakerA;
		clone.speakerB = this.speakerB;
		clone.anchor = this.anchor;
		clone.isActive = this.isActive;
		clone.isStartBlock = this.isStartBlock;
		return clone;
	}
}

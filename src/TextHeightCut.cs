/*
 * Truncates a Text that is too tall for its rect and ends it with "...". Nothing happens in the
 * init state. Once eCurrentStatus is set to countting_and_ChangeSmall, the next Update trims the
 * text and moves to end, after which the component stays idle.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TextHeightCut : MonoBehaviour
{
	private void Start()
	{
		this.Textshow = base.GetComponent<Text>();
		if (this.Textshow != null)
		{
			this._RectTransform = this.Textshow.GetComponent<RectTransform>();
		}
	}

	/// <summary>
	/// A plain last character is dropped. Text ending in a tag goes to
	/// RemoveStr_ExceptSpecialSymbol, so the character before the tag is removed instead.
	/// </summary>
	private string RemoveTargetContent(string iText)
	{
		if (!iText.EndsWith(">"))
		{
			return this.Textshow.text.Substring(0, this.Textshow.text.Length - 1);
		}
		return this.RemoveStr_ExceptSpecialSymbol(this.Textshow.text, this.Textshow.text.Length - 1, false);
	}

	private string RemoveStr_ExceptSpecialSymbol(string iText, int iStartIdx, bool iIsCutSpecialSymbol = false)
	{
		// For example, in "abcd</b>" the last '<' is at 4, so index is 3 and 'd' is removed,
		// giving "abc</b>". When another tag sits directly before, the method recurses and cuts
		// everything from there to the end.
		int index = iText.LastIndexOf("<", iStartIdx) - 1;
		if (index < 0)
		{
			return string.Empty;
		}
		if (iText[index].Equals('>') || iText[index - 1].Equals('>'))
		{
			return this.RemoveStr_ExceptSpecialSymbol(iText, index, true);
		}
		return iText.Remove(index, (!iIsCutSpecialSymbol) ? 1 : (iText.Length - index));
	}

	private void Update()
	{
		if (this.Textshow == null || this.eCurrentStatus == TextHeightCut.eStatus.end)
		{
			return;
		}
		switch (this.eCurrentStatus)
		{
		case TextHeightCut.eStatus.init:
			break;
		case TextHeightCut.eStatus.countting_and_ChangeSmall:
		{
			bool wasCut = false;
			while (this.Textshow.preferredHeight > Mathf.Abs(this._RectTransform.rect.height))
			{
				wasCut = true;
				this.Textshow.text = this.RemoveTargetContent(this.Textshow.text);
			}
			if (wasCut)
			{
				for (byte i = 0; i < 2; i += 1)
				{
					this.Textshow.text = this.RemoveTargetContent(this.Textshow.text);
				}
				Text textshow = this.Textshow;
				textshow.text += "...";
			}
			this.eCurrentStatus = TextHeightCut.eStatus.end;
			break;
		}
		default:
			return;
		}
	}

	private Text Textshow;

	private RectTransform _RectTransform;

	public TextHeightCut.eStatus eCurrentStatus;

	public enum eStatus
	{
		init,
		countting_and_ChangeSmall,
		cutComplete,
		end
	}
}

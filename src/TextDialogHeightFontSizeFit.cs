/*
 * Shrinks a Text's font size until its wrapped text fits the rect height, in the editor as well as
 * in play. Update restores the font size captured in Start whenever the text or rect height
 * changes. LateUpdate runs later in the same frame and then steps the size down one point at a
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextDialogHeightFontSizeFit : MonoBehaviour
{
	private void Start()
	{
		this.Textshow = base.GetComponent<Text>();
		if (this.Textshow != null)
		{
			this._RectTransform = this.Textshow.GetComponent<RectTransform>();
			this.m_fontOrgSize = this.Textshow.fontSize;
			if (this.Textshow.resizeTextForBestFit)
			{
				Debug.LogError("允許多行的文字(對話框)，不使用BestFit，物件名稱：" + base.gameObject.name);
			}
		}
	}

	private void Update()
	{
		if (this.Textshow == null)
		{
			return;
		}
		if (this.m_lastText != this.Textshow.text || this.m_lastTextArea != this._RectTransform.rect.height)
		{
			this.Textshow.fontSize = this.m_fontOrgSize;
			this.m_lastTextArea = this._RectTransform.rect.height;
			this.m_lastText = this.Textshow.text;
		}
	}

	/// <summary>
	/// Shrinking stops at size 5 even if the text still overflows. For example, starting from 30,
	/// the first size whose preferred height fits is kept.
	/// </summary>
	private void LateUpdate()
	{
		if (this.Textshow == null)
		{
			return;
		}
		if (this.Textshow.fontSize <= 5)
		{
			return;
		}
		bool keepShrinking = true;
		while (keepShrinking)
		{
			if (this.Textshow.preferredHeight > Mathf.Abs(this._RectTransform.rect.height))
			{
				if (this.Textshow.fontSize - 1 >= 1)
				{
					this.Textshow.fontSize--;
				}
				if (this.Textshow.fontSize <= 5)
				{
					keepShrinking = false;
				}
			}
			else
			{
				keepShrinking = false;
			}
		}
	}

	private Text Textshow;

	private RectTransform _RectTransform;

	private int m_fontOrgSize;

	private string m_lastText = string.Empty;

	private float m_lastTextArea;
}

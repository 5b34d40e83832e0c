/*
 * Resizes a Text's RectTransform, and any ReFitObj rects, to the text's preferred size plus
 * Width_Space and Height_Space on each side, in edit mode too. Update reruns the fit whenever the
 * text string or either space value changes. Width comes from the text's unwrapped width, capped
 * at 300, and height from the layout preferred height. Each rect's sizeDelta is derived from its
 * anchors so that the final size matches.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(Text))]
public class TextWidthHeightFit : MonoBehaviour
{
	private void Awake()
	{
		this.m_Text = base.GetComponent<Text>();
	}

	private void Update()
	{
		if (this.m_Text == null)
		{
			return;
		}
		if (this.m_lastSetStr != this.m_Text.text)
		{
			this.m_lastSetStr = this.m_Text.text;
			this.ChangeTextSizeForUI();
		}
		// The m_lastSet space values are updated inside ChangeTextSize, so this fires once per
		// change.
		if (this.m_lastSet_Width_Space != this.Width_Space || this.m_lastSet_Height_Space != this.Height_Space)
		{
			this.ChangeTextSizeForUI();
		}
	}

	private void ChangeTextSizeForUI()
	{
		this.ChangeTextSize(this.m_Text, this.ReFitObj);
	}

	private void ChangeTextSize(Text iText = null, GameObject[] iReFitObj = null)
	{
		if (iText == null)
		{
			Debug.LogError("需要檢測文字為空~!!");
		}
		if (iText != null)
		{
			this.m_lastSet_Width_Space = this.Width_Space;
			this.m_lastSet_Height_Space = this.Height_Space;
			// The first call sizes only the text rect. The second measures again against that new
			// width, which wrapping depends on, and also applies the result to ReFitObj.
			this.SetObjsWidthHeightFit_ByText(iText, null);
			this.SetObjsWidthHeightFit_ByText(iText, iReFitObj);
		}
		else
		{
			Debug.LogError("該物件上並沒有 TEXT 元件請檢查~!!");
		}
	}

	private void SetObjsWidthHeightFit_ByText(Text iText, GameObject[] iReFitObj = null)
	{
		TextGenerator cachedTextGeneratorForLayout = iText.cachedTextGeneratorForLayout;
		TextGenerationSettings generationSettings = iText.GetGenerationSettings(Vector2.zero);
		float preferredWidth = cachedTextGeneratorForLayout.GetPreferredWidth(iText.text, generationSettings);
		// For example, an unwrapped width of 420 becomes 300, while 120 uses the layout preferred
		// width instead.
		float iWidth = preferredWidth / iText.pixelsPerUnit;
		iWidth = ((iWidth < 300f) ? LayoutUtility.GetPreferredWidth(iText.rectTransform) : 300f);
		this.ResetRectTransBy(iWidth, iText, iReFitObj);
	}

	private void ResetRectTransBy(float iWidth, Text iText, GameObject[] iReFitObj = null)
	{
		Vector2 iTextWidthHeight_V = new Vector2(iWidth, LayoutUtility.GetPreferredHeight(iText.rectTransform));
		Vector2 iBlankSpaceV = new Vector2(this.Width_Space, this.Height_Space);
		RectTransform textRect = iText.GetComponent<RectTransform>();
		if (textRect != null)
		{
			this.ResetRectTransform(textRect, iTextWidthHeight_V, iBlankSpaceV);
		}
		else
		{
			Debug.LogError("文字上沒有 RectTransform~!!");
		}
		if (iReFitObj != null)
		{
			for (int i = 0; i < iReFitObj.Length; i++)
			{
				if (iReFitObj[i] != null)
				{
					RectTransform fitRect = iReFitObj[i].GetComponent<RectTransform>();
					if (fitRect != null)
					{
						// Anchors and pivot are copied from the text rect so the same sizeDelta
						// rules produce the same size.
						fitRect.anchorMin = textRect.anchorMin;
						fitRect.anchorMax = textRect.anchorMax;
						fitRect.pivot = textRect.pivot;
						this.ResetRectTransform(fitRect, iTextWidthHeight_V, iBlankSpaceV);
					}
					else
					{
						Debug.LogError("需要縮放的物件上沒有 RectTransform~!!");
					}
				}
			}
		}
	}

	private void ResetRectTransform(RectTransform iRectWillBeSet, Vector2 iTextWidthHeight_V2, Vector2 iBlankSpaceV2)
	{
		// With point anchors, sizeDelta is the size itself: 200x50 with spaces of 10x5 gives
		// 220x60. An object with no parent is handled the same way.
		if (iRectWillBeSet.anchorMin == iRectWillBeSet.anchorMax)
		{
			iRectWillBeSet.sizeDelta = new Vector2(iTextWidthHeight_V2.x + iBlankSpaceV2.x * 2f, iTextWidthHeight_V2.y + iBlankSpaceV2.y * 2f);
		}
		else
		{
			RectTransform rectTransform;
			if (iRectWillBeSet.gameObject.transform.parent != null)
			{
				rectTransform = iRectWillBeSet.gameObject.transform.parent.GetComponent<RectTransform>();
			}
			else
			{
				iRectWillBeSet.sizeDelta = new Vector2(iTextWidthHeight_V2.x + iBlankSpaceV2.x * 2f, iTextWidthHeight_V2.y + iBlankSpaceV2.y * 2f);
				return;
			}
			if (iRectWillBeSet.anchorMin == Vector2.zero && iRectWillBeSet.anchorMax == Vector2.one)
			{
				// Stretched anchors add the parent size, so it is subtracted here. Full stretch in
				// a 400x300 parent gives a sizeDelta of -180x-240 and still a 220x60 rect.
				iRectWillBeSet.sizeDelta = new Vector2(iTextWidthHeight_V2.x - rectTransform.rect.width + iBlankSpaceV2.x * 2f, iTextWidthHeight_V2.y - rectTransform.rect.height + iBlankSpaceV2.y * 2f);
			}
			else if (iRectWillBeSet.anchorMin.x == 0f && iRectWillBeSet.anchorMax.x == 1f)
			{
				// Horizontal stretch subtracts only the parent width.
				iRectWillBeSet.sizeDelta = new Vector2(iTextWidthHeight_V2.x - rectTransform.rect.width + iBlankSpaceV2.x * 2f, iTextWidthHeight_V2.y + iBlankSpaceV2.y * 2f);
			}
			else
			{
				// Any other split anchor subtracts only the parent height.
				iRectWillBeSet.sizeDelta = new Vector2(iTextWidthHeight_V2.x + iBlankSpaceV2.x * 2f, iTextWidthHeight_V2.y - rectTransform.rect.height + iBlankSpaceV2.y * 2f);
			}
		}
	}

	private Text m_Text;

	public GameObject[] ReFitObj;

	public float Width_Space;

	public float Height_Space;

	private float m_lastSet_Width_Space;

	private float m_lastSet_Height_Space;

	private string m_lastSetStr = string.Empty;
}

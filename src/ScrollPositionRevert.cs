/*
 * Saves a ScrollRect's normalized scroll position when the object is disabled and restores it when
 * the object is enabled again. The restore waits one frame, and nothing is restored until a
 * position has been saved.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;

public class ScrollPositionRevert : MonoBehaviour 
{ 
	private ScrollRect m_scroll;
	private float m_horizontalPos;
	private float m_verticalPos;
	private bool m_hasSavedPos;
		
	void Awake () 
	{
		m_scroll = GetComponent<ScrollRect>();
	}

	private IEnumerator SetScrollPosition()
	{
		yield return null;
		m_scroll.horizontalNormalizedPosition = m_horizontalPos;
		m_scroll.verticalNormalizedPosition = m_verticalPos;
	}

	void OnEnable()
	{
		if (m_scroll.enabled && m_hasSavedPos)
		{
			StartCoroutine(SetScrollPosition());
		}
	}

	void OnDisable()
	{
		if (m_scroll.enabled)
		{
			m_horizontalPos = m_scroll.horizontalNormalizedPosition;
			m_verticalPos = m_scroll.verticalNormalizedPosition;
			m_hasSavedPos = true;
		}
	}
}

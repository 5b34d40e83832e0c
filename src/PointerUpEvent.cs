/*
 * Runs a registered action on pointer release unless the release ends a drag; the empty
 * pointer-down handler is needed because Unity sends pointer-up only to objects that handled
 * pointer-down.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;

public class PointerUpEvent : MonoBehaviour, IPointerUpHandler, IPointerDownHandler
{

	//Data-----------------------------------------------------------------------
	//IEvent
	private Action m_pointerUpEvent;

	//Func-----------------------------------------------------------------------
	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
	}
	void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
	{
		if(eventData.dragging == false)
		{
			if (m_pointerUpEvent != null)
				m_pointerUpEvent();
		}
	}
	public void SetPointerUpEvent(Action iPointerUpEvent)
	{
		m_pointerUpEvent = iPointerUpEvent;
	}

}

/*
 * Forwards drag begin, move and end to callbacks set through SetDragEvent, which share one custom
 * object and time the drag with unscaled time from its start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragEvent : MonoBehaviour, IDragHandler,IBeginDragHandler,IEndDragHandler
{

	System.Action<Vector2, float,object> m_OnBeginDrag_CallBack;
	System.Action<Vector2, float,object> m_OnEndDrag_CallBack;
	System.Action<Vector2, float, object> m_OnDraging_CallBack;
	object m_CustomObj;
	Vector2 mBeginDragPos;
	Vector2 mEndDragPos;
	float beginSec;
	float endSec;
    public void SetDragEvent<T>(T iCustomObj,System.Action<Vector2,float, T> iOnBeginDrag_CallBack, System.Action<Vector2,float, T> iOnEndDrag_CallBack, System.Action<Vector2,float, T> iOnDraging_CallBack)
	{
		m_CustomObj = iCustomObj;
		// Each callback is wrapped so that it takes the custom object as object instead of T.
		m_OnBeginDrag_CallBack = Utility.ConvertActionToActionObjWithBoolFloat<T> (iOnBeginDrag_CallBack);
		m_OnEndDrag_CallBack = Utility.ConvertActionToActionObjWithBoolFloat<T>(iOnEndDrag_CallBack);
		m_OnDraging_CallBack = Utility.ConvertActionToActionObjWithBoolFloat<T>(iOnDraging_CallBack);
	}
	public void OnBeginDrag(PointerEventData eventData)
	{
		mBeginDragPos = eventData.position;
		beginSec = Time.unscaledTime;
		if (m_OnBeginDrag_CallBack != null) {
			m_OnBeginDrag_CallBack (mBeginDragPos, 0, m_CustomObj);
		}
	}
	public void OnDrag (PointerEventData eventData)
	{
		// During the drag the callback gets the offset from the start point as a fraction of the
		// screen, so 192 px right on a 1920-wide screen gives x 0.1; begin and end pass raw screen
		// positions instead.
		Vector2 actullyDrag = SuitScreenSize(eventData.position - mBeginDragPos);
		float sec = Time.unscaledTime - beginSec;
		if (m_OnDraging_CallBack != null) {
			m_OnDraging_CallBack (actullyDrag, sec,m_CustomObj);
		}
    }
	Vector2 SuitScreenSize(Vector2 iActuallyVector)//根據螢幕大小，適配出比例性的拉動距離
	{
		return new Vector2 (iActuallyVector.x / Screen.width, iActuallyVector.y / Screen.height);
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		mEndDragPos = eventData.position;
		endSec = Time.unscaledTime;
		if (m_OnEndDrag_CallBack != null) {
			// Elapsed seconds use unscaled time, so a changed timeScale does not shorten or
			// lengthen them.
			m_OnEndDrag_CallBack (mEndDragPos,endSec-beginSec,m_CustomObj);
		}
	}
}

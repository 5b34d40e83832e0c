/*
 * Abstract base that implements every EventSystem handler interface with an empty virtual method,
 * so subclasses override only the events they need.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class UIEventBase : MonoBehaviour
	, IDragHandler
	, IBeginDragHandler
	, IEndDragHandler
	, IDropHandler
	, ICancelHandler
	, IDeselectHandler
	, IInitializePotentialDragHandler
	, IMoveHandler
	, IPointerClickHandler
	, IPointerDownHandler
	, IPointerEnterHandler
	, IPointerExitHandler
	, IPointerUpHandler
	, IScrollHandler
	, ISelectHandler
	, ISubmitHandler
	, IUpdateSelectedHandler
{
	/// <summary>
	/// Because each interface is implemented, the event system treats any subclass as the handler
	/// for all these events, so they stop at this object instead of reaching a parent, even when
	/// left empty.
	/// </summary>
	public virtual void OnBeginDrag(PointerEventData eventData) { }
	public virtual void OnCancel(BaseEventData eventData) { }
	public virtual void OnDeselect(BaseEventData eventData) { }
	public virtual void OnDrag(PointerEventData eventData) { }
	public virtual void OnDrop(PointerEventData eventData) { }
	public virtual void OnEndDrag(PointerEventData eventData) { }
	public virtual void OnInitializePotentialDrag(PointerEventData eventData) { }
	public virtual void OnMove(AxisEventData eventData) { }
	public virtual void OnPointerClick(PointerEventData eventData) { }
	public virtual void OnPointerDown(PointerEventData eventData) { }
	public virtual void OnPointerEnter(PointerEventData eventData) { }
	public virtual void OnPointerExit(PointerEventData eventData) { }
	public virtual void OnPointerUp(PointerEventData eventData) { }
	public virtual void OnScroll(PointerEventData eventData) { }
	public virtual void OnSelect(BaseEventData eventData) { }
	public virtual void OnSubmit(BaseEventData eventData) { }
	public virtual void OnUpdateSelected(BaseEventData eventData) { }
}

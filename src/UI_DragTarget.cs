/*
 * Lets a UI element be dragged on a higher parent: it is reparented three levels up when a drag
 * begins and returned to its saved parent when the drag ends, while OnDrag only logs positions.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_DragTarget : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    public Transform m_TmpParentforDrag;


    private void Start()
    {
        // A CanvasGroup is added only when none is attached, so repeated starts never stack
        // duplicates.
        if (gameObject.GetComponent<CanvasGroup>() == null)
            gameObject.AddComponent<CanvasGroup>();
    }


    public void OnBeginDrag(PointerEventData _beginDragEventData)
    {
        m_TmpParentforDrag = transform.parent;
        // Needs a parent chain at least three deep, otherwise this throws.
        transform.SetParent(transform.parent.parent.parent);
    }

    public void OnDrag(PointerEventData _dragEventData)
    {
        Debug.Log("GameObjectPosition : " + transform.position);
        Debug.Log("_dragEventDataPosition : " + _dragEventData.position);
        Debug.Log("_GameobjectLocalPosition:" + transform.localPosition);
    }

    public void OnEndDrag(PointerEventData _endDragEventData)
    {
        transform.SetParent(m_TmpParentforDrag);
    }
}

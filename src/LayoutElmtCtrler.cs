/*
 * Binds a list of data items to the children of a layout container, so the UI layout, not this
 * code, handles placement. Children are matched to items by index: existing children are refilled,
 * surplus children are hidden, and missing ones are cloned from a template. Each item is filled by
 * a caller-supplied action. SetDateToElement(list) stores the list and must run first;
 * ReLoopElement later walks that same list with a different fill action.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

//----------------------------------------------------------
// 2020/04/27 Notes.
// 建立複數物件但版面由 UI 元件控制進行排序的類別
//----------------------------------------------------------

public class LayoutElmtCtrler<T> {

    private GameObject m_contentGobj;
    private GameObject m_instanceGo;
    private Transform m_contentTrans;
    private Action<GameObject, T> m_onElementUpdateEvent;
    private ScrollRect m_scroll;

    /// <summary>
    /// Null until SetDateToElement(list) runs; only the reference is kept, so changes made to the
    /// list before ReLoopElement are picked up.
    /// </summary>
    private List<T> m_list_ElementNeedData;

    public LayoutElmtCtrler(ScrollRect iScroll, GameObject iInstanceGo, Action<GameObject, T> iOnElementUpdateEvent)
        : this(iScroll.content.gameObject, iInstanceGo, iOnElementUpdateEvent, iScroll) { }

    public LayoutElmtCtrler(GameObject iContentGo, GameObject iInstanceGo, Action<GameObject, T> iOnElementUpdateEvent, ScrollRect iScroll = null) {
        m_contentTrans = iContentGo.transform;
        m_contentGobj = m_contentTrans.gameObject;
        m_instanceGo = iInstanceGo;
        m_onElementUpdateEvent = iOnElementUpdateEvent;
        // Without an explicit ScrollRect, the one on the content's direct parent is used; if there
        // is none, m_scroll is null and SetPositionToTop does nothing.
        m_scroll = (iScroll != null) ? iScroll : m_contentTrans.parent.GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Returns true when there are more children than items; the loop length is the larger count
    /// and the refill length the smaller. Example: 5 children and 3 items give true, 5 and 3; 2
    /// children and 4 items give false, 4 and 2.
    /// </summary>
    private bool IsChildCountBigger(IList iList, out int iIteratorLength, out int iUpdateLength) {
        int list_currChild = m_contentTrans.childCount;
        int list_currList = iList.Count;

        bool isBigger = list_currChild > list_currList;
        if (isBigger) {
            iIteratorLength = list_currChild;
            iUpdateLength = list_currList;
        } else {
            iIteratorLength = list_currList;
            iUpdateLength = list_currChild;
        }

        return isBigger;
    }

    /// <summary>
    /// New elements are always filled with the constructor's update action, even during
    /// ReLoopElement.
    /// </summary>
    private void CreateElement(T iProperty) {
        var result_guid = GameObject.Instantiate<GameObject>(m_instanceGo);
        result_guid.AddChild(m_contentGobj, false);
        m_onElementUpdateEvent(result_guid, iProperty);
    }

    private void SetDateToElement(Action<GameObject, T> iExecuteUpdateEvent) {
        int iteratorLength;
        int updateLength;

        bool needIncreaseDisable = this.IsChildCountBigger(m_list_ElementNeedData, out iteratorLength, out updateLength);

        // With 5 children and 3 items, children 0–2 are refilled and 3–4 are deactivated. With 2
        // children and 4 items, children 0–1 are refilled and items 2–3 get new elements. Equal
        // counts only refill. A reused child that was hidden earlier is not reactivated here, so
        // reactivating it is up to the fill action.
        for (int i = 0; i < iteratorLength; i++) {
            if (i < updateLength) {                             // 去使用原本存在的
                iExecuteUpdateEvent(m_contentTrans.GetChild(i).gameObject, m_list_ElementNeedData[i]);
            } else if (needIncreaseDisable) {
                m_contentTrans.GetChild(i).gameObject.SetActive(false);
            } else {
                // Each new element is appended after the existing children, so its child index
                // equals i and stays matched to its item.
                this.CreateElement(m_list_ElementNeedData[i]);
            }
        }
    }
    /// <summary>
    /// 必須先調用此Method 之後才能調用 ReloopElement(...)
    /// </summary>
    /// <param name="iList_ElementNeedData">抽象型別的資料列表</param>
    public void SetDateToElement(List<T> iList_ElementNeedData) {
        m_list_ElementNeedData = iList_ElementNeedData;
        this.SetDateToElement(m_onElementUpdateEvent);
    }

    /// <summary>
    /// 必須先調用 SetDateToElement(...) 才能調用此Method
    /// 後續額外刷新UI的方式會與原始顯示UI方式不同時，使用另一個方法呼叫
    /// </summary>
    /// <param name="iExecuteUpdateEvent">重新刷新UI執行的Action</param>
    public void ReLoopElement(Action<GameObject, T> iExecuteUpdateEvent) {
        if (m_list_ElementNeedData != null) {
            this.SetDateToElement(iExecuteUpdateEvent);
        } else {
            Debug.LogError("ReLoopElement(...) 調用此Method前必須先調用 SetDateToElement(...)");
        }
    }

    public void AddCompentToElementToDisable<M>() where M : MonoBehaviour {
        // Clones copy the template's active state, so elements created after this start disabled
        // and the added component does not wake until they are enabled.
        m_instanceGo.SetActive(false);      // 先關掉UI再創建避免Z軸還是顯示
        m_instanceGo.AddComponent<M>();
    }

    public void SetPositionToTop() {
        if (m_scroll) {
            if (m_scroll.vertical) {
                // A vertical normalized position of 1 is the top; for horizontal scrolling, 0 is
                // the left start.
                m_scroll.verticalNormalizedPosition = 1f;
            } else {
                m_scroll.horizontalNormalizedPosition = 0f;
            }
        }
    }

    /// <summary>
    /// 將所有Element置為Disable，不可見
    /// </summary>
    public void CloseElementUI() {
        foreach (Transform item in m_contentTrans) {
            item.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 若有 Element 則傳出目前索引值 = 0 的物件之Component
    /// </summary>
    public C GetFirstElmentComponent<C>() where C : MonoBehaviour {
        // Returns the component on child 0 even if that child is disabled; returns null when there
        // are no children or the child lacks the component.
        if (m_contentTrans && m_contentTrans.childCount > 0) {
            return m_contentTrans.GetChild(0).GetComponent<C>();
        }
        return null;
    }
}

/*
 * Holds the shared state for the currency bar widgets. Each subclass points m_item at an item, and
 * its SetText compares m_item.amount with the cached m_amount so the label is rewritten only when
 * the value changes.
 */
using UnityEngine;

public class Global_Currency_Base : SubUIBase
{
    protected Item m_item;

    protected GameObject m_text; 
    protected GameObject m_red_text; 
    protected GameObject m_addBtn; 
    protected GameObject m_infoBtn;

    protected PlayerModule m_playerModule;

    protected bool m_selected;

    /// <summary>
    /// -1 means nothing is shown yet, so the first SetText writes the label unless the amount is
    /// itself -1.
    /// </summary>
    protected int m_amount = -1;

    public bool selected
    {
        get
        {
            return m_selected;
        }
        set
        {
            if (value != m_selected)
            {
                m_selected = value;
            }
        }
    }


    protected void InitBase()
    {
        m_amount = -1;
        m_playerModule = Singleton<PlayerModule>.Ins;
    }

    protected void InitPosScale()
    {
        transform.localPosition = Vector3.zero;
        this.GetComponent<RectTransform>().localScale = Vector3.one;
    }
}

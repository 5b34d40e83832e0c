/*
 * Shows an Item as a child icon object and hands the finished ItemIcon to the caller's callback.
 * If it already holds an icon, it reuses it; otherwise it asks GlobalIconModule for a new one. A
 * static counter shared by all instances, set by SetCreateIconAmount, is counted down on each
 * completion, and the loading view is turned off when it reaches zero. SetItemWithLoading also
 * turns that view on first. The selection, check and dark setters act on the held icon and need a
 * completed SetItem.
 */
using System; 
using UnityEngine;

public class CacheItemIcon_SubUI : SubUIBase
{
    static int m_stc_CreateCount = 0;

    Item m_item = null;
    ItemIcon m_itemIcon = null;

    bool IsSelected() { return m_item.beSelected; }
    bool IsChosen() { return m_item.IsChosen; }
    public void OnUpdateSelectedState() { m_itemIcon.SetSelectStatus(IsSelected()); }
    public void OnUpdateCheckState() { m_itemIcon.SetCheckStatus(IsChosen()); }
    public void SetCheckState(bool iCheckState) {
        m_itemIcon.SetCheckStatus(iCheckState);
        m_itemIcon.SetSelectStatus(iCheckState);
    }
    public void SetDarkState(bool iIsDark) {
        m_itemIcon.SetDarkState(iIsDark);
    }
    public Item GetItem() { return m_item; }

    public static void SetCreateIconAmount(int iCreateIconAmount) { m_stc_CreateCount = iCreateIconAmount; }

    /// <summary>
    /// Turns the loading view on only if it isn't already on; this class turns it off only when the
    /// counter set by SetCreateIconAmount counts down to zero.
    /// </summary>
    public void SetItemWithLoading(Item iItem, System.Action<ItemIcon> iCreateOverCallbackAction)
    {
        if (!Singleton<LoadingViewModule>.Ins.isLoading)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
        }
        SetItem(iItem, iCreateOverCallbackAction);
    }
    /// <summary>
    /// Passes the wait flag so that, with an icon already held, the callback runs from
    /// InitItemIcon's completion callback even when no batch is pending.
    /// </summary>
    public void SetItemWithFrameEnd(Item iItem, System.Action<ItemIcon> iCreateOverCallbackAction)
    {
        SetItem(iItem, iCreateOverCallbackAction, true);
    }
    public void SetItem(Item iItem, System.Action<ItemIcon> iCreateOverCallbackAction)
    {
        SetItem(iItem, iCreateOverCallbackAction, false);
    }
    private void SetItem(Item iItem, System.Action<ItemIcon> iCreateOverCallbackAction, bool iIsWaitOneFrame)
    {

        m_item = iItem;
        if (m_itemIcon != null)
        {
            if (m_stc_CreateCount > 0 || iIsWaitOneFrame)
            {
                m_itemIcon.InitItemIcon(iItem, (iiItem, iItemIcon) =>
                {
                    ExcuteCallbackAndCheckToCloseAlphaLoading(iCreateOverCallbackAction);
                }
                );
            }
            else
            {
                m_itemIcon.InitItemIcon(iItem, (iiItem, iItemIcon) => { });
                ExcuteCallbackAndCheckToCloseAlphaLoading(iCreateOverCallbackAction);
            }
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetItemIcon(iItem, (iiItem, iItemIcon) =>
            {
                // Checks that the reply still matches m_item and that this object is alive, since
                // another SetItem or a destroy may have come first.
                if (iiItem == m_item && this)
                {
                    m_itemIcon = iItemIcon;
                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, this.gameObject);
                    ExcuteCallbackAndCheckToCloseAlphaLoading(iCreateOverCallbackAction);
                }
                else
                {// 生成出來之後，已經不是我要得 icon
                    GameObject.Destroy(iItemIcon.gameObject);
                }
            }
            );
        }
    }

    public void DestroyIcon()
    {
        for (int i = 0, imax = this.transform.childCount; i < imax; ++i)
        {
            GameObject.Destroy(this.transform.GetChild(i).gameObject);
        }
    }

    private void ExcuteCallbackAndCheckToCloseAlphaLoading(System.Action<ItemIcon> iCreateOverCallbackAction)
    {
        iCreateOverCallbackAction(m_itemIcon);
        // Example: after SetCreateIconAmount(3), the third completion drops the count from 1 to 0
        // and hides the loading view; later completions leave it at zero.
        if (m_stc_CreateCount > 0)
        {
            if ((--m_stc_CreateCount) == 0)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }
        }
    }
}

/*
 * Shows a Gem as a child icon object and hands the finished GemIcon to the caller's callback. If
 * it already holds an icon, it reuses it; otherwise it asks GlobalIconModule for a new one. Every
 * completion goes through ExcuteCallbackAndCheckToCloseAlphaLoading, which counts down a static
 * counter shared by all instances and turns the loading view off when it reaches zero. The
 * selection, check and dark setters act on the held icon, so they need a SetGem that has already
 * completed.
 */
using System; 
using UnityEngine;

public class CacheGemIcon_SubUI : SubUIBase
{
    /// <summary>
    /// Set for a batch by SetCreateIconAmount; it only counts down while above zero, so zero means
    /// no batch is being tracked.
    /// </summary>
    static int m_stc_CreateCount = 0;

    Gem m_gem = null;
    GemIcon m_gemIcon = null;

    bool IsSelected() { return m_gem.beSelected; }
    bool IsChosen() { return m_gem.IsChosen; }
    public void OnUpdateSelectedState() { m_gemIcon.SetSelectStatus(IsSelected()); }
    public void OnUpdateCheckState() { m_gemIcon.SetCheckStatus(IsChosen()); }
    public void SetCheckState(bool iCheckState) {
        m_gemIcon.SetCheckStatus(iCheckState);
        m_gemIcon.SetSelectStatus(iCheckState);
    }
    public void SetDarkState(bool iIsDark) {
        m_gemIcon.SetDarkState(iIsDark);
    }
    public Gem GetGem() { return m_gem; }

    public static void SetCreateIconAmount(int iCreateIconAmount) { m_stc_CreateCount = iCreateIconAmount; }

    public void SetGem(Gem iGem, System.Action<GemIcon> iCreateOverCallbackAction)
    {
        SetGem(iGem, iCreateOverCallbackAction, false);
    }
    private void SetGem(Gem iGem, System.Action<GemIcon> iCreateOverCallbackAction, bool iIsWaitOneFrame)
    {
        m_gem = iGem;
        if (m_gemIcon != null)
        {
            // When a batch is pending or a frame wait is asked for, the callback runs from
            // InitGemIcon's completion callback rather than right after the call.
            if (m_stc_CreateCount > 0 || iIsWaitOneFrame)
            {
                m_gemIcon.InitGemIcon(iGem, (iiItem, iItemIcon) =>
                {
                    ExcuteCallbackAndCheckToCloseAlphaLoading(iCreateOverCallbackAction);
                }
                );
            }
            else
            {
                m_gemIcon.InitGemIcon(iGem, (iiItem, iItemIcon) => { });
                ExcuteCallbackAndCheckToCloseAlphaLoading(iCreateOverCallbackAction);
            }
        }
        else
        {
            Singleton<GlobalIconModule>.Ins.GetGemIcon(iGem, (iiGem, iItemIcon) =>
            {
                // The reply may arrive later, after m_gem has changed or this object was destroyed
                // (Unity's bool test), so a stale icon is thrown away.
                if (iiGem == m_gem && this)
                {
                    m_gemIcon = iItemIcon;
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

    /// <summary>
    /// Only destroys child objects; m_gemIcon keeps its reference.
    /// </summary>
    public void DestroyIcon()
    {
        for (int i = 0, imax = this.transform.childCount; i < imax; ++i)
        {
            GameObject.Destroy(this.transform.GetChild(i).gameObject);
        }
    }
    private void ExcuteCallbackAndCheckToCloseAlphaLoading(System.Action<GemIcon> iCreateOverCallbackAction)
    {
        iCreateOverCallbackAction(m_gemIcon);
        if (m_stc_CreateCount > 0)
        {
            if ((--m_stc_CreateCount) == 0)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }
        }
    }
}

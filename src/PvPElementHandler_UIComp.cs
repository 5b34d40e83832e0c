/*
 * Base for one row in a PvP player list. A subclass supplies the row's widgets and text setters;
 * once Set_PlayerInfo has stored a player, OnActive fills the row and then picks a rank graphic
 * from the player's rank title. Static state is shared by every row of every subclass. It holds
 * the main PvP UI set by Set_PvP_MainUI, and a countdown that OverUILoadCallBack arms with a row
 * count; each call to ExecuteUILoadOverCallBack lowers it and the stored action fires once at
 * zero. Set_PvP_MainUI must run before any row calls into the main UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class PvPElementHandler_UIComp : SubUIBase
{
    /// <summary>
    /// Ranks start at 1; IsRankAfterThree compares against RankOfThird, so rank 4 and higher count
    /// as the "others" case.
    /// </summary>
    protected const byte RankOfFirst = 1;
    protected const byte RankOfSecond = 2;
    protected const byte RankOfThird = 3;

    protected abstract void OnElementSetting();
    protected abstract RankObjCollects TheFirst();
    protected abstract RankObjCollects TheSecond();
    protected abstract RankObjCollects TheThird();
    protected abstract RankObjCollects TheOthers();
    protected abstract void SetTxt_OtherRank(int iRank);

    /// <summary>
    /// Read through the PvP_MainUI property and directly by Get_RankIcon.
    /// </summary>
    private static PvP_MainUI m_stc_pvp_MainUI = null;
    private PvPNetWorkModule.PvP_PlayerInfo m_playerInfo;
    /// <summary>
    /// Rows still waiting to finish loading, set up front by OverUILoadCallBack rather than counted
    /// up per row.
    /// </summary>
    private static int m_stc_LoadUICounter = 0;
    private static Action m_stc_UILoadOverCallBack = null;

    public static void Set_PvP_MainUI(PvP_MainUI iPvP_MainUI)
    {
        m_stc_pvp_MainUI = iPvP_MainUI;
    }
    /// <summary>
    /// With iDataLength 5, the fifth call to ExecuteUILoadOverCallBack invokes the action. A count
    /// of zero or less never fires it, and calling this again replaces both the action and the
    /// count.
    /// </summary>
    public static void OverUILoadCallBack(int iDataLength, Action iUILoadOverCallBack)
    {
        m_stc_UILoadOverCallBack = iUILoadOverCallBack;
        m_stc_LoadUICounter = iDataLength;
    }
    protected void ExecuteUILoadOverCallBack()
    {
        // The guard stops extra calls after zero from driving the counter negative or firing
        // twice, and the action is cleared after firing so it runs only once.
        if (m_stc_LoadUICounter > 0)
        {
            m_stc_LoadUICounter--;
            if (m_stc_LoadUICounter == 0)
            {
                if (m_stc_UILoadOverCallBack != null)
                    m_stc_UILoadOverCallBack();
                m_stc_UILoadOverCallBack = null;
            }
        }

    }
    
    protected PvP_MainUI PvP_MainUI
    {
        get { return m_stc_pvp_MainUI; }
    }

    public void Set_PlayerInfo(PvPNetWorkModule.PvP_PlayerInfo iPlayerInfo)
    {
        m_playerInfo = iPlayerInfo;
    }

    /// <summary>
    /// Without a player it logs an error and leaves the row inactive. The subclass text is set
    /// before the rank graphic is chosen.
    /// </summary>
    public void OnActive()
    {
        if (m_playerInfo != null)
        {
            base.gameObject.SetActive(true);
            OnElementSetting();
            OnRankGraphicSetting();
        }
        else
        {
            Debug.LogError("Cant OnActive before set PlayerInfo");
        }
    }
    
    protected PvPNetWorkModule.PvP_PlayerInfo PlayerBaseInfo
    {
        get { return m_playerInfo; }
    }

    protected string Get_RankIcon()
    {
        return m_stc_pvp_MainUI.Get_RankIcon(PlayerBaseInfo.Rank);
    }

    /// <summary>
    /// Uses the numeric Rank, not the eRank title that OnRankGraphicSetting switches on.
    /// </summary>
    protected bool IsRankAfterThree()
    {
        return PlayerBaseInfo.Rank > RankOfThird;
    }

    /// <summary>
    /// Each rank setting shows its own graphic and hides the other three, so a row reused for a new
    /// rank keeps no stale graphic.
    /// </summary>
    protected virtual RankObjCollects OnTheFirstSetting()
    {
        TheFirst().Visible();
        TheSecond().InVisible();
        TheThird().InVisible();
        TheOthers().InVisible();
        return TheFirst();
    }

    protected virtual RankObjCollects OnTheSecondSetting()
    {
        TheSecond().Visible();
        TheFirst().InVisible();
        TheThird().InVisible();
        TheOthers().InVisible();
        return TheFirst();
    }

    protected virtual RankObjCollects OnTheThirdSetting()
    {
        TheThird().Visible();
        TheFirst().InVisible();
        TheSecond().InVisible();
        TheOthers().InVisible();
        return TheFirst();
    }

    /// <summary>
    /// Also passes the numeric rank to the subclass, since the shared "others" graphic has no fixed
    /// label.
    /// </summary>
    protected virtual RankObjCollects OnTheOthersSetting()
    {
        TheOthers().Visible();
        SetTxt_OtherRank(PlayerBaseInfo.Rank);
        TheFirst().InVisible();
        TheSecond().InVisible();
        TheThird().InVisible();
        return TheFirst();
    }

    /// <summary>
    /// Players flagged by IsFaker are shown from local data through CreatePlayerInfo with no
    /// request; all others go through Request_PlayerDetail on the main UI.
    /// </summary>
    protected void OnClick_ReviewPlayerDetail()
    {
        PlaySE("01_ClickInto");
        if (PlayerBaseInfo.IsFaker())
        {
            PvP_MainUI.ShowPlayerDetail(PlayerBaseInfo.CreatePlayerInfo());
            return;
        }

        PvPNetWorkModule.PvP_PlayerDetailRequest _request = new PvPNetWorkModule.PvP_PlayerDetailRequest(PlayerBaseInfo);
        PvP_MainUI.Request_PlayerDetail(_request);
    }

    /// <summary>
    /// Any title other than the first three falls to the "others" setting.
    /// </summary>
    protected void OnRankGraphicSetting()
    {
        switch (PlayerBaseInfo.eRank)
        {
            case PvPNetWorkModule.PvP_PlayerInfo.eRankTitle.TheFirst:
                OnTheFirstSetting();
                break;
            case PvPNetWorkModule.PvP_PlayerInfo.eRankTitle.TheSecond:
                OnTheSecondSetting();
                break;
            case PvPNetWorkModule.PvP_PlayerInfo.eRankTitle.TheThird:
                OnTheThirdSetting();
                break;
            default:
                OnTheOthersSetting();
                break;
        }
    }

    /// <summary>
    /// Wraps one optional rank graphic. Built without a GameObject it holds null, and Visible and
    /// InVisible then do nothing.
    /// </summary>
    protected class RankObjCollects
    {
        private ObjControl m_graphicRank;

        public RankObjCollects()
            : this(null)
        { }

        public RankObjCollects(GameObject iGraphicRank)
        {
            m_graphicRank = new ObjControl(iGraphicRank);
        }

        public void Visible()
        {
            m_graphicRank.Visible();
        }
        public void InVisible()
        {
            m_graphicRank.InVisible();
        }

        private class ObjControl
        {
            private GameObject m_graphicObj;

            public ObjControl(GameObject iGraphicObj)
            {
                m_graphicObj = iGraphicObj;
            }

            public void Visible()
            {
                OnSetActvie(true);
            }

            public void InVisible()
            {
                OnSetActvie(false);
            }

            /// <summary>
            /// This null check is what makes an empty RankObjCollects harmless to show or hide.
            /// </summary>
            private void OnSetActvie(bool iIsActive)
            {
                if (m_graphicObj != null)
                {
                    m_graphicObj.SetActive(iIsActive);
                }
            }

            public GameObject GraphicObj
            {
                get { return m_graphicObj; }
            }
        }
    }
}

/*
 * A ranking list row that shows a player's name, team power, score, portrait and a rank icon
 * chosen by rank. Its four RankObjCollects have no graphic, so the base rank switch has no visible
 * effect here. The rank is shown instead through the SimpleIcon on RankRoot, which also prints the
 * number for ranks past third. IsSamePlayerInfo lets a caller find the row that holds a given
 * player.
 */
using UnityEngine;
using UnityEngine.UI;


public class RankElementHandler_UIComp : PvPElementHandler_UIComp
{
    private GameObject[] m_ary_rootGameObjs;
    private RankObjCollects m_rank_First;
    private RankObjCollects m_rank_Second;
    private RankObjCollects m_rank_Third;
    private RankObjCollects m_rank_Others;

    private enum eMain
    {
        Frame_Gold,
        Root_RankIcon,
        Icon,
        PlayerName,
        PVPScore,
        FightingPower,
        Txt_PvPScroe,
        Txt_PvPFighting
    }

    private void Awake()
    {
        m_ary_rootGameObjs = GetGOs(base.transform, new string[] { "Frame_Gold", "RankRoot", "Icon", "Ranking_ListTitleName_Text", "Points_Text", "FightingForce_Text", "Title_Score", "Title_Fighting" });
        // Built with no GameObject, these wrappers ignore Visible and InVisible.
        m_rank_First = new RankObjCollects();
        m_rank_Second = new RankObjCollects();
        m_rank_Third = new RankObjCollects();
        m_rank_Others = new RankObjCollects();
        Layout(eMain.Frame_Gold).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReviewPlayerDetail;
        Layout(eMain.Root_RankIcon).AddComponent<SimpleIcon>();
    }
    private void Start()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_PvPScroe), eGameText.UIPhrase.PvPUI.score);
        ExtendFunction.SetText(Layout(eMain.Txt_PvPFighting), eGameText.UIPhrase.PvPUI.team_fight_power);
        // Found by name on the row itself, outside the eMain array.
        GetGO("LeagueIcon").SetActive(false);
    }
    private GameObject Layout(eMain ieMain)
    {
        return m_ary_rootGameObjs[(int)ieMain];
    }


    //设置玩家排名数据
    protected override void OnElementSetting()
    {
        ExtendFunction.SetText(Layout(eMain.PlayerName), PlayerBaseInfo.Name);
        ExtendFunction.SetText(Layout(eMain.FightingPower), PlayerBaseInfo.FightingPower.ToString());
        ExtendFunction.SetText(Layout(eMain.PVPScore), PlayerBaseInfo.Score.ToString());
        OnSettingIcon();
    }
    private void OnSettingIcon()
    {
        // The portrait and the rank icon load separately through callbacks. This row never calls
        // ExecuteUILoadOverCallBack, so it takes no part in the shared load countdown.
        Singleton<GlobalIconModule>.Ins.GetPlayerIcon(PlayerBaseInfo.IconClass(), PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC, (iIconClz, iPlayerIcon) =>
        {
            Utility.AddChild_OnlyMe(iPlayerIcon.gameObject, Layout(eMain.Icon));
        });

        Layout(eMain.Root_RankIcon).GetComponent<SimpleIcon>().SetIcon(Get_RankIcon(), (iIconGObj) =>
        {
            // Ranks 1 to 3 use the icon alone; for rank 7 the icon's "Text" child reads "7".
            if (IsRankAfterThree())
            {
                ExtendFunction.SetText(GetGO(iIconGObj.transform, "Text"), PlayerBaseInfo.Rank.ToString());
            }
        });
    }
    /// <summary>
    /// Compares by reference, so a separately built info for the same player does not match.
    /// </summary>
    public bool IsSamePlayerInfo(PvPNetWorkModule.PvP_PlayerInfo iPlayerInfo)
    {
        return this.PlayerBaseInfo == iPlayerInfo;
    }

    protected override RankObjCollects TheFirst()
    {
        return m_rank_First;
    }

    protected override RankObjCollects TheSecond()
    {
        return m_rank_Second;
    }

    protected override RankObjCollects TheThird()
    {
        return m_rank_Third;
    }

    protected override RankObjCollects TheOthers()
    {
        return m_rank_Others;
    }

    /// <summary>
    /// Left empty because the rank number is written in the rank icon callback instead.
    /// </summary>
    protected override void SetTxt_OtherRank(int iRank)
    {
    }
}

/*
 * A PvP home list row that shows one player's name, team power, score, portrait, rank graphic and
 * worship and challenge buttons. Awake looks up child objects by name into an array indexed by
 * eMain, wires the clicks and hides the selection mark. OnElementSetting fills the row when the
 * base OnActive runs. Worship and challenge both send PvP_ChallengeAndWorshipRequest packets
 * through the main UI; challenge first opens the team screen and, when no attempts are left, asks
 * to buy one. The local player's row is kept in a static field so the static score, rank and team
 * power updates can reach it.
 */
using UnityEngine;
using UnityEngine.UI;

public class PvPHomeListElement_UIComp : PvPElementHandler_UIComp
{
    private GameObject[] m_layout_mainGobjs;
    private RankObjCollects m_rank_First;
    private RankObjCollects m_rank_Second;
    private RankObjCollects m_rank_Third;
    private RankObjCollects m_rank_Others;
    
    /// <summary>
    /// The static update methods dereference this, so they depend on the local player's row having
    /// been activated first.
    /// </summary>
    private static PvPHomeListElement_UIComp m_stc_MyInfoHandler;

    /// <summary>
    /// The order must match the name array in Awake one to one, because the enum value is the array
    /// index; a member added without a matching name shifts every later lookup.
    /// </summary>
    private enum eMain
    {
        UI_Scelect,
        Frame_Gold,
        Rank_One,
        Rank_Two,
        Rank_Three,
        Rank4,

        PVPname_Text,
        FightingForce_Num_Text,
        List_Points_Num_Text,
        Worship_Off_btn,
        Worship_On_btn,
        Challenge_btn,
        Icon,
        Challenge,
        Txt_FightingPower,
        Txt_Score
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_layout_mainGobjs[(int)ieMain];
    }

    private void Awake()
    {
        m_layout_mainGobjs = GetGOs(base.transform, new string[] { "Scelect", "Frame_Gold", "Rank1", "Rank2", "Rank3", "Rank4", "PVPname_Text", "FightingForce_Num_Text", "List_Points_Num_Text", "Worship_Off_btn", "Worship_On_btn", "challenge_btn", "Icon", "challenge", "FightingForce_Text", "List_Points_Text" });
        m_rank_First = new RankObjCollects(Layout(eMain.Rank_One));
        m_rank_Second = new RankObjCollects(Layout(eMain.Rank_Two));
        m_rank_Third = new RankObjCollects(Layout(eMain.Rank_Three));
        m_rank_Others = new RankObjCollects(Layout(eMain.Rank4));
        Layout(eMain.UI_Scelect).SetActive(false);
        Layout(eMain.Challenge).SetActive(false);
        SetClickComponent(Layout(eMain.Frame_Gold), OnClick_ReviewPlayerDetail, "-1");
        SetClickComponent(Layout(eMain.Worship_On_btn), OnClick_Worship, "-1");
        // The third argument depends on IsFaker, so PlayerBaseInfo must already be set when Awake
        // runs.
        SetClickComponent(Layout(eMain.Challenge_btn), OnClick_Challenge, PlayerBaseInfo.IsFaker() ? "22_04" : "-1");
        // Added here and fetched again in OnSettingIcon, so Awake must run before the row is
        // activated.
        Layout(eMain.Icon).AddComponent<CachePlayerIcon_SubUI>();
      
    }


    private void Start()
    {
        ExtendFunction.SetText(GetGO(Layout(PvPHomeListElement_UIComp.eMain.Worship_On_btn).transform, "Text"), eGameText.UIPhrase.PvPUI.worship);
        ExtendFunction.SetText(GetGO(Layout(PvPHomeListElement_UIComp.eMain.Challenge_btn).transform, "Text"), eGameText.UIPhrase.PvPUI.challengen);
        ExtendFunction.SetText(Layout(eMain.Txt_FightingPower), eGameText.UIPhrase.PvPUI.team_fight_power);
        ExtendFunction.SetText(Layout(eMain.Txt_Score), eGameText.UIPhrase.PvPUI.score);

    }

    private void OnClick_Worship()
    {
        PlaySE("01_ClickInto");
        // The loading view is shown before the request goes out; only the response handler swaps
        // the enabled worship button for the disabled one.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
        PvPNetWorkModule.PvP_ChallengeAndWorshipRequest _request = CreatePacket(PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType.WorshipPlayer);
        _request.ResponseAction += () =>
        {
            Layout(eMain.Worship_On_btn).SetActive(false);
            Layout(eMain.Worship_Off_btn).SetActive(true);
        };
        PvP_MainUI.Request_ChallengeAndWorship(_request);

    }

    private void OnClick_Challenge()
    {
        PlaySE("60_PVPStart");
        // Opens the team-edit system in PVP mode. The callback gets its UI, which is cast to one
        // of two team UI types depending on isVersion_OnlyCoBattle, and registers the challenge
        // action on it.
        Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, (iMainUI) =>
        {
            if (RPS_ProjectSettings.isVersion_OnlyCoBattle == true)
            {
                RoleGrowth_Team _teamUI = iMainUI as RoleGrowth_Team;
                _teamUI.SetClickEvent_PvPChallenge(() => {
                    if (PvP_MainUI.IsCanChallenge())
                    {
                        OnRequest_Challenge(_teamUI);
                    }
                    else
                    {
                        // With no challenge left, the challenge is sent from the callback given to
                        // Request_BuyChallengeCount instead of right away.
                        PvP_MainUI.Request_BuyChallengeCount(() =>
                        {
                            OnRequest_Challenge(_teamUI);
                        });
                    }
                });
            }
            else
            {
                CharacterGrowth_Steam_UIView _teamUI = iMainUI as CharacterGrowth_Steam_UIView;
                _teamUI.OnPvPChallengeClick(() => {
                    if (PvP_MainUI.IsCanChallenge())
                    {
                        OnRequest_Challenge(_teamUI);
                    }
                    else
                    {
                        PvP_MainUI.Request_BuyChallengeCount(() =>
                        {
                            OnRequest_Challenge(_teamUI);
                        });
                    }
                });
            }
        }, eEditTeamType.PVP);
    }

    /// <summary>
    /// Shows the loading tip, closes the team UI through its escape handler and then sends the
    /// challenge; the two overloads differ only in the team UI type.
    /// </summary>
    private void OnRequest_Challenge(RoleGrowth_Team iTeamUI)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        iTeamUI.OnEscKeyCalled();
        PvPNetWorkModule.PvP_ChallengeAndWorshipRequest _request = CreatePacket(GetChallengeType());
        PvP_MainUI.Request_ChallengeAndWorship(_request);
    }
    private void OnRequest_Challenge(CharacterGrowth_Steam_UIView iTeamUI)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        iTeamUI.OnEscKeyCalled();
        PvPNetWorkModule.PvP_ChallengeAndWorshipRequest _request = CreatePacket(GetChallengeType());
        PvP_MainUI.Request_ChallengeAndWorship(_request);
    }
    /// <summary>
    /// Picks the operation type from IsFaker, the same flag that decides how player details are
    /// fetched.
    /// </summary>
    private PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType GetChallengeType()
    {
        if (PlayerBaseInfo.IsFaker())
            return PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType.ChallengFakePlayer;
        return PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType.ChallengePlayer;
    }

    private PvPNetWorkModule.PvP_ChallengeAndWorshipRequest CreatePacket(PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType ieType)
    {
        return new PvPNetWorkModule.PvP_ChallengeAndWorshipRequest(ieType, PlayerBaseInfo);
    }

    //设置玩家排名数据(开启时调用）
    protected override void OnElementSetting()
    {
        ExtendFunction.SetText(Layout(eMain.PVPname_Text), PlayerBaseInfo.Name); 
        OnUpdate_TeamPower();
        OnUpdate_Score();
        OnSettingChallenge_Wroship();
        OnSettingIcon();
    }
    private void OnUpdate_TeamPower()
    {
        ExtendFunction.SetText(Layout(eMain.FightingForce_Num_Text), PlayerBaseInfo.FightingPower.ToString());
    }
    private void OnUpdate_Score()
    {
        ExtendFunction.SetText(Layout(eMain.List_Points_Num_Text), PlayerBaseInfo.Score.ToString());
    }
    /// <summary>
    /// Buttons stay hidden on the local player's own row. For another player who can be worshipped
    /// and already has been, Worship_On is hidden and Worship_Off is shown. The challenge button
    /// depends only on IsCanChallenge for other players, and the own row gets the selection mark.
    /// </summary>
    private void OnSettingChallenge_Wroship()
    {
        bool _isIgnoreMyself = !PlayerBaseInfo.IsMySelfInfo();
        bool _isNotWoeship = _isIgnoreMyself && PlayerBaseInfo.IsCanWorship();
        bool _isWorshipped = PlayerBaseInfo.IsBeenWorshipped();
        bool _isNotChallenge = _isIgnoreMyself && PlayerBaseInfo.IsCanChallenge();
        Layout(eMain.Worship_On_btn).SetActive(_isNotWoeship && !_isWorshipped);
        Layout(eMain.Worship_Off_btn).SetActive(_isNotWoeship && _isWorshipped);
        Layout(eMain.Challenge_btn).SetActive(_isNotChallenge);
        if (PlayerBaseInfo.IsMySelfInfo())
        {
            m_stc_MyInfoHandler = this;
        }
        Layout(eMain.UI_Scelect).SetActive(!_isIgnoreMyself);
    }
    /// <summary>
    /// The icon arrives through a callback that makes it open the player detail on click. The same
    /// callback lowers the base class's shared load countdown by one for this row.
    /// </summary>
    private void OnSettingIcon()
    {
        Layout(eMain.Icon).GetComponent<CachePlayerIcon_SubUI>().SetBehalfRole(PlayerBaseInfo.IconClass(),(iPlayerIcon)=>
        {
            iPlayerIcon.gameObject.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReviewPlayerDetail;
            ExecuteUILoadOverCallBack();
        });
    }
    
    /// <summary>
    /// Redraws the whole row through the base OnActive, including the rank graphic.
    /// </summary>
    public void OnChallengeUpdateEvent()
    {
        OnActive();
    }
    
    /// <summary>
    /// The score is always refreshed; the full row, with its rank graphic, is redrawn only when
    /// IsRankInTen is false.
    /// </summary>
    public static void OnUpdateMyScoreAndRank()
    {
        m_stc_MyInfoHandler.OnUpdate_Score();
        if (m_stc_MyInfoHandler.PlayerBaseInfo.IsRankInTen() == false)
            m_stc_MyInfoHandler.OnChallengeUpdateEvent();
    }
    

    public static void OnUpdateMyTeamPower()
    {
        m_stc_MyInfoHandler.OnUpdate_TeamPower();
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
    /// Writes the number into the Rank4 graphic's "Text" child, the graphic used for ranks past
    /// third.
    /// </summary>
    protected override void SetTxt_OtherRank(int iRank)
    {
        ExtendFunction.SetText(GetGO(Layout(eMain.Rank4).transform, "Text"), iRank.ToString());
    }
}

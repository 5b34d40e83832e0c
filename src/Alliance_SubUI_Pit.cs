/*
 * Drives the alliance mine-pit panel. It shows whether the pit is empty, being mined or finished,
 * fills up to five miner slots, and shows a countdown and the player's remaining mining count. All
 * pit data is read through MinePit from the Alliance_SubUI_Domain stored by OnSettingLayout, so
 * that call has to come before Update or any click. Clicks build MiningPitReq objects that are
 * sent through the domain. Responses either refresh parts of the panel or ask the domain to
 * re-enter the pit with OnActive as the callback, which rebuilds the whole layout. Update polls
 * every frame to tick the countdown and to switch to the finished state.
 */
using com.teldatia.game.protobuf;
using eGameText;
using UnityEngine;

public class Alliance_SubUI_Pit : SubUIBase
{
    /// <summary>
    /// The order must match the names in Awake. OnUpdate_MinerIcon also relies on Click_FirstMine
    /// through Click_FivethMine being consecutive values.
    /// </summary>
    private enum eMain
    {
        /** <summary> Base Click </summary> */          Click_OpenPitChest, Click_SendInvition, Click_FirstMine, Click_SecondMine, Click_ThirdMine, Click_FourthMine, Click_FivethMine,
        /** <summary> PitState UI </summary> */         UI_EmptyPit, UI_MiningPit, UI_HaveBeenMinedPit,
        /** <summary> Base Text </summary> */           Txt_Remain_Time, Txt_Remain_Count, Txt_Tip_ClickEmptyToMine,
        /** <summary> Click Desc  </summary> */         Txt_SendInvition, Txt_OpenPitChest,
        /** <summary> Additional Desc </summary> */     Txt_ResetTime_PitCount, Txt_Tip_PitCount_Promote,
    }   private GameObject[] m_layout_MainGOs;  private GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }
        /// <summary>
        /// Each miner slot holds its player icon under a child named "root".
        /// </summary>
        private GameObject IconRoot(eMain ieMain) { return GetGO(Layout(ieMain).transform, "root"); }
        private void SetClickComponent(eMain ieMain, System.Action iClickAction, string iInputId = "-1") { SetClickComponent(Layout(ieMain), iClickAction, iInputId); }
        private void SetIconClickEvent(eMain ieMain_Click, string iInputId = "-1") { SetClickComponent(ieMain_Click, OnClick_AddPit, iInputId); }
    private AllianceNetWorkModule.MinePit MinePit { get { return m_subUI_Domain.MinePit; } }
    private Alliance_SubUI_Domain m_subUI_Domain;

    void Awake()
    {
        m_layout_MainGOs = GetGOs("Btn_Open", "Btn_invite", "myself", "friend_1", "friend_2", "friend_3", "friend_4", "empty1", "empty2", "empty3", "Text_Time", "Text_Number", "Text_tip",
                                  "Text_Btn_invite", "Text_Btn_Open", "Txt_reset_time", "Txt_Tip_count_promote");
        // Buttons and the countdown start hidden. OnActive sets their real state once pit data is
        // available.
        OnPitState_Empty();
        SetIconClickEvent(eMain.Click_FirstMine);
        SetIconClickEvent(eMain.Click_SecondMine);
        SetIconClickEvent(eMain.Click_ThirdMine);
        SetIconClickEvent(eMain.Click_FourthMine);
        SetIconClickEvent(eMain.Click_FivethMine);

        SetClickComponent(eMain.Click_SendInvition,     OnClick_SendPitInvition);
        SetClickComponent(eMain.Click_OpenPitChest,     OnClick_OpenPitChest);
    }
    void Start()
    {
        Layout(eMain.Txt_SendInvition)              .SetText(eGameText.UIPhrase.AllianceUI.send_invition);
        Layout(eMain.Txt_OpenPitChest)              .SetText(eGameText.UIPhrase.AllianceUI.open_pit_chest);
        Layout(eMain.Txt_ResetTime_PitCount)        .SetText(eGameText.UIPhrase.AllianceUI.reset_pit_count);
        Layout(eMain.Txt_Tip_PitCount_Promote)      .SetText(eGameText.UIPhrase.AllianceUI.pit_count_promote);
    }
    void Update()
    {
        // An empty pit needs no per-frame work.
        if (!MinePit.IsEmpty())
        {
            if (MinePit.IsMiningPit())
            {
                System.TimeSpan _remainTimeToPitPrize = MinePit.GetRemainTime_MiningPit();
                // Passes the hour, minute and second parts of the span separately. For example,
                // 2:03:04 gives 2, 3 and 4.
                Layout(eMain.Txt_Remain_Time).SetText(GetGameText(eGameText.UIPhrase.AllianceUI.format_remain_time, _remainTimeToPitPrize.Hours, _remainTimeToPitPrize.Minutes, _remainTimeToPitPrize.Seconds));
            }
            else if (!Layout(eMain.Click_OpenPitChest).activeSelf)          { OnUpdate_PitState();      OnPitState_Over(); }
        }
    }

    private void OnClick_AddPit()
    {
        PlaySE("05_ClickToUse2");
        // Joining is allowed only on an empty or running pit. A finished pit first needs its
        // reward collected.
        if (MinePit.IsMiningPit() || MinePit.IsEmpty())
        {
            // A pit with a full set of miners ignores the click, apart from the sound.
            if (!MinePit.IsFullMiner())
            {
                if (!IsMinging_Self())
                {
                    // With no count left, a confirm dialog appears, and accepting it still sends
                    // the same mining request.
                    if (IsEnoughCountToMinePit())       { OnReq_MiningPit(); }
                    else        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_system), GetGameText(eGameText.DialogSentence.message_pit_limit),
                                                                                       OnReq_MiningPit, null);
                }
                else                                    HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_add_mining_pit);
            }
        }
        else                                            HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_not_receive_pit_reward);
    }
    private void OnReq_MiningPit()
    {
        AllianceNetWorkModule.MiningPitReq _req = AllianceNetWorkModule.MiningPitReq.ToMiningPit(MinePit);
        // The lambda captures _req so the response handler can ask whether this request created
        // the pit.
        _req.ResponseAction += () => OnResPacketEvent_AddPit(_req);
        // On any error, the panel asks the domain to re-enter the pit and redraws through
        // OnActive. The error code itself is not used.
        _req.ErrorResAction += (int iErr) => m_subUI_Domain.Require_EnterMinePit(OnActive);

        m_subUI_Domain.Require_OperatePit(_req);
    }
    private void OnClick_OpenPitChest()
    {
        PlaySE("05_ClickToUse2");
        // Only a player listed among the miners can open the chest; other clicks just play the
        // sound.
        if (MinePit.IsMinging_Self())
        {
            AllianceNetWorkModule.MiningPitReq _req = AllianceNetWorkModule.MiningPitReq.ToOpenPitChest(MinePit);
            _req.ResponseAction += OnResPacketEvent_OpenPitChest;

            m_subUI_Domain.Require_OperatePit(_req);
        }
    }
    private void OnClick_SendPitInvition()
    {
        PlaySE("05_ClickToUse2");

        m_subUI_Domain.Require_InvitonToPit(() => HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_send_msg_to_channel));
    }

    private void OnResPacketEvent_AddPit(AllianceNetWorkModule.MiningPitReq iMinePitReq)
    {
        OnUpdate_RemainCount();

        // Creating a pit changes its whole state, so the pit is fetched again. Joining an existing
        // pit only needs the tip, invite button and miner slots refreshed.
        if (iMinePitReq.IsCreatePit())
        {
            OnPitState_Mining();

            m_subUI_Domain.Require_EnterMinePit(OnActive);
        }
        else
        {
            OnUpdate_Tip_Click();
            OnUpdate_SendInvitionState();
            OnUpdate_MinerIcon();
        }
    }
    private void OnResPacketEvent_OpenPitChest()
    {
        m_subUI_Domain.OnRedDotClose_Pit();
        m_subUI_Domain.Require_EnterMinePit(OnActive);
    }

    private void AddPlayerIconToPit(IconClass iIcon, eMain ieMain_Click)
    {
        IconRoot(ieMain_Click).SetActive(true);
        GameObject _bg = GetGO(Layout(ieMain_Click).transform, "Bg_PlayerName");                _bg.SetActive(true);
        _bg.transform.GetChild(0).gameObject.SetText(iIcon.accNickName.ToFiveLenght());
        IconRoot(ieMain_Click).GetorAddComponent<CachePlayerIcon_SubUI>().SetBehalfRole(iIcon);
    }
    private void ReducePlayerIconFromPit(eMain ieMain_Click, bool iIsSelfAtMining)
    {
        IconRoot(ieMain_Click).SetActive(false);
        GetGO(Layout(ieMain_Click).transform, "Bg_PlayerName")  .SetActive(false);
        // The "Add" marker on an empty slot is shown only while the player is not already mining,
        // since a player cannot join twice.
        GetGO(Layout(ieMain_Click).transform, "Add")            .SetActive(!iIsSelfAtMining);
    }

    private void OnUpdate_RemainCount()     { Layout(eMain.Txt_Remain_Count).SetText(GetGameText(eGameText.UIPhrase.AllianceUI.format_count_pit, GetRemainCount_MinePit(), GetCount_CurrentLvCanMine())); }
    private void OnUpdate_Tip_Click()       { Layout(eMain.Txt_Tip_ClickEmptyToMine).SetText(MinePit.IsMinging_Self() ? eGameText.UIPhrase.AllianceUI.tip_bring_more_teammate : eGameText.UIPhrase.AllianceUI.tip_click_to_mine); }
    private void OnUpdate_PitState()
    {
        Layout(eMain.UI_EmptyPit)                   .SetActive(MinePit.IsEmpty());
        Layout(eMain.UI_MiningPit)                  .SetActive(MinePit.IsMiningPit());
        Layout(eMain.UI_HaveBeenMinedPit)           .SetActive(MinePit.IsMiningOver());

        // The click tip is hidden on a finished pit, then shown again with a different text when
        // the player was not among the miners.
        Layout(eMain.Txt_Tip_ClickEmptyToMine)      .SetActive(!Layout(eMain.UI_HaveBeenMinedPit).activeSelf);
        if (Layout(eMain.Txt_Tip_ClickEmptyToMine).activeSelf)
        {
            OnUpdate_Tip_Click();
        }
        if (Layout(eMain.UI_HaveBeenMinedPit).activeSelf && !MinePit.IsMinging_Self())
        {
            Layout(eMain.Txt_Tip_ClickEmptyToMine).SetActive(true);
            Layout(eMain.Txt_Tip_ClickEmptyToMine).SetText(eGameText.UIPhrase.AllianceUI.tip_not_in_mining_pit_list);
        }
    }
    private void OnUpdate_SendInvitionState()   { Layout(eMain.Click_SendInvition).SetActive(MinePit.IsMiningPit() && MinePit.IsMinging_Self());               }
    private void OnPitState_Empty()
    {
        Layout(eMain.Click_OpenPitChest)    .SetActive(false);
        Layout(eMain.Click_SendInvition)    .SetActive(false);
        Layout(eMain.Txt_Remain_Time)       .SetActive(false);
    }
    private void OnPitState_Mining()
    {
        Layout(eMain.Click_OpenPitChest)    .SetActive(false);
        Layout(eMain.Click_SendInvition)    .SetActive(true);
        Layout(eMain.Txt_Remain_Time)       .SetActive(true);
    }
    private void OnPitState_Over()
    {
        Layout(eMain.Click_OpenPitChest)    .SetActive(MinePit.IsMinging_Self());
        Layout(eMain.Click_SendInvition)    .SetActive(false);
        Layout(eMain.Txt_Remain_Time)       .SetActive(false);
    }
    private void OnUpdate_MinerIcon()
    {
        bool _isSelfAtMining = MinePit.IsMinging_Self();
        // Slot index is the enum offset from Click_FirstMine. With three miners, slots 0 to 2 get
        // icons and slots 3 and 4 are cleared.
        for (int _i = (int)eMain.Click_FirstMine; _i <= (int)eMain.Click_FivethMine; ++_i)
        {
            int _idxMiner = _i - (int)eMain.Click_FirstMine;

            if (_idxMiner < MinePit.List_Miner.Count)        AddPlayerIconToPit     (MinePit.List_Miner[_idxMiner],  (eMain)_i);
            else                                            ReducePlayerIconFromPit((eMain)_i,                     _isSelfAtMining);
        }
    }

    private int GetCount_CurrentLvCanMine()                 { return Singleton<AllianceModule>.Ins.GetCount_PitMining(m_subUI_Domain.AllianceLV); }
    private int GetRemainCount_MinePit()
    {
        // Clamped at zero. For example, a level allowing 3 with 5 already used gives -2, which
        // shows as 0.
        int     _remainCount = (GetCount_CurrentLvCanMine() - MinePit.GetCount_HaveMiningPit());
        return  _remainCount > 0 ? _remainCount : 0;
    }
    private bool IsEnoughCountToMinePit()  { return GetRemainCount_MinePit() > 0; }
    private bool IsMinging_Self()          { return MinePit.IsMinging_Self(); }

    #region PublicFunc.
    public void OnSettingLayout(Alliance_SubUI_Domain iSubUI_Domain)
    {
        m_subUI_Domain = iSubUI_Domain;
        OnActive();
    }
    public void OnActive()
    {
        gameObject.SetActive    (true);
        // The panel registers itself with the domain as its second layer each time it is shown.
        m_subUI_Domain.SetToSecondLayer(this);

        OnUpdate_RemainCount    ();
        OnUpdate_PitState       ();

        // These lines repeat the state-button logic. Unlike OnPitState_Over, the open-chest button
        // here depends only on IsMiningOver, and OnClick_OpenPitChest then checks whether the
        // player is a miner.
        Layout(eMain.Click_SendInvition).SetActive(MinePit.IsMiningPit() && MinePit.IsMinging_Self());
        Layout(eMain.Click_OpenPitChest) .SetActive(MinePit.IsMiningOver());
        Layout(eMain.Txt_Remain_Time)    .SetActive(MinePit.IsMiningPit());
        OnUpdate_MinerIcon      ();
    }
    public void OffActive()                 { gameObject.SetActive(false); }
    #endregion
}

/*
 * Drives one friend row of Friend_MainUI. It finds its labels, icon and buttons by child name,
 * fills them from a FriendNetWorkModule.Friend, and shows only the buttons that suit the main UI's
 * current page. A click wraps this row's friend data and a function type in an OperateFuncData and
 * sends it through the shared main UI. On reply, the row refreshes its gift buttons or asks the
 * main UI to drop it and refill the scroll. SetMainUI must be called before rows act, and
 * SetFriendData before any request.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class FriendHandler_UIComp : SubUIBase
{
    /// <summary>
    /// The order must match the names array in Awake, since each enum value is used as an index
    /// into m_ary_rootGameObjs.
    /// </summary>
    enum eLayout
    {
        FriendName_Text,
        FriendClansLv_Text,
        TotalFightingNum_Text,
        Vip_Ribbon,
        ClearingTime_Text,
        Click_Gift,
        Click_Receive,
        Click_Refuse,   
        Click_Agree,
        Click_Join,
        Click_Cancelapply,
        HeroSelect_IconScale,
        Box
    }
    /// <summary>
    /// Filled once in Awake in eLayout order; the Layout helpers index into it.
    /// </summary>
    GameObject[] m_ary_rootGameObjs;
    CachePlayerIcon_SubUI m_cache_PlayerIcon;
    FriendNetWorkModule.Friend m_FriendData;
	/// <summary>
	/// Static, so every row shares the one main UI set through SetMainUI.
	/// </summary>
	static Friend_MainUI m_stc_mainUIView;


    GameObject Layout(eLayout ieLayout)
    {
        return m_ary_rootGameObjs[(int)ieLayout];
    }

    Transform LayoutTrans(eLayout ieLayout)
    {
        return Layout(ieLayout).transform;
    }


	GameObject ClickObj(eLayout ieLayout)
    {
        // Each button root holds onBtn, offBtn and DarkBtn children for its states, and the on and
        // dark ones each carry a Text child.
        return GetGO(LayoutTrans(ieLayout), "onBtn");
    }

    GameObject ClickObj_OffState(eLayout ieLayout)
    {
        return GetGO(LayoutTrans(ieLayout), "offBtn");
    }

    GameObject ClickObj_DarkState(eLayout ieLayout)
    {
        return GetGO(LayoutTrans(ieLayout), "DarkBtn");
    }

    GameObject ClickObj_SendGift()
    { 
        return ClickObj(eLayout.Click_Gift);
    }

    GameObject ClickObj_GainGift()
    {
        return ClickObj(eLayout.Click_Receive);
    }

    GameObject ClickObj_AcceptPlayer()
    {
		return ClickObj(eLayout.Click_Agree);
    }

	GameObject ClickObj_RejectPlayer()
    {
        return ClickObj(eLayout.Click_Refuse);
    }

	GameObject ClickObj_Apply()
    {
        return ClickObj(eLayout.Click_Join);
    }

	GameObject ClickObj_CancelApply()
    {
        return ClickObj(eLayout.Click_Cancelapply);
    }

	GameObject ClickObjTxtGo(eLayout ieLayout)
    {
        return GetGO(ClickObj(ieLayout).transform, "Text");
    }

    GameObject ClickObj_DarkTxtGo(eLayout ieLayout)
    {
        return GetGO(ClickObj_DarkState(ieLayout).transform, "Text");
    }
    

    void Awake()
    {
        m_ary_rootGameObjs = GetGOs(transform, new string[]{ 
									"FriendName_Text", 
									"FriendClansLv_Text", 
									"TotalFightingNum_Text", 
									"Vip_Ribbon", 
									"ClearingTime_Text", 
									"1_Friend_Gift_BTN", 
									"1_Friend_Receive_BTN", 
									"2_Friend_Refuse_BTN", 
                                    "2_Friend_Agree_BTN", 
                                    "3_Friend_Join_BTN", 
									"3_Friend_cancelapply_BTN", 
									"heroSelect_IconScale", 
									"box" });
		
		// The icon component is added at runtime and later filled by SetFriendData.
		m_cache_PlayerIcon = Layout(eLayout.HeroSelect_IconScale).AddComponent<CachePlayerIcon_SubUI>();

        //Btn_onBtn    haveEffectInChild
        BtnClickEvent iContainer = Layout(eLayout.Box).AddComponent<BtnClickEvent>();
        // Clicking the row's box asks the main UI for this player's details.
        iContainer.OnBtnClickCall = OnRequestFriendDetailInfo;

        AddBtnDelegate(ClickObj_SendGift(), FriendNetWorkModule.OperateFuncData.eFuntionType.SendGift, OnClick_Send_GainGift);
        AddBtnDelegate(ClickObj_GainGift(), FriendNetWorkModule.OperateFuncData.eFuntionType.GainGift, OnClick_Send_GainGift);
        AddBtnDelegate(ClickObj_AcceptPlayer(), FriendNetWorkModule.OperateFuncData.eFuntionType.AcceptPlayer, OnClick_Accept_RejectPlayer);
        AddBtnDelegate(ClickObj_RejectPlayer(), FriendNetWorkModule.OperateFuncData.eFuntionType.RejectPlayer, OnClick_Accept_RejectPlayer);
		AddBtnDelegate(ClickObj_Apply(), FriendNetWorkModule.OperateFuncData.eFuntionType.MakeFriend, OnClick_ApplyToMakeFriend);
		AddBtnDelegate(ClickObj_CancelApply(), FriendNetWorkModule.OperateFuncData.eFuntionType.CancelApplyToFriend, OnClick_CancelToMakeFriend);
    }
	

    void Start()
    {
		ExtendFunction.SetText(ClickObjTxtGo(eLayout.Click_Agree), eGameText.UIPhrase.FriendUI.agree);
		ExtendFunction.SetText(ClickObjTxtGo(eLayout.Click_Refuse), eGameText.UIPhrase.FriendUI.refuse);
        ExtendFunction.SetText(ClickObjTxtGo(eLayout.Click_Gift), eGameText.UIPhrase.FriendUI.gift);
        ExtendFunction.SetText(ClickObjTxtGo(eLayout.Click_Receive), eGameText.UIPhrase.FriendUI.receive);
		ExtendFunction.SetText(ClickObjTxtGo(eLayout.Click_Join), eGameText.UIPhrase.FriendUI.apply);
		ExtendFunction.SetText(ClickObjTxtGo(eLayout.Click_Cancelapply), eGameText.UIPhrase.FriendUI.cancel_apply);

		ExtendFunction.SetText(ClickObj_DarkTxtGo(eLayout.Click_Receive), eGameText.UIPhrase.FriendUI.receive);

        ClickObj_OffState(eLayout.Click_Gift).GetComponent<Image>().raycastTarget = true;
        ClickObj_OffState(eLayout.Click_Receive).GetComponent<Image>().raycastTarget = true;
    }
    
    #region Click
    void AddBtnDelegate(GameObject iClickObj, FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType, Action<FriendNetWorkModule.OperateFuncData.eFuntionType> iClickAction)
    {  
        BtnClickEvent tmpContainer = iClickObj.AddComponent<BtnClickEvent>();
        // The lambda drops the bool and forwards the stored function type, so one handler can
        // serve two buttons, such as send and receive gift.
        tmpContainer.SetBtnClick_CallWithCustomObj(ieFunType,
                                              (bool iBool, FriendNetWorkModule.OperateFuncData.eFuntionType jeFunType) => { iClickAction(jeFunType); },
                                              "-1");
    }
    void OnClick_Send_GainGift(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        PlaySE("01_ClickInto");
        // Success and error both refresh the gift buttons from m_FriendData, and the error code is
        // ignored.
        OnRequestOperateFuntion(ieFunType, RefreshState_Myfriend, (iErrResAction) => { RefreshState_Myfriend(); });
    }

	void OnClick_Accept_RejectPlayer(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        PlaySE("01_ClickInto");
		// On success the counters are updated and the row is removed with a hint; the error
		// callback does nothing.
		System.Action iSucRes = () => {
			MainUI.OnUpdate_DerivePageCounter();
			RefreshState_RequestList();
		};	

		OnRequestOperateFuntion(ieFunType, iSucRes, (iErrCode) => {  });
    }

	void OnClick_ApplyToMakeFriend(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        PlaySE("01_ClickInto");
		// Success calls the refresh with the default 0 and shows the applied hint; on error the
		// code is passed on, so the row is still removed but no hint is shown.
		OnRequestOperateFuntion(ieFunType, 
                                () => { RefreshState_ApplyToMakeFriend(); }, 
                                RefreshState_ApplyToMakeFriend);
    }

	void OnClick_CancelToMakeFriend(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType)
    {
        PlaySE("01_ClickInto");
		System.Action _refreshState_CancelApply = () => { 
			MainUI.OnUpdate_DerivePageCounter();
			RefreshState_CancelApply();
		};

		// Both paths update the counters and run RefreshState_CancelApply, which acts only when
		// the friend data's current type is CancelApplyToFriend.
		OnRequestOperateFuntion(ieFunType, _refreshState_CancelApply, (iErrResAction) =>{ _refreshState_CancelApply(); });
    }

	void OnRequestOperateFuntion(FriendNetWorkModule.OperateFuncData.eFuntionType ieFunType, System.Action iResponeAction, System.Action<int> iErrResAction)
    {
        // Sends this row's m_FriendData, so SetFriendData must have run before any button is
        // clicked.
        FriendNetWorkModule.OperateFuncData tmpOperateData =
                    new FriendNetWorkModule.OperateFuncData(ieFunType, m_FriendData);
        tmpOperateData.ResponseAction += iResponeAction;
        tmpOperateData.ErrorResAction += iErrResAction;

		MainUI.OnRequestOperateFuntion(tmpOperateData);
    }



    void OnRequestFriendDetailInfo()
    {
        PlaySE("01_ClickInto");
        MainUI.OnRequestPlayerDetailInfo(this);
    }
    #endregion

    #region Update
    /// <summary>
    /// 刪除好友後觸發
    /// </summary>
    public void OnDeletedFriendEvent()
	{ 
		OnDestroyThisComponent();
	}

	void OnDestroyThisComponent()
	{
		// The GameObject is not destroyed here; the main UI is asked to lower its total and refill
		// the current scroll.
		MainUI.OnReduceTotalCount();
		MainUI.OnRefillScroll_Current();
	}


    public void SetFriendData(FriendNetWorkModule.Friend iFriend)
    {
        m_FriendData = iFriend;

        ExtendFunction.SetText(Layout(eLayout.FriendName_Text), iFriend.Player_Name);
		ExtendFunction.SetText(Layout(eLayout.FriendClansLv_Text), eGameText.UIPhrase.Global.lv_text, iFriend.Player_LV);
		ExtendFunction.SetText(Layout(eLayout.TotalFightingNum_Text), eGameText.UIPhrase.Global.fight_Power, iFriend.Player_FightingForce);
		ExtendFunction.SetText(GetGO(LayoutTrans(eLayout.Vip_Ribbon),"Text"), eGameText.UIPhrase.Global.vip_text, iFriend.Player_VIP);
        // The VIP text is shown only when the project setting enables VIP.
        GetGO(LayoutTrans(eLayout.Vip_Ribbon),"Text").SetActive( RPS_ProjectSettings.Get_VipState );
        ExtendFunction.SetText(Layout(eLayout.ClearingTime_Text), iFriend.Player_LoginTime);


        //--頭像
        if (m_FriendData.ePlayerType == PlayerIcon.ePlayerIconType.SOCIAL_PIC)
        { m_cache_PlayerIcon.SetSocialIcon(m_FriendData.IconClass()); }
        else if (m_FriendData.ePlayerType == PlayerIcon.ePlayerIconType.LEADER_ROLE_PIC)
        { m_cache_PlayerIcon.SetBehalfRole(m_FriendData.IconClass()); }
    }

    public void OnSettingBtnState()
    {
		// Each flag shows one button group, so only the buttons for the current list page are
		// visible.
		bool isShowFriendInfo = MainUI.IsMyFriendPage();
		bool isShowReceiveFriendInfo = MainUI.IsReceivePlayerPage();
		bool isShowApplyInfo = MainUI.IsApplyPage();
		bool isShowCancelApplyInfo = MainUI.IsApplyWaitPage();

		Layout(eLayout.Click_Gift).SetActive(isShowFriendInfo);
		Layout(eLayout.Click_Receive).SetActive(isShowFriendInfo);
		Layout(eLayout.Click_Agree).SetActive(isShowReceiveFriendInfo);
		Layout(eLayout.Click_Refuse).SetActive(isShowReceiveFriendInfo);
		Layout(eLayout.Click_Join).SetActive(isShowApplyInfo);
		Layout(eLayout.Click_Cancelapply).SetActive(isShowCancelApplyInfo);

		// The gift and receive states depend on friend data, so they are refreshed only on the
		// my-friend page.
		if (isShowFriendInfo)
        {
            RefreshState_Myfriend();
        }
    }

    public void RefreshState_Myfriend()
    {
        ClickObj_SendGift().SetActive(m_FriendData.Player_Send_State);
        ClickObj_GainGift().SetActive(m_FriendData.Player_Gain_State);

        ClickObj_OffState(eLayout.Click_Gift).SetActive(!m_FriendData.Player_Send_State);
        // Exactly one receive state is visible: on when Player_Gain_State is true; otherwise off
        // if IsReceiveGainGift is true, else dark.
        ClickObj_OffState(eLayout.Click_Receive).SetActive(!m_FriendData.Player_Gain_State && m_FriendData.IsReceiveGainGift);

        ClickObj_DarkState(eLayout.Click_Receive).SetActive(!m_FriendData.Player_Gain_State && !m_FriendData.IsReceiveGainGift);
    }

	void RefreshState_RequestList()
	{
		// Rejected requests use the refuse phrase and every other type uses agree, in a tip that
		// also names the player.
		eGameText.UIPhrase.FriendUI iChoose_Phrase =
			m_FriendData.eNowFunType == FriendNetWorkModule.OperateFuncData.eFuntionType.RejectPlayer ?
			eGameText.UIPhrase.FriendUI.refuse : eGameText.UIPhrase.FriendUI.agree;

		string msgText = GetGameText(eGameText.UIPhrase.FriendUI.tip_sb_response, GetGameText(iChoose_Phrase), m_FriendData.Player_Name);
		HintViewMessge(msgText);

		OnDestroyThisComponent();
	}

	void RefreshState_ApplyToMakeFriend(int iErr=0) {
		
		MainUI.OnUpdate_DerivePageCounter();
		OnDestroyThisComponent();
		MainUI.OnCheckSearchingList();
		// An error code still removes the row but skips the applied hint.
		if (iErr != 0) {
			return;
		}

		HintViewMessge(eGameText.UIPhrase.FriendUI.tip_have_been_applied);
	}

	public void RefreshState_CancelApply()
	{
		// Returns early unless the row's current type is a cancelled application.
		if (m_FriendData.eNowFunType != FriendNetWorkModule.OperateFuncData.eFuntionType.CancelApplyToFriend) {
			return;
		}
		
		OnDestroyThisComponent();
        
		HintViewMessge(eGameText.UIPhrase.FriendUI.tip_have_been_cancelled);
	}

    #endregion


	public FriendNetWorkModule.Friend GetFriendData()
	{
		return m_FriendData;
	}

	Friend_MainUI MainUI
	{
		get{ return m_stc_mainUIView; }
	}

	public static void SetMainUI(Friend_MainUI iFriend_MainUI)
    {
		m_stc_mainUIView = iFriend_MainUI;
    }
}

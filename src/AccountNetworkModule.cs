/*
 * Wraps the account-related server requests: each public method builds one protobuf packet, sends
 * it through the NetWorkModule singleton and handles the reply in a lambda. A reply is copied into
 * PlayerModule, applied to the data modules, or turned into a one-button dialog whose text comes
 * from SettingsModule. The caller's action usually runs only on the success code, though some
 * handlers never read the code. The class keeps no state of its own, and a LoadingViewModule
 * overlay is shown or hidden around some requests, not always both in the same method.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using com.teldatia.game.protobuf;

/// <summary>
/// Has no fields, and both overrides below are empty, so module messages and restart preparation do
/// nothing here; the restart callback is not invoked by this class.
/// </summary>
public class AccountNetworkModule :  DataModuleBase {
public AccountNetworkModule() : base() { }

	public override void OnDataModuleMessage(params object[] iObjects){ }

	public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack){ }

	/// <summary>
	/// Copies nickname and invitation code into PlayerModule without reading any error code, then
	/// runs _afterPacket.
	/// </summary>
	public void GetAccountData(Action _afterPacket)
	{
		GetAccountDataPacket mPacket = new GetAccountDataPacket();
		// The reply handler below does not call Loading(false), so this overlay is not turned off
		// within this method.
		Singleton<LoadingViewModule>.Ins.Loading(true);

		Singleton<NetWorkModule>.Ins.SendPacket(mPacket, (Res) =>
		{
			Singleton<PlayerModule>.Ins.Name = Res.GetAccountDataRes.nickname;
			Singleton<PlayerModule>.Ins.invitationCode = Res.GetAccountDataRes.invitationCode;
            // Only a positive sid replaces the icon; a reply of 0 or below keeps whatever iconID
            // PlayerModule already held.
            if (Res.GetAccountDataRes.roleRepresentativeSid > 0) {
			Singleton<PlayerModule>.Ins.iconID = Res.GetAccountDataRes.roleRepresentativeSid;
            }

			_afterPacket();

		}, false);
	}
	
	public void SetRepresentative(int iroleSID, Action _afterPacket) {
		//---Action_SetRepresentativePacket
		//設定代表
		//---Remark
		//roleRepresentativeSid:角色系統識別碼

		SetRepresentativePacket mPacket = new SetRepresentativePacket();
		Singleton<LoadingViewModule>.Ins.Loading(true);

		// The sid is sent as given, with no local check that the player owns that role; the server
		// answers HaveNoRole when it does not.
		mPacket.roleRepresentativeSid = iroleSID;

		Singleton<NetWorkModule>.Ins.SendPacket(mPacket,( Res ) => {
			// _afterPacket runs only on NoError; HaveNoRole logs and shows a dialog, and any other
			// code falls through with no message. The overlay is hidden after the switch on every
			// path.
			switch (Res.SetRepresentativeRes.errorCode) {
			case SetRepresentativeRes.NoError:
				_afterPacket();
				break;
			case SetRepresentativeRes.HaveNoRole:
				Debug.LogWarning("ErrorCode = -1, 欲設成代表的角色不存在");
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_not_have_role), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_not_have_role));
				break;
			}
			Singleton<LoadingViewModule>.Ins.Loading(false);
		}, false);
	}
    /// <summary>
    /// Uses the lighter AlphaLoading overlay, which is switched off as soon as a reply arrives,
    /// before any branch runs.
    /// </summary>
    public void SetNickname(string inickname, Action _afterPacket)
	{
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
		SetNicknamePacket mPacket = new SetNicknamePacket();
		mPacket.nickname = inickname;
		Singleton<NetWorkModule>.Ins.SendPacket (mPacket, ( Res ) => {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
				switch (Res.SetNicknameRes.errorCode) {  
				case SetNicknameRes.NoError:
					// The costList items are merged into one GetObjClass and applied through
					// SetToDataModule_ReturnDiff, so local data reflects the rename cost before
					// the caller is told; the returned diff is not used.
					RPSUtility.Logic.SetToDataModule_ReturnDiff(
						RPSUtility.Convert.GetObjClassMany_to_One(Res.SetNicknameRes.costList));
					_afterPacket();
                    // isNamed is set only after _afterPacket returns, so code inside that callback
                    // still reads the previous value.
                    Singleton<PlayerModule>.Ins.isNamed = true;

                    //Tracking
                    Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.Nickname);
                    Dictionary<string, object> mFbMapData = new Dictionary<string, object> ();
                    // The Facebook registration method is the eAccountType name of the social
                    // account type stored from the last login packet; a value with no matching
                    // enum member would be written as its number by ToString().
                    eAccountType mType = (eAccountType)Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType;
                    mFbMapData.Add ("fb_registration_method", mType.ToString());
                    Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_COMPLETED_REGISTRATION, mFbMapData);
					break;
				case SetNicknameRes.OutOfRange:
                // Title and message use the same text key here, as in the two branches below.
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_text_too_short_or_long), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_text_too_short_or_long));
					break;
				case SetNicknameRes.DiamondNotEnough:
                // When an AccountInfo_UIView exists in the scene the player is taken straight to
                // the diamond purchase window; otherwise only a dialog appears. FindObjectOfType
                // searches the scene each time this branch runs.
                if (UnityEngine.Object.FindObjectOfType<AccountInfo_UIView>() != null) {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    } else {
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_dimand_not_enough), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_dimand_not_enough));
                    }
					break;
				case SetNicknameRes.BadWords:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_bad_words_warning), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_bad_words_warning));
					break;
				}

		},false);
	}
	
/// <summary>
/// Fetches the service question list; _afterPacket is skipped when the list is null, but the
/// overlay is hidden either way.
/// </summary>
public void GetQuestion(Action<List<ServiceQuestionClass>> _afterPacket) {
		//---Action_GetQuestionPacket

		GetQuestionPacket mPacket = new GetQuestionPacket();
	// The second argument false is passed again when hiding, so the show and hide calls match.
	Singleton<LoadingViewModule>.Ins.Loading(true, false);

		Singleton<NetWorkModule>.Ins.SendPacket( mPacket, ( Res) => {
			if (Res.GetQuestionRes.serviceQuestion != null) {
				_afterPacket(Res.GetQuestionRes.serviceQuestion);
			}
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
		}, false);
	}
	
/// <summary>
/// Sends the player's question text. This method never shows the overlay, and _afterPacket runs
/// only on NoError.
/// </summary>
public void PutQuestion(string iQuestion, Action _afterPacket) {
		//---Action_PutQuestionPacket

		PutQuestionPacket mPacket = new PutQuestionPacket();
		mPacket.question = iQuestion;

		Singleton<NetWorkModule>.Ins.SendPacket( mPacket, ( Res ) => {
			switch (Res.PutQuestionRes.errorCode) {
			case PutQuestionRes.NoError:
				_afterPacket();
            break;
        case PutQuestionRes.OutOfRange:
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_text_too_short_or_long));
				break;
			case PutQuestionRes.IsWaitAnswer:
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_qanda_tip));
				break;
			}
			// The overlay is hidden only for a negative error code; for any other code it stays as
			// the caller or _afterPacket left it.
			if (Res.PutQuestionRes.errorCode < 0) {
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
			}
		},false);
}
/// <summary>
    /// 使用已登入的帳號來領取GIFT CODE (舊版本前的方式)
    /// </summary>
    public void GiftCode(string iGiftCode, Action<GetObjClass> iAfterPacket)
    {
        // Shown here and hidden first thing in the reply, before any dialog or callback.
        Singleton<LoadingViewModule>.Ins.Loading(true);

        SnExchangePacket mPacket = new SnExchangePacket();
        // Type 999 carries the player's code, whereas the reward requests below reuse this packet
        // with types 0 and 1 and an empty code.
        mPacket.type = 999;
        mPacket.SnNumber = iGiftCode;
        Singleton<NetWorkModule>.Ins.SendPacket(mPacket, (Res) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);

            switch (Res.SnExchangeRes.errorCode)
            {
                case SnExchangeRes.AlreadyReceivedBonusStatus:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.GuideSentence.reward_tip), () =>
                    {
                    });
                    break;
                case SnExchangeRes.NoError:
                    // A success reply with an empty addList is shown as a number error and the
                    // callback is skipped; otherwise all items are merged into one GetObjClass and
                    // handed over without being applied to the data modules here.
                    if (Res.SnExchangeRes.addList.Count > 0)
                    {
                        iAfterPacket(RPSUtility.Convert.GetObjClassMany_to_One(Res.SnExchangeRes.addList));
                    }
                    else
                    {
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_number_error));
                    }
                    break;
                case SnExchangeRes.NoGiftCodeInDB:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_no_number));
                    break;
                case SnExchangeRes.YouAreMyPlayer:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_have_exchange));
                    break;
                case SnExchangeRes.GiftCodeExpired:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_number_expired));
                    break;
                case SnExchangeRes.GiftCodeConsumeError:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_number_error));
                    break;
                // The codes -5 and -6 are matched as raw numbers beside the named constants; any
                // code not listed is only logged by the default branch.
                case -5:
                    //已領取
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_have_receive));
                    break;
                case -6:
                    //未領取
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_fail_not_receive), () => { });
                    break;
                default:
                    Debug.LogError("沒有被處理的error code：" + Res.SnExchangeRes.errorCode);
                    break;
            }

        }, false);
    }
    /// <summary>
    /// 要求Line的Reward
    /// </summary>
    public void RequireLineAtReward(Action iAction)
    {
        // Reuses SnExchangePacket with type 0 and no code, and shows no overlay.
        SnExchangePacket mPacket = new SnExchangePacket();
        mPacket.type = 0;
        mPacket.SnNumber = string.Empty;
        Singleton<NetWorkModule>.Ins.SendPacket(mPacket, (iRootRes) =>
        {
            // The reply's error code is not read: whatever comes back, the LineAt player setting
            // is requested first, and only in that request's callback are the rewards handled.
            Singleton<PlayerModule>.Ins.RequirePlayerSettings(PlayerModule.ePlayerSetting.LineAt, () =>
            {
                //把Banner關掉
                Singleton<BannerModule>.Ins.RemoveLineAt_OnHomeBanner();

                //聯絡恭喜畫面
                GetObjClass mAddObjClass = RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iRootRes.SnExchangeRes.addList));
                // The frame shows the diff returned from applying addList to the data modules;
                // iAction runs last, after the frame has been opened.
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(mAddObjClass);
                iAction();
            });
        },
        false);
    }
    /// <summary>
    /// 要求IG的Reward
    /// </summary>
    public void RequireIgReward(Action iAction)
    {
        // Same flow as the LINE request, with type 1 and the Ig setting, but no home banner is
        // removed.
        SnExchangePacket mPacket = new SnExchangePacket();
        mPacket.type = 1;
        mPacket.SnNumber = string.Empty;
        Singleton<NetWorkModule>.Ins.SendPacket(mPacket, (iRootRes) =>
        {
            Singleton<PlayerModule>.Ins.RequirePlayerSettings(PlayerModule.ePlayerSetting.Ig, () =>
            {
                //聯絡恭喜畫面
                GetObjClass mAddObjClass = RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iRootRes.SnExchangeRes.addList));
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(mAddObjClass);
                iAction();
            });
        }, false);
    }

    /// <summary>
    /// 使送玩家輸入的GIFT CODE發送網路請求後，收到的結果
    /// </summary>
    public void GiftCode_org(string iGiftCode, Action _afterPacket)
    {
        // Uses the separate GiftCodePacket rather than SnExchangePacket, and shows no overlay
        // before sending.
        GiftCodePacket mPacket = new GiftCodePacket();
        mPacket.GiftCode = iGiftCode;

        Singleton<NetWorkModule>.Ins.SendPacket(mPacket, (Res) =>
        {
            switch (Res.GiftCodeRes.errorCode)
            {
                case GiftCodeRes.NoError:
                    // _afterPacket receives nothing from the reply, so this path leaves any reward
                    // data unapplied here.
                    _afterPacket();
                    break;
                case GiftCodeRes.WrongGiftCode:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_gift_code_error), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_wrong_gift_code));
                    break;
                case GiftCodeRes.GiftHasExchanged:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_gift_has_exchanged), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_gift_has_exchanged));
                    break;
                case GiftCodeRes.GiftCodeHasBadWord:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_bad_words_warning), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_gift_code_has_bad_word));
                    break;
                case GiftCodeRes.ErrorGiftCode:
                    // ErrorGiftCode shows the same dialog as WrongGiftCode, so the player cannot
                    // tell the two apart.
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_gift_code_error), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_wrong_gift_code));
                    break;
                case GiftCodeRes.GiftEmpty:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_gifts_empty), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_gifts_empty));
                    break;

            }

            // Runs after every reply, including unlisted codes, which get no dialog and only this
            // hide.
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }, false);

    }
}

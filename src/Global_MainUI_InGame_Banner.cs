/*
 * Shows an in-game banner from an InGameBannerData that OnCreateUISend must receive before Start.
 * Setup loads an optional backend background image and ends UI init either in the download
 * callback or at once when no asset ID is set. Configured flags decide whether a detail button
 * opens a URL and whether a go-to button jumps, by goToType, to a draw machine, the gift package
 * system, a specific gift package, an activity area or a stage area. A "don't show again" toggle
 * records the banner's activityIntervalID in LoginReWardModule and PlayerPrefs, then closes the
 * banner.
 */
using UnityEngine;

public class Global_MainUI_InGame_Banner : MainUIBase
{
	/// <summary>
	/// Values are compared with the int goToType from the banner data. None (-1) makes the go-to
	/// button only play its sound; Max or any unlisted value reaches the empty default case.
	/// </summary>
	enum eGoToType
	{
		None = -1,
		DrawMachine, //前往抽卡機代碼(使用 goToInfoID 這個欄位)
		GiftPackageSystem, //前往商城禮包系統(系統)
		GiftPackage, //前往指定的商城禮包主題
		SpecialSection,//前往指定的活動區域(目前尚未開放給策劃配置活動的canvas，需要策划自己去寫static canvas id 到表)
		StageSection, //前往指定的關卡 area
        Max
	}

	/// <summary>
	/// Set by OnCreateUISend and read by every handler; what goToInfoID identifies depends on
	/// goToType.
	/// </summary>
	InGameBannerData m_InGameBannerData;

	#region Override
	public override void OnCreateUISend(params object[] iObject)
	{
		// Only the first argument is used; with none, an error is logged and the data stays unset.
		if (iObject.Length > 0)
		{
			m_InGameBannerData = (InGameBannerData)iObject[0];
		}
		else
		{
			Debug.LogError("請傳InGameBannerData的資料");
		}
	}

	public override void OnDirectlyCloseThisUI()
	{
	}

	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		OnUIDismiss(delegate
		{
			DesrtoyUIView_MySelf();
		});
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
	{
	}
	#endregion

	void Start()
	{
		SetUIObject();
	}

	void SetUIObject()
	{
		//Bg
		string _bgAssetID = m_InGameBannerData.bannerAssetID;

		GameObject _bgRoot = GetGO("Bg_root");
		var _img = _bgRoot.GetComponent<UnityEngine.UI.Image>();
		// The background starts black and turns white with the sprite only when the download
		// returns a non-null sprite; a null result leaves it black.
		_img.color = Color.black;
		if (!string.IsNullOrEmpty(_bgAssetID) && _bgAssetID != "-1")
		{
			// UIInitEnd runs in this callback whether or not a sprite arrived, so init ends on
			// both outcomes.
			Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(_bgAssetID, delegate (Sprite iSprite)
			{
				if(iSprite != null)
				{
					_img.color = Color.white;
					_img.sprite = iSprite;
				}

				UIInitEnd();
			});
		}
        else
        {
			UIInitEnd();
		}

		//關閉視窗按鈕
		GameObject _closeObj = GetGO("Close_Btn");
		_closeObj.AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
		_closeObj.GetComponent<BtnClickEvent>().InputID = "1";

		//連結按鈕
		GameObject _detailBtn = GetGO("Detail_Btn");
		// Any non-zero detailBtnShow shows the button. A name of "-1" becomes an empty label, and
		// a URL of "-1" makes the click do nothing.
		if (m_InGameBannerData.detailBtnShow != 0)
		{
			_detailBtn.SetActive(true);

			string _TextStr = m_InGameBannerData.detailBtnName != "-1" ? m_InGameBannerData.detailBtnName : string.Empty;
			ExtendFunction.SetText(GetGO(_detailBtn.transform, "Text"), _TextStr);

			_detailBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
			{
				string _url = m_InGameBannerData.detailBtnUrl;
				if (_url != "-1")
				{
					Application.OpenURL(_url);
				}
			};
		}
		else
		{
			_detailBtn.SetActive(false);
		}

		//去哪裡按鈕
		GameObject _goToBtn = GetGO("GoTo_Btn");
		// Any non-zero goToBtnShow shows the button; a name of "-1" becomes an empty label.
		if (m_InGameBannerData.goToBtnShow != 0)
		{
			_goToBtn.SetActive(true);

			string _TextStr = m_InGameBannerData.goToBtnName != "-1" ? m_InGameBannerData.goToBtnName : string.Empty;
            ExtendFunction.SetText(GetGO(_goToBtn.transform, "Text"), _TextStr);

			//goToTypeData
			_goToBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(m_InGameBannerData.goToType, OnGoToBtnClick, "-1");
		}
		else
		{
			_goToBtn.SetActive(false);
		}


		//按鈕事件
		ExtendFunction.SetText(GetGO("Display_Text"), GetGameText(eGameText.UIPhrase.Global.today_not_show));
		GameObject _checkBtn = GetGO("Check");
		// The check always starts off, so a click normally checks it, adds activityIntervalID,
		// saves the list under "isNoShowInGameBannerID" and closes the banner.
		_checkBtn.SetActive(false);
		GameObject _display = GetGO("Display");
		_display.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
		{
			_checkBtn.SetActive(!_checkBtn.activeSelf);

			var _loginRewardModule = Singleton<LoginReWardModule>.Ins;
			if (_checkBtn.activeSelf)
			{
				_loginRewardModule.m_noShowInGameBannerIDList.Add(m_InGameBannerData.activityIntervalID);
			}
			else
			{
				_loginRewardModule.m_noShowInGameBannerIDList.Remove(m_InGameBannerData.activityIntervalID);
			}
			Singleton<PlayerPrefsModule>.Ins.SetIntArray("isNoShowInGameBannerID", _loginRewardModule.m_noShowInGameBannerIDList.ToArray());
			OnEscKeyCalled();
		};
		_display.GetComponent<BtnClickEvent>().InputID = "1";

        #region 新轉生流程中的轉生儀式
        // During the rebirth ceremony tutorial the detail, go-to and opt-out buttons are hidden,
        // leaving close.
        if (Singleton<HomeModule>.Ins.isTeachingNewbieCeremonyOn())
        {
			_detailBtn.SetActive(false);
			_goToBtn.SetActive(false);
            _display.SetActive(false);
        }
        #endregion
    }

	/// <summary>
	/// Every click plays the page-switch sound; each target then plays its own enter or back sound.
	/// Targets that open a view show loading first and clear it in the creation callback.
	/// </summary>
	void OnGoToBtnClick(bool iBtnStatus, int iGoToType)
	{
		Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
		if (iGoToType == (int)eGoToType.None)
		{
			return;
		}

		switch ((eGoToType)iGoToType)
		{
			case eGoToType.DrawMachine:
				{
					Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
					Singleton<LoadingViewModule>.Ins.Loading(true, true);
					// The draw view is created with goToInfoID. Once it is built, home info
					// objects and chat are closed and global settings are applied with this banner
					// passed as the caller.
					Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DrawCard_New2UIView>("Drawcard_Main_new", delegate (DrawCard_New2UIView iUIView)
					{
						Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
						Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
						Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);

						Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(iUIView, eSettingState.OnStart, this);
						Singleton<LoadingViewModule>.Ins.Loading(false, false);
					}, m_InGameBannerData.goToInfoID);
				}
				break;
			case eGoToType.GiftPackageSystem:
				{
					Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
					Singleton<LoadingViewModule>.Ins.Loading(true, true);
					// The selected type ID is set before ActivityMain_UIView is created and reset
					// to 0 in its callback, so it applies only to this opening.
					Singleton<LoginReWardModule>.Ins.m_SelectGiftPackageTypeId = m_InGameBannerData.goToInfoID;
					Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityMain_UIView>("Activity_Main", delegate (ActivityMain_UIView iActivityMainView) 
					{
						iActivityMainView.OnGlobalSetting_forInitialSubUI();
						Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
						Singleton<LoginReWardModule>.Ins.m_SelectGiftPackageTypeId = 0;
						Singleton<LoadingViewModule>.Ins.Loading(false, false);
					}, eActivityType.GiftPackage);
				}
				break;
			case eGoToType.GiftPackage:
				{
					var _giftData = Singleton<GiftPackageNetModule>.Ins.GetList_GiftPackageDataByGiftPackageID(m_InGameBannerData.goToInfoID);
					// A null lookup shows a no-such-gift hint instead of opening the store.
					if (_giftData != null)
					{
						Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
						Singleton<LoadingViewModule>.Ins.Loading(true, true);
						Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Activity_Store>("Global_MainUI_Activity_Store", delegate (Global_MainUI_Activity_Store iUIView)
						{
							iUIView.SetUIContent(_giftData);
							// After the store view is filled with the package, the package is
							// passed to SetNoShowNewGiftIDListInPlayerPrefs.
							Singleton<GiftPackageNetModule>.Ins.SetNoShowNewGiftIDListInPlayerPrefs(_giftData);
							Singleton<LoadingViewModule>.Ins.Loading(false, false);
						});
					}
					else
					{
						Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
						Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_no_this_gift));
					}
				}
				break;
			case eGoToType.SpecialSection:
				{
					// Requires both the activity-section system to be open and goToInfoID to be a
					// key of ActivityAreaList. The area is stored as NowActiviyArea before the
					// view is stacked.
					if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection, true) && Singleton<StageModule>.Ins.ActivityAreaList.ContainsKey(m_InGameBannerData.goToInfoID))
					{
						Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
						Singleton<LoadingViewModule>.Ins.Loading(true, true);

						Singleton<StageModule>.Ins.NowActiviyArea = Singleton<StageModule>.Ins.ActivityAreaList[m_InGameBannerData.goToInfoID];

						Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<ActivityArea_UIVIew_New>("Level_Activity_OB_New", delegate (ActivityArea_UIVIew_New area)
						{
							Singleton<Home_UIView>.Ins.ChangeViewThenCloseChatAndBtnGroup();

							Singleton<LoadingViewModule>.Ins.Loading(false, false);
						});
					}
					else
					{
						Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
						Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.LoginReward.stage_close));
					}
				}
				break;
			case eGoToType.StageSection:
				{
					// IsOpenThisArea gates the jump. The view receives goToInfoID; once it is
					// created, home info and chat are closed and the currency bar is switched to
					// energy.
					if (Singleton<StageModule>.Ins.IsOpenThisArea(m_InGameBannerData.goToInfoID))
					{
						Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
						Singleton<LoadingViewModule>.Ins.Loading(true, true);
						Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Area_UIView_OB>("Level_return_Main_new", delegate (Area_UIView_OB area)
						{
							Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
							Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
							Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
							Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, eCurrencyType.Energy);
							Singleton<LoadingViewModule>.Ins.Loading(false, false);
						}, m_InGameBannerData.goToInfoID);
					}
					else
					{
						Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
						Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.UIPhrase.LoginReward.stage_close));
					}
				}
				break;
			default:
				break;
		}
	}
}

/*
 * Shows a lobby gift-package popup for the HomeGiftPackageClass passed to OnCreateUISend, which
 * must arrive before Start. Start uses that data to find the matching GiftPackage, then builds the
 * character CG, fills the reward list, wires buttons and texts, and ends UI init. While the time
 * label is active, Update refreshes a countdown to the package end time every frame. The "don't
 * show again" toggle edits LoginReWardModule's skipped-sid list and saves it to PlayerPrefs. The
 * buy button runs the IAP purchase and then rewrites the remaining-buy-count text.
 */
using UnityEngine;

public class Global_MainUI_HomeGiftPackage : MainUIBase
{
	/// <summary>
	/// Set by OnCreateUISend; supplies the titles, tips, role ID, sid and the giftPackageId used to
	/// find m_GiftPackageData.
	/// </summary>
	com.teldatia.game.protobuf.HomeGiftPackageClass m_HomeGiftPackageData;
	GameObject m_cacheCGRoot;

	GameObject m_buyTextObj;
	GameObject m_buyTimeTextObj;

	/// <summary>
	/// Found in Start from giftPackageId; supplies rewards, price, identifier, buy limit and end
	/// time.
	/// </summary>
	GiftPackageNetModule.GiftPackage m_GiftPackageData;
	#region ScrollList部分
	/// <summary>
	/// Content object that receives the cloned reward rows.
	/// </summary>
	GameObject m_listMain;
	/// <summary>
	/// Row template cloned once per reward.
	/// </summary>
	GameObject m_listSample;
	#endregion

	public override void OnCreateUISend(params object[] iObject)
	{
		// Only the first argument is read; with none, an error is logged and the data stays unset.
		if (iObject.Length > 0)
		{
			m_HomeGiftPackageData = (com.teldatia.game.protobuf.HomeGiftPackageClass)iObject[0];
		}
		else
		{
			Debug.LogError("請傳HomeGiftPackageClass的資料");
		}
	}

	public override void OnDirectlyCloseThisUI()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		// Unlike OnEscKeyCalled, destroys the GameObject directly instead of calling
		// DesrtoyUIView_MySelf.
		UnityEngine.Object.Destroy(gameObject);
	}

	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
		DesrtoyUIView_MySelf();
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
	{
	}

	void Start()
	{
		// Needs m_HomeGiftPackageData from OnCreateUISend; the setup steps below read both it and
		// the package found here.
		m_GiftPackageData = Singleton<GiftPackageNetModule>.Ins.GetList_GiftPackageDataByGiftPackageID(m_HomeGiftPackageData.giftPackageId);

		SetCg();
		SetGiftRewardUIContent();
		SetUIObject();
		UIInitEnd();
	}

	void Update()
	{
		if (m_buyTimeTextObj != null && m_buyTimeTextObj.activeSelf)
		{
			// Remaining time is end time minus server time. For example, 1 day 2 h 3 min 4 s left
			// fills the joined format text with 1, 2, 3 and 4. When Ticks is zero or negative, the
			// time-up text replaces the countdown.
			System.TimeSpan _timeCount = m_GiftPackageData.GetDate_EndTime() - Singleton<TimeModule>.Ins.ServerTime;
			string _formatText = GetGameText(eGameText.UIPhrase.GiftPackageUI.time_count) + GetGameText(eGameText.UIPhrase.Global.dayTime);
			string _counttext = string.Format(_formatText, _timeCount.Days, _timeCount.Hours, _timeCount.Minutes, _timeCount.Seconds);

			if (_timeCount.Ticks > 0)
			{
				ExtendFunction.SetText(m_buyTimeTextObj, _counttext);
			}
			else
			{
				ExtendFunction.SetText(m_buyTimeTextObj, GetGameText(eGameText.UIPhrase.GiftPackageUI.timeup));
			}
		}
	}

	void SetUIObject()
	{
		GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
		{
			OnEscKeyCalled();
		};
		GetGO("Close_Btn").GetComponent<BtnClickEvent>().InputID = "1";

		//不再開啟按鈕
		ExtendFunction.SetText(GetGO("Display_Text"), GetGameText(eGameText.UIPhrase.Global.today_not_show));
		GameObject _checkBtn = GetGO("Check");
		// The check always starts off, whether or not this sid is already in the skip list.
		_checkBtn.SetActive(false);
		GameObject _displayBtn = GetGO("Display");
		_displayBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
		{
			// When the check becomes on, the package sid is added to the skip list; when it
			// becomes off, the sid is removed. The whole list is then saved under
			// "isHomeGiftPackageOpenList" and the popup closes.
			_checkBtn.SetActive(!_checkBtn.activeSelf);

			var _loginRewardModule = Singleton<LoginReWardModule>.Ins;
			if (_checkBtn.activeSelf)
			{
				_loginRewardModule.m_noShowHomeGiftPackageSidList.Add(m_HomeGiftPackageData.sid);
			}
			else
			{
				_loginRewardModule.m_noShowHomeGiftPackageSidList.Remove(m_HomeGiftPackageData.sid);
			}
			Singleton<PlayerPrefsModule>.Ins.SetIntArray("isHomeGiftPackageOpenList", _loginRewardModule.m_noShowHomeGiftPackageSidList.ToArray());
			OnEscKeyCalled();
		};
		_displayBtn.GetComponent<BtnClickEvent>().InputID = "1";

		//購買按鈕
		GameObject _IapBtn = GetGO("Iap_Btn");
		ExtendFunction.SetText(GetGO(_IapBtn.transform, "IapBtnText"), GetGameText(eGameText.UIPhrase.Global.buy));

		// The buy button is forced visible, then hidden again during the rebirth ceremony tutorial
		// together with the opt-out toggle.
		_IapBtn.SetActive(true);

		#region 新轉生流程中的轉生儀式
		if (Singleton<HomeModule>.Ins.isTeachingNewbieCeremonyOn())
		{
			_IapBtn.SetActive(false);
			_displayBtn.SetActive(false);
		}
		#endregion

		_IapBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate 
		{
			// Buys the package cached in Start.
			OnBuyGiftIAP(m_GiftPackageData);
		};

		//左上文字
		SetTitleText(GetGO("MainTittle_Text"), m_HomeGiftPackageData.mainTitle);//主標
		SetTitleText(GetGO("SubTittle_Text"), m_HomeGiftPackageData.secondTitle);//副標

		SetTitleText(GetGO("SmallTittle_Text"), m_HomeGiftPackageData.tipTitle);//Tip文字

		//左下折扣
		string _offerText = m_HomeGiftPackageData.discountTip;
		// The offer badge shows only for a non-empty discountTip other than "-1"; this popup
		// treats "-1" as no value.
		SetTitleText(GetGO("Offer_Text"), _offerText);
		GetGO("Offer").SetActive(!string.IsNullOrEmpty(_offerText) && _offerText != "-1");
		//右下註解
		string _npcText = m_HomeGiftPackageData.npcTip;
		SetTitleText(GetGO("Note_Text"), _npcText);
		GetGO("NpcFrame").SetActive(!string.IsNullOrEmpty(_npcText) && _npcText != "-1");

		//購買次數
		m_buyTextObj = GetGO("BuyCounts_Tittle");
		// A buy limit of -1 hides the count line; otherwise it shows GetTxt_CanBuyCount, which
		// OnBuyGiftIAP rewrites after a purchase.
		m_buyTextObj.SetActive(m_GiftPackageData.GetLimitCount_CanBuy() != -1);
		ExtendFunction.SetText(m_buyTextObj, m_GiftPackageData.GetTxt_CanBuyCount());

		//購買時間
        m_buyTimeTextObj = GetGO("BuyTime_Tittle");
        // Showing this label is what enables the countdown in Update; packages without an activity
        // time keep it hidden, so Update skips them.
        m_buyTimeTextObj.SetActive(m_GiftPackageData.IsExistActivityTime());

		GetGO("Tip").SetActive(false);
		GetGO("BuyCounts_Text").SetActive(false);
		GetGO("BuyTime_Text").SetActive(false);
    }

	/// <summary>
	/// Hides the object first, then shows and fills it only for non-empty text other than "-1", so
	/// prefab placeholder text never stays visible.
	/// </summary>
	void SetTitleText(GameObject iObj, string iText)
	{
		iObj.SetActive(false);
		if (!string.IsNullOrEmpty(iText) && iText != "-1")
		{
			iObj.SetActive(true);
			ExtendFunction.SetText(iObj, iText);
		}
	}

	void SetCg()
	{
		m_cacheCGRoot = GetGO("HeroRoot");
		// Adds Global_CG_Create only if the root lacks one, so the same component is reused.
		if(m_cacheCGRoot.GetComponent<Global_CG_Create>() == null)
			m_cacheCGRoot.AddComponent<Global_CG_Create>();

		// The CG role comes from roleInfoId in the home package data.
		m_cacheCGRoot.GetComponent<Global_CG_Create>().CreateCG(Singleton<RoleMainModule>.Ins.GetRoleByInfoID(m_HomeGiftPackageData.roleInfoId), eCGType.Gift, m_cacheCGRoot);
	}

	void SetGiftRewardUIContent()
	{
		m_listMain = GetGO("contentCopy");
		m_listSample = GetGO("List");

		// Rows are appended under the same content in this order: roles, then equipment, then
		// items.
		com.teldatia.game.protobuf.GetObjClass _mObjData = m_GiftPackageData.GetRewardObjs();

		CreateScrollElementForGiftPackage(RPSUtility.Convert.ToRoleLvCstrct(_mObjData.roleList));
        CreateScrollElementForGiftPackage(RPSUtility.Convert.ToEquipList(_mObjData.equipList));
        CreateScrollElementForGiftPackage(RPSUtility.Convert.ToItemList(_mObjData.itemList));
    }

    void CreateScrollElementForGiftPackage(System.Collections.IList iList_Data)
	{
        // The icon-created callback is empty, so reward icons get no extra setup here.
        CreateScrollElement(iList_Data, m_listSample, m_listMain, delegate (IconBase iIcon, int iID, int iSid)
        {

        });
    }

	/// <summary>
	/// For each element, clones the template under the content, fills IconRoot according to the
	/// element's runtime type, then sets the name and count text. Items use their amount;
	/// equipment, roles and any other type keep a count of 1. An element of an unmatched type still
	/// gets a row, with an empty name.
	/// </summary>
	void CreateScrollElement(System.Collections.IList iList_Data, GameObject iTemplateGO, GameObject iScrollContent, System.Action<IconBase, int, int> iIconCreateOverEvent)
	{
		for (int i = 0; i < iList_Data.Count; i++)
		{
			// 添加一個版型
			GameObject _listObj = UnityEngine.Object.Instantiate(iTemplateGO);
			Utility.AddChild(_listObj, iScrollContent);
			_listObj.SetActive(true);

			GameObject _iconRoot = GetGO(_listObj.transform, "IconRoot");

			string _itemName = string.Empty;
			int _itemCount = 1;
			object _dataModel = iList_Data[i];
			if (_dataModel is Item)
			{
				var _item = _dataModel as Item;
				_itemName = _item.Name;
				_itemCount = _item.amount;

				_iconRoot.AddComponent<CacheItemIcon_SubUI>().SetItem(_item, delegate (ItemIcon iItemIcon)
				{
					iIconCreateOverEvent(iItemIcon, _item.itemID, _item.serialID);
				});
			}
			else if (_dataModel is Equip)
			{
				var _eq = _dataModel as Equip;
				_itemName = _eq.Name;

				_iconRoot.AddComponent<CacheEquipIcon_SubUI>().SetEquip(_eq, delegate (EquipIcon iEquipIcon)
				{
					iIconCreateOverEvent(iEquipIcon, _eq.equipID, _eq.numberSerialID);
				});
			}
			else if (_dataModel is RoleMain)
			{
				var _role = _dataModel as RoleMain;
				_itemName = _role.Name;

				_iconRoot.AddComponent<CacheRoleIcon_SubUI>().SetRole(_role, delegate (RoleMainIcon iRoleIcon)
				{
					// Role icons get SetIconType_Role(false) before the shared callback runs.
					iRoleIcon.SetIconType_Role(false);
					iIconCreateOverEvent(iRoleIcon, _role.RoleMainID, _role.serialID);
				});
			}

			ExtendFunction.SetText(GetGO(_listObj.transform, "Item_Name_Text"), _itemName);
			ExtendFunction.SetText(GetGO(_listObj.transform, "NumText"), eGameText.UIPhrase.Global.multiplyOne, _itemCount);
		}
	}

	void OnBuyGiftIAP(GiftPackageNetModule.GiftPackage iGiftPackage)
	{
		Debug.Log("========購買大廳禮包金流========");
		// The loading counter is raised before buying and lowered in RequestPurchaseGiftPacket's
		// second callback; the first callback rewrites the buy-count text.
		Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
		Singleton<IAPModule>.Ins.SaveIapType(iGiftPackage.GiftInfoClz, IAPModule.eGiftFrom.LobbyGift);
		// The NTD price string is parsed with int.Parse, and the extra-amount argument is 0 for
		// gift packages.
		Singleton<IAPModule>.Ins.BuyProduct(iGiftPackage.GetIdentifier(), int.Parse(iGiftPackage.GetPrice_NTD()), 0, delegate (IapProductData iIapProductData)
		{
			Debug.Log("========BuyProduct========" + iGiftPackage.GetIdentifier());
			Singleton<GiftPackageNetModule>.Ins.RequestPurchaseGiftPacket(IAPModule.eGiftFrom.LobbyGift, iGiftPackage, iIapProductData, delegate
			{
				ExtendFunction.SetText(m_buyTextObj, iGiftPackage.GetTxt_CanBuyCount());
			}, delegate
			{
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});
		});
	}
}

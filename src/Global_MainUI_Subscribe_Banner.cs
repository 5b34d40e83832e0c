/*
 * Builds the subscription promotion panel from settings data. Start takes the subscribeID of the
 * last SubscribeData entry and looks up its full data in the IAP module. It then clones one store
 * row per exchange item and one reward row per daily-reward item change, and each row's icon, name
 * and count are filled by SetIcon. SetUIObject then wires the close, buy and "today don't show"
 * buttons and sets the static texts. The "today don't show" choice is stored in PlayerPrefs, and
 * during the newbie ceremony the buy and display buttons are hidden.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Global_MainUI_Subscribe_Banner : MainUIBase
{
    SubscribeData m_SubscribeData;
	GameObject m_StorelistMain = null;  //Item
	GameObject m_StorelistSample = null;
	GameObject m_listMain = null;
    GameObject m_listSample = null;
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

	void Start()
	{
        List<SubscribeData> _SubscriptionTabData = Singleton<SettingsModule>.Ins.GetSettingsData<SubscribeData>();
        // Uses only the last settings entry; an empty list throws here, because the index becomes
        // -1.
        m_SubscribeData = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(_SubscriptionTabData[_SubscriptionTabData.Count - 1].subscribeID);
        // Rows are built before the buttons and texts are wired, and all of this runs before
        // UIInitEnd.
        SetRewardUIContent();
        SetUIObject();
        UIInitEnd();	
	}
	void SetUIObject()
	{
        GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            OnEscKeyCalled();
        };
        GetGO("Close_Btn").GetComponent<BtnClickEvent>().InputID ="1";
		GameObject l_buySubscription = GetGO("Iap_Btn");        //購買會員點數Button
        l_buySubscription.SetActive(true);
		ExtendFunction.SetText(GetGO(l_buySubscription.transform, "Text"), GetGameText(eGameText.UIPhrase.Iap.subscription_add));
        l_buySubscription.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
			Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
			// The loading overlay stays on until the store view's creation callback turns it off.
			Singleton<LoadingViewModule>.Ins.Loading(true, true);
			Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main",
					iapUI =>
					{
						Singleton<LoadingViewModule>.Ins.Loading(false, false);
					}, true);	
        };
		
        ExtendFunction.SetText(GetGO("Display_Text"), GetGameText(eGameText.UIPhrase.Global.today_not_show));	//今日不再顯示Text
		
        //勾選今日不再顯示的Button
        GameObject _checkBtn = GetGO("Check");
        // The check mark shows only when the stored value is 1; the default 0 leaves it hidden.
        _checkBtn.SetActive(Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginSubscriptionBannerFristOpen", 0) == 1);
        GameObject _displayBtn = GetGO("Display");
        _displayBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            // Flips the check mark, saves its new state as 1 or 0, then closes the banner.
            _checkBtn.SetActive(!_checkBtn.activeSelf);
            int _check = _checkBtn.activeSelf ? 1 : 0;
            Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginSubscriptionBannerFristOpen", _check);
            OnEscKeyCalled();
        };
        _displayBtn.GetComponent<BtnClickEvent>().InputID = "1";
		if (Singleton<HomeModule>.Ins.isTeachingNewbieCeremonyOn())
        {
			l_buySubscription.SetActive(false);
            _displayBtn.SetActive(false);
        }
        //產品需求_關於訂閱Banner的修改：標題區_1、標題區_2文案變更為 「訂閱超值方案」
        ExtendFunction.SetText(GetGO("MainTittle_Text"), GetGameText(eGameText.UIPhrase.Iap.subscription_zone));            //標題區_1=>訂閱超值方案
		ExtendFunction.SetText(GetGO("SubTittle_Text"), GetGameText(eGameText.UIPhrase.Iap.subscription_member));              //標題區_2=>訂閱超值方案
        ExtendFunction.SetText(GetGO("ItemStoreBuyTxt"), GetGameText(eGameText.UIPhrase.Iap.subscription_store_item));          //Text=>限定商店
        ExtendFunction.SetText(GetGO("Bounus_Text"), GetGameText(eGameText.UIPhrase.Iap.subscription_gift));     //Text=>購買獎勵品
        ExtendFunction.SetText(GetGO("Gift_Text"), GetGameText(eGameText.UIPhrase.Iap.subscription_gift_day));                 //Text=>開始獲得每日獎勵
        ExtendFunction.SetText(GetGO("Txt_Tip"), GetGameText(eGameText.UIPhrase.Iap.subscription_value));                     //外部Text=>會員限定獎勵
	}
	private void SetRewardUIContent()
    {
        m_StorelistMain = GetGO("Store_contentCopy");
		m_StorelistSample = GetGO("Store_List");        //UIPrefab Show
        m_listMain = GetGO("contentCopy");
        m_listSample = GetGO("List");
        // Each store row is a clone of the Store_List sample placed under Store_contentCopy.
        for (int i=0;i<m_SubscribeData.exchangeStoreItem.Length;i++)
		{
			GameObject _instObj = null;
			_instObj = Instantiate(m_StorelistSample);
            Utility.AddChild(_instObj, m_StorelistMain, false);
			_instObj.SetActive(true);
			// Amount 0 makes SetIcon hide the count text for store items.
			SetIcon(m_SubscribeData.exchangeStoreItem[i], 0, _instObj);
        }
	
        //每日領取獎勵//
        List<OtherRewardData> _allOtherRewardDatas = Singleton<SettingsModule>.Ins.GetSettingsData<OtherRewardData>();
        // Collects every OtherRewardData row whose ID matches the subscription's daily reward.
        List<OtherRewardData> _rewardDatas = _allOtherRewardDatas.FindAll(idata =>
                                     { return idata.otherRewardID == m_SubscribeData.dailyReward.otherRewardID; });

        List<ItemChangeData> _itemChangeDatas = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<ItemChangeData>>(
                                            ExcelEnum.ItemChangeData.fromItemID, _rewardDatas[0].chgToObjID, true);
        for (int i = 0; i < _itemChangeDatas.Count; i++)
        {
			GameObject _instObj = null;
			_instObj = Instantiate(m_listSample);
			Utility.AddChild(_instObj, m_listMain, false);
			_instObj.SetActive(true);
            // Each daily row shows the target object of one item change with its minAmount.
            SetIcon(_itemChangeDatas[i].chgToObjID, _itemChangeDatas[i].minAmount, _instObj);
        }
	}
	/// <summary>
	/// Chooses an icon loader by the kind of ID (item, equip, gem, role or costume); each kind
	/// checks its settings data first.
	/// </summary>
	void SetIcon(int iIconID, int iAmount, GameObject iListObje)
	{
		int i_id = iIconID;
		int i_amount = iAmount;
        GameObject iIconUI = GetGO(iListObje.transform, "IconRoot");
		GameObject IconNameUI = GetGO(iListObje.transform, "Item_Name_Text");
        GameObject IconNumUI = GetGO(iListObje.transform, "NumText");
		//Icon
		string iconName = string.Empty;
		if (ExtendFunction.IsItem(i_id))
		{
			Item item = new Item(i_id, i_amount);
			if (item.ItemDataSetting == null)
			{
				Debug.LogWarning("Item=>沒有對應此ID的資料 : " + i_id);
				// A missing setting returns before the name and count text are set, so the row
				// keeps the sample's text.
				return;
			}

			iconName = item.Name;
			Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
			{
				if (iIconUI == null && iItemIcon.gameObject != null)
				{
					// If the row has no IconRoot, the icon that was loaded is destroyed instead of
					// being attached.
					UnityEngine.Object.DestroyObject(iItemIcon.gameObject);
					return;
				}
				Utility.AddChild(iItemIcon.gameObject, iIconUI, false);
			});
		}
		else if (ExtendFunction.IsEquip(i_id))
		{
			// The equip is built with amount 1, but the count text still shows iAmount.
			Equip equip = new Equip(i_id, 1);
			if (equip.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + i_id);
				return;
			}

			iconName = equip.Name;
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(equip, (iEquip, iEquipIcon) =>
			{
				if (iIconUI == null && iEquipIcon.gameObject != null)
				{
					UnityEngine.Object.DestroyObject(iEquipIcon.gameObject);
					return;
				}
				Utility.AddChild(iEquipIcon.gameObject, iIconUI, false);
			});
		}
		else if (ExtendFunction.IsGem(i_id))
		{
			Debug.LogWarning("目前無寶珠資料");
			// Gem IDs always return here, leaving the row without icon, name or count.
			return;
		}
		else if (ExtendFunction.IsRoleMain(i_id))
		{
			RoleMain roleMain = new RoleMain(i_id);
			if (roleMain.RoleDataSetting == null)
			{
				Debug.LogWarning("角色=>沒有對應此ID的資料 : " + i_id);
				return;
			}

			iconName = roleMain.RoleDataSetting.info.name;
			Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(roleMain, (iRoleMain, iRoleMainIcon) =>
			{
				if (iIconUI == null && iRoleMainIcon.gameObject != null)
				{
					UnityEngine.Object.DestroyObject(iRoleMainIcon.gameObject);
					return;
				}
				iRoleMainIcon.SetIconType_Role(false);
				// Role icons use AddChild_OnlyMe, unlike the other kinds, which use AddChild.
				Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iIconUI);
            }, false, true);
		}
		else if (ExtendFunction.IsCostumes(i_id))
		{
			Costume costume = Singleton<CostumeModule>.Ins.GetCostume(i_id);
			if (costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + i_id);
				return;
			}

			iconName = costume.CostumesDataSetting.name;
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costume, (iCostume, iCostumeIcon) =>
			{
				if (iIconUI == null && iCostumeIcon.gameObject != null)
				{
					UnityEngine.Object.DestroyObject(iCostumeIcon.gameObject);
					return;
				}
				Utility.AddChild(iCostumeIcon.gameObject, iIconUI, false);
			});
		}
		else
		{
			// Unknown kinds still reach the text setters below, with an empty name.
			Debug.LogWarning("It cant handle for setting id : " + i_id);
		}

        ExtendFunction.SetText(IconNameUI, iconName);
        ExtendFunction.SetText(IconNumUI, string.Format(GetGameText(eGameText.UIPhrase.Global.multiplyOne), iAmount));
		// The count shows only for positive amounts; zero or negative amounts hide it.
		IconNumUI.SetActive(iAmount>0);
    }
}

/*
 * Fills in one VIP tier's gift panel: the title and price texts, three purchase buttons, and one
 * reward icon for each entry in the tier's gift reward list. Init raises the shared loading
 * counter, and a matching decrease follows on each path: at once when the panel is already built,
 * at once for an empty reward list, or when the last asynchronous icon callback reports in.
 * SetBuyBtnData chooses which button is visible from the tier's buy state and the player's VIP
 * level and diamonds. Both buy buttons lead to OnBuyClick, which checks eligibility again through
 * OnCheckBuyLimitStatus before asking to spend diamonds and sending the purchase request.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class VipContent_UIView : MainUIBase
{
	////=====private=====
	GameObject m_vipGiftText;
	GameObject m_priceText;
	GameObject m_buyGiftBtn;
	GameObject m_nobuyGiftBtn;
	GameObject m_haveBuyGiftBtn;
	GameObject m_sellPriceText;
	GameObject m_giftIconSample;
	GameObject m_giftIconMain;

	/// <summary>
	/// Tier data given to Init; SetUIData, SetBuyBtnData and OnBuyClick all read it.
	/// </summary>
	Vip m_vipData;
	/// <summary>
	/// Becomes true once every reward icon has finished, so later Init calls for the same tier do
	/// not rebuild the panel.
	/// </summary>
	bool haveCreate = false;
	enum eUI
	{
		vipGift,
		price,
		sellPrice,
		buyGiftBtn,
		nobuyGiftBtn,
		haveBuyGiftBtn,
		giftIconSample,
		giftIconMain
	}

	/// <summary>
	/// Child object names indexed by eUI, so each entry must stay at the position of its enum
	/// member.
	/// </summary>
	string[] str_obj = {
		"vipGiftText",
		"ListTitle_Text",
		"SpecialOfferNum_Text",
		"SpecialMoney",
		"nobuyGiftBtn",
		"havebuyGiftBtn",
		"iconSample",
		"iconContent"
	};

	public VipContent_UIView()
	{
	}

	public override void OnCreateUISend(params object[] iObject)
	{
	}

	public override void OnEscKeyCalled()
	{
	}

	public override void OnDirectlyCloseThisUI()
	{
		Destroy(gameObject);
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
	{
	}

	/// <summary>
	/// 初始化 以VIP資料string 初始化顯示方式
	/// </summary>
	/// <param name="iVipData"></param>
	public void Init(Vip iVipData)
	{
		// Raised before the early return so that both paths end with one matching
		// LoadingCount_Sub.
		Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
		if (haveCreate == true)
		{
			Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			return;
		}
		m_vipData = iVipData;
		SetUIData();
		SetBuyBtnData();
	}

	#region Set UI Data
	/// <summary>
	/// 初始化 以VIP資料string 初始化顯示方式
	/// </summary>
	void SetUIData()
	{
		m_vipGiftText = GetGO(str_obj[(int)eUI.vipGift]);//V9禮包
		ExtendFunction.SetText(m_vipGiftText, string.Format(GetGameText(eGameText.UIPhrase.VipHonor.vipGift), m_vipData.vipName));
		m_priceText = GetGO(str_obj[(int)eUI.price]);//買幾鑽石
		ExtendFunction.SetText(m_priceText, m_vipData.price + "");
		m_buyGiftBtn = GetGO(str_obj[(int)eUI.buyGiftBtn]);
		m_nobuyGiftBtn = GetGO(str_obj[(int)eUI.nobuyGiftBtn]);
		m_haveBuyGiftBtn = GetGO(str_obj[(int)eUI.haveBuyGiftBtn]);
		// The sale-price text is looked up inside the buy button, not the whole view.
		m_sellPriceText = GetGO(m_buyGiftBtn.transform, str_obj[(int)eUI.sellPrice]);
		ExtendFunction.SetText(m_sellPriceText, m_vipData.sellPrice + "");// 特價價格

		// Both buy buttons pass the tier's vipLV as the custom object, which reaches OnBuyClick as
		// iVipGiftID.
		m_buyGiftBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(m_vipData.vipLV, (OnBuyClick));
		m_nobuyGiftBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(m_vipData.vipLV, (OnBuyClick));
		// The already-bought button only plays a failure sound.
		m_haveBuyGiftBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
		{
			Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail");
		};

		//_icon碰撞框
		m_giftIconMain = GetGO(GetGO("icon_mask").transform, str_obj[(int)eUI.giftIconMain]);
		//_icon母體
		m_giftIconSample = GetGO(GetGO("icon_mask").transform, str_obj[(int)eUI.giftIconSample]);

		ExtendFunction.SetText(GetGO(m_buyGiftBtn.transform, "SpecialOfferTitle_Text"), GetGameText(eGameText.UIPhrase.VipHonor.buyNow));
		ExtendFunction.SetText(GetGO(m_buyGiftBtn.transform, str_obj[(int)eUI.sellPrice]), m_vipData.sellPrice + "");
		ExtendFunction.SetText(GetGO(GetGO(m_buyGiftBtn.transform, "InTeam_status").transform, "open_text"), GetGameText(eGameText.UIPhrase.VipHonor.special));
		ExtendFunction.SetText(GetGO(m_nobuyGiftBtn.transform, "btnText"), GetGameText(eGameText.UIPhrase.VipHonor.buyNow));
		ExtendFunction.SetText(GetGO(m_nobuyGiftBtn.transform, str_obj[(int)eUI.sellPrice]), m_vipData.sellPrice + "");
		ExtendFunction.SetText(GetGO(GetGO(m_nobuyGiftBtn.transform, "InTeam_status").transform, "open_text"), GetGameText(eGameText.UIPhrase.VipHonor.special));
		ExtendFunction.SetText(GetGO(m_haveBuyGiftBtn.transform, "btnText"), GetGameText(eGameText.UIPhrase.VipHonor.haveBuy));

		// Counts finished icons across asynchronous callbacks; a null vipGiftReward yields an
		// empty list instead of a settings lookup.
		int iconNum = 0;
		List<OtherRewardData> _giflist = m_vipData.vipGiftReward == null ? new List<OtherRewardData>() :
						Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(
									ExcelEnum.OtherRewardData.otherRewardID,
									m_vipData.vipGiftReward.otherRewardID);


		m_giftIconMain.transform.localPosition = Vector3.zero;
		// With no rewards no icon callback will ever run, so loading has to be finished here.
		if (_giflist.Count == 0)
		{
			haveCreate = true;
			Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
		}
		for (int i = 0; i < _giflist.Count; i++)
		{
			GameObject g = Instantiate(m_giftIconSample);
			Utility.AddChild(g.gameObject, m_giftIconMain);
			// A per-iteration copy of the index for the closure given to SetIcon.
			int j = i;

			GameObject _icon = g.transform.Find("IconRoot").gameObject;

			// For example, with 3 rewards the third completed callback brings iconNum to 3, which
			// equals Count, so the panel is marked built and loading is released.
			SetIcon(_giflist[j], j, _icon, () =>
			{
				iconNum++;
				if (_giflist.Count == iconNum)
				{
					haveCreate = true;
					Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
				}
			});
			g.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// 創建 Icon
	/// </summary>
	/// <param name="iRewardData"></param>
	/// <param name="num"></param>
	/// <param name="iIconUI"></param>
	void SetIcon(OtherRewardData iRewardData, int num, GameObject iIconUI, System.Action callBack)
	{
		// Branches on the kind of the reward's object ID. Each branch, including missing data and
		// unsupported kinds, calls callBack either directly or from the icon module's completion
		// callback, so SetUIData's counter can reach the list size.
		if (iRewardData.chgToObjID.IsItem())
		{
			Item _item = new Item(iRewardData.chgToObjID, iRewardData.maxAmount);
			if (_item.ItemDataSetting == null)
			{
				Debug.LogWarning("Item=>沒有對應此ID的資料 : " + iRewardData.chgToObjID);
				callBack.Invoke();
				return;
			}

			Singleton<GlobalIconModule>.Ins.GetItemIcon(_item,
						(iItem, iItemIcon) =>
						{
							// Item icons show the reward's maxAmount as their count.
							iItemIcon.SetNum(_item.amount);
							Utility.AddChild(iItemIcon.gameObject, iIconUI);
							callBack.Invoke();
						});
		}

		else if (iRewardData.chgToObjID.IsEquip())
		{
			Equip _equip = new Equip(iRewardData.chgToObjID);
			if (_equip.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + iRewardData.chgToObjID);
				callBack.Invoke();
				return;
			}

			Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip,
					(iEquip, iEquipIcon) =>
					{
						Utility.AddChild(iEquipIcon.gameObject, iIconUI);
						callBack.Invoke();
					});
		}

		else if (iRewardData.chgToObjID.IsGem())
		{
			Debug.LogWarning("目前無寶珠資料");
			callBack.Invoke();
		}

		else if (iRewardData.chgToObjID.IsRoleMain())
		{
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
			callBack.Invoke();
		}

		else if (iRewardData.chgToObjID.IsCostumes())
		{
			Costume _costume = Singleton<CostumeModule>.Ins.GetCostume(iRewardData.chgToObjID);
			if (_costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + iRewardData.chgToObjID);
				callBack.Invoke();
				return;
			}
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume,
					(iCostume, iEquipIcon) =>
					{
						Utility.AddChild(iEquipIcon.gameObject, iIconUI);
						callBack.Invoke();
					});
		}

		else
		{
			Debug.LogWarning("It cant handle for setting id : " + iRewardData.chgToObjID);
			callBack.Invoke();
		}
	}

	/// <summary>
	/// 設定買 進不用買 不是VIP不能按
	/// </summary>
	void SetBuyBtnData()
	{
		// Without a gift reward the button visibility is left unchanged.
		if (m_vipData.vipGiftReward == null)
			return;

		if (m_vipData.buyState == (int)eVipGiftStatus.canBuy)
		{
			// The button that cannot be used still routes to OnBuyClick, so pressing it shows the
			// reason through the status check.
			if (Singleton<PlayerModule>.Ins.vip >= m_vipData.vipLV &&
				Singleton<PlayerModule>.Ins.diamond.amount >= m_vipData.sellPrice)
			{//購買狀態是否為VIP or 是否有足夠鑽石
				m_buyGiftBtn.SetActive(true);
				m_nobuyGiftBtn.SetActive(false);
				m_haveBuyGiftBtn.SetActive(false);
			}
			else
			{
				m_buyGiftBtn.SetActive(false);
				m_nobuyGiftBtn.SetActive(true);
				m_haveBuyGiftBtn.SetActive(false);
			}
		}
		else if (m_vipData.buyState == (int)eVipGiftStatus.haveBuy)
		{
			m_buyGiftBtn.SetActive(false);
			m_nobuyGiftBtn.SetActive(false);
			m_haveBuyGiftBtn.SetActive(true);
		}
	}

	/// <summary>
	/// 購買買
	/// </summary>
	/// <param name="iBtnStatus"></param>
	/// <param name="iVipGiftID"></param>
	void OnBuyClick(bool iBtnStatus, int iVipGiftID)
	{
		// Status codes come from OnCheckBuyLimitStatus: 0 means the gift can be bought, 2 means
		// the VIP level is too low, and 3 means diamonds are short.
		switch (OnCheckBuyLimitStatus())
		{
			case 0://可買
				Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, m_vipData.sellPrice,
							() =>
							{
								Singleton<LoadingViewModule>.Ins.Loading(true);
								Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
								// Gets SetBuyBtnData, which refreshes the buttons, and a callback
								// that hides the loading overlay.
								Singleton<VipNetWorkModule>.Ins.RequestBuyVipGiftPacket(iVipGiftID, SetBuyBtnData,
										() => { Singleton<LoadingViewModule>.Ins.Loading(false); }); //購買
							});
				break;

			case 2:
				Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail");
				Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_vip_not_enough));
				break;

			case 3://鑽石不足
				Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
				break;
		}
	}

	/// <summary>
	/// 確認是否能購買此禮包 return 購買狀態碼
	/// </summary>
	/// <returns></returns>
	int OnCheckBuyLimitStatus()
	{
		// The VIP level is checked first. A player at VIP 5 looking at a tier-6 gift gets 2
		// whatever their diamonds. At VIP 7 with 50 diamonds and a price of 100 they get 3.
		int _status = 0;

		if (Singleton<PlayerModule>.Ins.vip >= m_vipData.vipLV)
		{   //判斷是不是VIP
			if (Singleton<PlayerModule>.Ins.diamond.amount < m_vipData.sellPrice)
			{   //判斷有沒有足夠鑽石
				_status = 3;
			}
			else
			{
				_status = 0;//可買
			}
		}
		else
		{
			_status = 2;//不是這個VIP等級
		}
		return _status;
	}

	#endregion
}

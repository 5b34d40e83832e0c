/*
 * Builds one store entry row from a Store record. Init stores the record and calls SetUIData,
 * which picks the limited or the plain layout, looks up that layout's child objects into
 * m_scrollRectObj, then fills in the name and icon, the price or ad text and the promo. It ends
 * with updateNowBuyCount, which sets the sold-out state and the remaining count, and binds the buy
 * button to OnOpenBuyDetailClick. Ad entries (shelfType 1) play an ad and then request the reward.
 * Other entries open a purchase-detail view, with m_canPressBtn blocking a second open while one
 * is pending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreContent_UIView : MainUIBase
{
	private enum eScrollRectContent
	{
		itemName,
		itemIcon,
		buyBtn,
		price,
		buyTime,
		buyTimeText,
		buyLimit,
		moneyTypeIcon,
		soldOutBtn,
		limitImage,
		buyCdOffBtn
	}

	private enum eAdType
	{
		notAd,
		isAd
	}

	/// <summary>
	/// Child object names, looked up in this order by GetGOs, so each position matches the
	/// eScrollRectContent entry at the same index. The code below uses the numeric indexes
	/// directly, so reordering this array changes which object each index refers to.
	/// </summary>
	private string[] str_scrollRectContent = new string[]
	{
		"List_Text1",
		"Icon_root",
		"btn_on",
		"btn_Text",
		"number_Text2",
		"number_Text1",
		"List_Text2",
		"btn_root",
		"btn_off",
		"Image",
		"btncd_off"
	};

	private GameObject[] m_scrollRectObj;

	private Store m_store;

	public int m_storeNum;

	public int m_level;

	public int m_levelLimitType;

	/// <summary>
	/// Set while a purchase-detail view is being created and cleared in its callback. While it is
	/// true, further non-ad clicks are ignored.
	/// </summary>
	private bool m_canPressBtn;

	private int isAdRewardState = -1;

	private Action doSetAction;

	public override void OnCreateUISend(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassType = null, params object[] iObject)
	{
	}

	public override void OnEscKeyCalled()
	{
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnDirectlyCloseThisUI()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Start()
	{
	}

	public void Init(Store iStore, int iStoreNum, int iStoreListNum)
	{
		m_store = iStore;
		m_storeNum = iStoreNum;
		SetUIData();
	}

	private void SetUIData()
	{
		GameObject limitRoot = GetGO("List_Limit");
		GameObject noneRoot = GetGO("List_None");
		limitRoot.SetActive(false);
		noneRoot.SetActive(false);
		// Any condition without "-1" uses the limited layout with a requirement caption. A "-1"
		// condition uses the plain layout, which has no caption.
		if (!m_store.condition.Contains("-1"))
		{
			limitRoot.SetActive(true);
			m_scrollRectObj = GetGOs(limitRoot.transform, str_scrollRectContent);
			GameObject limitTextObj = GetGO(limitRoot.transform, "Limit_Text");
			string limitText = string.Empty;
			limitTextObj.SetActive(true);
			// A promo text other than "-1" replaces the caption that would otherwise be built from
			// the condition.
			if (!m_store.limitPromo.Contains("-1"))
			{
				limitText = m_store.limitPromo;
			}
			else
			{
				// Takes the text after the first "." as the level number; for example, "vip.3"
				// gives 3. With no "." present, IndexOf returns -1, so the whole string is parsed.
				// If the condition matches none of the keywords below, the caption stays empty.
				string levelString = m_store.condition.Substring(m_store.condition.IndexOf(".") + 1);
				m_level = int.Parse(levelString);
				if (m_store.condition.Contains("vip"))
				{
					limitTextObj.SetActive(RPS_ProjectSettings.Get_VipState);
					limitText = string.Format(GetGameText(eGameText.UIPhrase.Global.vip_text), m_level);
				}
				else if (m_store.condition.Contains("player"))
				{
					limitText = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), m_level);
				}
				else if (m_store.condition.Contains("rank"))
				{
					List<WorldBossRankData> rankList = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossRankData>();
					// Indexes past the end of the rank table are clamped to the last row.
					int rankIndex = m_level;
					if (rankIndex >= rankList.Count)
					{
						rankIndex = rankList.Count - 1;
					}
					string worldBossRankName = Singleton<SettingsModule>.Ins.GetSettingsData<WorldBossRankData>()[rankIndex].worldBossRankName;
					limitText = worldBossRankName;
				}
				else if (m_store.condition.Contains("sub"))
				{
					SubscribeData subscribeData = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(m_level);
					limitText = subscribeData.subscribeTitle;
				}
			}
			ExtendFunction.SetText(limitTextObj, limitText);
		}
		else
		{
			noneRoot.SetActive(true);
			m_scrollRectObj = GetGOs(GetGO("List_None").transform, str_scrollRectContent);
		}
		// SetIcon also writes the name into index 0, so index 0 must already be populated.
		SetIcon(m_store, m_scrollRectObj[1]);
		string iGameText = GetGameText(eGameText.UIPhrase.Store.haveBuy);
		string priceText = m_store.price.ToString();
		GameObject redPoint = GetGO(m_scrollRectObj[2].transform, "redPoint");
		GameObject cdText = GetGO(m_scrollRectObj[2].transform, "btn_cdText");
		GameObject adImage = GetGO(m_scrollRectObj[2].transform, "Img_Ad");
		// Ad entries show "free" text in place of a price, turn on the red point, the ad image and
		// the cd text, and clear any currency icon already placed in index 7.
		if (m_store.shelfType == 1)
		{
			iGameText = GetGameText(eGameText.UIPhrase.Store.adLook);
			priceText = GetGameText(eGameText.UIPhrase.Store.freeGet);
			m_scrollRectObj[3].SetActive(false);
			cdText.SetActive(true);
			redPoint.SetActive(true);
			adImage.SetActive(true);
			m_scrollRectObj[2].SetActive(true);
			m_scrollRectObj[10].SetActive(false);
			if (m_scrollRectObj[7] != null)
			{
				for (int i = 0; i < m_scrollRectObj[7].transform.childCount; i++)
				{
					UnityEngine.Object.Destroy(m_scrollRectObj[7].transform.GetChild(i).gameObject);
				}
			}
		}
		else
		{
			m_scrollRectObj[3].SetActive(true);
			cdText.SetActive(false);
			redPoint.SetActive(false);
			adImage.SetActive(false);
			string uiAssetID = Singleton<ItemModule>.Ins.GetItem(m_store.currencyType).ItemDataSetting.uiAssetID;
			// "-1" or null means the currency has no icon prefab to create.
			if (uiAssetID != "-1" && uiAssetID != null)
			{
				Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(uiAssetID, delegate(GameObject iCreatePrefabGObj)
				{
					// The prefab arrives asynchronously. If the target slot has been destroyed by
					// then, the new object is destroyed instead of being attached.
					if (m_scrollRectObj[7] == null && iCreatePrefabGObj != null)
					{
						UnityEngine.Object.DestroyObject(iCreatePrefabGObj);
					}
					else
					{
						Utility.AddChild_OnlyMe(iCreatePrefabGObj, m_scrollRectObj[7]);
					}
				});
			}
		}
		ExtendFunction.SetText(m_scrollRectObj[5], iGameText);
		ExtendFunction.SetText(m_scrollRectObj[3], priceText);
		ExtendFunction.SetText(cdText, priceText);
		if (!m_store.productPromo.Contains("-1"))
		{
			m_scrollRectObj[9].SetActive(true);
			m_scrollRectObj[6].SetActive(true);
			ExtendFunction.SetText(m_scrollRectObj[6], Utility.GetTextByNewLineSymbol(m_store.productPromo));
		}
		else
		{
			m_scrollRectObj[9].SetActive(false);
			m_scrollRectObj[6].SetActive(false);
		}
		// The button component is added here if missing because updateNowBuyCount reads it with
		// GetComponent and binds the click handler to it.
		if (m_scrollRectObj[2].GetComponent<BtnClickEvent>() == null)
		{
			m_scrollRectObj[2].AddComponent<BtnClickEvent>();
		}
		updateNowBuyCount(m_store);
	}

	/// <summary>
	/// Chooses an icon loader by the ID's category: item, equip or costume. The icon is attached in
	/// a callback, and only if the target slot still exists. Gem and role IDs, and records with no
	/// data, return early, so the name text is left untouched. An unrecognized ID logs a warning
	/// and sets an empty name.
	/// </summary>
	private void SetIcon(Store iStoreData, GameObject iIconUI)
	{
		int itemID = iStoreData.itemID;
		string iName = string.Empty;
		if (ExtendFunction.IsItem(itemID))
		{
			Item _data = new Item(itemID, iStoreData.itemSet);
			if (_data.ItemDataSetting == null)
			{
				Debug.LogWarning("Item" + "=>" + "沒有對應此ID的資料" + " : " + itemID);
				return;
			}
			iName = _data.ItemDataSetting.name;
			Singleton<GlobalIconModule>.Ins.GetItemIcon(_data, delegate(Item iItem, ItemIcon iItemIcon)
			{
				if (iIconUI == null && iItemIcon.gameObject != null)
				{
					UnityEngine.Object.DestroyObject(iItemIcon.gameObject);
				}
				else
				{
					// Only item icons show a stack amount.
					iItemIcon.SetNum(_data.amount);
					iItemIcon.Set_FateStatus(Singleton<RoleMainModule>.Ins.IsShowFateTip(_data));
					Utility.AddChild_OnlyMe(iItemIcon.gameObject, iIconUI);
				}
			});
		}
		else if (ExtendFunction.IsEquip(itemID))
		{
			Equip _equip = new Equip(itemID, 1);
			if (_equip.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備" + "=>" + "沒有對應此ID的資料" + " : " + itemID);
				return;
			}
			iName = _equip.EquipDataSetting.name;
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, delegate(Equip iEquip, EquipIcon iEquipIcon)
			{
				if (iIconUI == null && iEquipIcon.gameObject != null)
				{
					UnityEngine.Object.DestroyObject(iEquipIcon.gameObject);
				}
				else
				{
					iEquipIcon.Set_FateStatus(Singleton<RoleMainModule>.Ins.IsShowFateTip(_equip));
					Utility.AddChild_OnlyMe(iEquipIcon.gameObject, iIconUI);
				}
			});
		}
		else if (ExtendFunction.IsGem(itemID))
		{
			Debug.LogWarning("目前無寶珠資料");
			return;
		}
		else if (ExtendFunction.IsRoleMain(itemID))
		{
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
			return;
		}
		else if (ExtendFunction.IsCostumes(itemID))
		{
			Costume costume = Singleton<CostumeModule>.Ins.GetCostume(itemID);
			if (costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝" + "=>" + "沒有對應此ID的資料" + " : " + itemID);
				return;
			}
			iName = costume.CostumesDataSetting.name;
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costume, delegate(Costume iCostume, CostumeIcon iCostumeIcon)
			{
				if (iIconUI == null && iCostumeIcon.gameObject != null)
				{
					UnityEngine.Object.DestroyObject(iCostumeIcon.gameObject);
				}
				else
				{
					Utility.AddChild_OnlyMe(iCostumeIcon.gameObject, iIconUI);
				}
			});
		}
		else
		{
			Debug.LogWarning("沒有對應此ID的資料" + " : " + itemID);
		}
		ExtendFunction.SetText(m_scrollRectObj[0], iName);
	}

	/// <summary>
	/// Also called after an ad reward succeeds, to redraw the same row from the given record.
	/// </summary>
	public void updateNowBuyCount(Store iStore)
	{
		m_store = iStore;
		// Sold out only when the two counts are exactly equal.
		bool isSoldOut = m_store.nowBuyCount == m_store.maxBuyCount;
		m_scrollRectObj[2].SetActive(!isSoldOut);
		m_scrollRectObj[8].SetActive(isSoldOut);
		m_scrollRectObj[2].GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(m_store, OnOpenBuyDetailClick);
		// A maxBuyCount of -1 means no purchase limit, so both counter texts are hidden.
		if (m_store.maxBuyCount == -1)
		{
			m_scrollRectObj[4].SetActive(false);
			m_scrollRectObj[5].SetActive(false);
			return;
		}
		// For example, max 5 and bought 2 gives a remaining count of 3, which is shown through the
		// fraction format with 3 and 5.
		int remainCount = m_store.maxBuyCount - m_store.nowBuyCount;
		m_scrollRectObj[4].SetActive(true);
		m_scrollRectObj[5].SetActive(true);
		ExtendFunction.SetText(m_scrollRectObj[4], string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), remainCount, m_store.maxBuyCount));
		if (isSoldOut)
		{
			// Wraps the current counter texts in the dark-purple color format when the entry is
			// sold out.
			string countText = string.Format(GetGameText(eGameText.UIPhrase.TextColor.PurpleDark), m_scrollRectObj[4].GetComponent<Text>().text);
			string labelText = string.Format(GetGameText(eGameText.UIPhrase.TextColor.PurpleDark), m_scrollRectObj[5].GetComponent<Text>().text);
			ExtendFunction.SetText(m_scrollRectObj[4], countText);
			ExtendFunction.SetText(m_scrollRectObj[5], labelText);
		}
		string iGameText = GetGameText(eGameText.UIPhrase.Store.soldOut);
		if (m_store.shelfType == 1)
		{
			iGameText = GetGameText(eGameText.UIPhrase.Store.finish);
			if (isSoldOut)
			{
				// When an ad entry is used up, the stored "isAdCdTime" preference is set to "0".
				Singleton<PlayerPrefsModule>.Ins.SetString("isAdCdTime", "0", true);
			}
		}
		ExtendFunction.SetText(GetGO(m_scrollRectObj[8].transform, "SoldOut_Text"), iGameText);
	}

	private void OnOpenBuyDetailClick(bool iBool, Store iStore)
	{
		if (iStore.shelfType == 1)
		{
			Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
			// The reward packet is requested only after the ad callback fires. On success the row
			// is redrawn; on failure the loading view is hidden.
			Singleton<AdModule>.Ins.Request_StoreAdReward(delegate
			{
				Debug.Log("=============廣告看完準備發封包=============");
				Singleton<StoreNetWorkModule>.Ins.RequestGetCFRewardPacket(iStore.storeID, iStore.productSID, delegate
				{
					updateNowBuyCount(iStore);
				}, delegate
				{
					Singleton<LoadingViewModule>.Ins.Loading(false);
				});
			});
		}
		else
		{
			// The return blocks repeated clicks until the detail view's creation callback resets
			// the flag.
			if (m_canPressBtn)
			{
				return;
			}
			Singleton<LoadingViewModule>.Ins.Loading();
			m_canPressBtn = true;
			Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
			// The callback clears the click guard and hides the loading view that was shown above.
			// The store record and this row are passed to the new view.
			Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<StoreBuyDetail_UIView>("Store_MessageBox", delegate(StoreBuyDetail_UIView sd)
			{
				m_canPressBtn = false;
				Singleton<LoadingViewModule>.Ins.Loading(false);
			}, iStore, this);
		}
	}
}

/*
 * Shows a scrollable list of whole-server contribution-point reward tiers and lets the player
 * claim them one at a time or all at once. Start resolves the scene objects and fills the static
 * texts, then SetList reads the tier list from DragonModule, asking the server first when the
 * cached list is empty. It then builds a LoopVerticalScrollRect that calls OnListUpdate for each
 * visible row. SetListContent draws a row: it rebuilds the reward icons and calls SetInfo for
 * progress and button state. After a claim, UpdateListContent redraws only the rows on screen and
 * refreshes the claim-all button and the home-page red dot.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public class DragonList_Allserver_UIView : MainUIBase
{
	private GameObject m_listSampleObj;
	private GameObject m_allReceiveBtn;
	/// <summary>
	/// Read from the DragonContributePoint setting. OnGetClick compares the amount of item
	/// 200000020 against it before allowing any exchange, and the tip text shows it.
	/// </summary>
	private int limit_value;
	
	private GameObject m_listScrollRect;
	private LoopVerticalScrollRect m_loop_ListElmt;

	private List<WholeServerCPExchangeClass> m_wholeServerCPExchangeClassList;
	/// <summary>
	/// Child names inside a list cell, indexed by eAllserverRewardList, so the array order must
	/// match the enum values.
	/// </summary>
	private string[] str_listContent = new string[]
	{
		"GetIconConnet",
		"GetIconSample",
		"Btn_receive",
		"Recieved"
	};

	/// <summary>
	/// Child names indexed by eReceiveBtn. They are shared by every row's receive button and by the
	/// claim-all button, so both prefabs need the same three children.
	/// </summary>
	private string[] str_arBtnContent = new string[]
	{
		"Btn_On",
		"Btn_Off",
		"Globle_tip"
	};
	
	private enum eAllserverRewardList
	{
		iconListMain = 0,
		iconListSample = 1,
		receiveBtn = 2,
		finishBtn = 3,
	}
	
	private enum eReceiveBtn
	{
		btnOn = 0,
		btnOff = 1,
		redDot = 2,
	}
	
	#region MainUIBase
	public override void OnCreateUISend(params object[] iObject)
	{

	}
	
	public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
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

	}
	#endregion

	#region Function
	
	private void Start()
	{
		// SetUIObject must run first. SetList's path, including SetAllReceiveBtn, uses
		// m_listScrollRect, m_listSampleObj and m_allReceiveBtn, which would still be null
		// otherwise.
		SetUIObject();
		SetList();
	}
	
	private void SetUIObject()
	{
		m_listScrollRect = GetGO("Rank_List1");
		m_listSampleObj = GetGO("Ranking_ListCopy");
		m_allReceiveBtn = GetGO("Btn_Get");
		limit_value = GetOtherSettingValue(eOtherSettings.DragonContributePoint);
		
		ExtendFunction.SetText(GetGO(m_allReceiveBtn.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.all_receive));
		string tLimitTextStr = string.Format(GetGameText(eGameText.UIPhrase.DragonTreasure.get_limit), limit_value);
		
		ExtendFunction.SetText(GetGO(GetGO("TipImage").transform, "TipText"), tLimitTextStr);
		ExtendFunction.SetText(GetGO(GetGO("Info").transform, "Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.all_reward_value));
		GameObject tValueTextObj = GetGO(GetGO(GetGO("Info").transform, "ValueObj").transform, "ValueText");
		// Shows the current amount of item 200000020, the same amount OnGetClick checks against
		// limit_value. It is set only here.
		ExtendFunction.SetText(tValueTextObj, Singleton<ItemModule>.Ins.GetItem(200000020).amount.ToString());
	}

	private void SetList()
	{
		// An empty cached list is taken as not yet loaded. The alpha loading overlay stays up
		// until the server callback has built the scroll.
		if (Singleton<DragonModule>.Ins.GetWholeServerCPExchangeList().Count <= 0)
		{
			Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
			Singleton<DragonNetWorkModule>.Ins.RequestWholeServerCPList(()=>
			{
				SetLoopVerticalScrollRect();
				Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
			});
		}
		else
		{
			SetLoopVerticalScrollRect();
		}
	}

	private void SetLoopVerticalScrollRect()
	{
		m_wholeServerCPExchangeClassList = Singleton<DragonModule>.Ins.GetWholeServerCPExchangeList();
		// The loop scroll component is added at runtime. The sample object is the cell template,
		// and OnListUpdate is the per-cell fill callback.
		m_loop_ListElmt = m_listScrollRect.AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(m_listSampleObj, OnListUpdate);

		OnRefillScroll(m_wholeServerCPExchangeClassList);
	}

	private void OnListUpdate(Transform iElmtTrans, int iScrollIdx)
	{
		// The index check skips cells the scroll asks for beyond the data count, leaving them
		// untouched.
		if (iElmtTrans.gameObject != null && m_wholeServerCPExchangeClassList.Count > iScrollIdx)
		{
			if (!iElmtTrans.gameObject.activeSelf)
			{
				iElmtTrans.gameObject.SetActive(true);
			}

			SetListContent(iElmtTrans.gameObject, m_wholeServerCPExchangeClassList[iScrollIdx]);
		}
	}
	
	private void OnRefillScroll(List<WholeServerCPExchangeClass> iWholeServerCPExchangeClassList)
	{
		m_wholeServerCPExchangeClassList = iWholeServerCPExchangeClassList;
		// totalCount sets how many data indices exist. RefillCells then rebuilds the visible
		// cells, calling OnListUpdate for each.
		m_loop_ListElmt.totalCount = iWholeServerCPExchangeClassList.Count;
		m_loop_ListElmt.RefillCells();
	}
	
	private void SetListContent(GameObject iObj, WholeServerCPExchangeClass iWholeServerCPExchangeClassData)
	{
		SetInfo(iWholeServerCPExchangeClassData, iObj);
		GameObject tIconListMainObj = iObj.transform.Find(str_listContent[(int) eAllserverRewardList.iconListMain]).gameObject;
		GameObject tIconListSampleObj = iObj.transform.Find(str_listContent[(int) eAllserverRewardList.iconListSample]).gameObject;
		// Cells are reused for different tiers, so earlier icons are removed first. Unity's
		// Destroy takes effect at the end of the frame, so childCount does not shrink while this
		// loop runs.
		for(int i = 0; i < tIconListMainObj.transform.childCount; ++i)
		{
			GameObject tChildObj = tIconListMainObj.transform.GetChild(i).gameObject;
			GameObject.Destroy(tChildObj);
		}
		
		// One clone of the sample is made per exchangeList entry. SetIcon then fills it from that
		// entry's first reward only.
		for (int i = 0; i < iWholeServerCPExchangeClassData.exchangeList.Count; ++i)
		{
			GameObject tCloneItem = null;
			tCloneItem = GameObject.Instantiate<GameObject>(tIconListSampleObj);
			Utility.AddChild(tCloneItem, tIconListMainObj);
			tCloneItem.SetActive(true);
			
			GameObject tIconRootObj = GetGO(tCloneItem.transform, "IconRoot");
			SetIcon(iWholeServerCPExchangeClassData.exchangeList[i], tIconRootObj);
		}
		// This runs for every row drawn, so the claim-all button and red dot are re-evaluated on
		// each refill.
		SetAllReceiveBtn();
	}

	private void SetInfo(WholeServerCPExchangeClass iData, GameObject iObj)
	{
		//way Title_text
		GameObject tCPObj = iObj.transform.Find("Titlemission").gameObject;
		ExtendFunction.SetText(GetGO(tCPObj.transform, "Text_titlemission"), string.Format(GetGameText(eGameText.UIPhrase.DragonTreasure.all_limit), iData.targetContributePoint));
		
		//full amount
		GameObject tNumObj = iObj.transform.Find("Num").gameObject;
		// Caps the shown progress at the target. For example, a total of 1500 against 1000 shows
		// "1000" and "/1000", while a total of 600 shows "600".
		int shownContributePoint = Singleton<DragonModule>.Ins.m_wholeServerTotalCP >= iData.targetContributePoint ? iData.targetContributePoint : Singleton<DragonModule>.Ins.m_wholeServerTotalCP;
		ExtendFunction.SetText(GetGO(tNumObj.transform, "Num1"), shownContributePoint.ToString());
		ExtendFunction.SetText(GetGO(tNumObj.transform, "Num2"), GetGameText(eGameText.UIPhrase.Global.Slash) + iData.targetContributePoint);
		
		//Status
		GameObject tReceiveBtn = iObj.transform.Find(str_listContent[(int) eAllserverRewardList.receiveBtn]).gameObject;
		ExtendFunction.SetText(GetGO(tReceiveBtn.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.Mail.receive));
      
		bool tViewStatus = (Singleton<DragonModule>.Ins.m_wholeServerTotalCP >= iData.targetContributePoint) ? true : false;
		
		GameObject tOn = GetGO(tReceiveBtn.transform, str_arBtnContent[(int) eReceiveBtn.btnOn]);
		GameObject tOff = GetGO(tReceiveBtn.transform, str_arBtnContent[(int) eReceiveBtn.btnOff]);

		// isExchanged 0 shows the receive button, with On or Off chosen by whether the server
		// total reached the target. Any other value hides the button and shows the finish object.
		if (iData.isExchanged == 0)
		{
			iObj.transform.Find(str_listContent[(int) eAllserverRewardList.finishBtn]).gameObject.SetActive(false);
			
			tReceiveBtn.SetActive(true);
			tOn.SetActive(tViewStatus);
			tOff.SetActive(!tViewStatus);
			GetGO(tReceiveBtn.transform, str_arBtnContent[(int) eReceiveBtn.redDot]).SetActive(tViewStatus);
		}
		else
		{
			iObj.transform.Find(str_listContent[(int) eAllserverRewardList.finishBtn]).gameObject.SetActive(true);
			
			tReceiveBtn.gameObject.SetActive(false);
		}
		
		// Cells are reused, so the click component is added only once but rebound each time to the
		// current row's data. Both On and Off route to OnGetClick, which re-checks the conditions
		// and shows a hint when they fail.
		if (tOn.GetComponent<BtnClickEvent>() == null)
		{
			tOn.AddComponent<BtnClickEvent>();
		}
		tOn.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iData, OnGetClick);
		
		if (tOff.GetComponent<BtnClickEvent>() == null)
		{
			tOff.AddComponent<BtnClickEvent>();
		}
		tOff.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iData, OnGetClick);
	}

	//生成Icon
	private void SetIcon(GetObjClass _data, GameObject _iconObj)
	{
		// iIndex stays 0, so only the first element of the first non-empty list is shown. The
		// order checked is items, equipment, gems, roles, then costumes.
		int iIndex = 0;
		//物品
		if (_data.itemList.Count > 0) 
		{
			ItemClass tItem = _data.itemList[iIndex];
			Item _item = new Item(tItem.itemID, tItem.itemAmount);
			// Without config data for the ID, a warning is logged and the clone stays without an
			// icon.
			if (_item.ItemDataSetting == null)
			{
				Debug.LogWarning("Item=>沒有對應此ID的資料 : " + tItem.itemID);
				return;
			}
			Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, delegate(Item iItem, ItemIcon iItemIcon)
			{
				iItemIcon.SetNum(_item.amount);
				// The icon arrives through a callback. If the target root was destroyed in the
				// meantime, for example by a row redraw, Unity's null check is true and the icon
				// is destroyed rather than left parentless.
				if (_iconObj != null)
				{
					Utility.AddChild_OnlyMe(iItemIcon.gameObject, _iconObj);
				}
				else
				{
					GameObject.Destroy(iItemIcon.gameObject);
				}
			});
		}
		//裝備
		else if (_data.equipList.Count > 0)
		{
			EquipClass tEquip = _data.equipList[iIndex];
			Equip _equip = new Equip(tEquip.equipID, tEquip.equipSid, tEquip.equipLV, tEquip.roleSid);
			if (_equip.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + tEquip.equipID);
				return;
			}
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, delegate(Equip iEquip, EquipIcon iEquipIcon)
			{
				if (_iconObj != null)
				{
					Utility.AddChild_OnlyMe(iEquipIcon.gameObject, _iconObj);
				}
				else
				{
					GameObject.Destroy(iEquipIcon.gameObject);
				}
			});
		}
		//寶珠 目前沒有 不會給
		else if (_data.gemList.Count > 0)
		{
			Debug.LogWarning("目前無寶珠資料");
			return;
		}
		//角色 不會給一整隻角色,只會給碎片
		else if (_data.roleList.Count > 0)
		{
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
			return;
		}
		//時裝
		else if (_data.costumeList.Count > 0)
		{
			CostumeClass tCostume = _data.costumeList[iIndex];
			Costume _costume = new Costume(tCostume.costumeID, tCostume.costumeSid, eCostumeState.have);
			if (_costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + tCostume.costumeID);
				return;
			}
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume, delegate(Costume iCostume, CostumeIcon iCostumeIcon)
			{
				if (_iconObj != null)
				{
					Utility.AddChild_OnlyMe(iCostumeIcon.gameObject, _iconObj);
				}
				else
				{
					GameObject.Destroy(iCostumeIcon.gameObject);
				}
			});
		}
		else
		{
			Debug.LogWarning("No Data");
		}
	}
	
	private void SetAllReceiveBtn()
	{
		GameObject tOn = GetGO(m_allReceiveBtn.transform, str_arBtnContent[(int) eReceiveBtn.btnOn]);
		GameObject tOff = GetGO(m_allReceiveBtn.transform, str_arBtnContent[(int) eReceiveBtn.btnOff]);
		GameObject tTip = GetGO(m_allReceiveBtn.transform, str_arBtnContent[(int) eReceiveBtn.redDot]);
		// The same flag drives the claim-all button state and the Treasure red dot on the home
		// page.
		bool tCanReceive = Singleton<DragonModule>.Ins.GetAllReceiveStatus();
		tOn.SetActive(tCanReceive);
		tOff.SetActive(!tCanReceive);
		tTip.SetActive(tCanReceive);
      
		if (tOn.GetComponent<BtnClickEvent>() == null)
		{
			tOn.AddComponent<BtnClickEvent>();
		}
		// The handler is assigned rather than added, so repeated calls to this method never stack
		// click handlers.
		tOn.GetComponent<BtnClickEvent>().OnBtnClickCall = OnAllReceiveClick;

		if (tCanReceive)
		{
			Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Treasure);
		}
		else
		{
			Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Treasure);
		}
	}
	
	//只會更新物件清單內 畫面上有的物件
	private void UpdateListContent()
	{
		// Only rows currently on screen are refreshed, and only through SetInfo, so their icons
		// are kept. Off-screen rows are redrawn by OnListUpdate when scrolled into view.
		for (int i = 0; i < m_wholeServerCPExchangeClassList.Count; i++)
		{
			//使用loop scroll顯示在畫面內的物件
			ScrollObjectOnScreen tSOOS = m_loop_ListElmt.GetDataIndexObject(i);
         
			if (!tSOOS.IsExistOnScreen())
			{
				continue;
			}
			
			//設置樂移隊的clone info 和 status
			SetInfo(m_wholeServerCPExchangeClassList[i], tSOOS.objectTransform.gameObject);
		}

		SetAllReceiveBtn();
	}
	#endregion
	
	#region Call Function
	private void OnGetClick(bool iBtnStatus, WholeServerCPExchangeClass iData)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// The item-amount gate is checked before the tier's target. Below limit_value, the limit
		// tip is shown and nothing is sent.
		if (Singleton<ItemModule>.Ins.GetItem(200000020).amount < limit_value)
		{
			Singleton<HintViewModule>.Ins.ShowText(string.Format(GetGameText(eGameText.UIPhrase.DragonTreasure.get_limit), limit_value));  
		}
		else
		{
			if (Singleton<DragonModule>.Ins.m_wholeServerTotalCP >= iData.targetContributePoint)
			{
				Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
				// The first callback refreshes the on-screen rows and the claim-all button. The
				// second hides the loading overlay.
				Singleton<DragonNetWorkModule>.Ins.RequestExchangeItem(2, iData.exchangeID, delegate
				{
					UpdateListContent();
				}, delegate
				{
					Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
				});
			}
			else
			{
				Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_not_enough_all_contribution));  
			}
		}
	}
	
	private void OnAllReceiveClick()
	{
		Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// Same callback pattern as a single claim: refresh the visible rows, then hide the
		// overlay.
		Singleton<DragonNetWorkModule>.Ins.RequestGetAllWholeServerReward(UpdateListContent, delegate
		{
			Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
		});
	}
	#endregion
}

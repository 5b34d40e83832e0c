/*
 * Shows month-card entries in a horizontal looping list, each with a title, promo text, downloaded
 * banner, optional rank requirement and a buy or daily-claim button. Start resolves the scene
 * objects, caches MonthCardModule and its MonthInfoClass list, and builds a
 * LoopHorizontalScrollRect whose cells are drawn through OnListUpdate, SetUIData and SetBtn. The
 * activity hooks ReSetUI and UpdateUI both call ResetData. It fetches the list from the server
 * when empty, or otherwise redraws the buttons of on-screen entries and the month-card red dot.
 * Button clicks open a store view, open the IAP store, or request the daily reward.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public class MonthCardMain_UIView : SubUIBase,IActivitySubUI
{
	private GameObject m_listSample;
	private GameObject m_listScrollRect;
	private LoopHorizontalScrollRect m_loop_ListElmt;
	
	private MonthCardModule m_MonthCardModule;
	private List<MonthInfoClass> m_MonthInfoList;
	
	/// <summary>
	/// Paths relative to a list cell, indexed by eContent, so the order must match the enum values.
	/// </summary>
	private string[] str_refreshContent = new string[]
	{
		"TitleImage/Title_Text",
		"IconImage/IconRoot",
		"IconImage/Tip_Text",
		"InfoText",
		"btn_on",
		"btn_on_store",
		"btn_off"
	};

	/// <summary>
	/// Compared with MonthInfoClass.isActivity. 0 selects the purchase layout in SetBtn, and any
	/// other value selects the daily-claim layout.
	/// </summary>
	private enum eBuyType
	{
		byIap = 0,
		byEcoin = 1,
	};

	private enum eContent
	{
		name = 0,
		banner = 1,
		content = 2,
		day = 3,
		buyBtn = 4,
		startBtn = 5,
		buyOffBtn = 6,
	};

	private enum eGetType
	{
		notGet = 0,
		get = 1,
	}

	#region UIViewBase
	public void CreatUI(GameObject iActivityParents)
	{

	}

	public void ReSetUI()
	{
		ResetData();
	}

	public void UpdateUI()
	{
		ResetData();
	}
	#endregion
	
	#region Function
	
	private void Start()
	{
		// SetUIObject runs first because the loop scroll below needs m_listScrollRect and
		// m_listSample.
		SetUIObject();
		m_MonthCardModule = Singleton<MonthCardModule>.Ins;
		m_MonthInfoList = m_MonthCardModule.GetMonthInfoClassList();
		
		//自訂義橫向清單加入Loop效果
		m_loop_ListElmt = m_listScrollRect.AddComponent<LoopHorizontalScrollRect>().InitLoopScrollRect(m_listSample, OnListUpdate);

		OnRefillScroll(m_MonthInfoList);
	}
	
	private void SetUIObject()
	{
		m_listScrollRect = GetGO("bottom");
		m_listSample = GetGO("List");
		
		ExtendFunction.SetText(GetGO(GetGO("btn_on").transform, "btn_Text"), GetGameText(eGameText.UIPhrase.MonthCard.monthcard_content));
		GetGO(GetGO("btn_on").transform, "Currency_Text").SetActive(false);
		ExtendFunction.SetText(GetGO(GetGO("btn_off").transform, "btn_Text"), GetGameText(eGameText.UIPhrase.MonthCard.todayGet));

		// Hidden before Start hands the sample to the loop scroll as its template.
		GetGO(m_listSample.transform, "Tip").SetActive(false);
	}
	
	private void OnListUpdate(Transform iElmtTrans,int iScrollIdx)
	{
		if (iElmtTrans.gameObject != null &&
		    m_MonthInfoList.Count > iScrollIdx)
		{
			OnListUpdate(iElmtTrans.gameObject, m_MonthInfoList[iScrollIdx]);
		}
	}

	private void OnListUpdate(GameObject iElmtGo, MonthInfoClass iMonthInfoData)
	{
		if (!iElmtGo.activeSelf)
		{
			iElmtGo.SetActive(true);
		}

		SetUIData(iElmtGo, iMonthInfoData);
	}

	//自訂義橫向清單 更新全部資料
	private void OnRefillScroll(List<MonthInfoClass> iMonthInfoList)
	{
		//跟自訂義橫向清單要求重置，資料內有iMonthScrollList.Count(List的數量)自訂義橫向清單就會在實作一次LoopHorizontalScrollRect內的ProvideDataCallback和DynamicallyCreateScollItemCallback
		m_MonthInfoList= iMonthInfoList;
		// totalCount sets the number of data indices. RefillCells redraws the visible cells
		// through OnListUpdate.
		m_loop_ListElmt.totalCount = iMonthInfoList.Count;
		m_loop_ListElmt.RefillCells();
	}

	private void SetUIData(GameObject iElmtGo, MonthInfoClass iMonthInfoData)
	{
		MonthCardData tMonthCardData = m_MonthCardModule.GetMonthCardData(iMonthInfoData.monthInfoID);
		// Without config data, the cell keeps whatever content it had.
		if (tMonthCardData == null)
		{
			return;
		}
		
		//title
		GameObject tTitleObj = iElmtGo.transform.Find(str_refreshContent[(int) eContent.name]).gameObject;
		ExtendFunction.SetText(tTitleObj, tMonthCardData.name);
		
		//Content
		GameObject tContentObj = iElmtGo.transform.Find(str_refreshContent[(int) eContent.content]).gameObject;
		tContentObj.SetActive(true);
		// monthCardPromote is a format string that receives daysExpired.
		ExtendFunction.SetText(tContentObj, string.Format(tMonthCardData.monthCardPromote, tMonthCardData.daysExpired));

		//Icon
		GameObject tBannerObj = iElmtGo.transform.Find(str_refreshContent[(int) eContent.banner]).gameObject;
		string tSpriteID = tMonthCardData.banner;
		// "-1" or null means no banner. The sprite is applied when the download callback fires.
		if (tSpriteID != "-1" && tSpriteID != null)
		{
			Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(tSpriteID, delegate(Sprite iSpri)
			{
				Image tImg = tBannerObj.GetComponent<Image>();
				tImg.sprite = iSpri;
			});
		}
		
		//VIP
		GameObject tVIPObj = iElmtGo.transform.Find("VIP").gameObject;
		GameObject tVIPTextObj = GetGO(tVIPObj.transform, "Text");
		tVIPObj.SetActive(false);
		
		//是否開啟VIP功能
		if (!tMonthCardData.requireRank.Contains("-1"))
		{
			tVIPObj.SetActive(true);

			string RankType = string.Empty;
			string tReLV = tMonthCardData.requireRank.Substring((tMonthCardData.requireRank.IndexOf(".") + 1));
			int tLv = int.Parse(tReLV);
			
			//取得所需VIP或是玩家等級
			if (tMonthCardData.requireRank.Contains("vip"))
			{
				//若VIP功能未開啟，隱藏此物件不顯示
				tVIPObj.SetActive(RPS_ProjectSettings.Get_VipState);
				RankType = string.Format(GetGameText(eGameText.UIPhrase.Global.vip_text), tLv);
			}
			else if (tMonthCardData.requireRank.Contains("player"))
			{
				RankType = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), tLv);
			}
			
			ExtendFunction.SetText(tVIPTextObj, string.Format(GetGameText(eGameText.UIPhrase.MonthCard.level), RankType));
		}
		
		//set Btn 
		SetBtn(iElmtGo, iMonthInfoData, tMonthCardData);
	}

	private void SetBtn(GameObject iListObj, MonthInfoClass iMonthInfoClassData, MonthCardData iMonthCardData)
	{
		//Step 1
		GameObject tMainObj = iListObj.transform.Find(str_refreshContent[(int) eContent.buyBtn]).gameObject;
		GameObject tBuyNumText = GetGO(tMainObj.transform, "Num_Text");
		GameObject tEcoinRoot = GetGO(tMainObj.transform, "CurrencyIconRoot");

		//Step 3
		GameObject tTodayGetObj = iListObj.transform.Find(str_refreshContent[(int) eContent.startBtn]).gameObject;
		GameObject tGetText = GetGO(tTodayGetObj.transform, "btn_Text");
		GameObject tNotGetNumText = GetGO(tTodayGetObj.transform, "redPoint");
		tNotGetNumText.SetActive(false);
		
		//is receive
		GameObject tTodayGetFinishObj = iListObj.transform.Find(str_refreshContent[(int) eContent.buyOffBtn]).gameObject;

		//剩餘天數
		GameObject tDayTextObj = iListObj.transform.Find(str_refreshContent[(int) eContent.day]).gameObject;

		//第一時間
		if (iMonthInfoClassData.isActivity == (int) eBuyType.byIap)
		{
			tTodayGetFinishObj.SetActive(false);
			
			//Text 顯示ecoin
			ExtendFunction.SetText(tGetText, GetGameText(eGameText.UIPhrase.SpecialWord.value));
			ExtendFunction.SetText(tBuyNumText, iMonthCardData.coinAmount.ToString());
			
			//若發送有效期為0，則直接顯示buyTip
			if (iMonthCardData.waysExpired == 0)
			{
				ExtendFunction.SetText(tDayTextObj, string.Format(GetGameText(eGameText.UIPhrase.MonthCard.iapTip), iMonthInfoClassData.targetValue, iMonthCardData.coinAmount));
				
				//按鈕關閉
				tMainObj.SetActive(false);

				//切換pageLayout
				tTodayGetObj.SetActive(true);
			}
			else
			{
				ExtendFunction.SetText(tDayTextObj, string.Format(GetGameText(eGameText.UIPhrase.MonthCard.tip), iMonthCardData.coinAmount, iMonthCardData.coinRequired.name));
				tMainObj.SetActive(true);
				tTodayGetObj.SetActive(false);
				
				string tSpriteID = iMonthCardData.coinRequired.uiAssetID;
				// The currency icon is created only when its root is still empty, so reused cells
				// get no duplicates. The callback destroys the new object if the root is gone by
				// then.
				if (tSpriteID != "-1" && tSpriteID != null && tEcoinRoot.transform.childCount <= 0)
				{
					Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(tSpriteID, delegate(GameObject _obj)
					{
						if (tEcoinRoot == null && _obj != null)
						{
							GameObject.DestroyObject(_obj);
						}
						else
						{
							Utility.AddChild_OnlyMe(_obj, tEcoinRoot);
						}
					});
				}
			}
		}
		//第二行為，每日可領
		else
		{
			tMainObj.SetActive(false);
			//Text顯示領取
			ExtendFunction.SetText(tGetText, GetGameText(eGameText.UIPhrase.MonthCard.get));

			ExtendFunction.SetText(tDayTextObj, string.Format(GetGameText(eGameText.UIPhrase.MonthCard.day), iMonthInfoClassData.days, iMonthCardData.daysExpired));
			//是否可領
			if (iMonthInfoClassData.isReceive == (int) eGetType.notGet)
			{
				//Step 3 open
				tTodayGetObj.SetActive(true);
				tNotGetNumText.SetActive(true);
				//Step 4 close
				tTodayGetFinishObj.SetActive(false);
			}
			else
			{
				//Step 3 close
				tTodayGetObj.SetActive(false);
				//Step 4 open
				tTodayGetFinishObj.SetActive(true);
			}
		}

		if (tMainObj.GetComponent<BtnClickEvent>() == null)
		{
			tMainObj.AddComponent<BtnClickEvent>();
		}
		// Handlers are rebound on every draw so reused cells act on their current entry.
		tMainObj.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iMonthInfoClassData, OnGoToEcoinBuyDetail);


		if (tTodayGetObj.GetComponent<BtnClickEvent>() == null)
		{
			tTodayGetObj.AddComponent<BtnClickEvent>();
		}
		tTodayGetObj.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iMonthInfoClassData, OnGetClick);
	}

	private void UpdateBtnUI()
	{
		MonthCardModule tMonthCardModule = Singleton<MonthCardModule>.Ins;
		List<MonthInfoClass> tMonthCardList = tMonthCardModule.GetMonthInfoClassList();
		// Reads the module's list afresh. A missing config returns from the whole method, which
		// skips later rows and the red-dot update.
		for (int i = 0; i < tMonthCardList.Count; ++i)
		{
			ScrollObjectOnScreen tSOOS = m_loop_ListElmt.GetDataIndexObject(i);
			if (!tSOOS.IsExistOnScreen())
			{
				continue;
			}
			
			var tMonthCardData = tMonthCardModule.GetMonthCardData(tMonthCardList[i].monthInfoID);
			if (tMonthCardData == null)
			{
				return;
			}
			
			SetBtn(tSOOS.objectTransform.gameObject, tMonthCardList[i], tMonthCardData);
		}

		// The activity red dot follows the module's IsCanReceiveStauts result after the buttons
		// are redrawn.
		Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.MonthCard, tMonthCardModule.IsCanReceiveStauts());
	}

	#endregion
	
	#region Call Function

	public void ResetData()
	{
		// An empty module list is taken as not loaded. After the request, the scroll is refilled
		// from m_MonthInfoList, the list reference cached in Start.
		if (Singleton<MonthCardModule>.Ins.GetMonthInfoClassList().Count <= 0)
		{
			Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
			Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoListPacket(()=>
			{
				OnRefillScroll(m_MonthInfoList);
				Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
			}, true);
		}
		else
		{
			UpdateBtnUI();
		}
	}
	
	private void OnGoToEcoinBuyDetail(bool ibtnState, MonthInfoClass iMonthInfoClassData)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
		// Opens the store view on the UI stack with the chosen entry. The overlay is hidden once
		// the view exists.
		Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Activity_Store>("Global_MainUI_Activity_Store", delegate(Global_MainUI_Activity_Store iUIView)
		{
			iUIView.SetUIContent(GetGameText(eGameText.UIPhrase.MonthCard.buy), iMonthInfoClassData);
			Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
		});
	}
	
	private void OnGetClick(bool ibtnState, MonthInfoClass iMonthInfoClassData)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		MonthCardModule tMonthCardModule = Singleton<MonthCardModule>.Ins;
		// Before purchase, the get button opens the "Gift_Main" IAP store. Once bought, it
		// requests that card's daily reward.
		if (iMonthInfoClassData.isActivity == (int) eBuyType.byIap)
		{
			Singleton<LoadingViewModule>.Ins.Loading(true, true);
			Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", delegate(IAPStore_UIView iap)
			{
				Singleton<LoadingViewModule>.Ins.Loading(false, false);
			});
		}
		else
		{
			Singleton<LoadingViewModule>.Ins.Loading(true, false);
			Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoReward(iMonthInfoClassData.monthInfoID, delegate{Singleton<LoadingViewModule>.Ins.Loading(false, false);});
		}
	}

	#endregion
}

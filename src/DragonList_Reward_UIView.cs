/*
 * Shows the reward exchange list as a recycled vertical scroll view, one row per ExchangeItemClass
 * entry. On Start, SetUIObject caches the named children and wires the close button. It then uses
 * the exchange list already held by DragonModule, or requests it first behind a loading overlay,
 * before SetLoopVerticalScrollRect builds the scroll view. The scroll view calls OnListUpdate for
 * each cell it shows, and SetExchangeContent fills that cell with the reward icon, the
 * remaining-count text, both buttons and the currency icons. An exchange click sends a request,
 * and UpdateExchangeContent then re-runs SetInfo on the rows still on screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

public class DragonList_Reward_UIView : MainUIBase
{
	#region 內部變數
	/// <summary>
	/// The member values are used as indexes into str_listContent, so their order must match that
	/// array; for example, exchangeBtn is 2, which selects "get_btn".
	/// </summary>
	private enum eDragonRewardList//顯示陣列
	{
		listMain,
		listSample,
		exchangeBtn,
		notExchangeBtn,
		finish,
	}
	private string[] str_listContent = new string[]{"Content", "ListCopy", "get_btn","NoReach_btn","getOff_btn"};//顯示陣列資料
	/// <summary>
	/// Filled by GetGOs in the same order as str_listContent; the listSample entry is the row
	/// template handed to the scroll view.
	/// </summary>
	private GameObject[] m_listContentObj;
	private GameObject m_listScrollRect;//滑動顯示陣列
	private LoopVerticalScrollRect m_loop_ListElmt;//滾輪顯示物件
	/// <summary>
	/// Shared by OnListUpdate, OnRefillScroll and UpdateExchangeContent, where a row's scroll index
	/// is its index in this list.
	/// </summary>
	private List<ExchangeItemClass> m_contributionExchangeList;//目前兌換列表
	#endregion
	
	#region 其他(可不修)
	public override void OnCreateUISend(params object[] iObject)//初始化
	{}
	
	public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)//收到其他UI刪除時要做的動作
	{}
	
	public override void OnEscKeyCalled()//按下ESC後要做的動作
	{										//  OnUIDismiss是退場動畫
			Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
			// The view destroys itself only after the dismiss animation reports that it has
			// finished.
			OnUIDismiss(()=> { DesrtoyUIView_MySelf(); });
	}
	
	public override void OnUIMessage(params object[] iObject)//ex:偵測按鈕呼叫時要做的動作
	{}
	
	public override void OnDirectlyCloseThisUI ()//OnDestroy用的
	{}
	#endregion
	
	#region 程式進入點
	void Start ()
	{
		SetUIObject();
		// UIInitEnd runs even while the list is still being fetched; in that case the scroll view
		// is built later, from the request callback.
		UIInitEnd();
	}
	
	void SetUIObject()
	{
		m_listContentObj = GetGOs(str_listContent);
		m_listScrollRect = GetGO("mask");
		
		
		//關閉按鈕
		GetGO("Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = OnEscKeyCalled;
		GetGO("Close_Btn").GetComponent<BtnClickEvent>().InputID = "15_10";
		
		//標題
		ExtendFunction.SetText(GetGO("Title_Text"),GetGameText(eGameText.UIPhrase.DragonTreasure.coin_exchange));
		
		//獲取獎勵兌換列表
		if (Singleton<DragonModule>.Ins.GetContributionExchangeItemList().Count <= 0)
		{
			// The overlay is turned off only in the callback of this request, after the scroll
			// view has been built.
			Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
			Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(1, ()=>{SetLoopVerticalScrollRect();Singleton<LoadingViewModule>.Ins.AlphaLoading(false);});
		}
		else
		{
			SetLoopVerticalScrollRect();
		}
	}
	
	/// <summary>
	/// 設定滾輪介面
	/// </summary>
	void SetLoopVerticalScrollRect()
	{
		//取得兌換列表
		m_contributionExchangeList = Singleton<DragonModule>.Ins.GetContributionExchangeItemList();

		//設定滾輪顯示元素初始化
		m_loop_ListElmt = m_listScrollRect.AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(m_listContentObj[(int)eDragonRewardList.listSample], OnListUpdate);

		//把兌換列表塞到滾輪顯示元素裡
		OnRefillScroll(m_contributionExchangeList);
	}
	
	/// <summary>
	/// 元素更新
	/// </summary>
	void OnListUpdate(Transform iElmtTrans,int iScrollIdx)
	{
		if(iElmtTrans.gameObject != null)
		{
			// Scroll indexes at or past the list count are ignored, and the cell is left
			// unchanged.
			if(m_contributionExchangeList.Count > iScrollIdx)
			{
				if (iElmtTrans.gameObject.activeSelf == false)
					iElmtTrans.gameObject.SetActive(true);
				SetExchangeContent(iElmtTrans.gameObject, m_contributionExchangeList[iScrollIdx]);
			}
		}
	}

	/// <summary>
	/// 塞入兌換列表
	/// </summary>
	/// <param name="iContributionExchangeList">兌換列表</param>
	void OnRefillScroll(List<ExchangeItemClass> iContributionExchangeList)
	{
		m_contributionExchangeList = iContributionExchangeList;
		// totalCount sets how many rows the scroll view holds, and RefillCells(0) rebuilds the
		// visible cells starting from the first entry.
		m_loop_ListElmt.totalCount = iContributionExchangeList.Count;
		m_loop_ListElmt.RefillCells(0);
	}
	#endregion
	
	#region 顯示物件
	void SetExchangeContent(GameObject iGobj, ExchangeItemClass iExchangeItemClassData)
	{
		GameObject ContentBtn = iGobj.transform.Find("ItemRoot").gameObject;
		SetIcon(iExchangeItemClassData, GetGO(ContentBtn.transform, "icon_img_root"));

		SetInfo(iExchangeItemClassData, iGobj);
		
		GameObject get_btn = iGobj.transform.Find(str_listContent[(int)eDragonRewardList.exchangeBtn]).gameObject;
		// Cells are recycled, so the click component is added only the first time; the handler is
		// reassigned on every update so the button uses the current row's sID.
		if (get_btn.GetComponent<BtnClickEvent>() == null)
		{
			get_btn.AddComponent<BtnClickEvent>();
		}
		get_btn.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iExchangeItemClassData.sID, OnExchangeClick, "-1");

		GameObject notReach_btn = iGobj.transform.Find(str_listContent[(int)eDragonRewardList.notExchangeBtn]).gameObject;
		if (notReach_btn.GetComponent<BtnClickEvent>() == null)
		{
			notReach_btn.AddComponent<BtnClickEvent>();
		}
		// The not-reached button only plays a sound and shows a hint; it sends no request.
		notReach_btn.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
		{
			Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
			Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_not_enough_nowcontribution));
		};

		//貨幣圖
		string currencyID = Singleton<ItemModule>.Ins.GetItem(iExchangeItemClassData.currencyID).ItemDataSetting.uiAssetID;

		GameObject IconRoot = get_btn.transform.Find("Image/IconRoot").gameObject;
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(currencyID, delegate(GameObject _obj)
		{
			// The prefab arrives in a callback, so the root is checked again and the new object is
			// destroyed if the root is gone.
			if(IconRoot != null)
			{
				Utility.AddChild_OnlyMe(_obj, IconRoot);
			}
			else
			{
				GameObject.Destroy(_obj);
			}
		}, false);
		GameObject notReachIconRoot = notReach_btn.transform.Find("Image/IconRoot").gameObject;
		Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(currencyID, delegate(GameObject _obj)
		{
			if(notReachIconRoot != null)
			{
				Utility.AddChild_OnlyMe(_obj, notReachIconRoot);
			}
			else
			{
				GameObject.Destroy(_obj);
			}
		}, false);
	}

	void SetInfo(ExchangeItemClass iData, GameObject iObj)
	{
		//可購買次數
		GameObject BuyTime = iObj.transform.Find("BuyTime").gameObject;
		ExtendFunction.SetText(GetGO(BuyTime.transform, "Change_Text"),GetGameText(eGameText.UIPhrase.DragonTreasure.exchange_time));
		GameObject BuyTimeNum = GetGO(BuyTime.transform, "BuyTimeNum");
		// The remaining count is the maximum minus the used count; with a maximum of 5 and 2 used,
		// the row shows "3" followed by the slash and "5".
		ExtendFunction.SetText(GetGO(BuyTimeNum.transform, "ChangeNum1_Text"),(iData.maxExchangeCount - iData.exchangeCount).ToString());
		ExtendFunction.SetText(GetGO(BuyTimeNum.transform, "ChangeNum2_Text"),GetGameText(eGameText.UIPhrase.Global.Slash) + iData.maxExchangeCount.ToString());

		//兌換按鈕
		ExtendFunction.SetText(GetGO(iObj.transform.Find(str_listContent[(int)eDragonRewardList.exchangeBtn]).gameObject.transform, "get_Text"),GetGameText(eGameText.UIPhrase.DragonTreasure.exchange));
		ExtendFunction.SetText(GetGO(iObj.transform.Find(str_listContent[(int)eDragonRewardList.exchangeBtn]).gameObject.transform, "Num_Text"),iData.currencyAmount.ToString());

		ExtendFunction.SetText(GetGO(iObj.transform.Find(str_listContent[(int)eDragonRewardList.notExchangeBtn]).gameObject.transform, "get_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.exchange));
		ExtendFunction.SetText(GetGO(iObj.transform.Find(str_listContent[(int)eDragonRewardList.notExchangeBtn]).gameObject.transform, "Num_Text"), iData.currencyAmount.ToString());
		
		//設定按鈕顯示
		if(iData.exchangeCount < iData.maxExchangeCount)
		{
			// Owning exactly the cost counts as enough; for example, 100 owned against a cost of
			// 100 activates the exchange button.
			bool isCurrencyEnough = (Singleton<DragonModule>.Ins.GetBackPackItemAmount(iData.currencyID) >= iData.currencyAmount)? true : false;
			iObj.transform.Find(str_listContent[(int)eDragonRewardList.exchangeBtn]).gameObject.SetActive(isCurrencyEnough);
			iObj.transform.Find(str_listContent[(int)eDragonRewardList.notExchangeBtn]).gameObject.SetActive(!isCurrencyEnough);
			iObj.transform.Find(str_listContent[(int)eDragonRewardList.finish]).gameObject.SetActive(false);
		}
		else
		{
			iObj.transform.Find(str_listContent[(int)eDragonRewardList.exchangeBtn]).gameObject.SetActive(false);
			iObj.transform.Find(str_listContent[(int)eDragonRewardList.notExchangeBtn]).gameObject.SetActive(false);
			iObj.transform.Find(str_listContent[(int)eDragonRewardList.finish]).gameObject.SetActive(true);
		}
	}

	void SetIcon(ExchangeItemClass iData, GameObject iIconUI)
	{
		// Only the first reward in exchangeItemList is drawn, and its kind is decided by the ID
		// checks below, in this order.
		int id = iData.exchangeItemList[0];
		
		if(ExtendFunction.IsItem(id))//道具
		{
			// The amount is taken from the matching first entry of exItemAmountList and printed on
			// the icon.
			Item _data = new Item(id, iData.exItemAmountList[0]);
			if (_data.ItemDataSetting == null)
			{
				Debug.LogWarning("Item=>沒有對應此ID的資料 : " + id );
				return;
			}
			
			// The icon is delivered in a callback, so iIconUI is checked there and the icon is
			// destroyed if the slot no longer exists.
			Singleton<GlobalIconModule>.Ins.GetItemIcon(_data,( iItem,iItemIcon )=>{
				iItemIcon.SetNum(_data.amount);
				if(iIconUI != null)
					Utility.AddChild_OnlyMe(iItemIcon.gameObject, iIconUI);
				else
					GameObject.Destroy(iItemIcon.gameObject);
			});
		}
		else if(ExtendFunction.IsEquip(id))//裝備
		{
			// Equipment is always shown with a count of 1.
			Equip _data = new Equip(id,1);
			if (_data.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + id);
				return;
			}
			
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(_data,(iEquip, iEquipIcon)=>{
				if(iIconUI != null)
					Utility.AddChild_OnlyMe(iEquipIcon.gameObject, iIconUI);
				else
					GameObject.Destroy(iEquipIcon.gameObject);
			});
		}
		else if(ExtendFunction.IsGem(id))//寶珠
		{
			// No icon is created for this kind or the next one; only a warning is logged, and the
			// slot stays empty.
			Debug.LogWarning("目前無寶珠資料");
		}
		else if(ExtendFunction.IsRoleMain(id))//角色
		{
			Debug.LogWarning("目前不會直接給一整隻角色,只會給碎片!");
		}
		else if(ExtendFunction.IsCostumes(id))//時裝
		{
			Costume costume = Singleton<CostumeModule>.Ins.GetCostume(id);
			if (costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + id);
				return;
			}
			
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costume,(iCostume, iCostumeIcon)=>{
				if(iIconUI != null)
					Utility.AddChild_OnlyMe(iCostumeIcon.gameObject, iIconUI);
				else
					GameObject.Destroy(iCostumeIcon.gameObject);
			});
		}else
		{
			Debug.LogWarning("沒有對應此ID的資料 : " + id);
		}
	}

	void UpdateExchangeContent()//重整元件
	{
		// The loop walks the whole list but refreshes only rows currently on screen; rows scrolled
		// back into view later are filled again by OnListUpdate.
		for(int iIndex=0;iIndex<m_contributionExchangeList.Count;iIndex++)
		{
			ScrollObjectOnScreen objpool = m_loop_ListElmt.GetDataIndexObject(iIndex);
			if(!objpool.IsExistOnScreen())
				continue;

			// Only SetInfo is re-run, so icons and button handlers already on the row are kept.
			SetInfo(m_contributionExchangeList[iIndex], objpool.objectTransform.gameObject);
		}
	}
	#endregion
	
	#region 按鈕觸發
	void OnExchangeClick(bool iBtnStatus, int iExchangID)
	{
		// The overlay stays on until the request's second callback turns it off, while the first
		// callback refreshes the visible rows.
		Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

		Singleton<DragonNetWorkModule>.Ins.RequestExchangeItem(1, iExchangID, () => { UpdateExchangeContent(); }, () => { Singleton<LoadingViewModule>.Ins.AlphaLoading(false); });
	}
	#endregion
}

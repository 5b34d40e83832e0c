/*
 * A Unity activity panel with two tabs, accumulated deposit and accumulated consume, that lists
 * goal rows with reward icons and lets the player claim rewards or jump to the store. Start caches
 * the module, finds the UI objects, clones two tab buttons from a sample and selects the first
 * tab. Selecting a tab records it in m_eDepositType, fetches that type's data if the module has
 * none, and then rebuilds the rows with SetListUI. A claim sends a request and, on success,
 * UpdateBtn rebinds every row button and refreshes the tab red dots without rebuilding the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

public class NewIAP_UIView : SubUIBase, IActivitySubUI
{
	/// <summary>
	/// Kept parallel with m_btnTablist and m_tabOnBg: index i links a tab type to its cloned button
	/// and to that button's checkmark.
	/// </summary>
	private List<eDepositType> m_btnTabTypelist = new List<eDepositType>();
	private List<GameObject>   m_btnTablist     = new List<GameObject>();
	private GameObject m_nowSpendText;
	private GameObject                    m_listMain;
	private GameObject                    m_listSample;
	private GameObject                    m_btnListMain;
	private GameObject                    m_btnListSample;
	private GameObject[]                  m_tabOnBg;
	/// <summary>
	/// Holds the tab on screen. SetListUI, UpdateBtn and the claim request read it, and
	/// OnTabBtnClick compares against it to ignore a click on the tab already shown.
	/// </summary>
	private eDepositType                  m_eDepositType = eDepositType.NewIAPAccumulateDeposit;
	private NewIAPModule m_newIAPkModule;
	//Set Count
	private GameObject m_timeText;
	private GameObject m_spendText;
	private GameObject m_total_IconRoot;
	private GameObject m_info_iconRoot;
	private GameObject m_moneyText;
	private GameObject m_total_MoneyText;

	#region UI stuffs
	public void CreatUI(GameObject iActivityParents)
	{
		
	}

	/// <summary>
	/// Both entry points only call ResetData, so they rebuild the tabs only while the module's
	/// deposit list is still empty.
	/// </summary>
	public void ReSetUI()
	{
		ResetData();
	}

	public void UpdateUI()
	{
		ResetData();
	}

	#endregion

	#region Unity Func

	/// <summary>
	/// The order matters: SetUIObject finds the sample and parent objects that SetTabBtn clones
	/// into, and SetTabBtnInfo needs both the module and the cloned buttons.
	/// </summary>
	private void Start()
    {
		m_newIAPkModule = Singleton<NewIAPModule>.Ins;
		SetUIObject();
        SetTabBtn();
        SetTabBtnInfo();

		// The banner sprite is downloaded asynchronously and assigned only when the callback
		// fires.
		Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(GetOtherSettingStr(eOtherSettings.NewIAP_Banner), (Sprite iSpri)=>{
			UnityEngine.UI.Image img = GetGO("ActivityGifNewBanner").GetComponent<UnityEngine.UI.Image>();
			img.sprite = iSpri;
		});
    }

	private void Update()
	{
		// m_timeText stays null until Start has run, and the countdown is drawn only once the
		// module holds at least one deposit entry.
		if(m_timeText != null && Singleton<NewIAPModule>.Ins.NewIAPDepositDataList.Count > 0)
		{
			m_newIAPkModule.OnUpdate_CountdownTxt(m_timeText);
		}
	}

	#endregion

	/// <summary>
	/// Looks up the named children once and writes the fixed labels. The row and button samples
	/// found here stay as templates for cloning.
	/// </summary>
	private void SetUIObject()
	{
		m_timeText         = GetGO("Time2Text");
		m_nowSpendText     = GetGO("TextValue");
		m_listMain         = GetGO(GetGO("SteamStart_Mask").transform, "content");
		m_listSample       = GetGO(GetGO("SteamStart_Mask").transform , "ListCopy");
		m_btnListMain      = GetGO(GetGO("Sort_Mask").transform, "content");
		m_btnListSample    = GetGO(GetGO("Sort_Mask").transform  , "Button");
		ExtendFunction.SetText(GetGO("TimeText"), GetGameText(eGameText.UIPhrase.Deposit.TimeTextName));
		ExtendFunction.SetText(GetGO(GetGO("Tip").transform, "Text"), 
			string.Format(GetGameText( eGameText.GuideSentence.nowIapTip),GetOtherSettingValue(eOtherSettings.NewIAP_Time)));
		GetGO("Tip").SetActive(false);
		// These labels are set on the row sample before any cloning, so every row cloned later
		// already carries them.
		GameObject btnOff = GetGO(m_listSample.transform, "Btn_Off");
		ExtendFunction.SetText(GetGO(btnOff.transform,"Strengthen_Text"),GetGameText(eGameText.UIPhrase.Mail.receive));
		ExtendFunction.SetText(GetGO(m_listSample.transform, "Text_titlemission2")     , GetGameText(eGameText.UIPhrase.Deposit.GetGif));
		m_spendText         = GetGO("NowSpendText");
		m_total_IconRoot    = GetGO("Total_IconRoot");
		m_info_iconRoot     = GetGO(GetGO("IconInfo").transform, "IconRoot");
		m_moneyText         = GetGO(GetGO("IconInfo").transform, "MoneyText");
		ExtendFunction.SetText(m_moneyText, GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType));
		m_total_MoneyText     = GetGO("Total_MoneyText");
		ExtendFunction.SetText(m_total_MoneyText, GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType));
	}

	#region Tab 
	/// <summary>
	/// Appends to the lists without clearing them. ResetData clears them before calling this again.
	/// Index 0 is the deposit tab, which makes it the default selection.
	/// </summary>
	private void SetTabBtn()
	{
		//m_btnTablist按鈕順序固定
		m_btnTabTypelist.Add(eDepositType.NewIAPAccumulateDeposit);
		m_btnTabTypelist.Add(eDepositType.NewIAPAccumulateConsume);

		for (int i = 0; i < m_btnTabTypelist.Count; i++)
		{
			GameObject btnObj = null;
			btnObj = Instantiate(m_btnListSample) as GameObject;
			Utility.AddChild(btnObj, m_btnListMain, false);
			// The clone is activated explicitly before it is stored in the list.
			btnObj.SetActive(true);
			m_btnTablist.Add(btnObj);
		}
	}

	private void SetTabBtnInfo()
	{
		// The array has one slot per button, so its indices line up with both lists.
		m_tabOnBg = new GameObject[m_btnTablist.Count];
		for (int i = 0; i < m_btnTablist.Count; i++)
		{
			ExtendFunction.SetText(GetGO(m_btnTablist[i].transform, "Text"), m_newIAPkModule.GetNewIAPDepositName(m_btnTabTypelist[i]));
			// The click handler receives this tab's type, which OnTabBtnClick uses to choose the
			// data.
			m_btnTablist[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(
				m_btnTabTypelist[i],
				OnTabBtnClick,
				"-1");
			m_tabOnBg[i] = GetGO(m_btnTablist[i].transform, "Checkmark");
			m_tabOnBg[i].SetActive(false);
			// The red dot shows when this tab's type has a reward that can be claimed now.
			GetGO(m_btnTablist[i].transform, "redPoint").SetActive(m_newIAPkModule.CheckNewIAPCanReceiveByType(m_btnTabTypelist[i]));//Set red Point
		}
		// Selecting the first tab sets m_eDepositType and builds its rows.
		if (m_btnTablist.Count > 0)
		{
			SetActivityTypeData(m_btnTabTypelist[0]);
			m_tabOnBg[0].SetActive(true);
		}
	}

	/// <summary>
	/// Call when tab btn click.
	/// </summary>
	private void OnTabBtnClick(bool iBtnStatus, eDepositType iEnumOnClick)
	{		
		Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
		// The sound still plays on a repeated click, but the data and checkmarks stay as they are.
		if (m_eDepositType == iEnumOnClick)
		{
			return;
		}
		switch (iEnumOnClick)
		{
				//按每一種Tab給資料
			case eDepositType.NewIAPAccumulateDeposit:
				SetActivityTypeData(eDepositType.NewIAPAccumulateDeposit);
				break;
			case eDepositType.NewIAPAccumulateConsume:
				SetActivityTypeData(eDepositType.NewIAPAccumulateConsume);
				break;
			default:
				break;
		}
		// Only the checkmark of the clicked type is turned on.
		for (int i = 0; i < m_btnTablist.Count; i++)
		{
			bool _check = m_btnTabTypelist[i] == iEnumOnClick ? true : false;
			m_tabOnBg[i].SetActive(_check);
		}
	}

	private void SetActivityTypeData(eDepositType iDepositType)
	{		
		// This is set before any request, and SetListUI reads the field rather than the argument,
		// so a late response builds whichever tab is current when it arrives.
		m_eDepositType = iDepositType;
		bool isJpMoneyUse = false;
		if (RPS_ProjectSettings.isVersion_JpOnlyJ)
		{
			isJpMoneyUse = true;
		}
		// The consume tab always shows the icon roots. On the deposit tab, with the JP-only flag
		// set, the icon roots are hidden and the money texts are shown instead.
		if (m_eDepositType == eDepositType.NewIAPAccumulateConsume)
		{
			ExtendFunction.SetText(m_spendText, GetGameText(eGameText.UIPhrase.Deposit.NowCountSpend));			
			m_total_IconRoot.SetActive(true);
			m_total_MoneyText.SetActive(false);
			m_info_iconRoot.SetActive(true);
			m_moneyText.SetActive(false);
		}
		else
		{
			ExtendFunction.SetText(m_spendText, GetGameText(eGameText.UIPhrase.Deposit.NowCountIap));
			m_total_IconRoot.SetActive(!isJpMoneyUse);
			m_total_MoneyText.SetActive(isJpMoneyUse);
			m_info_iconRoot.SetActive(!isJpMoneyUse);
			m_moneyText.SetActive(isJpMoneyUse);
		}
		// With no cached data, a loading overlay covers the request. Success builds the list,
		// while failure only hides the overlay and leaves the old rows in place.
		if (m_newIAPkModule.GetNewIAPDepositDataByType(iDepositType) == null)
		{
			Singleton<LoadingViewModule>.Ins.Loading(true);
			Singleton<NewIAPModule>.Ins.RequestNewIAPGetReceiveStatePacket(iDepositType, ()=>
			{
				SetListUI();
				Singleton<LoadingViewModule>.Ins.Loading(false);
			},
			()=>{
				Singleton<LoadingViewModule>.Ins.Loading(false);
			});
		}
		else
		{
			SetListUI();
		}

	}
	#endregion
	#region Content
	private void SetListUI()
	{
		// Destroy takes effect only at the end of the frame, so childCount does not change while
		// this loop runs.
		for (int i = 0; i < m_listMain.transform.childCount; i++)
		{
			GameObject oldCelebrationObj = m_listMain.transform.GetChild(i).gameObject;
			Destroy(oldCelebrationObj);
		}
		// Moves the scroll content back to its start position.
		m_listMain.transform.localPosition = Vector3.zero;
		NewIAPDepositData newIAPData = m_newIAPkModule.GetNewIAPDepositDataByType(m_eDepositType);
		if (newIAPData != null)
		{
			ExtendFunction.SetText(m_nowSpendText, newIAPData.nowAmount.ToString());
			List<DepositMissionClass> mCData = m_newIAPkModule.GetNewIAPSettingsData(m_eDepositType);
			// One row is created per mission setting, in list order. UpdateBtn relies on row i
			// still matching setting i.
			for (int i = 0; i < mCData.Count; i++)
			{
				GameObject celebrationObj = null;
				celebrationObj = Instantiate(m_listSample) as GameObject;
				Utility.AddChild(celebrationObj, m_listMain, false);
				celebrationObj.SetActive(true);

				GameObject TitleInfo = celebrationObj.transform.Find("TitleInfo").gameObject;
				ExtendFunction.SetText(GetGO(TitleInfo.transform, "Text_titlemission"), newIAPData.name);
				ExtendFunction.SetText(GetGO(TitleInfo.transform, "NumText"), mCData[i].goalValue.ToString());
				SetListBtn(celebrationObj, newIAPData, mCData[i]);

				GameObject flagObj = celebrationObj.transform.Find("FlagBg").gameObject;
				GameObject iconRoot = GetGO(flagObj.transform, "IconContent");
				GameObject mSample = GetGO(flagObj.transform, "MissionIcon_Sample");
				// One icon cell is cloned per reward of this mission.
				List<OtherRewardData> reData = m_newIAPkModule.GetRewardIconData(mCData[i]);
				for (int j = 0; j < reData.Count; j++)
				{
					GameObject rObj = null;
					rObj = Instantiate(mSample) as GameObject;
					Utility.AddChild(rObj, iconRoot, false);
					rObj.SetActive(true);
					GameObject iconRootUI = GetGO(rObj.transform, "icon_img_root");
					SetIcon(reData[j], iconRootUI);
				}
			}
		}
	}
	/// <summary>
	/// Chooses the icon type from the id's category. An item shows minAmount as its count, and an
	/// equip is built with a count of 1. Each asynchronous icon raises the loading counter and
	/// lowers it in its callback, so loading lasts until every icon has arrived. A role id or an
	/// unknown id only logs a warning.
	/// </summary>
	private void SetIcon(OtherRewardData iData, GameObject iIconUI)
	{
		int id =  iData.chgToObjID;
		if (ExtendFunction.IsItem(id))
		{
			//ITEM DATA
			Item _item = new Item(id, iData.minAmount);
			// When no setting matches the id, the method returns before raising the loading
			// counter, so the counter stays balanced.
			if (_item.ItemDataSetting == null)
			{
				Debug.LogWarning("Item=>沒有對應此ID的資料 : " + id);
				return;
			}
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (Item iItem, ItemIcon iItemIcon) =>
			{
				iItemIcon.SetNum(_item.amount);
				Utility.AddChild(iItemIcon.gameObject, iIconUI, false);
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});
		}
		else if (ExtendFunction.IsEquip(id))
		{
			//Equip DATA
			Equip _equip = new Equip(id, 1);
			if (_equip.EquipDataSetting == null)
			{
				Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + id);
				return;
			}
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, (Equip iEquip, EquipIcon iEquipIcon) =>
			{
				Utility.AddChild(iEquipIcon.gameObject, iIconUI, false);
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});
		}
		else if (ExtendFunction.IsGem(id))
		{
			//Gem DATA目前無資料
			Debug.LogWarning("目前無寶珠資料");
			return;
		}
		else if (ExtendFunction.IsRoleMain(id))
		{
			// No icon is created for a whole character.
			Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
		}			
		else if (ExtendFunction.IsCostumes(id))
		{
			//Costume DATA
			Costume _costume = Singleton<CostumeModule>.Ins.GetCostume(id);
			if (_costume.CostumesDataSetting == null)
			{
				Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + id);
				return;
			}
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume, (Costume iCostume, CostumeIcon iCostumeIcon) =>
			{
				Utility.AddChild(iCostumeIcon.gameObject, iIconUI, false);
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
			});

		}
		else
		{
			Debug.LogWarning("It cant handle for setting id : "+id);
		}
	}
	/// <summary>
	/// Each row has three states: already claimed shows only Recieved; goal reached shows Btn_On to
	/// claim; below the goal, a deposit row shows Btn_On that opens the store, while a consume row
	/// shows Btn_Off. For example, with goal 500 on the deposit tab, a nowAmount of 300 opens the
	/// store and a nowAmount of 500 claims.
	/// </summary>
	private void SetListBtn(GameObject iObj, NewIAPDepositData iData, DepositMissionClass iCelebrationData)
	{
		GameObject _recievedObj = iObj.transform.Find("Recieved").gameObject;
		GameObject _btnOnObj = iObj.transform.Find("Btn_On").gameObject;
		GameObject _btnOffObj = iObj.transform.Find("Btn_Off").gameObject;

		// The label is reset on every call because UpdateBtn reuses rows, where the store branch
		// may have replaced this text.
		ExtendFunction.SetText(GetGO(_btnOnObj.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.Mail.receive));
		// The component is added only once, so later calls from UpdateBtn replace OnBtnClickCall
		// instead of stacking click handlers.
		if (_btnOnObj.GetComponent<BtnClickEvent>() == null)
		{
			_btnOnObj.AddComponent<BtnClickEvent>();
		}

		bool _goToIap = false;
		if (m_newIAPkModule.GetNewIAPDepositBtnState(iData, iCelebrationData.dc_id))//領取完畢
		{
			_recievedObj.SetActive(true);
			_btnOnObj.SetActive(false);
			_btnOffObj.SetActive(false);
		}
		else
		{
			if (iCelebrationData.goalValue <= iData.nowAmount)
			{
				_recievedObj.SetActive(false);
				_btnOnObj.SetActive(true);
				_btnOffObj.SetActive(false);
				_btnOnObj.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
				{
					// _goToIap is still false in this branch, so the click claims the reward.
					OnReceiveClick(_goToIap, iCelebrationData.dc_id);
				};
			}
			else
			{
				// The lambda below captures this variable, and it is not changed after this point,
				// so the click sees the value set here.
				_goToIap = iData.depositType == eDepositType.NewIAPAccumulateDeposit ? true : false;
				_recievedObj.SetActive(false);
				_btnOffObj.SetActive(!_goToIap);
				_btnOnObj.SetActive(_goToIap);
				_btnOnObj.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
				{
					OnReceiveClick(_goToIap, iCelebrationData.dc_id);
				};
				if (_goToIap)
				{
					ExtendFunction.SetText(GetGO(_btnOnObj.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.SpecialWord.value));
				}
			}
		}
	}

	/// <summary>
	/// The store branch only opens the gift store on the UI stack. The claim branch sends the
	/// current tab type together with the mission's dc_id.
	/// </summary>
	private void OnReceiveClick(bool iGoToIap, int iDcID)
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		if (iGoToIap)
		{
			Singleton<LoadingViewModule>.Ins.Loading(true, true);
			Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main", (iap )=> 
			{
				Singleton<LoadingViewModule>.Ins.Loading(false);
			});
		}
		else
		{
			Singleton<LoadingViewModule>.Ins.Loading(true);

			m_newIAPkModule.RequestNewIAPReceiveGiftPacket(m_eDepositType, iDcID, () => 
			{
				UpdateBtn();
				// The activity-wide red dot is switched off only when no list has anything left to
				// claim.
				bool _haveReceive = m_newIAPkModule.CheckNewIAPAllListCanReceive();
				if (!_haveReceive)
				{
					Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.NewIAP, eRedDotState.Off);
				}
				
				Singleton<LoadingViewModule>.Ins.Loading(false);
			}, 
			() =>
			{
				Singleton<LoadingViewModule>.Ins.Loading(false);
			});
		}
	}
	/// <summary>
	/// Rows are rebound only when their count equals the settings count, while the tab red dots are
	/// refreshed either way.
	/// </summary>
	private void UpdateBtn()
	{
		NewIAPDepositData newIAPData = m_newIAPkModule.GetNewIAPDepositDataByType(m_eDepositType);
		if (newIAPData != null)
		{
			List<DepositMissionClass> mCData = m_newIAPkModule.GetNewIAPSettingsData(m_eDepositType);
			if (mCData.Count == m_listMain.transform.childCount)
			{
				for (int i = 0; i < m_listMain.transform.childCount; i++)
				{
					GameObject oldCelebrationObj = m_listMain.transform.GetChild(i).gameObject;
					SetListBtn(oldCelebrationObj, newIAPData, mCData[i]);
				}
			}
		}
		for (int i = 0; i < m_btnTablist.Count; i++)
		{
			GetGO(m_btnTablist[i].transform, "redPoint").SetActive(m_newIAPkModule.CheckNewIAPCanReceiveByType(m_btnTabTypelist[i]));//Set red Point
		}

	}
	#endregion
	#region OnDataChange


	/// <summary>
	/// This does nothing while the module already holds data. Otherwise, after the coroutine fetch,
	/// it clears the tab state, destroys the old buttons and rebuilds them, which also reselects
	/// the first tab.
	/// </summary>
	public void ResetData()
	{
		if (Singleton<NewIAPModule>.Ins.NewIAPDepositDataList.Count <= 0)
		{
			StartCoroutine(Singleton<NewIAPModule>.Ins.GetNewIAPDepositDataList(
				() =>
				{
					m_btnTabTypelist.Clear();
					m_btnTablist.Clear();
					m_tabOnBg = null;
					//按鈕全部清除
					for (int i = 0; i < m_btnListMain.transform.childCount; i++)
					{
						GameObject oldBtnObj = m_btnListMain.transform.GetChild(i).gameObject;
						Destroy(oldBtnObj);
					}
					SetTabBtn();
					SetTabBtnInfo();
				}));
		}

	}
	#endregion
}
/// <summary>
/// The state of one deposit type: the player's current amount, the dc id list and the display name.
/// The properties can be set only by the constructor, and the list is kept by reference.
/// </summary>
public class NewIAPDepositData
{
	public eDepositType depositType { get; private set; }

	public int nowAmount { get; private set; }
	public List<int> dcID { get; private set; }

	public string name { get; private set; }
	public NewIAPDepositData(eDepositType iDepositType, int iNowAmount, List<int> iDcID, string iName)
	{
		depositType = iDepositType;
		nowAmount = iNowAmount;
		dcID = iDcID;
		name = iName;
	}
}

/*
 * Builds a reusable pop-up dialog whose buttons, texts and callbacks depend on which Set method
 * the caller runs after the view is created. Awake finds the child objects by name and stores them
 * in m_gameObjectGroup, whose order must match eDialogTextGroup. It hides the buttons and wires
 * each clickable one to OnBtnClick with its own enum value. A Set method then shows the buttons it
 * needs and stores Action fields. OnBtnClick, or OnEscKeyCalled, later runs the stored action for
 * the pressed button and closes the view. The many-button layout instead clones template buttons
 * and routes their clicks through OnManyBtnClick by list index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static RPSUtility;

/// <summary>
/// Global_文字小框框(通用)
/// </summary>

public sealed class Global_TextDialog_UIView : MainUIBase
{
	//==============================================================================
	// 元件變數

	private GameObject[] m_gameObjectGroup = null;


	//==============================================================================
	// 其他參數
	private Action m_Command_Close = null;
	/// <summary>
	/// Set only by the six-argument SetContentSimple; Confirm runs it after m_Command_Close.
	/// </summary>
	private Action m_MiddleCommand = null;
	private Action m_LeftBtnCommand = null;
	private Action m_RightBtnCommand = null;
	/// <summary>
	/// The diamond and coin buy actions, set by SetContentDiamond and SetContentCoin and run by
	/// Btn_Diamond and Btn_Coin.
	/// </summary>
	private Action m_DiamondBtnCommand = null;
	private Action m_CoinBtnCommand = null;
	private Action m_LeftDiamondBtnCommand = null;
	private Action m_RightDiamondBtnCommand = null;
	/// <summary>
	/// Run by OnBtnClick for ESC_Called. It stays null until a Set method assigns it, and then ESC
	/// only closes the dialog.
	/// </summary>
	private Action m_ESC_CallFunction = null;
	//DialogManyBtnSetting
	private List<ManyBtnInfo> m_ManyBtnInfoList;

	/// <summary>
	/// Only SetContentFull clears this; while it is false OnEscKeyCalled does nothing and the
	/// dialog stays open on ESC.
	/// </summary>
	private bool isEscWork = true;

	//==============================================================================
	//==============================================================================

	private enum eDialogTextGroup
	{
		/// <summary>
		/// Values 0 to 10 index m_gameObjectGroup in the same order as the names in Awake.
		/// ESC_Called has no object and serves only as a dispatch key in OnBtnClick.
		/// </summary>
		None = -1,
		Txt_Tilte,
		Txt_Content,
		Btn_Back,
		Btn_Confirm,
		Btn_Cancel,
		Btn_OK,
		Btn_Diamond,
		Btn_Coin,
		Two_Btn_Diamond,
		Btn_Diamond_Left,
		Btn_Diamond_Right,
		ESC_Called,
		MAX
	}


	public override void OnCreateUISend(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
	{
	}

	public override void OnEscKeyCalled()
	{
		if(isEscWork)
		{
			OnBtnClick(eDialogTextGroup.ESC_Called);
		}
	}

	public override void OnUIMessage(params object[] iObject)
	{
		// Expects the message enum in the first element; an empty array throws before the switch.
		// Every other message is ignored.
		eDialogUIMessage ieDialogUIMessage = (eDialogUIMessage)iObject[0];
		switch (ieDialogUIMessage)
		{
			case eDialogUIMessage.AutoReload_Finish:
				this.DesrtoyUIView_MySelf();
				break;
		}
	}

	public override void OnDirectlyCloseThisUI()
	{
		// Removes the object at once, without a sound and without running any stored action.
		Destroy(this.gameObject);
	}


	void Awake()
	{
		// Paired with LoadingCount_Sub in DelayCloseLoading, so the loading counter stays raised
		// from Awake until one frame after Start.
		Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
		// The order must match eDialogTextGroup from Txt_Tilte to Btn_Diamond_Right, because every
		// later access casts the enum to int as the index. Inserting a name here shifts every
		// later button.
		string[] iStrings = new string[] { "Tilte", "Text_content", "Btn_back", "Btn_confirm", "Btn_cancel", "Btn_ok", "Btn_diamond", "Btn_coin", "Two_Btn_diamond" ,"Btn_diamond_Left", "Btn_diamond_Right"};
		m_gameObjectGroup = GetGOs(this.transform, iStrings);
		// Only Btn_Back through Two_Btn_Diamond are hidden here; the left and right diamond
		// buttons keep their prefab state until SetOneOrTwoDiamondContentFull sets them.
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Back].SetActive(false);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].SetActive(false);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].SetActive(false);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].SetActive(false);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond].SetActive(false);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Coin].SetActive(false);
		m_gameObjectGroup[(int)eDialogTextGroup.Two_Btn_Diamond].SetActive(false);

		m_Command_Close = null;
		m_MiddleCommand = null;
		m_LeftBtnCommand = null;
		m_RightBtnCommand = null;
		m_LeftDiamondBtnCommand = null;
		m_RightDiamondBtnCommand = null;

		// Two_Btn_Diamond gets no click handler; each registered object passes its own enum value
		// to OnBtnClick.
		OnSettingClickEvent(eDialogTextGroup.Btn_Back);
		OnSettingClickEvent(eDialogTextGroup.Btn_Confirm);
		OnSettingClickEvent(eDialogTextGroup.Btn_Cancel);
		OnSettingClickEvent(eDialogTextGroup.Btn_OK, "01_11");
		OnSettingClickEvent(eDialogTextGroup.Btn_Diamond, "15_16");
		OnSettingClickEvent(eDialogTextGroup.Btn_Coin, "15_15");
		OnSettingClickEvent(eDialogTextGroup.Btn_Diamond_Left);
		OnSettingClickEvent(eDialogTextGroup.Btn_Diamond_Right);

		//文字設定
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].transform, "Text").SetText(eGameText.UIPhrase.Global.Confirm_text);
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].transform, "Text").SetText(eGameText.UIPhrase.Global.Cancel_text);
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].transform, "ConfrimBtn_Text").SetText(eGameText.UIPhrase.Global.Confirm_text);
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond].transform, "ConfrimBtn_Text").SetText(eGameText.UIPhrase.Global.buy);
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Coin].transform, "ConfrimBtn_Text").SetText(eGameText.UIPhrase.Global.buy);

	}

	private void OnSettingClickEvent(eDialogTextGroup ieDialogTextGroup, string iInputID = "-1")
	{
		this.SetClickComponent<eDialogTextGroup>(m_gameObjectGroup[(int)ieDialogTextGroup], this.OnBtnClick, ieDialogTextGroup, "-1");
	}

	void Start()
	{
		UIInitEnd();
		// The coroutine waits one frame after UIInitEnd before lowering the counter raised in
		// Awake.
		StartCoroutine(DelayCloseLoading());
	}

	IEnumerator DelayCloseLoading()
	{
		yield return null;
		Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
	}

	/// <summary>
	/// 設定簡易彈跳視窗(返回按鈕/標題/內容/中間按鈕)
	/// </summary>
	public void SetContentSimple(bool iShowBackBtn, string iTextTitle, string iTextContent, Action iCommand)
	{
		// An empty button text keeps the Confirm label set in Awake.
		SetContentSimple(iShowBackBtn, iTextTitle, iTextContent, string.Empty, iCommand );
	}

	/// <summary>
	/// 設定簡易彈跳視窗(返回按鈕/標題/內容/中間按鈕)
	/// </summary>
	public void SetContentSimple(bool iShowBackBtn, string iTextTitle, string iTextContent, string iBtnText, Action iCommand)
	{
		SetContent(iShowBackBtn, iTextTitle, iTextContent);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].SetActive(true);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].GetComponent<BtnClickEvent>().InputID = "01_25";
		// One action serves Back, Confirm and ESC, so whichever closes the dialog runs iCommand
		// once before the view is destroyed.
		m_Command_Close = iCommand;
		m_ESC_CallFunction = iCommand;

		// Only a non-empty label replaces the default Confirm text.
		if (iBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].transform, "ConfrimBtn_Text").SetText(iBtnText);
		}
	}

	/// 設定簡易彈跳視窗(返回按鈕/標題/內容/中間按鈕)跳多段小框
	public void SetContentSimple(bool iShowBackBtn, string iTextTitle, string iTextContent, string iBtnText, Action iCommand, Action iOkCommand)
	{
		SetContent(iShowBackBtn, iTextTitle, iTextContent);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].SetActive(true);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].GetComponent<BtnClickEvent>().InputID = "01_25";
		// m_Command_Close is left as it is here, so Confirm runs iOkCommand (after any
		// m_Command_Close from an earlier call) and ESC runs iCommand. Back only closes unless an
		// earlier call set m_Command_Close.
		m_MiddleCommand = iOkCommand;
		m_ESC_CallFunction = iCommand;
		
		if (iBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Confirm].transform, "ConfrimBtn_Text").SetText(iBtnText);
		}
	}

	/// <summary>
	/// 設定完整彈跳視窗(返回按鈕/標題/內容/左右兩顆按鈕)
	/// </summary>
	public void SetContentFull(bool iShowBackBtn, string iTextTitle, string iTextContent, Action iLeftBtnCommand, Action iRightBtnCommand)
	{
		// Empty labels keep the Cancel and Confirm texts from Awake.
		SetContentFull(iShowBackBtn, iTextTitle, iTextContent, string.Empty, string.Empty, iLeftBtnCommand, iRightBtnCommand);
	}

	/// <summary>
	/// 設定完整彈跳視窗(返回按鈕/標題/內容/左右兩顆按鈕)
	/// </summary>
	public void SetContentFull(bool iShowBackBtn, string iTextTitle, string iTextContent,
									string iLeftBtnText, string iRightBtnText, Action iLeftBtnCommand, Action iRightBtnCommand)
	{
		//把Esc指向左側按鈕
		isEscWork = false;
		// With isEscWork false, OnEscKeyCalled never dispatches ESC_Called, so the ESC key never
		// reaches this stored action.
		m_ESC_CallFunction = iLeftBtnCommand;


		SetContent(iShowBackBtn, iTextTitle, iTextContent);
		// Btn_Cancel shows the left text and Btn_OK the right text. OnBtnClick maps Btn_Cancel to
		// m_RightBtnCommand and Btn_OK to m_LeftBtnCommand, so pressing Btn_Cancel runs
		// iRightBtnCommand and pressing Btn_OK runs iLeftBtnCommand.
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].SetActive(true);
		if (iLeftBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].transform, "Text").SetText(iLeftBtnText);
		}
		m_LeftBtnCommand = iLeftBtnCommand;

		m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].SetActive(true);
		if (iRightBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_OK].transform, "Text").SetText(iRightBtnText);
		}
		m_RightBtnCommand = iRightBtnCommand;
	}

	/// <summary>
	/// 設定完整彈跳視窗(返回按鈕/標題/內容/左右兩顆按鈕)
	/// </summary>
	public void SetOneOrTwoDiamondContentFull(bool iShowBackBtn, bool iShowTwoBtn, string iTextTitle, string iTextContent,
									string iLeftBtnText, string iRightBtnText, string iNumLeftBtnText, string iNumRightBtnText, Action iLeftBtnCommand, Action iRightBtnCommand,
		int iCanBuyTimes, int iBuyMaxTimes)
	{
		// Leaves m_ESC_CallFunction and isEscWork unchanged, so ESC runs whatever an earlier call
		// stored, or only closes.
		SetContent(iShowBackBtn, iTextTitle, iTextContent);
		
		//兩顆按鈕
		if (iShowTwoBtn)
		{
			m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Left].SetActive(true);
			m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Right].SetActive(true);

			// A -1 in either count skips the checks and always shows Two_Btn_Diamond. Otherwise
			// Two_Btn_Diamond shows only while iCanBuyTimes > 0, and the left button only when
			// iBuyMaxTimes >= 10. Example: canBuy 3, max 5 shows Two_Btn_Diamond and the right
			// button but hides the left.
			if(iCanBuyTimes == -1 || iBuyMaxTimes == -1)
			{
				m_gameObjectGroup[(int)eDialogTextGroup.Two_Btn_Diamond].SetActive(true);
			}
			else
			{
				m_gameObjectGroup[(int)eDialogTextGroup.Two_Btn_Diamond].SetActive(iCanBuyTimes <= 0 ? false : true);
				m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Left].SetActive(iBuyMaxTimes >= 10 ? true : false);
			}
		}
		//一格按鈕
		else
		{
			// The one-button form always hides the left button, and iBuyMaxTimes only matters
			// through the -1 check.
			m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Left].SetActive(false);
			m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Right].SetActive(true);

			if (iCanBuyTimes == -1 || iBuyMaxTimes == -1)
			{
				m_gameObjectGroup[(int)eDialogTextGroup.Two_Btn_Diamond].SetActive(true);
			}
			else
			{
				m_gameObjectGroup[(int)eDialogTextGroup.Two_Btn_Diamond].SetActive(iCanBuyTimes <= 0 ? false : true);
			}
		}

		// 1 Text
		if (iLeftBtnText != string.Empty)
		{
			// Labels and numbers are written even when the left button is hidden, and empty
			// strings keep the prefab text.
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Left].transform, "ConfrimBtn_Text").SetText(iLeftBtnText);
		}
		if (iNumLeftBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Left].transform, "Text_Number").SetText(iNumLeftBtnText);
		}
		m_LeftDiamondBtnCommand = iLeftBtnCommand;

		//2 Text
		if (iRightBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Right].transform, "ConfrimBtn_Text").SetText(iRightBtnText);
		}
		if (iNumRightBtnText != string.Empty)
		{
			GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond_Right].transform, "Text_Number").SetText(iNumRightBtnText);
		}
		m_RightDiamondBtnCommand = iRightBtnCommand;
	}

	/// <summary>
	/// 設定多格彈跳視窗
	/// </summary>
	public void SetContentManyBtn(bool iShowBackBtn, string iTextTitle, string iTextContent, List<ManyBtnInfo> iManyBtnInfoList)
	{
		// The list is kept by reference; OnManyBtnClick reads the callback by index at click time,
		// so changing the list afterward changes what a click runs.
		m_ManyBtnInfoList = iManyBtnInfoList;
		SetContent(iShowBackBtn, iTextTitle, iTextContent);
		// These objects are found by name rather than through m_gameObjectGroup; Btn_group is not
		// part of that array.
		GetGO("Btn_back").SetActive(false);
		GetGO("Btn_group").SetActive(false);
		GetGO("Btn_confirm").SetActive(false);
		GetGO("Btn_diamond").SetActive(false);
		GetGO("Btn_coin").SetActive(false);
		GetGO("ManyBtn_group").SetActive(true);
		
		// A null list throws here after the title and content are already set. An empty list
		// leaves the group shown with no buttons.
		for (int i = 0; i < iManyBtnInfoList.Count; i++)
		{
			ManyBtnInfo ManyBtnInfoData = iManyBtnInfoList[i];
			ManyBtnInfo.ManyBtnInfoColorType ManyBtnInfoColorTypeData = ManyBtnInfoData.btnColorType;
			// The Diamond type copies "ManyBtn_item" and every other type copies "ManyBtn_ok". The
			// template stays where it is and the copy is added to ManyBtn_group.
			GameObject cloneitem = GameObject.Instantiate(GetGO(GetInstantiateUIName(ManyBtnInfoColorTypeData)).gameObject);
			// Img_Ad is hidden by default and its transform is kept so the AdReward case below can
			// show it.
			Transform imgAd = SetImgStateManyBtnInfo(cloneitem, "Img_Ad", false);
			SetImgStateManyBtnInfo(cloneitem, "gray", ManyBtnInfoData.IsGray);
			// The list index i is the click argument that OnManyBtnClick uses to find the entry.
			this.SetClickComponent<int>(cloneitem, OnManyBtnClick, i, "-1");
			cloneitem.transform.Find("Text").SetText(ManyBtnInfoData.btnName);
			cloneitem.SetActive(true);
			Utility.AddChild(cloneitem, GetGO("ManyBtn_group"), false);
			switch (ManyBtnInfoColorTypeData) 
			{
				case ManyBtnInfo.ManyBtnInfoColorType.AdReward:
					imgAd.gameObject.SetActive(true);
					break;
				case ManyBtnInfo.ManyBtnInfoColorType.Diamond:
					cloneitem.transform.Find("Text_Number").SetText(ManyBtnInfoData.Cost.ToString());
					// Diamond entries also show their cost and get a SimpleIcon set to the diamond
					// setting's asset.
					cloneitem.transform.Find("Root_Icon").gameObject.AddComponent<SimpleIcon>().SetIcon(Logic.GetDiamondSetting().uiAssetID);
					break;
			}
		}
	}

	/// <summary>
	/// transform.Find searches by child name and returns null when no child matches. In that case
	/// nothing is toggled and null is returned.
	/// </summary>
	private Transform SetImgStateManyBtnInfo(GameObject iBtn,string iUIName ,bool iIsActive)
	{
		Transform UITransformData = iBtn.transform.Find(iUIName);
		if (UITransformData)
		{
			UITransformData.gameObject.SetActive(iIsActive);
		}
		return UITransformData;
	}

	private string GetInstantiateUIName(ManyBtnInfo.ManyBtnInfoColorType ieManyBtnInfoColorType)
	{
		switch(ieManyBtnInfoColorType)
		{
			case ManyBtnInfo.ManyBtnInfoColorType.Diamond:
				return "ManyBtn_item";
			default:
				return "ManyBtn_ok";
		}
	}

	/// <summary>
	/// ManyBtn相關
	/// </summary>
	private void OnManyBtnClick(int iManyBtnInfoListIndex)
	{
		// Every option plays the back sound and asks for the view to close before its callback
		// runs. A null callback only closes the view.
		PlaySE("02_ClickBack");
		this.DesrtoyUIView_MySelf();
		if (m_ManyBtnInfoList[iManyBtnInfoListIndex].ClickCallBack != null) m_ManyBtnInfoList[iManyBtnInfoListIndex].ClickCallBack.Invoke();
	}

	/// <summary>
	/// 設定鑽石彈跳視窗
	/// </summary>
	public void SetContentDiamond(string iTextTitle, string iTextContent, int iDiamond, Action iClickOKCallBack, Action iRightCanaalCallBack)
	{
		// ESC and the Cancel button both run iRightCanaalCallBack, because OnBtnClick maps
		// Btn_Cancel to m_RightBtnCommand. Back is always hidden by the false below.
		m_ESC_CallFunction = iRightCanaalCallBack;

		SetContent(false, iTextTitle, iTextContent);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond].SetActive(true);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].SetActive(true);
		m_DiamondBtnCommand = iClickOKCallBack;
		m_RightBtnCommand = iRightCanaalCallBack;
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond].transform, "Text_Number").SetText(iDiamond.ToString());
	}

	/// <summary>
	/// 設定金幣彈跳視窗
	/// </summary>
	public void SetContentCoin(string iTextTitle, string iTextContent, int iCoin, Action iClickOKCallBack, Action iRightCanaalCallBack)
	{
		m_ESC_CallFunction = iRightCanaalCallBack;

		SetContent(false, iTextTitle, iTextContent);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Coin].SetActive(true);
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Cancel].SetActive(true);
		m_CoinBtnCommand = iClickOKCallBack;
		m_RightBtnCommand = iRightCanaalCallBack;

		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Coin].transform, "Text_Number").SetText(iCoin.ToString());
	}

	/// <summary>
	/// Shared by every Set method; it sets only Back visibility, the title and the content, and
	/// leaves the other buttons as they were.
	/// </summary>
	private void SetContent(bool iShowBackBtn, string iTextTitle, string iTextContent)
	{
		m_gameObjectGroup[(int)eDialogTextGroup.Btn_Back].SetActive(iShowBackBtn);
		m_gameObjectGroup[(int)eDialogTextGroup.Txt_Tilte].SetText(iTextTitle);
		m_gameObjectGroup[(int)eDialogTextGroup.Txt_Content].SetText(iTextContent);
	}


	//只有內容
	public void ResetContentDiamond(string iTextContent, int iDiamond)
	{
		// The Reset methods update an open dialog's content and amount without touching its
		// buttons or stored actions.
		ResetContent(iTextContent);
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Diamond].transform, "Text_Number").SetText(iDiamond.ToString());
	}

	public void ResetContentCoin(string iTextContent, int iCoin)
	{
		ResetContent(iTextContent);
		GetGO(m_gameObjectGroup[(int)eDialogTextGroup.Btn_Coin].transform, "Text_Number").SetText(iCoin.ToString());
	}

	public void ResetContent(string iTextContent)
	{
		m_gameObjectGroup[(int)eDialogTextGroup.Txt_Content].SetText(iTextContent);
	}



	/// <summary>
	/// Back plays the back sound; every other button, and ESC, plays the click-into sound.
	/// </summary>
	private void OnBtnClick(eDialogTextGroup iEnumOnClick)
	{
		// backBtn返回鍵(2)
		if (iEnumOnClick == eDialogTextGroup.Btn_Back)
		{
			PlaySE("02_ClickBack");
		}
		else
		{
			PlaySE("01_ClickInto");
		}

		// Each case runs its stored action only when one was assigned. A button whose action is
		// null still closes the dialog below.
		switch (iEnumOnClick)
		{
			case eDialogTextGroup.Btn_Back:
				if (m_Command_Close != null)
				{
					m_Command_Close();
				}
				break;
			case eDialogTextGroup.Btn_Confirm:
				if (m_Command_Close != null)
				{
					m_Command_Close();
				}
				if (m_MiddleCommand != null)
				{
					m_MiddleCommand();
				}
				break;
			case eDialogTextGroup.Btn_Cancel:
				if (m_RightBtnCommand != null)
				{
					m_RightBtnCommand();
				}
				break;
			case eDialogTextGroup.Btn_OK:
				if (m_LeftBtnCommand != null)
				{
					m_LeftBtnCommand();
				}
				break;
			case eDialogTextGroup.Btn_Diamond:
				if (m_DiamondBtnCommand != null)
				{
					m_DiamondBtnCommand();
				}
				break;
			case eDialogTextGroup.Btn_Coin:
				if (m_CoinBtnCommand != null)
				{
					m_CoinBtnCommand();
				}
				break;
			case eDialogTextGroup.Btn_Diamond_Left:
				if (m_LeftDiamondBtnCommand != null)
				{
					m_LeftDiamondBtnCommand();
				}
				break;
			case eDialogTextGroup.Btn_Diamond_Right:
				if (m_RightDiamondBtnCommand != null)
				{
					m_RightDiamondBtnCommand();
				}
				break;
			case eDialogTextGroup.ESC_Called:
				if(m_ESC_CallFunction != null)
				{
					m_ESC_CallFunction();
				}
				break;
			default:
				break;
		}
		// Reached for every value, so any button press or dispatched ESC closes the view after its
		// action has run.
		this.DesrtoyUIView_MySelf();
	}

	/// <summary>
	/// 給外面用來關閉自己 
	/// </summary>
	public void CloseUI()
	{
		// Closes without a sound and without running any stored action.
		this.DesrtoyUIView_MySelf();
	}
}

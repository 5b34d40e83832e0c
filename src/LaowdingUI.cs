/*
 * Shows loading overlays in several exclusive modes (tip, gray, black, alpha), recorded in
 * m_LoadingViewState. Every mode begins with CloseAll, which hides the layers of the previous
 * mode. Gray mode shows a see-through alpha layer first and switches to the gray screen after a
 * delay only if the state is still gray, and hiding any mode stops that pending coroutine. Tip
 * mode picks a weighted-random picture and text entry from activity or settings data, loads the
 * picture prefab asynchronously and places it in one of three type slots. Separate alpha layers
 * and the counted tip panel are toggled directly and don't touch the mode state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LaowdingUI : MainUIBase
{
	/// <summary>
	/// Set by each public mode method; DelayShowGrayLoading reads it to check that gray loading is
	/// still wanted after the wait.
	/// </summary>
	private eLoadingViewState m_LoadingViewState = eLoadingViewState.None;
	/// <summary>
	/// Records whether the counted tip panel is open. A picture whose prefab arrives after the
	/// panel has closed is destroyed instead of being shown.
	/// </summary>
	private bool m_counted_tipLoading = false;

	private enum eLoadingViewState
	{
		None = 0,
		TipLoading,
		GrayLoading,
		BlackLoading,
		AlpahLoading,
	}

	/// <summary>
	/// A tip picture that has been loaded but not shown, kept inactive under the queue node with
	/// its text and slot type.
	/// </summary>
	public class LoadingPicInQueue
	{
		public GameObject Pic;
		public string Tip = string.Empty;
		public int TipType = -1;
	}

	/// <summary>
	/// First-in first-out: Add_OnScreenWaittingToShow shows element 0 and removes it.
	/// </summary>
	List<LoadingPicInQueue> m_LoadingPicInQueueList = new List<LoadingPicInQueue>();

	/// <summary> 官方建的的UIview，創建後會立刻通知你創建狀況，此處可以做 以創建時"同一個時間點"以內的事件 (EX送Server...)
	/// </summary>
	public override void OnCreateUISend(params object[] iObjects)
	{
	}

	/// <summary> === 官方建的的UIview，以創建物件同個Stack上，其他Stack將Instantiate呼叫此Function，供你使用 ===
	/// </summary>
	public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
	{
	}

	/// <summary> 
	/// === 官方建的的UIview，最頂端視窗呼叫Esc離開觸發 === 
	/// </summary>
	public override void OnEscKeyCalled()
	{
	}

	/// <summary> 官方建的的UIview，透過 MessageBundle CS file，任意類別都可以存取這個泛型
	/// </summary>
	public override void OnUIMessage(params object[] iObject)
	{
	}
    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Hides all overlay children, then turns the two background roots back on and turns off the
    /// system dialog alpha layer, which CloseAll doesn't reach.
    /// </summary>
    private void Awake()
	{
		if (m_LoadingViewState == eLoadingViewState.GrayLoading)
		{

		}

		CloseAll();
		GetGO("BG").SetActive(true);
		GetGO("BG_System").SetActive(true);

		GetGO("bg_alpha_forSystemGlobalDialog").SetActive(false);
	}

	/// <summary>
	/// The BG children are hidden. The Animation and Picture_And_Text containers stay active with
	/// their children hidden, so a later mode only needs to turn on the one child it wants.
	/// </summary>
	private void CloseAll()
	{
		ChildAllActiveFalse(GetGO("BG").transform);

		GetGO("Animation").SetActive(true);
		ChildAllActiveFalse(GetGO("Animation").transform);
		GetGO("Picture_And_Text").SetActive(true);
		ChildAllActiveFalse(GetGO("Picture_And_Text").transform);
	}

	/// <summary>
	/// 關閉所有子遊戲物件
	/// </summary>
	/// <param name="iTran"></param>
	private void ChildAllActiveFalse(Transform iTran)
	{
		// Only direct children are turned off; grandchildren keep their own active flags.
		foreach (Transform _childTran in iTran)
		{
			_childTran.gameObject.SetActive(false);
		}
	}

    private void Start()
    {
        UIInitEnd();
    }

	//官方的視窗基本上都會繼承MainUIBase

	/// <summary>
	/// 是否為Alpah讀取畫面
	/// </summary>
	/// <param name="iShow"></param>
	public void AlphaLoading(bool iShow)
	{
		// Showing switches to the bare alpha layer. Hiding resets the state, closes all layers and
		// stops any delayed gray switch.
		if (iShow)
		{
			m_LoadingViewState = eLoadingViewState.AlpahLoading;
			SetAlphaLoading();
		}
		else
		{
			m_LoadingViewState = eLoadingViewState.None;
			CloseAll();
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// 是否為Tip讀取畫面（顯示圖片、文字）
	/// </summary>
	/// <param name="iShow"></param>
	public void TipLoading(bool iShow, int iCondition)
	{
		if (iShow)
		{
			// set values
			m_LoadingViewState = eLoadingViewState.TipLoading;


			// Pictures from the previous tip are destroyed before a new one is placed.
			ClearTip();
			// If a picture is already queued, it is shown at once; otherwise one is loaded and
			// shown when its prefab arrives. If no entry is found, the callback still runs but
			// finds the queue empty and shows nothing.
			if (m_LoadingPicInQueueList.Count == 0)
			{
				Load_NextTipPictureAndText(iCondition, Add_OnScreenWaittingToShow);
			}
			else
			{
				Add_OnScreenWaittingToShow();
			}

			// check view
			SetTipLoading();
		}
		else
		{
			m_LoadingViewState = eLoadingViewState.None;
			CloseAll();
			StopAllCoroutines();
		}
	}

	/// <summary>
	/// 是否為Loading畫面
	/// </summary>
	/// <param name="iShow"></param>
	public void Loading(bool iShow, bool iIsAllBlackBG = false)
	{
		// Example: Loading(true) sets the gray state and shows the alpha layer at once, then after
		// 1.5 seconds shows the gray background and animation. Calling Loading(false) before that
		// sets None and stops the coroutine, so gray never appears.
		if (!iShow)
		{
			m_LoadingViewState = eLoadingViewState.None;
			CloseAll();
			StopAllCoroutines();
		}
		else if (iIsAllBlackBG)
		{
			m_LoadingViewState = eLoadingViewState.BlackLoading;
			SetAllBlackLoading();
		}
		else
		{
			m_LoadingViewState = eLoadingViewState.GrayLoading;
			StartCoroutine(DelayShowGrayLoading(1.5f));
		}
	}

	IEnumerator DelayShowGrayLoading(float iWaitTime)
	{
		SetAlphaLoading();
		yield return new WaitForSeconds(iWaitTime);
		// Another mode, such as AlphaLoading(true), can change the state during the wait, and this
		// check then keeps gray from replacing that mode.
		if (m_LoadingViewState == eLoadingViewState.GrayLoading)
		{
			SetGrayLoading();
		}
	}

	//============================  Tip 相關  ============================
	/// <summary>
	/// 清除Tip上節點內容
	/// </summary>
	void ClearTip()
	{
		// Empties the three non-counted tip slots; Unity defers Destroy to the end of the frame,
		// so destroying while iterating the children is fine.
		Transform _container_Tip = GetGO("picture_LoadingRoot_Type1").transform;
		GetGO("picture_LoadingText_Type1").GetComponent<Text>().text = string.Empty;

		foreach (Transform _childTran in _container_Tip)
		{
			Destroy(_childTran.gameObject);
		}

		_container_Tip = GetGO("picture_LoadingRoot_Type2").transform;
		GetGO("picture_LoadingText_Type2").GetComponent<Text>().text = string.Empty;

		foreach (Transform _childTran in _container_Tip)
		{
			Destroy(_childTran.gameObject);
		}

		_container_Tip = GetGO("picture_LoadingRoot_Type3").transform;
		GetGO("picture_LoadingText_Type3").GetComponent<Text>().text = string.Empty;

		foreach (Transform _childTran in _container_Tip)
		{
			Destroy(_childTran.gameObject);
		}
	}

	void Load_NextTipPictureAndText(int iCondition, System.Action iCompleteCallBack)
	{
		// Get PicPrefabName.
		string _finalPicAssetName = string.Empty;
		string _finalTextContent = string.Empty;
		int _refType = 0;

		Get_NextTipPictureAndText_OnlyValue(iCondition, ref _finalPicAssetName, ref _finalTextContent, ref _refType);

		// An empty picture name or text means no entry was found. The callback still runs so the
		// caller can move on, but nothing is queued.
		if (_finalPicAssetName == string.Empty || _finalTextContent == string.Empty)
		{
			if (iCompleteCallBack != null)
			{
				iCompleteCallBack();
			}
		}
		else
		{
			// The lambda captures the text and type, which stay valid until the prefab arrives.
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_finalPicAssetName, (GameObject iGo) =>
			{
				AddInQueue(iGo, _finalTextContent, _refType);

				if (iCompleteCallBack != null)
				{
					iCompleteCallBack();
				}
			}
			);
		}
	}

	void AddInQueue(GameObject iPicture, string iText, int iType)
	{
		// Kept inactive under the queue node so the picture is not seen until SetTipPictureAndText
		// moves it into a slot.
		iPicture.SetActive(false);
		Utility.AddChild(iPicture, GetGO("picture_Loading_RD_Queue"), false);

		m_LoadingPicInQueueList.Add(new LoadingPicInQueue() { Pic = iPicture, Tip = iText, TipType = iType });
	}

	void Add_OnScreenWaittingToShow()
	{
		if (m_LoadingPicInQueueList.Count > 0)
		{
			SetTipPictureAndText(m_LoadingPicInQueueList[0].Pic, m_LoadingPicInQueueList[0].Tip, m_LoadingPicInQueueList[0].TipType);
			m_LoadingPicInQueueList.RemoveAt(0);
		}
	}

	void SetTipPictureAndText(GameObject iPicture, string iText, int iTipType)
	{
		// Types 1 to 3 choose a slot by name. For example, type 2 uses picture_LoadingRoot_Type2
		// and picture_LoadingText_Type2; any other type leaves the picture hidden where it is.
		switch (iTipType)
		{
			case 1:
			case 2:
			case 3:
				iPicture.SetActive(true);
				Utility.AddChild(iPicture, GetGO("picture_LoadingRoot_Type" + iTipType), false);
				GetGO("picture_LoadingText_Type" + iTipType).GetComponent<Text>().text = iText;
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// 設定除了文字和圖片外的所有畫布
	/// </summary>
	private void SetTipLoading()
	{
		CloseAll();
		GetGO("bg_AllBlack").SetActive(true);
		GetGO("TipSmallLoading").SetActive(true);
		GetGO("picture_Loading_Type1").SetActive(true);
		GetGO("picture_Loading_Type2").SetActive(true);
		GetGO("picture_Loading_Type3").SetActive(true);
	}

	//============================================================

	/// <summary>
	/// 設定Alpha圖層，CloseAll
	/// </summary>
	private void SetAlphaLoading()
	{
		CloseAll();
		GetGO("bg_alpha").SetActive(true);
	}

	/// <summary>
	/// 設定Black Loading 畫面，CloseAll
	/// </summary>
	private void SetAllBlackLoading()
	{
		CloseAll();
		GetGO("bg_AllBlack").SetActive(true);
		GetGO("BigLoading_animation").SetActive(true);
	}

	/// <summary>
	/// 設定灰色 Loading 畫面，CloseAll
	/// </summary>
	private void SetGrayLoading()
	{
		CloseAll();
		GetGO("bg_gray").SetActive(true);
		GetGO("BigLoading_animation").SetActive(true);
	}

	//============================  System Global Dialog 的相關 Alpha  ============================

	public void SystemGlobalDialogAlphaLoading(bool iShow)
	{
		// Each of these alpha-layer toggles sets its own object directly and leaves
		// m_LoadingViewState and the coroutines unchanged.
		GetGO("bg_alpha_forSystemGlobalDialog").SetActive(iShow);
	}

	//==== Global_NoneStackUI_All_UIView SystemIcon 的alpha
	public void SystemIcon_AlphaLoading(bool iShow)
	{
		GetGO("bg_alpha_forSystemIcon").SetActive(iShow);
	}

	/// <summary>
	/// 設定 Alpha圖層(不計數)：強制等待使用
	/// </summary>
	public void AlphaLoading_Force(bool iShow)
	{
		GetGO("bg_alpha_Force").SetActive(iShow);
	}

	/// <summary>
	/// 設定 Alpha圖層(不計數)：統一等待使用
	/// </summary>
	public void AlphaLoading_Betty(bool iShow)
	{
		GetGO("bg_alpha_Betty").SetActive(iShow);
	}

	/// <summary>
	/// 設定 Alpha圖層(不計數)：等待戰鬥場景動畫
	/// </summary>
	public void AlphaLoading_Clark(bool iShow)
	{
		GetGO("bg_alpha_Clark").SetActive(iShow);
	}

	/// <summary>
	/// 設定 Alpha圖層(不計數)：等待戰鬥場景動畫 (最上層)
	/// </summary>
	public void AlphaLoading_Bravelix(bool iShow)
	{
		GetGO("bg_alpha_Bravelix").SetActive(iShow);
	}
	//============================================================

	public void CountedLoading(bool iShow)
	{
		if (iShow)
		{
		}
		GetGO("NormalLoadingCount").SetActive(iShow);
	}

	/// <summary>
	/// 消除使用請使用 Counted_TipLoading(false)
	/// </summary>
	/// <param name="iShow"></param>
	/// <param name="iCondition"></param>
	public void Counted_TipLoading(bool iShow, int iCondition = -1)
	{
		// Hiding clears the flag before clearing the slots, so a picture still loading will be
		// destroyed when it arrives. TipLoadingCount is toggled in both branches.
		if (!iShow)
		{
			m_counted_tipLoading = false;
			Clear_CountedTip();
		}
		else
		{
			m_counted_tipLoading = true;
			Load_TipPictureAndText(iCondition, (TipLoadingClass obj) =>
			{
				// A null object means no tip entry was found, and then only the empty panel is
				// shown.
				if (obj != null)
				{
					SetTipPictureAndText_Counted(obj.PicGO, obj.TextContent, obj.tipType);
				}
			}
			);
		}

		GetGO("TipLoadingCount").SetActive(iShow);
	}

	void Clear_CountedTip()
	{
		// Does the same job as ClearTip but on the _Counted slots.
		Transform _container_Tip = GetGO("picture_LoadingRoot_Type1_Counted").transform;
		GetGO("picture_LoadingText_Type1_Counted").GetComponent<Text>().text = string.Empty;

		foreach (Transform _childTran in _container_Tip)
		{
			Destroy(_childTran.gameObject);
		}

		_container_Tip = GetGO("picture_LoadingRoot_Type2_Counted").transform;
		GetGO("picture_LoadingText_Type2_Counted").GetComponent<Text>().text = string.Empty;

		foreach (Transform _childTran in _container_Tip)
		{
			Destroy(_childTran.gameObject);
		}

		_container_Tip = GetGO("picture_LoadingRoot_Type3_Counted").transform;
		GetGO("picture_LoadingText_Type3_Counted").GetComponent<Text>().text = string.Empty;

		foreach (Transform _childTran in _container_Tip)
		{
			Destroy(_childTran.gameObject);
		}
	}

	/// <summary>
	/// Picks an entry the same way as Load_NextTipPictureAndText, but hands the result to the
	/// caller as a TipLoadingClass instead of queueing it, or hands over null when no entry was
	/// found.
	/// </summary>
	void Load_TipPictureAndText(int iCondition, System.Action<TipLoadingClass> iCompleteCallBack)
	{
		// Get PicPrefabName.
		string _finalPicAssetName = string.Empty;
		string _finalTextContent = string.Empty;
		int _refType = 0;

		Get_NextTipPictureAndText_OnlyValue(iCondition, ref _finalPicAssetName, ref _finalTextContent, ref _refType);

		if (_finalPicAssetName == string.Empty || _finalTextContent == string.Empty)
		{
			if (iCompleteCallBack != null)
			{
				iCompleteCallBack(null);
			}
		}
		else
		{
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_finalPicAssetName, (GameObject iGo) =>
			{
				if (iCompleteCallBack != null)
				{
					TipLoadingClass _TipObje = new TipLoadingClass();
					_TipObje.PicGO = iGo;
					_TipObje.TextContent = _finalTextContent;
					_TipObje.tipType = _refType;
					iCompleteCallBack(_TipObje);
				}
			}
			);
		}
	}

	void SetTipPictureAndText_Counted(GameObject iPicture, string iText, int iTipType)
	{
		switch (iTipType)
		{
			case 1:
			case 2:
			case 3:
				// The panel may have closed while the prefab loaded, and destroying the picture
				// then keeps it from being added to a hidden slot.
				if (m_counted_tipLoading)
				{
					iPicture.SetActive(true);
					Utility.AddChild(iPicture, GetGO("picture_LoadingRoot_Type" + iTipType + "_Counted"), false);
					GetGO("picture_LoadingText_Type" + iTipType + "_Counted").GetComponent<Text>().text = iText;
				}
				else
				{
					Destroy(iPicture);
				}
				break;
			default:
				break;
		}
	}

	void Get_NextTipPictureAndText_OnlyValue(int iCondition, ref string refFinalPicAssetName, ref string refFinalTextContent, ref int refType)
	{
		// The outputs are reset first, so every early return leaves empty strings, which both
		// callers treat as no tip. refType is not reset and keeps the caller's value.
		refFinalPicAssetName = string.Empty;
		refFinalTextContent = string.Empty;

		if (Singleton<SettingsModule>.isSingletonExist())
		{
			List<TipLoadingPictureData> _SettingDataList = null;
			// Activity data replaces the settings table when it has any entries. Condition -1
			// takes every entry; any other value keeps only the entries with that condition.
			if (Singleton<ActivityModule>.Ins.m_TipLoadingPictureDataList.Count > 0)
			{
				if (iCondition == -1)
				{
					_SettingDataList = Singleton<ActivityModule>.Ins.m_TipLoadingPictureDataList;
				}
				else
				{
					_SettingDataList = Singleton<ActivityModule>.Ins.m_TipLoadingPictureDataList.FindAll(x => x.condition == iCondition);
				}
			}
			else
			{
				if (iCondition == -1)
				{
					_SettingDataList = Singleton<SettingsModule>.Ins.GetSettingsData<TipLoadingPictureData>();
				}
				else
				{
					_SettingDataList = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TipLoadingPictureData>>(ExcelEnum.TipLoadingPictureData.condition, iCondition, true);
				}
			}

			if (_SettingDataList == null || _SettingDataList.Count == 0)
			{
				return;
			}

			//===========================================
			int _totalChance = 0;
			for (int i = 0; i < _SettingDataList.Count; i++)
			{
				_totalChance += _SettingDataList[i].chance;
			}

			// Weighted pick. For example, with chances 3 and 1 the total is 4, and the integer
			// Random.Range returns 0 to 3: values 0 to 2 fall on index 0 and 3 falls on index 1.
			// With a total of 0 the loop never goes below zero, so index 0 stays chosen.
			int _sum = Random.Range(0, _totalChance);
			int _nowDataInx = 0;
			for (int i = 0; i < _SettingDataList.Count; i++)
			{
				_sum -= _SettingDataList[i].chance;
				if (_sum < 0)
				{
					_nowDataInx = i;
					break;
				}
			}
			//===========================================

			refFinalPicAssetName = _SettingDataList[_nowDataInx].prefabPicName;

			int _tipGroup = 0;
			// If the tip field is not an integer, TryParse leaves 0, so free text falls into the
			// branch that uses the tip itself as the text.
			int.TryParse(Utility.GetTextByNewLineSymbol(_SettingDataList[_nowDataInx].tip), out _tipGroup);

			// -1 takes a random tip from all TipTextData rows, 0 uses the entry's own tip text,
			// and any other value takes a random tip from the rows in that tipGroup.
			if (_tipGroup == -1)
			{
				List<TipTextData> _TipTextDataList = Singleton<SettingsModule>.Ins.GetSettingsData<TipTextData>();
				int _inx = UnityEngine.Random.Range(0, _TipTextDataList.Count);
				refFinalTextContent = _TipTextDataList[_inx].tip;
				refType = _SettingDataList[_nowDataInx].type;
			}
			else if (_tipGroup == 0)
			{
				refFinalTextContent = Utility.GetTextByNewLineSymbol(_SettingDataList[_nowDataInx].tip);
				refType = _SettingDataList[_nowDataInx].type;
			}
			else
			{
				List<TipTextData> _TipTextDataList = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<TipTextData>>(ExcelEnum.TipTextData.tipGroup, _tipGroup, true);
				int _inx = UnityEngine.Random.Range(0, _TipTextDataList.Count);
				refFinalTextContent = _TipTextDataList[_inx].tip;
				refType = _SettingDataList[_nowDataInx].type;
			}
		}
		//============================================================
	}
}

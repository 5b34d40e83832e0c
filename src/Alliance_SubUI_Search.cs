/*
 * Runs a name search for alliances and shows the results through the first alliance sub-UI. The
 * search button checks the keyword length and builds a CheckListReq with the current not-full
 * filter. On response it hands the request to the first sub-UI and hides the background group. The
 * re-search button drops the request, clears the input and hides the results. The last request is
 * kept in a field, so OnLayoutSetting can restore earlier results and the filter methods can
 * rebuild the list from it; OnLayoutSetting must run before any click, since the click handlers
 * use the stored first sub-UI.
 */
using UnityEngine;

public class Alliance_SubUI_Search : SubUIBase
{
	#region Var
	
	protected enum eMain
	{
		Click_Search,
		Click_Re_Search,
		Input_SearchName,
		Group_Bg,
		Text_Title,
		Text_placehold,
	}

	#endregion

	#region Override

	GameObject[] m_layout_MainGOs;
	UnityEngine.UI.InputField m_keywordInputField;
	AllianceNetWorkModule.CheckListReq m_search_CheckListReq;
	Alliance_SubUI_First m_subUI_First;

	GameObject Layout(eMain ieMain)
	{
		return m_layout_MainGOs[(int)ieMain];
	}

	void Awake()
	{
		m_layout_MainGOs = GetGOs
		(
			"Btn_Confirm",
			"Btn_Search",
			"Bg_text",
			"Group_Bg",
			"Text_Title",
			"Text_placehold"
		);
		m_keywordInputField = Layout(eMain.Input_SearchName).GetComponent<UnityEngine.UI.InputField>();
		Layout(eMain.Click_Search).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Search;
		Layout(eMain.Click_Re_Search).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Re_Search;
		
		GetGO(Layout(eMain.Click_Re_Search).transform, "Text").SetText(eGameText.UIPhrase.AllianceUI.research);
		GetGO(Layout(eMain.Click_Search).transform, "Text").SetText(eGameText.UIPhrase.AllianceUI.search);
		Layout(eMain.Text_Title).SetText(eGameText.UIPhrase.AllianceUI.name_search);
		Layout(eMain.Text_placehold).SetText(eGameText.UIPhrase.AllianceUI.search_name);
	}

	void Start()
	{
	}

	/// <summary>
	/// 聯盟搜尋請求
	/// </summary>
	void OnClick_Search()
	{
		PlaySE("05_ClickToUse2");
		
		// An empty keyword shows a hint, and so does one longer than the alliance-name cap; for
		// example, with a cap of 8, a 9-character keyword is rejected.
		if (m_keywordInputField.text.Length < 1)
		{
			HintViewMessge(eGameText.UIPhrase.HintTip.tip_input_keyword);
		}
		else if (m_keywordInputField.text.Length > Singleton<AllianceModule>.Ins.MaxLength_CreateAllianceName())
		{
			HintViewMessge(GetGameText(eGameText.UIPhrase.HintTip.tip_text_cant_overstep, Singleton<AllianceModule>.Ins.MaxLength_CreateAllianceName()));
		}
		else
        {
			m_search_CheckListReq = AllianceNetWorkModule.CheckListReq.ToSearch(m_keywordInputField.text, m_subUI_First.IsNoneFullStrength());
			// On response, the first sub-UI shows the list from this request, the search
			// background hides and the loading view closes.
			m_search_CheckListReq.ResponseAction += () =>
			{
				m_subUI_First.OnAllianceInfo();
				m_subUI_First.SetScrollElement(m_search_CheckListReq);
				Layout(eMain.Group_Bg).SetActive(false);
				Singleton<LoadingViewModule>.Ins.Loading(false, false);
			};
			m_subUI_First.Require_AllianceList(m_search_CheckListReq);
		}
	}

	void OnClick_Re_Search()
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
		// Dropping the request makes IsExistSearchList false and stops OnLayoutSetting from
		// restoring results.
		m_search_CheckListReq = null;
		m_keywordInputField.text = string.Empty;
		Layout(eMain.Group_Bg).SetActive(true);
		m_subUI_First.OffAllianceInfo();
	}

	#endregion

	#region Method
	/// <summary>
	/// 設置搜尋子介面
	/// </summary>
	public void OnLayoutSetting(Alliance_SubUI_First iSubUI_First)
	{
		m_subUI_First = iSubUI_First;
		m_subUI_First.OffAllianceInfo();

		// A request kept from an earlier search restores its results and its not-full filter
		// toggle.
		if (m_search_CheckListReq != null)
		{
			m_subUI_First.OnAllianceInfo();
			m_subUI_First.SetToggleState_None_Full_Member(m_search_CheckListReq.IsNoneFullMemberFilter());
			m_subUI_First.SetScrollElement(m_search_CheckListReq.GetList_Alliance(IsNoneFullStrength()));
			Layout(eMain.Group_Bg).SetActive(false);
		}
	}

	/// <summary>
	/// 重新設置聯盟清單滑動元件之方式，以部分通過戰力方式
	/// </summary>
	public void OnResetScroll_None_Full_Strength()
	{
		// Rebuilds the list from the kept request when the not-full filter changes; it needs a
		// stored request, since the field is used with no null check.
		m_subUI_First.SetScrollElement(m_search_CheckListReq.GetList_Alliance(IsNoneFullStrength()));
	}

	/// <summary>
	/// 是否有搜尋結果
	/// </summary>
	/// <returns></returns>
	public bool IsExistSearchList()
	{
		// True only when a search was run and its list for the current filter is not null.
		return m_search_CheckListReq != null && m_search_CheckListReq.GetList_Alliance(IsNoneFullStrength()) != null;
	}

	bool IsNoneFullStrength()
	{
		return m_subUI_First.IsNoneFullStrength();
	}
	
	public AllianceNetWorkModule.CheckListReq GetCheckListReq()
	{
		return m_search_CheckListReq;
	}
	#endregion
}

/*
 * Edits an alliance's recruit settings: the join mode and the minimum join level. OnSettingLayout
 * copies the current mode and level from the lobby's RecruitReq into local fields and shows them.
 * The three mode toggles and the plus and minus buttons only change those fields. The confirm
 * button packs them into a new RecruitReq, sends it through the lobby, and closes the panel when
 * the response arrives. Nothing is sent before confirm, and the return button just hides the
 * panel, so the next open reloads the lobby's values.
 */
using UnityEngine;

public class Alliance_SubUI_Recruit : SubUIBase
{
	#region Var

	/// <summary>
	/// The order must match the names passed to GetGOs in Awake, because Layout indexes the array
	/// by the enum value.
	/// </summary>
	protected enum eMain
	{
		Click_Return,
		Click_Minus,
		Click_Add,
		Click_Confirm,
		Group_AutoExamine,
		Group_Examin,
		Group_BanRecruit,
		Txt_title_Recruit,
		Txt_Type_Recruit,
		Txt_Type_RecruitLv,
		Txt_RecruitLv_Value,
		Txt_Confirm,
	}

	#endregion

	#region Override

	GameObject[] m_layout_MainGos;

	AllianceNetWorkModule.RecruitReq.eType m_eType_Recruit;
	int m_limitLv;
	Alliance_SubUI_Lobby m_subUI_Lobby;

	GameObject Layout(eMain ieMain)
	{
		return m_layout_MainGos[(int)ieMain];
	}

	GameObject ChildTxt(eMain ieMain)
	{
		return GetGO(Layout(ieMain).transform, "Text");
	}

	GameObject ChildClick(eMain ieMain)
	{
		return GetGO(Layout(ieMain).transform, "Btn");
	}

	/// <summary>
	/// -1 marks "not loaded yet"; the join-level limit is fetched from AllianceModule on first use
	/// and then cached.
	/// </summary>
	int m_minRecruitLv = -1;
	int GetLimitLv_ToJoinAlliance()
	{
		if (m_minRecruitLv < 0)
			m_minRecruitLv = Singleton<AllianceModule>.Ins.GetLimitLv_ToJoinAlliance();
		return m_minRecruitLv;
	}

	int m_maxRecruitLv = -1;
	int GetMaxLv_Player()
	{
		if (m_maxRecruitLv < 0)
			m_maxRecruitLv = RPS_Const.MAX_PlAYER_LEVEL;
		return RPS_Const.MAX_PlAYER_LEVEL;
	}

	void SetClickComponent(eMain ieMain, System.Action iClickAction, string iInputId = "-1")
	{
		SetClickComponent(Layout(ieMain), iClickAction, iInputId);
	}

	void SetClickComponent<T>(eMain ieMain, T iData, System.Action<T> iClickAction, string iInputId = "-1")
	{
		SetClickComponent(Layout(ieMain), iClickAction, iData, iInputId);
	}

	/// <summary>
	/// 綁定申請類型點擊
	/// </summary>
	void SetClick_Recruit(eMain ieMain, AllianceNetWorkModule.RecruitReq.eType ieType, System.Action<AllianceNetWorkModule.RecruitReq.eType> iClickAction, string iInputId = "-1")
	{
		// Each mode toggle starts off, and SetRecruitContent later turns on the one for the
		// current mode; the click is bound to the inner Btn child, with the mode passed as data.
		GetRecruitToggle(ieMain).isOn = false;
		SetClickComponent(ChildClick(ieMain), iClickAction, ieType, iInputId);
	}

	UnityEngine.UI.Toggle GetRecruitToggle(eMain ieMain)
	{
		return ChildClick(ieMain).GetComponent<UnityEngine.UI.Toggle>();
	}


	void Awake()
	{
		m_layout_MainGos = GetGOs
		(
			"close_btn",
			"Less_btn",
			"plus_btn",
			"Confirm_btn",
			"Free",
			"Apply",
			"prohibit",
			"Title_Text",
			"Text_JoinType",
			"Text_LVlimitType",
			"Text_number",
			"Text_Confirm_btn"
		);

		SetClickComponent(eMain.Click_Return, OnClick_Return);
		SetClickComponent(eMain.Click_Confirm, OnClick_Confirm);
		// Both buttons share one handler, with the step bound as data: +1 for plus and -1 for
		// minus.
		SetClickComponent(eMain.Click_Add, 1, OnClick_Modify_RecruitLv);
		SetClickComponent(eMain.Click_Minus, -1, OnClick_Modify_RecruitLv);

		SetClick_Recruit(eMain.Group_AutoExamine, AllianceNetWorkModule.RecruitReq.eType.AutoExamine, OnClick_RecruitType, "36_06");
		SetClick_Recruit(eMain.Group_Examin, AllianceNetWorkModule.RecruitReq.eType.Examine, OnClick_RecruitType, "36_07");
		SetClick_Recruit(eMain.Group_BanRecruit, AllianceNetWorkModule.RecruitReq.eType.BanRecruit, OnClick_RecruitType, "36_08");
	}

	void Start()
	{
		ChildTxt(eMain.Group_AutoExamine).SetText(eGameText.UIPhrase.AllianceUI.auto_examine);
		ChildTxt(eMain.Group_Examin).SetText(eGameText.UIPhrase.AllianceUI.examine);
		ChildTxt(eMain.Group_BanRecruit).SetText(eGameText.UIPhrase.AllianceUI.ban_examine);
		Layout(eMain.Txt_title_Recruit).SetText(eGameText.UIPhrase.AllianceUI.recruit_setting);
		Layout(eMain.Txt_Type_Recruit).SetText(eGameText.UIPhrase.AllianceUI.condition);
		Layout(eMain.Txt_Type_RecruitLv).SetText(eGameText.UIPhrase.AllianceUI.recruit_limit_lv);
		Layout(eMain.Txt_Confirm).SetText(eGameText.UIPhrase.Global.Confirm_text);
	}

	void OnClick_RecruitType(AllianceNetWorkModule.RecruitReq.eType iStep)
	{
		PlaySE("04_ClickToUse1");
		m_eType_Recruit = iStep;
	}

	void OnClick_Modify_RecruitLv(int iStep)
	{		
		PlaySE("04_ClickToUse1");
		m_limitLv += iStep;
		// Clamps to the range from the join limit to the max player level; for example, with a
		// join limit of 10 and the value at 10, minus gives 9, which is raised back to 10.
		m_limitLv = Mathf.Min(Mathf.Max(m_limitLv, GetLimitLv_ToJoinAlliance()), GetMaxLv_Player());
		SetLimitLvContent();
	}

	void OnClick_Confirm()
	{
		PlaySE("04_ClickToUse1");
		// The request carries the locally edited mode and level, and the panel closes through
		// OffActive when the response fires.
		AllianceNetWorkModule.RecruitReq tRecruitReq = new AllianceNetWorkModule.RecruitReq(m_eType_Recruit, m_limitLv);
		tRecruitReq.ResponseAction += (OffActive);
		m_subUI_Lobby.Require_RecruitSetting(tRecruitReq);
	}

	void OnClick_Return()
	{
		PlaySE("02_ClickBack");
		OffActive();
	}

	/// <summary>
	/// 設置申請類型內容
	/// </summary>
	void SetRecruitContent()
	{
		eMain ieMain;

		// Any mode other than Examine or BanRecruit, AutoExamine included, selects the
		// auto-approve toggle.
		switch (m_eType_Recruit)
		{
			case AllianceNetWorkModule.RecruitReq.eType.Examine:
				ieMain = eMain.Group_Examin;
				break;
			case AllianceNetWorkModule.RecruitReq.eType.BanRecruit:
				ieMain = eMain.Group_BanRecruit;
				break;
			default:
				ieMain = eMain.Group_AutoExamine;
				break;
		}

		GetRecruitToggle(ieMain).isOn = true;
	}
	
	/// <summary>
	/// 設置限制等級內容
	/// </summary>
	void SetLimitLvContent()
	{
		Layout(eMain.Txt_RecruitLv_Value).SetText(m_limitLv.ToString());
	}


	#endregion

	#region Method

	/// <summary>
	/// 設置聯盟「設置招募資訊」子介面
	/// </summary>
	/// <param name="iSubUI_Lobby"></param>
	public void OnSettingLayout(Alliance_SubUI_Lobby iSubUI_Lobby)
	{
		gameObject.SetActive(true);
		m_subUI_Lobby = iSubUI_Lobby;
		// Edits start from the lobby's current request values, so reopening discards any
		// unconfirmed changes.
		m_eType_Recruit = m_subUI_Lobby.RecruitReq.euType;
		m_limitLv = m_subUI_Lobby.RecruitReq.LimitLv;
		SetLimitLvContent();
		SetRecruitContent();
	}

	/// <summary>
	/// 關閉「設置招募資訊」子介面
	/// </summary>
	public void OffActive()
	{
		gameObject.SetActive(false);
	}
	#endregion
}

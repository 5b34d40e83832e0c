/*
 * Runs the alliance-creation panel. Awake looks up the widgets by name and wires the buttons, and
 * Start fills the labels, the name length hint and the creation cost from AllianceModule. While
 * the panel is open it keeps the entered name and the chosen badge. On confirm it checks the name
 * and the item cost, then opens a diamond-use prompt whose callback sends the create request
 * through the owning Alliance_MainUI. Badge picking is handed to the sub-panel given through
 * SetUI, which reports back through OnEvent_ConfirmSelectedBadge.
 */
using System;
using UnityEngine;

using UnityEngine.UI;

public class Alliance_SubUI_Create : SubUIBase
{
	/// <summary>
	/// The order of these values must match the order of names passed to GetGOs in Awake, because
	/// Layout indexes the array by each value's integer.
	/// </summary>
	enum eMain
	{
		Click_ReturnBack,
		Click_Confirm,
		Click_SelecteBadge,

		InputField_Name,

		Root_BadgeIcon,
		Root_CostIcon,

		Txt_ConditionTip,
		Txt_ConditionTip_Value,
		Txt_Name,
		Txt_Badge,
		Txt_CreateCost,
		Txt_CreateCost_Value,

		Txt_Click_ConfirmCreate,
		Txt_Click_Browse,
	}

	GameObject[] m_layout_MainGOs;
	Alliance_MainUI.BadgeIcon m_badgeIcon;
	string m_allianceName;
	BadgeInfo  m_current_Badge;
	Alliance_SubUI_SelectBadge	m_subUI_SelectBadge;

	/// <summary>
	/// Example: Root_BadgeIcon is value 4, so it returns the object found for "badge_root".
	/// </summary>
	GameObject Layout(eMain ieMain) { return m_layout_MainGOs[(int)ieMain]; }
	Alliance_MainUI MainUI { get { return m_underWhichMainUI as Alliance_MainUI; } }









	void Awake ()
	{
		m_layout_MainGOs = GetGOs(
		"close_btn",
		"Btn_confirm",
		"Button_Browse",
		"InputField_Name",
		"badge_root",
		"Coin_Root",
		"Text_demand_Title",
		"Text_demand",
		"Text_nametitle",
		"Text_badgetitle",
		"Text_Money_Title",
		"Text_Money",
		"Text_Btn_confirm",
		"Text_Button_Browse"
		);

		// The icon component is added in Awake so that SetBadgeIcon can use it as soon as
		// OnLayoutSettiing runs.
		m_badgeIcon = Layout(eMain.Root_BadgeIcon).AddComponent<Alliance_MainUI.BadgeIcon>();

		SetClickComponent(Layout(eMain.Click_Confirm), OnClick_CreateAlliance, "-1");
		SetClickComponent(Layout(eMain.Click_SelecteBadge), OnClick_SelecteBadge, "-1");
		SetClickComponent(Layout(eMain.Click_ReturnBack), OnClick_ReturnBack, "-1");
	}














	void Start()
	{
		ExtendFunction.SetText(Layout(eMain.Txt_ConditionTip), eGameText.UIPhrase.AllianceUI.create_require);

		ExtendFunction.SetText(Layout(eMain.Txt_ConditionTip_Value),
		eGameText.UIPhrase.AllianceUI.format_require_lv,
		AllianceModule.Ins.RequestPlayerLv_ToCreateAlliance());

		ExtendFunction.SetText(Layout(eMain.Txt_Name), eGameText.UIPhrase.Ranking.alliance_name_title);
		ExtendFunction.SetText(Layout(eMain.Txt_Badge), eGameText.UIPhrase.Ranking.alliance_icon_title);
		ExtendFunction.SetText(Layout(eMain.Txt_CreateCost), eGameText.UIPhrase.AllianceUI.create_cost);

		ExtendFunction.SetText(Layout(eMain.Txt_Click_ConfirmCreate), eGameText.UIPhrase.AllianceUI.create_alliance);
		ExtendFunction.SetText(Layout(eMain.Txt_Click_Browse), eGameText.UIPhrase.AllianceUI.browse);

		#region	//InputField
		// The placeholder tells the user the maximum name length, taken from the same value the
		// length checks use.
		InputField inputField = Layout(eMain.InputField_Name).GetComponent<InputField>();

		(inputField.placeholder as Text).text = GetGameText(eGameText.UIPhrase.AllianceUI.alliance_name_length, GetOverstepLength());

		// onEndEdit fires only when editing ends, so m_allianceName holds the last committed text,
		// not each keystroke.
		inputField.onEndEdit.AddListener(new UnityEngine.Events.UnityAction<string>(OnEdit_InputField));
		#endregion



		Item iCost = AllianceModule.Ins.GetCost_CreateAlliance();

		Layout(eMain.Root_CostIcon)
		.AddComponent<SimpleIcon>()
		.SetIcon(iCost.Asset_UIIcon);

		ExtendFunction.SetText(Layout(eMain.Txt_CreateCost_Value), iCost.amount.ToString());
	}






	/// <summary>
	/// Only hides the panel; the name and badge stay stored for the next time OnLayoutSettiing
	/// shows it.
	/// </summary>
	void OffAtcive ()
	{
		gameObject.SetActive(false);
	}



	

	















	void OnEdit_InputField (string iTxt_UserInput)
	{
		// The name is stored even when too long, so OnClick_CreateAlliance repeats the length
		// check before sending.
		m_allianceName = iTxt_UserInput;

		if (IsAllianceNameOverstepLength(iTxt_UserInput))
			AllianceNameOverstepLengthWarning();

		else if (iTxt_UserInput.Length == 0)
			HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_alliance_name);
	}















	void OnClick_ReturnBack ()
	{
		PlaySE ("02_ClickBack");
		OffAtcive();
	}




	void OnClick_SelecteBadge ()
	{
		PlaySE ("01_ClickInto");
		// Needs m_subUI_SelectBadge, which is set only through SetUI.
		m_subUI_SelectBadge.OnSettingLayout(this);
	}













	/// <summary>
	/// Checks run in order: name present, length, then item amount. Only when all pass does the
	/// diamond prompt run; its callback reads m_allianceName and m_current_Badge when it fires.
	/// </summary>
	void OnClick_CreateAlliance ()
	{
		PlaySE ("01_ClickInto");

		if (m_allianceName != null && m_allianceName.Length > 0)
		{
			if (IsAllianceNameOverstepLength(m_allianceName))
				AllianceNameOverstepLengthWarning();

			else if (AllianceModule.Ins.IsNotEnoughItemToCreateAlliance())
				VipModule.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);

			else
				VipModule.Ins.CheckUseDiamondWindow(
				200000001,
				AllianceModule.Ins.GetCost_CreateAlliance().amount,
				delegate
				{
					AllianceNetWorkModule.CreateReq postData = new AllianceNetWorkModule.CreateReq(m_allianceName, m_current_Badge.SettingID);
					MainUI.Require_CreateAlliance(postData);
				});
		}

		else
			HintViewMessge(eGameText.UIPhrase.AllianceUI.tip_alliance_name);
	}

	







	bool IsAllianceNameOverstepLength (string iAllianceName)
	{
		// Example: with a maximum of 12, a 12-character name passes and a 13-character name is
		// flagged.
		return GetOverstepLength() < iAllianceName.Length;
	}

	void AllianceNameOverstepLengthWarning ()
	{
		HintViewMessge(GetGameText(eGameText.UIPhrase.AllianceUI.tip_alliance_name_overstep, GetOverstepLength()));
	}

	int GetOverstepLength ()
	{
		return AllianceModule.Ins.MaxLength_CreateAllianceName();
	}

	void SetBadgeIcon (BadgeInfo iBadge)
	{
		m_current_Badge = iBadge;
		m_badgeIcon.SetIcon(m_current_Badge);
	}





	public void OnLayoutSettiing ()
	{
		gameObject.SetActive(true);

		// A default badge is applied only when none is set yet, so reopening the panel keeps an
		// earlier choice.
		if (m_current_Badge == null)
			SetBadgeIcon(AllianceModule.Ins.DefaultBadgeInfo());
	}
	public void SetUI (Alliance_SubUI_SelectBadge iSubUI_SelectBadge)
	{
		m_subUI_SelectBadge = iSubUI_SelectBadge;
	}
	public void OnEvent_ConfirmSelectedBadge (BadgeInfo iBadge)
	{
		SetBadgeIcon(iBadge);
	}
	public bool IsSameBadge (BadgeInfo iBadge)
	{
		// Reads m_current_Badge, so it expects a badge to be set already; a CompareTo result of
		// zero counts as the same badge.
		return m_current_Badge.CompareTo(iBadge) == 0;
	}
}

/*
 * Shows the alliance ranking panel with two tabs: members ranked by donation, and alliances ranked
 * by experience. A tab click or OnActive goes through SetPage. SetPage switches the shared
 * m_rankBoardReq state and rewrites the column titles. It then shows the list the request already
 * holds, or asks the domain's network object for one and waits for OnRankBoardResponse. The list
 * feeds a looping scroll whose cells, and the pinned own-info row, are filled by the nested
 * Element_Template, which picks one of its two layout groups by data type. OnSettingLayout must
 * run before OnActive so the domain reference is set.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 	聯盟排行子介面
/// </summary>
public class Alliance_SubUI_Rank : SubUIBase
{
	#region Var

	/// <summary>
	/// The order must match the names passed to GetGOs in Awake, because Layout indexes the array
	/// by the enum value.
	/// </summary>
	protected enum eMain
	{
		Click_IntoDonate,//捐獻
		Click_IntoAlliance,//聯盟
		UI_Template_MyInfo,
		Scroll_AllianceOrMember,
		Elmt_Template,
		Txt_Tip_NoData1,//無捐獻
		Txt_Tip_NoData2,//查無聯盟
		Txt_Rank,
		Txt_Icon,
		Txt_Name,
		Txt_Value1,
		Txt_Value2,
	}

	/// <summary>
	/// Row view used both for scroll cells and for the own-info row; each OnSettingLayout overload
	/// turns on one of the two layout groups and fills the shared name and value texts.
	/// </summary>
	protected sealed class Element_Template : SubUIBase
	{
		protected enum eMain
		{
			Root_RankIcon,
			Root_BadgeOrFBIcon,
			Root_BehalfRoleIcon,
			Group_Layout1,
			Group_Layout2,
			Txt_Name,
			Txt_Value,
			Txt_Scope,
		}

		protected GameObject[] m_layout_MainGOs;

		CachePlayerIcon_SubUI m_behalfRoleIcon;
		CachePlayerIcon_SubUI m_FBIcon;
		Alliance_MainUI.BadgeIcon m_badgeIcon;
		SimpleIcon m_simpleIcon;

		protected GameObject Layout(eMain ieMain)
		{
			return m_layout_MainGOs[(int)ieMain];
		}

		void Awake()
		{
			m_layout_MainGOs = GetGOs
			(
				"Rank_lv_Root",
				"Icon_BadgeOrFB_root",
				"HeroIcon_root",
				"Layout1",
				"Layout2",
				"Text_PlayerName",
				"Text_Value",
				"Text_LV"
			);

			// The social icon and the badge component sit on the same root, so the alliance layout
			// drives only the badge and the member layout drives only the social icon.
			m_FBIcon = Layout(eMain.Root_BadgeOrFBIcon).AddComponent<CachePlayerIcon_SubUI>();
			m_badgeIcon = Layout(eMain.Root_BadgeOrFBIcon).AddComponent<Alliance_MainUI.BadgeIcon>();
			m_behalfRoleIcon = Layout(eMain.Root_BehalfRoleIcon).AddComponent<CachePlayerIcon_SubUI>();
			m_simpleIcon = Layout(eMain.Root_RankIcon).AddComponent<SimpleIcon>();
		}

		void SetLayout1()
		{
			Layout(eMain.Group_Layout1).SetActive(true);
			Layout(eMain.Group_Layout2).SetActive(false);
		}

		void SetLayout2()
		{
			Layout(eMain.Group_Layout1).SetActive(false);
			Layout(eMain.Group_Layout2).SetActive(true);
		}

		public void OnSettingLayout(AllianceNetWorkModule.RankBoard iRankBoard)
		{
			// Alliance rows use the second group: Value shows total experience, and Scope formats
			// the level, member count and member cap.
			SetLayout2();
			
			Layout(eMain.Txt_Name).SetText(iRankBoard.Name);
			Layout(eMain.Txt_Value).SetText(iRankBoard.Exp.ToString());
			Layout(eMain.Txt_Scope).SetText(GetGameText(eGameText.UIPhrase.AllianceUI.format_scope, iRankBoard.Lv, iRankBoard.Members, iRankBoard.MaxMembers));

			m_simpleIcon.SetRankIcon(iRankBoard.Rank);
			m_badgeIcon.SetIcon(iRankBoard.Badge);
		}

		public void OnSettingLayout(AllianceNetWorkModule.Member iMember)
		{
			// Member rows use the first group with donation as the value, and the same icon class
			// feeds both the social icon and the role icon.
			SetLayout1();

			Layout(eMain.Txt_Name).SetText(iMember.Player_Name);
			Layout(eMain.Txt_Value).SetText(iMember.DonateValue.ToString());

			m_simpleIcon.SetRankIcon(iMember.Rank);
			m_FBIcon.SetSocialIcon(iMember.IconClz);
			m_behalfRoleIcon.SetBehalfRole(iMember.IconClz);
		}
	}

	#endregion

	#region Override

	GameObject[] m_layout_MainGOs;
	LoopVerticalScrollRect m_loop_AllianceOrMember;
	/// <summary>
	/// Starts at the enum's first value, Click_IntoDonate; OnActive calls SetPage directly, so the
	/// first open still loads that tab.
	/// </summary>
	eMain m_eMain_LastClick;
	
	AllianceNetWorkModule.RankBoardReq m_rankBoardReq;
	/// <summary>
	/// Holds the list last passed to SetScroll; GetDataBy casts its items to Member or RankBoard,
	/// so the list must match the current request state.
	/// </summary>
	System.Collections.IList m_list_AllianceOrMember;
	Alliance_SubUI_Domain m_subUI_Domain;

	GameObject Layout(eMain ieMain)
	{
		return m_layout_MainGOs[(int)ieMain];
	}

	GameObject Child(eMain ieMain, string iChildObj)
	{
		return GetGO(Layout(ieMain).transform, iChildObj);
	}

	void SetClickComponent(eMain ieMain, System.Action<eMain> iClickAction, string iInputId = "-1")
	{
		SetClickComponent(Layout(ieMain), iClickAction, ieMain, iInputId);
	}

	void Awake()
	{
		m_layout_MainGOs = GetGOs
		(
			"Btn_Toggle1",
			"Btn_Toggle2",
			"Rank_box_MyRankInfo",
			"Rank_List",
			"Rank_box_copy",
			"Preset_Text1",
			"Preset_Text2",
			"Text_Rank",
			"Text_Icon",
			"Text_Name",
			"Text_Value1",
			"Text_Value2"
		);

		// One request object serves both tabs; SetPage only switches its state.
		m_rankBoardReq = AllianceNetWorkModule.RankBoardReq.ToDefault();
	
		// The scroll fills each cell by calling OnUpdateScrollElement with the cell and its index
		// into m_list_AllianceOrMember.
		m_loop_AllianceOrMember = Layout(eMain.Scroll_AllianceOrMember).AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Elmt_Template), OnUpdateScrollElement);

		Layout(eMain.Elmt_Template).SetActive(false);
		Layout(eMain.Elmt_Template).AddComponent<Element_Template>();//Element_Template
		Layout(eMain.Txt_Tip_NoData1).SetActive(false);
		Layout(eMain.Txt_Tip_NoData2).SetActive(false);

		SetClickComponent(eMain.Click_IntoDonate, OnClick_SwitchPage, "-1");
		SetClickComponent(eMain.Click_IntoAlliance, OnClick_SwitchPage, "-1");
	}

	void Start()
	{
		Layout(eMain.Txt_Rank).SetText(eGameText.UIPhrase.Ranking.ranking);
		Child(eMain.Click_IntoDonate, "Cm_Text").SetText(eGameText.UIPhrase.AllianceUI.page_contribution);
		Child(eMain.Click_IntoAlliance, "Cm_Text").SetText(eGameText.UIPhrase.AllianceUI.page_rank);
	}

	/// <summary>
	/// 設置成員滑動元件工作
	/// </summary>
	/// <param name="iElementTrans"></param>
	/// <param name="iIdx"></param>
	void OnUpdateScrollElement(Transform iElementTrans, int iIdx)
	{
		// The request state decides the item type; for example, after switching to the alliance
		// tab, index i is cast to RankBoard.
		if (m_rankBoardReq.IsMemberListReq())
		{
			iElementTrans.GetComponent<Element_Template>().OnSettingLayout(GetDataBy<AllianceNetWorkModule.Member>(iIdx));
		}
		else
		{
			iElementTrans.GetComponent<Element_Template>().OnSettingLayout(GetDataBy<AllianceNetWorkModule.RankBoard>(iIdx));
		}
	}

	void OnClick_SwitchPage(eMain ieMain_Click)
	{
		PlaySE("03_SwitchPage");
		// Clicking the tab already shown only plays the sound and reloads nothing.
		if (m_eMain_LastClick != ieMain_Click)
		{
			SetPage(ieMain_Click);
		}
	}

	void SetPage(eMain ieMain_Click)
	{
		m_eMain_LastClick = ieMain_Click;

		// Turns the toggle on when the page is set from code, so the highlighted tab matches the
		// shown list.
		var tUI_Toggle = Layout(ieMain_Click).GetComponent<Toggle>();
		if (!tUI_Toggle.isOn)
			tUI_Toggle.isOn = true;

		m_rankBoardReq.SetState(ieMain_Click == eMain.Click_IntoDonate ? AllianceNetWorkModule.RankBoardReq.eState.Request_Member_List : AllianceNetWorkModule.RankBoardReq.eState.Request_Alliance_List);

		OnUpdateTitleTxt();
		
		// A null list means nothing has been fetched for this state yet, so it goes to the
		// network; otherwise the held data is shown with no request.
		System.Collections.IList list_AllianceOrMember = m_rankBoardReq.GetList_AllianceOrMember();
		if (list_AllianceOrMember == null)
		{
			// The handler is removed before it is added, so only one stays attached across fetches.
			m_rankBoardReq.ResponseAction -= OnRankBoardResponse;
			m_rankBoardReq.ResponseAction += OnRankBoardResponse;
			m_subUI_Domain.AllianceNet.Request_RankBoard(m_rankBoardReq);
		}
		else
		{
			SetMyTemplateInfo();
			SetScroll(list_AllianceOrMember);
		}
	}

	void OnRankBoardResponse()
	{
		// If the response still leaves no list, the view keeps what it already showed.
		System.Collections.IList list_AllianceOrMember = m_rankBoardReq.GetList_AllianceOrMember();
		if (list_AllianceOrMember == null)
			return;
		SetMyTemplateInfo();
		SetScroll(list_AllianceOrMember);
	}

	void OnUpdateTitleTxt()
	{
		if (m_rankBoardReq.IsMemberListReq())
		{
			Layout(eMain.Txt_Icon).SetText(eGameText.UIPhrase.Ranking.player_icon);
			Layout(eMain.Txt_Name).SetText(eGameText.UIPhrase.Ranking.player_name);
			Layout(eMain.Txt_Value1).SetText(eGameText.UIPhrase.Ranking.main_role);
			Layout(eMain.Txt_Value2).SetText(eGameText.UIPhrase.AllianceUI.aggregate_contribution);
		}
		else
		{
			Layout(eMain.Txt_Icon).SetText(eGameText.UIPhrase.Ranking.alliance_icon_title);
			Layout(eMain.Txt_Name).SetText(eGameText.UIPhrase.Ranking.alliance_name_title);
			Layout(eMain.Txt_Value1).SetText(eGameText.UIPhrase.Ranking.alliance_members_title);
			Layout(eMain.Txt_Value2).SetText(eGameText.UIPhrase.AllianceUI.catalog_sum_exp);
		}
	}

	void SetScroll(System.Collections.IList iList_AllianceOrMember)
	{
		m_list_AllianceOrMember = iList_AllianceOrMember;
		// The count sets how many cells the loop scroll exposes, and RefillCells(0) rebuilds them
		// from the top.
		m_loop_AllianceOrMember.totalCount = m_list_AllianceOrMember.Count;
		m_loop_AllianceOrMember.RefillCells(0);
	}

	void SetMyTemplateInfo()
	{
		if (m_rankBoardReq.IsMemberListReq())
		{
			// The own-info row gets its Element_Template on first use; the member tab shows the
			// player's own member data, and the alliance tab shows the player's alliance taken
			// from the request.
			Layout(eMain.UI_Template_MyInfo).GetorAddComponent<Element_Template>().OnSettingLayout(AllianceNetWorkModule.Member.ToMyData());
		}
		else
		{
			Layout(eMain.UI_Template_MyInfo).GetorAddComponent<Element_Template>().OnSettingLayout(m_rankBoardReq.GetMyAlliance());
		}
	}

	T GetDataBy<T>(int iIdx)
	{
		return (T)m_list_AllianceOrMember[iIdx];
	}

	#endregion

	#region Method

	/// <summary>
	/// 設置聯盟「排行」子介面
	/// </summary>
	/// <param name="iSubUI_Domain"></param>
	public void OnSettingLayout(Alliance_SubUI_Domain iSubUI_Domain)
	{
		m_subUI_Domain = iSubUI_Domain;
		OnActive();
	}

	/// <summary>
	/// 激活「排行」子介面
	/// </summary>
	public void OnActive()
	{
		// Registers this panel with the domain's second layer before showing it, then always opens
		// on the donation tab.
		m_subUI_Domain.SetToSecondLayer(this);
		gameObject.SetActive(true);

		SetPage(eMain.Click_IntoDonate);
	}

	/// <summary>
	/// 關閉「排行」子介面
	/// </summary>
	public void OffActive()
	{
		// Clears the cells and the request so the closed panel holds no list from this visit.
		m_loop_AllianceOrMember.ClearCells();
		m_rankBoardReq.ToClear();
		gameObject.SetActive(false);
	}

	#endregion
}

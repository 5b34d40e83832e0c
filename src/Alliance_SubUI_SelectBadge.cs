/*
 * Shows a scrollable list of alliance badges, lets the player highlight one, and on confirm hands
 * the chosen BadgeInfo to whichever caller opened it: an Alliance_SubUI_Create or an
 * Alliance_SubUI_Lobby_InfoBase. Callers open it through one of the two OnSettingLayout overloads.
 * Each overload forgets the other caller, clears the selection and refills the loop scroll from
 * index 0. Because the scroll recycles cells, the selection is kept as a list index in
 * m_current_Idx along with the cell currently lit in m_current_Elemt, and every cell rebind
 * reapplies the highlight from that index. Badge cells report clicks through one static delegate
 * that Awake registers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Alliance_SubUI_SelectBadge : SubUIBase
{
	/// <summary>
	/// Indexed by eMain, so the names passed to GetGOs in Awake must stay in the same order as the
	/// enum entries.
	/// </summary>
	private GameObject[] m_layout_MainGOs;
	enum eMain
    {
		Click_ReturnBack,
		Click_Confirm,
		Scroll_Badges,
		Elmt_Badge,
		
		Txt_SelectTitle,
		Txt_Click_Confirm,
	}
    UnityEngine.UI.LoopVerticalScrollRect m_loopScroll_Badges;
	List< BadgeInfo> m_list_AllianceBadge;
	Elememt_Badge m_current_Elemt;
	/// <summary>
	/// Index into m_list_AllianceBadge of the chosen badge. -1 means nothing is chosen, and in that
	/// case Confirm sends the caller nothing.
	/// </summary>
	int m_current_Idx = -1;
	Alliance_SubUI_Create m_subUI_Create;
	Alliance_SubUI_Lobby_InfoBase m_subUI_BaseInfo;
	#region DataFunction
	GameObject Layout(eMain ieMain){ return m_layout_MainGOs[ (int)ieMain ];}
	#endregion






	#region Event Fix
	void Awake(){
		m_layout_MainGOs = GetGOs( "Btn_close","Confirm_btn", "mask", "badge"
		                          ,"Tilte_Text","Text_Confirm_btn");


		// The handler is static, so every Elememt_Badge in the scroll, recycled ones included,
		// reports to this instance.
		Elememt_Badge.SetOnClickBadgeEvent ( OnEvent_ClickBadge );
		Layout(eMain.Elmt_Badge).AddComponent<Elememt_Badge>();
		m_loopScroll_Badges = Layout(eMain.Scroll_Badges).AddComponent< UnityEngine.UI.LoopVerticalScrollRect>()
			.InitLoopScrollRect(Layout(eMain.Elmt_Badge), OnUpdateScrollElmt_Badges);


		// The badge list and totalCount are set only here, once, and not again each time the panel
		// is reopened.
		m_list_AllianceBadge = Singleton<AllianceModule>.Ins.GetBadge_CreateAlliance();
		m_loopScroll_Badges.totalCount  = m_list_AllianceBadge.Count ;




		SetClickComponent( Layout( eMain.Click_Confirm),OnClick_Confirm, "-1");
		SetClickComponent( Layout( eMain.Click_ReturnBack),OnClick_ReturnBack, "-1");
	}


	void Start () {  
		Layout(eMain.Txt_SelectTitle).SetText((eGameText.UIPhrase.SelectBadgeUI.choice_alliance_badge));
		Layout(eMain.Txt_Click_Confirm).SetText((eGameText.UIPhrase.Global.Confirm_text));
		
	}


	void OffActive() {
		this.gameObject.SetActive (false);
	}
	#endregion
	
	/// <summary>
	/// The loop scroll calls this whenever a cell is bound to list index iIdx. Once a selection
	/// exists, it alone decides the highlight. Only while nothing is chosen does the caller's
	/// current badge preselect a cell. Example: with m_current_Idx 5, a cell rebound from index 5
	/// to 12 loses its highlight, and whichever cell receives index 5 is lit again.
	/// </summary>
	void OnUpdateScrollElmt_Badges( Transform iElmtTrans, int iIdx) {
		var elmt_Badge = iElmtTrans.GetComponent<Elememt_Badge>();
		elmt_Badge.OnSettingLayout( m_list_AllianceBadge[iIdx]);
		// A recycled cell that no longer shows the selected badge drops its highlight.
		if( m_current_Elemt == elmt_Badge && m_current_Idx != iIdx) {
			m_current_Elemt.OffHightLight();
			m_current_Elemt = null;
		}
		if( m_current_Idx >= 0) {
			if( m_current_Idx == iIdx) {
				OnEvent_ClickBadge(elmt_Badge);
			}
		}
		//將宣告創建時的徽章，可以決定是否要Click這顆徽章.
		else if(m_subUI_Create && m_subUI_Create.IsSameBadge(elmt_Badge.Badge)) {
			OnEvent_ClickBadge(elmt_Badge);
		}
		//將宣告基本info時的徽章，可以決定是否要Click這顆徽章.
		else if(m_subUI_BaseInfo && m_subUI_BaseInfo.IsSameBadge(elmt_Badge.Badge)) {
			OnEvent_ClickBadge(elmt_Badge);
		}
	}



	void OnEvent_ClickBadge( Elememt_Badge iElmt_Badge) {
		// The index comes from searching the list, so a badge that is not in it gives -1 and acts
		// like no selection on Confirm.
		m_current_Idx = m_list_AllianceBadge.IndexOf( iElmt_Badge.Badge);
		// Clicking the cell that is already lit only refreshes the index and leaves the highlight
		// alone.
		if( m_current_Elemt != iElmt_Badge) {
			
			if( m_current_Elemt != null) {
				m_current_Elemt.OffHightLight();
			}
			
			m_current_Elemt = iElmt_Badge ;
			m_current_Elemt.OnHighLight();
		}
	}

	void ClearSelection() {
		if( m_current_Elemt != null) {
			m_current_Elemt.OffHightLight();
		}
		m_current_Elemt = null;
		m_current_Idx = -1;
	}




	#region Button Event
	void OnClick_ReturnBack() {
		PlaySE( "02_ClickBack");
		OffActive();
	}



	/// <summary>
	/// The panel hides even when nothing is chosen. The result goes to whichever caller the last
	/// OnSettingLayout stored.
	/// </summary>
	void OnClick_Confirm() {
		PlaySE( "04_ClickToUse1");
		OffActive();
		if( m_current_Idx < 0)
			return;
		if(m_subUI_Create)
			m_subUI_Create.OnEvent_ConfirmSelectedBadge( m_list_AllianceBadge[m_current_Idx]);
		else if(m_subUI_BaseInfo)
			m_subUI_BaseInfo.OnEvent_ConfirmSelectedBadge( m_list_AllianceBadge[m_current_Idx]);
	}
	#endregion

	#region outer call
	public void OnSettingLayout( Alliance_SubUI_Create iSubUI_Create) {
		this.gameObject.SetActive(true);
		m_subUI_Create = iSubUI_Create;
		m_subUI_BaseInfo = null;
		// The selection is cleared before RefillCells so that the rebinding pass can preselect the
		// caller's current badge through IsSameBadge.
		ClearSelection();
		m_loopScroll_Badges.RefillCells(0);
	}


	public void OnSettingLayout( Alliance_SubUI_Lobby_InfoBase iSubUI_BaseInfo) {
		this.gameObject.SetActive(true);
		m_subUI_BaseInfo = iSubUI_BaseInfo;
		m_subUI_Create = null;
		ClearSelection();
		m_loopScroll_Badges.RefillCells(0);
	}
	#endregion






	/// <summary>
	/// One scroll cell. It shows a badge icon loaded from the badge's resource and a highlight
	/// object, and it forwards clicks on the icon root to the shared static handler.
	/// </summary>
	class Elememt_Badge : SubUIBase {
		GameObject m_highLightGO;
		GameObject m_root_BadgeIcon;
		BadgeInfo m_badge;
		public BadgeInfo Badge {
			get {return m_badge;}
		}




		/// <summary>
		/// Shared by all cells. OnClick_Badge calls it without a null check, so
		/// SetOnClickBadgeEvent must run before any cell can be clicked.
		/// </summary>
		static System.Action< Elememt_Badge> m_stc_OnClick_Badge;
		#region
		void Awake() {
			m_highLightGO = GetGO( "Anima_Badge_Select");
			m_root_BadgeIcon= GetGO( "badge_root");
			//清掉資料庫時避免吃到舊資料
			if( m_root_BadgeIcon.transform.childCount > 0) {
				foreach( Transform iChildTrans in m_root_BadgeIcon.transform) {
					Destroy( iChildTrans.gameObject);
				}
			}

			m_root_BadgeIcon.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Badge;
			m_highLightGO.SetActive(false);
			// Cells start hidden. OnSettingLayout activates a cell when it is bound to a badge.
			this.gameObject.SetActive(false);
		}

		void OnClick_Badge() {
			PlaySE( "04_ClickToUse1");
			m_stc_OnClick_Badge ( this);
		}


		public void OnHighLight(){m_highLightGO.SetActive(true);}
		public void OffHightLight(){m_highLightGO.SetActive(false);}
		#endregion






		public void OnSettingLayout( BadgeInfo iBadge) {
			if( !this.gameObject.activeSelf) {
				this.gameObject.SetActive( true);
			}


			m_badge = iBadge;
			// m_badge is set before the icon loads, so Badge is correct even before the icon
			// appears. The icon arrives in a callback, and Unity's null check on gameObject skips
			// attaching it if the cell was destroyed in the meantime.
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab( iBadge.Resource
				, delegate( GameObject iBadgeGO) {
					if( this.gameObject) {
						Utility.AddChild_OnlyMe( iBadgeGO, m_root_BadgeIcon);
					}
				}, false);
		}


		/// <summary>
		/// 設定Elmt_Badge被點擊時的委派
		/// </summary>
		/// <param name="iClickBadgeEvent">要被委派到的Method</param>
		public static void SetOnClickBadgeEvent( Action<Elememt_Badge> iClickBadgeEvent) {
			m_stc_OnClick_Badge = iClickBadgeEvent;
		}
	}
}

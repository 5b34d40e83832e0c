/*
 * Lists astrolabes in a horizontal loop scroll, one card per astrolabe. Each card shows the name
 * and description, plus either star-rank progress when the astrolabe is unlocked or a lock panel
 * naming its unlock item. The list is filled only when a caller invokes OnInitialSetting, which
 * takes the full astrolabe list from AstrolabeModule and refills the scroll. Clicking a card's
 * background opens the AstrolabeAssemble screen and passes it that card's astrolabe through
 * OnSettingAstrolabe.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using System;

public class AstrolabeList_MainUI : MainUIBase
{
	enum eMain
	{
		Click_Close,
		
		Scroll_Astrolabe,
		Element_Astrolabe,
	}
	/// <summary>
	/// Indexed by eMain. The names in Awake must keep the enum order.
	/// </summary>
	GameObject[] m_arr_LayoutGOs;
    UnityEngine.UI.LoopHorizontalScrollRect m_loopScroll_Astrolabe;
	List< Astrolabe> m_list_Astrolabe;




	#region Original
	public override void OnCreateUISend (params object[] iObject)
	{
		return;
	}



	public override void OnDirectlyCloseThisUI ()
	{
		OnCloseSetting();
		Destroy( this.gameObject);
		return;
	}



	/// <summary>
	/// Only runs the close setting. The UI is not destroyed here.
	/// </summary>
	public override void OnEscKeyCalled ()
	{
		OnCloseSetting();
		return;
	}

	#endregion

	void OnCloseSetting () {
		return;
	}



	public override void OnUIMessage (params object[] iObject)
	{
		return;
	}



	public override void OnUpdateUI (Type iDestroyUIClassTyps, params object[] iObject)
	{
		return;
	}



	#region Data Update Area
	GameObject Layout( eMain ieMain) {return m_arr_LayoutGOs[ (int)ieMain];}
	#endregion




	void Awake() {
		m_arr_LayoutGOs = GetGOs( "Btn_Close","mask", "content_copy");


		m_loopScroll_Astrolabe = Layout( eMain.Scroll_Astrolabe).AddComponent< UnityEngine.UI.LoopHorizontalScrollRect>()
			.InitLoopScrollRect(Layout(eMain.Element_Astrolabe), OnUpdateScrollElement_Astrolabe);
		// The template is hidden before Element_Astrolabe is added, so that component's Awake
		// waits until an object carrying it becomes active.
		Layout(eMain.Element_Astrolabe).SetActive(false);
		Layout(eMain.Element_Astrolabe).AddComponent<Element_Astrolabe>();
	}







	void Start () {
		UIInitEnd();
	}




	#region Astrolabe
	void OnUpdateScrollElement_Astrolabe ( Transform iElementTrans, int iIdx) {
		iElementTrans.GetComponent< Element_Astrolabe>().
			OnSettingLayout( m_list_Astrolabe[ iIdx]);
	}


	/// <summary>
	/// Must run before the scroll can show anything, because m_list_Astrolabe stays unset until
	/// then.
	/// </summary>
	public void OnInitialSetting() {
		SetScrollElement( Singleton< AstrolabeModule>.Ins.GetList_Astrolabe());
	}


	void SetScrollElement( List< Astrolabe> iList_Astrolabe) {
		m_list_Astrolabe = iList_Astrolabe;
		var sr_Gemof = Layout( eMain.Scroll_Astrolabe).GetComponent< UnityEngine.UI.LoopHorizontalScrollRect>();
		// totalCount comes from the new list. RefillCells then rebinds the visible cards through
		// OnUpdateScrollElement_Astrolabe.
		sr_Gemof.totalCount = m_list_Astrolabe.Count;
		sr_Gemof.RefillCells();
	}
	#endregion




	/// <summary>
	/// One card. m_astrolabe is the astrolabe bound last, and it is the one sent to gem assembly on
	/// click.
	/// </summary>
	class Element_Astrolabe : SubUIBase {
		enum eMain
		{
			Layout_Lock,

			Group_StarRank,
			Click_IntoGemAssembly,
			Click_Ability,


			Root_AstrolabeIcon,
			UI_StarRankBar,
			Txt_StarRank,
			Txt_StarRank_Rate,
			Txt_Click_Ability,
			Txt_AstrolabeDes,
			Txt_AstrolabeName,
			Txt_Lock,
			Txt_Condition,
		}
		GameObject[] m_arr_LayoutGOs;
		
		#region Data Update Area
		GameObject Layout( eMain ieMain) {return m_arr_LayoutGOs[ (int)ieMain];}
		#endregion
		




		#region EventFunction
		Astrolabe m_astrolabe;
		void Awake() {
			// Thirteen names map in order onto the thirteen eMain entries of this card.
			m_arr_LayoutGOs = GetGOs( "Layout_Lock","Group_StarLevel","content_copy_bg","Btn_Ability"
			                         ,"Icon_root"
			                         ,"SoulShard_Exp","Text_StarLevel","SoulShardNum_Text","btn_Text","Text_describe"
			                         ,"Text_Tittle_Name","Text_lock","Text_condition");


			// The star-rank group starts hidden. OnSettingLayout shows it only for unlocked
			// astrolabes.
			Layout( eMain.Group_StarRank).SetActive(false);
			SetClickComponent( Layout(eMain.Click_Ability), OnClick_Ability, "-1");
			SetClickComponent( Layout(eMain.Click_IntoGemAssembly), OnClick_IntoGemAssembly, "-1");
		}


		void Start () {
			# region 翻譯
			Layout(eMain.Txt_Click_Ability).SetText( "顯示能力");
			Layout(eMain.Txt_Lock).SetText( "開啟條件");
			Layout(eMain.Txt_StarRank).SetText( "星階");
			#endregion
		}




		void OnClick_IntoGemAssembly() {
			// The callback receives the opened UI, which is cast to AstrolabeAssemble_MainUI so it
			// can show this card's astrolabe.
			Singleton< GlobalMainUIModule>.Ins.CallSystem( eSystemIDData.AstrolabeAssemble , delegate( MainUIBase iMainUI) {
				( iMainUI as AstrolabeAssemble_MainUI).OnSettingAstrolabe( m_astrolabe);
			});
		}



		void OnClick_Ability() {
		}
		#endregion
		
		#region Data Setting
		/// <summary>
		/// The lock panel and the star group are always set to opposite states. Unlocked cards show
		/// the rate converted by ToPercentage and fill the bar with the raw rate. Locked cards get
		/// the unlock text only when IsExistItemToUnlock is true.
		/// </summary>
		public void OnSettingLayout( Astrolabe iAstrolabe) {
			m_astrolabe = iAstrolabe;
			Layout(eMain.Txt_AstrolabeName).SetText( iAstrolabe.Name);
			Layout(eMain.Txt_AstrolabeDes).SetText( iAstrolabe.Describe);
			Layout(eMain.Layout_Lock).SetActive(!iAstrolabe.IsUnlock);
			Layout(eMain.Group_StarRank).SetActive(iAstrolabe.IsUnlock);
			if(iAstrolabe.IsUnlock) {
				float ratio_StarRank = iAstrolabe.GetRate_StarRank();
				Layout( eMain.Txt_StarRank_Rate).SetText(
					eGameText.UIPhrase.Global.percent, RPSUtility.Convert.ToPercentage( ratio_StarRank).ToString());
				SetImageFillment( Layout(eMain.UI_StarRankBar).GetComponent< UnityEngine.UI.Image>(), ratio_StarRank, false);
			}// 開啟條件來自 Item 資料, 因此當占星檯開啟並指定此相宿時(尚未開啟), 設定占星檯的開啟條件_文字
			else if( iAstrolabe.IsExistItemToUnlock()) {
				string str_buffer = string.Format("使用{0}開啟",iAstrolabe.Name_UnlockItem);
				Layout( eMain.Txt_Condition).SetText( str_buffer );
			}
		}
		#endregion
	}
}

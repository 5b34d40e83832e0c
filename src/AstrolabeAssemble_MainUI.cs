/*
 * Drives an astrolabe screen with two sides. The left side shows one astrolabe's name,
 * description, star-rank progress and skill list, and next/previous arrows step through the owned
 * astrolabes. The right side is a recycled scroll of gems plus an info panel for the gem last
 * clicked. Other screens open it and call the public OnSettingAstrolabe to choose what is shown.
 * Gem clicks go from each Element_Gem icon through one static delegate built in SetEvent_ClickGem,
 * which remembers the previously clicked scroll index so that cell can be unmarked.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Text;

using System;
using System.Linq;

public class AstrolabeAssemble_MainUI : MainUIBase
{
	enum eMain
	{
		Click_ToNext,
		Click_ToPrevious,
		Click_EquipGem,
		Click_InToCompose,
		Click_DisplayState,
		Root_AstrolabeIcon,
		Root_AstrolabeAtlas,
		Scroll_GemPack,
		Element_Gem,
		Scroll_AstrolabeSkill,
		Element_Skill,
		UI_StarRankBar,
		Txt_StarRank,
		Txt_Rate_StarRank,
		Txt_Gem_Name,
		Txt_Gem_Property,
		Txt_Astrolabe_Name,
		Txt_Astrolabe_Describe,
	}
	/// <summary>
	/// Indexed by eMain. The GetGOs names in Awake must keep the enum order.
	/// </summary>
	GameObject[] m_arr_MainGOs;
	#region Data Last
	UnityEngine.UI.LoopVerticalScrollRect m_loopScroll_GemPack;
	LayoutElmtCtrler< AstrolabeSkill> m_layoutCtrler_AstrolabeSkill;
	List< Gem> m_list_OwnGems;
	List< Gem> m_list_GemAtPack;
	/// <summary>
	/// The order of this list defines what the next and previous arrows step through.
	/// </summary>
	List< Astrolabe> m_list_Astrolabe_CanUse;
	#endregion










	#region Original
	public override void OnCreateUISend (params object[] iObject)
	{
		return;
	}



	/// <summary>
	/// Closes at once with Destroy, unlike OnClick_Return, which goes through DesrtoyUIView_MySelf.
	/// </summary>
	public override void OnDirectlyCloseThisUI ()
	{
		OnCloseSetting();
		Destroy( this.gameObject);
		return;
	}



	public override void OnEscKeyCalled ()
	{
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
	#endregion





	#region OnEvent Area
	void OnCloseSetting () {
		return;
	}


	void DestroyThisUIFromUIStack() {
		OnCloseSetting();
		DesrtoyUIView_MySelf();
	}


	#endregion





	#region Data Update Area
	GameObject Layout( eMain ieMain) {return m_arr_MainGOs[ (int)ieMain];}


	Transform LayoutTrans( eMain ieMain) {
		return Layout(ieMain).transform;
	}
	#endregion



	#region 
	void Awake() {
		m_arr_MainGOs = GetGOs( "Arrow_Right","Arrow_Left","Btn_Embed","Btn_Combine","Btn_Ability"
		                      ,"Icon_root","Astrolabe_Root","GemPack_mask","list_content_copy","Astrolabe_Skill"
		                      	,"skill_copy"
		                      	,"SoulShard_Exp","Text_StarLevel","SoulShardNum_Text"
		                      ,"Text_Gem_Name","Text_Gem_Property"
		                      ,"Text_Astrolabe_Name", "Text_Astrolabe_Describe");


		m_list_OwnGems = Singleton<GemModule>.Ins.GetGem_All();

		m_list_Astrolabe_CanUse = Singleton<AstrolabeModule>.Ins.GetList_Astrolabe_Owned();


        m_loopScroll_GemPack = Layout( eMain.Scroll_GemPack).AddComponent<UnityEngine.UI.LoopVerticalScrollRect>()
			.InitLoopScrollRect( Layout( eMain.Element_Gem), OnScrollUpdate_GemPackElement);
		Layout( eMain.Element_Gem).AddComponent<Element_Gem>();
		// Registers the gem click handler that every Element_Gem shares.
		Element_Gem.SetEvent_ClickGem( OnClickEvent_ElementGem);


		m_layoutCtrler_AstrolabeSkill = new LayoutElmtCtrler< AstrolabeSkill>( Layout( eMain.Scroll_AstrolabeSkill).GetComponent< ScrollRect>()
		                                                                       ,Layout( eMain.Element_Skill)
		                                                                       ,OnScrollUpdate_AstrolabeSkill);
		m_layoutCtrler_AstrolabeSkill.AddCompentToElementToDisable< Element_AstrolabeSkill>();


		// A single counter, starting at 0, is shared by both arrow buttons. The public
		// OnSettingAstrolabe never updates it, so after a caller shows some astrolabe, the arrows
		// still step from the counter's own position.
		IdxCounter iIdxCounter = new IdxCounter();
		this.SetClickComponent( Layout(eMain.Click_ToNext), OnClick_ToNext, iIdxCounter, "-1");
		this.SetClickComponent( Layout(eMain.Click_ToPrevious), OnClick_ToPrevious, iIdxCounter, "-1");
		SetClickComponent( Layout(eMain.Click_DisplayState), OnClick_IntoDisplayState, "-1");
		SetClickComponent( Layout(eMain.Click_InToCompose), OnClick_IntoCompose, "-1");


		CreateReturnButton( eSystemIDData.AstrolabeAssemble, OnClick_Return);
	}


	void Start () {
		Layout(eMain.Txt_StarRank).SetText("星階");
		LayoutTrans(eMain.Click_DisplayState).Find("Text_Btn_Ability").SetText("顯示能力");
		LayoutTrans(eMain.Click_InToCompose).Find("Text_Btn_Combine").SetText("寶石合成");
		LayoutTrans(eMain.Click_EquipGem).Find("Text_Btn_Embed").SetText("嵌入");

		SetScroll_GemPack( Singleton<GemModule>.Ins.GetGem_All());
		UIInitEnd();
	}


	void SetScroll_GemPack( List< Gem> iList_GemsInBag) {
		m_list_GemAtPack = iList_GemsInBag;

		var sr_gemPack = Layout( eMain.Scroll_GemPack).GetComponent< UnityEngine.UI.LoopVerticalScrollRect>();
		sr_gemPack.totalCount = m_list_OwnGems.Count;
		// RefillCells rebinds the visible cells, calling OnScrollUpdate_GemPackElement with each
		// data index.
		sr_gemPack.RefillCells();
	}
	
	
	/// <summary>
	/// 設定占星台左方資訊.
	/// </summary>
	/// <param name="iAstrolabe">呈現在占星台上的 星座物件</param>
	public void OnSettingAstrolabe( Astrolabe iAstrolabe) {
		Layout( eMain.Txt_Astrolabe_Name).SetText( iAstrolabe.Name);
		Layout( eMain.Txt_Astrolabe_Describe).SetText( iAstrolabe.Describe);


		// The label shows the rate rounded down to a whole number (37.8 shows 37), while the bar
		// gets the unrounded value.
		float ratio_StarRank = iAstrolabe.GetRate_StarRank();
		Layout( eMain.Txt_Rate_StarRank).SetText( (eGameText.UIPhrase.Global.percent)
		                                         , Mathf.Floor( ratio_StarRank).ToString());
		SetImageFillment( Layout(eMain.UI_StarRankBar).GetComponent< UnityEngine.UI.Image>(), ratio_StarRank, false);


		// Each skill becomes a cell through OnScrollUpdate_AstrolabeSkill.
		m_layoutCtrler_AstrolabeSkill.SetDateToElement( iAstrolabe.Skills);
	}
	#endregion


	#region
	void OnSettingGemInfo( Gem iGem) {
		Layout( eMain.Txt_Gem_Name).SetText( iGem.Name);
		Layout( eMain.Txt_Gem_Property).SetText( GetStr_GemProperty( iGem));
	}


	/// <summary>
	/// Builds one line per property: the name through the colon format, then the magnitude through
	/// the plus format for values above zero and the minus format otherwise, so zero uses the minus
	/// format. Percentage values go through ToPercentageValue and get a "%". Example: a flat value
	/// of -5 gives the minus format with "5". A star-rank line closes the block with no trailing
	/// newline.
	/// </summary>
	string GetStr_GemProperty( Gem iGem) {
		StringBuilder str_PropertyBlock = new StringBuilder();
		foreach ( PropertyType iPropertyType in iGem.ToProperty()) {
			eGameText.UIPhrase.Global colorCode = (iPropertyType.Value > 0) ? 
				eGameText.UIPhrase.Global.Plus_number_text : eGameText.UIPhrase.Global.Minus_number_text;
			
			str_PropertyBlock.Append( GetGameText( eGameText.UIPhrase.Global.colon, iPropertyType.Name))
				.Append( GetGameText( colorCode, Mathf.Abs( iPropertyType.IsPercentage 
				                                           ? iPropertyType.ToPercentageValue()
				                                           : iPropertyType.Value).ToString()))
					.AppendLine( (iPropertyType.IsPercentage) ? "%" : string.Empty);
		}


		str_PropertyBlock.Append(GetGameText( eGameText.UIPhrase.Global.colon, "星階"))
			.Append( iGem.StarRank.ToString());
		return str_PropertyBlock.ToString();
	}
	#endregion


	#region GemPack
	/// <summary>
	/// m_list_GemAtPack must already be set by SetScroll_GemPack when the scroll binds cells.
	/// </summary>
	void OnScrollUpdate_GemPackElement( Transform iElementTrans, int iIdx) {
		var elmt_Gemof = iElementTrans.GetComponent< Element_Gem>();
		elmt_Gemof.SetGem( iIdx, m_list_GemAtPack[ iIdx]);
	}


	/// <summary>
	/// iLastIdx is -1 on the first click, before any gem has been selected. The old gem is cleared
	/// before the new one is marked, and the info panel follows the new gem.
	/// </summary>
	void OnClickEvent_ElementGem( int iLastIdx, Element_Gem iElememt) {
		// The previous cell is looked up by its data index, and it is unmarked only if it carries
		// an Element_Gem.
		var lastGO = FindScrollObj( iLastIdx);
		var lastElmt = lastGO.GetComponent< Element_Gem>();
		if( lastElmt)
			lastElmt.OffSelect();
		iElememt.OnSelect();

		OnSettingGemInfo( iElememt.Gem);	
	}


	ScrollObjectOnScreen FindScrollObj( int iTargetIdx) {
		return m_loopScroll_GemPack.GetDataIndexObject( iTargetIdx);
	}
	#endregion

	#region AstrolabeSkill
	void OnScrollUpdate_AstrolabeSkill( GameObject iElementGO, AstrolabeSkill iElement_AstrolabeSkill) {
		iElementGO.SetActive(true);
		var elmt_Skill = iElementGO.GetComponent< Element_AstrolabeSkill>();
		elmt_Skill.OnSettingLayout( iElement_AstrolabeSkill);


		// Forcing a canvas update and then toggling the element off and on makes Unity's layout
		// components rebuild on enable, so the element's size follows the new skill text.
		Canvas.ForceUpdateCanvases();
		iElementGO.SetActive(false);
		iElementGO.SetActive(true);
	}
	#endregion

	#region Button Event
	void OnClick_ToNext( IdxCounter iIdxCounter) {
		PlaySE( "05_ClickToUse2");
		// Increment, then wrap. With 3 astrolabes, index 2 becomes 3, equals Count, and resets to
		// 0.
		if( ++iIdxCounter.Idx == m_list_Astrolabe_CanUse.Count) {
			iIdxCounter.Idx = 0;
		}
		OnSettingAstrolabe( iIdxCounter);
	}


	void OnClick_ToPrevious( IdxCounter iIdxCounter) {
		PlaySE( "05_ClickToUse2");
		// Decrement, then wrap. Index 0 becomes -1 and jumps to Count - 1, the last astrolabe.
		if( --iIdxCounter.Idx < 0) {
			iIdxCounter.Idx = m_list_Astrolabe_CanUse.Count - 1;
		}
		OnSettingAstrolabe( iIdxCounter);
	}


	void OnSettingAstrolabe( IdxCounter iIdxCounter) {
		OnSettingAstrolabe( m_list_Astrolabe_CanUse[ iIdxCounter.Idx]);
	}


	void OnClick_IntoDisplayState() {
		PlaySE( "01_ClickInto");
	}


	void OnClick_IntoCompose() {
		PlaySE( "01_ClickInto");
		// Opens the gem compose system. The callback does nothing with the opened UI.
		Singleton< GlobalMainUIModule>.Ins.CallSystem( eSystemIDData.GemCompose, delegate( MainUIBase iMainUI) {
		});
	}


	void OnClick_Return() {
		PlaySE( "02_ClickBack");
		DestroyThisUIFromUIStack();
	}
	#endregion

	/// <summary>
	/// A gem cell in the scroll. m_scrollIdx holds the data index the cell was last bound to, and
	/// the click delegate later reports it as the previous selection.
	/// </summary>
	class Element_Gem : SubUIBase {
		CacheGemIcon_SubUI m_cacheIcon_Gem;
		int m_scrollIdx;
		void Awake() {
			m_cacheIcon_Gem
				= GetGO( "Icon_root")
					.GetorAddComponent< CacheGemIcon_SubUI>();
		}


		static Action<Element_Gem> m_stc_ClickCallback;
		void OnClick_Gem() {
			PlaySE( "04_ClickToUse1");
			// Invokes the static wrapper without a null check, so SetEvent_ClickGem must have run
			// before any icon is clicked.
			m_stc_ClickCallback.Invoke( this);
		}




		public Gem Gem {get; private set;}
		public void SetGem( int iScrollIdx, Gem iGem) {
			m_scrollIdx = iScrollIdx;
			Gem = iGem;
			m_cacheIcon_Gem.SetGem ( iGem, delegate ( GemIcon iIcon) {
				// The click component is added only once per icon, so rebinding a recycled cell
				// does not stack handlers.
				if( iIcon.GetComponent< BtnClickEvent>() == null) {
					iIcon.gameObject.AddComponent< BtnClickEvent>().OnBtnClickCall = OnClick_Gem;
				}
			});	
		}


		public void OffSelect() {
			m_cacheIcon_Gem.SetCheckState( false);
		}


		public void OnSelect() {
			m_cacheIcon_Gem.SetCheckState( true);
		}


		/// <summary>
		/// Wraps the screen's handler in a closure whose _lastIdx is shared by every cell. Clicking
		/// index 4 then 7 calls the handler with (-1, cell 4) and then (4, cell 7). Clicking 4
		/// again calls (4, cell 4), which unmarks and then re-marks the same cell.
		/// </summary>
		public static void SetEvent_ClickGem( Action< int, Element_Gem> iAction_ClickCallback) {
			int _lastIdx = -1;
			m_stc_ClickCallback = delegate( Element_Gem iElementGem) {
				iAction_ClickCallback(_lastIdx,  iElementGem);
				_lastIdx = iElementGem.m_scrollIdx;
			};
		}
	}


	class Element_AstrolabeSkill : SubUIBase {
		GameObject m_txt_StarRank;
		GameObject m_txt_Describe;


		void Awake() {
			m_txt_StarRank = GetGO( "Text_ReqStarRank");
			m_txt_Describe = GetGO( "Text_SkillDescribe");
		}

		public void OnSettingLayout( AstrolabeSkill iSkill) {
			// The required star rank is shown through the plusOne_text format.
			m_txt_StarRank.SetText ( eGameText.UIPhrase.Global.plusOne_text, iSkill.LaunchingStarRank.ToString());
			m_txt_Describe.SetText ( iSkill.GetSkillDes());
		}
	}


	#region Utility
	/// <summary>
	/// A mutable box, so the two arrow handlers, which receive the same instance, share and change
	/// one index.
	/// </summary>
	class IdxCounter {
		public int Idx;
	}
	#endregion
}

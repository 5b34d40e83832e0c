/*
 * Shows a role's upgradable skills as a scrolling list and lets the player raise each skill's
 * level by tapping or by holding a button. It also keeps the skill-point counter, the recovery
 * countdown and the buy-points and ad-reward dialogs current. The nested SkillElement draws one
 * skill row and fills a static upgrade request shared by every row. The outer view binds those
 * rows to a list controller and registers the callback that sends the request. When the server
 * responds, it refreshes the row, the red dots and the fighting power. SetCurrenReviewRole must
 * run before any row is filled, because both the role and the request live in static fields.
 */
using UnityEngine;
using System.Collections.Generic;
using eGameText;
using static RPSUtility;
using UIPhrase = eGameText.UIPhrase;
using UnityEngine.UI;

public class RoleGrowth_Skill : SubUIBase
{
	/// <summary>
	/// Each value indexes m_layout_Skill, so the order must match the names passed to GetGOs in
	/// Awake.
	/// </summary>
	private enum eSkill
	{
		CurrentPoint,
		PointMaxValue,
		RootCountdown,
		TxtCountdown,
		TxtTimeRule,
		Img_AdReward,

		LayoutScroll,
		ElementGO,

		Click_BuySkillPoint,
		Click_IntoPursuitPage,

		Txt_Skill_Point,
		Txt_Tip_Long_Press_To_Improve,
		Txt_SkillRecoverTimeCount,
		Txt_Tip_What_is_Pursuit,
	}

	#region 主角技能元素

	/// <summary>
	/// One skill row. Taps and long presses on its improve button both end in the static
	/// m_stc_improveLvAction, which the outer view uses to send m_stc_UpgradeReq.
	/// </summary>
	public class SkillElement : SubUIBase
	{
		/// <summary>
		/// Each value indexes m_layout_Main, so the order must match the names given to GetGOs in
		/// Awake.
		/// </summary>
		private enum eMain
		{
			Root_SkillIcon,
			Txt_SkillName,
			Txt_SkillLv,
			Txt_Describe,
			Click_ImproveLv,
			UI_OffState,
			UI_LockState,
			Txt_LockReason,
			Txt_ImproveCost,

			Group_SP,
			Txt_SpCost,
			Txt_SkillType,
			UI_FateSymbol,
			UI_GoldFrame,

			Group_Sec,
			Txt_SpandSec,
			Txt_CricleAtk,
			Group_SkillTypeInfo,
			Group_Property,
			Txt_Property_Main,
			Txt_Property_Main_Value,
			Txt_Upgrade,
		}

		#region 長按升級技能

		/// <summary>
		/// Holds per-hold totals while the improve button is held. It keeps the skill captured when
		/// the hold began, the coin spent and the number of points used.
		/// </summary>
		private class LongPressImproveSkill
		{
			private Skill m_skill_Previous;

			private int m_sum_CostCoin;
			private int m_sum_UsedSP;

			private RoleMainInGrowth.SkillUpgrade	m_skillUpgrade;

			#region ProcessFunc

			public LongPressImproveSkill(RoleMainInGrowth.SkillUpgrade iSkillUpgrade)
			{
				m_skillUpgrade = iSkillUpgrade;

				m_skill_Previous = iSkillUpgrade.TargetSkill;
				m_sum_CostCoin = 0;
				m_sum_UsedSP   = 0;
			}

			/// <summary>
			/// Each call counts one point and one coin cost. It reports both to PlayerModule at
			/// once, so the player's totals drop per tick and not at release.
			/// </summary>
			public void AddCostCoinAndSP(int iCostCoin)
			{
				m_sum_CostCoin += iCostCoin;
				m_sum_UsedSP ++;

				Singleton<PlayerModule>.Ins.OnUsedSP();
				Singleton<PlayerModule>.Ins.OnCostCoin(iCostCoin);
			}

			#endregion

			#region ConditionFunc

			/// <summary>
			/// Reads the state of the shared SkillUpgrade, so a level gained on an earlier tick can
			/// change the result on the next tick.
			/// </summary>
			public bool IsCanImproveLv(){
				return m_skillUpgrade.eSkillState == RoleMainInGrowth.eSkillState.CanUpgrade;
			}

			#endregion

			#region ResultFunc

			/// <summary>
			/// Returns the skill that TargetSkill held when this tracker was built.
			/// OnEndPress_ImproveLv hands it back to the role.
			/// </summary>
			public Skill ToSkill(){
				return m_skill_Previous;
			}

			public int ToCost(){
				return m_sum_CostCoin;
			}

			#endregion
		}

		#endregion

		private GameObject[]	m_layout_Main;

		/// <summary>
		/// Fighting power taken before the request is set up. OnEffect_ImproveLv shows it as the
		/// "before" value.
		/// </summary>
		private int					m_rolePower_Previously;

		/// <summary>
		/// Set when a hold starts and cleared only by RevertLonpressState in the server response.
		/// Until then, taps on the button are ignored.
		/// </summary>
		private bool				m_isStartLongPress;
		private LongPressImproveSkill m_longPressSkill;

		private RoleMainInGrowth.SkillUpgrade m_skillUpgrade;

		/// <summary>
		/// These statics are shared by every row. The upgrade request is one object, so the row
		/// that fires last decides its type and level.
		/// </summary>
		private static System.Action<SkillElement> m_stc_improveLvAction;

		private static RoleMain	m_stc_TargetRole;
		private static RoleGrowthNetWorkModule.SkillUpgradeReq m_stc_UpgradeReq;

		#region Layout

		private GameObject Layout(eMain ieMain){
			return m_layout_Main[(int)ieMain];
		}

		#endregion
		#region ProcessFunc

		private void Awake()
		{
			// Names are matched by position to eMain, so adding a name means adding the enum value
			// in the same place.
			m_layout_Main = GetGOs(
				"Root",
				"Skill_Name_Text",
				"Skill_LV_Text",
				"Skill_Comtent_Text",
				"Skill_Button",
				"Skill_Buttonof",
				"Skill_Button_Lock",
				"skillName_Text",
				"skillNum_Text",
				"SP", 
				"SpText",
				"Text_SkillType",
				"Line",
				"Frame_gold",
				"SecType",
				"Text_SecType",
				"Text_SkillTip",
				"Type",
				"Property",
				"PropertyTitle_Text",
				"Property_Text",
				"Upgrade_Text");


			// A tap on the row opens the detail dialog, while the improve button gets both a tap
			// handler and a long-press handler. The custom data -1 is passed back as iCustomData
			// and is not read.
			ExtendFunction.GetorAddComponent<BtnClickEvent>(gameObject).OnBtnClickCall = OnClick_Detail;
			ExtendFunction.GetorAddComponent<BtnClickEvent>(Layout(eMain.Click_ImproveLv)).OnBtnClickCall = OnClick_ImproveLv;
			ExtendFunction.GetorAddComponent<LongPressEvent>(Layout(eMain.Click_ImproveLv)).SetLongPress_CallWithCustomObj<int>(-1, OnStartPress_ImporveLv, OnEndPress_ImproveLv, OnLongPress_ImproveLv);

			Layout(eMain.Root_SkillIcon).AddComponent<CacheSkillIcon_SubUI>();
		}

		private void Start()
		{
			ExtendFunction.SetText(Layout(eMain.Txt_Property_Main), UIPhrase.CharacterGrowth.main_property);
			ExtendFunction.SetText(Layout(eMain.Txt_Upgrade), UIPhrase.CharacterGrowth.upgrade);
		}

		private void OnClick_Detail()
		{
			Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

			Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(CurrentSkill.SkillData.skillName, GetSkillContent());
		}

		private void OnClick_ImproveLv()
		{
			// A release after a hold can also raise a click, and this guard keeps that click from
			// sending a second request.
			if (m_isStartLongPress == false){
				PlaySE("14_SkillUpgrade");

				// When coins are short, the coin shop opens and no request is built.
				if (IsCoinNotEnoughToUpgrade())
				{
					Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
					return;
				}

				// Records power and skill type first, then asks for one level, then hands this row
				// to the outer view to send.
				OnSettingReq_Initial();

				SetImproveLv(1);

				m_stc_improveLvAction(this);
			}
		}
	
		private void OnStartPress_ImporveLv(bool iBool, int iCustomData)
		{
			m_isStartLongPress = true;

			// A new tracker per hold resets the totals to zero. It captures the skill as it is
			// before any level is gained.
			m_longPressSkill = new LongPressImproveSkill(m_skillUpgrade);
			OnSettingReq_Initial();
		}
		/// <summary>
		/// Each tick first checks the state. If the skill can still rise, coin and SP are charged,
		/// the role's skill level goes up locally and the request level is set. For example, an
		/// iImproveValue of 2 requests 3 levels.
		/// </summary>
		private void OnLongPress_ImproveLv(int iImproveValue, int iCustomData){
			if (m_longPressSkill.IsCanImproveLv()){

				m_longPressSkill.AddCostCoinAndSP(GetCost_UpgradeSkill());

				CurrentRole.Skill_ImproveLv(GetSkillType());

				SetImproveLv(iImproveValue + 1);

				// The layout refresh hides the improve button once the state leaves CanUpgrade.
				// The hold then ends at once instead of waiting for release.
				if(OnLongPressUpdateLayout()){
					OnCantImporveLvEvent();
				}
			}
		}

		private void OnCantImporveLvEvent(){
			OnEndPress_ImproveLv(false, 0);
		}

		/// <summary>
		/// Gives the role the skill held by the tracker, then lets the outer view send one request
		/// for the whole hold.
		/// </summary>
		private void OnEndPress_ImproveLv(bool iBool, int iCustomData)
		{
			CurrentRole.SetSkill(m_longPressSkill.ToSkill());

			m_stc_improveLvAction(this);
		}

		private void OnSettingReq_Initial(){
			m_rolePower_Previously = CurrentRole.RolePower;

			// The shared request is pointed at this row's skill type. Any earlier row's type is
			// replaced.
			m_stc_UpgradeReq.SetType(GetSkillType());
		}

		private void SetImproveLv(int iImproveLv){
			m_stc_UpgradeReq.SetImproveLv(iImproveLv);
		}

		private int GetCost_UpgradeSkill(){
			return m_skillUpgrade.GetCost_UpgradeSkill();
		}

		private bool IsCoinNotEnoughToUpgrade(){
			return m_skillUpgrade.IsCoinNotEnoughToUpgrade();
		}
			
		/// <summary>
		/// For awake skills, the description is built from the role's awakeSub skill when there is
		/// one. Otherwise it comes from the row's own skill.
		/// </summary>
		private string GetSkillContent()
		{
			string iContent = CurrentSkill.SkillData.N_Get_SkillDes(CurrentSkill, CurrentRole, true);
			if (CurrentSkill.IsAwakeType())
			{
				Skill overRideSkill = CurrentRole.GetSkill(SkillEnum.eSkillType.awakeSub);
				if (overRideSkill != null)
					iContent = CurrentSkill.SkillData.N_Get_SkillDes(overRideSkill, CurrentRole, true);
			}
			return iContent;
		}

		/// <summary>
		/// Passive skills are handled before the start type is read. FlashStart and any unlisted
		/// start type become guidance when keepTime is above 0, and flash_start otherwise.
		/// </summary>
		private UIPhrase.CharacterGrowth GetSkillStartType()
		{
			if (CurrentSkill.IsPassiveType())
				return UIPhrase.CharacterGrowth.passive;

			switch (CurrentSkill.SkillData.GetStartType())
			{
			case SkillEnum.eStartType.FlashStart:
			default:
				if (CurrentSkill.SkillData.keepTime > 0)
					return UIPhrase.CharacterGrowth.guidance;
				else
					return UIPhrase.CharacterGrowth.flash_start;
			case SkillEnum.eStartType.Singing:
				return UIPhrase.CharacterGrowth.singing;
			case SkillEnum.eStartType.CounterAttack:
				return UIPhrase.CharacterGrowth.counter_attack;
			case SkillEnum.eStartType.Thorns:
				return UIPhrase.CharacterGrowth.thorns;
			}
		}

		private void SetSkillType(UIPhrase.CharacterGrowth iSkillTypeName)
		{
			// Loop skills hide the type group and show their cooldown instead. Other skills show a
			// seconds line only for guidance (keep time) or singing (sing time).
			bool isSpLoop = CurrentSkill.SkillType == SkillEnum.eSkillType.loop;

			Layout(eMain.Group_SkillTypeInfo).SetActive(!isSpLoop);
			Layout(eMain.Group_Sec).SetActive(false);

			Layout(eMain.Txt_CricleAtk).SetActive(isSpLoop);
			if (isSpLoop){
				ExtendFunction.SetText(Layout(eMain.Txt_CricleAtk), UIPhrase.CharacterGrowth.format_loop_skill, CurrentSkill.SkillData.cooldown);
			}
			else {
				switch (iSkillTypeName)
				{
					case UIPhrase.CharacterGrowth.guidance:
						Layout(eMain.Group_Sec).SetActive(true);
						ExtendFunction.SetText(Layout(eMain.Txt_SpandSec), UIPhrase.Global.format_sec, CurrentSkill.SkillData.GetKeepTime());break;
					case UIPhrase.CharacterGrowth.singing:
						Layout(eMain.Group_Sec).SetActive(true);
						ExtendFunction.SetText(Layout(eMain.Txt_SpandSec), UIPhrase.Global.format_sec, CurrentSkill.SkillData.GetSingTime());break;
				}

				Layout(eMain.Group_SkillTypeInfo).SetActive(true);
				ExtendFunction.SetText(Layout(eMain.Txt_SkillType), iSkillTypeName);
			}
		}

		#endregion
		#region ResultFunc

		private Skill CurrentSkill{
			get{return m_skillUpgrade.TargetSkill;}
		}

		#endregion

		#region ContentFunc

		/// <summary>
		/// Builds a fresh SkillUpgrade for the skill's type on the static CurrentRole, so
		/// SetCurrenReviewRole must have run first.
		/// </summary>
		public void SetSkill(Skill iSkill)
		{
			m_skillUpgrade = new RoleMainInGrowth.SkillUpgrade(CurrentRole, iSkill.SkillType);
		}

		public void OnSettingLayout(){

			// 技能IconFn
			Layout(eMain.Root_SkillIcon).GetComponent<CacheSkillIcon_SubUI>().SetSkill(CurrentRole, CurrentSkill, (SkillIcon iIconGobj)=>{});

			// 技能名稱Fn
			ExtendFunction.SetText(Layout(eMain.Txt_SkillName), CurrentSkill.GetSkillNameWithType());
			
			// 技能類型Fn

			SetSkillType(GetSkillStartType());

			// The fate symbol appears when the role's DestinySkillPart lists this skill type. The
			// gold frame appears for special skills.
			Layout(eMain.UI_FateSymbol).SetActive(CurrentRole.DestinySkillPart.Contains(CurrentSkill.SkillType));
			Layout(eMain.UI_GoldFrame).SetActive(CurrentSkill.IsSpecialSkill());

			// Sp消耗Fn
			int iSpCost = CurrentSkill.GetSkillSpCost();

			// Awake skills show their own SP cost plus the awakeSub cost. For example, 3 plus 2 is
			// shown as 5.
			if (CurrentSkill.IsAwakeType())
			{
				Skill overRideSkill = CurrentRole.GetSkill(SkillEnum.eSkillType.awakeSub);
				if (overRideSkill != null)
					iSpCost += overRideSkill.GetSkillSpCost();
			}

			Transform iSpCostTrans = Layout(eMain.Group_SP).transform;

			// A total of 0 hides the bar and the number, and the label becomes the cost text
			// followed by the "none" text.
			if (iSpCost == 0)
			{
				GetGO(iSpCostTrans, "SPbar1").SetActive(false);
				GetGO(iSpCostTrans, "SpCost").SetActive(false);
				ExtendFunction.SetText(Layout(eMain.Txt_SpCost), GetGameText(UIPhrase.CharacterGrowth.cost_sp) + GetGameText(UIPhrase.Global.none));
			}
			else {
				GetGO(iSpCostTrans, "SPbar1").SetActive(true);
				ExtendFunction.SetText(GetGO(iSpCostTrans, "SpCost"), iSpCost.ToString());
				ExtendFunction.SetText(Layout(eMain.Txt_SpCost), UIPhrase.CharacterGrowth.cost_sp);
			}

			// 技能屬性主Fn

			Layout(eMain.Group_Property).SetActive(CurrentSkill.SkillData.defSkillData.effectProperty != null);
			// Reads activeSelf just set above, so the property name is only read when
			// effectProperty is not null.
			if (Layout(eMain.Group_Property).activeSelf)
			{
				ExtendFunction.SetText(Layout(eMain.Txt_Property_Main_Value), CurrentSkill.SkillData.defSkillData.effectProperty.name);
			}

			OnUpdateLayout();
		}
			
		/// <summary>
		/// Returns true when the refresh has hidden the improve button, meaning no further level
		/// can be taken on this hold.
		/// </summary>
		private bool OnLongPressUpdateLayout(){
			OnUpdateLayout();
			return Layout(eMain.Click_ImproveLv).activeSelf == false;
		}

		public void OnUpdateLayout(){
			// 技能等級
			ExtendFunction.SetText(Layout(eMain.Txt_SkillLv), UIPhrase.Global.lv_text, CurrentSkill.Level);

			// 技能說明

			ExtendFunction.SetText(Layout(eMain.Txt_Describe), GetSkillContent());
			// When the description has a TextHeightCut, its status is reset so it measures the new
			// text again.
			TextHeightCut iTextHeightCutComp = Layout(eMain.Txt_Describe).GetComponent<TextHeightCut>();
			if(iTextHeightCutComp != null){
				iTextHeightCutComp.eCurrentStatus = TextHeightCut.eStatus.countting_and_ChangeSmall;
			}

			// 升級花費
			string iCost = (GetCost_UpgradeSkill() >= 0)? GetCost_UpgradeSkill().ToString() : Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.dashdash);
			ExtendFunction.SetText(Layout(eMain.Txt_ImproveCost), iCost);

			// 技能升級

			switch(m_skillUpgrade.eSkillState){
			case RoleMainInGrowth.eSkillState.CanUpgrade:
				Layout(eMain.Click_ImproveLv).SetActive(true);
				Layout(eMain.UI_OffState).SetActive(false);
				Layout(eMain.UI_LockState).SetActive(false);
				break;
			case RoleMainInGrowth.eSkillState.SkillLvMax:
				Layout(eMain.Click_ImproveLv).SetActive(false);
				Layout(eMain.UI_OffState).SetActive(false);
				Layout(eMain.UI_LockState).SetActive(false);
				break;
			case RoleMainInGrowth.eSkillState.RoleLvLimit:
				ExtendFunction.SetText(Layout(eMain.Txt_LockReason), DialogSentence.skill_d_001);
				goto case RoleMainInGrowth.eSkillState.LockState;
			case RoleMainInGrowth.eSkillState.MoneyLimit:
				ExtendFunction.SetText(Layout(eMain.Txt_LockReason), UIPhrase.Global.coin_not_enough);
				goto case RoleMainInGrowth.eSkillState.LockState;
			case RoleMainInGrowth.eSkillState.SkillPointLimit:
				ExtendFunction.SetText(Layout(eMain.Txt_LockReason), UIPhrase.CharacterGrowth.skill_point_not_enough);
				goto case RoleMainInGrowth.eSkillState.LockState;
			case RoleMainInGrowth.eSkillState.RoleStateLimit:
				// The quality shown is ReqRoleQuality + 1. For example, a stored 2 is displayed as
				// 3.
				ExtendFunction.SetText(Layout(eMain.Txt_LockReason), UIPhrase.CharacterGrowth.open_quality, (CurrentSkill.ReqRoleQuality + 1));
				goto case RoleMainInGrowth.eSkillState.LockState;
			case RoleMainInGrowth.eSkillState.LockState:
				Layout(eMain.Click_ImproveLv).SetActive(false);
				Layout(eMain.UI_OffState).SetActive(false);
				Layout(eMain.UI_LockState).SetActive(true);
				break;
			}
		}

		public void SetBtnInputId(string iInputId){
			BtnClickEvent iBtnEvt = Layout(eMain.Click_ImproveLv).GetComponent<BtnClickEvent>();
			// Assigns only when the id differs.
			if (iBtnEvt.InputID.Equals(iInputId) == false)
				iBtnEvt.InputID = iInputId;
		}

		#endregion

		#region StaticProcessFunc

		public static void SetRequestImproveLvAction(System.Action<SkillElement> iImproveLvAction){
			m_stc_improveLvAction = iImproveLvAction;
		}

		/// <summary>
		/// Sets the role for every row and builds a new shared request for it. Later calls replace
		/// the request as well.
		/// </summary>
		public static void SetCurrenReviewRole(RoleMain iTargetRole){
			m_stc_TargetRole = iTargetRole;
			m_stc_UpgradeReq = RoleGrowthNetWorkModule.SkillUpgradeReq.ToCreate(iTargetRole);
		}

		#endregion
		#region ResultFunc

		public SkillEnum.eSkillType GetSkillType(){
			return CurrentSkill.SkillType; 
		}

		/// <summary>
		/// Used after a response to decide whether the red dots need updating.
		/// </summary>
		public bool IsCantUpgrade(){
			return m_skillUpgrade.IsSkillCanUpgrade() == false;
		}

		#endregion

		#region PropertyProcessFunc

		public int RolePower_Previously{
			get{return m_rolePower_Previously;}
		}

		public RoleGrowthNetWorkModule.SkillUpgradeReq ToReq(){
			return m_stc_UpgradeReq;
		}

		/// <summary>
		/// Called only from the response callback, which re-enables taps after a request finishes.
		/// </summary>
		public void RevertLonpressState(){
			m_isStartLongPress = false;
		}

		public static RoleMain CurrentRole{
			get{return m_stc_TargetRole;}
		}

		#endregion
	}

	#endregion

	/// <summary>
	/// Indexed by eSkill through Layout.
	/// </summary>
	private GameObject[]				m_layout_Skill;
	private Item						m_skillPoint;
	private int							m_maxSkillPoint;

	private LayoutElmtCtrler<Skill>		m_elementCtrler;

	private string						m_format_minus_sec;
	/// <summary>
	/// Skill point amount at the last list refresh. LateUpdate compares it with the live amount to
	/// find recovery ticks.
	/// </summary>
	private int							m_cacheSkillPoint;

	/// <summary>
	/// Set from outside through SetVFX_forImproveSkill and played on every upgrade response, so it
	/// must be assigned before any upgrade finishes.
	/// </summary>
	private ParticleSystem				m_particle;

	#region Layout

	private GameObject Layout(eSkill ieSkill){return m_layout_Skill[(int)ieSkill];}

	private RoleGrowth_UIView MainUI{get{return m_underWhichMainUI as RoleGrowth_UIView;}}

	#endregion
	#region ProcessFunc

	private void Awake()
	{
		// Names are matched by position to eSkill.
		m_layout_Skill	= GetGOs(transform,
			"Text_skill_point",
			"Text2",
			"SkillTime_img",
			"Time_Text",
			"SkillTimeRule_Text",
			"Img_Ad",
			"Skill_mask",
			"Skill",
			"BtnAdd",
			"Chasing_Btn",
			"SkillNum_Text",
			"SmallB_Unload_Text",
			"SkillTime_Text",
			"Text_Chasing_Btn"
		);

		m_skillPoint		= Singleton<PlayerModule>.Ins.skillPoint;
		m_maxSkillPoint		= RPS_Const.MAX_SKILLPOINT;

		// Each element handed to the controller is filled by OnUpdateSkillElement. Every row's
		// upgrade callback is set to OnClick_SkillImprove here, before any row can be tapped.
		m_elementCtrler = new LayoutElmtCtrler<Skill>(Layout(eSkill.LayoutScroll).GetComponent<ScrollRect>(), Layout(eSkill.ElementGO),
			OnUpdateSkillElement);
		m_elementCtrler.AddCompentToElementToDisable<SkillElement>();
		SkillElement.SetRequestImproveLvAction(OnClick_SkillImprove);

		m_format_minus_sec	= Singleton<SettingsModule>.Ins.GetGameText(UIPhrase.Global.format_time_minus_sec);

		SetClickComponent(Layout(eSkill.Click_BuySkillPoint), OnClick_BuySkillAction);
		SetClickComponent(Layout(eSkill.Click_IntoPursuitPage), OnClick_IntoPursuitPage);

		SetCacheSkillPoint();
	}

	private void Start()
	{
		ExtendFunction.SetText(Layout(eSkill.Txt_SkillRecoverTimeCount), UIPhrase.CharacterGrowth.recover_countdown);
		Layout(eSkill.RootCountdown).SetActive(false);

		ExtendFunction.SetText(Layout(eSkill.TxtTimeRule), UIPhrase.CharacterGrowth.skill_recover_tip_text, m_maxSkillPoint);

		ExtendFunction.SetText(Layout(eSkill.PointMaxValue), UIPhrase.Global.fraction2, m_maxSkillPoint);
		ExtendFunction.SetText(Layout(eSkill.Txt_Tip_Long_Press_To_Improve), UIPhrase.CharacterGrowth.tip_can_long_press_to_imporve);
		ExtendFunction.SetText(Layout(eSkill.Txt_Skill_Point), UIPhrase.CharacterGrowth.skill_point);
		ExtendFunction.SetText(Layout(eSkill.Txt_Tip_What_is_Pursuit), UIPhrase.Stage.tip_what_is_pursuit);
		// The pursuit button shows only when the Pursuit_URL setting is not null.
		Layout(eSkill.Click_IntoPursuitPage).SetActive(!Logic.IsFieldNull(GetOtherSettingValue(eOtherSettings.Pursuit_URL)));

		SetSkillPointNum();
		CheckImgState_AdReward();
	}

	private void OnClick_BuySkillAction()
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");

		// When no buy data has been loaded yet, it is requested first, and the loading counter
		// added here is removed in the callback before the dialog opens.
		if (Singleton<VipModule>.Ins.BuyPointGoldDataList.Count <= 0)
		{
			Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
			Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket( () =>
			{
				Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
				SetBuySkillContent();
			});
		}
		else 
		{
			SetBuySkillContent();
		}
	}

	private void OnClick_IntoPursuitPage(){
		PlaySE("01_ClickInto");

		Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(Logic.GetPursuit_URL(), (MainUIBase iWebPlacard)=>{
			
		}, GetGameText(UIPhrase.Stage.tip_what_is_pursuit));
	}

	private void SetBuySkillContent(){
		int skill_amt	= GetOtherSettingValue(eOtherSettings.PuchaseSkillPoint_Gain);
		// Reads only the first entry of BuyPointGoldDataList, which OnClick_BuySkillAction fills
		// before calling here.
		int count	= Singleton<VipModule>.Ins.BuyPointGoldDataList[0].buySkillCount;
		int limit	= Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.Skill);

		DialogSentence iSentenceType = RPS_ProjectSettings.Get_VipState ? DialogSentence.buy_skill_of_double_reward_content : DialogSentence.buy_skill_content;
		string sentence = GetGameText(iSentenceType, skill_amt, count, limit, Singleton<PlayerModule>.Ins.diamond.amount);

		int send_num =  GetOtherSettingValue(eOtherSettings.PuchaseSkillPoint);

		// With ads in use, a three-button dialog offers cancel, a diamond purchase and an ad
		// reward. The ad button's flag is the negation of whether the ad marker is active.
		// Otherwise a single buy dialog with a diamond price is shown.
		if (IsUseAdsReward()) {
			Singleton<GlobalUIModule>.Ins.ManyBtn_TextDialog(GetGameText(DialogSentence.message_title_buy_skill), sentence, new List<ManyBtnInfo>(){
				ManyBtnInfo.CreateCancel(null),
				ManyBtnInfo.CreateDiamond(OnBuySkillAction, send_num),
				ManyBtnInfo.CreateAdReward(!Layout(eSkill.Img_AdReward).activeSelf, OnClick_RequestAdsReward, UIPhrase.Global.format_free, Singleton<AdModule>.Ins.GetStr_RemainAndLimit(UIPhrase.Global.receive, eAdReward.SkillRecover)),
			});
		} else {
			Singleton<GlobalUIModule>.Ins.OneOrTwoBtn_MessageWithDiamond_TextDialog(true, false, GetGameText(DialogSentence.message_title_buy_skill), sentence, string.Empty, GetGameText(UIPhrase.Global.buy), string.Empty, send_num.ToString(), ()=>{}, OnBuySkillAction, count, limit);
		}
	}

	private bool IsUseAdsReward(){
		return RPS_ProjectSettings.isVersion_TwOnlyR;
	}

	private bool IsRemainAdRewardCount(){
		return Singleton<AdModule>.Ins.IsRemainCount(eAdReward.SkillRecover);
	}

	private void OnBuySkillAction()
	{
		int iBuyCount = Singleton<VipModule>.Ins.BuyPointGoldDataList[0].buySkillCount;
		int iCost = GetOtherSettingValue(eOtherSettings.PuchaseSkillPoint);
		// The checks run in order: no buys left shows a hint, then too few diamonds opens the
		// diamond shop, and only then is the purchase confirmed and sent.
		if (iBuyCount <= 0)
		{
			Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail");
			Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_buy_time_max));
		}
		else if (Singleton<PlayerModule>.Ins.IsDiamondNotEnoughToPay(iCost)) 
		{
			Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
		}
		else
		{
			Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, iCost, () =>
			{
				Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
				Singleton<VipNetWorkModule>.Ins.RequestBuySkillPacket( () =>
				{
					Singleton<SoundModule>.Ins.PlaySE("19_BuyingSuccess");

					// After the purchase, every row is refreshed, since more skill points can turn
					// a SkillPointLimit row into CanUpgrade.
					UpdateSkillScroll();

					MainUI.OnRedDotUpdate_ScrollIcon();
					MainUI.OnRedDotUpdate_SkillLable();
					Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
				});
			});
		}
	}

	private void OnClick_RequestAdsReward(){
		// When no ad uses remain, only a hint is shown. After a reward, the rows, the red dots and
		// the ad marker are all updated.
		if (IsRemainAdRewardCount()){
			Singleton<AdModule>.Ins.Request_SkillAdReward(() => {
				UpdateSkillScroll();

				MainUI.OnRedDotUpdate_ScrollIcon();
				MainUI.OnRedDotUpdate_SkillLable();

				CheckImgState_AdReward();
			});
		} else{
			HintViewMessge(eGameText.UIPhrase.Iap.count_have_been_used);
		}
	}

	private void SetSkillPointNum()
	{
		ExtendFunction.SetText(Layout(eSkill.CurrentPoint), m_skillPoint.amount.ToString());

		// The buy button appears only when the point amount is zero or less.
		Layout(eSkill.Click_BuySkillPoint).SetActive(m_skillPoint.amount <= 0);
	}

	private void CheckImgState_AdReward(){
		Layout(eSkill.Img_AdReward).SetActive(IsUseAdsReward() && IsRemainAdRewardCount());
	}

	/// <summary>
	/// Fills one pooled row. The first sibling also gets the input id "01_13" on its improve
	/// button.
	/// </summary>
	private void OnUpdateSkillElement(GameObject iSkillElmtGo, Skill iSkill){
		iSkillElmtGo.SetActive(true);
		SkillElement iSkillElmt = iSkillElmtGo.GetComponent<SkillElement>();
		iSkillElmt.SetSkill(iSkill);
		iSkillElmt.OnSettingLayout();

		if (iSkillElmtGo.transform.GetSiblingIndex() == 0){
			iSkillElmt.SetBtnInputId("01_13");
		}
	}

	private void SetCacheSkillPoint()
	{
		m_cacheSkillPoint = m_skillPoint.amount;
	}

	/// <summary>
	/// Runs every frame. Below the cap, it refreshes all rows whenever the amount has changed since
	/// the last cache, and shows the recovery countdown in minutes and seconds. At or above the
	/// cap, the countdown is hidden and the cache is left as it is.
	/// </summary>
	private void LateUpdate()
	{
		SetSkillPointNum();

		if (m_skillPoint.amount < m_maxSkillPoint)
		{
			if (m_cacheSkillPoint != m_skillPoint.amount)
			{
				SetCacheSkillPoint();
				UpdateSkillScroll();
			}

			if (Layout(eSkill.RootCountdown).activeInHierarchy == false){
				Layout(eSkill.RootCountdown).SetActive(true);
			}
			System.TimeSpan timeSpan = Singleton<AutoRecoverModule>.Ins.SkillCountDownTime();
			ExtendFunction.SetText(Layout(eSkill.TxtCountdown), string.Format(m_format_minus_sec, timeSpan.Minutes, timeSpan.Seconds));
		}
		else{
			if (Layout(eSkill.RootCountdown).activeInHierarchy){
				Layout(eSkill.RootCountdown).SetActive(false);
			}
		}
	}

	#endregion

	#region ResultFunc
	
	private RoleMain CurrentRole{
		get{return SkillElement.CurrentRole;}
	}
	
	#endregion

	#region ContentFunc

	public void RefreshSkillView()
	{
		OnSettingSkillOnScroll(false);
	}

	public void OnSkillReviewPage(){
		OnSettingSkillOnScroll(true);
	}

	/// <summary>
	/// Sets the review role first, because SetDateToElement fills rows that read the static role
	/// and request. Opening the review page also moves the content's y to -999 and ends any loading
	/// display.
	/// </summary>
	private void OnSettingSkillOnScroll(bool iIsSetLocalPostionForScroll)
	{
		SkillElement.SetCurrenReviewRole(Singleton<UIPreferecneModule>.Ins.getClickRoleMainData());

		m_elementCtrler.SetDateToElement(new List<Skill>(CurrentRole.GetUpgardeSkills()));

		if (iIsSetLocalPostionForScroll){
			Transform iScrollContent = Layout(eSkill.LayoutScroll).GetComponent<ScrollRect>().content;
			iScrollContent.localPosition = new Vector3(iScrollContent.transform.localPosition.x, -999f, iScrollContent.localPosition.z);

			if (Singleton<LoadingViewModule>.Ins.isLoading){
				Singleton<LoadingViewModule>.Ins.Loading(false);
			}
		}
	}

	public void SetVFX_forImproveSkill(ParticleSystem iParticle){
		m_particle = iParticle;
	}

	private void PlayImproveSkillVFX(){
		m_particle.Play();
	}

	/// <summary>
	/// Calls OnUpdateLayout on each direct child of the scroll content, so each child must carry a
	/// SkillElement.
	/// </summary>
	private void UpdateSkillScroll()
	{
		Transform iScrollContent = Layout(eSkill.LayoutScroll).GetComponent<ScrollRect>().content;
		foreach (Transform iTra in iScrollContent){
			iTra.GetComponent<SkillElement>().OnUpdateLayout();
		}
	}

	/// <summary>
	/// Runs on the server response. It plays the effect, redraws the row and updates the red dots
	/// only when the skill can no longer rise. Then it shows power going from the value saved
	/// before the request to the current one.
	/// </summary>
	private void OnEffect_ImproveLv(SkillElement iSkillElmt){
		PlayImproveSkillVFX();

		iSkillElmt.OnUpdateLayout();

		if (iSkillElmt.IsCantUpgrade()){
			MainUI.OnRedDotUpdate_SkillLable();
			MainUI.OnRedDotUpdate_ScrollIcon();
		}
		MainUI.OnSettingRoleFightingPower();

		Singleton<HintForceViewModule>.Ins.ShowFightingForce(iSkillElmt.RolePower_Previously, CurrentRole.RolePower);
	}

	/// <summary>
	/// The callback is added to the request's ResponseAction before the request is sent, so it
	/// clears the row's hold flag and runs the effects once the server answers.
	/// </summary>
	private void OnClick_SkillImprove(SkillElement iSkillElmt){
		RoleGrowthNetWorkModule.SkillUpgradeReq iUpgradeSkillReq = iSkillElmt.ToReq();
		iUpgradeSkillReq.ResponseAction += ()=>{
			iSkillElmt.RevertLonpressState();
			OnEffect_ImproveLv(iSkillElmt);
		};
		Singleton<RoleGrowthNetWorkModule>.Ins.UpgradeSkill(iUpgradeSkillReq);
	}

	private void OnEndLongPress_ImproveLv(SkillElement iSkillElmt){

	}

	#endregion
	#region ResultFunc

	public bool IsReqSkillUpgrade(){
		return false;
	}

	public void ReqSkillUpgrade(System.Action iResAction){

	}

	#endregion
}

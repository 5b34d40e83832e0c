/*
 * Shows a newly drawn role. CreateRole_AndPlayVictory needs SetRootGo_for3DModle to have been
 * called first. It stores the role, fills the badge, promote-stone and switch-button state, then
 * starts an async chain. That chain creates the 3D model and, when the role has a CG, a CG root
 * and the CG itself. It then plays the rarity and star animations, shows the model playing
 * "Victory", and calls the caller's callback. The fields m_role, m_cache_3DModelGo, m_cache_CG and
 * m_clickGO_Last carry state between these steps. Screen clicks stay off until a timed coroutine
 * turns raycasts back on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>娃娃抽卡畫面</summary>
public class RoleShow_UIView : MainUIBase {
	/// <summary>
	/// Each value is an index into m_layout_Main, so the order must match the names passed to
	/// GetGOs in Awake. For example, Click_Screen is index 9 and maps to "Screen", and
	/// Click_SwitchTo3D maps to "3DBtn".
	/// </summary>
	private enum eMain{
		Group_MainGo = 0, Group_Background, info, all, NameText, RoleDesText, Txt_RoleTitle, Txt_ItemName, Txt_ItemDescripe,
		Click_Screen, IconRoot_JobBadge, IconRoot_Item, Group_SkillFeature, IconRoot_SkillFeature,
		Group_GetItem, Group_Plus01, Group_Plus02, Group_Plus03, Group_Plus04, Group_Plus05, Group_Plus06, Root_NewRoleCG, Click_Skip, Click_SwitchTo3D, Click_SwitchTo2D, Txt_New, Click_FBshare
	}

	private GameObject[] m_layout_Main;

	private UIPrefabCreatorModule m_PrefabCreatorModule;
	private RolePrefabCreatorModule m_RoleCreatorModule;
	private Animator m_showAnimator;
	private UISpace.AnimatorController m_animaCtrler;

	private GameObject m_clickGO_Last;	//目前正在使用的選擇按鈕 暫存

	private RoleMain m_role;

	private GameObject m_skillFeature;

	private GameObject m_cache_3DModelGo;	//停止觸發，要刪除的3D模型cache
	private GameObject m_cache_CG;
	private GameObject m_plusStarGO;
	private GameObject m_root_for3DModle;

	private MainUIBase m_otherMainUI;
	private System.Action m_click_ScreenAction;

	/// <summary>
	/// WAITTIME_NEWROLE is both the delay before screen clicks are enabled and a value returned by
	/// GetWaitRolePlayTime. DelaySecond delays the rarity animation only when the role has no CG.
	/// </summary>
	private const float WAITTIME_NEWROLE = 3f, WAITTIME_OLDROLE = 0.6f;
	private float DelaySecond = 1.5f;

	public override void OnCreateUISend (params object[] iObject) {}

	public override void OnEscKeyCalled () {
		// Dismisses first, then clears the cached model and CG and destroys the view through the
		// callback.
		OnUIDismiss(DestroyFromHierarchy);
	}

	public override void OnDirectlyCloseThisUI () {
		OnDestroySetting();
		Destroy(gameObject);
	}

	public override void OnUIMessage (params object[] iObject) {
	}

	private void OnDestroySetting(){
		DestroyCacheModel();
	}

	public void DestroyFromHierarchy () {
		OnDestroySetting();
		DesrtoyUIView_MySelf();
	}

	/// <summary>
	/// Acts only while the main group is visible: it hides this view and forwards the update to
	/// m_otherMainUI, passing this view's type as the source. When the destroyed UI is
	/// Global_TextDialog_UIView, it hides but does not forward.
	/// </summary>
	public override void OnUpdateUI (System.Type iDestroyUIClassType, params object[] iObject) {
		//將UI全部暫時隱藏
		if (Layout(eMain.Group_MainGo).activeSelf) {

			//關閉要隱藏的UI物件
			OnDisableUI();

			//如果不是來自drawWinUI然後又不是null，執行另一個視窗UI的OnUpdateUI
			if (iDestroyUIClassType != typeof (Global_TextDialog_UIView) && m_otherMainUI){
				m_otherMainUI.OnUpdateUI(GetType());
			}
		}
	}

	#region 初始化
	/// <summary>存取得到的layout物件</summary>
	private GameObject Layout(eMain ieMain){
		return m_layout_Main[(int)ieMain];
	}

	private void Awake () {
		m_layout_Main = 
			GetGOs(
			transform,
			"GachaInfo",
			"BackGround_FullScreen",
			"Info", "All","Text_Title", "Text_Content", "Text_Content2", "Text_Item", "Text_info","Screen",
			"Icon",	"Icon_Get",
			"Attack_icon", "IconRoot_Attack",
			"Get",  
			"Plus01",
			"Plus02",
			"Plus03",
			"Plus04",
			"Plus05",
			"Plus06",
			"CgRoot",
			"Btn_skip", "3DBtn", "CGBtn", "Text_New", "FBBtn"
		);

		//params
		m_showAnimator = Layout(eMain.all).GetComponent<Animator>();
		m_PrefabCreatorModule = Singleton<UIPrefabCreatorModule>.Ins;
		m_RoleCreatorModule = Singleton<RolePrefabCreatorModule>.Ins;
		// Holds one state list, "CgIn", which PlayListOf(0, ...) plays before the victory pose
		// when the CG is shown.
		m_animaCtrler = new UISpace.AnimatorController(m_showAnimator, new string[] { "CgIn" });

		//set status setting, addComponent
		Layout(eMain.all).SetActive(false);
		// The item group starts hidden and is shown only by OnSettingPromoteStone.
		Layout (eMain.Group_GetItem).SetActive (false);
		Layout (eMain.Click_FBshare).SetActive (false);

		//Role branch state.
		Layout (eMain.IconRoot_JobBadge).AddComponent<SimpleIcon> ();
		Layout (eMain.IconRoot_Item).AddComponent<CacheItemIcon_SubUI> ();
		Layout (eMain.IconRoot_SkillFeature).AddComponent<AttackTypeController> ();

		//add btn listener.
		SetClickComponent(eMain.Click_Screen, OnClick_Screen, "1");
		// Both switch buttons share one handler, which receives the clicked object through the
		// eMain overload.
		SetClickComponent(eMain.Click_SwitchTo2D, OnClick_Switch_3D_CG, "-1");
		SetClickComponent(eMain.Click_SwitchTo3D, OnClick_Switch_3D_CG, "-1");
		SetClickComponent(eMain.Click_FBshare, OnClick_FBshare, "-1");
	}

	private void Start () {
		Layout(eMain.Txt_ItemDescripe).SetText(eGameText.UIPhrase.DrawCardUI.get);
		Layout(eMain.Click_Skip).transform.Find("Text").gameObject.SetText(eGameText.UIPhrase.StoryUI.skip);
		Layout (eMain.Click_Skip).SetActive(false);
		UIInitEnd();
	}

	private void OnDestroy(){
		StopAllCoroutines();
	}
	#endregion

	#region Btn listener EventHandler

	private void OnClick_Screen(){
		// Relies on SetClickEvent_Screen having set the action. The screen only takes raycasts
		// after ShowRoleFinish, which starts only when this action is non-null.
		m_click_ScreenAction();
	}

	/// <summary>
	/// m_clickGO_Last is the switch button that is currently hidden. Clicking 2D hides 2D, shows 3D
	/// and records 2D, so the model turns off and the CG turns on. Clicking 3D does the reverse.
	/// </summary>
	private void OnClick_Switch_3D_CG(GameObject iClickGO){
		PlaySE("03_SwitchPage");

		//Change model/CG and btn setting.
		iClickGO.SetActive(false);
		m_clickGO_Last.SetActive(true);
		m_clickGO_Last = iClickGO;

		m_cache_3DModelGo.SetActive( iClickGO == Layout(eMain.Click_SwitchTo3D) );
		m_cache_CG.SetActive( !m_cache_3DModelGo.activeSelf );
	}

	private void OnClick_FBshare(){
		PlaySE("04_ClickToUse1");
		Singleton<PlayerModule>.Ins.OnCaptureCurrentTextureForFBshare();
	}

	/// <summary>取得由美術顯示區域的UI-button用來設置點擊後的委派事件</summary>
	private void SetClickComponent(eMain ieMain, System.Action<GameObject> iClickAction, string iInputId = "-1"){
		// Wraps a GameObject handler into a plain action that passes the layout object for this
		// eMain.
		SetClickComponent(Layout(ieMain),
			()=>{iClickAction(Layout(ieMain));},
			iInputId);
	}
	private void SetClickComponent(eMain ieMain, System.Action iClickAction, string iInputId = "-1"){
		SetClickComponent(Layout(ieMain), iClickAction, iInputId);
	}
	#endregion

	#region Branch state

	private void SetRole(RoleMain iRole){
		m_role = iRole;
	}

	private bool IsNewRole(){
		return m_role.IsNewState();
	}

	private bool IsRoleRareSmallerThanSR(){
		// Compares eRear by its underlying enum value.
		return m_role.eRear < eRear.SR;
	}

	private bool IsExistCG(){
		return m_role.IsExistCG();
	}

	private bool IsTranslateToPromoteStone(){
		// A new role that is already full star is turned into a promote-stone item.
		return IsNewRole() && m_role.IsFullStar();
	}

	private bool IsCanSkip(){
		// Is false only for a new role that is not yet full star. That one result decides the
		// Txt_New label, the skip button, and whether the model or the CG appears first.
		return !(IsNewRole() && !m_role.IsFullStar());
	}

	private bool IsUseFBshare(){
		return m_role.eRear > eRear.SR;
	}

	private void OnSettingState_SwitchToCG(){
		m_clickGO_Last = Layout (eMain.Click_SwitchTo3D);

		Layout (eMain.Click_SwitchTo3D).SetActive (false);
		// m_clickGO_Last starts as the hidden 3D button. The 2D button appears only when a CG
		// exists.
		Layout (eMain.Click_SwitchTo2D).SetActive (IsExistCG());
	}

	private void OnSettingState_New(){
		Layout (eMain.Txt_New).SetActive (!IsCanSkip ());
	}

	private void OnSettingState_FBshare(){
	}

	/// <summary>建立娃娃的3D模型，依傳入的模型資訊</summary>
	private void CreateNewRole3DModle(System.Action iCreateOverAction){
		//設定技能種類與圖片
		Layout (eMain.Group_SkillFeature).SetActive (true);
		Layout (eMain.IconRoot_SkillFeature).GetComponent<AttackTypeController> ().AddAttackPrefab (
			m_role.GetSkill(SkillEnum.eSkillType.active),
			(iIcon)=>{
			// A null icon means the skill has no attack prefab, so the whole skill group is
			// hidden.
			if (!iIcon) {
				//Hiden attack UI.
				Layout (eMain.Group_SkillFeature).SetActive (false);
			}
		});

		m_RoleCreatorModule.Create3DModel (m_role.RoleModelID, m_role.StarLv, (iRole3DModel) => {
			m_cache_3DModelGo = iRole3DModel;

			// When skipping is allowed, the model is visible at once. Otherwise it stays hidden
			// until PlayRoleVictory activates it.
			Layout(eMain.Click_Skip).SetActive( IsCanSkip() );
			iRole3DModel.SetActive(Layout(eMain.Click_Skip).activeSelf);

			//附加模型資訊，與顯示模型(設定父層)
			Utility.AddChild_OnlyMe(iRole3DModel, m_root_for3DModle);

			// Passing true to GetComponentsInChildren also sets the layer on inactive children.
			SetLayerRecursively(iRole3DModel, LayerMask.NameToLayer("GachaChar"));
					
			//隱藏閃光
			HidenNameEffect();

			//設定娃娃資訊
			OnSettingBasisInfo();

			//如果有CG
			if (IsExistCG()) {
				m_PrefabCreatorModule.CreateSimplePrefab (m_role.InfoSetting.cgRoot_AssetId, (iRootGO_CG) => {
					// If the CG root prefab has no "Gacha" child, no CG is created and the root is
					// not parented. The flow goes straight to the animations.
					var _root_forCG = iRootGO_CG.transform.Find("Gacha");

					// CG放置將在此
					if (!_root_forCG) {
						PlayNewRoleAnimaEffect ();
						PlayRoleVictory (iCreateOverAction);
					} else {
						Utility.AddChild_OnlyMe (iRootGO_CG, Layout (eMain.Root_NewRoleCG));
						m_PrefabCreatorModule.CreateSimplePrefab (m_role.InfoSetting.cg_assetId, (iGO_CG) => {
							m_cache_CG = iGO_CG;
							// The CG is visible only when the skip button is hidden, that is, for
							// a new role that is not full star. Only then does "CgIn" play before
							// the victory pose.
							iGO_CG.SetActive (!Layout (eMain.Click_Skip).activeSelf);
							Utility.AddChild_OnlyMe (iGO_CG, _root_forCG.gameObject);

							PlayNewRoleAnimaEffect ();

							if (iGO_CG.activeSelf) {
								m_animaCtrler.PlayListOf (0, () => {
									PlayRoleVictory (iCreateOverAction);
								});
							} else {
								PlayRoleVictory (iCreateOverAction);
							}
						}, false);
					}
				}, false);
			} 
			//如果無CG
			else {
				PlayNewRoleAnimaEffect ();
				PlayRoleVictory (iCreateOverAction);
			}
		}, false);
	}

	private void PlayRoleVictory(System.Action iCreareOverEvent){
		//隱藏CG
		if (m_cache_CG) {
			// Returns the show animator to "Idle" when a CG was shown.
			m_cache_CG.SetActive(false);
			m_showAnimator.Play("Idle");
		}

		// The model is activated here, whichever branch led in, so the victory pose is always
		// visible before the callback runs.
		m_cache_3DModelGo.SetActive(true);
		m_cache_3DModelGo.GetComponent<Animator>().Play ("Victory");

		if (iCreareOverEvent != null) {
			iCreareOverEvent();
		}
	}

	/// <summary>設定娃娃UI</summary>
	private void OnSettingBasisInfo(){
		// 名稱標籤
		Layout(eMain.NameText).SetText(m_role.Name);
		// 稱號標籤
		Layout(eMain.Txt_RoleTitle).SetText( m_role.Title);
		// 敘述標籤
		Layout(eMain.RoleDesText).SetText (m_role.InfoSetting.qualityState);
	}

	/// <summary>設定娃娃的職業徽章</summary>
	private void OnSettingRoleJobBadge(){
		Layout (eMain.IconRoot_JobBadge).GetComponent<SimpleIcon>().SetIcon(Utility.GetJobBadgeAssetID(m_role));
	}

	/// <summary>設定升結材料</summary>
	private void OnSettingPromoteStone(){
		// For example, a new role that is already full star shows the item group, labelled with
		// the converted item's name and amount.
		Layout (eMain.Group_GetItem).SetActive (IsTranslateToPromoteStone());

		if (Layout (eMain.Group_GetItem).activeSelf) {
			Item _item_TranslateOver = RPSUtility.Convert.ToItem(m_role);

			//道具標籤
			Layout(eMain.Txt_ItemName).SetText(
				GetGameText(
					eGameText.UIPhrase.DrawCardUI.format_get_stone,
					_item_TranslateOver.Name,
					_item_TranslateOver.amount.ToString(),
					string.Empty
				)
			);
			Layout(eMain.IconRoot_Item).GetComponent<CacheItemIcon_SubUI>().SetItem(_item_TranslateOver, (iIcon)=>{});
		}
	}

	/// <summary>將物件所有的Layer層數設定成要的層數</summary>
	/// <param name="iGo">傳入想要修改的GameObject</param>
	/// <param name="iLayerNumber">想要修改的層數</param>
	private void SetLayerRecursively(GameObject iGo, int iLayerNumber){
		if(null == iGo){
			return;
		}
		
		// GetComponentsInChildren includes the root, and passing true includes inactive objects too.
		foreach(Transform _trans in iGo.GetComponentsInChildren<Transform>(true)){
			_trans.gameObject.layer = iLayerNumber;
		}
	}


	#endregion

	private IEnumerator DelayPlayerAnimator(){
		yield return new WaitForSeconds (DelaySecond);
		OpenUI_AndPlayAnima ();
	}

	private void OpenUI_AndPlayAnima(){
		Layout (eMain.all).SetActive (true);

		//角色稀有度動畫
		switch (m_role.eRear) {
		case eRear.N:
			PlaySE ("summon_N_champion");
			m_showAnimator.Play ("GachaAllAnim_01");
			break;
		case eRear.R:
			PlaySE ("summon_R_champion");
			m_showAnimator.Play ("GachaAllAnim_02");
			break;
		case eRear.SR:
			PlaySE ("summon_SR_champion");
			m_showAnimator.Play ("GachaAllAnim_03");
			break;
		case eRear.SSR:
			PlaySE ("summon_SSR_champion");
			m_showAnimator.Play ("GachaAllAnim_04");
			break;
		case eRear.LR:
			PlaySE ("summon_LR_champion");
			m_showAnimator.Play ("GachaAllAnim_05");
			break;
		case eRear.UR:
			PlaySE ("summon_UR_champion");
			m_showAnimator.Play ("GachaAllAnim_06");
			break;
		default:
			break;
		}

		//角色升等星級數量動畫
		//如果是已持有的角色，則顯示加了星星後的升等數
		switch (IsNewRole() ? m_role.StarLv : m_role.StarLv - 1) {
		case 1:
			PlayStarAnima ("StartAnim_01", eMain.Group_Plus01);
			break;
		case 2:
			PlayStarAnima ("StartAnim_02", eMain.Group_Plus02);
			break;
		case 3:
			PlayStarAnima ("StartAnim_03", eMain.Group_Plus03);
			break;
		case 4:
			PlayStarAnima ("StartAnim_04", eMain.Group_Plus04);
			break;
		case 5:
			PlayStarAnima ("StartAnim_05", eMain.Group_Plus05);
			break;
		case 6:
		default:
			PlayStarAnima ("StartAnim_06", eMain.Group_Plus06);
			break;
		}
	}

	private void PlayStarAnima(string iState, eMain iGroup_Plus){
		m_showAnimator.Play (iState);

		// The plus-star group appears only for an owned role. It is remembered so that
		// OnSetDisablePlusStarGO hides it at the next creation.
		if (!IsNewRole()) {
			m_plusStarGO = Layout(iGroup_Plus);
			m_plusStarGO.SetActive(true);
		}
	}

	private void OnSetDisablePlusStarGO(){
		if (m_plusStarGO) {
			m_plusStarGO.SetActive(false);
		}
	}

	private IEnumerator ShowRoleFinish(){
		// Waits 3 seconds before the screen accepts clicks again.
		yield return new WaitForSeconds (WAITTIME_NEWROLE);
		OnActiveClickScreenRaycastTarget ();
	}

	private void OnActiveClickScreenRaycastTarget(){
		Layout (eMain.Click_Screen).GetComponent<Image> ().raycastTarget = true;
	}

	private void OnDisableClickScreenRaycastTarget(){
		Layout (eMain.Click_Screen).GetComponent<Image> ().raycastTarget = false;
	}

	public void SetRootGo_for3DModle(GameObject iRoot_for3DModle){
		m_root_for3DModle = iRoot_for3DModle;
	}

	/// <summary>建立預置的Role娃娃3D模型(要執行此方法之前要先執行<see cref="SetRootGo_for3DModle"/>)</summary>
	/// <param name="iRole">傳入要建立的預製體名稱</param>
	/// <param name="iCreateOverAction">建立完畢後的事件，並回傳必要資訊</param>
	public void CreateRole_AndPlayVictory(RoleMain iRole, System.Action iCreateOverAction = null){
		// Without a root, only an error is logged and nothing is shown.
		if (m_root_for3DModle) {
			gameObject.SetActive (true);
			// Screen clicks stay off until ShowRoleFinish turns raycasts back on.
			OnDisableClickScreenRaycastTarget ();
			SetRole (iRole);
			OnSettingRoleJobBadge ();
			OnSettingPromoteStone ();
			OnSetDisablePlusStarGO ();
			OnSettingState_SwitchToCG ();
			OnSettingState_New ();
			OnSettingState_FBshare ();
			CreateNewRole3DModle (iCreateOverAction);
		} else {
			Debug.LogError ("This method must be call after \"SetRootGo_for3DModle(...)\"!");
		}
	}

	/// <summary>刪除暫存的3D模型與CG</summary>
	public void DestroyCacheModel(){
		Destroy(m_cache_3DModelGo);
		Destroy(m_cache_CG);
	}

	/// <summary>播放新角色誕生的動畫</summary>
	public void PlayNewRoleAnimaEffect(){
		if (m_click_ScreenAction != null) {
			// Click-enable timing starts only when a screen action has been set.
			StartCoroutine (ShowRoleFinish ());
		}

		// With a CG, the rarity animation starts at once. Without one, it waits DelaySecond (1.5
		// s).
		if (IsExistCG ()) {
			OpenUI_AndPlayAnima ();
		} else {
			StartCoroutine (DelayPlayerAnimator ());
		}
	}

	/// <summary>隱藏主要UI並停止畫面點擊</summary>
	public void OnDisableUI(){
		//GachaInfo 將Ui隱藏
		Layout (eMain.Group_MainGo).SetActive(false);
		Layout (eMain.Group_Background).SetActive(false);
		//停止畫面點擊
		OnDisableClickScreenRaycastTarget();
	}

	/// <summary>隱藏閃光</summary>
	public void HidenNameEffect(){
		Layout (eMain.Group_MainGo).SetActive(true);
		Layout (eMain.Group_Background).SetActive(true);

		// Rebind resets the animator to its default state before "all" is hidden, so the next
		// OpenUI_AndPlayAnima starts fresh.
		Layout (eMain.all).GetComponent<Animator>().Rebind();
		Layout (eMain.all).SetActive(false);
	}

	/// <summary>設定抽蛋後關閉UIView的父層事件</summary>
	/// <param name="iMainUI">MainUIView</param>
	public void SetOtherMainUI(MainUIBase iMainUI){
		m_otherMainUI = iMainUI;
	}

	/// <summary>設定被點擊時要觸發的事件(唯一)</summary>
	/// <param name="iClickAction">委派事件</param>
	public void SetClickEvent_Screen(System.Action iClickAction){
		m_click_ScreenAction = iClickAction;
	}

	/// <summary>設定被點擊時要觸發的事件(唯一)</summary>
	/// <param name="iClickEvent_Skip">委派事件</param>
	public void SetClickEvent_Skip(System.Action iClickEvent_Skip){
		// Plays the click sound before running the caller's handler.
		SetClickComponent (eMain.Click_Skip, () => {
			PlaySE ("01_ClickInto");
			iClickEvent_Skip ();
		});
	}

	/// <summary>取得此UI顯示完畢要等待的時間</summary>
	/// <returns>目前娃娃稀有度若是R以下，則回傳等待時間0.6秒，反之3秒</returns>
	public float GetWaitRolePlayTime(){
		// Returns 0.6 s when the rarity is below SR or skipping is allowed. For example, a new SSR
		// role that is not full star returns 3 s, while any owned role returns 0.6 s.
		return IsRoleRareSmallerThanSR () || IsCanSkip() ? WAITTIME_OLDROLE : WAITTIME_NEWROLE;
	}
}

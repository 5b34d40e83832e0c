/*
 * Plays the gacha draw effect on a background panel. Awake looks up the "Bonus" group, its
 * Animator, its AnimaEvent_ShowResult listener and the skip button, so Awake must run before any
 * public method. PlayDrawEff hands the caller's completion callback to that listener, then sets
 * the dialogue text and fires an Animator trigger chosen by the effect tier. OnActiveSkip and
 * OffActiveSkip place the group back at the origin or move it away, and show or hide the skip
 * button.
 */
using UnityEngine;

/// <summary>抽卡演出用背景UI準備</summary>
public class DrawEff_CG_MainUI : MainUIBase {

	//抽卡演出用背景UI
	private Animator m_anim_Eff_CG_Contorller;

	//スキップ用ボタンのGameOjbect
	private GameObject m_clickGO_Skip;
	//要監聽動畫播放完畢事件
	private AnimaEvent_ShowResult m_animaEvent_ShowResult;
	//主要顯示的所有GameObject
	private GameObject m_group_Main;

	private void Awake(){
		m_group_Main = GetGO("Bonus");
		// GetorAddComponent makes sure the listener exists, because PlayDrawEff passes its
		// completion callback through it.
		m_animaEvent_ShowResult = m_group_Main.GetorAddComponent<AnimaEvent_ShowResult>();

		m_anim_Eff_CG_Contorller = m_group_Main.GetComponent<Animator>();
		m_clickGO_Skip = GetGO ("Btn_skip");
	}

	private void Start () {
		m_clickGO_Skip.transform.Find("Text").gameObject.SetText(eGameText.UIPhrase.StoryUI.skip);
		UIInitEnd();
	}

	/// <summary>依演出特效來改變UI-Text顯示</summary>
	private void SetDialogueTxt(eGameText.UIPhrase.DrawCardUI iDrawCardUI){
		GetGO ("Text_Talk").SetText(iDrawCardUI);
	}

	/// <summary>播放抽卡相關動畫</summary>
	/// <param name="ieDrawSpecialEff">傳入要播放那個UI特效</param>
	/// <param name="iPlayOverEvent">播放完畢之後的監聽事件</param>
	public void PlayDrawEff(eDrawSpecialEff ieDrawSpecialEff, System.Action iPlayOverEvent){
		// The callback is registered before the switch, so it is set even for an effect that
		// matches no case and fires no trigger.
		m_animaEvent_ShowResult.SetEvent_AnimaOver(iPlayOverEvent);

		// For example, Eff_LR shows got_magic_power and fires trigger "Lv2".
		switch (ieDrawSpecialEff) {
		case eDrawSpecialEff.Eff_SSR:
			SetDialogueTxt (eGameText.UIPhrase.DrawCardUI.got_something_wrong);
			m_anim_Eff_CG_Contorller.SetTrigger ("Lv1");
			break;
		case eDrawSpecialEff.Eff_LR:
			SetDialogueTxt (eGameText.UIPhrase.DrawCardUI.got_magic_power);
			m_anim_Eff_CG_Contorller.SetTrigger ("Lv2");
			break;
		case eDrawSpecialEff.Eff_UR:
			SetDialogueTxt (eGameText.UIPhrase.DrawCardUI.got_giant_power);
			m_anim_Eff_CG_Contorller.SetTrigger ("Lv3");
			break;
		default:
			break;
		}
	}

	/// <summary>打開主要UI的所有界面</summary>
	public void OpenMainUI(){
		gameObject.SetActive(true);
	}

	/// <summary>設定Skip按鈕被點擊的觸發事件</summary>
	/// <param name="iClickEvent_Skip">會被監聽的事件</param>
	public void SetClickEvent_Skip(System.Action iClickEvent_Skip){
        // Assigning OnBtnClickCall replaces any earlier skip handler instead of adding another
        // one.
        m_clickGO_Skip.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = iClickEvent_Skip;
	}

	/// <summary>開啟主要UI與Skip按鈕</summary>
	public void OnActiveSkip(){
		m_group_Main.transform.localPosition = new Vector2() { x = 0f, y = 0f };
		m_clickGO_Skip.SetActive (true);
	}

    /// <summary>關閉主要UI與Skip按鈕</summary>
    public void OffActiveSkip(){
		// The group is moved along x rather than deactivated, so it stays active in the hierarchy.
		// Only the skip button is switched off.
		m_group_Main.transform.localPosition = 
			new Vector2() { x = 2147483648f, y = 0f };
		m_clickGO_Skip.SetActive (false);
	}

	#region implement MainUIBase

	public override void OnCreateUISend (params object[] iObject) {
	}

	public override void OnUpdateUI (System.Type iDestroyUIClassTyps, params object[] iObject) {
	}

	public override void OnEscKeyCalled () {
	}

	public override void OnUIMessage (params object[] iObject) {
	}

	public override void OnDirectlyCloseThisUI () {
		Destroy(gameObject);
	}

	#endregion
}

/*
 * Shows an upgrade popup that compares the current and next training level and their per-minute
 * rate, with the cost and coin icon on a confirm button. Awake looks up the child objects once and
 * wires the back and confirm buttons. OnSettingUpgradePuppetInfo fills the texts and shows the
 * popup. The caller supplies the confirm behaviour through RegisterUpgradeClickEvent.
 */
using UnityEngine;
using UISpace;
using System;

public class Activity_SubUI_UpgradePuppet : SubUIBase
{
	/// <summary>
	/// Layout casts these values to array indices, so their order must match the order of the names
	/// passed to GetGOs in Awake.
	/// </summary>
	enum eMain
	{
		Btn_back,
		Text_lvBefore,
		Text_levelup,
		Text_effectBefore,
		Text_effectup,
		Btn_diamond,
		Txt_Title,
		Txt_PuppetLv,
		Txt_PuppetExp
	}
	private GameObject[] m_ary_rootGameObjs;
	private Action m_clickAction;

    private GameObject Layout(eMain ieMain)
    {
		return m_ary_rootGameObjs[(int)ieMain];
    }

	private void Awake()
	{
		m_ary_rootGameObjs = GetGOs("Btn_back", "Text_lvbefore", "Text_levelup", "Text_effectbefore", "Text_effectup", "Btn_diamond"
			, "Tilte", "Text_level", "Text_effect");

		var backBtn = Layout(eMain.Btn_back).AddComponent<BtnClickEvent>();
		// The back button ignores the callback's arguments and its "-1" custom value and simply
		// closes the popup.
		backBtn.SetBtnClick_CallWithCustomObj(0,(isBool,value)=> OnCloseSubUI(), "-1");

		var infoBtn = Layout(eMain.Btn_diamond).GetorAddComponent<BtnClickEvent>();
		// m_clickAction is read at click time, so a later RegisterUpgradeClickEvent call still
		// takes effect, and a click does nothing until one is registered.
		infoBtn.OnBtnClickCall = () => { if (m_clickAction != null) m_clickAction(); };

		Layout(eMain.Txt_Title).SetText(eGameText.UIPhrase.TrainingUI.puppe_up);
		Layout(eMain.Txt_PuppetLv).SetText(eGameText.UIPhrase.TrainingUI.puppet_lv);
		Layout(eMain.Txt_PuppetExp).SetText(eGameText.UIPhrase.TrainingUI.puppet_exp);
	}

	public void OnCloseSubUI()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		gameObject.SetActive(false);
	}

	public void OnSettingUpgradePuppetInfo(TrainingBaseData iCurrenLvSetting, TrainingBaseData iNextLvSetting)
	{
		gameObject.SetActive(true);

		Layout(eMain.Text_lvBefore).SetText(eGameText.UIPhrase.Global.lv_text, iCurrenLvSetting.trainingLV.ToString());
		Layout(eMain.Text_levelup).SetText(eGameText.UIPhrase.Global.lv_text, iNextLvSetting.trainingLV.ToString());
		Layout(eMain.Text_effectBefore).SetText(eGameText.UIPhrase.TrainingUI.form_per_minute, iCurrenLvSetting.trainingExp.ToString());
		Layout(eMain.Text_effectup).SetText(eGameText.UIPhrase.TrainingUI.form_per_minute, iNextLvSetting.trainingExp.ToString());
		// The price and the coin icon come from the current level's setting, not the next one's.
		GetGO(Layout(eMain.Btn_diamond).transform, "Text_Number").SetText(iCurrenLvSetting.amount.ToString());
		GetGO(Layout(eMain.Btn_diamond).transform, "ConfrimBtn_Text").SetText(eGameText.UIPhrase.Global.Confirm_text);

		var uiIcon = GetGO(Layout(eMain.Btn_diamond).transform, "Root_Img").GetorAddComponent<SimpleIcon>();
		uiIcon.SetIcon(iCurrenLvSetting.coinType.uiAssetID);
	}

	/// <summary>
	/// Each call replaces the previous action rather than adding to it, and it plays the click
	/// sound.
	/// </summary>
	public void RegisterUpgradeClickEvent(Action iClickAction)
	{
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
		m_clickAction = iClickAction;
	}
}

/*
 * Drives the energy counter in the shared currency bar: each frame it compares the energy item's
 * amount with the last shown value and redraws an "amount / level maximum" fraction, switching to
 * the red text once energy reaches 90% of the constant maximum. The nested EnergyRecover component
 * sits on "Group_Time" and, while the recovery module reports a pending recovery, alternates every
 * five server seconds between a minutes-seconds countdown and the time at which all energy is
 * refilled. Init must run after InitBase, and OnTriggerRecover starts the timer display when
 * recovery is already pending at startup.
 */
using UnityEngine.UI;
using UnityEngine;
using System;


public class Global_Currency_Energy : Global_Currency_Base{
	private GameObject m_detailBtn;

	private string m_str_format_countdownTime;

	/// <summary>
	/// Timer component added to "Group_Time" in Init; OnTriggerRecover forwards to it.
	/// </summary>
	private EnergyRecover m_energyRecover;
	private Global_TextDialog_UIView m_DialogUIView;
	/// <summary>
	/// Static so other code can force one redraw even when the amount has not changed, since the
	/// maximum in the text comes from the player's level and can change on its own; SetText clears
	/// it after redrawing.
	/// </summary>
	public static bool isNeedUpDate=false;
	void Awake(){
		InitBase ();
		Init ();
	}

	void Update(){
		SetText ();

		// When a dialog view is held, its message is rewritten every frame with the live
		// countdown's minutes and seconds.
		if (m_DialogUIView!=null) {
			var countdown =Singleton<AutoRecoverModule>.Ins.EnergyRecoverCountDown;
			string content = string.Format (GetGameText (eGameText.DialogSentence.message_energy_countdown), countdown.Minutes, countdown.Seconds);
			m_DialogUIView.ResetContent (content);
		}
	}

	void Init(){
		m_text = GetGO (transform,"Energy_Text");
		m_red_text = GetGO (transform, "Energy_RedText");

		m_addBtn = GetGO(transform,"EnergyAdd_Btn");
		m_detailBtn = GetGO (transform, "Energy_Btn");

		m_energyRecover = GetGO ("Group_Time").AddComponent<EnergyRecover> ();

		// SetText reads this item's amount every frame, so it must be set before the SetText call
		// below.
		m_item = Singleton<ItemModule>.Ins.GetItem (200000002);

		m_addBtn.AddComponent<BtnClickEvent>()
			.SetBtnClick_CallWithCustomObj<eBtnType>(eBtnType.AddEnergy,OnCurrencyBtnClick, "-1");
		m_detailBtn.AddComponent<BtnClickEvent>()
			.SetBtnClick_CallWithCustomObj<eBtnType>(eBtnType.Detail,OnCurrencyBtnClick, "-1");
	
		SetText ();
		InitPosScale ();

		if(Singleton<AutoRecoverModule>.Ins.IsExistEnergyRecoverTime())
		{
			OnTriggerRecover ();
		}
	}
	private enum  eBtnType{
		Detail,
		AddEnergy,
	}
	public void OnTriggerRecover(){
		m_energyRecover.OnTriggerRecover ();
	}


  	void SetText(){
		// Skips the work on frames where the shown amount still matches and no forced refresh is
		// pending.
		if (m_amount == m_item.amount&&!isNeedUpDate) {
			return;
		}
		isNeedUpDate = false;

		m_amount = m_item.amount;
		// With a maximum of 100 the threshold is 90: 89 shows the normal text, while 90 and above
		// show the red one.
		double maxEnergyCount = RPS_Const.ENERGYMAXVALUE*0.9;
		if (m_amount < maxEnergyCount) {
			m_text.SetActive (true);
			m_red_text.SetActive (false);
		} else {
			m_text.SetActive (false);
			m_red_text.SetActive (true);
		}

		// Both texts get the same fraction, so whichever one the threshold leaves active is
		// already current.
		m_text.GetComponent<Text>().text =
				string.Format(
					GetGameText(eGameText.UIPhrase.Global.fraction),
					m_item.amount.ToString(),
					Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, Singleton<PlayerModule>.Ins.lv).maxEnergy
				);
		
		m_red_text.GetComponent<Text>().text =
				string.Format(
				GetGameText(eGameText.UIPhrase.Global.fraction),
					m_item.amount.ToString(),
					Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PlayerLevelData>(ExcelEnum.PlayerLevelData.playerLV, Singleton<PlayerModule>.Ins.lv).maxEnergy
					);
	}

	void OnCurrencyBtnClick(bool iBtnStatus, eBtnType iEnumOnClick){
		Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
		switch (iEnumOnClick) 
		{
			case eBtnType.Detail:
				Debug.Log("----尚未處理");
			break;
			case eBtnType.AddEnergy:
				Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Energy);
			break;
			default:
			break;
		}

	}
	/// <summary>
	/// Only acts while the recovery module has a pending recovery time, and hides itself again once
	/// that time is gone.
	/// </summary>
	public class EnergyRecover:MonoBehaviour
	{
		TimeModule m_timeModule;
		AutoRecoverModule m_autoRecoverModule;
		string m_str_format_countdownTime;
		string m_str_format_recover;
		string m_str_format_Time;
		string m_str_tomorrow;
		string m_str_two_day_later;
		string m_str_three_day_later;

		Text m_txt_countdownEnergyTime;
		Text m_txt_totalRecoverTime;
		/// <summary>
		/// Latch that limits the text swap to one per matching server second.
		/// </summary>
		bool m_isSwitch=false;
		bool m_isTrigger=false;
		/// <summary>
		/// Recovery time last written into the total-time text, so the text is rebuilt only when
		/// this value changes.
		/// </summary>
		DateTime m_recovertTime;
		void Awake(){
			m_txt_countdownEnergyTime=transform.Find("Energy_Time").GetComponent<Text>();
			m_txt_totalRecoverTime=transform.Find("Energy_TitleTime").GetComponent<Text>();

			m_str_format_countdownTime=Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.format_time_minus_sec);
			m_str_format_recover=Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.format_recover_energy);
			m_str_format_Time=Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.format_time_minus_sec);
			m_str_tomorrow=Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.tomorrow);
			m_str_two_day_later=Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.two_day_later);
			m_str_three_day_later=Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.three_day_later);

			m_timeModule=Singleton<TimeModule>.Ins;
			m_autoRecoverModule=Singleton<AutoRecoverModule>.Ins;
		}
		void LateUpdate(){
			if(m_autoRecoverModule.IsExistEnergyRecoverTime())
			{
				// Seconds 0, 5, 10 and so on each swap the two texts once: the first frame in such
				// a second toggles and sets the latch, and the first frame in a later second
				// clears it.
				if(m_timeModule.ServerTime.Second%5==0)
				{
					if(!m_isSwitch)
					{
						bool isEnergyText=m_txt_countdownEnergyTime.gameObject.activeSelf;
						m_txt_countdownEnergyTime.gameObject.SetActive(!isEnergyText);
						m_txt_totalRecoverTime.gameObject.SetActive(isEnergyText);
						m_isSwitch=true;
					}
				}else if(m_isSwitch)
				{
					m_isSwitch=false;
				}

				if(m_txt_countdownEnergyTime.gameObject.activeSelf)
				{
					TimeSpan timeSpan = Singleton<AutoRecoverModule>.Ins.EnergyRecoverCountDown;
					m_txt_countdownEnergyTime.text=string.Format(m_str_format_countdownTime,timeSpan.Minutes,timeSpan.Seconds);
				}else
				{
					// The total-time text is rebuilt only when the notification time differs from
					// the cached one.
					if(!m_recovertTime.Equals(Singleton<PlayerModule>.Ins.GetNotificationTime_Energy()))
					{
						SetAllRecoverTimeTxt();
					}
				}
			}else{
				// m_isTrigger makes this hide-and-deactivate step run once per trigger, not on
				// every frame.
				if(m_isTrigger){
					m_isTrigger=false;
					m_txt_countdownEnergyTime.gameObject.SetActive(false);
					m_txt_totalRecoverTime.gameObject.SetActive(false);
					gameObject.SetActive(false);
				}	
			}
		}

		public void OnTriggerRecover(){
			m_isTrigger=true;
			if(!gameObject.activeSelf)
			{
				gameObject.SetActive(true);
			}

			// Unity's bool test on the Text reference skips this line while Awake has not yet
			// found the text.
			if(m_txt_countdownEnergyTime){
				m_txt_countdownEnergyTime.gameObject.SetActive(m_isTrigger);
			}
		}
		void OnEnable(){
			if(m_isTrigger&&m_txt_countdownEnergyTime){
				// On re-enable, shows the countdown only if the total-time text is hidden, so one
				// of the two stays visible.
				m_txt_countdownEnergyTime.gameObject.SetActive(!m_txt_totalRecoverTime.gameObject.activeSelf);
			}
		}

		void SetAllRecoverTimeTxt(){
			m_recovertTime=Singleton<PlayerModule>.Ins.GetNotificationTime_Energy();
			// Counts whole calendar days between the two dates, not 24-hour spans: a server time
			// of 23:50 and a recovery time of 01:10 on the next day gives 1, which selects
			// "tomorrow".
			int day=(m_recovertTime.Date-Singleton<TimeModule>.Ins.ServerTime.Date).Days;

			string time=string.Format(m_str_format_Time,m_recovertTime.Hour,m_recovertTime.Minute);
	
			// A difference of 4 or more days matches no branch and leaves the previous text in
			// place.
			if(day<1)
			{
				m_txt_totalRecoverTime.text=string.Format(m_str_format_recover,string.Empty,time);
			}else if(day<2)
			{
				m_txt_totalRecoverTime.text=string.Format(m_str_format_recover,m_str_tomorrow,time);
			}else if(day<3)
			{
				m_txt_totalRecoverTime.text=string.Format(m_str_format_recover,m_str_two_day_later,time);
			}else if(day<4)
			{
				m_txt_totalRecoverTime.text=string.Format(m_str_format_recover,m_str_three_day_later,time);
			}
		}
	}
}

/*
 * Builds the dragon treasure ranking window, which has three tabs (all-server rewards, live rank
 * and rank rewards) and a close button. Start resolves every child object from str_contribution
 * and labels the tabs, then wires each button to OnTabBtnClick with its eContribution value. A tab
 * click plays a sound, shows its page and hides the other two, and swaps the tab backgrounds. Each
 * page's view component is added only the first time that page is shown. Closing runs the dismiss
 * animation, destroys this view and then tells DragonModule to reset its rank list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DragonList_Main_UIView : MainUIBase
{
	#region UI Variable

	/// <summary>
	/// On/off backgrounds of the three tab buttons, indexed the same as the first three
	/// eContribution values.
	/// </summary>
	private GameObject[] m_tabOnBg;
	private GameObject[] m_tabOffBg;

	#region TabRedDot

	private GameObject[] m_tabRedDot;

	#endregion TabRedDot

	private GameObject[] m_contributionObj;
	/// <summary>
	/// The order must match eContribution, because GetGOs returns objects in this order and every
	/// lookup indexes m_contributionObj with an enum value cast to int.
	/// </summary>
	private string[] str_contribution =
	{
		"Btn_Gif",
		"Btn_RetimeScore",
		"Btn_RankGif",
		"RankMode_1",
		"RankMode_2",
		"RankMode_3",
		"Close_Btn"
	};

	private enum eContribution
	{
		menu_allserverBtn = 0,
		menu_rankBtn,
		menu_rankRewardBtn,
		page_allserver,
		page_rank,
		page_reward,
		closeBtn
	}

	#endregion UI Variable

	#region Unity LifeCycle

	public override void OnCreateUISend(params object[] iObject)
	{
	}

	public override void OnDirectlyCloseThisUI()
	{
	}

	public override void OnEscKeyCalled()
	{
		// Destruction and the rank-list reset run only in the dismiss callback, so they happen
		// after the dismiss has finished.
		OnUIDismiss(() =>
		{
			DesrtoyUIView_MySelf();
			SetRestList();
		});
	}

	public override void OnUIMessage(params object[] iObject)
	{
	}

	public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
	{
		// Index 0 is the all-server tab, so only that tab's red dot follows GetAllReceiveStatus
		// here.
		int initStatus = 0;

		GetGO(m_contributionObj[initStatus].transform, "Global_RedPoint").SetActive(Singleton<DragonModule>.Ins.GetAllReceiveStatus());
	}

	#region Unity Methods

	private void Start()
	{
		SetUIData();
		SetUI();

		UIInitEnd();
	}

	#endregion Unity Methods

	#endregion Unity LifeCycle

	#region Method

	private void SetUIData()
	{
		m_contributionObj = GetGOs(str_contribution);

		// Length 3 covers only the three tab entries (indices 0 to 2), and every tab loop in this
		// class is bounded by it.
		m_tabOnBg = new GameObject[3];
		m_tabOffBg = new GameObject[3];

		m_tabRedDot = new GameObject[3];

		for (int i = 0; i < m_tabOnBg.Length; i++)
		{
			m_tabOnBg[i] = GetGO(m_contributionObj[i].transform, "Checkmark");
			m_tabOffBg[i] = GetGO(m_contributionObj[i].transform, "Background");

			m_tabRedDot[i] = GetGO(m_contributionObj[i].transform, "Global_RedPoint");
			// All tab red dots start hidden. Only the all-server dot is later updated, by
			// OnUpdateUI and SetAllserverList.
			m_tabRedDot[i].SetActive(false);
		}

		GameObject allserverText = GetGO(m_contributionObj[(int)eContribution.menu_allserverBtn].transform, "Cm_Text");
		GameObject rankText = GetGO(m_contributionObj[(int)eContribution.menu_rankBtn].transform, "Cm_Text");
		GameObject rankRewardText = GetGO(m_contributionObj[(int)eContribution.menu_rankRewardBtn].transform, "Cm_Text");

		allserverText.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.all_reward));
		rankText.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.rank_ontime));
		rankRewardText.SetText(GetGameText(eGameText.UIPhrase.DragonTreasure.rank_reward));
	}

	private void SetUI()
	{
		// The enum value passed as the custom object is what reaches OnTabBtnClick as
		// iEnumOnBtnClick, and the switch below selects on it.
		m_contributionObj[(int)eContribution.menu_allserverBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)eContribution.menu_allserverBtn, OnTabBtnClick, "-1");
		m_contributionObj[(int)eContribution.menu_rankBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)eContribution.menu_rankBtn, OnTabBtnClick, "-1");
		m_contributionObj[(int)eContribution.menu_rankRewardBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)eContribution.menu_rankRewardBtn, OnTabBtnClick, "-1");
		m_contributionObj[(int)eContribution.closeBtn].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>((int)eContribution.closeBtn, OnTabBtnClick, "-1");
		m_contributionObj[(int)eContribution.closeBtn].GetComponent<BtnClickEvent>().InputID = "15_08";
		m_contributionObj[(int)eContribution.menu_allserverBtn].GetComponent<Toggle>().isOn = true;

		// Sets the starting visuals by hand, with tab 0 on and tabs 1 and 2 off, matching the
		// toggle set on just above.
		for (int i = 0; i < m_tabOnBg.Length; i++)
		{
			bool isOn = 0 == i ? true : false;
			m_tabOnBg[i].SetActive(isOn);
			m_tabOffBg[i].SetActive(!isOn);
		}
	}

	private void OnTabBtnClick(bool iBtnStatus, int iEnumOnBtnClick)
	{
		switch (iEnumOnBtnClick)
		{
			case (int)eContribution.menu_allserverBtn:
			{
				Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
				SetAllserverList();

				break;
			}
			case (int)eContribution.menu_rankBtn:
			{
				Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
				SetRankList();

				break;
			}
			case (int)eContribution.menu_rankRewardBtn:
			{
				Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
				SetRankRewardList();
				break;
			}

			case (int)eContribution.closeBtn:
			{
				Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
				OnEscKeyCalled();

				break;
			}
		}

		// Only indices 0 to 2 can match. For closeBtn (6) nothing matches, so all three tabs
		// switch to their off background.
		for (int i = 0; i < m_tabOnBg.Length; i++)
		{
			bool isOn = iEnumOnBtnClick == i ? true : false;
			m_tabOnBg[i].SetActive(isOn);
			m_tabOffBg[i].SetActive(!isOn);
		}
	}

	private void SetRestList()
	{
		Singleton<DragonModule>.Ins.RestCPRankClassList();
	}

	#region Item Switch Page

	public void SetAllserverList()
	{
		GetGO(m_contributionObj[0].transform, "Global_RedPoint").SetActive(Singleton<DragonModule>.Ins.GetAllReceiveStatus());

		// Exactly one page is active after this call, and the same holds for the two methods
		// below.
		m_contributionObj[(int)eContribution.page_allserver].SetActive(true);
		m_contributionObj[(int)eContribution.page_reward].SetActive(false);
		m_contributionObj[(int)eContribution.page_rank].SetActive(false);

		// The view component is added only on first show. Later switches just toggle the page, so
		// the component's Start setup runs only once per window.
		if (m_contributionObj[(int)eContribution.page_allserver].GetComponent<DragonList_Allserver_UIView>() == null)
		{
			m_contributionObj[(int)eContribution.page_allserver].AddComponent<DragonList_Allserver_UIView>();
		}
	}

	private void SetRankList()
	{
		m_contributionObj[(int)eContribution.page_allserver].SetActive(false);
		m_contributionObj[(int)eContribution.page_rank].SetActive(true);
		m_contributionObj[(int)eContribution.page_reward].SetActive(false);

		if (m_contributionObj[(int)eContribution.page_rank].GetComponent<DragonList_Rank_UIView>() == null)
		{
			m_contributionObj[(int)eContribution.page_rank].AddComponent<DragonList_Rank_UIView>();
		}
	}

	private void SetRankRewardList()
	{
		m_contributionObj[(int)eContribution.page_allserver].SetActive(false);
		m_contributionObj[(int)eContribution.page_rank].SetActive(false);
		m_contributionObj[(int)eContribution.page_reward].SetActive(true);

		if (m_contributionObj[(int)eContribution.page_reward].GetComponent<DragonList_RankReward_UIView>() == null)
		{
			m_contributionObj[(int)eContribution.page_reward].AddComponent<DragonList_RankReward_UIView>();
		}
	}

	#endregion Item Switch Page

	#endregion Method
}

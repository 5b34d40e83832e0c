/*
 * Runs the VIP screen: a top panel showing the player's VIP level and progress toward the next
 * one, and two horizontally scrolled lists holding one benefit page and one gift panel per VIP
 * tier. Start hides the home and chat overlays, wires objects in SetUIObject, then builds content
 * in VipContent, fetching the VIP list from the network first when VipModule has none. The arrow
 * buttons change moveVip, wrapping at either end, and set listMoveOn so Update eases both lists
 * toward the child at that index; each selection initialises that tier's VipContent_UIView lazily.
 * Update also calls UIInitEnd once VipModule.mLoadTotal reaches the top tier and the lists have
 * stopped moving.
 */
using UnityEngine;
using System.Collections.Generic;

public class Vip_UIView : MainUIBase
{
	GameObject m_backHomeBtn;
	GameObject m_nowVipText;
	GameObject m_nextVipText;
	GameObject m_vipUIObj;
	GameObject m_maxVipText;
	GameObject m_goIAPBtn;
	GameObject m_needVipExpText;
	GameObject m_barObj;
	GameObject m_barExpText;
	GameObject[] m_btnObj;

	GameObject m_listUIMain;
	GameObject m_listUIContent;

	GameObject m_listUIGiftMain;
	GameObject m_listUIGiftContent;

	/// <summary>
	/// The player's VIP level, clamped in VipContent to 0..maxVipLv.
	/// </summary>
	int playerNowVip;
	/// <summary>
	/// Index of the selected tier; it is also the child index in both scrolled lists.
	/// </summary>
	int moveVip;
	/// <summary>
	/// While true, Update runs listMove each frame.
	/// </summary>
	bool listMoveOn = false;

	enum eUITop
	{
		playerVip,
		nextVip,
		needVipExp,
		vipUIObj,
		maxVipText,
		bar,
		barExpText,
		goIAPBtn
	}

	/// <summary>
	/// Object names indexed by eUITop, so the order must match the enum.
	/// </summary>
	string[] str_top = {
		"VIPText",
		"VIPNextText",
		"diamond_num_Text",
		"VipInfo",
		"maxVipText",
		"VIP_Bar_img",
		"VIP_Bar_Text",
		"iapbtn"
	};

	enum eUIBtn
	{
		left,
		right,
	}

	string[] str_btn = {
		"L_arrow",
		"R_arrow"
	};

	/// <summary>
	/// The starting 15 is replaced in VipContent by the VIP list count minus one, so it is the
	/// highest valid tier index.
	/// </summary>
	int maxVipLv = 15;
	/// <summary>
	/// Positions of both lists recorded right after they are built; OnRightClick snaps back to
	/// these when it wraps to the first tier.
	/// </summary>
	Vector3 listVip1Position = new Vector3();
	Vector3 listVipGiftPosition = new Vector3();
	/// <summary>
	/// Full width of the progress bar in pixels, read once in SetUIObject.
	/// </summary>
	float m_progressBar_MaxPix = 1f;
	//--------------------------------------

	/// <summary>
	/// VIP_UIView 創建設定
	/// </summary>
	/// <param name="iObject"></param>
	public override void OnCreateUISend(params object[] iObject)
	{
	}

	/// <summary>
	/// 按下Esc時檢查是否回到首頁
	/// </summary>
	public override void OnEscKeyCalled()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		Singleton<VipModule>.Ins.SetHomeBtnRedDot();
		OnUIDismiss(() =>
		{
			DesrtoyUIView_MySelf();
		});
	}

	/// <summary>
	///  當拉動UIStack器 上面介面拿掉時 強制移除 自己(移除上層拉起的UIView)
	/// </summary>
	public override void OnDirectlyCloseThisUI()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		Singleton<VipModule>.Ins.SetHomeBtnRedDot();
		Destroy(gameObject);
	}

	/// <summary>
	/// 當上層要拉這個類別的UIView實例出來 
	/// 要實行的動作都寫在這個方法裡
	/// </summary>
	public override void OnUIMessage(params object[] iObject)
	{
		base.gameObject.SetActive(true);
		DesrtoyUIView_MySelf();
	}

	public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
	{
	}

	/// <summary>
	/// 開始執行程式
	/// </summary>
	void Start()
	{
		CreateHomeButton_AndAutoAddParent();
		////關閉 主場景之人物資訊呼叫
		Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>
			(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
		////關閉 聊天室呼叫 True 跳動的
		Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage
			(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
		////關閉 聊天室呼叫 False 跳動的
		Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage
			(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
		Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage
			(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, eCurrencyType.Diamond);

		//Vip_UIView 初始化
		SetUIObject();
		//Vip VIP_UIView 設置
		if (Singleton<VipModule>.Ins.GetVipList().Count <= 0)
		{
			Singleton<VipNetWorkModule>.Ins.RequestGetVipGiftInfoPacket(VipContent);
		}
		else
		{ VipContent(); }
	}

	#region Init(A) SetUI
	void SetUIObject()
	{
		//Top CountBox
		GameObject mainObj = GetGO(GetGO("background").transform, "Vip");
		m_nowVipText = GetGO(mainObj.transform, str_top[(int)eUITop.playerVip]);
		m_vipUIObj = GetGO(mainObj.transform, str_top[(int)eUITop.vipUIObj]);
		m_maxVipText = GetGO(mainObj.transform, str_top[(int)eUITop.maxVipText]);
		m_goIAPBtn = GetGO(mainObj.transform, str_top[(int)eUITop.goIAPBtn]);
		//Slider

		GameObject vipbarObj = GetGO(mainObj.transform, "Vipbar");
		m_barObj = GetGO(vipbarObj.transform, str_top[(int)eUITop.bar]);
		m_barExpText = GetGO(vipbarObj.transform, str_top[(int)eUITop.barExpText]);

		m_nextVipText = GetGO(m_vipUIObj.transform, str_top[(int)eUITop.nextVip]);
		GameObject diamondObj = GetGO(m_vipUIObj.transform, "Diamond");
		GameObject imageObj = GetGO(diamondObj.transform, "Image");
		m_needVipExpText = GetGO(imageObj.transform, str_top[(int)eUITop.needVipExp]);
		//Butoon

		GameObject midObj = GetGO("mid");
		// Returned in str_btn order, so eUIBtn can index the array.
		m_btnObj = GetGOs(midObj.transform, str_btn);

		m_backHomeBtn = CreateReturnButton_AndAutoAddParent();
		m_backHomeBtn.AddComponent<ReturnBtnScript>();
		m_backHomeBtn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Vip);
		// The return button goes through OnEscKeyCalled, so it gets the same sound, red-dot
		// refresh and dismiss sequence as Esc.
		m_backHomeBtn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(() => { OnEscKeyCalled(); });

		m_btnObj[(int)eUIBtn.right].AddComponent<BtnClickEvent>().OnBtnClickCall = OnRightClick;
		m_btnObj[(int)eUIBtn.left].AddComponent<BtnClickEvent>().OnBtnClickCall = OnLeftClick;
		m_goIAPBtn.SetActive(true);
		m_goIAPBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnGoIAPClick;



		//VipPack Prefab
		GameObject allmalsObj = GetGO(midObj.transform, "Allmask");
		m_listUIMain = GetGO(allmalsObj.transform, "List_parent");
		// Template page, copied once per tier in VipContent.
		m_listUIContent = GetGO(allmalsObj.transform, "ListCopy");

		GameObject botmaskObj = GetGO("bottom_mask");
		m_listUIGiftMain = GetGO(botmaskObj.transform, "parent");
		m_listUIGiftContent = GetGO(botmaskObj.transform, "bottom");
		// Added to the template so every copy made in VipContent already carries a
		// VipContent_UIView.
		m_listUIGiftContent.AddComponent<VipContent_UIView>();


		ExtendFunction.SetText(GetGO(m_vipUIObj.transform, "content_Text1"), GetGameText(eGameText.UIPhrase.Iap.iap_again));
		ExtendFunction.SetText(GetGO(m_vipUIObj.transform, "content_Text2"), GetGameText(eGameText.UIPhrase.Iap.become));
		ExtendFunction.SetText(m_maxVipText, GetGameText(eGameText.UIPhrase.VipHonor.highest));
		ExtendFunction.SetText(GetGO(m_goIAPBtn.transform, "Text"), GetGameText(eGameText.UIPhrase.SpecialWord.value));
		// Read before SetTop resizes the bar, so it holds the bar's full design width.
		m_progressBar_MaxPix = GetGO("VIP_Bar_img").GetComponent<RectTransform>().sizeDelta.x;
		ExtendFunction.SetText(GetGO("hvText"), GetGameText(eGameText.UIPhrase.VipHonor.honorvip));
		ExtendFunction.SetText(GetGO(m_vipUIObj.transform, "Text"), GetGameText(eGameText.UIPhrase.VipHonor.honorvip));
	}

	void SetTop()
	{//玩家資料

		int playerNowExp = Singleton<PlayerModule>.Ins.vipExp.amount;
		List<VipData> _vipDataSettings = Singleton<SettingsModule>.Ins.GetSettingsData<VipData>();//get 等級資訊
		ExtendFunction.SetText(m_nowVipText, playerNowVip.ToString());
		if (playerNowVip < maxVipLv)
		{//判斷未到達最高等級
			// Caps the displayed next level at maxVipLv.
			int _nextLv = playerNowVip + 1 >= maxVipLv ? maxVipLv : playerNowVip + 1;//才能判斷最高VIP等級
			// Settings are indexed by the current level, and each entry's vipExp is the total
			// needed to reach the next level.
			int _vipLvExp = _vipDataSettings[playerNowVip].vipExp;//當前等級升等到下個等級所需VipEXP

			///計算轉換額度
			int _exchange = GetOtherSettingValue(eOtherSettings.ChargeSwitchToPlayerEXPRate);
			double _expDistance = (_vipLvExp - playerNowExp);
			// For example, needing 1000 VIP exp with 400 earned and an exchange rate of 10 gives
			// ceil(600 / 10) = 60 shown as the amount still needed.
			int _needExp = System.Convert.ToInt32(System.Math.Ceiling(_expDistance / (double)_exchange));

			///顯示資料
			ExtendFunction.SetText(m_nextVipText, _nextLv.ToString());
			ExtendFunction.SetText(m_needVipExpText, _needExp.ToString());
			// The multiplication is done in float first, so 400 of 1000 gives 0.4 of the full
			// width rather than integer-truncated 0.
			float iSetExpBarWidth = (float)(m_progressBar_MaxPix * playerNowExp / _vipLvExp);
			var _barSize = m_barObj.GetComponent<RectTransform>().sizeDelta;
			Vector2 _newBarSize = new Vector2(iSetExpBarWidth, _barSize.y);
			m_barObj.GetComponent<RectTransform>().sizeDelta = _newBarSize;
			ExtendFunction.SetText(m_barExpText, string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), playerNowExp, _vipLvExp));
		}
		else
		{//最高等級
			// At the top level the next-level panel is hidden, the bar is drawn full, and the text
			// shows exp against the last entry below the top.
			m_vipUIObj.SetActive(false);
			m_maxVipText.SetActive(true);
			float iSetExpBarWidth = (float)(m_progressBar_MaxPix * 1);
			var _barSize = m_barObj.GetComponent<RectTransform>().sizeDelta;
			Vector2 _newBarSize = new Vector2(iSetExpBarWidth, _barSize.y);
			m_barObj.GetComponent<RectTransform>().sizeDelta = _newBarSize;
			int _vipLvExp = _vipDataSettings[maxVipLv - 1].vipExp;//當前等級升等到下個等級所需VipEXP
			ExtendFunction.SetText(m_barExpText, string.Format(GetGameText(eGameText.UIPhrase.Global.fraction), playerNowExp, _vipLvExp));
		}
	}

	void VipContent()
	{
		// Ties the top tier and the wrap limits to the loaded list size.
		maxVipLv = Singleton<VipModule>.Ins.GetVipList().Count - 1;
		playerNowVip = Singleton<PlayerModule>.Ins.vip;
		if (playerNowVip < 0) playerNowVip = 0;
		if (playerNowVip > maxVipLv) playerNowVip = maxVipLv;
		// The lists start on the player's own tier.
		moveVip = playerNowVip;
		SetTop();

		List<Vip> _vipList = Singleton<VipModule>.Ins.GetVipList();
		for (int i = 0; i < _vipList.Count; i++)
		{
			GameObject g_main = null;
			g_main = Instantiate(m_listUIContent);
			Utility.AddChild(g_main, m_listUIMain);
			g_main.SetActive(true);
			// Each tier gets one benefit page in the top list and one gift panel in the bottom
			// list, so child index i matches list index i in both.
			SetVipInfo(_vipList[i], g_main);

			VipContent_UIView g_gift = null;
			g_gift = Instantiate(m_listUIGiftContent.GetComponent<VipContent_UIView>());
			Utility.AddChild(g_gift.gameObject, m_listUIGiftMain);
			g_gift.gameObject.SetActive(true);
			// Only the player's own tier builds its gift panel now; the arrow buttons initialise
			// the others when they are first shown.
			if (i == moveVip)
			{
				g_gift.Init(_vipList[i]);
			}
		}

		listVip1Position = m_listUIMain.transform.localPosition;
		listVipGiftPosition = m_listUIGiftMain.transform.localPosition;

		// Tier 0 is already in view, so sliding is only needed for higher tiers.
		if (moveVip > 0)
		{
			listMoveOn = true;
		}
	}

	void SetVipInfo(Vip iVipData, GameObject iObj)
	{
		GameObject copyInfoObj = GetGO(iObj.transform, "middle_mask");
		GameObject goInfoRoot = GetGO(copyInfoObj.transform, "content");
		GameObject goInfoCopy = GetGO(copyInfoObj.transform, "ListCopyInfo");
		GameObject titleTextObj = GetGO(iObj.transform, "Title_Text");
		// One copied row per line of the tier's description text.
		string[] _msgArray = Utility.GetTextByNewLineSymbol(iVipData.depiction).Split('\n');
		for (int i = 0; i < _msgArray.Length; i++)
		{
			GameObject g = Instantiate(goInfoCopy);
			Utility.AddChild(g, goInfoRoot);
			g.SetActive(true);
			ExtendFunction.SetText(g.transform.Find("point_Text").gameObject, _msgArray[i]);
		}

		ExtendFunction.SetText(titleTextObj, string.Format(GetGameText(eGameText.UIPhrase.VipHonor.vipName), iVipData.vipName));

		// Overwritten for each tier, so after VipContent it holds the last tier's vipLV, which
		// Update compares with maxVipLv.
		Singleton<VipModule>.Ins.mLoadTotal = iVipData.vipLV;
	}
	#endregion


	#region ButtonMethod(B)
	void OnGoIAPClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
		Singleton<LoadingViewModule>.Ins.Loading(true, true);
		// This view is destroyed only after the store UI has been created and pushed onto the
		// stack.
		Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main",
					(iap) =>
					{
						Singleton<UIViewStackModule>.Ins.Call_DirectlyDestroyUI(new List<System.Type>() { typeof(Vip_UIView) });
						Singleton<LoadingViewModule>.Ins.Loading(false, false);
					}
				);
	}
	void OnRightClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
		if (moveVip < maxVipLv)
		{
			moveVip++;
			listMoveOn = true;
		}
		else
		{
			// Wrapping forward snaps both lists straight back to their recorded start positions
			// instead of sliding across every tier.
			moveVip = 0;
			Vector3 v1 = m_listUIMain.transform.localPosition;
			m_listUIMain.transform.localPosition = new Vector3(listVip1Position.x, v1.y, v1.z);

			Vector3 v2 = m_listUIGiftMain.transform.localPosition;
			m_listUIGiftMain.transform.localPosition = new Vector3(listVipGiftPosition.x, v2.y, v2.z);

			listMoveOn = true;
		}
		// Finds the gift panel by child index; Init returns early if this tier was built before.
		m_listUIGiftMain.transform.GetChild(moveVip).gameObject.GetComponent<VipContent_UIView>()
					.Init(Singleton<VipModule>.Ins.GetVipList()[moveVip]);
	}

	void OnLeftClick()
	{
		Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
		if (moveVip > 0)
		{
			moveVip--;
			listMoveOn = true;
		}
		else
		{
			moveVip = maxVipLv;
			Vector3 v1 = m_listUIMain.transform.localPosition;
			// Wrapping backward snaps both lists so the last child sits at the origin, found by
			// negating that child's local position.
			Vector3 p1 = m_listUIMain.transform.GetChild(moveVip).localPosition * -1;
			m_listUIMain.transform.localPosition = new Vector3(p1.x, v1.y, v1.z);

			Vector3 v2 = m_listUIGiftMain.transform.localPosition;
			Vector3 p2 = m_listUIGiftMain.transform.GetChild(moveVip).localPosition * -1;
			m_listUIGiftMain.transform.localPosition = new Vector3(p2.x, v2.y, v2.z);

			listMoveOn = true;
		}
		m_listUIGiftMain.transform.GetChild(moveVip).gameObject.GetComponent<VipContent_UIView>()
					.Init(Singleton<VipModule>.Ins.GetVipList()[moveVip]);
	}

	void listMove()
	{
		float speed = 10f;
		Vector3 v1 = m_listUIMain.transform.localPosition;
		Vector3 p1 = m_listUIMain.transform.GetChild(moveVip).localPosition * -1;
		Vector3 v1end = new Vector3(p1.x, v1.y, v1.z);
		// Lerp with factor deltaTime * 10 covers a fixed share of the remaining distance each
		// frame, so the motion eases out rather than moving at constant speed.
		m_listUIMain.transform.localPosition = Vector3.Lerp(v1, v1end, Time.deltaTime * speed);

		Vector3 v2 = m_listUIGiftMain.transform.localPosition;
		Vector3 p2 = m_listUIGiftMain.transform.GetChild(moveVip).localPosition * -1;
		Vector3 v2end = new Vector3(p2.x, v2.y, v2.z);
		m_listUIGiftMain.transform.localPosition = Vector3.Lerp(v2, v2end, Time.deltaTime * speed);
		// Only the top list's distance stops the slide, at under 1 unit from its target.
		if (Vector3.Distance(v1, v1end) < 1)
		{
			listMoveOn = false;
		}
	}
	#endregion



	void Update()
	{
		if (listMoveOn)
		{
			listMove();
		}

		// Runs UIInitEnd once both the last tier has been built and sliding has stopped; resetting
		// mLoadTotal to 0 keeps it from running again on later frames unless mLoadTotal is set
		// again.
		if (Singleton<VipModule>.Ins.mLoadTotal >= maxVipLv && !listMoveOn)
		{
			UIInitEnd();
			Singleton<VipModule>.Ins.mLoadTotal = 0;
		}
	}
}

/*
 * Runs the single global top bar that sits above the stacked views: the portrait with the player's
 * level, name and fight power, the currency list, the chat buttons and the return button.
 * Awake_Org looks up child objects by name into arrays indexed by the private enums, so it must
 * run before anything reads those arrays. Start_Org asks for chat history and calls UIInitEnd from
 * that callback, then fills player info, attaches the currency component and wires the click
 * handlers. After that, other code drives the bar by sending an object array whose first element
 * is an eRoleGlobalUIMessage to OnUIMessage or SingletonUIMessage. Clicks on the portrait or chat
 * buttons raise the loading overlay and open the account or chat view on the UI stack.
 */
using UnityEngine;
using UnityEngine.UI;

//========================================
//***** 官方的視窗基本上都會繼承MainUIBase

//【GUI】跟角色邦定的全局系統Global_UIView (只允許同時存在1個!!),更動此程序必須通知相關人員
//																				||
//【info】基本上有4個區塊，其他有錢包專用Class 和 Chatroom專用Class                 | 
//			1.全局控制元件的管理																	||
//			2.PlayerInfo_以及其相關連接窗的管理													||
//			3.MenuButton_的管理																	||
//			4.function能力																			∨
//========================================

public class Global_NoneStackUI_All_UIView : MainUIBase
{
	/// <summary>
	/// Message codes read from element 0 of the array passed to SingletonUIMessage; the values run
	/// from 0 in declaration order.
	/// </summary>
	public enum eRoleGlobalUIMessage
	{
		None = -1,
		DesrtoyUIView = 0,
		SetPlayerInfoActiveTrue,
		SetPlayerInfoActiveFalse,
		SetMenuActiveTrue,
		SetMenuActiveFalse,
		OpenCurrencyInfo,
		CloseInfoAndChat,
		OpenChat,
		CloseChat,
		SetChatBounceTrue,
		SetChatBounceFalse,
		SetUpperAllClose,
		SetUpperAllOpen,
		ResetPlayerInfo,
		ResetChatBounce,
		SetCurrency,
		ChangeSystemName,
		HomeChatMsg,
		PrivateChat_RedDot,
		OnTriggerEnergyRecover,
		OnDiamondRedDot,
	}

	/// <summary>
	/// Indices into m_roleGlobalGroup; the order must match the name array in Awake_Org, and MAX
	/// sets that array's length.
	/// </summary>
	enum eRoleGlobalGroup
	{
		None = -1,
		Player_Info = 0,
		List_Currency,
		Btn_Chat,
		Btn_Chat_Bounce,
		Txt_Chat_Text,
		MAX
	}

	/// <summary>
	/// Indices into m_playerInfo, matching the name array searched under the portrait object in
	/// Awake_Org.
	/// </summary>
	enum ePlayerInfo
	{
		None = -1,
		Txt_Lv = 0,
		Txt_Vip,
		Txt_Name,
		Txt_Fight,
		Img_photo,
		MAX,
	}

	enum eMenuButtonGroup
	{
		None = -1,
		Btn_Menu_Fashion = 0,
		MAX,
	}

	/// <summary>
	/// Cached from the ChatroomModule singleton in Awake_Org and used for chat history and the
	/// channel choice.
	/// </summary>
	private ChatroomModule m_chatroomModule;

	private GameObject[] m_roleGlobalGroup;
	private GameObject[] m_playerInfo;
	private GameObject[] m_menuButtonGroup;

	/// <summary>
	/// Compared with PlayerModule's iconID in SetPlayerInfo; whenever the two differ, the portrait
	/// prefab is requested again.
	/// </summary>
	int m_playerId;

	// ==============  程式  =================
	// == SingletonUIMessage ==

	// == normal ==
	private void Awake()
	{
		Awake_Org();
	}
	private void Start()
	{
		Start_Org();
	}
	public override void OnCreateUISend(params object[] iObject)
	{

	}
	public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
	{

	}
	public override void OnEscKeyCalled()
	{

	}
	/// <summary>
	/// Messages sent through the base class take the same path as direct calls to
	/// SingletonUIMessage.
	/// </summary>
	public override void OnUIMessage(params object[] iObject)
	{
		SingletonUIMessage(iObject);
	}

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    // 對外只弄此function
    public void SingletonUIMessage(params object[] iObject)
	{
		//[0]->eRoleGlobalUIMessage
		//[1]->msg
		switch ((eRoleGlobalUIMessage)iObject[0])
		{
			case eRoleGlobalUIMessage.DesrtoyUIView:
				DesrtoyUIView_MySelf();
				break;
			case eRoleGlobalUIMessage.SetPlayerInfoActiveTrue:
				SetPlayerActive(true);
				break;
			case eRoleGlobalUIMessage.SetPlayerInfoActiveFalse:
				SetPlayerActive(false);
				break;
			case eRoleGlobalUIMessage.SetMenuActiveTrue:
				break;
			case eRoleGlobalUIMessage.SetMenuActiveFalse:
				break;
			case eRoleGlobalUIMessage.OpenChat:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat].SetActive(true);
				break;
			case eRoleGlobalUIMessage.CloseChat:
				break;
			case eRoleGlobalUIMessage.OpenCurrencyInfo:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].SetActive(true);
				break;
			// Despite the message name, only the currency list is hidden here; the chat buttons
			// keep their state.
			case eRoleGlobalUIMessage.CloseInfoAndChat:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].SetActive(false);
				break;
			case eRoleGlobalUIMessage.SetChatBounceTrue:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat_Bounce].SetActive(true);
				break;
			case eRoleGlobalUIMessage.SetChatBounceFalse:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat_Bounce].SetActive(false);
				break;
			// Hides the currency list, chat bounce button and portrait but leaves Btn_Chat as it
			// is, while SetUpperAllOpen below also shows Btn_Chat.
			case eRoleGlobalUIMessage.SetUpperAllClose:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].SetActive(false);
				m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat_Bounce].SetActive(false);
				SetPlayerActive(false);
				break;
			case eRoleGlobalUIMessage.SetUpperAllOpen:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].SetActive(true);
				m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat_Bounce].SetActive(true);
				m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat].SetActive(true);
				SetPlayerActive(true);
				break;
			case eRoleGlobalUIMessage.ResetPlayerInfo:
				SetPlayerInfo();
				break;
			case eRoleGlobalUIMessage.ResetChatBounce:
				SetChatBounce();
				break;
			// The whole array is passed on, and SetCurrency skips element 0, so the currency types
			// start at element 1.
			case eRoleGlobalUIMessage.SetCurrency:
				m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].SetActive(true);
				SetCurrency(iObject);
				break;
			case eRoleGlobalUIMessage.ChangeSystemName:
				// Element 1 must be a string here; an array of length 1 throws on the index.
				string megString = (string)iObject[1];
				this.GetGO("SysTitle_Text").GetComponent<Text>().text = megString;
				break;
			case eRoleGlobalUIMessage.HomeChatMsg:
				this.GetGO("Chat_Text").GetComponent<Text>().text = (string)iObject[1];
				break;
			case eRoleGlobalUIMessage.PrivateChat_RedDot:
                // The red dot shows if any one of the private, alliance or system chat flags is
                // set, and hides only when all three are clear.
                this.GetGO("ChatRedPoint").SetActive(Singleton<ChatroomModule>.Ins.Private_RedMode_Status ||
                                                                                            Singleton<ChatroomModule>.Ins.AllianceChat_RedMode_Status ||
                                                                                            Singleton<ChatroomModule>.Ins.SystemChat_RedMode_Status);
				break;
			case eRoleGlobalUIMessage.OnTriggerEnergyRecover:
				// Reads the Global_Currency_Content that Start_Org adds, so this message needs
				// Start_Org to have run first.
				var currency = m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].GetComponent<Global_Currency_Content>();
				currency.OnTriggerEnergyRecover();
				break;
			case eRoleGlobalUIMessage.OnDiamondRedDot:
				var currencyDiamond = m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].GetComponent<Global_Currency_Content>();
				currencyDiamond.OnSettingRedDot();
				break;
			default:
				break;
		}
	}
	// == UI Event ==
	// == private function ==

	void Awake_Org()
	{
		// Each name is looked up under this transform, and its position in the array must equal
		// the matching eRoleGlobalGroup value.
		m_roleGlobalGroup = GetGOs(this.transform, new string[(int)eRoleGlobalGroup.MAX] { "BigHead", "currency_plane", "Chat_Btn", "Chat_bounce_Btn", "Chat_Text" });
		// These names are looked up under the portrait object (BigHead), not under the root.
		m_playerInfo = GetGOs(m_roleGlobalGroup[(int)eRoleGlobalGroup.Player_Info].transform, new string[(int)ePlayerInfo.MAX] { "Lv_Text", "Vip_Text", "Name_Text", "Fight_Text", "photo_Btn" });

		m_chatroomModule = Singleton<ChatroomModule>.Ins;
		// Starts the home chat line empty until a HomeChatMsg message fills it.
		this.GetGO("Chat_Text").GetComponent<Text>().text = string.Empty;
	}

	void Start_Org()
	{
		// The callback marks the system chat messages as synced and calls UIInitEnd whatever the
		// error code is, so a failed request still ends this view's init. A negative code skips
		// only the bounce refresh.
		m_chatroomModule.SyncGetChatHistory(4, -1, (int _errorCode) =>
		{
			m_chatroomModule.m_systemChatMessages.m_bSync = true;
			if (_errorCode >= 0)
			{
				SetChatBounce();
			}
			UIInitEnd();
		});
		SetPlayerInfo();

		// The currency messages and SetCurrency look this component up later, so they depend on it
		// being added here.
		m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].AddComponent<Global_Currency_Content>();

		m_roleGlobalGroup[(int)eRoleGlobalGroup.Player_Info].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eRoleGlobalGroup>(eRoleGlobalGroup.Player_Info, OnGroupBtnClick, "-1");
		m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eRoleGlobalGroup>(eRoleGlobalGroup.Btn_Chat, OnGroupBtnClick, "-1");
		m_roleGlobalGroup[(int)eRoleGlobalGroup.Btn_Chat_Bounce].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eRoleGlobalGroup>(eRoleGlobalGroup.Btn_Chat, OnGroupBtnClick, "-1");

		// GetorAddComponent reuses an existing click component, and a return click is handed to
		// UIViewStackModule's CheckAndDoEsc.
		GetGO("Return_Btn").GetorAddComponent<BtnClickEvent>().OnBtnClickCall = Singleton<UIViewStackModule>.Ins.CheckAndDoEsc;
	}


	/// <summary>
	/// Copies level, VIP, name and fight power from PlayerModule into the cached text objects. It
	/// then reloads the portrait icon only when the icon ID differs from m_playerId.
	/// </summary>
	void SetPlayerInfo()
	{
		PlayerModule _playerInfo = Singleton<PlayerModule>.Ins;
		m_playerInfo[(int)ePlayerInfo.Txt_Lv].GetComponent<Text>().text = _playerInfo.lv.ToString();
		m_playerInfo[(int)ePlayerInfo.Txt_Vip].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.vip_text), _playerInfo.vip.ToString());
		// The VIP text is filled in and then hidden right away.
		m_playerInfo[(int)ePlayerInfo.Txt_Vip].GetComponent<Text>().gameObject.SetActive(false);
		m_playerInfo[(int)ePlayerInfo.Txt_Name].GetComponent<Text>().text = _playerInfo.Name;
		m_playerInfo[(int)ePlayerInfo.Txt_Fight].GetComponent<Text>().text = string.Format(GetGameText(eGameText.UIPhrase.Global.fight_Power), _playerInfo.fightPower.ToString());

		if (m_playerId != _playerInfo.iconID)
		{
			RoleMainData _roleMainData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleMainData>(ExcelEnum.RoleMainData.roleMainID, _playerInfo.iconID);
			string _iconPath = RPSUtility.Logic.RoleMainData_ToIconAssetId(_roleMainData);

			// Loading is asynchronous. The callback clears icon_Photo before adding the new
			// prefab, so only the most recently arrived icon stays as a child.
			Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_iconPath, (GameObject iObj) =>
			{
				Utility.DestroyAllChlid(GetGO("icon_Photo").transform);
				Utility.AddChild(iObj, GetGO("icon_Photo"), false);
			});
		}
	}

	void SetChatBounce()
	{
	}
	void SetPlayerActive(bool iIsShow)
	{
		m_roleGlobalGroup[(int)eRoleGlobalGroup.Player_Info].SetActive(iIsShow);
	}

	/// <summary>
	/// Raises the loading overlay before branching. The account branch lowers it once the account
	/// view has been created, and the default branch lowers it at once.
	/// </summary>
	void OnGroupBtnClick(bool iBtnStatus, eRoleGlobalGroup iEnumOnClick)
	{
		LoadingViewModule.Ins.Loading(true);


		switch (iEnumOnClick)
		{
			case eRoleGlobalGroup.Player_Info:
				SoundModule.Ins.PlaySE("41_Accountinfo");
				UIPrefabCreatorModule.Ins.CreateUI_OnStack<AccountInfo_UIView>(
				ReflectionMainUIEnum.eMainUI.AccountInfo_Main.ToString(),
				(AccountInfo_UIView iAccountView) =>
				{
					LoadingViewModule.Ins.Loading(false);
				}
				);


				break;
			case eRoleGlobalGroup.Btn_Chat:	//同時也是 eRoleGlobalGroup.Btn_Chat_Bounce
				SoundModule.Ins.PlaySE("04_ClickToUse1");
				// The channel is set to World before the chat view is created, so the view can
				// read it when it opens.
				m_chatroomModule.m_nowChannelType = ChatroomModule.eChatChannelType.World;
				UIPrefabCreatorModule.Ins.CreateUI_OnStack<Chatroom_UIView>("Chat_Main", (Chatroom_UIView iChatroomView) => { });
				break;
			default:
				LoadingViewModule.Ins.Loading(false);
				break;
		}
	}

	/// <summary>
	/// Element 0 of iObject is the message code, so the loop starts at 1. For example,
	/// {SetCurrency, A, B} becomes [A, B]; each element must be an eCurrencyType.
	/// </summary>
	void SetCurrency(params object[] iObject)
	{
		System.Collections.Generic.List<eCurrencyType> _currencyList = new System.Collections.Generic.List<eCurrencyType>();
		for (int i = 1; i < iObject.Length; i++)
		{
			_currencyList.Add((eCurrencyType)iObject[i]);
		}
		var _globalGang = m_roleGlobalGroup[(int)eRoleGlobalGroup.List_Currency].GetComponent<Global_Currency_Content>();

		// If the currency component is missing, the list is built and then dropped without being
		// shown.
		if (_globalGang != null)
		{
			_globalGang.SetCurrency(_currencyList.ToArray());
		}

	}

	/// <summary>
	/// 複製一個新的return按鈕
	/// </summary>
	public GameObject CloneNewReturnBtn()
	{
		// Clones the hidden Return_copy template, moves the copy to the scene root and activates
		// it. The caller then owns it and must place or destroy it.
		var _newReturnBtn = GameObject.Instantiate<GameObject>(this.GetGO("Return_copy").gameObject);
		_newReturnBtn.transform.parent = null;
		_newReturnBtn.SetActive(true);
		return _newReturnBtn;
	}

	/// <summary>
	/// 複製一個新的home按鈕
	/// </summary>
	public GameObject CloneNewHomeBtn()
	{
		// Works like CloneNewReturnBtn but uses the Home_copy template.
		var _newHomeBtn = GameObject.Instantiate<GameObject>(this.GetGO("Home_copy").gameObject);
		_newHomeBtn.transform.parent = null;
		_newHomeBtn.SetActive(true);
		return _newHomeBtn;
	}
}

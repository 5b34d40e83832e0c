/*
 * Lets the player pick a server before login and shows the account fields that will be used. Awake
 * places the configured default host at index 0 of the shared host list and restores the saved
 * index from PlayerPrefs. It then wires a button that toggles a scroll list built from that host
 * list. Choosing a cell saves its index and updates the current host. The login button passes the
 * chosen host to the callback given at creation, sets the global IsOfficelState from it and
 * dismisses the view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

#pragma warning disable 0168
public class Login_Main_RD_HostChoose_UIView : MainUIBase
{
    /// <summary>
    /// Static, so it lasts across instances: the first Awake inserts the default host, and later
    /// ones overwrite slot 0 instead of adding another copy.
    /// </summary>
    private static bool isAddDefaultServer = false;
    private IP_PortClass m_CurrentUseHost;
    private Action<IP_PortClass> m_UICloseCallBack;

    private const string m_const_IPInfo = "[ {0} ]\nIP：{1}\nPort：{2}";

    private void Awake()
    {
        // Resetting stores index 0, which is the default host placed at the front below.
        if (RPS_ProjectSettings.IsResetToDefaultServer())
        {
            PlayerPrefs.SetInt("Const_LastLoginIndex_Key_Jp3", 0);
        }

        // A fresh object copied from DefaultHost, so later edits to list entries do not touch the
        // settings object.
        IP_PortClass _IP_PortClass = new IP_PortClass();
        _IP_PortClass.IP = RPS_ProjectSettings.DefaultHost.IP;
        _IP_PortClass.PORT = RPS_ProjectSettings.DefaultHost.PORT;
        _IP_PortClass.Name = RPS_ProjectSettings.DefaultHost.Name;
        _IP_PortClass.isUseSSL = RPS_ProjectSettings.DefaultHost.isUseSSL;
        if (isAddDefaultServer == false)
        {
            ProjectSettings.IP_Port_HostList.Insert(0, _IP_PortClass);
            isAddDefaultServer = true;
        }
        else
        {
            ProjectSettings.IP_Port_HostList[0] = _IP_PortClass;
        }

        AccountRecordInfo _useThisAccount = new AccountRecordInfo();
        // A manually chosen account, whose type is not None, takes priority over the last account
        // that logged in successfully.
        if (Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo.AccountType != eAccountType.None)
        {
            _useThisAccount = Singleton<AccountModule>.Ins.UserCurrent_ManualWantToUse_AccountInfo;
        }
        else
        {
            _useThisAccount = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo();
        }

        GetGO("Text_AccountLogin_acc").GetComponent<Text>().text = _useThisAccount.TeldatiaWebLoginAccountName;
        GetGO("Text_AccType").GetComponent<Text>().text = _useThisAccount.AccountType.ToString();
        GetGO("Text_AccountLogin_SocialAcc").GetComponent<Text>().text = _useThisAccount.SocialOpenId;
        GetGO("Text_WebLogin_Sid").GetComponent<Text>().text = _useThisAccount.TeldatiaWebLogin_sid;
        GetGO("Text_WebLogin_Token").GetComponent<Text>().text = _useThisAccount.TeldatiaWebLogin_token;
        GetGO("Text_PassWord").GetComponent<Text>().text = _useThisAccount.PassWord;

        int _userCurrentSetIpIndex = PlayerPrefs.GetInt("Const_LastLoginIndex_Key_Jp3", 0);
        // A saved index outside the list falls back to 0, e.g. 5 with three hosts becomes 0.
        if (_userCurrentSetIpIndex > ProjectSettings.IP_Port_HostList.Count - 1 || _userCurrentSetIpIndex < 0)
        {
            _userCurrentSetIpIndex = 0;
        }
        Set_IP_Btn_Cell_info(ProjectSettings.IP_Port_HostList[_userCurrentSetIpIndex], GetGO("Btn_CurrentHost"));
        m_CurrentUseHost = ProjectSettings.IP_Port_HostList[_userCurrentSetIpIndex];

        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("Btn_CurrentHost")).OnBtnClickCall = OnChangeServerBtnClick;
        GetGO("ListView_IP").SetActive(false);
        ExtendFunction.GetorAddComponent<BtnClickEvent>(GetGO("LoginButton")).OnBtnClickCall = OnOkToConnectBtnClick;
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {

    }

    public override void OnEscKeyCalled()
    {

    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// 系統用刪除Object用(ex: Object.Destroy(...))
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Stores the callback that receives the chosen host; OnOkToConnectBtnClick invokes it without
    /// a null check.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {
        m_UICloseCallBack = (Action<IP_PortClass>)iObjects[0];
        UIInitEnd();
    }

    private void Set_IP_Btn_Cell_info(IP_PortClass iIP_PortClass, GameObject iSet_IP_Btn_CellUI_root)
    {
        string _showText = string.Format(m_const_IPInfo, iIP_PortClass.Name, iIP_PortClass.IP, iIP_PortClass.PORT);
        GetGO(iSet_IP_Btn_CellUI_root.transform, "Text").GetComponent<Text>().text = _showText;
    }

    private void OnChangeServerBtnClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        GameObject _ListView_IP = GetGO("ListView_IP");

        if (_ListView_IP.activeSelf == true)
        {
            _ListView_IP.SetActive(false);
        }
        else
        {
            // Opening rebuilds the list each time, so it reflects the host list as it is now.
            SetServerListIp_Port();
        }
    }

    private void SetServerListIp_Port()
    {
        GameObject _ListView_IP = GetGO("ListView_IP");
        _ListView_IP.SetActive(true);
        LoopVerticalScrollRect _loopVerticalScrollRect = _ListView_IP.GetComponent<LoopVerticalScrollRect>();

        if (_loopVerticalScrollRect != null)
        {
            // Clears cells left from a previous opening before the count is set again.
            _loopVerticalScrollRect.ClearCells();
        }
        if (_ListView_IP.GetComponent<LoopVerticalScrollRect>() == null)
        {
            // The scroll component is added and initialised with the ServerIP template only once;
            // later openings reuse it.
            _ListView_IP.AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(GetGO("ServerIP"), IPCell_DisplayAction);
        }

        _loopVerticalScrollRect = _ListView_IP.GetComponent<LoopVerticalScrollRect>();
        // Setting totalCount drives creation of the cells, each filled by IPCell_DisplayAction
        // with its list index.
        _loopVerticalScrollRect.totalCount = ProjectSettings.IP_Port_HostList.Count;
    }

    /// <summary>
    /// Cells can be reused, so the click handler is rebound each time to the host at the current
    /// index.
    /// </summary>
    private void IPCell_DisplayAction(Transform iTransform, int iIndex)
    {
        iTransform.localPosition = Vector3.zero;
        iTransform.localScale = Vector3.one;

        BtnClickEvent _BtnClickEvent = iTransform.gameObject.GetComponent<BtnClickEvent>();

        if (_BtnClickEvent == null)
        {
            iTransform.gameObject.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<IP_PortClass>(ProjectSettings.IP_Port_HostList[iIndex], OnServerIpBtn_CellClick, "-1");
        }
        else
        {
            iTransform.gameObject.GetComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<IP_PortClass>(ProjectSettings.IP_Port_HostList[iIndex], OnServerIpBtn_CellClick, "-1");
        }

        Set_IP_Btn_Cell_info(ProjectSettings.IP_Port_HostList[iIndex], iTransform.gameObject);
    }

    private void OnServerIpBtn_CellClick(bool iBtnStatus, IP_PortClass iServerListClass)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        GetGO("ListView_IP").SetActive(false);
        // IndexOf finds the bound host's position in the shared list; that position is what gets
        // saved and restored on the next Awake.
        int _pickNewIndex = ProjectSettings.IP_Port_HostList.IndexOf(iServerListClass);
        PlayerPrefs.SetInt("Const_LastLoginIndex_Key_Jp3", _pickNewIndex);
        m_CurrentUseHost = ProjectSettings.IP_Port_HostList[_pickNewIndex];
        Set_IP_Btn_Cell_info(m_CurrentUseHost, GetGO("Btn_CurrentHost"));
    }

    private void OnOkToConnectBtnClick()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // The callback runs before IsOfficelState is updated, so it still sees the previous value.
        m_UICloseCallBack(m_CurrentUseHost);
        RPS_ProjectSettings.IsOfficelState = m_CurrentUseHost.isOfficel;
        // Destruction is deferred until the dismiss step calls back.
        OnUIDismiss(delegate ()
        {
            DesrtoyUIView_MySelf();
        });
    }
}

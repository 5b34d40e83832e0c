/*
 * Routes game protobuf messages between the client and either a real TCP server or an in-process
 * fake server, and supervises that connection. SendPacket classifies each outgoing message by the
 * enum number matching its class name: only odd numbers are sent, and the thousands group decides
 * whether a reply is expected. One reply-expecting request is tracked at a time, together with its
 * callback. Incoming packets, real or fake, pass through a delaying coroutine and are matched to
 * that request by being its number plus one. Update drives a reply timeout and a periodic
 * keep-alive, and failures end in a dialog that restarts the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using System;
using System.Linq;
using System.Reflection;

using com.teldatia.game.protobuf;

public class NetWorkModule : DataModuleBase
{
    #region 物件：連線共用物件
    /// <summary>
    /// Namespace prefix of every packet type; it is stripped from a type's full name to get the
    /// class name used for enum lookup and RootPacket property lookup.
    /// </summary>
    public static readonly string ProtobufPackagePath = "com.teldatia.game.protobuf.";
    /// <summary>
    /// Sentinel endpoint compared in Connect; when it matches together with VirtualServer_Port, no
    /// socket is opened and replies come from VirtualPacket.
    /// </summary>
    public static readonly string VirtualServer_IP = "999.999.999.999";
    public static readonly int VirtualServer_Port = 9999;

    /// <summary>
    /// Chooses the keep-alive interval and which keep-alive packet class Calculate_SendInterval
    /// sends.
    /// </summary>
    private bool m_isUseSSL;
    /// <summary>
    /// Set only by the IP_PortClass overload of Connect, and reused by RecoverConnect to dial the
    /// same endpoint again.
    /// </summary>
    private IP_PortClass m_last_IP_PortClass = null;


    /// <summary>
    /// Request number of the one reply-expecting packet in flight, or -1 when none is pending; a
    /// reply is accepted only if its number is this plus one.
    /// </summary>
    private int m_LastSendRequestID_waittingReturn = -1;
    /// <summary>
    /// The request object itself, put back into the reply RootPacket so the callback can see what
    /// was asked.
    /// </summary>
    private object m_lastSendSubPacket_WitchWaittingForRes = null;
    /// <summary>
    /// Single callback slot; a second reply-expecting SendPacket before the reply arrives
    /// overwrites it and the pending number.
    /// </summary>
    private Action<RootPacket> m_Server_CallBack = null;
    /// <summary>
    /// Set by CloseSocket so that the socket error raised by a deliberate close does not open the
    /// restart dialog.
    /// </summary>
    private bool m_SelfCloseSocket = false;

    /// <summary>
    /// Pending teaching pair, -1 meaning empty; filled by SetTeachingInfo and consumed by the next
    /// reply-expecting request.
    /// </summary>
    private int m_teachingTriggerCheck_ID = -1;
    private int m_teachingAction_ID = -1;


    /// <summary>
    /// When true, each handled reply is followed by a SetRoleForcePacket for roles whose power
    /// changed since last reported.
    /// </summary>
    public bool StartClient_RoleBattleForce = false;
    /// <summary>
    /// Last power reported per role serial ID; a role seen for the first time starts at 0, so any
    /// non-zero power is reported once.
    /// </summary>
    public Dictionary<int, int> RoleSeiralID_To_RolePower = new Dictionary<int, int>();

    private int m_mustUseLoading_LogControl = -1;
    #endregion

    #region 物件：HaProxy keep alife and timeout
    /// <summary>
    /// Seconds, measured with unscaled time, allowed between a reply-expecting send and its reply
    /// before the restart dialog is shown with code 99.
    /// </summary>
    private const float const_WaittingForServerResLimitSec = 10;

    private TeldatiaTcpClient m_TeldatiaTcpClient = null;

    /// <summary>
    /// Seconds since the last send that counts as traffic; reset only in SendPacket_ToRealServer
    /// and by the resend button, and compared with m_const_haproxy_keepAlife_Interval.
    /// </summary>
    private float m_LastSendInterval_ForHaProxy_KeepAlife = 0f;
    #endregion

    #region 物件：計算等待Server回應封包的時間，時間內沒有收到Server回應，開啟Restart App 視窗，顯示"連線異常，請重登入遊戲"
    /// <summary>
    /// Timer state for the reply timeout, started in StartCalculateServerResTime and advanced in
    /// Update.
    /// </summary>
    private bool isStartCalculateServerResTime = false;
    private float m_WaittingForServerResSec;
    #endregion

    #region 物件：假封包
    /// <summary>
    /// Frame time used by both timers, after clamping large frame gaps to zero.
    /// </summary>
    private float m_deltaTime;
    /// <summary>
    /// True while connected to the sentinel endpoint; isConnect then reports connected without a
    /// socket.
    /// </summary>
    private bool m_isVirtualServerConnected = false;
    /// <summary>
    /// Cached on first fake send and reparented under this object.
    /// </summary>
    private VirtualPacket m_VirtualPacket;
    #endregion

    /// <summary>
    /// Reports initialization to the base class callback, if one is registered.
    /// </summary>
    private void Start()
    {
        if (InitComplete_OutCallBack != null) InitComplete_OutCallBack();
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)//強制回到上層清畫面時
    {
    }

    #region 網路狀態設定與查詢
    /// <summary>
    /// 取得是否有連線中
    /// </summary>
    public bool isConnect { get { if (m_isVirtualServerConnected || (m_TeldatiaTcpClient != null && m_TeldatiaTcpClient.isConnect)) { return true; } return false; } }

    /// <summary>
    /// Opening a second connection requires CloseSocket first. While already connected, the same
    /// endpoint gets a success callback, and a different endpoint gets a failure callback. If the
    /// state is inconsistent, only an error is logged and the callback is never called.
    /// </summary>
    public void Connect(string iIp, int iPort, bool iIsUseSSL, Action<bool, string> iConnectResult_CallBack)
    {
        m_SelfCloseSocket = false;

        if (isConnect)
        {
            if (m_TeldatiaTcpClient != null)
            {
                if (m_TeldatiaTcpClient.Ip != iIp || m_TeldatiaTcpClient.Port != iPort)
                {
                    Debug.LogError("原連線未斷(Close Socket)，就又要直接進行另一個連線");

                    iConnectResult_CallBack(false, "原連線未斷(Close Socket)，就又要直接進行另一個連線");
                }
                else
                {
                    iConnectResult_CallBack(isConnect, "已經是Connect狀態");
                }
            }
            else
            {
                Debug.LogError("isConnect == true  && m_TeldatiaTcpClient = null  怪怪的");
            }

            return;
        }

        // The SSL flag is stored before the endpoint checks because the scheduler endpoint
        // overrides it, and the keep-alive logic reads it afterwards.
        m_isUseSSL = iIsUseSSL;

        if (iIp == RPS_ProjectSettings.FirstConnect_SchedulerServer_IP && iPort == RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT)
        {
            m_isUseSSL = false; //登入到Scheduler Server 無論如何一定是不用加密
        }

        Debug.Log("IP：" + iIp + " ,Port:" + iPort + " , 加密連線狀態：" + m_isUseSSL);

        // The client object is created even for the fake server. This keeps m_TeldatiaTcpClient
        // non-null while connected to it, which the isConnect branch above relies on.
        m_TeldatiaTcpClient = new TeldatiaTcpClient(m_isUseSSL);

        if (iIp == VirtualServer_IP && iPort == VirtualServer_Port)  //假封包連線...虛擬的...測試期間不去連線，否則會產生例外異常。因為沒有Server可連
        {
            // The fake connection reports success synchronously, before this method returns.
            m_isVirtualServerConnected = true;

            iConnectResult_CallBack(true, "VirtualServer Success");
        }
        else
        {
            m_isVirtualServerConnected = false;

            // The TCP client later reports the result through the given callback, delivers packets
            // to OnReceive_ServerRootPacket and errors to OnNetWorkError_ExceptionOrException.
            m_TeldatiaTcpClient.Connect(iIp, iPort, iConnectResult_CallBack, OnReceive_ServerRootPacket, OnNetWorkError_ExceptionOrException);
        }

    }

    public void Connect(IP_PortClass iIP_PortClass, Action<bool, string> iConnectResult_CallBack)
    {
        m_last_IP_PortClass = iIP_PortClass;

        Connect(iIP_PortClass.IP, iIP_PortClass.PORT, iIP_PortClass.isUseSSL, iConnectResult_CallBack);
    }

    //連線中斷時
    public void RecoverConnect(Action iConnectResult_CallBack)
    {
        // Redials the endpoint saved by the IP_PortClass overload; on failure it hides every
        // loading overlay and shows a dialog whose confirm button restarts the game.
        Connect(m_last_IP_PortClass, (iIsConnect, iErrMsg) =>
        { 
            if (iIsConnect)
            {
                if (iConnectResult_CallBack != null)
                    iConnectResult_CallBack();
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                Singleton<LoadingViewModule>.Ins.Loading(false);
                Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
                Singleton<LoadingViewModule>.Ins.SystemIcon_AlphaLoading(false);
                Singleton<LoadingViewModule>.Ins.TipLoading();
                
                Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_Title, GameText_BeforeLoadSettings.connectError, () =>
                {
                    Singleton<GameProgressModule>.Ins.ReStartGame();
                });
            }
        });
    }

    /// <summary>
    /// Entry point for all outgoing messages. Reply-expecting packets must have a callback and are
    /// recorded as the single pending request. One-way packets must have none, and a mismatch is
    /// logged and the packet dropped. iUseVirtualServer forces a packet to the fake server even
    /// when a real socket is open.
    /// </summary>
    public void SendPacket(object iSubPacket, Action<RootPacket> iServer_CallBack = null, bool iUseVirtualServer = false)
    {
        int _CurrentSendRequestID;
        string _CurrentPacketClassName;

        eSendPacketType _eSendPacketType = GetSendPacketType(iSubPacket, out _CurrentSendRequestID, out _CurrentPacketClassName);

        switch (_eSendPacketType)
        {
            case eSendPacketType.returnPacket:

                if (iServer_CallBack == null)
                {
                    Debug.LogError("一去一回封包，Call back不可以是Null");
                    return;
                }

                m_LastSendRequestID_waittingReturn = _CurrentSendRequestID;
                m_lastSendSubPacket_WitchWaittingForRes = iSubPacket;

                m_Server_CallBack = iServer_CallBack;

                break;

            case eSendPacketType.oneWay:
                // 99021 is classified as one-way by GetSendPacketType and is held to the same
                // null-callback rule, with its own log message.
                if (_CurrentSendRequestID == 99021)
                {
                    if (iServer_CallBack != null)
                    {
                        Debug.LogError("特殊處理：雖是一去一回封包，但只送不收，Call back必須是Null");
                        return;
                    }
                }
                else
                {
                    if (iServer_CallBack != null)
                    {
                        Debug.LogError("只送不收，Call back必須是Null");
                        return;
                    }
                }
                break;

            case eSendPacketType.errorType:
                return;

            default:
                Debug.LogError("eSendPacketType 列舉缺項目");
                break;
        }

        if (iUseVirtualServer)
        {
            Debug.LogError("封包：" + _CurrentPacketClassName + "(" + _CurrentSendRequestID + ") ,是假封包");
        }

        //可強制讓正常的真封包送給假Server
        if (m_isVirtualServerConnected || iUseVirtualServer)
        {
            // These two numbers are not forwarded to the fake server at all, so they produce no
            // fake reply.
            if (_CurrentSendRequestID == 97003 || _CurrentSendRequestID == 99021)
            { }
            else
            {
                // A request awaiting its reply carries the pending teaching step to the fake server too.
                if (_eSendPacketType == eSendPacketType.returnPacket)
                {
                    Client_Additional_TeachingInfo_Progress(VirtualPacket.ins.TeachingInfo);
                }
                SendPacket_ToVirtualServer(iSubPacket, _CurrentSendRequestID);
            }
        }
        else
        {
            SendPacket_ToRealServer(iSubPacket, _eSendPacketType, _CurrentSendRequestID, _CurrentPacketClassName);
        }
    }

    private enum eSendPacketType
    {
        returnPacket, oneWay, errorType
    }

    /// <summary>
    /// Derives the request number by parsing the packet class name as an ePacketFormat_RPS member.
    /// The number must be positive and odd, 99021 is always one-way, 98xxx and 94xxx are refused,
    /// and 97xxx and 93xxx are one-way. Everything else expects a reply. Example: 97003 / 1000 = 97
    /// gives oneWay, 5001 / 1000 = 5 gives returnPacket, and 98001 gives errorType.
    /// </summary>
    private eSendPacketType GetSendPacketType(object iSubPacket, out int outCurrentSendRequestID, out string outCurrentPacketClassName)
    {
        // Rejects anything outside the protobuf namespace, such as a string or a plain object.
        if (iSubPacket.GetType().ToString().Contains(ProtobufPackagePath) == false)
        {
            Debug.LogError("請丟入封包物件，例如登入封包 AccountClientInfoLoginPacket  的實體");

            outCurrentSendRequestID = -1;
            outCurrentPacketClassName = string.Empty;
            return eSendPacketType.errorType;
        }

        // A whole RootPacket is refused because the method wraps the sub-packet itself.
        if (iSubPacket.GetType().ToString() == ProtobufPackagePath + "RootPacket")
        {
            Debug.LogError("請勿完整封包RootPacket！！  請丟入封包物件，例如登入封包 AccountClientInfoLoginPacket  的實體");

            outCurrentSendRequestID = -1;
            outCurrentPacketClassName = string.Empty;
            return eSendPacketType.errorType;
        }

        //根據封包名稱(function name) 來判斷 Request ID 號碼 (根據 Client 送出的請求，跟 Server 回應的號碼是follow 函式名稱的)
        string _subPacketClassName = iSubPacket.GetType().ToString().Replace(ProtobufPackagePath, "");

        outCurrentPacketClassName = _subPacketClassName;

        int _CurrentSendRequestID = (int)Enum.Parse(typeof(ePacketFormat_RPS), _subPacketClassName);
        if (Enum.IsDefined(typeof(ePacketFormat_RPS), _CurrentSendRequestID) == false)
        {
            Debug.LogError("尚未更新ePacketFormat_RPS 列舉");

            outCurrentSendRequestID = -1;
            return eSendPacketType.errorType;
        }

        if (_CurrentSendRequestID <= 0)
        {
            Debug.LogError("封包號錯誤，_packetID <= 0 ");

            outCurrentSendRequestID = -1;
            return eSendPacketType.errorType;
        }

        // Odd numbers are requests and even numbers are server replies, so an even number here
        // means a response class was passed in.
        if (_CurrentSendRequestID % 2 != 1)
        {
            Debug.LogError("封包號錯誤，不可送出Res類型的封包號給server(只能送出單數號)");

            outCurrentSendRequestID = -1;
            return eSendPacketType.errorType;
        }

        if (_CurrentSendRequestID == 99021)
        {
            outCurrentSendRequestID = _CurrentSendRequestID;
            return eSendPacketType.oneWay;
        }

        if (_CurrentSendRequestID / 1000 == 98 || _CurrentSendRequestID / 1000 == 94) //虛擬RootPacket, 與拒絕封包
        {
            outCurrentSendRequestID = -1;
            return eSendPacketType.errorType;
        }
        else if (_CurrentSendRequestID / 1000 == 97 || _CurrentSendRequestID / 1000 == 93)
        {
            outCurrentSendRequestID = _CurrentSendRequestID;
            return eSendPacketType.oneWay;
        }
        else
        {
            outCurrentSendRequestID = _CurrentSendRequestID;
            return eSendPacketType.returnPacket;
        }
    }


    /// <summary>
    /// 關閉連線
    /// </summary>
    public void CloseSocket()
    {
        // The flag is raised before closing so the error callback triggered by the close is
        // recognized as deliberate.
        m_SelfCloseSocket = true;

        Debug.Log("TCP CloseSocket");

        m_isVirtualServerConnected = false; //假伺服器狀態也要設定

        if (m_TeldatiaTcpClient != null)
        {
            m_TeldatiaTcpClient.CloseSocket(true);
        
            // Dropping the client makes isConnect false, and the next Connect builds a new client.
            m_TeldatiaTcpClient = null;

        }
    }

    /// <summary>
    /// 當物件摧毀前，如果有網路連線，強制把連線Close掉
    /// </summary>
    void OnDestroy()
    {
        CloseSocket();
    }

    #endregion 網路狀態設定與查詢


    #region 功能：記錄教學ID，會夾帶在一去一回的封包送出
    /// <summary>
    /// Holds only one pending pair; if a pair is already waiting, the new IDs are logged and
    /// discarded and the older pair is kept.
    /// </summary>
    public void SetTeachingInfo(int iTeachingTriggerCheck_ID, int iTeachingAction_ID)
    {
        if (TeldatiaDefineStatic.TeachingEditMode || TeldatiaDefineStatic.RunInTeachingMode)
        {
            Debug.Log("下個一去一回封包  會夾帶，TeachingTriggerCheck_ID =" + iTeachingTriggerCheck_ID + "，TeachingAction_ID=" + iTeachingAction_ID);
        }

        if (m_teachingTriggerCheck_ID == -1 && m_teachingAction_ID == -1)
        {
            m_teachingTriggerCheck_ID = iTeachingTriggerCheck_ID;
            m_teachingAction_ID = iTeachingAction_ID;
        }
        else
        {
            Debug.LogErrorFormat("教學記錄點，需要夾帶給server的教學ID訊息，在未送出前，就又被覆蓋了 !! 可能發生問題!!\n" +
                "原m_teachingTriggerCheck_ID={0},m_teachingAction_ID = {1},\n" +
                "新m_teachingTriggerCheck_ID={2},m_teachingAction_ID = {3}",
                m_teachingTriggerCheck_ID, m_teachingAction_ID,
                iTeachingTriggerCheck_ID, iTeachingAction_ID);
        }
    }
    #endregion


    #region haproxy keep live

    /// <summary>
    /// Keep-alive period in seconds: 240 on SSL connections, 1740 otherwise.
    /// </summary>
    private float m_const_haproxy_keepAlife_Interval => (m_isUseSSL) ? (float)240 : (float)1740;
    #endregion haproxy keep live


    #region 功能：一去一回，Server post process
    private enum eReceivePacketType
    {
        returnPacket, returnPacket_ServerError_ReStartGame, returnPacket_FunctionalClose, broadcast, errorType
    }

    #region Server token 相關
    /// <summary>
    /// Empty until a login reply (packet 1004 carrying LoginRes with a player init class) is
    /// handled; after that it is attached to most outgoing packets.
    /// </summary>
    private string m_LoginToken_ForSend = string.Empty;
    public string Login_Token { get { return m_LoginToken_ForSend; } }
    #endregion

    #region 把教學的訊息帶出去(Client Request)

    /// <summary>
    /// Wraps the sub-packet in a RootPacket by setting the RootPacket property whose name equals
    /// the class name, so each packet class needs a property of that exact name. The method then
    /// adds the token, and for replies the teaching pair and timeout, before sending. With no live
    /// socket it goes straight to the restart dialog with code -1, which shows the default message.
    /// </summary>
    private void SendPacket_ToRealServer(object iSubPacket, eSendPacketType ieSendPacketType, int iCurrentSendRequestID, string iCurrentPacketClassName)
    {
        if (m_TeldatiaTcpClient == null || m_TeldatiaTcpClient.isConnect == false)
        {
            string _errorLog = "網路元件尚未處於 connect 狀態，無法Send封包";

            ShowReStartGameWindows(-1, _errorLog);

            return;
        }

        RootPacket _rootPacket = new RootPacket();
        _rootPacket.GetType().GetProperty(iCurrentPacketClassName).SetValue(_rootPacket, iSubPacket, null);
        _rootPacket.packetID = iCurrentSendRequestID;

        Client_Additional_Token_Progress(_rootPacket);

        if (ieSendPacketType == eSendPacketType.returnPacket)
        {
            Client_Additional_TeachingInfo_Progress(_rootPacket);
            StartCalculateServerResTime();
            // A reply-expecting send counts as traffic, so the keep-alive countdown starts over.
            m_LastSendInterval_ForHaProxy_KeepAlife = 0;
        }
        else if (ieSendPacketType == eSendPacketType.oneWay)
        {
            // Among one-way packets only these two reset the keep-alive countdown.
            if (iCurrentSendRequestID == 97003 || iCurrentSendRequestID == 99021)
            {
                m_LastSendInterval_ForHaProxy_KeepAlife = 0;
            }
        }

        Utility.ShowPacketLog(_rootPacket, "Send");

        m_TeldatiaTcpClient.SendPacket(_rootPacket);
    }

    private void Client_Additional_Token_Progress(RootPacket iRootPacket)
    {
        // The token is omitted for 97003 and 99021, and for every packet until login has stored
        // one.
        if (string.IsNullOrEmpty(Login_Token) == false && iRootPacket.packetID != 97003 && iRootPacket.packetID != 99021) //如果有token那定要送出，不然得不到合法封包
        {
            iRootPacket.token = Login_Token;
        }

    }

    /// <summary>
    /// Moves the pending teaching pair onto the packet and clears it, so each pair travels with
    /// exactly one request.
    /// </summary>
    private void Client_Additional_TeachingInfo_Progress(RootPacket iRootPacket)
    {
        if (m_teachingTriggerCheck_ID == -1 && m_teachingAction_ID == -1)
        { }
        else
        {
            iRootPacket.teachingActionID = m_teachingAction_ID;
            iRootPacket.teachingCheckID = m_teachingTriggerCheck_ID;

            m_teachingAction_ID = -1;
            m_teachingTriggerCheck_ID = -1;
        }

    }
    #endregion 把教學的訊息帶出去(Client Request)

    #region 網路 一去一回

    private void SaveFromeServer_Additional_Token_Progress(RootPacket iRootPacket)
    {
        if (iRootPacket.packetID == 1004 &&
            iRootPacket.LoginRes != null &&
            iRootPacket.LoginRes.playerInitClass != null)
        {
            m_LoginToken_ForSend = iRootPacket.LoginRes.playerInitClass.token.ToString();
        }

    }

    /// <summary>
    /// Responses must be non-zero and even. 99004 marks a server exception, and 97xxx/93xxx are
    /// refused. 98xxx/94xxx go to the broadcast handler. Anything else must equal the pending
    /// request plus one: after sending 1003, only 1004 is accepted. With nothing pending the
    /// expected value would be 0, which the first check already rejects.
    /// </summary>
    private eReceivePacketType GetResPacketType(RootPacket iRootPacket)
    {
        if (iRootPacket.packetID == 0)
        {
            Debug.LogError("Server 封包號尚未設定");
            return eReceivePacketType.errorType;
        }

        if (iRootPacket.packetID % 2 != 0)
        {
            Debug.LogError("Server 給予的封包號錯誤(必為雙數號)");
            return eReceivePacketType.errorType;
        }

        if (iRootPacket.packetID == 99004)
        {
            return eReceivePacketType.returnPacket_ServerError_ReStartGame;
        }

        if (iRootPacket.packetID / 1000 == 97 || iRootPacket.packetID / 1000 == 93)
        {
            return eReceivePacketType.errorType;
        }

        if (iRootPacket.packetID / 1000 == 98 || iRootPacket.packetID / 1000 == 94) //虛擬封包(98xxx)與廣播封包(94xxx)
        {
            return eReceivePacketType.broadcast;
        }

        if (iRootPacket.packetID == m_LastSendRequestID_waittingReturn + 1)
        {
            return eReceivePacketType.returnPacket;
        }

        // The same packet is dropped either way; the branches only change the log text.
        if (m_LastSendRequestID_waittingReturn == -1)
        {
            Debug.LogError("收到預期之外的封包...可能原因：封包沒有follow 一去一回："
            + "重複發送" + (iRootPacket.packetID - 1) + "(send:" + m_LastSendRequestID_waittingReturn + "Receive:" + iRootPacket.packetID + ")");
        }
        else
        {
            Debug.LogError("收到預期之外的封包...可能原因：封包沒有follow 一去一回："
            + " (send:" + m_LastSendRequestID_waittingReturn + "Receive:" + iRootPacket.packetID + ")");
        }

        return eReceivePacketType.errorType;
    }

    /// <summary>
    /// Registered with the TCP client as its receive callback; handling is deferred into a
    /// coroutine on this component.
    /// </summary>
    public void OnReceive_ServerRootPacket(RootPacket iRootPacket) //一般封包
    {
        StartCoroutine(DelayReceive_ServerRootPacket(iRootPacket));
    }
    IEnumerator DelayReceive_ServerRootPacket(RootPacket iRootPacket) //一般封包
    {
        // Every received packet is held for TeldatiaDefineStatic.delaySecNetWork seconds. With 0 it
        // still resumes one frame later.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _delayReceive = "Receive";
        if (TeldatiaDefineStatic.delaySecNetWork != 0)
        {
            // Truncates the delay to two decimals for the log; 0.456 becomes 0.45, and 0.004
            // becomes 0, which is labelled as approaching zero instead.
            float _delaySecNetWork = (Mathf.FloorToInt(TeldatiaDefineStatic.delaySecNetWork * 100f)) / (float)100;
            if (_delaySecNetWork != 0)
            {
                _delayReceive = string.Format("Delay Receive {0}秒 ", _delaySecNetWork);
            }
            else
            {
                _delayReceive = string.Format("Delay Receive {0}秒 ", "接近" + 0);
            }
        }

        Utility.ShowPacketLog(iRootPacket, _delayReceive);



        // Captured first because the shared slot is cleared below before the callback is invoked.
        Action<RootPacket> _new__CallBack = m_Server_CallBack;

        // Teaching progress and server time are applied from any packet, before classification,
        // including packets that are later dropped.
        if (iRootPacket.teachingActionID != 0 && iRootPacket.teachingCheckID != 0)
        {
            Singleton<TeachingModule>.Ins.SetActionIDRecord(iRootPacket.teachingActionID);
        }

        if (iRootPacket.ServerTimeRes != null)
        {
            if (iRootPacket.ServerTimeRes.errorCode == 0) //server沒有發生錯誤
            {
                Singleton<TimeModule>.Ins.SetServerTime(iRootPacket.ServerTimeRes.serverTime);
            }
        }


        // 99022 stops here, after the time update, without touching the pending request or the
        // timeout.
        if (iRootPacket.packetID == 99022)
        {
            yield break;
        }

        eReceivePacketType _eReceivePacketType = GetResPacketType(iRootPacket);


        switch (_eReceivePacketType)
        {
            case eReceivePacketType.broadcast:
                Singleton<BroadcastResNetWorkModule>.Ins.OnReceiveServerBroadcast(iRootPacket);
                yield break;

            case eReceivePacketType.errorType:
                yield break;

            case eReceivePacketType.returnPacket:
            case eReceivePacketType.returnPacket_ServerError_ReStartGame:
            case eReceivePacketType.returnPacket_FunctionalClose:
                // Every accepted reply closes an open full-text system dialog, stops the timeout,
                // and clears the pending request.
                CheckCloseSystemDialog();

                StopCalculateServerResTime(m_LastSendRequestID_waittingReturn);

                m_Server_CallBack = null;

                LoadingPageCheck(m_LastSendRequestID_waittingReturn);

                m_LastSendRequestID_waittingReturn = -1;
                break;
        }

        if (_eReceivePacketType == eReceivePacketType.returnPacket_ServerError_ReStartGame)
        {
            var _log = "packetID = 99004 , server發生exception";

            // A server exception reply closes the socket first; because that sets
            // m_SelfCloseSocket, the resulting socket error does not open a second dialog.
            CloseSocket();
            ShowReStartGameWindows(99004, _log);

            yield break;
        }
        else if (_eReceivePacketType == eReceivePacketType.returnPacket_FunctionalClose || _eReceivePacketType == eReceivePacketType.returnPacket)
        {
            // Puts the original request into the reply under its own class name, so the callback
            // receives both.
            string _subPacketClassName = m_lastSendSubPacket_WitchWaittingForRes.GetType().ToString().Replace(ProtobufPackagePath, "");
            iRootPacket.GetType().GetProperty(_subPacketClassName).SetValue(iRootPacket, m_lastSendSubPacket_WitchWaittingForRes, null);

            SaveFromeServer_Additional_Token_Progress(iRootPacket);

            // Invokes the callback saved before the pending state was cleared; the callback may
            // therefore start another reply-expecting request.
            _new__CallBack(iRootPacket);

            // Waits one frame after the callback before comparing role powers.
            yield return null;




            if (StartClient_RoleBattleForce)
            {
                SetRoleForcePacket _packet = new SetRoleForcePacket();

                List<RoleMain> _allRoles = Singleton<RoleMainModule>.Ins.GetAllRole();

                foreach (var i in _allRoles)
                {
                    int _battle_Force = BattleValueInterFace.GetRolesPower(i);
                    int _sid = i.serialID;

                    // Roles with serial ID -1 are skipped and never cached.
                    if (_sid == -1)
                    {
                        continue;
                    }

                    if (!RoleSeiralID_To_RolePower.ContainsKey(_sid))
                    {
                        RoleSeiralID_To_RolePower.Add(_sid, 0);
                    }

                    if (RoleSeiralID_To_RolePower[_sid] != _battle_Force)
                    {
                        _packet.roleForceClass.Add(new RoleForceClass()
                        {
                            roleSid = _sid,
                            force = _battle_Force
                        });

                        RoleSeiralID_To_RolePower[_sid] = _battle_Force;
                    }
                }

                // Sent only if at least one role changed, so an unchanged roster adds no traffic.
                if (_packet.roleForceClass.Count > 0)//代表有封包需要送出去
                {
                    SendPacket(_packet, null);
                }

            }

            yield break;
        }
    }

    #endregion 一去一回
    #endregion 功能：一去一回，Server post process


    #region 功能：發生網路問題炸了，LinuxError or Windows Exception

    /// <summary>
    /// Called by the TCP client on a socket or parsing failure. It always stops the timeout, and it
    /// shows the restart dialog with code 104 unless CloseSocket caused the error.
    /// </summary>
    private void OnNetWorkError_ExceptionOrException() //TCP Client執行緒發生例外
    {
        CheckCloseSystemDialog();

        StopCalculateServerResTime();

        if (m_SelfCloseSocket == false)
        {
            string _log = "網路發生錯誤，可能原因：斷線封包(linux)、斷線Exception(Windows)、無法辨識的封包、protoBufer Exception";
            ShowReStartGameWindows(104, _log);
        }
    }
    #endregion 功能：發生網路問題炸了，無法辨識的封包、LinuxError or Windows Exception


    #region 功能：計算等待Server回應封包的時間，時間內沒有收到Server回應，開啟Restart App 視窗，顯示"連線異常，請重登入遊戲"

    private void CheckLoadingPageOpen()
    {
    }

    /// <summary>
    /// Restarts the count from zero; only one request is timed at a time.
    /// </summary>
    private void StartCalculateServerResTime()
    {
        CheckLoadingPageOpen();

        isStartCalculateServerResTime = true;
        m_WaittingForServerResSec = 0f;
    }

    private void StopCalculateServerResTime(int iRequestNum = 0)
    {
        isStartCalculateServerResTime = false;
        m_WaittingForServerResSec = 0f;
    }

    /// <summary>
    /// Both timers use unscaled time, so they keep running when Time.timeScale is 0.
    /// </summary>
    void Update()
    {
        if (m_LastSendRequestID_waittingReturn != -1)
        {
            CheckLoadingPageOpen();
        }

        m_deltaTime = Time.unscaledDeltaTime;

        //當客戶端開到一半卡住時，Delta Time會在場景切換讀取場景的地方卡住 6.2秒，故大於3時不計入
        if (m_deltaTime > 3)
            m_deltaTime = 0f;

        Calculate_WaittingForServerResSec(m_deltaTime);
        Calculate_SendInterval(m_deltaTime);
    }

    /// <summary>
    /// Adds frame time while a reply is awaited. At 60 fps, 10 seconds is about 600 frames. On
    /// expiry the log names the expected reply, the pending number plus one.
    /// </summary>
    private void Calculate_WaittingForServerResSec(float iDeltaTime)
    {
        if (isStartCalculateServerResTime == false)
        {
            return;
        }

        m_WaittingForServerResSec += iDeltaTime;

        if (m_WaittingForServerResSec >= const_WaittingForServerResLimitSec)
        {
            string _log = string.Format
                (
                 "等待封包號{0}({1})而超時，等待秒數：{2}秒",
                 ((ePacketFormat_RPS)(m_LastSendRequestID_waittingReturn + 1)).ToString(), m_LastSendRequestID_waittingReturn + 1,
                 (int)m_WaittingForServerResSec
                );

            OnNetWorkError_ServerLag(99, _log);

            return;
        }
    }
    #endregion 功能：計算等待封包的時間


    #region 功能：Keep Alife，Client 定時送一個封包給 Server 維持連線不被Server Kick掉

    /// <summary>
    /// Counts only while isConnect is true, and sends the SSL or non-SSL keep-alive packet once the
    /// interval is reached. The count itself is reset only where SendPacket_ToRealServer treats a
    /// send as traffic.
    /// </summary>
    private void Calculate_SendInterval(float iDeltaTime)
    {
        if (isConnect == false)
        {
            return;
        }

        //作HaProxy 連線對Server的Keep Alife 封包
        m_LastSendInterval_ForHaProxy_KeepAlife += iDeltaTime;

        if (m_LastSendInterval_ForHaProxy_KeepAlife >= m_const_haproxy_keepAlife_Interval)
        {
            if (m_isUseSSL)
            {
                KeepAliveRequestPacket _msg = new KeepAliveRequestPacket();
                SendPacket(_msg, null); //送維持連線封包
            }
            else
            {
                KeepAlivePacket _msg = new KeepAlivePacket();
                SendPacket(_msg, null); //送維持連線封包
            }
        }
    }

    #endregion 功能：Keep Alife，Client 定時送一個封包給 Server 維持連線不被Server Kick掉



    #region  功能  ：網路狀況不好，伺服器送回來的速度發生問題
    /// <summary>
    /// Timeout path: it closes an open dialog, stops the timer so it cannot fire again, and shows
    /// the restart dialog.
    /// </summary>
    private void OnNetWorkError_ServerLag(int iErrorCode, string iLog)
    {
        CheckCloseSystemDialog();

        StopCalculateServerResTime();

        ShowReStartGameWindows(iErrorCode, iLog);
    }
    #endregion 


    #region 功能 ：此次封包需要啟動指定的Loading畫面，主要和 Server互動才會開啟
    void LoadingPageCheck(int _lastSendRequestID)
    {
    }

    #endregion 功能 


    #region 功能：開啟Restart App 視窗，顯示"連線異常，請重登入遊戲"
    /// <summary>
    /// Maps the error code to a message: 97, 99004, 104 and 99 have their own texts, and any other
    /// code gets the default text. In debug builds the code and log are appended, and the only
    /// button restarts the game.
    /// </summary>
    private void ShowReStartGameWindows(int iErrorCode, string iLog)
    {
        Debug.LogError(iLog);

        string _errorMsg = GameText_BeforeLoadSettings.connectError;

        switch (iErrorCode)
        {
            case 97:
                _errorMsg = Utility.GetTextByNewLineSymbol(GameText_BeforeLoadSettings.connectError_97);
                break;

            case 99004:
                _errorMsg = Utility.GetTextByNewLineSymbol(GameText_BeforeLoadSettings.connectError_99004);
                break;

            case 104:
                _errorMsg = Utility.GetTextByNewLineSymbol(GameText_BeforeLoadSettings.connectError_104);
                break;

            case 99:
                _errorMsg = Utility.GetTextByNewLineSymbol(GameText_BeforeLoadSettings.connectError_99);
                break;

            default:
                _errorMsg = Utility.GetTextByNewLineSymbol(GameText_BeforeLoadSettings.connectError);
                break;
        }

        if (Debug.isDebugBuild)
        {
            _errorMsg += "\n, Error code：" + iErrorCode;
            _errorMsg += " ," + iLog;
        }

        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, GameText_BeforeLoadSettings.login_Title, _errorMsg, () =>
        {
            Singleton<GameProgressModule>.Ins.ReStartGame();
        });
    }

    /// <summary>
    /// Two-button dialog: the left button re-arms the timeout and keep-alive count and resends the
    /// TCP client's last sent packet, and the right button restarts the game.
    /// </summary>
    private void ShowReStartGame_OrReSendWindows()
    {
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false,
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.btn_re_send),
            Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.btn_re_login),
            () => //左邊的按鈕作為重送用
            {
                StartCalculateServerResTime();
                m_LastSendInterval_ForHaProxy_KeepAlife = 0;
                m_TeldatiaTcpClient.SendPacket(m_TeldatiaTcpClient.LastedSendPacketObj);
            },
            () =>
            {
                Singleton<GameProgressModule>.Ins.ReStartGame();
            });
    }

    private void CheckCloseSystemDialog()
    {
        //如果原本Server Request 有開對話方塊，先關閉
        if (!Singleton<SystemDialogModule>.isSingletonExist())
        { return; }

        if (Singleton<SystemDialogModule>.Ins.isShowDialogTextUIViewFull_exist())
        {
            Singleton<SystemDialogModule>.Ins.CloseUI();
        }
    }
    #endregion 功能：開啟Restart App 視窗，顯示"連線異常，請重登入遊戲"


    #region 假的封包
    /// <summary>
    /// Finds the fake reply by name: for request 1003 it looks up the ePacketFormat_RPS name of
    /// 1004, prefixed with Get_, as a non-public instance method on VirtualPacket. If that method
    /// exists, it runs as a coroutine with the request and this module as arguments.
    /// </summary>
    private void SendPacket_ToVirtualServer(object iSubPacket, int iSendRequestID)
    {
        if (m_VirtualPacket == null)
        {
            m_VirtualPacket = VirtualPacket.ins;
            m_VirtualPacket.gameObject.transform.parent = this.transform;
        }
         

        //根據封包名稱(function name) 來判斷 Request ID 號碼 (根據 Client 送出的請求，跟 Server 回應的號碼是follow 函式名稱的)
        string _function = ((ePacketFormat_RPS)(iSendRequestID+1)).ToString();
        string _responce = "Get_" + _function;

        Type t = typeof(VirtualPacket);
        MethodInfo mi = t.GetMethod(_responce, BindingFlags.NonPublic | BindingFlags.Instance);

        if(mi == null) //代表沒有這個 function
        {
            //m_LastSendRequestID_waittingReturn 有送出一去一回封包的時候，假Server會開始等待，封包名稱(function name) 轉換去推算將會收到的封包 Response 封包(Class Name), EX:_9_101_DrawConstCounterResPacket
            //並期待在假Server內可以找到相同名稱的 function
            //如果沒有找到，代表 VirtualPacket 程式未更新，撰寫相對應的 function。
            Debug.LogError("Res假封包function尚未填寫，Function Name = " + _responce);

            // With no handler the request is dropped, and any pending callback stays waiting.
            return;
        }

        m_VirtualPacket.StartCoroutine(_responce, new System.Object[] { iSubPacket, this });
    }

    /// <summary>
    /// Fake replies use the same delayed path as real ones, so they are matched, timed and logged
    /// identically.
    /// </summary>
    public void OnReceive_Virtual_RootPacket(RootPacket iRootPacket) //一般封包
    {
        StartCoroutine(DelayReceive_ServerRootPacket(iRootPacket));
    }
    #endregion 假的封包
}

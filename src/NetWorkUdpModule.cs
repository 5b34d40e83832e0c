/*
 * Sends gameplay analytics as text packets through a single TeldatiaUdpClient, which a caller must
 * first open with Connect. Each Send method returns silently unless the client reports a
 * connection and isLoginCanBeSend passes. It then serializes its log object to JSON with
 * Newtonsoft, wraps it in a line carrying the last login server ID, the player ID and a numeric
 * action ID, and hands the encoded bytes to SendPacket. Summary and per-role logs go out as one
 * header packet followed by one packet per list entry. The plain classes below are the payloads
 * those methods serialize, and the client is closed when the component is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NetWorkUdpModule : DataModuleBase
{
    /// <summary>
    /// Null until the first Connect. Connect replaces it with a new client each time it runs while
    /// not connected, and CloseSocket never clears it.
    /// </summary>
    TeldatiaUdpClient m_TeldatiaUdpClient;

	/// <summary>
	/// Signals readiness right away without opening any connection, so every Send method does
	/// nothing until some caller runs Connect.
	/// </summary>
	void Start () 
	{
        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
	}

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }


    /// <summary>
    /// Does nothing and never invokes iPrepareForDestroyEndCallBack.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    /// <summary>
    /// △--確認UDP是否已經與Server連線--△
    /// </summary>
    public bool isConnect
    {
        // True only when a client exists and that client reports a connection, so it is false
        // before the first Connect.
        get
        {
            if (m_TeldatiaUdpClient != null && m_TeldatiaUdpClient.isConnect)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// △--Socket連線到網頁遊戲伺服器.需給予:小遊戲網址，PortNumber (跟Bootstrap Connect為同一支): --△
    /// 傳入:小遊戲網址，Port，連線完成的CallBack(傳入 bool => 連線是否成功, string => 連線結果字串 ) 
    /// 被呼叫:ServerListView
    /// </summary>
    /// <param name="iIp"></param>
    /// <param name="iPort"></param>
    /// <param name="iConnectResult_CallBack"></param>
    public void Connect(string iIp, int iPort, Action<bool, string> iConnectResult_CallBack)
    {
        // An existing connection is reused rather than reopened. The callback gets true when the
        // IP and port match, or false plus an error log when either differs, and the open client
        // is left untouched in both cases.
        if (isConnect)
        {
            if (m_TeldatiaUdpClient != null)
            {
                if (m_TeldatiaUdpClient.Ip != iIp || m_TeldatiaUdpClient.Port != iPort)
                {
                    Debug.LogError("UDP原連線未斷(Close Socket)，就又要直接進行另一個連線");
                    iConnectResult_CallBack(false, "UDP原連線未斷(Close Socket)，就又要直接進行另一個連線");
                }
                else
                {
                    iConnectResult_CallBack(isConnect, "UDP已經是Connect狀態");
                }
            }
            else
            {
                Debug.LogError("UDP    isConnect == true  && m_TeldatiaTcpClient = null  怪怪的");
                return;
            }
            return;
        }

        // Reached only when not connected, so any earlier client object is dropped and a fresh one
        // owns this attempt. The result reaches the caller through iConnectResult_CallBack, and
        // later errors go to OnNetWorkError_ExceptionOrException.
        m_TeldatiaUdpClient = new TeldatiaUdpClient();

        m_TeldatiaUdpClient.Connect(iIp, iPort, iConnectResult_CallBack, OnNetWorkError_ExceptionOrException);
    }

    bool isLoginCanBeSend()
    {
        // Both IDs default to 0 when their module singleton does not exist, and 0 passes the >= 0
        // test below. Only a negative ID blocks sending: playerID -1 gives false, while server ID
        // 3 with player 42 gives true.
        int iGameServerID = 0;
        if (Singleton<GameProgressModule>.isSingletonExist())
        {
            iGameServerID = Singleton<GameProgressModule>.Ins.LastLoginGameServerID;
        }

        int iPlayerID = 0;
        if (Singleton<PlayerModule>.isSingletonExist())
        {
            iPlayerID = Singleton<PlayerModule>.Ins.playerID;
        }

        if (iPlayerID >= 0 && iGameServerID >= 0)
            return true;
        else
            return false;
    }

    /// <summary>
    /// △--process: 傳遞Socket連線發生錯誤時的Callback(加入斷線/再連線機制與錯誤時噴錯訊息) --△
    /// 傳入:沒有參數 回傳:沒有回傳值
    /// 呼叫:沒有人呼叫
    /// </summary>
    void OnNetWorkError_ExceptionOrException()
    {
        // Only logs the error; no retry or reconnect is attempted here.
        Debug.LogError("UDP OnNetWorkError_ExceptionOrException");
    }

    /// <summary>
    /// △--process: send UI Button Click log --△
    /// 傳入:ClickLog 回傳:沒有回傳值
    /// 呼叫:沒有人呼叫
    /// </summary>
    /// <param name="iClickLog"></param>
    public void SendBtnClickLogPacket(ClickLog iClickLog)
    {
    }


    /// <summary>
    /// △--PVE錯誤log !!當玩家在北歐奪回戰死畫面,且有打過對方boss時,送一次,依陣容送4角色的總數 --△
    /// 傳入:PVE_FailLog 回傳:沒有回傳值
    /// 呼叫:沒有人呼叫
    /// </summary>
    /// <param name="iPVE_FailLog"></param>
    public void Send_PVE_Boss_FailLogPacket(PVE_FailLog iPVE_FailLog)
    {
        // Every send method starts with this same gate and drops the log, without queuing it or
        // reporting an error, when the gate fails.
        if (!isConnect || !isLoginCanBeSend())
        {
            return;
        }
        // 傳送封包
        string iJsonStr = "";
        // Only the PVE_FailKind part goes into this first packet; the per-role list follows as
        // separate packets.
        iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iPVE_FailLog.PVE_FailKind);
            // For server 3, player 42 and section 7, the line reads 'server id : 3 player id : 42
            // action id : 980201 data : {"SectionId":7,"FailType":0}'.
            string iSendStr = string.Format("server id : {0} player id : {1} action id : {2} data : {3}",
                Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, "980201", iJsonStr);

        List<byte> m_SendBytes = new List<byte>();
        // Encoded as ASCII here and in the success log, whereas the role check and battle logs use
        // UTF-8.
        m_SendBytes.AddRange(System.Text.Encoding.ASCII.GetBytes(iSendStr));
        m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());


            // 傳送4角色總數
            foreach (PVE_SkillUsage_ByRole iData in iPVE_FailLog.PVESuccess_SkillUsage_ByRoleList)
            {
                // action id : 980201:Fail類型記錄
                // action id : 980202:伺服器 Fail時角色＿4角色的技能使用數量統計記錄 (玩家陣容4角色 - Array統計)
                iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iData);
                // One 980202 packet is sent per entry in PVESuccess_SkillUsage_ByRoleList, so an
                // empty list sends only the 980201 packet. Each packet is built in a fresh list so
                // no bytes carry over between packets.
                iSendStr = string.Format("server id : {0} player id : {1} action id : {2} data : {3}",
                    Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, "980202", iJsonStr);

                 m_SendBytes = new List<byte>();
                m_SendBytes.AddRange(System.Text.Encoding.ASCII.GetBytes(iSendStr));
                m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());
            }
        
    }

        /// <summary>
    /// △--PVE角色確認log-- △
    /// 傳入:N_CheckRoleInfo 回傳:沒有回傳值
    /// 呼叫:沒有人呼叫
    /// </summary>
    /// <param name="iLog"></param>
    public void Send_RoleInfoCheckLog(N_CheckRoleInfo iLog)
    {
        if (!isConnect || !isLoginCanBeSend())
        {
            return;
        }
        List<Byte> m_SendBytes = new List<byte>();
        string iJsonStr = string.Empty;
        string iSendStr = string.Empty;
        // The 980203 header packet carries only ServerInfo; the roles follow as 980205 packets.
        iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iLog.ServerInfo);
        iSendStr = string.Format("server id : {0} player id : {1} action id : 980203 data : {2}",
            Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, iJsonStr);
        m_SendBytes = new List<byte>();
        m_SendBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(iSendStr));
        m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());
      
      
        foreach(N_BaseRoleInfo iRoleInfo in iLog.RoleInfos)
        {
            // Null entries are skipped, so the number of 980205 packets can be smaller than
            // RoleInfos.Count.
            if (iRoleInfo == null)
                continue;

             iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iRoleInfo);
             iSendStr = string.Format("server id : {0} player id : {1} action id : 980205 data : {2}",
                Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, iJsonStr);

             m_SendBytes = new List<byte>();
            m_SendBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(iSendStr));
            m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());
        }
    }

        /// <summary>
    /// △--戰鬥結束傷害值確認log-- △
    /// 傳入:N_BattleLog 回傳:沒有回傳值
    /// 呼叫:沒有人呼叫
    /// </summary>
    /// <param name="iLog"></param>
    public void Send_BattleLog(N_BattleLog iLog)
    {
        if (!isConnect || !isLoginCanBeSend())
        {
            return;
        }
        List<Byte> m_SendBytes = new List<byte>();
        string iJsonStr = string.Empty;
        string iSendStr = string.Empty;
        // Unlike the other logs, the whole N_BattleLog object is serialized. ServerInfo and the
        // BattleLog string therefore travel nested in a single 980204 packet, with no follow-up
        // packets.
        iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iLog);
        iSendStr = string.Format("server id : {0} player id : {1} action id : 980204 data : {2}",
            Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, iJsonStr);
        m_SendBytes = new List<byte>();
        m_SendBytes.AddRange(System.Text.Encoding.UTF8.GetBytes(iSendStr));
        m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());
    }

      /// <summary>
    /// △-- PVE STAGE Success--△
    /// 進行戰鬥test角色選角資訊 //
    /// 傳入:PVESuccessLog 回傳:沒有回傳值
    /// 被呼叫:
    /// </summary>
    /// <param name="iPVESuccessLog"></param>
    public void Send_PVE_Boss_SuccessLogPacket(PVESuccessLog iPVESuccessLog)
    {
        if (!isConnect || !isLoginCanBeSend())
        {
            return;
        }

        // 戰鬥test角色選角資訊 //
        // 傳送封包
        string iJsonStr = "";
        // Totals go first under 980101, then one 980102 packet per role entry; each sent line is
        // also written to the Unity log.
        iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iPVESuccessLog.PVESuccess_TotalSkillUsage);
        string iSendStr = string.Format("server id : {0} player id : {1} action id : {2} data : {3}",
            Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, "980101", iJsonStr);

        List<byte> m_SendBytes = new List<byte>();
        m_SendBytes.AddRange(System.Text.Encoding.ASCII.GetBytes(iSendStr));
        m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());
        Debug.Log(iSendStr);

        foreach(PVE_SkillUsage_ByRole iData in iPVESuccessLog.PVESuccess_SkillUsage_ByRoleList)
        {
            // action id : 980101:主角色總使用次數
            // action id : 980102:伺服器 Success時角色＿角色的技能使用數量統計記錄 (玩家陣容4角色 - Array統計)
            iJsonStr = Newtonsoft.Json.JsonConvert.SerializeObject(iData);
            iSendStr = string.Format("server id : {0} player id : {1} action id : {2} data : {3}",
                Singleton<GameProgressModule>.Ins.LastLoginGameServerID, Singleton<PlayerModule>.Ins.playerID, "980102", iJsonStr);

             m_SendBytes = new List<byte>();
            m_SendBytes.AddRange(System.Text.Encoding.ASCII.GetBytes(iSendStr));
            m_TeldatiaUdpClient.SendPacket(m_SendBytes.ToArray());
            Debug.Log(iSendStr);
        }
    }



    /// <summary>
    /// △--CloseSocket--△
    /// 程式關閉或其他狀況會呼叫到
    /// 沒有傳入參數 回傳:沒有回傳值
    /// 呼叫:App結束時會被呼叫(不得已狀況時)
    /// </summary>
    public void CloseSocket()
    {
        Debug.Log("UDP CloseSocket");
        // When Connect was never called this only logs; after closing, the field still holds the
        // client object.
        if (m_TeldatiaUdpClient != null)
        {
            m_TeldatiaUdpClient.CloseSocket();
        }
    }

    /// <summary>
    /// △--APP被關閉時會自動呼叫--
    /// </summary>
    void OnDestroy()
    {
        // Ties the client's lifetime to this component by closing it whenever the component is
        // destroyed.
        CloseSocket();
    }
}

public class PVE_FailLog
{
    /// <summary>
    /// Serialized on its own as the data of the 980201 packet.
    /// </summary>
    public PVE_FailKind PVE_FailKind;
    /// <summary>
    /// Send_PVE_Boss_FailLogPacket sends one entry per 980202 packet. Because the list starts empty
    /// rather than null, that loop simply sends nothing when no roles were added.
    /// </summary>
    public List<PVE_SkillUsage_ByRole> PVESuccess_SkillUsage_ByRoleList = new List<PVE_SkillUsage_ByRole>();
}

public class PVESuccessLog
{
    // action id : 980101 - PVE勝利時的技能使用總數記錄
    public PVESuccess_TotalSkillUsage PVESuccess_TotalSkillUsage;
    // 980102 - PVE勝利時各角色的技能使用記錄
    public List<PVE_SkillUsage_ByRole> PVESuccess_SkillUsage_ByRoleList = new List<PVE_SkillUsage_ByRole>();
}

/// <summary>
/// // PVE Fail ,980201
/// </summary>
public class PVE_FailKind
{
    // 關卡ID
    public int SectionId;
    // 0 = 玩家先死,1 = 玩家battle 300 秒
    public int FailType;
}

/// <summary>
/// // PVE Success ,980101
/// </summary>
public class PVESuccess_TotalSkillUsage
{
    // 關卡ID
    public int SectionId;
    // 主動技發動總次數
    public int ActiveSkillsCount;
    // 大招發動總次數
    public int UltraSkillCount;
}

/// <summary>
/// // PVE Success,980102
/// </summary>
public class PVE_SkillUsage_ByRole
{
    // 關卡ID
    public int SectionId;
    // 角色ID
    public int RoleId;
    // 角色 主動技發動總次數
    public int ActiveSkillsCount;
    // 角色 大招發動總次數
    public int UltraSkillCount;
}


/// <summary>
/// Holds the position and UI names of a clicked button; the string fields start empty rather than
/// null.
/// </summary>
public class ClickLog
{
    public float PosX;
    public float PosY;
    public string UIviewName = string.Empty;
    public string BtnObjName = string.Empty;
}


/// <summary>
/// Serialized on its own as the 980203 header by Send_RoleInfoCheckLog, and nested inside the
/// 980204 payload by Send_BattleLog.
/// </summary>
public class N_BaseServerInfo
{
    // 關卡_ID
    public int SectionID;
    // 戰鬥流水號
    public int BattleToken;
    // 本場戰鬥時間
    public int BattleTime;
    // 戰鬥類型 [BattleType]
    public string BattleType;
}

/// <summary>
/// Each non-null instance becomes one 980205 packet, serialized together with its equipment list,
/// skill levels and totals. Lanrerel_Equips, SkillInfo and ValueInfo stay null unless set, and
/// Json.NET writes null for them by default.
/// </summary>
public class N_BaseRoleInfo
{
    // 戰鬥流水號
    public int Token;
    // 角色ID
    public int RoleInfoID;
    // 角色等級
    public int Level;
    // 角色星等
    public int Star;
    // 角色品質
    public int Quality;
    // 成功戰鬥日誌_角色資訊 配戴的裝備，欄位: [Lanrerel_Equips]
    public List<N_BaseEquipInfo> Lanrerel_Equips;
    // 玩家Role技能等級狀態
    public N_SkillInfo SkillInfo;
    // 角色戰鬥Total數值
    public N_TotalValueInfo ValueInfo;

}

/// <summary>
/// 裝備
/// </summary>
public class N_BaseEquipInfo
{
    // 裝備ID
    public int EquipID;
    // 裝備等級
    public int Level;
    // 裝備星等
    public int Star;
}

public class N_SkillInfo
{
    // 主動技能等級 1~
    public int ActiveSkillLv;
    // 技輪技能等級 1~
    public int LoopSkillLv;
    // 覺醒技能等級 1~
    public int AwakeSkillLv;
    // 被動技能1等級 1~
    public int Passive1_Lv;
    // 被動技能2等級 1~
    public int Passive2_Lv;
}

public class N_TotalValueInfo
{
    // 總攻 DPS
    public int TotalDmg;
    // 總血 HP
    public int TotalTank;
    // 總補 HPs
    public int TotalHeal;
}

public class N_CheckRoleInfo
{
    // 關卡_ID
    public N_BaseServerInfo ServerInfo = new N_BaseServerInfo();

    /// <summary>
    /// Starts empty; null entries are allowed and are skipped when sending.
    /// </summary>
    public List<N_BaseRoleInfo> RoleInfos = new List<N_BaseRoleInfo>();

}

public class N_BattleLog
{
    // 關卡_ID
    public N_BaseServerInfo ServerInfo = new N_BaseServerInfo();

    /// <summary>
    /// Sent as a JSON string value inside the 980204 payload, so any JSON it holds arrives escaped
    /// rather than nested.
    /// </summary>
    public string  BattleLog = string.Empty;

}

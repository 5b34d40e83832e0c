/*
 * Tracks which game systems are unlocked, keyed by system id. Awake seeds every entry from the
 * settings table, marking as open those with no stage limit and an unlock level of 0.
 * InitOpenSysList then asks the server for opened ids and AddOpenSystem marks them open; nothing
 * here ever closes a system. IsSystemOpen answers lookups and can show a hint explaining the
 * unlock requirement. A separate public action list is stepped through one action per
 * ShowOpenSystemAction call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using com.teldatia.game.protobuf;


public class SystemOpenModule : DataModuleBase
{
    /// <summary>
    /// One entry per system: its open flag, its settings row, and its id (-1 until filled from the
    /// row).
    /// </summary>
    public class OpenIDMember
    {
        public bool IsOpen;
        public SystemIDData OpenData;
        public int SystemID = -1;
    }

    //系統解鎖
    private Dictionary<eSystemIDData, OpenIDMember> mSystemOpenDatas = new Dictionary<eSystemIDData, OpenIDMember>();

    /// <summary>
    /// Index of the next action to run in OpenSystemActionList, advanced by ShowOpenSystemAction.
    /// </summary>
    public int OpenSystemActionListOrder;
    public List<Action> OpenSystemActionList = new List<Action>();

    #region Module override events
    
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    #endregion

    /// <summary>
    /// Rebuilds the dictionary from scratch. A repeated systemID in the settings rows makes
    /// Dictionary.Add throw, and null rows are skipped.
    /// </summary>
    private void Awake()
    {
        mSystemOpenDatas = new Dictionary<eSystemIDData, OpenIDMember>();
        //解鎖系統等級 , 預設是0
        List<SystemIDData> mSysIDDatas = Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>();
        string DebugAwake = string.Empty;
        foreach (SystemIDData iData in mSysIDDatas)
        {
            if (iData == null) continue;
            OpenIDMember iMemWaitOpen = new OpenIDMember();
            // Open by default only when there is neither a stage limit nor a level requirement.
            iMemWaitOpen.IsOpen = iData.openSystemLimit == null && iData.systemUnlockPlayerLv == 0;

            iMemWaitOpen.OpenData = iData;
            iMemWaitOpen.SystemID = iData.systemID;

            mSystemOpenDatas.Add((eSystemIDData)iMemWaitOpen.SystemID, iMemWaitOpen);

            if (iMemWaitOpen.IsOpen)
                DebugAwake += iMemWaitOpen.OpenData.systemName + " : ";
        }

        Debug.Log("預設開放系統~!! 為 " + DebugAwake);
    }


    /// <summary>
    /// Builds a new list on each call, but it holds the same OpenIDMember objects, so changing
    /// IsOpen on them changes module state.
    /// </summary>
    public List<OpenIDMember> GetSystemOpenList()
    {
        List<OpenIDMember> aMembers = new List<OpenIDMember>();

        if (mSystemOpenDatas == null) return aMembers;

        foreach (var item in mSystemOpenDatas)
        {
            if (item.Value == null) continue;
            aMembers.Add(item.Value);
        }

        return aMembers;
    }


    //開啟指定的系統
    public void AddOpenSystem(List<int> iaddSys)
    {
        foreach (int sysIDOpen in iaddSys)
        {
            // Ids without a settings row are logged and skipped, so one bad id does not stop the
            // rest.
            if (!mSystemOpenDatas.ContainsKey((eSystemIDData)sysIDOpen))
            {
                Debug.LogError("不存在的系統請檢察~!! : " + (eSystemIDData)sysIDOpen);
                continue;
            }

            mSystemOpenDatas[(eSystemIDData)sysIDOpen].IsOpen = true;
        }
    }


    //系統開啟列表
    public void InitOpenSysList(Action iCallBack)
    {
        GetOpenSystemIDPacket GetOpenSystemIDPacket = new GetOpenSystemIDPacket();
        Singleton<NetWorkModule>.Ins.SendPacket(GetOpenSystemIDPacket,
        res =>
        {
            // Marks the server's ids open before running the callback.
            AddOpenSystem(res.GetOpenSystemIDRes.SystemID);
            iCallBack();

        }, false);
    }


    /// <summary>
    /// 檢查指定系統是否已開放
    /// </summary>
    public bool IsSystemOpen(eSystemIDData iType, bool iNeedMsg = false)
    {
        // Vip is always reported open, without a dictionary lookup or hint.
        if (iType == eSystemIDData.Vip) // 開放
            return true;

        if (!mSystemOpenDatas.ContainsKey(iType))
        {
            Debug.LogError("不存在的系統請檢察~!! : " + iType);
            return false;
        }

        OpenIDMember iMember = mSystemOpenDatas[iType];

        // The hint is built only for a locked system when the caller asks for it.
        if (iNeedMsg && !iMember.IsOpen)
        {
            string mMsg = string.Empty;

            //章節或關卡 解鎖限制
            if (iMember.OpenData.openSystemLimit != null)
            {

                mMsg = RPSUtility.Logic.GetGameTxt(eGameText.DialogSentence.msg_stage_not_enought_open, new object[] { iMember.OpenData.openSystemLimit.sectionName });
            }
            // When both limits apply, the stage and level messages are joined with a newline.
            // Example: a section limit plus a level-10 requirement gives two lines.
            if (iMember.OpenData.systemUnlockPlayerLv > 0)
            {
                if (!String.IsNullOrEmpty(mMsg))
                    mMsg += "\n";

                mMsg += RPSUtility.Logic.GetGameTxt(eGameText.DialogSentence.msg_lv_not_enought_open, new object[] { iMember.OpenData.systemUnlockPlayerLv.ToString() });
            }

            Singleton<HintViewModule>.Ins.ShowText(mMsg);
        }

        return iMember.IsOpen;
    }


    public SystemIDData GetSystemIDData(eSystemIDData iID)
    {
        SystemIDData mID = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, (int)iID);
        if (mID == null) { Debug.LogError("找不到該系統資料 : " + iID); return mID; }

        return mID;
    }

    public string GetSystemIDName(eSystemIDData iID)
    {
        SystemIDData mSysID = GetSystemIDData(iID);
        if (mSysID == null) { Debug.LogError("找不到該系統資料 : " + iID); return string.Empty; }

        return mSysID.systemName;
    }


    /// <summary>
    /// The out value is true when the system is open. Returns true when the
    /// system is locked but the player level already meets the table level, meaning the client is
    /// waiting for the server to unlock it.
    /// </summary>
    public bool IsDirectLockByServer(eSystemIDData ieSystemIDData, out bool iOut_IsOpen)
    {
        iOut_IsOpen = IsSystemOpen(ieSystemIDData, false);

        // Short-circuit evaluation means the table row is read only when the system is locked.
        // Example: a player at level 15 against an unlock level of 10 on a locked system returns
        // true.
        return (!iOut_IsOpen
            && Singleton<PlayerModule>.Ins.lv >= GetSystemIDData(ieSystemIDData).systemUnlockPlayerLv); // client已達到開啟條件, 但未收到server開啟指令
    }


    public List<int> GetOpenBannerSystemIdList(List<int> OpenSystemIDs)
    {
        List<int> bannerList = new List<int>();

        foreach (int id in OpenSystemIDs)
        {
            var sysIdData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, id);
            // Keeps only ids whose banner field is not "-1", in input order.
            if (sysIdData.banner != "-1")
                bannerList.Add(id);
        }

        return bannerList;
    }

    /// <summary>
    /// Each call runs one action and advances the index. The call after the last action clears the
    /// list and resets the index. Example: with two actions, calls one and two run them and call
    /// three clears.
    /// </summary>
    public void ShowOpenSystemAction()
    {
        if (OpenSystemActionList != null && OpenSystemActionList.Count > 0)
        {
            if (OpenSystemActionList.Count > OpenSystemActionListOrder)
            {
                OpenSystemActionList[OpenSystemActionListOrder]();
                OpenSystemActionListOrder += 1;
            }
            else
            {
                OpenSystemActionList.Clear();
                OpenSystemActionListOrder = 0;
            }
        }
    }
}

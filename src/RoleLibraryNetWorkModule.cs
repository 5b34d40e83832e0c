/// ------ 需求 ------
/// <組合 (卡片)圖鑑領取資訊> 給人物管理的「羈絆」畫面使用的
/// 發送 RootPacket.GetRoleLibRewardPacket 取得資訊
/// sender: 圖鑑獎勵項目,點下去傳送獎勵編號
/// Responder: 類似道具觸發獎勵結果,用 Item 顯示獲得的道具數量

using com.teldatia.game.protobuf;
using static RPSUtility;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps two reward tracks built in Start: setting type 1 measured against the summed star levels
/// of all roles, and type 2 against their summed power.
/// </summary>
public class RoleLibraryNetWorkModule : DataModuleBase
{
    /// <summary> 角色回傳狀態 </summary>
    enum eResErrCode
    {
        None = -1,
        Success = 0,
        /// <summary>非法數據（本人數據錯誤）</summary>
        Error_Data = 1,
        HaveBeen_Received = 2,
        Error_Qualification = 3
    }

    RoleMainModule m_roleModule;
    LibraryType m_recordTpye_Star;
    LibraryType m_recordTpye_Power;
    GetObjClass m_getObj;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// Passes each response on to the callback as a RootPacket; the virtual-packet flag goes
    /// through unchanged.
    /// </summary>
    void SendPacket<T>(T iPacket, Action<RootPacket> iCallBackResponse, bool iIsUseVirtualPacket = false)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (RootPacket iResRootPacket) =>
        {
            iCallBackResponse(iResRootPacket);
        }, iIsUseVirtualPacket);
    }

    #region 初始設定

    void Start()
    {
        m_roleModule = Singleton<RoleMainModule>.Ins;
        // Start has to run before SetLoginInitial, IsRedDot or any request, because all of them
        // read these fields.
        m_recordTpye_Star = CreateLibraryType(1);
        m_recordTpye_Power = CreateLibraryType(2);
    }

    RoleLibraryRewardData GetRewardSetting(int iLibraryRewardID)
    {
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<RoleLibraryRewardData>(ExcelEnum.RoleLibraryRewardData.libraryID, iLibraryRewardID);
    }

    LibraryType CreateLibraryType(int iLibrarySettingType)
    {
        LibraryType lt = new LibraryType();
        lt.List_Record = ToLibraryRecord(Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<RoleLibraryRewardData>>(ExcelEnum.RoleLibraryRewardData.libraryType, iLibrarySettingType));
        return lt;
    }

    List<LibraryRecord> ToLibraryRecord(List<RoleLibraryRewardData> iList_LibraryRewardData)
    {
        List<LibraryRecord> result = new List<LibraryRecord>(iList_LibraryRewardData.Count);
        foreach (RoleLibraryRewardData item in iList_LibraryRewardData)
        {
            // Rows without a libraryreward are skipped, so a track can hold fewer records than its
            // setting rows.
            if (item.libraryreward != null)
            {
                result.Add(new LibraryRecord(item));
            }
        }
        return result;
    }
    #endregion
    /// <summary>登入使設置已被領取的資訊</summary>
    public void SetLoginInitial(List<int> iList_AccumulateRewardId)
    {
        foreach (int item in iList_AccumulateRewardId)
        {
            // Marks the setting row of each claimed reward ID as received before both tracks are
            // re-sorted.
            GetRewardSetting(item).SetReceived();
        }
        SortRecord_SetNextTrarget(m_recordTpye_Star);
        SortRecord_SetNextTrarget(m_recordTpye_Power);
    }

    /** local 流程 | 只要 request 表項完成後作一下重刷 CurrentDataAccumulateReward 的功能就可以了	*/
    /// <summary> 取得此次會確認是否要要改紅點的資訊 (若是有變化) </summary>
    public void SortRecord_SetNextTrarget(LibraryType iLibraryType)
    {
        // After sorting, Find below returns the unreceived record with the lowest library ID; e.g.
        // IDs 1 (count 10, received), 2 (count 20) and 3 (count 30) sort as 2, 3, 1, giving target
        // 20.
        iLibraryType.List_Record.Sort();
        iLibraryType.SetTargetValue(GetNextRequestValue(iLibraryType.List_Record));
    }

    /// <summary> 取得下一個有機會被請求的數值(若都被請求過時,會是 int.MaxValue) </summary>
    int GetNextRequestValue(List<LibraryRecord> iList_Record)
    {
        LibraryRecord resultRecord = iList_Record.Find((LibraryRecord iRecord) => { return iRecord.IsReceived() == false; });
        if (resultRecord != null)
        {
            return resultRecord.GetTargetValue();
        }
        return int.MaxValue;
    }

    /// <summary> 是否要顯示紅點 </summary>
    public bool IsRedDot()
    {
        // Totals are recomputed from every role on each call; e.g. stars 3 and 4 with power 100
        // and 250 give totals 7 and 350.
        int cacheStarLv = 0;
        int cachePower = 0;
        List<RoleMain> cacheRoleList = m_roleModule.GetAllRole();
        foreach (RoleMain item in cacheRoleList)
        {
            cacheStarLv += item.StarLv;
            cachePower += item.RolePower;
        }
        m_recordTpye_Star.SetCurrentValue(cacheStarLv);
        m_recordTpye_Power.SetCurrentValue(cachePower);

        return m_recordTpye_Star.IsRedDot() || m_recordTpye_Power.IsRedDot();
    }

    /// <summary> 請求單一項累積獎勵 </summary>
    public void Request_AccumulateReward(LibraryRecord iRecord, Action<GetObjClass> iSuccessEvent)
    {
        RoleLibraryRewardData _setting = iRecord.ToSetting();
        SendPacket(new GetRoleLibRewardPacket()
        {
            reward_id = _setting.libraryID
        }, (RootPacket iRootPacket) =>
        {
            GetRoleLibRewardRes iRes = iRootPacket.GetRoleLibRewardRes;
            if (iRes.errorCode == (int)eResErrCode.Success)
            {
                _setting.SetReceived();
                // The callback receives the difference returned when the granted objects are
                // applied to the data modules.
                iSuccessEvent(Logic.SetToDataModule_ReturnDiff(iRes.getList.GetObjClassMany_to_One()));
            }
            else
            {
                // 客戶端資料和伺服端資料不同時,以服務端為主
                m_recordTpye_Star.SetCurrentValue(iRes.total_star);
                m_recordTpye_Power.SetCurrentValue(iRes.total_fighting);

                // The cases match the negated codes -1 to -3, and each case only breaks, so every
                // failure ends the same way below.
                switch (iRes.errorCode)
                {
                    /** 非法數據（本人數據錯誤）,有可能是連封包都沒有就直接呼叫這個方法 */
                    case -(int)eResErrCode.Error_Data:
                        break;
                    /** 條件達標,但已經領取過了 */
                    case -(int)eResErrCode.HaveBeen_Received:
                        break;
                    /** 未達成領取條件 */
                    case -(int)eResErrCode.Error_Qualification:
                        break;
                }
                // Adding an empty handler keeps the call below from throwing when the caller
                // passed null; a real caller still gets null, which CheckIsRequestRecord treats as
                // a failure.
                iSuccessEvent += (GetObjClass iGetGobj) => { };
                iSuccessEvent(null);
            }
        });

    }
    public void Request_OneKeyToRecevieReward(LibraryType iLibraryType, Action iSuccessEvent)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Queue<LibraryRecord> cacheQue_RequestRecord = new Queue<LibraryRecord>(5);
        foreach (LibraryRecord item in iLibraryType.List_Record)
        {
            // Picks every unreceived record whose target is at most the track's current total, in
            // the list's current order, so IsRedDot should have set that total first.
            if (item.IsCanRequest(iLibraryType.CurrentValue))
            {
                cacheQue_RequestRecord.Enqueue(item);
            }
        }

        // A fresh accumulator for this batch; each successful grant is merged into it and the
        // completion callback shows it.
        m_getObj = new GetObjClass();

        CheckIsRequestRecord(cacheQue_RequestRecord, () =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(m_getObj);
            // Re-sorting moves newly received records behind the unreceived ones and recomputes
            // the next target.
            SortRecord_SetNextTrarget(iLibraryType);
            iSuccessEvent();
        });
    }

    /// <summary>
    /// Sends one request at a time, starting the next only inside the previous response's callback.
    /// A null result clears the queue so the remaining records are skipped, and the completion
    /// action still runs.
    /// </summary>
    void CheckIsRequestRecord(Queue<LibraryRecord> iQue_RequestRecord, Action iRequestOverAndSuccessEvent)
    {
        if (iQue_RequestRecord.Count > 0)
        {
            Request_AccumulateReward(iQue_RequestRecord.Dequeue(), (GetObjClass iGetObj) =>
            {
                if (iGetObj != null)
                {
                    m_getObj.GetObjClass_Merge(iGetObj);
                }
                else
                {
                    iQue_RequestRecord.Clear();
                }
                CheckIsRequestRecord(iQue_RequestRecord, iRequestOverAndSuccessEvent);
            });
        }
        else if (iRequestOverAndSuccessEvent != null)
        {
            iRequestOverAndSuccessEvent();
        }
    }

    #region toString

    /// <summary> 取得以星數為主的圖鑑紀錄 </summary>
    public LibraryType ToRecrodType_Star()
    {
        return m_recordTpye_Star;
    }

    /// <summary> 取得以力量值為主的圖鑑紀錄 </summary>
    public LibraryType ToRecrodType_Power()
    {
        return m_recordTpye_Power;
    }
    #endregion
}

 /*
  * Loads, caches and claims the deposit and consumption reward activities from the server.
  * GetNewIAPDepositDataList walks each activity type in order: it fetches the player's progress
  * through GetSendPacketNewIAPDepositDataList and RequestNewIAPGetReceiveStatePacket, then the
  * mission table through RequestNewIAPDepositMissionClassData, and waits for each reply before
  * sending the next. The two public lists and the end time form the shared cache. The Check
  * methods compare mission goals with the current amount and the claimed IDs in that cache.
  * RequestNewIAPReceiveGiftPacket claims a reward and records its ID, so later checks see it as
  * taken.
  */
 using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;


/// <summary>
/// 功        能：新版儲值系統 Data
/// 创        建：2015/9/17
/// 架        構：1. Override DataModuleBase 之類別 (3/3)
/// </summary>

public class NewIAPModule : DataModuleBase
{
    /// <summary>
    /// Error codes of the claim reply read in RequestNewIAPReceiveGiftPacket; eGetResData holds the
    /// subset used by the state reply.
    /// </summary>
    private enum eGetReceiveData
    { 
        complete = 0,
        typeError = -1,
        limit = -2,
        receive = -3,
        noInActivity = -4,
    }
    private enum eGetResData
    {
        complete = 0,
        typeError = -1,
        noInActivity = -4,
    }

    //※Data
    public List<NewIAPDepositData> NewIAPDepositDataList = new List<NewIAPDepositData>(); 
    /// <summary>
    /// Mission rows for all types share one list and are told apart by their action value, which
    /// GetNewIAPSettingsData filters on.
    /// </summary>
    public List<DepositMissionClass> NewIAPDepositMissionClassDataList = new List<DepositMissionClass>();

    //※Other
    private DateTime m_date_EndTime; 

    // |====================1. Override DataModuleBase 之類別 (3/3) =====================|

    public override void OnDataModuleMessage(params object[] iObjects)
    { }
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    { }


    // |====================== 2. 邏輯設計 =====================|
    /// <summary>
    /// 清除暫存
    /// </summary>
    public void SetNewIAPDepositDataListClear()
    {
        // Emptying both caches makes the next GetSendPacketNewIAPDepositDataList call ask the
        // server again, because it only sends when no data for the type is cached.
        NewIAPDepositDataList.Clear();
        NewIAPDepositMissionClassDataList.Clear();
    }


    /// <summary>
    /// 檢查新人儲值區鈕狀態
    /// </summary>
    /// <returns></returns>
    public bool Get_NewPlayerDepositState()
    {
        bool IsExistBtn = Singleton<PlayerModule>.Ins.CheckNewPlayerActivityHomePageBtnCloseIDExist((int) eNewPlayerActivityHomePage.Deposit);

        // Shows the deposit entry only when it has not been added to the close list and at least
        // one activity's data is cached. GetTime_NewIAPOver and the noInActivity replies add it to
        // that list.
        if (!IsExistBtn && NewIAPDepositDataList != null && NewIAPDepositDataList.Count > 0)
            return true;

        return false;
    }

    /// <summary>
    /// 取得名稱(活動類型)
    /// </summary>
    /// <param name="iDepositType"></param>
    /// <returns></returns>
    public string GetNewIAPDepositName(eDepositType iDepositType)
    {
        // Types other than the two handled below return an empty name.
        string iName = string.Empty;

        SettingsModule iSettingsModule = Singleton<SettingsModule>.Ins;
        //--- Tag1(Struct) ---
        switch (iDepositType)
        {
            case eDepositType.NewIAPAccumulateDeposit: //--- SubTag1(If) ---
                iName = iSettingsModule.GetGameText(eGameText.UIPhrase.Activity.accumulate_deposit); break; 
            case eDepositType.NewIAPAccumulateConsume: //--- SubTag1(If) ---
                iName = iSettingsModule.GetGameText(eGameText.UIPhrase.Activity.accumulate_consume); break;
        } 

        return iName;
    }

    /// <summary>
    /// 取得該類型之資料
    /// </summary>
    /// <param name="iDepositType"></param>
    public NewIAPDepositData GetNewIAPDepositDataByType(eDepositType iDepositType)
    {
        return NewIAPDepositDataList.FirstOrDefault(_iData => _iData.depositType == iDepositType); 
    }

    /// <summary>
    /// 取得每個活動之設定檔
    /// </summary>
    /// <param name="iDepositType"></param>
    /// <returns></returns>
    public List<DepositMissionClass> GetNewIAPSettingsData(eDepositType iDepositType)
    {
        List<DepositMissionClass> iList = new List<DepositMissionClass>(); 

        // Copies the matches into a new list, so callers can change the result without touching
        // the cache.
        iList.AddRange(NewIAPDepositMissionClassDataList.FindAll(_ => _.action == (int)iDepositType));  

        return iList; 
    }

    /// <summary>
    /// 檢查要再項目按鈕是否該鎖住
    /// </summary>
    /// <param name="iData"></param>
    /// <param name="iID"></param>
    /// <returns></returns>
    public bool GetNewIAPDepositBtnState(NewIAPDepositData iData, int iID)
    {
        bool state = false; 

        if(iData != null)
        {
            // Returns true when iID is already among the claimed dcID entries. Null data gives
            // false.
            for(int i = 0; i < iData.dcID.Count; i++)
            {
                if (iData.dcID[i] == iID)
                    state = true;
            }
        }

        return state; 
    }

    /// <summary>
    /// 取得獎勵icon之名稱
    /// </summary>
    /// <param name="iCelebrationData"></param>
    /// <returns></returns>
    public List<OtherRewardData> GetRewardIconData(DepositMissionClass iCelebrationData)
    {
        List<OtherRewardData> data = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, iCelebrationData.rewardID, true);

        return data;
    }

    /// <summary>
    /// 取得所有儲值的紀錄
    /// </summary>
    /// <param name="iCallBack"></param>
    /// <returns></returns>
    public IEnumerator GetNewIAPDepositDataList(Action iCallBack)
    {
        // Both counters start at the same value and walk the type values up to
        // NewIAPAccumulateConsume. sended counts requests started and received counts requests
        // finished, so they are equal only when no request is in flight.
        int sended = 5;
        int received = 5;
        while (sended <= (int)eDepositType.NewIAPAccumulateConsume) 
        {
            // Holds the next send until the previous type's reply chain has finished, so the types
            // load one at a time.
            while (sended != received) { yield return null; }

            // Copies the loop value because the lambdas run after sended has been incremented;
            // capturing sended directly would make them use the next type.
            int index = sended;
            GetSendPacketNewIAPDepositDataList((eDepositType)sended, () =>
            {
                // The mission table is fetched only when none is cached for this type. In both
                // branches received is incremented exactly once, after all work for the type is
                // done.
                if (GetNewIAPSettingsData((eDepositType)index).Count > 0) { ++received; return; }
                RequestNewIAPDepositMissionClassData((eDepositType)index, () =>
                {
                    ++received;
                });
                

            }, () =>
            {
                // The close path, taken when the server rejects the request, also counts as
                // finished, so the coroutine does not wait forever.
                ++received;
            });

            ++sended;
        }

        // Waits for the last type's reply before calling back.
        while (sended != received) { yield return null; }

        if (iCallBack != null) { iCallBack(); }
    }

    /// <summary>
    /// 儲值收取項目發送封包
    /// </summary>
    /// <param name="iDepositType"></param>
    public void GetSendPacketNewIAPDepositDataList(eDepositType iDepositType, Action iCallBack, Action iCloseCallBack)
    {
        // Only uncached types go to the server. A cached type calls back at once, possibly
        // synchronously inside the coroutine.
        if (GetNewIAPDepositDataByType(iDepositType) == null)
        {
            // Each Add is matched by one Sub: RequestNewIAPGetReceiveStatePacket runs the update
            // callback only on success and the close callback only on failure.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add(); 

            RequestNewIAPGetReceiveStatePacket(iDepositType, () =>
            {
                if(iCallBack != null)
                    iCallBack();
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub(); 

            }, () =>
                {
                    iCloseCallBack(); 
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub(); 
                }); 
            
        }
        else
        {
            if (iCallBack != null) { iCallBack(); }
        }
    }

    /// <summary>
    /// 依照類別檢查是否有項目可以領取
    /// </summary>
    /// <param name="iDepositType"></param>
    /// <returns></returns>
    public bool CheckNewIAPCanReceiveByType(eDepositType iDepositType)
    {
        int count = 0;
        NewIAPDepositData iData = GetNewIAPDepositDataByType((eDepositType)iDepositType);

        if (iData != null)
        {
            List<DepositMissionClass> iSettingsData = GetNewIAPSettingsData((eDepositType)iDepositType); 

            for (int i = 0; i < iSettingsData.Count; i++)
            {
                // A mission is claimable when the current amount has reached its goal and its
                // dc_id is not yet claimed. For example, with nowAmount 300, goals 100, 200 and
                // 500, and the first already claimed, only the 200 mission counts, so the result
                // is true.
                if (iSettingsData[i].goalValue <= iData.nowAmount && !GetNewIAPDepositBtnState(iData, iSettingsData[i].dc_id))
                    count++;
            }
        }

        return count > 0 ? true : false;
    }

    /// <summary>
    /// 檢查所有列表是否可以領取
    /// </summary>
    /// <returns></returns>
    public bool CheckNewIAPAllListCanReceive()
    {
        int count = 0;

        // Same test as CheckNewIAPCanReceiveByType, applied to every type from
        // NewIAPAccumulateDeposit to NewIAPAccumulateConsume; uncached types are skipped.
        for (int i = (int)eDepositType.NewIAPAccumulateDeposit; i <= (int)eDepositType.NewIAPAccumulateConsume; i++)
        {
            NewIAPDepositData iData = GetNewIAPDepositDataByType((eDepositType)i);

            if (iData != null)
            {
                List<DepositMissionClass> iSettingsData = GetNewIAPSettingsData((eDepositType)i);

                for (int j = 0; j < iSettingsData.Count; j++)
                {
                    if (iSettingsData[j].goalValue <= iData.nowAmount && !GetNewIAPDepositBtnState(iData, iSettingsData[j].dc_id))
                        count++;
                }
            } 
        }

        return count > 0 ? true : false;
    }

    /// <summary>
    /// 取得活動倒數時間
    /// </summary>
    /// <returns></returns>
    public TimeSpan GetTime_NewIAPOver()
    {
        var _diffTm = m_date_EndTime - Singleton<TimeModule>.Ins.ServerTime;

        // After the end time the span is clamped to zero and the Deposit ID is appended to the
        // close list, which turns Get_NewPlayerDepositState false. Every call past the end time
        // appends it again.
        if (m_date_EndTime < Singleton<TimeModule>.Ins.ServerTime)
        {
            _diffTm = TimeSpan.Zero;
            Singleton<PlayerModule>.Ins.GetNewPlayerActivityHomePageBtnCloseIdList().Add((int)eNewPlayerActivityHomePage.Deposit);
        }

        return _diffTm;
    }

    /// <summary>
    /// 前端刷新UI
    /// </summary>
    /// <param name="iTxtGo"></param>
    public void OnUpdate_CountdownTxt(GameObject iTxtGo)
    {
        iTxtGo.SetText(GetStr_CountdownTime(GetTime_NewIAPOver())); 
    }

    /// <summary>
    /// 字串設定
    /// </summary>
    /// <param name="iTimeSpan"></param>
    /// <returns></returns>
    public string GetStr_CountdownTime(TimeSpan iTimeSpan)
    {
        return string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.CeremonyUI.countdownTime_format), iTimeSpan.Days, iTimeSpan.Hours, iTimeSpan.Minutes, iTimeSpan.Seconds);
    }

    public string GetStr_CountdownTime_Home(TimeSpan iTimeSpan)
    {
        string dicStr = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Iap.newIapTip), iTimeSpan.Days);
        // With one day or more only the day count is shown. For example, 2 days 3 hours shows 2,
        // while 0 days 5 hours falls through to the hours, minutes and seconds format.
        if (iTimeSpan.Days <= 0)
        {
            dicStr = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.formt_countdown_time), iTimeSpan.Hours, iTimeSpan.Minutes, iTimeSpan.Seconds);
        }
        return dicStr;
    }

    /// <summary>
    /// 取得儲值項目之可領狀態
    /// </summary>
    /// <param name="iDepositType"></param>
    public void RequestNewIAPGetReceiveStatePacket(eDepositType iDepositType, Action iUpdateUICallBack, Action iCloseLoadingCallBack = null) 
    {
        var packet = new NewIAPGetReceiveStatePacket
        {
            actionType = (int)iDepositType
        };
        Singleton<NetWorkModule>.Ins.SendPacket(packet, (iResPacket) =>
        {
            int iErrorCode =  iResPacket.NewIAPGetReceiveStateRes.errorCode;
            SettingsModule iSetTings = Singleton<SettingsModule>.Ins;

            //0為正常回應, -1為type異常, -4為無法領取或已經關閉
            if (iErrorCode == (int)NewIAPModule.eGetResData.complete)
            {
                // The end time is one field shared by all types, so each successful reply
                // overwrites it and the last one wins.
                m_date_EndTime = Utility.ServerLongToDateTime(iResPacket.NewIAPGetReceiveStateRes.endTime); 
                // Caching the entry here is what makes later GetSendPacketNewIAPDepositDataList
                // calls skip the server for this type.
                NewIAPDepositDataList.Add(new NewIAPDepositData(iDepositType, iResPacket.NewIAPGetReceiveStateRes.nowAmount, iResPacket.NewIAPGetReceiveStateRes.dcID, GetNewIAPDepositName(iDepositType)));
                
                iUpdateUICallBack(); 
            }
            else if (iErrorCode == (int)NewIAPModule.eGetResData.typeError)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iSetTings.GetGameText(eGameText.DialogSentence.title_system), iSetTings.GetGameText(eGameText.DialogSentence.message_no_activity_type), null);
            }
            else if (iErrorCode == (int)NewIAPModule.eGetResData.noInActivity)
            {
                // The dialog and the close-list update happen only while the NewIAP view exists;
                // otherwise only a warning is logged.
                if(UnityEngine.Object.FindObjectOfType<NewIAP_UIView>() != null)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iSetTings.GetGameText(eGameText.DialogSentence.title_system), iSetTings.GetGameText(eGameText.DialogSentence.message_activity_close), null);
                    Singleton<PlayerModule>.Ins.GetNewPlayerActivityHomePageBtnCloseIdList().Add((int)eNewPlayerActivityHomePage.Deposit);
                }
                else
                {
                    Debug.LogWarning("=====新手返利未開放======"); 
                }
            }
            else
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)iErrorCode);

            // The close callback runs for every non-success code, including ones passed to
            // UniversalErrorCode.
            if (iCloseLoadingCallBack != null && iErrorCode != (int)NewIAPModule.eGetResData.complete)
                iCloseLoadingCallBack(); 
            
        },false);
    }

    /// <summary>
    /// 儲值系統項目收取
    /// </summary>
    /// <param name="iDepositType"></param>
    /// <param name="iID"></param>
    public void RequestNewIAPReceiveGiftPacket(eDepositType iDepositType, int iID, Action iUpdateUICallBack, Action iCloseLoadingCallBack = null) 
    {
        var packet = new ReceiveGiftPacket
        {
            dcID = iID
        };
        Singleton<NetWorkModule>.Ins.SendPacket(packet, (iResPacket) =>
        {
            int iErrorCode = iResPacket.ReceiveGiftRes.errorCode;
            SettingsModule iSetTings = Singleton<SettingsModule>.Ins;

            //0為正常回應, -1為type異常, -2為已達領取上限, -3為已領取, -4為不在活動時間
            if (iErrorCode == (int)NewIAPModule.eGetReceiveData.complete)
            {
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.ReceiveGiftRes.getList), true, null, null, GlobalUIModule.eCongratutualType.CongratutualGet, false, string.Empty, false);

                // Requires cached data for the type, because the result is dereferenced directly.
                // Adding the claimed ID makes GetNewIAPDepositBtnState report the item as taken,
                // with no refetch.
                GetNewIAPDepositDataByType(iDepositType).dcID.Add(iID);
                iUpdateUICallBack();  
            }
            else if (iErrorCode == (int)NewIAPModule.eGetReceiveData.typeError)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iSetTings.GetGameText(eGameText.DialogSentence.title_system), iSetTings.GetGameText(eGameText.DialogSentence.message_no_activity_number), null);
            }
            else if (iErrorCode == (int)NewIAPModule.eGetReceiveData.limit)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iSetTings.GetGameText(eGameText.DialogSentence.title_system), iSetTings.GetGameText(eGameText.DialogSentence.message_no_get_limit), null);
            }
            else if (iErrorCode == (int)NewIAPModule.eGetReceiveData.receive)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iSetTings.GetGameText(eGameText.DialogSentence.title_system), iSetTings.GetGameText(eGameText.UIPhrase.Deposit.Is_Receive), null);
            }
            else if (iErrorCode == (int)NewIAPModule.eGetReceiveData.noInActivity)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(iSetTings.GetGameText(eGameText.DialogSentence.title_system), iSetTings.GetGameText(eGameText.DialogSentence.message_not_in_time), null);
                // Out-of-time replies also hide the deposit entry, the same way an expired
                // countdown does.
                Singleton<PlayerModule>.Ins.GetNewPlayerActivityHomePageBtnCloseIdList().Add((int)eNewPlayerActivityHomePage.Deposit);
            }
            else
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)iErrorCode);

            if (iCloseLoadingCallBack != null && iErrorCode != (int)NewIAPModule.eGetReceiveData.complete)
                iCloseLoadingCallBack(); 

        }, false); 
    }

    /// <summary>
    /// 取得新活動設定檔
    /// </summary>
    /// <param name="iDepositType"></param>
    public void RequestNewIAPDepositMissionClassData(eDepositType iDepositType, Action iCallBack) 
    {
        // Unlike the state request, this has no failure branch, so the matching Sub runs only when
        // the reply arrives.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add(); 
        var packet = new GetListPacket
        {
            actionType = (int)iDepositType
        };

        Singleton<NetWorkModule>.Ins.SendPacket(packet, ( iResPacket ) =>
        {
            // Appends without de-duplicating. GetNewIAPDepositDataList avoids duplicates by
            // requesting only when the type has no rows yet.
            NewIAPDepositMissionClassDataList.AddRange(iResPacket.GetListRes.missionList);
            iCallBack(); 

            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub(); 

        }, false);
    }

}

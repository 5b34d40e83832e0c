/*
 * Keeps client-side state for the deposit and consume reward activities. DepositDataList holds,
 * per activity type, the server's current amount and the mission IDs already claimed;
 * DepositMissionClassDataList holds the missions themselves, tagged by server action code.
 * GetDepositDataList walks the activity types one at a time, fetching each type's data and then
 * its missions before moving on. A mission counts as claimable when its goalValue is at most
 * nowAmount and its dc_id is not yet in dcID. A successful claim appends the ID locally, so the
 * checks update without refetching.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class DepositModule : DataModuleBase
{
    //=====================================//
    //回傳參數
    private enum eGetReceiveData
    {
        complete = 0,                                                    //0：回傳OK
        typeError = -1,                                                    //-1：actiontype錯誤
        limit = -2,                                                    //-2：超過可領取上限
        receive = -3,                                                    //-3：此領取編號已領取過
        noInActivity = -4,                                                    //-4：不在活動期間內
    }
    /// <summary>
    /// The state query handles only the OK, type and out-of-period codes; the limit and
    /// already-claimed codes belong to the claim reply above.
    /// </summary>
    private enum eGetResData
    {
        complete = 0,                                                    //回傳OK
        typeError = -1,                                                    //-1：actiontype錯誤
        noInActivity = -4,                                                    //-4：不在活動期間內
    }
    //=====================================//
    private enum eActivityNumer
    {
        /// <summary>
        /// Server action codes. The declaration order differs from the numeric values, and
        /// RequestDepositData and RequestDepositMissionClassData map eActivityType onto these
        /// codes.
        /// </summary>
        None = -1,
        EveryDayDeposit = 3,                                                    //每日充值
        EveryDayConsume = 4,                                                    //每日消費
        AccumulateDeposit = 1,                                                    //累積充值
        AccumulateConsume = 2,                                                    //累積消費
        MAX,
    }
    //=====================================//
    public List<DepositData> DepositDataList = new List<DepositData>();
    public List<com.teldatia.game.protobuf.DepositMissionClass> DepositMissionClassDataList = new List<com.teldatia.game.protobuf.DepositMissionClass>();

    public DepositModule() : base()
    {

    }
    //=====================================//

    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new NotImplementedException();
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// 清除GetList伺服器上的資料
    /// </summary>
    public void SetDepositDataListClear()
    {
        // Clearing both lists makes GetSendPacketDepositDataList treat every type as not yet
        // received, so it requests each one again.
        DepositDataList.Clear();
        DepositMissionClassDataList.Clear();
    }
    /// <summary>
    /// 取得每日充值的資料
    /// </summary>
    public DepositData GetDepositDataByType(eActivityType iDepositType)
    {
        // Returns the first entry of the type, or null if none was fetched. RequestDepositData
        // appends without removing, so an earlier entry wins over a later duplicate.
        return DepositDataList.FirstOrDefault(_iData => _iData.activityType == iDepositType);
    }
    /// <summary>
    /// 取得按鈕狀態
    /// </summary>
    public bool GetDepositBtnState(DepositData iData, int iID)
    {
        // True means the mission ID is already in the type's claimed list, and null data yields
        // false. The loop does not stop at a match, so duplicate IDs change nothing.
        bool t_Return = false;

        if (iData != null)
        {
            foreach (var item in iData.dcID)
            {
                if (item == iID)
                {
                    t_Return = true;
                }
            }
        }

        return t_Return;
    }
    /// <summary>
    /// 取得緯度的資料
    /// </summary>
    public List<com.teldatia.game.protobuf.DepositMissionClass> GetDepositCelebrationData(eActivityType iDepositType)
    {
        // Always returns a new list, filtered by the server action code that matches the activity
        // type; any other type returns an empty list.
        List<com.teldatia.game.protobuf.DepositMissionClass> t_dList = new List<com.teldatia.game.protobuf.DepositMissionClass>();

        switch (iDepositType)
        {
            case eActivityType.EveryDayDeposit:
                t_dList.AddRange(DepositMissionClassDataList.FindAll(x => x.action == (int)eActivityNumer.EveryDayDeposit));
                break;
            case eActivityType.EveryDayConsume:
                t_dList.AddRange(DepositMissionClassDataList.FindAll(x => x.action == (int)eActivityNumer.EveryDayConsume));
                break;
            case eActivityType.AccumulateDeposit:
                t_dList.AddRange(DepositMissionClassDataList.FindAll(x => x.action == (int)eActivityNumer.AccumulateDeposit));
                break;
            case eActivityType.AccumulateConsume:
                t_dList.AddRange(DepositMissionClassDataList.FindAll(x => x.action == (int)eActivityNumer.AccumulateConsume));
                break;
        }

        return t_dList;
    }
    /// <summary>
    /// 取得活動名稱
    /// </summary>
    public string GetDepositName(eActivityType iDepositType)
    {
        // Types other than the four handled ones get an empty string.
        string t_sReturn = string.Empty;
        SettingsModule t_SettingsModule = Singleton<SettingsModule>.Ins;

        if (iDepositType == eActivityType.EveryDayDeposit)
        {
            t_sReturn = t_SettingsModule.GetGameText(eGameText.UIPhrase.Activity.everyday_deposit);
        }
        else if (iDepositType == eActivityType.EveryDayConsume)
        {
            t_sReturn = t_SettingsModule.GetGameText(eGameText.UIPhrase.Activity.everyday_consume);
        }
        else if (iDepositType == eActivityType.AccumulateDeposit)
        {
            t_sReturn = t_SettingsModule.GetGameText(eGameText.UIPhrase.Activity.accumulate_deposit);
        }
        else if (iDepositType == eActivityType.AccumulateConsume)
        {
            t_sReturn = t_SettingsModule.GetGameText(eGameText.UIPhrase.Activity.accumulate_consume);
        }

        return t_sReturn;
    }
    /// <summary>
    /// 取得icon資料
    /// </summary>
    public List<OtherRewardData> GetRewardIconData(com.teldatia.game.protobuf.DepositMissionClass iCelebrationData)
    {
        // Looks up the reward rows whose otherRewardID equals the mission's rewardID.
        return Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, iCelebrationData.rewardID, true);
    }
    /// <summary>
    /// 檢查按鈕是否可以點
    /// </summary>
    public bool CheckCanReceiveByType(eActivityType iDepositType)
    {
        // Counts missions that are reached but unclaimed. Example: nowAmount 500 with goals 300
        // (claimed), 500 and 1000 counts only the 500 mission, so the result is true. A type with
        // no fetched data returns false.
        int t_num = 0;

        DepositData t_DepositData = GetDepositDataByType(iDepositType);

        if (t_DepositData != null)
        {
            List<com.teldatia.game.protobuf.DepositMissionClass> t_dcList = GetDepositCelebrationData(iDepositType);

            for (int i = 0; i < t_dcList.Count; i++)
            {
                if (t_dcList[i].goalValue <= t_DepositData.nowAmount)
                {
                    if (GetDepositBtnState(t_DepositData, t_dcList[i].dc_id) == false)
                    {
                        t_num++;
                    }
                }
            }
        }

        return t_num > 0 ? true : false;
    }
    /// <summary>
    /// 檢查充值可不可以領取
    /// </summary>
    public bool CheckAllListCanReceive()
    {
        int t_num = 0;

        // Applies the same test as CheckCanReceiveByType to every eActivityType integer from
        // EveryDayDeposit through AccumulateConsume. It returns true if any of those types has a
        // reached, unclaimed mission.
        for (int i = (int)eActivityType.EveryDayDeposit; i <= (int)eActivityType.AccumulateConsume; i++)
        {
            DepositData t_DepositData = GetDepositDataByType((eActivityType)i);

            if (t_DepositData != null)
            {
                List<com.teldatia.game.protobuf.DepositMissionClass> t_dcList = GetDepositCelebrationData((eActivityType)i);

                for (int j = 0; j < t_dcList.Count; j++)
                {
                    if (t_dcList[j].goalValue <= t_DepositData.nowAmount)
                    {
                        if (GetDepositBtnState(t_DepositData, t_dcList[j].dc_id) == false)
                        {
                            t_num++;
                        }
                    }
                }
            }
        }

        return t_num > 0 ? true : false;
    }

    /// <summary>
    /// 取得活動資料(發包)
    /// </summary>
    public void GetSendPacketDepositDataList(eActivityType iDepositType, Action iCallBack, Action iCloseCallBack)
    {
        ActivityModule t_ActivityModule = Singleton<ActivityModule>.Ins;
        // iCallBack runs when the activity is closed, when data is already cached, or after a
        // successful fetch. iCloseCallBack runs only when the fetch reports an error, and it is
        // invoked without a null check.
        bool t_bool = t_ActivityModule.getActivityOpenOrClose((int)iDepositType);

        //是否開啟
        if (t_bool)
        {
            //是否已經接收
            if (GetDepositDataByType(iDepositType) == null)
            {
                RequestDepositData(iDepositType, () =>
                {
                    //執行下個動作
                    if (iCallBack != null)
                    {
                        iCallBack();
                    }
                },
                () =>
                {
                    //執行關閉動作
                    iCloseCallBack();
                });
            }
            else
            {
                //執行下個動作
                if (iCallBack != null)
                {
                    iCallBack();
                }
            }
        }
        else
        {
            //執行下個動作
            if (iCallBack != null)
            {
                iCallBack();
            }
        }
    }

    public IEnumerator GetDepositDataList(Action iCallBack)
    {
        // t_sended counts requests started and t_received counts requests finished. The inner wait
        // keeps at most one type in flight, so each type's data and missions arrive before the
        // next type starts.
        int t_sended = (int)eActivityType.EveryDayDeposit;
        int t_received = (int)eActivityType.EveryDayDeposit;

        while (t_sended <= (int)eActivityType.AccumulateConsume)
        {
            while(t_sended != t_received)
            {
                yield return null;
            }

            // The copy is needed because the callback runs after t_sended has been incremented;
            // capturing t_sended directly would request missions for the next type.
            int t_tempended = t_sended;
            GetSendPacketDepositDataList((eActivityType)t_sended, () =>
            {
                // Every path ends with exactly one t_received increment. The mission callback
                // covers the cases where the data step succeeds or is skipped, and the close
                // callback covers a failed data request.
                RequestDepositMissionClassData((eActivityType)t_tempended, () =>
                {
                    t_received++;
                });
            }, () =>
            {
                t_received++;
            });

            t_sended++;
        }

        // Waits for the last request. If a response never arrives, the counters stay unequal and
        // the coroutine keeps yielding every frame.
        while (t_sended != t_received)
        {
            yield return null;
        }

        if (iCallBack != null)
        {
            iCallBack();
        }

        yield break;
    }

    /// <summary>
    /// 活動資料發包
    /// </summary>
    public void RequestDepositData(eActivityType iDepositType, Action iCallBack, Action iCloseCallBack = null)
    {
        // The two accumulate types are sent as their eActivityNumer codes, and every other type is
        // sent as its own integer value.
        int t_iActionType = (int)iDepositType;

        if (iDepositType == eActivityType.AccumulateDeposit)
        {
            t_iActionType = (int)eActivityNumer.AccumulateDeposit;
        }
        else if (iDepositType == eActivityType.AccumulateConsume)
        {
            t_iActionType = (int)eActivityNumer.AccumulateConsume;
        }

        SettingsModule t_SettingsModule = Singleton<SettingsModule>.Ins;

        Singleton<NetWorkModule>.Ins.SendPacket(new com.teldatia.game.protobuf.GetReceiveStatePacket
        {
            actionType = t_iActionType
        }, iResPacket =>
        {
            // Only a successful reply stores data and calls iCallBack, and known error codes show
            // a system dialog. Any non-zero code, known or not, triggers iCloseCallBack when one
            // is given.
            int t_iErrorCode = iResPacket.GetReceiveStateRes.errorCode;

            if (t_iErrorCode == (int)eGetResData.complete)
            {
                // A new entry is appended rather than replacing an existing one, so callers check
                // GetDepositDataByType first to avoid duplicates.
                DepositDataList.Add(new DepositData(iDepositType, iResPacket.GetReceiveStateRes.nowAmount, iResPacket.GetReceiveStateRes.dcID, GetDepositName(iDepositType)));

                iCallBack();
            }
            else if (t_iErrorCode == (int)eGetResData.typeError)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(t_SettingsModule.GetGameText(eGameText.DialogSentence.title_system), t_SettingsModule.GetGameText(eGameText.DialogSentence.message_no_activity_type), null);
            }
            else if (t_iErrorCode == (int)eGetResData.noInActivity)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(t_SettingsModule.GetGameText(eGameText.DialogSentence.title_system), t_SettingsModule.GetGameText(eGameText.DialogSentence.message_not_in_time), null);
            }

            if (iCloseCallBack != null)
            {
                if (t_iErrorCode != (int)eGetResData.complete)
                {
                    iCloseCallBack();
                }
            }
        }, false);
    }
    /// <summary>
    /// 領取資料發包
    /// </summary>
    public void RequestReceiveGiftPacket(eActivityType iDepositType, int iID, Action iCallBack, Action iCloseLoadingCallBack)
    {
        SettingsModule t_SettingsModule = Singleton<SettingsModule>.Ins;

        Singleton<NetWorkModule>.Ins.SendPacket(new com.teldatia.game.protobuf.ReceiveGiftPacket
        {
            dcID = iID
        }, iResPacket =>
        {
            int t_iErrorCode = iResPacket.ReceiveGiftRes.errorCode;

            // Only code 0 shows the reward frame and calls iCallBack. Each known error shows its
            // own system dialog, and unknown codes show nothing.
            if (t_iErrorCode == (int)eGetReceiveData.complete)
            {
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame
                        (RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.ReceiveGiftRes.getList)
                        , true
                        , null
                        , null
                        , GlobalUIModule.eCongratutualType.CongratutualGet
                        , false
                        , string.Empty
                        , false);

                // Marks the mission claimed so the checks above stop counting it. That type's
                // DepositData must already be loaded, since a null lookup here throws
                // NullReferenceException.
                GetDepositDataByType(iDepositType).dcID.Add(iID);

                iCallBack();
            }
            else if (t_iErrorCode == (int)eGetReceiveData.typeError)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(t_SettingsModule.GetGameText(eGameText.DialogSentence.title_system), t_SettingsModule.GetGameText(eGameText.DialogSentence.message_no_activity_number), null);
            }
            else if (t_iErrorCode == (int)eGetReceiveData.limit)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(t_SettingsModule.GetGameText(eGameText.DialogSentence.title_system), t_SettingsModule.GetGameText(eGameText.DialogSentence.message_no_get_limit), null);
            }
            else if (t_iErrorCode == (int)eGetReceiveData.receive)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(t_SettingsModule.GetGameText(eGameText.DialogSentence.title_system), t_SettingsModule.GetGameText(eGameText.UIPhrase.Deposit.Is_Receive), null);
            }
            else if (t_iErrorCode == (int)eGetReceiveData.noInActivity)
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(t_SettingsModule.GetGameText(eGameText.DialogSentence.title_system), t_SettingsModule.GetGameText(eGameText.DialogSentence.message_not_in_time), null);
            }

            // Runs after every reply regardless of the code, so the loading state is always
            // closed; it is not null-checked.
            iCloseLoadingCallBack();
        }, false);
    }
    /// <summary>
    /// 領取緯度資料發包
    /// </summary>
    public void RequestDepositMissionClassData(eActivityType iDepositType, Action iCallBack)
    {
        // Uses the same type-to-action mapping as RequestDepositData, and the reply uses that same
        // value to replace the stored missions.
        int t_iActionType = (int)iDepositType;

        if (iDepositType == eActivityType.AccumulateDeposit)
        {
            t_iActionType = (int)eActivityNumer.AccumulateDeposit;
        }
        else if (iDepositType == eActivityType.AccumulateConsume)
        {
            t_iActionType = (int)eActivityNumer.AccumulateConsume;
        }

        Singleton<NetWorkModule>.Ins.SendPacket(new com.teldatia.game.protobuf.GetListPacket
        {
            actionType = t_iActionType
        }, iResPacket =>
        {
            // Replaces any missions already held for this action type, so fetching twice keeps a
            // single copy.
            DepositMissionClassDataList.RemoveAll(x => x.action == t_iActionType);
            DepositMissionClassDataList.AddRange(iResPacket.GetListRes.missionList);

            iCallBack();
        }, false);
    }
}

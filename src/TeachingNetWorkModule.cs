/*
 * Sends the tutorial packets and applies their replies: fetching the teaching record into
 * TeachingModule, claiming items granted ahead of a teaching action, reporting a triggered
 * teaching check as complete, and skipping one. Each method builds a packet, sends it through
 * NetWorkModule, and handles the reply in a callback that switches on a 0 or -1 error code.
 */
using System;
using UnityEngine;
using static RPSUtility;
using Convert = RPSUtility.Convert;
using com.teldatia.game.protobuf;

public class TeachingNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Shared codes for every reply here; values other than 0 and -1 match neither case and are
    /// ignored.
    /// </summary>
    private enum eErrorCode { complete = 0, fail = -1, }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new NotImplementedException();
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// 請伺服器回傳教學紀錄
    /// </summary>
    public void RequestTeachingRecordPacket(Action iCompleteCallBack)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(new TeachingRecordPacket(), (iResPackt) =>
        {
            TeachingModule teachingModule = Singleton<TeachingModule>.Ins;
            // The server record is stored before the temporary skip-list keys are read, and only
            // then does the optional completion callback run.
            teachingModule.SetServerTeachingRecord(iResPackt);
            teachingModule.GetTempSkipListKeysRecord();

            if (iCompleteCallBack != null)
            {
                iCompleteCallBack.Invoke();
            }
        }, false);
    }

    public void SendTeachingPreGetObjPacket(int iTeachingCheckID, int iTeachingActionID, Action iCompleteCallBack)
    {
        TeachingPreGetObjPacket packet = new TeachingPreGetObjPacket();
        packet.teachingActionID = iTeachingActionID;
        packet.teachingCheckID = iTeachingCheckID;

        Singleton<NetWorkModule>.Ins.SendPacket(packet, (iResPackt) =>
        {
            // On success the granted items are applied and the action ID is recorded; on failure
            // only a log line is written. The completion callback runs either way.
            int itemErrorCode = iResPackt.TeachingPreGetObjPacketRes.errorCode;
            switch ((eErrorCode)itemErrorCode)
            {
                case eErrorCode.complete:
                    Logic.SetToDataModule_ReturnDiff(Convert.GetObjClassMany_to_One(iResPackt.TeachingPreGetObjPacketRes.getItemList));
                    Singleton<TeachingModule>.Ins.SetActionIDRecord(iTeachingActionID);
                    break;
                case eErrorCode.fail:
                    Debug.Log((eErrorCode)itemErrorCode);
                    break;
            }

            if (iCompleteCallBack != null)
            {
                iCompleteCallBack.Invoke();
            }
        }, false);
    }

    public void SendTeachingTriggerIDCompletePacket(int finishTriggerTeachingCheckID)
    {
        TriggerTeachingCheckIDCompletePacket triggerTeachingCheckIdCompletePacket = new TriggerTeachingCheckIDCompletePacket();
        triggerTeachingCheckIdCompletePacket.finishTriggerTeachingCheckID = finishTriggerTeachingCheckID;

        // An overlay is shown before sending and is hidden first in the response handler, before
        // the error code is read.
        Singleton<LoadingViewModule>.Ins.AlphaLoading_Bravelix(true);
        Singleton<NetWorkModule>.Ins.SendPacket(triggerTeachingCheckIdCompletePacket, (iResPackt) =>
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading_Bravelix(false);
            int errorCode = iResPackt.TriggerTeachingCheckIDCompleteRes.errorCode;
            
            SettingsModule settingsModule = Singleton<SettingsModule>.Ins;
            switch ((TeachingNetWorkModule.eErrorCode)errorCode)
            {
                case eErrorCode.complete:
                    Debug.Log(settingsModule.GetGameText(eGameText.DialogSentence.message_teaching_complete));
                    break;
                case eErrorCode.fail:
                    Debug.LogError("教學無法完成：" + finishTriggerTeachingCheckID);
                    break;
            }
        }, false);
    }

    public void SendTriggerTeachingCheckIDSkipPacket(int iFinishTriggerTeachingCheckID, Action callback)
    {
        TriggerTeachingCheckIDSkipPacket triggerTeachingIdSkipPacket = new TriggerTeachingCheckIDSkipPacket();
        triggerTeachingIdSkipPacket.finishTriggerTeachingCheckID = iFinishTriggerTeachingCheckID;

        Singleton<NetWorkModule>.Ins.SendPacket(triggerTeachingIdSkipPacket, (iResPackt) =>
        {
            // callback is invoked without a null check, and only on success; a failure just logs
            // the code.
            int errorCode = iResPackt.TriggerTeachingCheckIDSkipRes.errorCode;

            SettingsModule settingsModule = Singleton<SettingsModule>.Ins;
            switch ((TeachingNetWorkModule.eErrorCode)errorCode)
            {
                case eErrorCode.complete:
                    callback.Invoke();
                    Debug.Log(settingsModule.GetGameText(eGameText.DialogSentence.message_teaching_skip));
                    break;
                case eErrorCode.fail:
                    Debug.Log((TeachingNetWorkModule.eErrorCode) errorCode);
                    break;
            }
        }, false);
    }
}

/*
 * Sends the goddess requests (summon or change, exp gain, mood gain, exp refresh) to the server
 * and writes each reply into the shared GoddessModule state or into the Goddess object passed in.
 * Every method follows the same steps: build a packet, turn on the loading lock, send it, and in
 * the reply handler switch on the error code, apply state and call the caller's callback on
 * success, then turn the lock off. Failure codes only log, except mood code -1, and never call the
 * caller's callback. This module keeps no fields of its own.
 */
using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

public class GoddessNetWorkModule : DataModuleBase
{
        /// <summary>
        /// Both base hooks are left empty because this module holds no state to react to or clear
        /// before a restart.
        /// </summary>
        public override void OnDataModuleMessage(params object[] iObjects)
        {
        }
        public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
        {
        }

        // =====

        /// <param name="igoddess">召喚女神</param>
        public void GoddessSummon(eGoddessActionType iAType, Goddess igoddess, Action iCallBack)
        {
                // A new packet is built on each call, so nothing carries over between requests.
                SummonGoddessPacket _packet = new SummonGoddessPacket();
                // A summon identifies the goddess by its settings goddessID, while a change
                // identifies it by the server serial ID.
                if (iAType == eGoddessActionType.Summon)
                {
                        _packet.actionType = (int)eGoddessActionType.Summon;
                        _packet.goddessSid = igoddess.goddessID;
                }
                else
                {
                        _packet.actionType = (int)eGoddessActionType.Change;
                        _packet.goddessSid = igoddess.goddessSerialID;
                }
                // Input stays locked until a response arrives, and every response code then
                // releases it below.
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<NetWorkModule>.Ins.SendPacket(_packet, Res =>
                {
                        // Negative codes leave the goddess unchanged and skip iCallBack. A code
                        // with no case goes straight to the unlock without any log.
                        switch (Res.SummonGoddessRes.errorCode)
                        {
                                case -5:
                                        UnityEngine.Debug.LogError("ErrorCode:-5, 此女神已被召喚");
                                        break;
                                case -4:
                                        UnityEngine.Debug.LogError("ErrorCode:-4, action type 不是0或1");
                                        break;
                                case -3:
                                        UnityEngine.Debug.LogError("ErrorCode:-3, 此女神尚未被召喚");
                                        break;
                                case -2:
                                        UnityEngine.Debug.LogError("ErrorCode:-2, 還未完成所有召喚條件");
                                        break;
                                case -1:
                                        UnityEngine.Debug.LogError("ErrorCode:-1, 欲切換/召喚的女神不存在");
                                        break;
                                case 0:
                                        // Code 0 means a summon succeeded: the new serial is
                                        // stored and the goddess becomes unlocked, not in use.
                                        igoddess.goddessSerialID = Res.SummonGoddessRes.goddessSid;
                                        igoddess.goddessState = eGoddessState.unlock;
                                        // The callback runs after the serial and state are set, so
                                        // the caller already sees the unlocked goddess.
                                        iCallBack();
                                        break;
                                case 1:
                                        // Code 1 means a change succeeded: the previous in-use
                                        // goddess is demoted first, so only one stays "useing".
                                        // This needs a goddess currently in use, or the call
                                        // throws.
                                        Singleton<GoddessModule>.Ins.GetGoddessInUse().goddessState = eGoddessState.unlock;
                                        // The demotion must run before this line. If igoddess is
                                        // already the one in use, it is first set to unlock and
                                        // then back to useing.
                                        igoddess.goddessState = eGoddessState.useing;
                                        iCallBack();
                                        break;
                        }
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                }, false);
        }
        /// <summary>提升女神經驗</summary>
        public void UpGoddessExp(eGoddessExpType iGEAType, Action<List<int>> iCallBack)
        {
                UpGoddessExpPacket _packet = new UpGoddessExpPacket();
                // The enum value is sent as its raw integer, so eGoddessExpType's numbering has to
                // match the action codes the server accepts, which are 0 or 1 according to the -4
                // message.
                _packet.actionType = (int)iGEAType;
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<NetWorkModule>.Ins.SendPacket(_packet, Res =>
                {
                        // A code with no case, such as -3, skips the update and the callback and
                        // only releases the loading lock.
                        switch (Res.UpGoddessExpRes.errorCode)
                        {
                                case -4:
                                        UnityEngine.Debug.LogError("行動代碼誤傳，action type 不是 0 或 1");
                                        break;
                                case -2:
                                        UnityEngine.Debug.LogError("女神等級已達上限，無法再提升經驗");
                                        break;
                                case -1:
                                        UnityEngine.Debug.LogError("晶石不足");
                                        break;
                                case 0:
                                case 1:
                                        // Codes 0 and 1 both update the total exp. The callback
                                        // runs before the costs are applied, so it sees inventory
                                        // that has not been deducted yet.
                                        Singleton<GoddessModule>.Ins.GoddessExpSum = Res.UpGoddessExpRes.goddessExp;
                                        // The process list is passed through unchanged; this
                                        // method never reads it.
                                        iCallBack(Res.UpGoddessExpRes.process);
                                        // A cost list of any length is allowed. When it is empty,
                                        // only the exp total and the callback take effect.
                                        if (Res.UpGoddessExpRes.costList.Count > 0)
                                        {
                                                foreach (var item in Res.UpGoddessExpRes.costList)
                                                {
                                                        // Each cost entry is pushed into its data module to
                                                        // apply the spend.
                                                        RPSUtility.Logic.SetToDataModule_ReturnDiff(item);
                                                }
                                        }
                                        break;
                        }
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                }, false);
        }
        /// <summary>提升女神親密度</summary>
        public void UpGoddesMood(Action iCallBack)
        {
                // No fields are set on this packet, so the server chooses the next mood step and
                // reports it back as a buff count.
                UpGoddessMoodPacket _packet = new UpGoddessMoodPacket();
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<NetWorkModule>.Ins.SendPacket(_packet, Res =>
                {
                        switch (Res.UpGoddessMoodRes.errorCode)
                        {
                                case -2:
                                        // This only logs the max-mood text. The mood stays as it
                                        // was and iCallBack is not called.
                                        UnityEngine.Debug.LogError(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_goddess_mood_max));//"已經沒有更高等級了，無法設定"
                                        break;
                                case -1:
                                        // Code -1 opens the diamond purchase window instead of
                                        // logging.
                                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                                        break;
                                case 0:
                                        // Sets the mood from the server's buff count, subject to
                                        // the mood list bound check.
                                        Singleton<GoddessModule>.Ins.SetGoddessMood(Res.UpGoddessMoodRes.moodBuffCount);
                                        // Unlike UpGoddessExp, costs here are applied before
                                        // iCallBack, so the callback sees the deducted inventory.
                                        if (Res.UpGoddessMoodRes.costList.Count > 0)
                                        {
                                                foreach (var item in Res.UpGoddessMoodRes.costList)
                                                {
                                                        RPSUtility.Logic.SetToDataModule_ReturnDiff(item);
                                                }
                                        }
                                        // iCallBack still runs if SetGoddessMood rejected the buff
                                        // count as out of range. In that case the callback sees
                                        // the old mood.
                                        iCallBack();
                                        break;
                        }
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                }, false);
        }

        /// <summary>
        /// Refreshes the goddess exp and mood buff count from the server.
        /// </summary>
        public void GetGoddessExp(Action _afterGetPacket)
        {
                GetGoddessExpPacket _packet = new GetGoddessExpPacket();
                Singleton<LoadingViewModule>.Ins.Loading(true);
                // This reply has no error-code check: every response is written into GoddessModule
                // and the callback always runs.
                Singleton<NetWorkModule>.Ins.SendPacket(_packet, Res =>
                {
                        // The level sent by the server is not used; level is recomputed from exp.
                        Singleton<GoddessModule>.Ins.ReSetGoddess(Res.GetGoddessExpRes.goddessLV, Res.GetGoddessExpRes.goddessExp, Res.GetGoddessExpRes.moodBuffCount);
                        // By this point ReSetGoddess has only replaced the exp total and the buff
                        // count. GoddessLV, expRequire and expCurrent pick up the new exp on their
                        // next read, but GoddessMood is not recomputed here.
                        _afterGetPacket();
                        // The lock is released after the callback, so any work the callback does
                        // runs while input is still blocked.
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                }, false);
        }


}

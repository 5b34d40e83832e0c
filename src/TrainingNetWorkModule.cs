/*
 * Handles the training rooms' network requests: opening the training screen, starting a role's
 * training in a room, and spending stakes to upgrade a room, speed up its training or finish it
 * for rewards. Start caches the network, role, time and training modules, so the request methods
 * depend on it having run. Every request goes through the private SendPacket, which turns the
 * loading view on if it is off. Failures turn loading off here, successful training starts leave
 * it on, and successful stake uses hand OffLoading to the caller. The remaining VIP accelerate
 * count is kept here, taken from the open and accelerate replies.
 */
using System;
using UnityEngine;
using System.Linq;
using Logic = RPSUtility.Logic;

using com.teldatia.game.protobuf;

/// <summary>
/// 訓練所 網路模組
/// </summary>
public class TrainingNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Codes for the role-training reply; IsSetRoleTrainingResSuccess returns false for every code
    /// except complete, including unlisted ones.
    /// </summary>
    private enum eRoleTrainingResErrorCode { complete = 0, lvTop = -1, notExist = -2, moneyNotEnough = -3, coolDown = -4, settingsError = -9 }
    /// <summary>
    /// Stake reply codes; SetUseStakeRes shows the same data-error message for unknowAction,
    /// dataError and noAccelerateCount.
    /// </summary>
    private enum eUseStakeResErrorCode { complete = 0, moneyNotEnough = -3, coolDown = -4, canNotLvUp = -5, noCoolDown = -6, unknowAction = -7, dataError = -8, noAccelerateCount = -10 }

    /// <summary>
    /// Sent as UseStakePacket.actionType, so these numeric values are what the server receives.
    /// </summary>
    public enum eUseStake { StakeUpgrade = 1, GainAcceleration = 2, GainExp = 3 }

    /// <summary> 網路模組 </summary>
    private NetWorkModule m_netWorkModule;
    /// <summary> 角色主模組 </summary>
    private RoleMainModule m_roleMainModule;
    /// <summary> 時間模組 </summary>
    private TimeModule m_timeModule;
    /// <summary> 訓練模組 </summary>
    private TrainingModule m_trainingModule;

    /// <summary> 剩餘加速訓練次數(for VIP) </summary>
    private int m_remainCount_accelerateTraining_forVIP;
    
    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new NotImplementedException();
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// Caches the modules used by the request methods; they are null until this runs.
    /// </summary>
    private void Start()
    {
        m_netWorkModule = Singleton<NetWorkModule>.Ins;
        m_roleMainModule = Singleton<RoleMainModule>.Ins;
        m_timeModule = Singleton<TimeModule>.Ins;
        m_trainingModule = Singleton<TrainingModule>.Ins;
    }

    /// <summary>
    /// Routes every request through NetWorkModule and turns loading on first, but only if it is
    /// off. It never turns loading off; the response paths do that.
    /// </summary>
    private void SendPacket<T>(T iPacket, Action<RootPacket> iResponseAction)
    {
        if (Singleton<LoadingViewModule>.Ins.isLoading == false) OnLoading();

        m_netWorkModule.SendPacket(iPacket, iResponseAction, false);
    }

    /// <summary>
    /// 是否還剩下加屬訓練次數(for VIP）
    /// </summary>
    public bool IsCanAccelerateTraining()
    {
        // True while at least one accelerate remains: 1 gives true, 0 gives false.
        return m_remainCount_accelerateTraining_forVIP > 0;
    }

    /// <summary>
    /// 剩餘加速訓練次數(for VIP）
    /// </summary>
    public int GetRemainCount_AccelerateTraining()
    {
        return m_remainCount_accelerateTraining_forVIP;
    }

    /// <summary>
    /// 請求 開啟訓練所
    /// </summary>
    public void RequestOpenTrainingPacket(Action<TrainingModule.TrainingPuppet[]> iCallBack)
    {
        SendPacket(new OpenTrainingPacket(),
            (ResPacket) =>
            {
                // The steps run in order: speed-up count, stake data, room pairings, unassigned
                // roles, and finally the conversion to an array for the callback.
                m_remainCount_accelerateTraining_forVIP = ResPacket.OpenTrainingRes.speedUpCount; // 可加速訓練的次數
                m_trainingModule.Add_StakeDataFromServer(ResPacket.OpenTrainingRes.stakeData);

                // 建立 娃娃 與 角色 與 時間 的組合資料
                m_trainingModule.SetQueue_SealTrainingRoom();

                // 取得未訓練的 角色 與 初始化配對
                m_trainingModule.SetNoneTrainingRole();

                // 轉換成陣列 資料
                TrainingModule.TrainingPuppet[] aryTrainingPuppet = m_trainingModule.ListToAry_TrainingPuppet();

                iCallBack.Invoke(aryTrainingPuppet);
            });
    }

    /// <summary>
    /// 請求 房間訓練角色
    /// </summary>
    public void RequestRoleTrainingPacket(int iRoleSID, int iTrainingType, int iTrainingRoomID, Action<bool> iResAction)
    {
        // On success the loading view stays on and iResAction(true) runs. On failure, loading is
        // turned off before iResAction(false).
        RoleTrainingPacket packet = new RoleTrainingPacket() { roleSID = iRoleSID, trainingType = iTrainingType, trainingSetDataID = iTrainingRoomID };
        SendPacket(packet,
            (ResPacket) =>
            {
                if (IsSetRoleTrainingResSuccess(ResPacket.RoleTrainingRes, iRoleSID, iTrainingType, iTrainingRoomID))
                {
                    iResAction.Invoke(true);
                }
                else
                {
                    OffLoading();
                    iResAction.Invoke(false);
                }
            });
    }
    /// <summary>
    /// Applies a role-training reply and returns true only for complete.
    /// </summary>
    private bool IsSetRoleTrainingResSuccess(RoleTrainingRes iResPacket, int iRoleSID, int iTrainingType, int iTrainingRoomID)
    {
        int erroCode = iResPacket.errorCode;
        switch ((eRoleTrainingResErrorCode)erroCode)
        {
            case eRoleTrainingResErrorCode.complete:
                // Each cost item is applied on its own before the room is updated.
                GetObjClass[] ItemArray = iResPacket.costList.ToArray<GetObjClass>();
                foreach (GetObjClass itemGetObjClass in ItemArray)
                {
                    Logic.SetToDataModule_ReturnDiff(itemGetObjClass);
                }

                //==== 完成啟動訓練
                TrainingModule.TrainingPuppet targetTrainingPuppet = GetTargetTraingPuppet(iTrainingRoomID);
                targetTrainingPuppet.RegisterRole = m_roleMainModule.GetRoleBySerialID(iRoleSID);
                TrainingData trainingData = m_trainingModule.GetTrainingSetting(iTrainingType);

                // The end time is server time plus the training type's duration. For example, a
                // 30-minute duration started at 12:00 server time ends at 12:30.
                targetTrainingPuppet.NextTime = m_timeModule.ServerTime + m_trainingModule.GetTimeSpan_TrainingTime(trainingData); //(訓練時長 * 一分鐘) + 現在的時間
                targetTrainingPuppet.TrainingType = m_trainingModule.GetTrainingSetting(iTrainingType);
                // The role leaves the untrained list, and red-dot tracking is updated for the
                // started room.
                m_trainingModule.RemoveRole_FormNoneTraingList(targetTrainingPuppet.RegisterRole);
                m_trainingModule.AddRedDotTime(targetTrainingPuppet);
                m_trainingModule.ReduceRedDotCount_OnStartTraining();
                return true;
            /// ================ 以下為 錯誤資料 ===================
            case eRoleTrainingResErrorCode.lvTop:
                ShowSystemDialogView(eGameText.DialogSentence.message_role_lv_limit);
                break;
            case eRoleTrainingResErrorCode.notExist:
                ShowSystemDialogView(eGameText.DialogSentence.message_no_this_gift);
                break;
            case eRoleTrainingResErrorCode.moneyNotEnough:
                // Lack of money here opens the coin purchase window.
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                break;
            case eRoleTrainingResErrorCode.coolDown:
                ShowSystemDialogView(eGameText.DialogSentence.message_train_room_cooling_countdwon);
                break;
            case eRoleTrainingResErrorCode.settingsError: // 可能找不到職業
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;
        }
        return false;
    }

    /// <summary>
    /// 請求 使用代幣 道具
    /// </summary>
    /// <param name="iUseStakeType">
    /// 1. 升級訓練房間
    /// 2. 使用加速訓練的次數
    /// 3. 完成訓練 並領取訓練獎勵
    /// </param>
    /// <returns>成功回傳鑽石的花費數</returns>
    public void RequestUseStakePacket(eUseStake iUseStakeType, int iTrainingRoomID, Action<int, Action> iSuccessCallBack)
    {
        // On success the callback gets the diamonds spent plus OffLoading, leaving the caller to
        // close loading. On any other code, loading is closed here.
        UseStakePacket packet = new UseStakePacket() { actionType = (int)iUseStakeType, trainingSetDataID = iTrainingRoomID };
        SendPacket(packet,
            (ResPacket) =>
            {
                int iOutDiamond;
                SetUseStakeRes(ResPacket, iTrainingRoomID, out iOutDiamond);

                if (ResPacket.UseStakeRes.errorCode != (int)eUseStakeResErrorCode.complete)
                {
                    OffLoading();
                }
                else
                {
                    iSuccessCallBack.Invoke(iOutDiamond, OffLoading);
                }
            });
    }

    /// <summary>
    /// Applies a stake reply and reports the diamonds spent through iOut_CostDiamond, which stays 0
    /// unless an upgrade or accelerate succeeds.
    /// </summary>
    private void SetUseStakeRes(RootPacket iRootPacket, int iTrainingRoomID, out int iOut_CostDiamond)
    {
        //==== 預設為零 通常不會是 成功的情況
        iOut_CostDiamond = 0;

        // The action type is read from the UseStakePacket held in the reply's root packet, not
        // passed in.
        int itemType = iRootPacket.UseStakePacket.actionType;
        UseStakeRes iResPacket = iRootPacket.UseStakeRes;
        int itemErrorCode = iResPacket.errorCode;

        switch ((eUseStakeResErrorCode)itemErrorCode)
        {
            case eUseStakeResErrorCode.complete:
                if (itemType != (int)eUseStake.GainExp)
                {
                    // The cost is the change in diamonds across applying the cost list: for
                    // example, 500 before and 450 after gives 50.
                    int originDiamondAmount = Singleton<PlayerModule>.Ins.diamond.amount; // 花費前的数量

                    //==== 處理 來自伺服器 訓練室升級的資料(金額, 次數, 訓練室資料)
                    Logic.SetToDataModule_ReturnDiff(iResPacket.costList.GetObjClassMany_to_One());
                    iOut_CostDiamond = originDiamondAmount - Singleton<PlayerModule>.Ins.diamond.amount; // 花費的金額

                    //==== 各別處理升級與 加速的資料
                    if (itemType == (int)eUseStake.StakeUpgrade)
                    {
                        TrainingModule.TrainingPuppet TrainingPuppet = GetTargetTraingPuppet(iTrainingRoomID);
                        // An upgrade raises the room level locally by one.
                        TrainingPuppet.PuppetLv++; // 增加訓練室等級
                    }
                    else
                    {
                        // Accelerate stores the new remaining count and sets NextTime to tick 0,
                        // so the room's end time is already past, then notifies the training
                        // module.
                        m_remainCount_accelerateTraining_forVIP = iResPacket.speedUpCount; // 剩餘加速次數
                        TrainingModule.TrainingPuppet TrainingPuppet = GetTargetTraingPuppet(iTrainingRoomID);
                        TrainingPuppet.NextTime = new DateTime(0);
                        m_trainingModule.OnAccelerateRoom(iTrainingRoomID);
                    }
                }
                else
                {
                    //==== 處理 完成
                    Logic.SetToDataModule_ReturnDiff(iRootPacket.UseStakeRes.addList.GetObjClassMany_to_One());
                    TrainingModule.TrainingPuppet TrainingPuppet = GetTargetTraingPuppet(iTrainingRoomID);
                    // Finishing applies the rewards, registers the role as done, then empties the
                    // room: no role, an end time at tick 0, and the null training type.
                    m_trainingModule.RegisterTrainingOverRole(TrainingPuppet.RegisterRole);

                    TrainingPuppet.RegisterRole = null;
                    TrainingPuppet.NextTime = new DateTime(0);
                    TrainingPuppet.TrainingType = m_trainingModule.GetTrainingSetting(RPS_Const.NullDataOnSetting); // 設置成無 訓練類型
                }
                break;
            /// ================ 以下為 錯誤資料 ===================            
            case eUseStakeResErrorCode.moneyNotEnough:
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                break;
            case eUseStakeResErrorCode.coolDown:
                ShowSystemDialogView(eGameText.DialogSentence.message_train_room_cooling_countdwon);
                break;
            case eUseStakeResErrorCode.canNotLvUp:
                ShowSystemDialogView(eGameText.DialogSentence.message_train_room_cant_upgrade);
                break;
            case eUseStakeResErrorCode.noCoolDown:
                ShowSystemDialogView(eGameText.DialogSentence.message_train_room_not_cooling);
                break;
            case eUseStakeResErrorCode.unknowAction: // 可能 "完成訓練"，"加速冷卻" 与 "升級" 的 其他動作
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;
            case eUseStakeResErrorCode.dataError:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;
            case eUseStakeResErrorCode.noAccelerateCount: // 加速次數不足
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;

            // Unlisted codes change no state and show nothing.
            default:
                break;
        }
    }

    /// <summary>
    /// 取得指定的 訓練室 可抓到 null
    /// </summary>
    /// <returns>怕訓練室為 null</returns>
    private TrainingModule.TrainingPuppet GetTargetTraingPuppet(int iTrainingRoomID)
    {
        // Passes straight through to TrainingModule.FindTargetTrainingPuppet, which by its doc may
        // give null.
        return m_trainingModule.FindTargetTrainingPuppet(iTrainingRoomID);
    }
    private string GetSystemTitle()
    {
        return GetDialogTxt(eGameText.DialogSentence.title_system);
    }
    private string GetDialogTxt(eGameText.DialogSentence iDialog)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }
    /// <summary>
    /// Takes any enum value as object, for text keys outside DialogSentence.
    /// </summary>
    private string GetGameTxt(object ienumUIPhrase)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(ienumUIPhrase);
    }
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetDialogTxt(iDialog_Content), null);
    }
    /// <summary>
    /// Overload for text keys that are not DialogSentence values.
    /// </summary>
    private void ShowSystemDialogView(object iDialog_Content)
    {
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(GetSystemTitle(), GetGameTxt(iDialog_Content), null);
    }

    #region ==== 使用 事件來 處理聯網中 與 聯網結束 的Loading ====
    /// <summary>
    /// Paired with OffLoading; SendPacket calls this, and the response paths or the success
    /// callbacks turn loading off.
    /// </summary>
    private void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
    }

    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }
    #endregion
}

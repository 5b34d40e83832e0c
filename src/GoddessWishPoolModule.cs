/*
 * Keeps client state for the goddess wish pool: the current pool ID, a purchase counter and an end
 * time. A sync request to the server fills this state, and each successful wish advances the
 * counter. The pool's GoddessWishData row points to a store whose StepTollSystemData rows set, per
 * purchase number, the item and amount a wish costs. HasWishActivity decides from this state
 * whether the pool is open, which both gates re-syncing and drives the homepage red point.
 */
using System;using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using ExcelEnum;
using Object = UnityEngine.Object;

/// <summary>
/// 女神許願池 模組控制器
/// </summary>
public class GoddessWishPoolModule : DataModuleBase
{
        #region 測試用

        /// <summary>
        /// Passed as the last argument of every SendPacket call in this module.
        /// </summary>
        private const bool isVirtualPacket = false;

        #endregion

        #region 物件屬性

        /// <summary>
        /// Purchase counter; the step used for the next wish is the row whose purchaseTimes equals
        /// nowCount + 1.
        /// </summary>
        public int nowCount { get; set; }
        public int nowPoolId { get; set; }

        public DateTime endTime { get; set; }

        #endregion

        #region 父類

        public override void OnDataModuleMessage(params object[] iObjects)
        {
        }

        public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
        {
                // Clearing the pool ID makes HasWishActivity false, so the next sync asks the
                // server again; endTime is left as is.
                nowPoolId = 0;
                nowCount = 0;
        }

        #endregion

        #region 主要功能

        /// <summary>
        /// 開啟女神許願池視窗
        /// </summary>
        public void OpenGoddessWishPoolWindow(Action callback)
        {
                SyncGoddessWishPool(() =>
                {
                        GoddessWishData wishData = GetWishData();
                        // After syncing, a missing pool or settings row shows an error dialog, and
                        // the callback runs only once the dialog is confirmed.
                        if (nowPoolId <= 0 || wishData == null)
                        {
                                var settingModule = Singleton<SettingsModule>.Ins;
                                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                        settingModule.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_title),
                                        settingModule.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_empty),
                                        () =>
                                        {
                                                if (callback != null)
                                                        callback();
                                        });
                                return;
                        }

                        // Otherwise the callback runs after the window prefab is created.
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Goddess_Pool>("Global_Goddess_Window", goddessWishUI =>
                        {
                                if (callback != null)
                                        callback();
                        });
                });
        }

        /// <summary>
        /// 同步當前的女神池 (有同步機制，如果功能有開啟過就不會重複作請求)
        /// </summary>
        public void SyncGoddessWishPool(Action callback)
        {
                // A pool that is still open is served from the cached state, with no request sent.
                if (HasWishActivity())
                {
                        if (callback != null)
                                callback.Invoke();
                }
                else
                {
                        // The loading counter is raised before sending and lowered in the response
                        // handler after the callback has run.
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                        Singleton<NetWorkModule>.Ins.SendPacket(new SyncGoddessWishPacket(), iResPacket =>
                        {
                                nowPoolId = iResPacket.SyncGoddessWishRes.poolId;
                                // Stores the server count minus one, so the step looked up next
                                // has purchaseTimes equal to the server's count.
                                nowCount = iResPacket.SyncGoddessWishRes.count - 1;
                                endTime = Utility.ServerLongToDateTime(iResPacket.SyncGoddessWishRes.endTime);

                                if (callback != null)
                                        callback();

                                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                        }, isVirtualPacket);
                }
        }

        /// <summary>
        /// 送出購買請求
        /// </summary>
        /// <param name="callback">如果成功的話，會回傳獎勵的資訊</param>
        public void MakeAWish(Action<BuyGoddessWishRewardRes> callback)
        {
                Singleton<NetWorkModule>.Ins.SendPacket(new BuyGoddessWishRewardPacket() { poolId = nowPoolId }, iResPacket =>
                {
                        BuyGoddessWishRewardRes resPacket = iResPacket.BuyGoddessWishRewardRes;
                        if (resPacket.errorCode == 0)
                        {
                                // Advancing the counter makes the next cost and the remaining
                                // amount come from the following step row.
                                nowCount++;

                                if (callback != null)
                                        callback(resPacket);
                        }
                        else
                        {
                                var settingModule = Singleton<SettingsModule>.Ins;
                                string message = settingModule.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_message);

                                // Error code -5 replaces the generic message with the failure hint
                                // formatted with the diamond text.
                                if (resPacket.errorCode == -5)
                                        message = string.Format(settingModule.GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure), settingModule.GetGameText(eGameText.UIPhrase.Global.diamond));

                                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                                        settingModule.GetGameText(eGameText.UIPhrase.GoddessWishPool.wish_error_title),
                                        message,
                                        () =>
                                        {
                                                // The callback also runs on failure, after the
                                                // dialog is confirmed, so callers must check
                                                // errorCode.
                                                if (callback != null)
                                                        callback(resPacket);
                                        });
                        }
                }, isVirtualPacket);
        }

        public ItemData GetUsedItem()
        {
                // Item charged by the current step, or null when no step has purchaseTimes equal
                // to nowCount + 1.
                StepTollSystemData stepData = GetStepData();
                if (stepData != null)
                        return stepData.itemID;
                else
                        return null;
        }
        public int GetUsedItemHasAmount()
        {
                // Reports 0 when there is no current step.
                ItemData useItem = GetUsedItem();
                if (useItem != null)
                        return Singleton<ItemModule>.Ins.GetItem(useItem.itemID).amount;
                else
                        return 0;
        }
        public int GetUsedItemCost()
        {
                StepTollSystemData stepData = GetStepData();
                if (stepData != null)
                        return stepData.itemCost;
                // -1 means that no step exists for the next purchase.
                return -1;
        }
        public int GetLastAmount()
        {
                // Remaining wishes are the step rows minus the purchases made: 10 steps after 3
                // wishes leaves 7.
                return GetStepList().Count - nowCount;
        }
        private GoddessWishData GetWishData()
        {
                return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<GoddessWishData>(ExcelEnum.GoddessWishData.goddessID, nowPoolId);
        }
        private StepTollSystemData GetStepData()
        {
                List<StepTollSystemData> list = GetStepList();
                // FirstOrDefault yields null when no row has the next purchase number.
                return list.FirstOrDefault(x => x.purchaseTimes == nowCount + 1);
        }
        private List<StepTollSystemData> GetStepList()
        {
                GoddessWishData wishData = GetWishData();
                // Reads wishData.goddessStoreID without a null check, so callers must first
                // confirm that GetWishData is not null.
                return Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<StepTollSystemData>>(ExcelEnum.StepTollSystemData.storeID, wishData.goddessStoreID, true);
        }
        public bool HasWishActivity()
        {
                if (nowPoolId <= 0)
                        return false;

                // Checked before GetLastAmount, which would dereference a missing settings row.
                if (GetWishData() == null)
                        return false;

                if (GetLastAmount() <= 0)
                        return false;

                // A pool is closed once server time passes endTime, even with wishes left.
                if (Singleton<TimeModule>.Ins.ServerTime > endTime)
                        return false;

                return true;
        }
        public bool ShouldShowRedPointInHomepage
        {
                get
                {
                        // Shows the red point only while the pool is open, wishes remain and the
                        // owned item amount covers the next cost.
                        if (HasWishActivity() && GetLastAmount() > 0 && GetUsedItemHasAmount() >= GetUsedItemCost())
                                return true;
                        else
                                return false;
                }
        }

        #endregion
}

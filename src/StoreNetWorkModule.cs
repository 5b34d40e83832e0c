/*
 * Sends the store's network requests and applies each reply to StoreModule and the UI: a store's
 * product list, buying a product, resetting a store's buy counts, claiming a CF reward, and the
 * list of store types. Each public Request method sends one packet through NetWorkModule and
 * handles the reply in a callback, which usually hands off to a Set...Res method that switches on
 * the server's error code. Success paths write data into StoreModule and apply item and cost lists
 * through Logic.SetToDataModule_ReturnDiff. Failure paths show a one-button system dialog or open
 * a currency purchase window, and caller callbacks refresh the UI or close loading views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Logic = RPSUtility.Logic;
using Convert = RPSUtility.Convert;
using com.teldatia.game.protobuf;

/// <summary>
/// 商店 網路模組
/// </summary>
public class StoreNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Error codes for the product-list reply; SetStoreListRes casts the raw int to this enum, so
    /// the values must match what the server sends.
    /// </summary>
    private enum eStoreListResErrorCode { complete = 0, dataError = -1, notExist = -2 }
    /// <summary>
    /// Buy reply codes; any code not listed here goes to the default branch in
    /// SetStoreBuyProductRes.
    /// </summary>
    private enum eStoreBuyProductResErrorCode { complete = 0, notExist = -1, buyLvLimit = -2, moneyNotEnough = -3, buyTimeMax = -4, }
    /// <summary>
    /// Reset reply codes; -2 and -4 are not listed, so those values land in the empty default
    /// branch.
    /// </summary>
    private enum eResetStoreBuyCountErrorCode { complete = 0, dataError = -1, moneyNotEnough = -3, resetCountNotEnough = -5, }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
        throw new NotImplementedException();
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
        throw new System.NotImplementedException();
    }

    /// <summary>
    /// 請求取得商店的商品列表
    /// </summary>
    public void RequestStoreProductList(int iStoreID, Action iUpdateUiCallBack, Action iCloseLoadingCallBack = null)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(new GetStoreListPacket() { storeType = iStoreID },
            (iResPackt) =>
            {
                SetStoreListRes(iResPackt, iStoreID, iUpdateUiCallBack);
                // Optional and null-checked; it runs after SetStoreListRes, whatever the error
                // code.
                if (iCloseLoadingCallBack != null) iCloseLoadingCallBack.Invoke();
            }, false);
    }
    /// <summary>
    /// Applies a product-list reply. The store's remaining reset count is stored before the switch,
    /// so it updates even when the reply carries an error.
    /// </summary>
    private void SetStoreListRes(RootPacket iRootPacket, int iStoreID, Action iUpdateUiCallBack)
    {
        int iErrorCode = iRootPacket.GetStoreListRes.errorCode;
        Singleton<StoreModule>.Ins.SetStoreHaveResetCount(iStoreID, iRootPacket.GetStoreListRes.resetCount);
        switch ((eStoreListResErrorCode)iErrorCode)
        {
            // Products are added only on success, and iUpdateUiCallBack then refreshes the view.
            case eStoreListResErrorCode.complete:
                AddStoreListRes(iRootPacket.GetStoreListRes.productList, iStoreID);
                iUpdateUiCallBack.Invoke();
                break;
            // Both error codes show the same refresh message and pass iUpdateUiCallBack to the
            // dialog. An unlisted code does nothing and never calls the UI callback.
            case eStoreListResErrorCode.dataError:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_list_reflash),
                    iUpdateUiCallBack);
                break;
            case eStoreListResErrorCode.notExist:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_list_reflash),
                    iUpdateUiCallBack);
                break;
        }
    }
    /// <summary>
    /// 新增商店 商品 伺服器回復內容
    /// </summary>
    private void AddStoreListRes(List<ProductClass> iProductList, int iStoreID)
    {
        for (int i = 0; i < iProductList.Count; i++)
        {
            ProductClass productClass = iProductList[i];
            string productPromo = Singleton<StoreModule>.Ins.GetStoreProductListData(productClass.productSID).productPromo;
            string limitPromo = Singleton<StoreModule>.Ins.GetStoreProductListData(productClass.productSID).limitPromo;

            Singleton<StoreModule>.Ins.AddStoreProduct(iStoreID, productClass.productSID, productClass.itemID, productClass.itemSet,
                productClass.nowBuyCount, productClass.maxBuyCount, productClass.currencyType, productClass.price,
                productClass.condition, productClass.shelfType, productPromo, limitPromo, i);
        }
    }

    /// <summary>
    /// 請求商店 買商品的封包
    /// </summary>
    public void RequestStoreBuyProductPacket(Store iStore, Action iCallBack, Action iCommand, Action iCloseLoadingCallBack)
    {
        // iCloseLoadingCallBack is invoked without a null check, so callers must pass one.
        Singleton<NetWorkModule>.Ins.SendPacket(new BuyProductPacket() { productSID = iStore.productSID },
            (iResPackt) =>
            {
                SetStoreBuyProductRes(iResPackt, iStore, iCallBack, iCommand);
                iCloseLoadingCallBack.Invoke();
            }, false);
    }
    /// <summary>
    /// Applies a buy reply. Every path ends with a sound: the success sound only for code 0, and
    /// the fail sound for all other codes, including codes outside the enum.
    /// </summary>
    private void SetStoreBuyProductRes(RootPacket iRootPacket, Store iStore, Action iCallBack, Action iCommand)
    {
        int iErrorCode = iRootPacket.BuyProductRes.errorCode;
        SettingsModule settingsInst = Singleton<SettingsModule>.Ins;
        switch ((eStoreBuyProductResErrorCode)iErrorCode)
        {
            case eStoreBuyProductResErrorCode.complete:
                // On success the reward frame is shown first, with iCommand passed to it. Then
                // iCallBack runs, then the cost list is applied to the data modules, and finally
                // the product's buy count in that store's list is set to the server's nowBuyCount.
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(Convert.GetObjClassMany_to_One(iRootPacket.BuyProductRes.itemList), true, iCommand);
                iCallBack.Invoke();

                Logic.SetToDataModule_ReturnDiff(Convert.GetObjClassMany_to_One(iRootPacket.BuyProductRes.costList));

                //==== 處理 UI ====
                Singleton<StoreModule>.Ins.SetProductBuyCount(Singleton<StoreModule>.Ins.GetStoreTypeProductList(iStore.storeID), iStore.productSID, iRootPacket.BuyProductRes.nowBuyCount);
                
                break;
            case eStoreBuyProductResErrorCode.notExist:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settingsInst.GetGameText(eGameText.DialogSentence.title_system), settingsInst.GetGameText(eGameText.DialogSentence.message_no_this_list_reflash), null);
                break;
            case eStoreBuyProductResErrorCode.buyLvLimit:
                // The level-limit message depends on substrings of the product's condition string,
                // checked in the order vip, player, sub. The first match wins, and a condition
                // matching none gets the generic buy-level message.
                if (iStore.condition.Contains("vip"))
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        settingsInst.GetGameText(eGameText.DialogSentence.title_system),
                        settingsInst.GetGameText(eGameText.DialogSentence.message_vip_not_enough), null);
                }
                else if (iStore.condition.Contains("player"))
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settingsInst.GetGameText(eGameText.DialogSentence.title_system),
                        settingsInst.GetGameText(eGameText.DialogSentence.message_lv_not_enough), null);
                }
                else if (iStore.condition.Contains("sub"))
                {
                    // The subscription ID is the text after the first dot. For example, for a
                    // condition "sub.3", IndexOf gives 3, so Substring(4) is "3" and subId is 3.
                    int subId = Int32.Parse(iStore.condition.Substring(iStore.condition.IndexOf(".") + 1));
                    SubscribeData data = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(subId);

                    string subMessage =
                        string.Format(
                            settingsInst.GetGameText(eGameText.DialogSentence.message_subscription_goto),
                            data.subscribeTitle);
                    // Offers to open the IAP store. Confirming plays a click sound, shows loading
                    // and creates the Gift_Main view on the UI stack, and loading closes in the
                    // creation callback. Cancel does nothing.
                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog_full(false,
                        settingsInst.GetGameText(eGameText.DialogSentence.title_system),
                        subMessage,
                        settingsInst.GetGameText(eGameText.UIPhrase.Global.Cancel_text),
                        settingsInst.GetGameText(eGameText.UIPhrase.Iap.go_subscription),
                        () =>
                        { // Yes Call
                            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                            Singleton<LoadingViewModule>.Ins.Loading(true, true);
                            Singleton<UIPrefabCreatorModule>.Ins
                            .CreateUI_OnStack<IAPStore_UIView>("Gift_Main",
                            (iap) =>
                            {
                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                            }, true);
                        },
                        () =>
                        { // No Cancel
                        });
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_buy_lv_limit), null);
                }
                break;
            case eStoreBuyProductResErrorCode.moneyNotEnough:
                // Not enough money: for the two currency IDs mapped to Diamond and Coin, the
                // matching purchase window opens. Any other currency only gets a message.
                if (iStore.currencyType == 200000001) // 鑽石
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                }
                else if (iStore.currencyType == 200000050) // 金幣
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_money_not_enough), null);
                }
                break;
            case eStoreBuyProductResErrorCode.buyTimeMax:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(settingsInst.GetGameText(eGameText.DialogSentence.title_system), settingsInst.GetGameText(eGameText.DialogSentence.message_buy_time_max), null);
                break;
            // Codes outside this enum are handed to the shared error handler.
            default:
                Logic.UniversalErrorCode((eErrorCodeType)iErrorCode);
                break;
        }
        if (iErrorCode == (int)eStoreBuyProductResErrorCode.complete)
        {
            Singleton<SoundModule>.Ins.PlaySE("19_BuyingSuccess", string.Empty);
        }
        else
        {
            Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail", string.Empty);
        }
    }

    /// <summary>
    /// 請求 重置商店購買次數
    /// </summary>
    public void RequestResetStoreBuyCount(int iStoreID, Action iCallBack, Action iCloseLoadingCallBack)
    {
        NetWorkModule ins = Singleton<NetWorkModule>.Ins;
        StoreResetPacket packeT = new StoreResetPacket() { storeType = iStoreID };
        ins.SendPacket(packeT,
            (iResPackt) =>
            {
                SetResetStoreBuyCountRes(iResPackt, iStoreID, iCallBack);
                iCloseLoadingCallBack.Invoke();
            }, false);
    }
    /// <summary>
    /// Applies a reset reply. Unlike the other Set...Res methods it is public. The reset count is
    /// stored before the switch, on every code.
    /// </summary>
    public void SetResetStoreBuyCountRes(RootPacket iRootPacket, int iStoreID, Action iCallBack)
    {
        int iErrorCode = iRootPacket.StoreResetRes.errorCode;
        Singleton<StoreModule>.Ins.SetStoreHaveResetCount(iStoreID, iRootPacket.StoreResetRes.resetCount);

        switch ((eResetStoreBuyCountErrorCode)iErrorCode)
        {
            case eResetStoreBuyCountErrorCode.complete:
                // On success, both the received items and the cost are applied. The store's
                // product list is then cleared before the reply's products are added, so old
                // entries are not kept beside the new ones. The confirmation dialog shows before
                // iCallBack runs.
                Logic.SetToDataModule_ReturnDiff(Convert.GetObjClassMany_to_One(iRootPacket.StoreResetRes.itemList));
                Logic.SetToDataModule_ReturnDiff(Convert.GetObjClassMany_to_One(iRootPacket.StoreResetRes.costList));

                Singleton<StoreModule>.Ins.RemoveProductList(iStoreID);
                AddStoreListRes(iRootPacket.StoreResetRes.productList, iStoreID);
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.store_d_001), null); // 商店以重新刷新
                iCallBack.Invoke();
                break;
            case eResetStoreBuyCountErrorCode.dataError:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                     Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_list_reflash), null);
                break;
            case eResetStoreBuyCountErrorCode.moneyNotEnough:
                // The currency to top up is the store's reset item from StoreModule, not a field
                // of the reply.
                int currencyType = Singleton<StoreModule>.Ins.GetResetItemID(iStoreID);
                if (currencyType == 200000001) // 鑽石
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                }
                else if (currencyType == 200000050) // 金幣
                {
                    Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                }
                else
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_money_not_enough), null);
                }
                break;
            case eResetStoreBuyCountErrorCode.resetCountNotEnough: // 洗掉的次數不夠
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_refresh_times_is_full), null);
                break;
            // Unlisted codes do nothing; iCallBack runs only on success.
            default:
                break;
        }
    }

    /// <summary>
    /// 請求 兌換商品領取獎賞
    /// </summary>
    public void RequestGetCFRewardPacket(int iStoreID, int iProductSID, Action Callback, Action CallbackForEditer = null)
    {
        // Claims a CF reward. There is no error-code check, so the click count, reward frame and
        // cooldown are applied whenever a response arrives.
        Singleton<NetWorkModule>.Ins.SendPacket(new GetCFRewardPacket() { productSID = iProductSID },
            (iResPackt) =>
            {
                Debug.Log("=============廣告封包回覆=============");
                // nowClickCount is stored as the product's buy count in that store's product list.
                Singleton<StoreModule>.Ins.SetProductBuyCount(Singleton<StoreModule>.Ins.GetStoreTypeProductList(iStoreID), iProductSID, iResPackt.GetCFRewardRes.nowClickCount); // 設定目前次數
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(Convert.GetObjClassMany_to_One(iResPackt.GetCFRewardRes.itemList), true, Callback);

                //==== 用 OtherSettings ====
                int iAdCdTime = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.ShopAdvertisementCD).value; // 廣告冷卻秒數
                // Saves the end of the ad cooldown under isAdCdTime as a string: server time plus
                // the configured seconds, converted with Utility.DateTimeToServerLong. For
                // example, a value of 300 stores a time five minutes after the current server
                // time.
                Singleton<PlayerPrefsModule>.Ins.SetString("isAdCdTime", Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime.AddSeconds(iAdCdTime)).ToString(), true);

                // Optional; it runs last, after the cooldown is saved.
                if (CallbackForEditer != null)
                {
                    Debug.Log("=============廣告封包回覆關閉Loading=============");
                    CallbackForEditer.Invoke();
                }
            }, false);
    }

    /// <summary>
    /// 請求 商店類型所有列表
    /// </summary>
    public void RequestStoreTypeList(Action Callback)
    {
        // The loading counter is raised before sending and lowered at the end of the response
        // handler, after Callback.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        Singleton<NetWorkModule>.Ins.SendPacket(new GetStoreTypeListPacket(), (iResPackt) =>
        {
            var storeModule = Singleton<StoreModule>.Ins;
            // Both lists are cleared before refilling, so a repeat call replaces them rather than
            // appending. The settings and have-read lists are rebuilt only after the type IDs are
            // added.
            storeModule.m_stroeTypeList.Clear();
            storeModule.m_storeSettingsDataList.Clear();

            storeModule.m_stroeTypeList.AddRange(iResPackt.GetStoreTypeListRes.typeIDList);
            storeModule.SetStoreSettingsDataList();
            storeModule.SetStoreHaveReadList();
            Callback.Invoke();
            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
        }, false);
    }
}

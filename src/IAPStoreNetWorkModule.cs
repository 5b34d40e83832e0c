/*
 * Sends in-app purchase traffic to the game server and applies the replies to shared singleton
 * modules. Product and subscription list requests clear and refill lists on IAPModule (or on
 * GrownUpModule for action type 5), then ask the store layer for the matching SDK products before
 * the caller's callback runs. Purchase and subscription requests send the store receipt data. On
 * the home page the reply is handled at once; anywhere else it is wrapped into one cached handler
 * that ExecuteIapCallback runs later. Each reply handler turns the server error code into state
 * updates or dialogs, then sends tracking events, and the retry overloads resend a stored receipt
 * through the same paths.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.teldatia.game.protobuf;

/// <summary>
/// The one piece of state is m_cacheIapCallback, a deferred reply handler that takes the UI
/// callback to run afterwards. It is set only when a purchase, subscription or gift reply arrives
/// away from the home page, and ExecuteIapCallback consumes it once. A second deferred reply that
/// arrives before that call replaces the first one.
/// </summary>
public class IAPStoreNetWorkModule : DataModuleBase
{
    #region 內部屬性/參數
    // iOS回來，所以先暫存Callback
    private Action<Action> m_cacheIapCallback = null;
    #endregion

    #region Logic
    /// <summary>
    /// Does nothing, so messages sent to this module are ignored.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    /// <summary>
    /// Does nothing here and does not call iPrepareForDestroyEndCallBack.
    /// </summary>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    #region 編輯器會去計算IAP_CashType若是移動 可能影響AssetBundle打包
    /// <summary>
    /// Returns 2 in every case: the first assignment and the one inside the region set the same
    /// value, so no platform or setting changes the result.
    /// </summary>
    public int IAP_CashType()
    {
        int cashType = 2;
        #region CashType暫時寫死
        cashType = 2;
        #endregion
        return cashType;
    }
    #endregion

    #region 向後台請求有哪些商品
    /// <summary>
    /// 向後台請求有哪些商品
    /// </summary>
    /// <param name="iActionType"></param>
    /// <param name="iPlatform"></param>
    /// <param name="iCashType"></param>
    /// <param name="iChannelType"></param>
    public void RequestCashItemListPacket(int iActionType, int iPlatform, int iCashType, int iChannelType, Action callBack) {
        // When the IAP switch in project settings is off, no packet is sent and callBack runs
        // immediately. The product lists then keep whatever they held before.
        if (RPS_ProjectSettings.Get_IAPState) {
            Debug.Log("iPlatform=" + iPlatform + " ,iCashType=" + iCashType + " ,iChannelTyp=" + iChannelType);
            // Raises the shared loading counter; the matching LoadingCount_Sub is in the reply
            // handler.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();

            CashItemListPacket iPacket = new CashItemListPacket();
            iPacket.actionType = iActionType;
            iPacket.platform = iPlatform;
            iPacket.cashType = iCashType;
            iPacket.channelType = iChannelType;
            Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (RootPacket iResPackt) => {
                Debug.Log("=====儲值:要求核對後台並取得列表=====");
                IAPModule tIAPModule = Singleton<IAPModule>.Ins;
                #region 動態IAP，小王富翁
                GrownUpModule tGrownUpModule = Singleton<GrownUpModule>.Ins;

                // Action type 5 replaces only GrownUpModule.m_cashGrownUpDataList with the reply's
                // items and leaves the IAPModule lists, month cards and refill data as they were.
                // Any other action type rebuilds the IAPModule lists instead.
                if (iActionType == 5)
                {
                    tGrownUpModule.m_cashGrownUpDataList.Clear();
                    tGrownUpModule.m_cashGrownUpDataList.AddRange(iResPackt.CashItemListRes.itemList);
                }
                else
                {
                    // Six lists are cleared before refilling, so nothing from an earlier reply
                    // survives. Month card info and refill activity data come straight from the
                    // reply, while the item list goes through SetCashItemAndMonthCardList.
                    tIAPModule.m_cashItemClassList.Clear();
                    tIAPModule.m_cashMonthCardDataList.Clear();
                    tIAPModule.m_cashMonthCardInfoList.Clear();
                    tIAPModule.m_refillActiveDataList.Clear();

                    tIAPModule.m_activityRewardSerialIDList.Clear();
                    tIAPModule.m_activityRewardIDList.Clear();
                    tIAPModule.SetCashItemAndMonthCardList(iResPackt.CashItemListRes.itemList);
                    tIAPModule.m_cashMonthCardInfoList.AddRange(iResPackt.CashItemListRes.monthCard);
                    tIAPModule.m_refillActiveDataList.AddRange(iResPackt.CashItemListRes.refillActiveData);
                }
                #endregion

                // Runs after both branches. The server's first-gift flag overwrites the local
                // value and is saved under the player pref key isFirstIAP.
                Singleton<IAPModule>.Ins.isReceiveFristGift = iResPackt.CashItemListRes.isReceiveFristGift;
                Singleton<PlayerPrefsModule>.Ins.SetInt("isFirstIAP", iResPackt.CashItemListRes.isReceiveFristGift);
                // The SDK ids taken from the reply's item list are looked up in the store.
                // callBack runs only inside that lookup's completion, whatever bool it reports.
                Singleton<IAPModule>.Ins.GetAllProductList(Singleton<IAPModule>.Ins.GetCashItemSdkID(iResPackt.CashItemListRes.itemList), (bool b) =>
                {
                    callBack();
                    Debug.Log("=====儲值:成功取得後台列表=====");
                });
                // Lowers the loading counter right after the store lookup starts, without waiting
                // for it to finish.
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            }, false);
        } else {
            // This branch raised no loading counter, so none is lowered here.
            callBack();
            Debug.Log("=====儲值:暫不開放=====");
        }
    }
    #endregion

    #region 向後台告知請求購買哪款商品
    /// <summary>
    /// iOS自動做中斷交易時呼叫
    /// </summary>
    /// <param name="iCallback"></param>
    public void ExecuteIapCallback(Action iCallback)
    {
        // Runs the cached reply handler at most once. The field is copied and cleared before the
        // call, so a handler stored while it runs is kept, and a repeat call cannot replay the old
        // reply. The handler receives iCallback as its UI callback, which the result handlers use
        // as the dialog close action. With nothing cached, iCallback runs directly if it is not
        // null.
        if (m_cacheIapCallback != null)
        {
            Action<Action> tTempIapCallback = m_cacheIapCallback;
            m_cacheIapCallback = null;
            tTempIapCallback(iCallback);
        }
        else if (iCallback != null)
        {
            iCallback();
        }
    }
    /// <summary>
    /// Sends a purchase to the server for verification. The serial ID and refill activity ID come
    /// from iCashItemClassData; the store signature and the original receipt JSON come from
    /// iIapProductData. iCloseLoadingCallBack is invoked with no null check once a reply arrives,
    /// whatever its error code.
    /// </summary>
    public void RequestPurchasePacket(CashItemClass iCashItemClassData, IapProductData iIapProductData, Action iUpdateUiCallBack, Action iCloseLoadingCallBack)
    {
        PurchasePacket iPacket = new PurchasePacket();
        {
            iPacket.sid = iCashItemClassData.serialID;
            iPacket.confirmTransactions = iIapProductData.Signature;
            iPacket.billingData = iIapProductData.OriginalJson;
            // A charge ID is sent only in the JpOnlyJ build; every other build sends an empty
            // string.
            iPacket.chargeId = RPS_ProjectSettings.isVersion_JpOnlyJ ? Singleton<VseControllerModule>.Ins.ChargeID : string.Empty;
            iPacket.refillActiveID = iCashItemClassData.refillActiveID;
        }
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (RootPacket iResPackt) =>
        {
            // The send state for this product is saved as soon as any reply arrives, before the
            // error code is read.
            Singleton<IAPModule>.Ins.SaveSendIapState(iIapProductData);
            // On the home page the reply is handled now with the caller's UI callback. Elsewhere
            // it is stored with iIsIapCall set to true, and iUpdateUiCallBack is dropped; the
            // callback later passed to ExecuteIapCallback is used in its place.
            if (Singleton<Home_UIView>.Ins.IsHomePageEntrance())
            {
                SetBuyIAPProductRes(iCashItemClassData, iIapProductData, iResPackt, iUpdateUiCallBack);
            }
            else
            {
                m_cacheIapCallback = new Action<Action>((Action iCallBack) =>
                {
                    SetBuyIAPProductRes(iCashItemClassData, iIapProductData, iResPackt, iCallBack, true);
                });
            }
            // Runs after either branch, so loading closes even when the result is deferred.
            iCloseLoadingCallBack();
        }, false);
    }
    #endregion

    #region 請求購買商品回復封包處理
    /// <summary>
    /// 處理購買商品回復封包
    /// </summary>
    /// <param name="iRootPacket"></param>
    private void SetBuyIAPProductRes(CashItemClass iCashItemClassData, IapProductData iIapProductData, RootPacket iRootPacket, Action iUpdateUiCallBack, bool iIsIapCall = false)
    {
        IAPModule tIAPModule = Singleton<IAPModule>.Ins;

        #region Track_SendDataToSystem
        // Content type for the fb_ events: sell type 4 gives MonthCard, sell type 5 gives GrownUp,
        // and any other value gives Diamond (for example, sellType 1 reports Diamond).
        string tProductMunType = eIAPType.Diamond.ToString();
        if (iCashItemClassData.sellType == 4)
        {
            tProductMunType = eIAPType.MonthCard.ToString();
        }
        else if (iCashItemClassData.sellType == 5)
        {
            tProductMunType = eIAPType.GrownUp.ToString();
        }
        #endregion

        // Error code 0 means success. Negative codes listed in eBuyIAPProductResErrorCode get
        // their own dialog. Any other code, such as -5 or -10, goes to
        // RPSUtility.Logic.UniversalErrorCode, and so do the subscription codes -7, -8 and -9,
        // which have no case in this switch.
        int tErrorCode = iRootPacket.PurchaseRes.errorCode;
        #region 處理錯誤代碼
        switch ((eBuyIAPProductResErrorCode)tErrorCode)
        {
            #region 購買成功
            case eBuyIAPProductResErrorCode.complete:
                #region 第一次購買，就得到額外贈送超值實惠1000鑽
                // The first-gift flag only moves from 0 to 1; any other value is kept. The result
                // is saved under isFirstIAP on every success.
                if (tIAPModule.isReceiveFristGift == 0)
                {
                    tIAPModule.isReceiveFristGift = 1;
                }
                Singleton<PlayerPrefsModule>.Ins.SetInt("isFirstIAP", tIAPModule.isReceiveFristGift);
                #endregion

                // Sell type 4 replaces the month card info list with the reply's list. Sell type 5
                // changes no local state here. Every other sell type records its serial ID through
                // SetFirstBuyStates and SetRewardUseTime.
                if (iCashItemClassData.sellType == 4)
                {
                    tIAPModule.m_cashMonthCardInfoList.Clear();
                    tIAPModule.m_cashMonthCardInfoList.AddRange(iRootPacket.PurchaseRes.monthCard);
                }
                else if (iCashItemClassData.sellType == 5)
                {
                    #region IAP.GrownUp處理
                    #endregion
                }
                else
                {
                    #region 記錄已購買過的商品(不會再出現，但還要告知玩家買過)
                    tIAPModule.SetFirstBuyStates(iCashItemClassData.serialID);
                    #endregion

                    #region 記錄已購買商品的第一次使用時間
                    tIAPModule.SetRewardUseTime(iCashItemClassData.serialID);
                    #endregion
                }

                #region 顯示獲得累積禮包文字框
                // Sell type 5 shows no reward frame and calls the UI callback only on the direct
                // path, never for a deferred reply. Other sell types pass the reply's item list
                // through GetObjClassMany_to_One into the reward frame and hand the frame the UI
                // callback on both paths.
                if (iCashItemClassData.sellType == 5)
                {
                    if (iUpdateUiCallBack != null && iIsIapCall == false)
                    {
                        iUpdateUiCallBack();
                    }
                }
                else
                {
                    #region 有進行做任何事情
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iRootPacket.PurchaseRes.itemList), true, iUpdateUiCallBack);
                    #endregion
                }
                #endregion

                #region Track
                // SetTrack sends an extra event only for listed identifiers. The purchase event
                // then carries the content type, the serial ID, an item count of one and the
                // currency from GetSDKMoneyType.
                SetTrack(iCashItemClassData.identifier);
                Dictionary<string, object> tFbTrackDictionary = new Dictionary<string, object>();
                #region fb_content內容
                //fb_content產品id
                tFbTrackDictionary.Add("fb_content_type", tProductMunType);
                tFbTrackDictionary.Add("fb_content_id", iCashItemClassData.serialID);
                #endregion
                //內容個數
                tFbTrackDictionary.Add("fb_num_items", 1);
                //貨幣
                tFbTrackDictionary.Add("fb_currency", Singleton<IAPModule>.Ins.GetSDKMoneyType(iCashItemClassData.identifier));
                Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_PURCHASED, tFbTrackDictionary);
                #endregion
                break;
            #endregion
            #region 請求指定的限時禮包Id不存在
            // Each error dialog gets the UI callback as its close action only for a deferred
            // reply. On the direct path it gets null, so the caller's callback does not run for
            // failures.
            case eBuyIAPProductResErrorCode.notExist:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_product), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 三個月內未購買過方案A，不接受方案C
            case eBuyIAPProductResErrorCode.passFail:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_iap_pass_fail), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 防止玩家使用非法手段。例如：破解底層獲得付費代幣
            case eBuyIAPProductResErrorCode.failLog:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_iap_fail), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 無法購買同類商品
            case eBuyIAPProductResErrorCode.notbuy:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_have_buy), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 無充值活動獎勵領取ID
            case eBuyIAPProductResErrorCode.noRedwardID:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_box_reflash), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 購買多次的動態禮包
            case eBuyIAPProductResErrorCode.grownUpHaveBuy:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_have_buy), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            default:
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)tErrorCode, iIsIapCall ? iUpdateUiCallBack : null);
                break;
        }
        #endregion

        #region Track_SendDataToSystem
        #region 玩家在網站上完成付款後後台反回結果
        Dictionary<string, object> tFbTrackDictionary_ProductSuccessed = new Dictionary<string, object>();
        // From here on the code runs for every error code, success or not: fb_success is 1 only
        // when the code is 0, so a reply with -4 sends 0.
        tFbTrackDictionary_ProductSuccessed.Add("fb_success", tErrorCode == 0 ? 1 : 0);
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_ADDED_PAYMENT_INFO, tFbTrackDictionary_ProductSuccessed);
        #endregion

        #region 玩家在過程中有新增付款資訊
        Dictionary<string, object> tFbTrackDictionary_CheckoutProcess = new Dictionary<string, object>();
        #region fb_content內容
        //fb_content產品id
        tFbTrackDictionary_CheckoutProcess.Add("fb_content_type", tProductMunType);
        tFbTrackDictionary_CheckoutProcess.Add("fb_content_id", iCashItemClassData.serialID);
        #endregion
        //內容個數
        tFbTrackDictionary_CheckoutProcess.Add("fb_num_items", 1);
        //貨幣
        tFbTrackDictionary_CheckoutProcess.Add("fb_currency", Singleton<IAPModule>.Ins.GetSDKMoneyType(iCashItemClassData.identifier));
        //付款資訊成功
        tFbTrackDictionary_CheckoutProcess.Add("fb_payment_info_available", tErrorCode == 0 ? 1 : 0);
        // The checkout event repeats the content fields and adds fb_payment_info_available, which
        // follows the same 0-or-1 rule.
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_INITIATED_CHECKOUT, tFbTrackDictionary_CheckoutProcess);
        #endregion
        #endregion

        #region Track_SE_Asia
        // Only the SE Asia build reports to Brabevel. A success event is sent only for errorCode 0,
        // but the transaction log is written every time: status 1 on success and -1 otherwise.
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA) {
            BrabevelModule tBrabevelModule = Singleton<BrabevelModule>.Ins;
            #region 共用參數
            // The payment method is fixed to google, and the defaults describe a Diamond purchase.
            // For example, sellType 4 with amount 100 logs name Monthly Card, type Diamond and
            // amount 100. Sell type 5 logs the fixed text VIP Growth Gift as the amount.
            string tPaymentMethod = "google";
            string tBrabevelItemName = "Diamond";
            string tBrabevelItemType = "Diamond";
            string tBrabevelAmount = iCashItemClassData.amount.ToString();
            if (iCashItemClassData.sellType == 4)
            {
                tBrabevelItemName = "Monthly Card";
                tBrabevelItemType = "Diamond";
                tBrabevelAmount = iCashItemClassData.amount.ToString();
            }
            else if (iCashItemClassData.sellType == 5)
            {
                tBrabevelItemName = "VIP Growth Gift";
                tBrabevelItemType = "Pack";
                tBrabevelAmount = "VIP Growth Gift";
            }
            #endregion

            int tStatus = -1;
            if (tErrorCode == 0) {
                tStatus = 1;
                tBrabevelModule.BrabevelInAppPurchaseTracking(iCashItemClassData.price_nt, tBrabevelItemName, iCashItemClassData.identifier, Singleton<IAPModule>.Ins.GetSDKMoneyType(iCashItemClassData.identifier));
            }
            
            // The transaction log takes the user ID from GetBrabevelUserId and the store OrderID
            // from iIapProductData. price_nt is used as the price for both the success event and
            // the log.
            tBrabevelModule.BrabevelInAppPurchaseTransactionLog("2", tBrabevelModule.GetBrabevelUserId(), "IAP", tPaymentMethod, iCashItemClassData.identifier,
                iIapProductData.OrderID, iCashItemClassData.price_nt, tBrabevelItemType, tBrabevelAmount, tStatus.ToString());
        }
        #endregion
    }
    #endregion

    #region 動作回饋
    /// <summary>
    /// Maps a product identifier to a tracking event. Each branch accepts one identifier under two
    /// prefixes; a null identifier, or one that matches no branch, sends nothing. Equals compares
    /// exactly and with case, so a store id must match a literal character for character.
    /// </summary>
    private void SetTrack(string iIdentifier)
    {
        if (iIdentifier == null)
        {
            return;
        }
        if (iIdentifier.Equals("teldatia.gp.t12k_05385") || iIdentifier.Equals("teldatia.app.t12k_05385"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_05900);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_02585") || iIdentifier.Equals("teldatia.app.t12k_02585"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_02700);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_01485") || iIdentifier.Equals("teldatia.app.t12k_01485"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_01500);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_00725") || iIdentifier.Equals("teldatia.app.t12k_00725"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_00750);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_00470") || iIdentifier.Equals("teldatia.app.t12k_00470"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_00480);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_00230") || iIdentifier.Equals("teldatia.app.t12k_00230"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_00240);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_00135") || iIdentifier.Equals("teldatia.app.t12k_00135"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_00135);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_00045") || iIdentifier.Equals("teldatia.app.t12k_00045"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_00045);
        }
    }
    #endregion

    #region Subscription
    #region 向後台請求有哪些訂閱商品
    /// <summary>
    /// Unlike the product list request, this one ignores the IAP switch and touches no loading
    /// counter. The reply clears m_subscriptionClassList and refills it through
    /// SetSubscriptionClassList. The store is then queried with SDK ids read from that refilled
    /// list rather than from the raw reply, and callBack runs when that query completes.
    /// </summary>
    public void RequestSubscriptionListPacket(int iPlatform, int iCashType, int iChannelType, Action callBack)
    {
        Debug.Log("iPlatform=" + iPlatform + " ,iCashType=" + iCashType + " ,iChannelTyp=" + iChannelType);

        SubscriptionListPacket iPacket = new SubscriptionListPacket();
        iPacket.platform = iPlatform;
        iPacket.cashType = iCashType;
        iPacket.channelType = iChannelType;
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (RootPacket iResPackt) =>
        {
            Debug.Log("=====儲值訂閱:要求核對後台並取得列表=====");
            IAPModule tIAPModule = Singleton<IAPModule>.Ins;
            tIAPModule.m_subscriptionClassList.Clear();
            tIAPModule.SetSubscriptionClassList(iResPackt.SubscriptionListRes.itemList);
            tIAPModule.GetAllProductList(tIAPModule.GetSubscriptionSdkID(tIAPModule.m_subscriptionClassList), (bool b) =>
            {
                callBack();
                Debug.Log("=====儲值訂閱:成功取得後台列表=====");
            });
        }, false);
    }
    #endregion

    #region 向後台告知請求購買哪款訂閱商品
    // iOS回來，所以先暫存Callback
    public void RequestSubscriptionPacket(SubscriptionClass iSubscriptionData, IapProductData iIapProduct, Action iUpdateUiCallBack, Action iCloseLoadingCallBack) {
        // Builds the subscription packet the same way RequestPurchasePacket builds its packet,
        // minus the refill activity ID. The reply also follows the same pattern: it saves the send
        // state first, takes the home-page-or-deferred split, then calls iCloseLoadingCallBack.
        SubscriptionPacket iPacket = new SubscriptionPacket();
        {
            iPacket.sid = iSubscriptionData.sid;
            iPacket.confirmTransactions = iIapProduct.Signature;
            iPacket.billingData = iIapProduct.OriginalJson;
            iPacket.chargeId = RPS_ProjectSettings.isVersion_JpOnlyJ ? Singleton<VseControllerModule>.Ins.ChargeID : string.Empty;
        }
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (RootPacket iResPackt) => {
            Singleton<IAPModule>.Ins.SaveSendIapState(iIapProduct);
            if (Singleton<Home_UIView>.Ins.IsHomePageEntrance()) {
                SetBuySubscriptionRes(iResPackt, iSubscriptionData, iUpdateUiCallBack);
            } else {
                // A deferred subscription reply is wrapped with iIsIapCall set to true and
                // replaces any handler already cached.
                m_cacheIapCallback = new Action<Action>((Action iCallback) => {
                    SetBuySubscriptionRes(iResPackt, iSubscriptionData, iCallback, true);
                });
            }
            iCloseLoadingCallBack();
        }, false);
    }
    #endregion

    #region 請求購買商品回復封包處理
    /// <summary>
    /// 處理購買商品回復封包
    /// </summary>
    /// <param name="iRootPacket"></param>
    private void SetBuySubscriptionRes(RootPacket iRootPacket, SubscriptionClass iSubscriptionData, Action iUpdateUiCallBack, bool iIsIapCall = false)
    {
        int tErrorCode = iRootPacket.SubscriptionRes.errorCode;

        // The subscription settings are looked up before the switch but used only by the
        // failSubscription case, which puts their title into its message.
        SubscribeData mSubscriptionSettingsData = Singleton<IAPModule>.Ins.GetSubscribeSettingsDataBySubscribeID(iSubscriptionData.subscriptionID);
        #region 處理錯誤代碼
        switch ((eBuyIAPProductResErrorCode)tErrorCode)
        {
            #region 購買成功
            case eBuyIAPProductResErrorCode.complete:
                #region 更新訂閱成功啟動狀態
                // On success, the subscribe state and the completion frame are set for this
                // subscription ID, and m_haveSubscriptionIDList is reset to hold only that ID.
                Singleton<IAPModule>.Ins.SetSubscribeState(iSubscriptionData.subscriptionID);
                Singleton<GlobalUIModule>.Ins.SubscriptionCompleted_Frame(iSubscriptionData.subscriptionID); 
                #endregion

                Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Clear();
                Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Add(iSubscriptionData.subscriptionID);
                // The UI callback is invoked here without a null check on both the direct and
                // deferred paths, so callers pass an action; the retry overload passes an empty
                // one.
                iUpdateUiCallBack();

                #region 第一次購買，就得到額外贈送超值實惠1000鑽
                // Same first-gift rule as for products: 0 becomes 1 and other values stay.
                if (Singleton<IAPModule>.Ins.isReceiveFristGift == 0)
                {
                    Singleton<IAPModule>.Ins.isReceiveFristGift = 1;
                }
                Singleton<PlayerPrefsModule>.Ins.SetInt("isFirstIAP", Singleton<IAPModule>.Ins.isReceiveFristGift);

                #endregion
                #region Track
                SetSubscriptionTrack(iSubscriptionData.identifier);
                Dictionary<string, object> tFbTrackDictionary = new Dictionary<string, object>();
                #region fb_content內容
                //fb_content產品id
                tFbTrackDictionary.Add("fb_content_type", eIAPType.Subscription.ToString());
                tFbTrackDictionary.Add("fb_content_id", iSubscriptionData.subscriptionID);
                #endregion
                //內容個數
                tFbTrackDictionary.Add("fb_num_items", 1);
                //貨幣
                tFbTrackDictionary.Add("fb_currency", Singleton<IAPModule>.Ins.GetSDKMoneyType(iSubscriptionData.identifier));
                Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_PURCHASED, tFbTrackDictionary);
                #endregion
                break;
            #endregion
            #region 訂購的商品ID不存在
            case eBuyIAPProductResErrorCode.notExist:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_product), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 防止玩家使用非法手段。例如：破解底層獲得付費代幣
            case eBuyIAPProductResErrorCode.failLog:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_iap_fail), iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 已經有訂閱項目在進行
            case eBuyIAPProductResErrorCode.haveSubscription:
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Iap.have_subscription), iIsIapCall ? iUpdateUiCallBack : null);//目前仍有訂閱內容存在
                break;
            #endregion
            #region 訂閱失敗
            case eBuyIAPProductResErrorCode.failSubscription:
                // The failure text is a format string filled with the subscription title from the
                // settings looked up before the switch.
                string tSubscriptionFailMsg = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_subscription_fail), mSubscriptionSettingsData.subscribeTitle);
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_title_subscription_fail),
                    tSubscriptionFailMsg, iIsIapCall ? iUpdateUiCallBack : null);
                break;
            #endregion
            #region 訂閱失敗，因為玩家沒有綁定FB帳號
            case eBuyIAPProductResErrorCode.bindAccount:
                // The first dialog's confirm button opens a second dialog, and confirming that one
                // restarts the game. The first dialog's other button gets the deferred UI
                // callback, or an empty action on the direct path.
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog_full(false, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_subscription_not_bind),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.Cancel_text), Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Iap.go_bind), () =>
                    {
                        Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.login_bind_facebook),
                            () =>
                            {
                                // Set before ReStartGame so the chosen login kind is in place when
                                // the restart runs.
                                GameProgressModule.Last_ReLoginKind = eAccountType.CustomSelect;
                                Singleton<GameProgressModule>.Ins.ReStartGame();
                            },
                            () =>
                            {
                            });
                    }, iIsIapCall ? iUpdateUiCallBack : () =>
                    {
                    });
                break;
            #endregion
            default:
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)tErrorCode, iIsIapCall ? iUpdateUiCallBack : null);
                break;
        }
        #endregion

        #region Track_SendDataToSystem
        #region 玩家在網站上完成付款後後台反回結果
        Dictionary<string, object> tFbTrackDictionary_ProductSuccessed = new Dictionary<string, object>();
        // As for products, both fb_ events are sent for every reply, with a success value of 1
        // only for code 0.
        tFbTrackDictionary_ProductSuccessed.Add("fb_success", tErrorCode == 0 ? 1 : 0);
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_ADDED_PAYMENT_INFO, tFbTrackDictionary_ProductSuccessed);
        #endregion

        #region 玩家在過程中有新增付款資訊
        Dictionary<string, object> tFbTrackDictionary_CheckoutProcess = new Dictionary<string, object>();
        #region fb_content內容
        //fb_content產品id
        tFbTrackDictionary_CheckoutProcess.Add("fb_content_type", eIAPType.Subscription.ToString());
        tFbTrackDictionary_CheckoutProcess.Add("fb_content_id", iSubscriptionData.subscriptionID);
        #endregion
        //內容個數
        tFbTrackDictionary_CheckoutProcess.Add("fb_num_items", 1);
        //貨幣
        tFbTrackDictionary_CheckoutProcess.Add("fb_currency", Singleton<IAPModule>.Ins.GetSDKMoneyType(iSubscriptionData.identifier));
        //付款資訊成功
        tFbTrackDictionary_CheckoutProcess.Add("fb_payment_info_available", tErrorCode == 0 ? 1 : 0);
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_INITIATED_CHECKOUT, tFbTrackDictionary_CheckoutProcess);
        #endregion
        #endregion
    }
    #endregion

    #region 動作回饋
    /// <summary>
    /// Uses the same matching rule as SetTrack, for subscription identifiers. The gp and ios
    /// literals for silver and gold differ in letter case, and because Equals is case-sensitive,
    /// each must match exactly as written.
    /// </summary>
    private void SetSubscriptionTrack(string iIdentifier)
    {
        if (iIdentifier == null)
        {
            return;
        }
        if (iIdentifier.Equals("teldatia.gp.t12k_automonth_bronze") || iIdentifier.Equals("teldatia.ios.t12k_automonth_bronze"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_month_bronze);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_automonth_silver") || iIdentifier.Equals("teldatia.ios.t12k_automonth_Silver"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_automonth_silver);
        }
        else if (iIdentifier.Equals("teldatia.gp.t12k_automonth_gold") || iIdentifier.Equals("teldatia.ios.t12k_automonth_Gold"))
        {
            Singleton<TrackingModule>.Ins.TrackNormalEvent(TrackingModule.EnumPartyTrack.purchase_t12k_automonth_gold);
        }
    }
    #endregion
    #endregion

    #region 請求鑽石帳戶
    /// <summary>
    /// 向後台請求鑽石帳戶
    /// </summary>
    /// <param name="iCallBack"></param>
    public void RequestGetDiamodAmount(Action<RootPacket> iCallBack)
    {
        // Loading is raised before the send and lowered in the reply handler for both outcomes.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        GetDiamodAmount iPacket = new GetDiamodAmount();
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (RootPacket iResPackt) =>
        {
            // iCallBack receives the whole reply only when its error code is 0. Otherwise a data
            // error dialog is shown and iCallBack is not called.
            if (iResPackt.GetDiamodAmountRes.errorCode == 0)
            {
                iCallBack(iResPackt);
            }
            else
            {
                // This dialog is shown with no close action.
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                    Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error));
            }
            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
        }, false);
    }
    #endregion
    #endregion

    #region IAP輸贏家GC
    #region 儲值 -購買封包失敗重發
    /// <summary>
    /// 購買封包失敗重發
    /// </summary>
    /// <param name="iIapProduct"></param>
    #region IAP輸贏家GC_補發驗證
    public void RequestLastIapProductToSever(CashItemClass iCashItemClassData, IapProductData iIapProduct, Action iCallback) {
        // Resends a stored product receipt. The UI update is an empty action, and iCallback takes
        // the close-loading slot, so it runs once the server replies. The result still goes
        // through the home-page-or-deferred split.
        RequestPurchasePacket(iCashItemClassData, iIapProduct, () => { }, iCallback);
    } 
    #endregion
    #endregion

    #region 訂閱 -購買封包失敗重發
    #region IAP輸贏家GC_補發驗證
    /// <summary>
    /// Resends a stored subscription receipt the same way, with an empty UI update and iCallback
    /// run once the server replies.
    /// </summary>
    public void RequestLastIapProductToSever(SubscriptionClass iSubscriptionData, IapProductData iIapProduct, Action iCallback) {
        RequestSubscriptionPacket(iSubscriptionData, iIapProduct, () => { }, iCallback);    
        
    }
    #endregion
    #endregion

    #region 禮包-購買封包失敗重發
    #region IAP輸贏家GC_補發驗證
    /// <summary>
    /// Resends a gift receipt through GiftPackageNetModule. When that module's close-loading
    /// callback runs, its cached reply handler is copied into this module's slot, so
    /// ExecuteIapCallback here also runs deferred gift results; iCallback runs after that copy.
    /// </summary>
    public void RequestLastIapProductToSever(IAPModule.eGiftFrom from, GiftInfoClass iGiftInfoClass, IapProductData iIapProduct, Action iCallback) {
        Singleton<GiftPackageNetModule>.Ins.RequestPurchaseGiftPacket(from, iGiftInfoClass, iIapProduct, () => { }, () => {
            m_cacheIapCallback = Singleton<GiftPackageNetModule>.Ins.GetCacheCallback_IapProduct();
            iCallback();
        });
    } 
    #endregion
    #endregion
    #endregion

    #region ENUM
    /// <summary>
    /// 購買商品回復錯誤代碼
    /// </summary>
    private enum eBuyIAPProductResErrorCode
    {
        /// <summary>
        /// Server error codes for purchase and subscription replies. Codes in the gaps, such as -5,
        /// -6 and -10, have no member and fall to the default case.
        /// </summary>
        complete = 0,       /*購買成功*/
        notExist = -1,      /*請求指定的限時禮包Id不存在*/
        passFail = -2,      /*三個月內未購買過方案A，不接受方案C*/
        failLog = -3,           /*防止玩家使用非法手段。例如：破解底層獲得付費代幣*/
        notbuy = -4,             /*無法購買同類商品*/
        haveSubscription = -7,  /*已經有訂閱項目在進行*/
        failSubscription = -8,  /*訂閱失敗*/
        bindAccount = -9,       /*訂閱失敗，因為玩家沒有綁定FB帳號*/
        noRedwardID = -11,      /*無充值活動獎勵領取ID*/
        grownUpHaveBuy = -12,   /*購買多次的動態禮包*/
    }

    /// <summary>
    /// IAP輸贏家GC_補發驗證_紀錄購買金錢類型
    /// </summary>
    private enum eTrackMoney
    {
        /// <summary>
        /// The members take the implicit values 0 through 7 in declaration order.
        /// </summary>
        money2990,
        money1490,
        money890,
        money450,
        money300,
        money150,
        money90,
        money30,
    }
    #endregion
}

/*
 * Sends month card requests to the server and turns each reply's error code into MonthCardModule
 * updates, a reward frame or a dialog: one lists the cards, one claims a card's daily reward and
 * one buys a card. Each public method builds its packet and wraps the reply handling in a lambda.
 * The lambda captures the caller's arguments and is passed to NetWorkModule.SendPacket. Every
 * handler ends by calling the caller's close callback, whatever the code, so the caller can hide
 * its loading view after success and failure alike.
 */
using System;
using com.teldatia.game.protobuf;
public class MonthCardNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Reply codes shared by the three month card responses. Each handler acts on only some of them
    /// and sends the rest to its default branch. The values differ from the mail module's codes;
    /// for example, -2 means the card does not exist here.
    /// </summary>
    enum MonthCardErrorCode
    {
        complete = 0,
        dataError = -1,
        notExist = -2,
        notReceived = -3,
        received = -4,
        buyLvLimit = -5,
        moneyNotEnough = -6,
        haveBuy = -7
    }

    /// <summary>
    /// 向Server抓首頁資訊
    /// </summary>
    /// <param name="iShowMessage">為true顯示伺服器回應的message (false不顯示)</param>
    public void RequestGetMonthInfoListPacket(Action iCloseLoadingCallBack, bool iShowMessage = true)
    {
        // The request carries no fields; the server returns the full card list in the reply.
        GetMonthInfoListPacket packetGetMonthInfo = new GetMonthInfoListPacket();
        // On success the returned list is handed to MonthCardModule. On dataError, iShowMessage
        // decides between a dialog and a log warning only; with it false, nothing is shown to the
        // player.
        Action<RootPacket> getMonthInfoCallBack = (iResPacket) =>
        {
            int errorCode = iResPacket.GetMonthInfoListRes.errorCode;
            switch ((MonthCardErrorCode)errorCode)
            {
                case MonthCardErrorCode.complete:
                    Singleton<MonthCardModule>.Ins.SetMonthInfo(iResPacket.GetMonthInfoListRes.monthInfoList);
                    break;
                case MonthCardErrorCode.dataError:
                    if (iShowMessage)
                    {
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_data_error), null);
                    }
                    else
                    {
                        UnityEngine.Debug.LogWarning("**********月卡目前無資料 或是 月卡系統已關閉**********");
                    }
                    break;
                // Every other code, including the card-specific ones, gets the generic
                // undefined-code dialog rather than the shared error handler.
                default:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_undefine_code), null);
                    break;
            }
            // Runs after every branch, so the caller's loading view is closed even on an error.
            iCloseLoadingCallBack();
        }; Singleton<NetWorkModule>.Ins.SendPacket(packetGetMonthInfo, getMonthInfoCallBack);
    }

    /// <summary>
    /// 向Server通知玩家要求領取月卡的每日獎勵
    /// </summary>
    public void RequestGetMonthInfoReward(int iMonthCardID, Action iCloseLoadingCallBack)
    {
        GetMonthInfoReward packetMonthInfoReward = new GetMonthInfoReward();
        // The card is identified only by its ID; the same ID is captured by the lambda to mark the
        // card as received on success.
        packetMonthInfoReward.monthInfoID = iMonthCardID;
        Action<RootPacket> getMonthInfoRewardCallBack = (iResPacket) =>
        {
            int errorCode = iResPacket.GetMonthInfoRewardRes.errorCode;
            switch ((MonthCardErrorCode)errorCode)
            {
                // On success the returned lists are merged into one for the reward frame. The card
                // is then marked as received and a local notification is scheduled.
                case MonthCardErrorCode.complete:
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.GetMonthInfoRewardRes.getList),
                                                                         true,
                                                                         null,
                                                                         null,
                                                                         GlobalUIModule.eCongratutualType.CongratutualGet);
                    Singleton<MonthCardModule>.Ins.SetIsReceive(iMonthCardID);
                    // 可以領取月卡贈送的鑽石的通知(一天)
                    TeldatiaLocalNotification.Schdule();
                    break;
                // Card-level failures each show a system dialog with their own text; received
                // reuses the deposit screen's already-received phrase.
                case MonthCardErrorCode.notExist:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_product), null);
                    break;
                case MonthCardErrorCode.notReceived:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_cant_receive), null);
                    break;
                case MonthCardErrorCode.received:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Deposit.Is_Receive), null);
                    break;
                // Codes not handled above, such as dataError, buyLvLimit or moneyNotEnough, go to
                // the shared error handler.
                default:
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)errorCode);
                    break;
            }
            iCloseLoadingCallBack();
        }; Singleton<NetWorkModule>.Ins.SendPacket(packetMonthInfoReward, getMonthInfoRewardCallBack);
    }

    /// <summary>
    /// 要求伺服器開通月卡
    /// server 會回傳GetList(item/equip,..)
    /// client 只需要關閉loading 然後帶server回傳的GetList帶入RPSUtility.Convert.GetObjClassMany_to_One()
    /// 回傳 給client 用帶入RPSUtility.Logic.SetToDataModule_ReturnDiff()
    /// </summary>
    public void RequestGetMonthInfoBuy(MonthCardData iMonthCardData, Action iCloseCallBack)
    {
        GetMonthInfoBuy packetMonthInfoBuy = new GetMonthInfoBuy();
        // Only the card ID is sent. The whole iMonthCardData is captured for the reply, whose
        // money branch reads its required currency item.
        packetMonthInfoBuy.monthInfoID = iMonthCardData.monthCardID;
        Action<RootPacket> getMonthInfoBuyCallBack = (iResPacket) =>
        {
            int errorCode = iResPacket.GetMonthInfoBuyRes.errorCode;
            switch ((MonthCardErrorCode)errorCode)
            {
                // On success a dialog names the bought card, looked up again in MonthCardModule by
                // ID. The returned getList is then merged and written into the data modules, its
                // returned difference unused, and the card is marked active.
                case MonthCardErrorCode.complete:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_title_monthCard),
                                                                            string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_content_uesMonthCard),
                                                                             Singleton<MonthCardModule>.Ins.GetMonthCardData(iMonthCardData.monthCardID).name), null);

                    RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.GetMonthInfoBuyRes.getList));

                    Singleton<MonthCardModule>.Ins.SetIsActivity(iMonthCardData.monthCardID);
                    break;
                case MonthCardErrorCode.notExist:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_product), null);
                    break;
                case MonthCardErrorCode.buyLvLimit:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_buy_lv_limit), null);

                    break;
                case MonthCardErrorCode.moneyNotEnough:
                    // The reaction depends on the card's required item. One item ID opens the
                    // diamond purchase window and another opens the coin window. Any other ID
                    // shows a plain not-enough-money dialog instead.
                    if (iMonthCardData.coinRequired.itemID == 200000001)
                    {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                    }
                    else if (iMonthCardData.coinRequired.itemID == 200000050)
                    {
                        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                    }
                    else
                    {
                        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_money_not_enough), null);
                    }
                    break;
                case MonthCardErrorCode.haveBuy:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_have_buy), null);
                    break;
                // As in the list request, unhandled codes show the undefined-code dialog rather
                // than going to the shared error handler.
                default:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                                                                             Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_undefine_code), null);
                    break;
            }
            // Called once per reply, after any dialog or purchase window has been requested.
            iCloseCallBack();

        }; Singleton<NetWorkModule>.Ins.SendPacket(packetMonthInfoBuy, getMonthInfoBuyCallBack);
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
}

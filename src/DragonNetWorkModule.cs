/*
 * Sends the dragon exchange requests (refresh time, exchange lists, whole-server CP data, CP
 * ranking, list refresh, item exchange and whole-server rewards) and writes each reply into
 * DragonModule. Every request is sent from inside the callback given to
 * DragonModule.CheckDragonOpenOrClose, so a packet goes out only when that check calls back. The
 * refresh and exchange replies go through public Set...Res methods that switch on an error code
 * read through the private enums at the end. Success updates DragonModule and the data modules,
 * known failures show a hint or the diamond purchase window, and other codes go to
 * RPSUtility.Logic.UniversalErrorCode. Close-loading callbacks, where given, run after the reply
 * is handled.
 */
using com.teldatia.game.protobuf;
using System;

public class DragonNetWorkModule : DataModuleBase
{
    public DragonNetWorkModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    public void RequestGetRefreshTime(Action iCallBack)
    {
        var _dragonModule = Singleton<DragonModule>.Ins;

        // The request below is sent only if CheckDragonOpenOrClose invokes this callback.
        _dragonModule.CheckDragonOpenOrClose(() =>
        {
            Singleton<NetWorkModule>.Ins.SendPacket(new GetRefreshTime(),
             (iResPacket) =>
             {
                 // The server sends the time as a long; Utility.ServerLongToDateTime converts it
                 // before it is stored.
                 Singleton<DragonModule>.Ins.SetRefreshTime(Utility.ServerLongToDateTime(iResPacket.GetRefreshTimeRes.refreshTime));

                 iCallBack();
             });
        });
    }

    public void RequestGetExchangeList(int iType, Action iCallBack)
    {
        var _dragonModule = Singleton<DragonModule>.Ins;

        _dragonModule.CheckDragonOpenOrClose(() =>
        {
            Singleton<NetWorkModule>.Ins.SendPacket(new GetExchangeList() { type = iType },
         (iResPacket) =>
         {
             // Types 0 and 4 share the normal list, which is reset before the new items are set;
             // type 1 fills both the contribution list and its icon list from the same data. Any
             // other type stores nothing but still runs iCallBack.
             if (iType == 0 || iType == 4)
             {
                 Singleton<DragonModule>.Ins.RestNormalExchangeItemList();
                 Singleton<DragonModule>.Ins.SetNormalExchangeItemList(iResPacket.GetExchangeListRes.exchangeItemClass);
             }
             else if (iType == 1)
             {
                 Singleton<DragonModule>.Ins.SetContributionExchangeItemList(iResPacket.GetExchangeListRes.exchangeItemClass);
                 Singleton<DragonModule>.Ins.SetContributionShowIconList(iResPacket.GetExchangeListRes.exchangeItemClass);
             }

             iCallBack();
         });
        });
    }

    public void RequestWholeServerCPList(Action callback)
    {
        // Fetched once and reused inside the reply handler.
        var dragonModule = Singleton<DragonModule>.Ins;

        dragonModule.CheckDragonOpenOrClose(() =>
        {
            Singleton<NetWorkModule>.Ins.SendPacket(new WholeServerCPList(),
                (iResPacket) =>
                {
                    // Total CP and the exchange list are both stored before the callback, so the
                    // caller reads the new values.
                    dragonModule.SetWholeServerTotalCP(iResPacket.WholeServerCPListRes.wholeServerTotalCP);
                    dragonModule.SetWholeServerCPExchange(iResPacket.WholeServerCPListRes.exchangeList);

                    callback();
                });
        });
    }

    public void RequestGetCPRankList(Action iCallBack)
    {
        var _dragonModule = Singleton<DragonModule>.Ins;

        _dragonModule.CheckDragonOpenOrClose(() =>
        {
            Singleton<NetWorkModule>.Ins.SendPacket(new GetCPRankList(),
            (iResPacket) =>
            {
                Singleton<DragonModule>.Ins.SetCPRankClass(iResPacket.GetCPRankListRes._CPRankClass);

                iCallBack();
            });
        });
    }

    public void RequestRefreshExchangeList(Action iCallBack, Action iCloseLoadingCallBack = null)
    {
        var _dragonModule = Singleton<DragonModule>.Ins;

        _dragonModule.CheckDragonOpenOrClose(() =>
        {
            Singleton<NetWorkModule>.Ins.SendPacket(new RefreshExchangeList(),
            (iResPacket) =>
            {
                // Reply handling lives in a public method, so a RootPacket obtained elsewhere can
                // be applied the same way.
                SetRefreshExchangeListRes(iResPacket, iCallBack, iCloseLoadingCallBack);
            });
        });
    }

    public void SetRefreshExchangeListRes(RootPacket iRootPacket, Action iCallBack, Action iCloseLoadingCallBack = null)
    {
        // The raw int is cast to the private enum; values outside it reach the default case.
        eRefreshExchangeListResErrorCode _errorCode = (eRefreshExchangeListResErrorCode)iRootPacket.RefreshExchangeListRes.errorCode;

        switch (_errorCode)
        {
            // On success the normal list is replaced, the added items (addtList) are merged into
            // one object and applied, and each cost entry is applied one by one; iCallBack runs
            // only in this case.
            case (eRefreshExchangeListResErrorCode.complete):
                Singleton<DragonModule>.Ins.RestNormalExchangeItemList();
                Singleton<DragonModule>.Ins.SetNormalExchangeItemList(iRootPacket.RefreshExchangeListRes.exchangeItemClass);
                RPSUtility.Logic.SetToDataModule_ReturnDiff(RPSUtility.Convert.GetObjClassMany_to_One(iRootPacket.RefreshExchangeListRes.addtList));

                foreach (var iGetObj in iRootPacket.RefreshExchangeListRes.costList)
                {
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(iGetObj);
                }

                iCallBack();
                break;
            case (eRefreshExchangeListResErrorCode.moneyNotEnough):
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                break;
            case (eRefreshExchangeListResErrorCode.timeUp):
                Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_content_dragon_not_exchange));
                break;
            default:
                // Unlisted codes are cast to eErrorCodeType and passed to the shared handler.
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)_errorCode);
                break;
        }

        // Runs after the switch for every error code, when a callback was given.
        if (iCloseLoadingCallBack != null)
        {
            iCloseLoadingCallBack();
        }
    }

    public void RequestExchangeItem(int iType, int iExchangeID, Action iCallBack, Action iCloseLoadingCallBack = null)
    {
        var _dragonModule = Singleton<DragonModule>.Ins;

        _dragonModule.CheckDragonOpenOrClose(() =>
        {
            Singleton<NetWorkModule>.Ins.SendPacket(new ExchangeItem() { type = iType, exchangeID = iExchangeID },
            (iResPacket) =>
            {
                // The close-loading callback runs after the result has been applied, whatever the
                // error code.
                SetExchangeItemRes(iResPacket, iType, iExchangeID, iCallBack);

                if (iCloseLoadingCallBack != null)
                {
                    iCloseLoadingCallBack();
                }
            });
        });
    }

    public void SetExchangeItemRes(RootPacket iRootPacket, int iType, int iExchangeID, Action iCallBack)
    {
        eExchangeItemResErrorCode _errorCode = (eExchangeItemResErrorCode)iRootPacket.ExchangeItemRes.errorCode;

        switch (_errorCode)
        {
            case (eExchangeItemResErrorCode.complete):
                // The status updated depends on the store type: 0 and 4 mark a normal item
                // exchanged, 2 marks a whole-server CP item, and 1 stores the count returned by
                // the server. Other types update no status but still show the rewards.
                if (iType == 0 || iType == 4)
                {
                    Singleton<DragonModule>.Ins.SetNormalExchangeStatus(iExchangeID, eDragonExchangeStatus.haveExchange);
                }
                else if (iType == 2)
                {
                    Singleton<DragonModule>.Ins.SetWholeServerCPExchangeStatus(iExchangeID, eDragonExchangeStatus.haveExchange);
                }
                else if (iType == 1)
                {
                    Singleton<DragonModule>.Ins.SetContributionExchangeCount(iExchangeID, iRootPacket.ExchangeItemRes.exchangeCount);
                }

                // iCallBack is handed to the reward frame rather than called here; the costs are
                // applied after the frame is opened.
                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iRootPacket.ExchangeItemRes.addList), true, iCallBack);

                foreach (var iGetObj in iRootPacket.ExchangeItemRes.costList)
                {
                    RPSUtility.Logic.SetToDataModule_ReturnDiff(iGetObj);
                }
                break;
            case (eExchangeItemResErrorCode.notExist):
                Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_product));
                break;
            case (eExchangeItemResErrorCode.moneyNotEnough):
                // The shortage message depends on type: 0 or 4 get one text, 1 another, and every
                // other type, 2 included, gets the last.
                if (iType == 0 || iType == 4)
                {
                    Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_not_enough_exchangeItem));
                }
                else if (iType == 1)
                {
                    Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_not_enough_nowcontribution));
                }
                else
                {
                    Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_not_enough_all_contribution));
                }
                break;
            case (eExchangeItemResErrorCode.buyCpLimit):
                // The limit shown is the value of the OtherSettingsData row with primary key 30,
                // formatted into the get_limit text.
                int _value_buyCpMax = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 30).value;
                Singleton<HintViewModule>.Ins.ShowText(string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.DragonTreasure.get_limit), _value_buyCpMax));
                break;
            case (eExchangeItemResErrorCode.haveExchange):
                Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_have_exchange));
                break;
            case (eExchangeItemResErrorCode.noType):
                Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_this_store));
                break;
            case (eExchangeItemResErrorCode.buyTimeMax):
                Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_buy_time_max));
                break;
            case (eExchangeItemResErrorCode.timeUp):
                Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_content_dragon_not_exchange));
                break;
            default:
                RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)_errorCode);
                break;
        }
    }

    public void RequestGetAllWholeServerReward(Action iCallBack, Action iCloseLoadingCallBack)
    {
        var _dragonModule = Singleton<DragonModule>.Ins;

        _dragonModule.CheckDragonOpenOrClose(() =>
        {

            Singleton<NetWorkModule>.Ins.SendPacket(new GetAllWholeServerReward(),
         (iResPacket) =>
         {
             // This reply is read through eExchangeItemResErrorCode, so its codes share the
             // meanings of a single exchange.
             eExchangeItemResErrorCode _errorCode = (eExchangeItemResErrorCode)iResPacket.GetAllWholeServerRewardRes.errorCode;

             switch (_errorCode)
             {
                 case (eExchangeItemResErrorCode.complete):
                     Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iResPacket.GetAllWholeServerRewardRes.addList), true, iCallBack);
                     // Statuses are marked received after the reward frame is opened with
                     // iCallBack.
                     Singleton<DragonModule>.Ins.SetAllReceiveExchangeStatus();
                     break;
                 case (eExchangeItemResErrorCode.buyCpLimit):
                     int _value_buyCpMax = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 30).value;
                     Singleton<HintViewModule>.Ins.ShowText(string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.DragonTreasure.get_limit), _value_buyCpMax));
                     break;
                 case (eExchangeItemResErrorCode.haveExchange):
                     Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_have_exchange));
                     break;
                 case (eExchangeItemResErrorCode.timeUp):
                     Singleton<HintViewModule>.Ins.ShowText(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_content_dragon_not_exchange));
                     break;
                 default:
                     RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)_errorCode);
                     break;
             }

             // Called for every code and not null-checked, so callers must pass a callback.
             iCloseLoadingCallBack();
         });
        });
    }

    /// <summary>
    /// Values match the errorCode integers in RefreshExchangeListRes: 0 is success and the failures
    /// are negative.
    /// </summary>
    private enum eRefreshExchangeListResErrorCode
    {
        complete = 0,
        moneyNotEnough = -1,
        timeUp = -2
    }

    /// <summary>
    /// Values match the errorCode integers read from ExchangeItemRes and
    /// GetAllWholeServerRewardRes: 0 is success and -1 to -7 are the failures handled above.
    /// </summary>
    private enum eExchangeItemResErrorCode
    {
        complete = 0,
        notExist = -1,
        moneyNotEnough = -2,
        buyCpLimit = -3,
        haveExchange = -4,
        noType = -5,
        buyTimeMax = -6,
        timeUp = -7
    }
}

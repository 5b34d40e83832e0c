/*
 * Prepares the home screen's data and decides what pops up after the player returns home.
 * RequestInitialPacket starts a chain of server requests in which each step passes the next step
 * as its callback; the last step runs the caller's stored callback once. SetAfterTeachingFlow
 * chooses among tutorial triggers, the login reward page and a push chain (gift package, new-role
 * web page, month card info), each of which hands control onward only when it shows nothing. The
 * module also keeps per-system NEW badge states in PlayerPrefs mirrored into RedDotModule, maps
 * home buttons to system IDs and entrance objects by fixed array index, orders the right-side
 * icons, and shows queued warning dialogs one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

/// <summary>
/// Both DataModuleBase overrides are empty, so the only state this module holds is the pending init
/// callback and the pending warning dialog list.
/// </summary>
public class HomeModule : DataModuleBase
{
    private enum eSystemIDDataType
    {
        None = -1,
        Zero,
        One,
        Two,
        MAX = 3
    }

    /// <summary>
    /// Set by RequestInitialPacket and held until ExecuteInitialCallback ends the request chain. A
    /// second RequestInitialPacket call before then replaces the earlier callback.
    /// </summary>
    private Action m_callback;
    /// <summary>
    /// Stays null until the first AddWarningDialogue call, so CheckWarningDialogue tests for null
    /// before it reads the list.
    /// </summary>
    private List<WarningDialogue> m_list_WarningDialogue;

    public HomeModule()
        : base()
    {
    }

    #region DataModuleBase

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    #endregion DataModuleBase

    #region 首頁系統按鈕NEW需求

    /// <summary>
    /// 判斷開場典禮教學任務進行中->進行開場動畫->發放登入獎勵
    /// </summary>
    public bool isTeachingNewbieCeremonyOn()
    {
        // True only when both hold: the newbie ceremony activity is open and tutorial 890000012
        // can still be triggered. If either is false, the method returns false.
        if (Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)eActivityType.NewbieCeremonyTask) &&
            Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000012))
        {
            return true;
        }
        return false;
    }

    //初始化系統按鈕NEW狀態
    public void SetHomeSysBtnNewInit()
    {
        // Computes one state per SystemIDData row, in table order. A row counts as Yes only if its
        // systemUnlockPlayerLv is above 0 and SystemOpenModule reports the system as open. A row
        // with level 0 stays No even when the system is open.
        List<SystemIDData> systemIDDataList = Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>();
        List<int> list_svrdata = new List<int>();
        for (int i = 0; i < systemIDDataList.Count; i++)
        {
            eHaveState haveState = eHaveState.No;
            if (systemIDDataList[i].systemUnlockPlayerLv > 0 && Singleton<SystemOpenModule>.Ins.IsSystemOpen((eSystemIDData)systemIDDataList[i].systemID))
            {
                haveState = eHaveState.Yes;
            }
            list_svrdata.Add((int)haveState);
        }
        int[] systemBtnNewStates = Singleton<PlayerPrefsModule>.Ins.GetIntArray("isSystemBtnNewStates", 0);

        // The saved array is reused only when its length equals the current row count. On first
        // run, or after rows are added or removed, the fresh states replace it. For example, 30
        // rows against a saved array of 28 entries discards the saved array.
        if (systemBtnNewStates == null || systemBtnNewStates.Length != systemIDDataList.Count)
        {
            Singleton<PlayerPrefsModule>.Ins.SetIntArray("isSystemBtnNewStates", list_svrdata.ToArray());
            // AddRange appends to RedDotModule's list without clearing it. UpdateHomeSysBtnNew
            // reads that list at position i for settings row i, so the list must start at row 0 of
            // the same table.
            Singleton<RedDotModule>.Ins.GetSystemBtnNewStateList().AddRange(list_svrdata);
        }
        else
        {
            Singleton<RedDotModule>.Ins.GetSystemBtnNewStateList().AddRange(systemBtnNewStates);
        }
    }

    public void UpdateHomeSysBtnNew()
    {
        List<SystemIDData> systemIDDataList = Singleton<SettingsModule>.Ins.GetSettingsData<SystemIDData>();
        // Recomputes every row's unlock state the same way SetHomeSysBtnNewInit does. It then
        // writes the state through RedDotModule using the row's system ID.
        for (int i = 0; i < systemIDDataList.Count; i++)
        {
            eHaveState haveState = eHaveState.No;
            if (systemIDDataList[i].systemUnlockPlayerLv > 0 && Singleton<SystemOpenModule>.Ins.IsSystemOpen((eSystemIDData)systemIDDataList[i].systemID))
            {
                haveState = eHaveState.Yes;
            }
            // An entry already at 2 (the already-entered state named in the inline note) is never
            // overwritten. The list must hold at least as many entries as there are settings rows,
            // or this indexer throws.
            if (Singleton<RedDotModule>.Ins.GetSystemBtnNewStateList()[i] != 2)//SystemBtnNewState.ALREAD_IN
            {
                Singleton<RedDotModule>.Ins.SetSystemBtnNewState((eSystemIDData)systemIDDataList[i].systemID, haveState);
            }
        }
        // Saves the whole RedDotModule list, including any entries kept at 2, so the next
        // SetHomeSysBtnNewInit can restore it if the row count is unchanged.
        Singleton<PlayerPrefsModule>.Ins.SetIntArray("isSystemBtnNewStates", Singleton<RedDotModule>.Ins.GetSystemBtnNewStateList().ToArray());
    }

    #endregion 首頁系統按鈕NEW需求

    #region 教學後流程

    /// <summary>
    /// Does nothing unless the current teaching action ID is at least 892000001 or tutorial
    /// 890000001 cannot trigger. The three page callbacks are forwarded to the tutorial trigger and
    /// to AfterDayRewardTeaching.
    /// </summary>
    public void SetAfterTeachingFlow(Action iReceivePacketCallBack, Action iSetHomeLeftBtnPage, Action iSetDrawCardBtnPage, Action iSetNewbieCeremonyBtnPage)
    {
        // 新手教學完成或是沒有教學需求，就做下一步檢查，如果有教學，Teaching會呼叫。
        if (Singleton<TeachingModule>.Ins.GetNowTeachingActionID() >= 892000001 ||
            !Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000001))
        {
            // Runs before the status check below, so a tutorial started here blocks all of the
            // reward branches on this call.
            Singleton<TeachingModule>.Ins.TriggerTeachingID(
                iSetHomeLeftBtnPage
                , iSetDrawCardBtnPage);

            // 避免和新手教學衝突
            if (!Singleton<TeachingModule>.Ins.GetTeachingStatus())
            {
                // The branches are tried in priority order, and only one runs per call: a new day
                // first, then an unopened reward page today, then tutorial 890000012, and
                // otherwise the reward push chain.
                if (Singleton<LoginReWardModule>.Ins.isNewDay)
                {
                    Debug.Log("===登入獎勵頁面(若玩家已跨越隔天,未重登,回首頁再開啟登入獎勵頁面)===");
                    Singleton<PlayerModule>.Ins.isServerTodayFristLogin = 0;
                    // The new-player reward flag is reset only while loginDays is below the number
                    // of LoginReWardNewPlayerData rows. With 7 rows, 5 login days resets it and 7
                    // does not.
                    if (Singleton<PlayerModule>.Ins.loginDays < Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardNewPlayerData>().Count)
                    {
                        Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardNewPlayerFristOpen", 0);
                    }
                    Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardLoopFristOpen", 0);
                    Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginIapBannerFristOpen", 0);
                    Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginGroupUpBannerFristOpen", 0);
                    Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginSubscriptionBannerFristOpen", 0);
                    // Each no-show list is cleared and then saved as an empty array, so banners
                    // and gift packages hidden yesterday can appear again.
                    Singleton<LoginReWardModule>.Ins.m_noShowInGameBannerIDList.Clear();

                    Singleton<PlayerPrefsModule>.Ins.SetIntArray("isNoShowInGameBannerID", Singleton<LoginReWardModule>.Ins.m_noShowInGameBannerIDList.ToArray());

                    Singleton<LoginReWardModule>.Ins.m_noShowHomeGiftPackageSidList.Clear();
                    Singleton<PlayerPrefsModule>.Ins.SetIntArray("isHomeGiftPackageOpenList", Singleton<LoginReWardModule>.Ins.m_noShowHomeGiftPackageSidList.ToArray());

                    // The loading count goes up here and comes down only inside the innermost
                    // callback. It stays raised unless both requests call back.
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<LoginReWardModule>.Ins.RequestGetActivityLoginRewardsPacket(() =>
                    {
                        Singleton<LoginReWardModule>.Ins.RequestGetLoginRewardPacket(() =>
                        {
                            Singleton<LoginReWardModule>.Ins.ShowLoginReWard();
                            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                        });
                    });

                    // Cleared right after the requests are sent, without waiting for their
                    // replies, so calling again before the responses arrive takes a later branch
                    // instead of repeating this one.
                    Singleton<LoginReWardModule>.Ins.isNewDay = false;
                }
                else if (Singleton<LoginReWardModule>.Ins.isTodayFristOpen == 0)
                {
                    // This branch runs when isTodayFristOpen is 0. It shows the reward page
                    // directly, with no new requests.
                    Singleton<LoginReWardModule>.Ins.ShowLoginReWard();
                }
                else if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000012))
                {
                    AfterDayRewardTeaching(iSetNewbieCeremonyBtnPage);
                }
                else
                {
                    RewardPush(iReceivePacketCallBack);
                }
            }
        }
    }

    /// <summary>
    /// AfterDayRewardTeaching
    /// </summary>
    private void AfterDayRewardTeaching(Action iSetNewbieCeremonyBtnPage)
    {
        // 抽卡教學不跳
        if (!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000013))
        {
            // Each block checks that the previous block's tutorial can no longer trigger, so the
            // IDs are tried in a fixed order: 890000015, 890000016, 890000023, 890000014,
            // 890000012. The last three also require the newbie ceremony activity to be open.
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000015, null, false);
        }
        // 攔截更換主角，銜接開場動畫
        if (!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000015))
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000016, null, false);
        }
        // 攔截開場典禮動畫第一段，銜接開場典禮動畫
        if (!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000016)
            && Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)eActivityType.NewbieCeremonyTask))
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000023, null, false);
        }
        //開場典禮動畫任務說明
        if (!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000023)
            && Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)eActivityType.NewbieCeremonyTask))
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000014, null, false);
        }
        // 開場典禮任務完成
        if (!Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000014)
            && Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)eActivityType.NewbieCeremonyTask))
        {
            Singleton<TeachingModule>.Ins.CheckTeachingPoint_And_Trigger(890000012, null, false);

            // Called whenever this block's condition holds, whatever
            // CheckTeachingPoint_And_Trigger did.
            iSetNewbieCeremonyBtnPage();
        }
    }

    private void RewardPush(Action iReceivePacketCallBack)
    {
        // The chain runs gift package check, then the new-role web page, then month card info,
        // then iReceivePacketCallBack. Each stage calls its continuation only on paths where it
        // opens no popup, so a shown popup ends the chain there.
        CheckRecommendGigftPackage(delegate
        {
            //判斷有無營運相關推送網頁
            FirstGetNewRole(delegate
            {
                // 若未進入遊戲無月卡資訊則刷新
                Debug.Log("=====取月卡資訊=========");
                // Month card info is fetched only when the local list is empty. The alpha loading
                // overlay covers the request and is cleared after the caller's callback has run.
                if (Singleton<MonthCardModule>.Ins.GetMonthInfoClassList().Count <= 0)
                {
                    bool iSendPack = false;
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
                    Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoListPacket(delegate
                    {
                        iReceivePacketCallBack();
                        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                    }, iSendPack);
                }
                else
                {
                    iReceivePacketCallBack();
                }
            });
        });
    }

    #region 營運相關推送網頁

    /// <summary>
    /// 營運相關推送網頁
    /// </summary>
    private void FirstGetNewRole(Action iReceivePacketCallBack)
    {
        Debug.Log("=====獲得新角色的營運相關推薦網頁=========");
        // The OtherSettingsData row for NewRolePushUrl supplies the value handed to
        // RecommendModule, which decides whether the page is due.
        if (Singleton<RecommendModule>.Ins.IsFirstGetNewRole(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)OtherSettingsData.eOtherSettingsData.NewRolePushUrl).value))
        {
            string url = RPS_ProjectSettings.GetNewRolePushUrl;

            // A URL equal to the string form of RPS_Const.NullDataOnSetting means no page is
            // configured, so control moves straight to the continuation.
            if (!url.Equals(RPS_Const.NullDataOnSetting.ToString()))
            {
                Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(true);
                // On this path iReceivePacketCallBack is not called. The creation callback only
                // clears the loading overlay, so month card info and the caller's callback do not
                // run.
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<WebPlacard_MainUI>("Placard_MainUI", delegate (WebPlacard_MainUI iWebPlacard)
                {
                    Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(false);
                }, url);
            }
            else
            {
                iReceivePacketCallBack();
            }
        }
        else
        {
            iReceivePacketCallBack();
        }
    }

    #endregion 營運相關推送網頁

    #region 推播禮包

    /// <summary>
    /// 推播禮包
    /// </summary>
    private void CheckRecommendGigftPackage(Action iReceivePacketCallBack)
    {
        // There are three ways to skip: gift packages are off, no recommend event fires, or no
        // listed package can be bought. Each one calls the continuation immediately.
        if (Singleton<GiftPackageNetModule>.Ins.Get_GiftPackageState)
        {
            RecommendProgram _recommend;
            Debug.Log("=====禮包======");
            if (Singleton<RecommendModule>.Ins.OnRecommendEvent(out _recommend))
            {
                // The forced overlay is cleared in one of two places: the UI creation callback
                // below, or the empty-list branch.
                Singleton<LoadingViewModule>.Ins.AlphaLoading_Force(true);
                Singleton<GiftPackageNetModule>.Ins.Request_GetGiftListPacket(delegate
                {
                    // Keeps only the packages from the recommendation's ID list that can currently
                    // be bought, using the gift list that was just refreshed.
                    List<GiftPackageNetModule.GiftPackage> list_GP = Singleton<GiftPackageNetModule>.Ins.GetList_CanBuyGiftPackageBy(_recommend.GiftPackageIDs);
                    if (list_GP.Count > 0)
                    {
                        _recommend.List_GiftPackage = list_GP;
                        Singleton<RecommendModule>.Ins.SetBuyState(_recommend.ID, false);

                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Recommend_UIView>("Activity_Gift_window", delegate (Recommend_UIView iUIView)
                        {
                            // Once the view exists, a first-IAP frame sends the first-IAP packet,
                            // and countdown or mix frames start the countdown for this
                            // recommendation. Other frame types send nothing.
                            if (_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.ReceiveFirstIAPGift)
                            {
                                Singleton<RecommendModule>.Ins.OnSendClientFirstIAPGiftPacket();
                            }
                            else if (_recommend.eGiftPackageFrameType == RecommendModule.eFrameType.CountdownTime ||
                                     _recommend.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
                            {
                                Singleton<RecommendModule>.Ins.OnCountDownGiftPacket(_recommend.ID);
                            }
                            Singleton<LoadingViewModule>.Ins.AlphaLoading_Force(false);
                        }, _recommend);

                        // The pop record is sent right after CreateUI_OnStack is called, without
                        // waiting for the view. It carries the package IDs, the name of the
                        // trigger type, and the frame type as an int.
                        var packet = new GiftPackagePopRecordPacket();
                        packet.giftPackageIdList.AddRange(_recommend.GiftPackageIDs);
                        packet.condition = _recommend.eType.ToString();
                        packet.giftType = (int)_recommend.eGiftPackageFrameType;
                        Singleton<NetWorkModule>.Ins.SendPacket(packet);
                    }
                    else
                    {
                        Singleton<LoadingViewModule>.Ins.AlphaLoading_Force(false);
                        iReceivePacketCallBack();
                    }
                });
            }
            else
            {
                iReceivePacketCallBack();
            }
        }
        else
        {
            // The continuation runs before the log line, so the callback's own work happens first.
            iReceivePacketCallBack();
            Debug.Log("=====禮包無資料或已關閉======");
        }
    }

    #endregion 推播禮包

    #endregion 教學後流程

    #region 首頁右側系統格子管理

    /// <summary>
    /// Any button with no case here falls back to Stage, the same result as Btn_Stage.
    /// </summary>
    public eSystemIDData GetESystemIDData(eHomeSystemBtn iEnumOnClick)
    {
        eSystemIDData eSysIDData = eSystemIDData.Stage;
        switch (iEnumOnClick)
        {
            case eHomeSystemBtn.Btn_Goddess: eSysIDData = eSystemIDData.Goddess; break;
            case eHomeSystemBtn.Btn_IAPStore: eSysIDData = eSystemIDData.IAPStore; break;
            case eHomeSystemBtn.Btn_Vip: eSysIDData = eSystemIDData.Vip; break;
            case eHomeSystemBtn.Btn_Activity: eSysIDData = eSystemIDData.Activity; break;
            case eHomeSystemBtn.Btn_Ranking: eSysIDData = eSystemIDData.Ranking; break;
            case eHomeSystemBtn.Btn_GoddessWishPool: eSysIDData = eSystemIDData.GoddessWishPool; break;
            case eHomeSystemBtn.Btn_Mail: eSysIDData = eSystemIDData.Mail; break;
            case eHomeSystemBtn.Btn_Friend: eSysIDData = eSystemIDData.Friend; break;
            case eHomeSystemBtn.Btn_FB: eSysIDData = eSystemIDData.SocialShare; break;
            case eHomeSystemBtn.Btn_Role: eSysIDData = eSystemIDData.RoleMain; break;
            case eHomeSystemBtn.Btn_DrawCard: eSysIDData = eSystemIDData.DrawCard; break;
            case eHomeSystemBtn.Btn_Store: eSysIDData = eSystemIDData.Store; break;
            case eHomeSystemBtn.Btn_Costumes: eSysIDData = eSystemIDData.Costumes; break;
            case eHomeSystemBtn.Btn_Mission: eSysIDData = eSystemIDData.DailyMission; break;
            case eHomeSystemBtn.Btn_Achievement: eSysIDData = eSystemIDData.Achievement; break;
            case eHomeSystemBtn.Btn_Backpack: eSysIDData = eSystemIDData.Backpack; break;
            case eHomeSystemBtn.Btn_Alliance: eSysIDData = eSystemIDData.Alliance; break;
            case eHomeSystemBtn.Btn_Coliseum: eSysIDData = eSystemIDData.Coliseum; break;
            case eHomeSystemBtn.Btn_Stage: eSysIDData = eSystemIDData.Stage; break;
            case eHomeSystemBtn.Btn_NewbieCeremony: eSysIDData = eSystemIDData.NewbieCeremony; break;
            case eHomeSystemBtn.Btn_Ceremony: eSysIDData = eSystemIDData.Ceremony; break;
            case eHomeSystemBtn.Btn_Training: eSysIDData = eSystemIDData.Traning; break;
            case eHomeSystemBtn.Btn_DragonTreasure: eSysIDData = eSystemIDData.Treasure; break;
            case eHomeSystemBtn.Btn_IAPGiftPackage: eSysIDData = eSystemIDData.IAPGiftPackage; break;
            case eHomeSystemBtn.Btn_RoleLibrary: eSysIDData = eSystemIDData.RoleLibrary; break;
            case eHomeSystemBtn.Btn_BaHaWeb: eSysIDData = eSystemIDData.BaHaWeb; break;
            case eHomeSystemBtn.Btn_Compose: eSysIDData = eSystemIDData.Compose; break;
            case eHomeSystemBtn.Btn_Eat: eSysIDData = eSystemIDData.ExtraEnergy; break;
            case eHomeSystemBtn.Btn_Astrolabe: eSysIDData = eSystemIDData.Astrolabe; break;
            case eHomeSystemBtn.Btn_ActivitySection: eSysIDData = eSystemIDData.ActivitySection; break;
        }
        return eSysIDData;
    }

    /// <summary>
    /// Each system maps to a fixed slot in iSysBtn. Several systems share one slot, such as slot 16
    /// for the arena types and slot 3 for activity and purchase types. Goddess, MysteryShop and any
    /// unlisted system return null. ActivitySection needs the array to hold at least 31 entries,
    /// and no case reads slots 0, 22 or 25.
    /// </summary>
    public GameObject GetSystemEntrance(eSystemIDData iType, GameObject[] iSysBtn)
    {
        GameObject mResultGameObj = null;

        switch (iType)
        {
            case eSystemIDData.RoleMain:
                mResultGameObj = iSysBtn[8];
                break;

            case eSystemIDData.Backpack:
                mResultGameObj = iSysBtn[14];
                break;

            case eSystemIDData.DailyMission:
                mResultGameObj = iSysBtn[12];
                break;

            case eSystemIDData.Achievement:
                mResultGameObj = iSysBtn[13];
                break;

            case eSystemIDData.DrawCard:
                mResultGameObj = iSysBtn[9];
                break;

            case eSystemIDData.Costumes:
                mResultGameObj = iSysBtn[11];
                break;

            case eSystemIDData.Store:
                mResultGameObj = iSysBtn[10];
                break;

            case eSystemIDData.Alliance:
                mResultGameObj = iSysBtn[15];
                break;

            case eSystemIDData.Coliseum:
            case eSystemIDData.WorldBoss:
            case eSystemIDData.PVP:
            case eSystemIDData.WuDouPVP:
                mResultGameObj = iSysBtn[16];
                break;

            case eSystemIDData.Stage:
                mResultGameObj = iSysBtn[17];
                break;

            case eSystemIDData.Goddess:
            case eSystemIDData.MysteryShop:
                break;

            case eSystemIDData.IAPStore:
                mResultGameObj = iSysBtn[1];
                break;

            case eSystemIDData.Vip:
                mResultGameObj = iSysBtn[2];
                break;

            case eSystemIDData.Activity:
            case eSystemIDData.Deposit:
            case eSystemIDData.MonthCard:
            case eSystemIDData.GiftPackage:
            case eSystemIDData.NewIAP:
            case eSystemIDData.IAPGiftPackage:
                mResultGameObj = iSysBtn[3];
                break;

            case eSystemIDData.Ranking:
                mResultGameObj = iSysBtn[4];
                break;

            case eSystemIDData.Mail:
                mResultGameObj = iSysBtn[5];
                break;

            case eSystemIDData.Friend:
                mResultGameObj = iSysBtn[6];
                break;

            case eSystemIDData.SocialShare:
                mResultGameObj = iSysBtn[7];
                break;

            case eSystemIDData.NewbieCeremony:
                mResultGameObj = iSysBtn[18];
                break;

            case eSystemIDData.Ceremony:
                mResultGameObj = iSysBtn[19];
                break;

            case eSystemIDData.Traning:
                mResultGameObj = iSysBtn[20];
                break;

            case eSystemIDData.Treasure:
                mResultGameObj = iSysBtn[21];
                break;

            case eSystemIDData.RoleLibrary:
                mResultGameObj = iSysBtn[23];
                break;

            case eSystemIDData.BaHaWeb:
                mResultGameObj = iSysBtn[24];
                break;

            case eSystemIDData.GoddessWishPool:
                mResultGameObj = iSysBtn[26];
                break;

            case eSystemIDData.Compose:
                mResultGameObj = iSysBtn[27];
                break;

            case eSystemIDData.ExtraEnergy:
                mResultGameObj = iSysBtn[28];
                break;
            case eSystemIDData.Astrolabe:
                mResultGameObj = iSysBtn[29];
                break;
            case eSystemIDData.ActivitySection:
                mResultGameObj = iSysBtn[30];
                break;
        }

        return mResultGameObj;
    }

    /// <summary>
    /// The button enum value itself is the array index, so iSysBtn must follow the eHomeSystemBtn
    /// order.
    /// </summary>
    public void CheckShowInHomeBtn(List<HomeRightIconGroup> iAllIconGroup, eActivityType iActivityType, eHomeSystemBtn iAllBtn, GameObject[] iSysBtn)
    {
        if (Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)iActivityType))
        {
            // A button is shown and added to the icon list only while its activity is open. A
            // closed activity's button is hidden and left out of the list, so it takes no place in
            // sorting.
            iSysBtn[(int)iAllBtn].SetActive(true);
            iAllIconGroup.Add(GetIconGroupData(iAllBtn, iSysBtn[(int)iAllBtn]));
        }
        else
        {
            iSysBtn[(int)iAllBtn].SetActive(false);
        }
    }

    public HomeRightIconGroup GetIconGroupData(eHomeSystemBtn iAllBtn, GameObject iGO)
    {
        HomeRightIconGroup iconGroupData = new HomeRightIconGroup();
        iconGroupData.IconGO = iGO;

        SystemIDData systemIDData = null;
        eSystemIDData eSysIDData = GetESystemIDData(iAllBtn);

        // Group and sequence come from the SystemIDData row for the button's system ID. If the row
        // is missing, an error is logged and both fields keep their default 0, so the icon sorts
        // as group 0, sequence 0.
        systemIDData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, (int)eSysIDData);

        if (systemIDData != null)
        {
            iconGroupData.IconGroupID = systemIDData.barSectionNumber;
            iconGroupData.IconSequenceID = systemIDData.sequenceNumber;
        }
        else
        {
            Debug.LogError("找不到該系統ID : " + eSysIDData);
        }

        return iconGroupData;
    }

    public List<HomeRightIconGroup> GetOnSortIconGroup(List<HomeRightIconGroup> iIconGroup)
    {
        // 創建方法區域站存空間
        List<HomeRightIconGroup> mResultListData = new List<HomeRightIconGroup>();
        // Icons are sorted into buckets by group ID 0, 1 or 2. Any other group ID is logged and
        // left out of the result.
        List<HomeRightIconGroup> mOneList = new List<HomeRightIconGroup>();
        List<HomeRightIconGroup> mTwoList = new List<HomeRightIconGroup>();
        List<HomeRightIconGroup> mThreeList = new List<HomeRightIconGroup>();

        foreach (var iTempIconGroup in iIconGroup)
        {
            if (iTempIconGroup.IconGroupID == 0)
            {
                mOneList.Add(iTempIconGroup);
            }
            else if (iTempIconGroup.IconGroupID == 1)
            {
                mTwoList.Add(iTempIconGroup);
            }
            else if (iTempIconGroup.IconGroupID == 2)
            {
                mThreeList.Add(iTempIconGroup);
            }
            else
            {
                Debug.LogError("企劃表填了新的群組代號");
            }
        }

        // 依照順序由小到大排列
        mOneList.Sort(delegate (HomeRightIconGroup x, HomeRightIconGroup y) { return x.IconSequenceID.CompareTo(y.IconSequenceID); });
        // List.Sort is not stable, so icons with equal sequence numbers may come out in any order
        // relative to each other.
        mTwoList.Sort(delegate (HomeRightIconGroup x, HomeRightIconGroup y) { return x.IconSequenceID.CompareTo(y.IconSequenceID); });
        mThreeList.Sort(delegate (HomeRightIconGroup x, HomeRightIconGroup y) { return x.IconSequenceID.CompareTo(y.IconSequenceID); });
        // 依照群組一、二、三的順序放置
        mResultListData.AddRange(mOneList);
        // Groups are joined in the order 0, 1, 2, each sorted by sequence. For example, (g1,s2),
        // (g0,s5), (g0,s1) becomes (g0,s1), (g0,s5), (g1,s2).
        mResultListData.AddRange(mTwoList);
        mResultListData.AddRange(mThreeList);

        return mResultListData;
    }

    #endregion 首頁右側系統格子管理

    #region RequestInitialPacket

    /// <summary>
    /// Starts the chain: player settings, IAP products, activity interval data, home banner,
    /// activity area, draw machine, open system list, home red dot, wish pool, last IAP state,
    /// growth fund, gift list, subscriptions, activity login rewards, ad count, then
    /// ExecuteInitialCallback. Each step waits for the previous module's callback, so a step that
    /// never calls back stops the chain.
    /// </summary>
    public void RequestInitialPacket(Action iCallback)
    {
        m_callback = iCallback;
        RequestPlayerSettings();
    }

    #region 玩家未更動的靜態設定資料

    private void RequestPlayerSettings()
    {
        Singleton<PlayerModule>.Ins.RequestPlayerSettings(RequestAllIapProduct);
    }

    private void RequestAllIapProduct()
    {
        Singleton<IAPModule>.Ins.RequestAllIapProduct(RequestGetActivityIntervalDataPacket);
    }

    #endregion 玩家未更動的靜態設定資料

    private void RequestGetActivityIntervalDataPacket()
    {
        Singleton<ActivityModule>.Ins.RequestGetActivityIntervalDataPacket(Singleton<ActivityModule>.Ins.GetSettingTypeID("TipLoadingPictureData"),
            (RootPacket iRes) =>
            {
                // Stores the returned interval list as the loading tip picture data before moving
                // on.
                Singleton<ActivityModule>.Ins.SetTipLoadingPictureDataList(iRes.GetActivityIntervalDataRes.activityIntervalDataList);
                RequestHomeBanner();
            });
    }

    #region 動態活動

    private void RequestHomeBanner()
    {
        // The returned banner list is not read here; the callback only moves the chain forward.
        Singleton<BannerModule>.Ins.GetHomeBannerList((List<HomeBannerClass> iList) =>
        {
            RequestSyncActivityArea();
        });
    }

    #endregion 動態活動

    #region 要求解鎖隨機商店ㄉ關卡獲得

    private void RequestSyncActivityArea()
    {
        Singleton<StageModule>.Ins.SyncActivityArea(RequestDrawMachineData);
    }

    #endregion 要求解鎖隨機商店ㄉ關卡獲得

    #region 貴族牌庫需求

    private void RequestDrawMachineData()
    {
        Singleton<DrawCardModule>.Ins.RequestDrawMachineData((List<DrawMachine> iList) =>
        {
            RequestInitOpenSysList();
        });
    }

    #endregion 貴族牌庫需求

    #region 系統按鈕 NEW

    private void RequestInitOpenSysList()
    {
        Singleton<SystemOpenModule>.Ins.InitOpenSysList(RequestHomePageRedDot);
    }

    #endregion 系統按鈕 NEW

    #region 玩家閱讀紀錄

    private void RequestHomePageRedDot()
    {
        Singleton<RedDotModule>.Ins.GetHomePageRedDotPacket(RequestSyncGoddessWishPool);
    }

    #endregion 玩家閱讀紀錄

    #region 女神許願池相關活動資訊

    /// <summary>
    /// 同步女神許願池相關活動資訊 
    /// </summary>
    private void RequestSyncGoddessWishPool()
    {
        Singleton<GoddessWishPoolModule>.Ins.SyncGoddessWishPool(CheckLastIapProductState);
    }

    #endregion 女神許願池相關活動資訊

    #region 購買還沒有入單ㄉ物品

    private void CheckLastIapProductState()
    {
        Debug.Log("CheckLastIapProductState()");
        Singleton<IAPModule>.Ins.CheckLastIapProductState(RequestSyncGrownUpPacket);
    }

    #endregion 購買還沒有入單ㄉ物品

    #region 成長基金需求

    private void RequestSyncGrownUpPacket()
    {
        Singleton<GrownUpModule>.Ins.SyncGrownUpPacket(RequestGetGiftListPacket);
    }

    #endregion 成長基金需求

    #region 禮包相關需求

    /// <summary>
    /// 禮包相關需求
    /// </summary>
    private void RequestGetGiftListPacket()
    {
        Singleton<GiftPackageNetModule>.Ins.Request_GetGiftListPacket(RequestSubscriptionListPacket);
    }

    #endregion 禮包相關需求

    #region 訂閱制相關協定

    private void RequestSubscriptionListPacket()
    {
        // Asks for subscriptions by client OS, the IAP cash type and the purchase channel. The
        // next chain step is passed last, as the callback.
        Singleton<IAPStoreNetWorkModule>.Ins.RequestSubscriptionListPacket(
            RPS_ProjectSettings.ClientOS_Platform()
            , Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType()
            , RPS_ProjectSettings.PurchaseChannelType
            , RequestGetActivityLoginRewardsPacket);
    }

    #endregion 訂閱制相關協定

    #region 開啟登入獎勵前端動態判斷

    private void RequestGetActivityLoginRewardsPacket()
    {
        Singleton<LoginReWardModule>.Ins.RequestGetActivityLoginRewardsPacket(RequestAdRewardCount);
    }

    #endregion 開啟登入獎勵前端動態判斷

    #region 看廣告取能量

    private void RequestAdRewardCount()
    {
        // The ad reward count is requested only when isVersion_TwOnlyR is set. Otherwise the chain
        // ends right away.
        if (RPS_ProjectSettings.isVersion_TwOnlyR)
        {
            Singleton<AdModule>.Ins.Request_AdsRewardCount(ExecuteInitialCallback);
        }
        else { ExecuteInitialCallback(); }
    }

    #endregion 看廣告取能量

    #region 回到首頁初始化完成

    private void ExecuteInitialCallback()
    {
        //更新系統提醒功能紅點
        Singleton<RedDotModule>.Ins.SetHomePageRedDot();

        // Runs the post-load checks (red dots, draw count, special daily missions) and enables
        // broadcasts before the caller is notified.
        Singleton<RecommendModule>.Ins.OnSerializableDrawCountCheck();

        //判斷有無特殊每日任務
        Singleton<DailyMis_AchieveNetWorkModule>.Ins.OnRedDotCheck_Restrikt();

        Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast = true;

        if (m_callback != null)
        {
            // The field is copied and cleared before the call, so the callback runs at most once.
            // A callback that starts RequestInitialPacket again keeps its new callback.
            Action callback = m_callback;
            m_callback = null;
            callback();
        }
    }

    #endregion 回到首頁初始化完成

    #endregion RequestInitialPacket

    #region 檢查誤差率增加偵錯

    public void CheckWarningDialogue()
    {
        // Takes the most recently added dialog first, so the list is drained last-in first-out.
        if (m_list_WarningDialogue != null && m_list_WarningDialogue.Count > 0)
        {
            WarningDialogue wd = m_list_WarningDialogue[m_list_WarningDialogue.Count - 1];

            if (m_list_WarningDialogue.Remove(wd))
            {
                // The dialog's OK button calls this method again, so the queued warnings appear
                // one after another until the list is empty.
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog("檢測異常資料", wd.Msg, CheckWarningDialogue);
            }
        }
    }

    /// <summary>
    /// Only queues the message. Nothing is shown until CheckWarningDialogue is called.
    /// </summary>
    public void AddWarningDialogue(WarningDialogue iWarningDialogue)
    {
        Debug.LogWarning("AddWarningDialogue, Msg : " + iWarningDialogue.Msg);
        if (m_list_WarningDialogue == null)
        {
            m_list_WarningDialogue = new List<WarningDialogue>();
        }
        m_list_WarningDialogue.Add(iWarningDialogue);
    }

    #endregion 檢查誤差率增加偵錯
}

/// <summary>
/// Holds one right-side icon's object together with the group and sequence numbers read from
/// SystemIDData. GetOnSortIconGroup uses these numbers to order the icons.
/// </summary>
public class HomeRightIconGroup
{
    public int IconGroupID;
    public int IconSequenceID;
    public GameObject IconGO;
}

/// <summary>
/// Holds a message that is set once in the constructor and exposed read-only through Msg.
/// </summary>
public class WarningDialogue
{
    public string Msg { get { return m_msg; } }

    private string m_msg;

    public WarningDialogue(string iMsg)
    {
        m_msg = iMsg;
    }
}

/*
 * Builds and plays the queue of pop-ups shown after login: activity login rewards, the new-player
 * and looping check-in views, in-game banners, first-purchase, grown-up and subscription banners,
 * and home gift packages. RequestGetActivityLoginRewardsPacket chains four server requests, stores
 * their results, works out each banner type's pop-up days with SetHomeBannerPopUpDay and then
 * rebuilds the queue through AddLoginReWardPopUpView. Each queued LoginReWardPopUpView holds a
 * deferred action that opens a UI, and ShowLoginReWard runs and removes one per call. Gating
 * relies on PlayerModule's loginDays, set by RequestGetLoginRewardPacket, and on player-pref flags
 * recording which pop-ups were already opened.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;

public class LoginReWardModule : DataModuleBase
{
    /// <summary>
    /// Filled from the activity login rewards response; entries with getStatus 1 are queued as
    /// pop-ups.
    /// </summary>
    public List<ActivityLoginRewardsData> m_ActivityLoginRewardsDataList = new List<ActivityLoginRewardsData>();

    /// <summary>
    /// Pending pop-ups in display order; cleared and rebuilt by AddLoginReWardPopUpView and drained
    /// by ShowLoginReWard.
    /// </summary>
    public List<LoginReWardPopUpView> m_LoginReWardPopUpViewList = new List<LoginReWardPopUpView>();

    public List<HomeGiftPackageClass> m_HomeGiftPackageClassDataList = new List<HomeGiftPackageClass>();

    /// <summary>
    /// Indexed by the banner type's int value; each entry is the list of login days on which that
    /// banner type may pop up.
    /// </summary>
    List<List<int>> m_Banner_PopUpDay = new List<List<int>>();
    /// <summary>
    /// Parallel to m_Banner_PopUpDay: whether each banner type is switched on (setting state 1).
    /// </summary>
    List<bool> m_Banner_PopUpDay_State = new List<bool>();

    /// <summary>
    /// Banner and gift package IDs loaded from player prefs; items whose ID is in these lists are
    /// left out of the queue.
    /// </summary>
    public List<int> m_noShowInGameBannerIDList = new List<int>();
    public List<int> m_noShowHomeGiftPackageSidList = new List<int>();

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    public bool isNewDay { get; set; }

    /// <summary>
    /// Reports 1 only while the server flag is 1 and nothing is left in the pop-up queue, otherwise
    /// 0.
    /// </summary>
    public int isTodayFristOpen
    {
        get
        {
            if (Singleton<PlayerModule>.Ins.isServerTodayFristLogin == 1 && m_LoginReWardPopUpViewList.Count <= 0)
            { return 1; }
            return 0;
        }
    }
    public int m_SelectGiftPackageTypeId { get; set; }

    /// <summary>
    /// Rebuilds both banner lists, one entry per eBannerType value, so m_Banner_PopUpDay[n] lines
    /// up with (int)type n as read by isShowHomeBannerState. Only the first setting per type is
    /// used and at least one must exist. Example: loginDays [1,3], cycleDays [2,5], showMaxTimes
    /// [2,1] gives cycle starts [3,7] (3 + 2*2), then days 5 and 7 from the first cycle and 12 from
    /// the second, so the result is [1,3,5,7,12].
    /// </summary>
    public void SetHomeBannerPopUpDay(List<HomeBannerPopUpSettingsClass> iPopUpSettingsList)
    {

        m_Banner_PopUpDay.Clear();
        m_Banner_PopUpDay_State.Clear();
        for (int iBannerType = 0; iBannerType < Enum.GetValues(typeof(eBannerType)).Length; iBannerType++)
        {
            List<HomeBannerPopUpSettingsClass> _SelectBannerData = iPopUpSettingsList.Where(_d => _d.type == iBannerType).ToList();
            bool _tmpBannerState = _SelectBannerData[0].state == 1 ? true : false;
            m_Banner_PopUpDay_State.Add(_tmpBannerState);

            List<int> _tmpSpecific = new List<int>();
            List<int> _tmpMaxShowDay = new List<int>();

            //特定天數
            _tmpSpecific.AddRange(_SelectBannerData[0].loginDays);

            //最大顯示天數
            int _tmpDay = _SelectBannerData[0].loginDays[_SelectBannerData[0].loginDays.Count - 1];
            _tmpMaxShowDay.Add(_tmpDay);
            // Each cycle after the first starts where the previous one ends, after showMaxTimes[i]
            // repeats of cycleDays[i] days; the last cycle gets no following start.
            for (int i = 0; i < _SelectBannerData[0].cycleDays.Count - 1; i++)
            {
                _tmpDay += _SelectBannerData[0].showMaxTimes[i] * _SelectBannerData[0].cycleDays[i];
                _tmpMaxShowDay.Add(_tmpDay);
            }

            // Adds every repeat day of each cycle, counted from that cycle's start.
            for (int i = 0; i < _tmpMaxShowDay.Count; i++)
            {
                for (int j = 1; j <= _SelectBannerData[0].showMaxTimes[i]; j++)
                {
                    _tmpSpecific.Add(_tmpMaxShowDay[i] + j * _SelectBannerData[0].cycleDays[i]);
                }
            }
            m_Banner_PopUpDay.Add(_tmpSpecific);
        }
    }

    /// <summary>
    /// Returns true when the type's settings are switched on and today's loginDays is one of its
    /// pop-up days; a type with no computed settings (list too short) is always allowed.
    /// </summary>
    public bool isShowHomeBannerState(eBannerType iBannerType)
    {
        if (m_Banner_PopUpDay.Count > (int)iBannerType)
        {
            bool _DayOpen = m_Banner_PopUpDay[(int)iBannerType].Contains(Singleton<PlayerModule>.Ins.loginDays);
            if (m_Banner_PopUpDay_State[(int)iBannerType] && _DayOpen)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// True when the player's level equals the count of any GrowthCeremonyData setting.
    /// </summary>
    public bool isGrownUpReWardLv()
    {
        IEnumerable<int> _isGrownUpReWardLvList = Singleton<SettingsModule>.Ins.GetSettingsData<GrowthCeremonyData>().Select(_d => _d.count);
        return _isGrownUpReWardLvList.Contains(Singleton<PlayerModule>.Ins.lv);
    }

    /// <summary>
    /// Runs at most one pending pop-up per call, removing it so the next call reaches the next
    /// entry. Once no entry still has showState true, the server's first-login flag is set to 1,
    /// which lets isTodayFristOpen report 1 with the queue empty.
    /// </summary>
    public void ShowLoginReWard()
    {
        LoginReWardPopUpView _LoginReWardPopUpView = m_LoginReWardPopUpViewList.FirstOrDefault(_d => _d.showState == true);
        if (_LoginReWardPopUpView != null)
        {
            _LoginReWardPopUpView.popUpAction();
            _LoginReWardPopUpView.showState = false;
            m_LoginReWardPopUpViewList.Remove(_LoginReWardPopUpView);
        }
        if (m_LoginReWardPopUpViewList.FindAll(_d => _d.showState == true).Count <= 0)
        {
            Singleton<PlayerModule>.Ins.isServerTodayFristLogin = 1;
        }
    }

    /// <summary>
    /// Clears and refills the queue in a fixed order: activity rewards, new-player check-in, loop
    /// check-in, in-game banners, first-purchase banner, grown-up banner, subscription banner, then
    /// home gift packages. Every queued action raises the loading count before creating its UI and
    /// lowers it in the creation callback, so the two calls stay paired.
    /// </summary>
    public void AddLoginReWardPopUpView(List<InGameBannerData> iInGameBannerDataList)
    {
        m_LoginReWardPopUpViewList.Clear();

        List<ActivityLoginRewardsData> _tmp = Singleton<LoginReWardModule>.Ins.m_ActivityLoginRewardsDataList;

        for (int i = 0; i < _tmp.Count; i++)
        {
            if (_tmp[i].getStatus == 1)
            {
                // Binds this iteration's entry for the lambda; the loop index keeps changing after
                // the action is queued.
                ActivityLoginRewardsData _rewardData = _tmp[i];
                m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<UIPrefabCreatorModule>.Ins.
                    CreateUI_OnStack<LoginReWardActivity_Main_UIView>("ActivityLogin_Main",
                    (iActivityMainView) =>
                    {
                        // Marks the reward as shown once its view is created, so a later rebuild,
                        // which queues only status 1, skips it.
                        _rewardData.getStatus = 2;
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    }, _rewardData);
                }, true));
            }
        }
        List<LoginReWardNewPlayerData> _LoginReWardNewPlayerData = Singleton<SettingsModule>.Ins.GetSettingsData<LoginReWardNewPlayerData>();
        // The new-player check-in is offered only while loginDays does not exceed the number of
        // configured new-player days.
        if (Singleton<PlayerModule>.Ins.loginDays <= _LoginReWardNewPlayerData.Count)
        {
            if (Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginReWardNewPlayerFristOpen") == 0)
            {
                m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<UIPrefabCreatorModule>.Ins.
                    CreateUI_OnStack<LoginReWardNewPlayer_Main_UIview>("CheckIn_7day_Main",
                    (iActivityMainView) =>
                    {
                        // The pref is set in the creation callback, so the view is queued again on
                        // later rebuilds until it has actually opened once.
                        Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardNewPlayerFristOpen", 1);
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();

                        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                        {
                            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                        }
                        //隱藏HOME冷卻時間
                        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
                        //隱藏角色3D
                        EditTeamUIView_Base.CloseRTCamera();
                        //隱藏對戰及chat  
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
                        //隱藏chat
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
                    });
                }, true));
            }
        }
        if (Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginReWardLoopFristOpen") == 0)
        {
            m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                Singleton<UIPrefabCreatorModule>.Ins.
                CreateUI_OnStack<LoginReWardLoop_Main_UIview>("CheckIn_15day_Main",
                (iActivityMainView) =>
                {
                    Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginReWardLoopFristOpen", 1);
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                });
            }, true));
        }

        // Hidden banner IDs are reloaded from prefs on each rebuild.
        int[] _isNoShowInGameBannerIDList = Singleton<PlayerPrefsModule>.Ins.GetIntArray("isNoShowInGameBannerID", 0, 0);
        m_noShowInGameBannerIDList.Clear();
        if (_isNoShowInGameBannerIDList.Length > 0)
        {
            m_noShowInGameBannerIDList.AddRange(_isNoShowInGameBannerIDList);
        }
        if (iInGameBannerDataList != null && iInGameBannerDataList.Count > 0)
        {
            //依order排序
            iInGameBannerDataList.Sort((x, y) => x.order.CompareTo(y.order));
            foreach (InGameBannerData _mData in iInGameBannerDataList)
            {
                // Find returns 0 when no entry matches, so a banner is queued when its ID is not
                // in the hidden list; with hidden list [5], banner 5 finds 5 and is skipped.
                if (m_noShowInGameBannerIDList.Find(x => x == _mData.activityIntervalID) == 0)
                {
                    // Binds the current banner for the deferred action.
                    InGameBannerData _d = _mData;
                    m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                    {
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                        Singleton<UIPrefabCreatorModule>.Ins.
                        CreateUI_OnStack<Global_MainUI_InGame_Banner>("Global_InGame_Banner",
                        (iInGameBannerMainView) =>
                        {
                            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                        }, _d);
                    }, true));
                }
            }
        }

        if (isShowHomeBannerState(eBannerType.FristIAP))
        {

            // A completed first purchase marks the banner as already opened, so it is not queued
            // now or on later rebuilds.
            if (Singleton<PlayerPrefsModule>.Ins.GetInt("isFirstIAP") == 1)//已購買
            {
                Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginIapBannerFristOpen", 1);
            }

            if (Singleton<PlayerPrefsModule>.Ins.GetInt("isFirstIAP") == 0 && Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginIapBannerFristOpen") == 0)
            {
                m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_FirstIAP_Banner>("Global_MainUI_FirstIAP_Banner",
                    (dm) =>
                    {
                        // Turns off the alpha loading dialog if it is on before the loading count
                        // is lowered.
                        if (Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading)
                        {
                            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
                        }
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();

                    });
                }, true));
            }
        }

        // The grown-up banner is allowed on its scheduled days or when the player's level hits a
        // ceremony level, but it also needs GrownUpModule's state and the unopened pref flag.
        if (isShowHomeBannerState(eBannerType.GrownUp) || isGrownUpReWardLv())
        {
            if (Singleton<GrownUpModule>.Ins.Get_GrownUpState && Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginGroupUpBannerFristOpen") == 0)
            {
                m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<GrownUpModule>.Ins.OpenGrownUpBanner((open) =>
                    {
                        if (Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading)
                        {
                            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
                        }
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                    });
                }, true));
            }
        }

        // Subscription banner follows the first-purchase pattern: owning any subscription marks it
        // opened, and it is queued only when none is owned and the flag is 0.
        if (Singleton<IAPModule>.Ins.isSubscriptionOpenState() && isShowHomeBannerState(eBannerType.Subscribe))
        {
            if (Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Count > 0)//已購買
            {
                Singleton<PlayerPrefsModule>.Ins.SetInt("isLoginSubscriptionBannerFristOpen", 1);
            }

            if (Singleton<IAPModule>.Ins.m_haveSubscriptionIDList.Count <= 0 && Singleton<PlayerPrefsModule>.Ins.GetInt("isLoginSubscriptionBannerFristOpen") == 0)
            {
                m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                {
                    Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Subscribe_Banner>("Global_MainUI_Subscribe_Banner",
                    (dm) =>
                    {
                        if (Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading)
                        {
                            Singleton<LoadingViewModule>.Ins.SystemGlobalDialogAlphaLoading(false);
                        }
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();

                    });
                }, true));
            }
        }
        int[] _isNoShowHomeGiftPackageSidList = Singleton<PlayerPrefsModule>.Ins.GetIntArray("isHomeGiftPackageOpenList", 0, 0);
        m_noShowHomeGiftPackageSidList.Clear();
        if (_isNoShowHomeGiftPackageSidList.Length > 0)
        {
            m_noShowHomeGiftPackageSidList.AddRange(_isNoShowHomeGiftPackageSidList);
        }
        // Gift packages are queued in ascending sid, skipping hidden sids, packages
        // GiftPackageNetModule does not know and ones with no purchases left.
        if (m_HomeGiftPackageClassDataList != null && m_HomeGiftPackageClassDataList.Count > 0)
        {
            //依sid排序
            m_HomeGiftPackageClassDataList.Sort((x, y) => x.sid.CompareTo(y.sid));
            foreach (HomeGiftPackageClass _mData in m_HomeGiftPackageClassDataList)
            {
                if (m_noShowHomeGiftPackageSidList.Find(x => x == _mData.sid) == 0)
                {
                    HomeGiftPackageClass _d = _mData;
                    GiftPackageNetModule.GiftPackage _giftData = Singleton<GiftPackageNetModule>.Ins.GetList_GiftPackageDataByGiftPackageID(_mData.giftPackageId);
                    if (_giftData != null)
                    {
                        if (_giftData.IsRemainCount_CanBuy())
                        {
                            m_LoginReWardPopUpViewList.Add(new LoginReWardPopUpView(() =>
                            {
                                Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
                                Singleton<UIPrefabCreatorModule>.Ins.
                                CreateUI_OnStack<Global_MainUI_HomeGiftPackage>("Global_MainUI_HomeGiftPackage",
                                (iHomeGiftMainView) =>
                                {
                                    Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                                }, _d);
                            }, true));

                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the server's login day count in PlayerModule, which the pop-up gating reads, before
    /// the callback runs.
    /// </summary>
    public void RequestGetLoginRewardPacket(Action iCallBack)
    {
        GetLoginRewardPacket _packet = new GetLoginRewardPacket();
        Singleton<NetWorkModule>.Ins.SendPacket(_packet,
                (iResPackt) =>
                {
                    Singleton<PlayerModule>.Ins.loginDays = iResPackt.GetLoginRewardRes.days;
                    iCallBack.Invoke();
                }
                , false);
    }

    /// <summary>
    /// Chains four requests: activity login rewards, then in-game banner interval data, then home
    /// gift packages, then banner pop-up settings. All results are stored only in the innermost
    /// callback, and iCallBack runs after the queue is rebuilt.
    /// </summary>
    public void RequestGetActivityLoginRewardsPacket(Action iCallBack)
    {
        GetActivityLoginRewards _packet = new GetActivityLoginRewards();
        Singleton<NetWorkModule>.Ins.SendPacket(_packet,
                (iResPackt) =>
                {
                    //依據類型刷新GAMEBANNER資料
                    Singleton<ActivityModule>.Ins.RequestGetActivityIntervalDataPacket(Singleton<ActivityModule>.Ins.GetSettingTypeID("InGameBannerData"),
                    (iRes) =>
                    {
                        HomeGiftPackage _Homepacket = new HomeGiftPackage();
                        Singleton<NetWorkModule>.Ins.SendPacket(_Homepacket,
                        (iHomeGiftResPackt) =>
                        {
                            GetHomeBannerPopUpSettingsPacket _popupPacket = new GetHomeBannerPopUpSettingsPacket();
                            Singleton<NetWorkModule>.Ins.SendPacket(_popupPacket,
                            (iPopUpSettingsResPackt) =>
                            {
                                m_HomeGiftPackageClassDataList.Clear();
                                m_HomeGiftPackageClassDataList.AddRange(iHomeGiftResPackt.HomeGiftPackageRes.homeGiftPackageList);
                                SetHomeGiftPackageLanguage(iHomeGiftResPackt.HomeGiftPackageRes.homeGiftPackageList);
                                m_ActivityLoginRewardsDataList.Clear();
                                m_ActivityLoginRewardsDataList.AddRange(iResPackt.GetActivityLoginRewardsRes.activityData);
                                SetActivityLoginRewardLanguage(iResPackt.GetActivityLoginRewardsRes.activityData);
                                // The pop-up days must be computed before the queue is built,
                                // since isShowHomeBannerState reads them during
                                // AddLoginReWardPopUpView.
                                SetHomeBannerPopUpDay(iPopUpSettingsResPackt.GetHomeBannerPopUpSettingsRes.homeBannerPopUpSettingsList);


                                AddLoginReWardPopUpView(Singleton<ActivityModule>.Ins.GetInGameBannerList(iRes.GetActivityIntervalDataRes.activityIntervalDataList));
                                iCallBack.Invoke();
                            }, false);
                        }, false);
                    });
                }
                , false);
    }

    /// <summary>
    /// Walks the stored list and the response list by the same index, converting the three text
    /// fields through Utility.JsonConvert2Language where sids match; the stored list was just
    /// filled from this response, so the lengths line up.
    /// </summary>
    void SetActivityLoginRewardLanguage(List<ActivityLoginRewardsData> iResPacktList)
    {
        for (int i = 0; i < m_ActivityLoginRewardsDataList.Count; i++)
        {
            if (m_ActivityLoginRewardsDataList[i].sid == iResPacktList[i].sid)
            {
                m_ActivityLoginRewardsDataList[i].buttonTitle = Utility.JsonConvert2Language(iResPacktList[i].buttonTitle);
                m_ActivityLoginRewardsDataList[i].title = Utility.JsonConvert2Language(iResPacktList[i].title);
                m_ActivityLoginRewardsDataList[i].description = Utility.JsonConvert2Language(iResPacktList[i].description);
            }
        }
    }
    /// <summary>
    /// Same index-by-index pass as the activity version, converting the five gift package text
    /// fields.
    /// </summary>
    void SetHomeGiftPackageLanguage(List<HomeGiftPackageClass> iResPacktList)
    {
        for (int i = 0; i < m_HomeGiftPackageClassDataList.Count; i++)
        {
            if (m_HomeGiftPackageClassDataList[i].sid == iResPacktList[i].sid)
            {
                m_HomeGiftPackageClassDataList[i].mainTitle = Utility.JsonConvert2Language(iResPacktList[i].mainTitle);
                m_HomeGiftPackageClassDataList[i].secondTitle = Utility.JsonConvert2Language(iResPacktList[i].secondTitle);
                m_HomeGiftPackageClassDataList[i].tipTitle = Utility.JsonConvert2Language(iResPacktList[i].tipTitle);
                m_HomeGiftPackageClassDataList[i].npcTip = Utility.JsonConvert2Language(iResPacktList[i].npcTip);
                m_HomeGiftPackageClassDataList[i].discountTip = Utility.JsonConvert2Language(iResPacktList[i].discountTip);
            }
        }
    }
}

/// <summary>
/// One queued pop-up: the action that opens its UI and whether it is still waiting to be shown.
/// </summary>
public class LoginReWardPopUpView
{
    public LoginReWardPopUpView(Action iPopUpAction, bool iShowState)
    {
        popUpAction = iPopUpAction;
        showState = iShowState;
    }
    public Action popUpAction { get; set; }
    public bool showState { get; set; }
}

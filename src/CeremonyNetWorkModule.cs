/*
 * Talks to the server for the ceremony and newbie ceremony activities and keeps the state their
 * pages read. A load request converts the response through TranslateServerClass and rebuilds a
 * day-to-MissionDay dictionary, where each MissionDay holds MissionPages that hold Missions. While
 * building, it counts received missions into the completed percentage and the bonus reward item.
 * It also keeps a red dot count: days with claimable pages, plus one when the bonus is claimable
 * and not yet taken. Claim requests send the mission's questSid and, on success, update mission,
 * page, day and red dot counts in step. Start must assign m_dialogView before any error or
 * deadline dialog is shown.
 */
using System.Collections.Generic;
using System.Linq;
using with = com.teldatia.game.protobuf;
using ExcelEnum;

using UnityEngine;

using System;

public class CeremonyNetWorkModule : DataModuleBase
{
    public CeremonyNetWorkModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {

    }

    //==============================================================================
    // ErrorType
    //==============================================================================
    #region ErrorType
    private GlobalUIModule m_dialogView;

    #endregion

    //==============================================================================
    // Data
    //==============================================================================
    #region Data
    //Bonus Record
    private bool m_isReceiveBonusReward;
    /// <summary>
    /// Set when the deadline had already passed at load time. The end time is then pushed out one
    /// day for the bonus page, and per-day red dots are not counted.
    /// </summary>
    private bool m_isDirectIntoBonusPage;

    //Ceremony Infomation
    private int m_ceremonyId;
    /// <summary>
    /// Counts days with claimable pages, plus one if the bonus is claimable but unclaimed. The home
    /// page red dot closes when this is zero or below.
    /// </summary>
    private int m_count_CeremonyRedDot;
    /// <summary>
    /// Local deadline built from the server's long time. It may be shifted by 24 hours when loading
    /// happens after expiry.
    /// </summary>
    private DateTime m_date_EndTime;

    //Each day Ceremony
    private Dictionary<int, MissionDay> m_dic_Days_MissionPage;

    //Completed Percentage
    private int m_completedPercentage;

    //Bonus reward
    private Item m_bonusRewardItem;
    /// <summary>
    /// Chosen by the load request that was last sent. It decides which activity is removed on
    /// deadline, which sentinel mission claims the bonus and which home red dot is cleared.
    /// </summary>
    private eActivityType m_eActivityType;
    #endregion

    //==============================================================================
    // PRIVATE METHOD
    //==============================================================================
    #region PriveMethod

    #region Common
    private eResError GetResError(int iErrorCode)
    {
        // Maps the server's negative error codes onto the local enum. Its numeric values do not
        // match the server codes, so e.g. -3 becomes HaveBeen_Received (4), and any unlisted code
        // becomes NoneDefine.
        switch (iErrorCode)
        {
            case 0: return eResError.Success;
            case -1: return eResError.NoExistRecord;
            case -2: return eResError.NoExistSetting;
            case -3: return eResError.HaveBeen_Received;
            case -4: return eResError.BeNot_Finished;
            case -5: return eResError.BehindReceiveBounsTime;
            case -197: return eResError.Full_Gem;
            case -198: return eResError.Full_Equip;
            case -199: return eResError.Full_Item;
            default: return eResError.NoneDefine;
        }
    }
    #endregion

    #region To GlobalUIView
    /// <summary>
    /// Anything other than Success counts as an error, including NoneDefine from unmapped codes.
    /// </summary>
    private bool IsOnErrSituation(eResError ieResError)
    {
        return (ieResError != eResError.Success);
    }
    private void OnErrorSituation(eResError ieResError, int iOriginalErrCode)
    {
        // The bool overload shows a specific dialog for known errors and returns false. It returns
        // true only for errors it does not list, and then a generic message with the raw server
        // code appended is shown, e.g. code -7 gives the undefined-code text followed by -7.
        if (OnErrorSituation(ieResError))
        {
            m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), (DialogTxt(eGameText.DialogSentence.message_undefine_code) + iOriginalErrCode));
        }
    }
    /// <summary>
    /// Shows the dialog for a known error and returns false. For any other value it shows nothing
    /// and returns true, so the caller can fall back to the generic dialog.
    /// </summary>
    private bool OnErrorSituation(eResError ieResError)
    {
        switch (ieResError)
        {
            case eResError.Full_Item:
                ShowSystemDialogView(eGameText.DialogSentence.message_item_bag_full);
                break;
            case eResError.Full_Gem:
                ShowSystemDialogView(eGameText.DialogSentence.message_gem_bag_full);
                break;
            case eResError.Full_Equip:
                ShowSystemDialogView(eGameText.DialogSentence.message_equip_bag_full);
                break;
            case eResError.NoExistRecord:
                ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                break;
            case eResError.NoExistSetting:
                ShowSystemDialogView(eGameText.DialogSentence.message_no_this_gift);
                break;
            case eResError.HaveBeen_Received:
                ShowSystemDialogView(eGameText.DialogSentence.message_received_reward);
                break;
            case eResError.BeNot_Finished:
                ShowSystemDialogView(eGameText.DialogSentence.message_cant_receive);
                break;
            // A claim after the bonus window shows the same message as an unfinished mission.
            case eResError.BehindReceiveBounsTime:
                ShowSystemDialogView(eGameText.DialogSentence.message_cant_receive);
                break;
            // Unlisted values, NoneDefine among them, reach here.
            default: return true;
        }
        return false;
    }
    private string SystemTitle()
    {
        return DialogTxt(eGameText.DialogSentence.title_system);
    }
    private string DialogTxt(eGameText.DialogSentence iDialog)
    {
        // Every dialog text goes through the settings module lookup by sentence key.
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }
    private void ShowSystemOnDeadline()
    {
        ShowSystemOnDeadline(null);
    }
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(iDialog_Content));
    }
    #endregion
    /// <summary>
    /// Used when the ceremony is over. It drops the current activity type from the activity list
    /// and refreshes the home page right-side buttons before showing the dialog. The optional
    /// action is passed on to the dialog's OK button.
    /// </summary>
    public void ShowSystemOnDeadline(Action iCloseAction)
    {
        Singleton<ActivityModule>.Ins.RemoveTargetActivity(m_eActivityType);
        Singleton<Home_UIView>.Ins.OnUIMessage(
                     Home_UIView.eHomeUIMessage.OnRefreshRightBtn
                   );
        m_dialogView.OneBtnOK_Message_TextDialog(SystemTitle(), DialogTxt(eGameText.DialogSentence.message_activity_close_backhome), iCloseAction);
    }

    #region LoadingView
    private void OnLoading()
    {
        // Both flags are passed through as given; only the first flag differs between showing and
        // hiding.
        Singleton<LoadingViewModule>.Ins.Loading(true, false);
    }
    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }
    #endregion

    #region WebRequest
    /// <summary>
    /// The generic packet goes straight to the network module. The reply is forwarded to the
    /// caller's callback without inspection, so each caller reads its own response field and error
    /// code.
    /// </summary>
    private void SendPacket<T>(T iPacket, Action<with.RootPacket> iCallBackResponse)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket,
                                                        (with.RootPacket iResRootPacket) =>
                                                        {
                                                            iCallBackResponse(iResRootPacket);
                                                        });
    }
    #endregion
    #endregion

    //==============================================================================
    // PUBLIC METHOD
    //==============================================================================
    #region PublicMethod
    void Start()
    {
        // Must run before any dialog is shown, because every dialog helper calls through this
        // field.
        m_dialogView = Singleton<GlobalUIModule>.Ins;
    }

    #region Getter
    CeremonyData GetCeremonyData()
    {
        // The row is looked up again on every call, keyed by the current m_ceremonyId. Getters
        // that use it are only meaningful after a load response has set that id.
        return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CeremonyData>(ExcelEnum.CeremonyData.ceremonyID, m_ceremonyId);
    }
    int GetPerPhasePercentage()
    {
        return GetCeremonyData().perPhasePercent;
    }
    int GetPerPhaseIncrease()
    {
        return GetCeremonyData().perPhaseIncrease;
    }
    int GetBonusRewardItemId()
    {
        return GetCeremonyData().rewardItem;
    }
    int GetNowPerPhase()
    {
        // Integer division gives whole phases reached. For example, 35 percent completed with 10
        // percent per phase gives phase 3.
        return (GetCompletedPercentage() / GetPerPhasePercentage());
    }
    int GetReceiveBonusBasePhase()
    {
        // The bonus needs one phase, so GetBonusPercentage equals a single phase's percentage.
        return 1;
    }
    int GetBonusPercentage()
    {
        return GetPerPhasePercentage() * GetReceiveBonusBasePhase();
    }
    bool IsNewbieCeremony()
    {
        return m_eActivityType == eActivityType.NewCarnival;
    }
    void IncreaseRedDot()
    {
        m_count_CeremonyRedDot++;
    }
    void DecreaseRedDot()
    {
        m_count_CeremonyRedDot--;
    }
    #endregion

    #region From server Actor
    private void SetCeremonyDataFromServer(TranslateServerClass iClz)
    {
        m_date_EndTime = Utility.ServerLongToDateTime(iClz.DeadLine_byServerLongTime);
        // A zero or negative remaining time means the ceremony already ended. In that case the
        // page opens straight on the bonus and gets one extra day to claim it.
        m_isDirectIntoBonusPage = (GetTime_CeremonyOver().Ticks <= 0L);

        if (m_isDirectIntoBonusPage)
            m_date_EndTime += new TimeSpan(24, 0, 0);

        // The server sends 1 when the final reward was taken; any other value is treated as not
        // taken.
        m_isReceiveBonusReward = (iClz.GotFinalReward == 1);
        m_ceremonyId = iClz.CeremonyId;
        // Reset before the missions are built, because SetCompletedPercentage below may already
        // add the bonus red dot. The end time, id and bonus flag above must be set first, since
        // that check and the reward item read them.
        m_count_CeremonyRedDot = 0;

        // The static open day must be set before pages are built and counted, because
        // MissionPage.IsRedPoint compares against it.
        MissionDay.SetNowOpenDay(iClz.DaysSinceStart);
        m_dic_Days_MissionPage = new Dictionary<int, MissionDay>();
        SetDicForCeremony(iClz.List_CeremonyClass);

        // After expiry only the bonus page is relevant. Pages stay unsorted here and day red dots
        // are not added.
        if (!IsDirectIntoBonusPage())
        {
            foreach (MissionDay iMissionDay in m_dic_Days_MissionPage.Values)
            {
                iMissionDay.OnSortForPage();
                // Counting assumes a freshly built MissionDay, because OnUpdateRedPointCount adds
                // to its counter without resetting it.
                iMissionDay.OnUpdateRedPointCount();

                if (iMissionDay.IsRedPoint())
                    IncreaseRedDot();
            }
        }
    }
    /// <summary>
    /// Groups a mission by day and then by page id. The first mission of a new day creates the
    /// MissionDay, and the first of a new page creates its MissionPage.
    /// </summary>
    private void SetCeremonyToDiction(Mission iMission)
    {
        MissionDay iMissionDay;
        if (m_dic_Days_MissionPage.TryGetValue(iMission.Day, out iMissionDay))
        {
            MissionPage iMissionPage;
            if (iMissionDay.IsFindPage(iMission.PageId, out iMissionPage))
                iMissionPage.Add(iMission);
            else
                iMissionDay.Add(new MissionPage(iMission));
        }
        else
            m_dic_Days_MissionPage.Add(iMission.Day, new MissionDay(iMission));
    }
    private void SetDicForCeremony(List<with.CeremonyClass> iList_CeremonyClz)
    {
        int iCompletedCount = 0;
        for (int i = 0, iListCount = iList_CeremonyClz.Count; i < iListCount; i++)
        {
            // Each implicit conversion from the server record constructs a new Mission, here and
            // again in the call below.
            Mission iMission = iList_CeremonyClz[i];
            if (iMission.IsBeReceived())
                iCompletedCount++;
            SetCeremonyToDiction(iList_CeremonyClz[i]);
        }
        SetCompletedPercentage(iCompletedCount);
    }
    /// <summary>
    /// The number of received missions is used directly as the percentage and capped at 100. For
    /// example, 120 received gives 100 and 37 gives 37. Each call can add one red dot when the
    /// bonus is claimable and unclaimed, and the reward item is then rebuilt from the new value.
    /// </summary>
    private void SetCompletedPercentage(int iCompletedCount)
    {
        m_completedPercentage = iCompletedCount;
        if (iCompletedCount >= 100)
            m_completedPercentage = 100;

        if (IsCanReceiveBonusReward() && !IsReceivedBonusReward())
            IncreaseRedDot();
        SetBonusRewardItem();
    }
    private void SetBonusRewardItem()
    {
        // The reward grows by perPhaseIncrease per phase reached. For example, with 35 percent, 10
        // per phase and an increase of 5, the amount is 3 × 5 = 15.
        int iIncreaseAmount = GetPerPhaseIncrease() * GetNowPerPhase();
        m_bonusRewardItem = new Item(GetBonusRewardItemId(), iIncreaseAmount);
    }
    #endregion

    /// <summary>
    /// A positive ceremony id means the activity is running. Otherwise the deadline dialog is shown
    /// and loading is hidden, and the caller skips its data update and callback.
    /// </summary>
    private bool IsPeriodOfCeremony(int iCeremonyId)
    {
        if (iCeremonyId > 0)
            return true;
        else
        {
            ShowSystemOnDeadline();
            OffLoading();
            return false;
        }
    }
    #region Request from server
    public string GetBannerURL()
    {
        return GetCeremonyData().ceremonyBanner;
    }
    public void RequestAllCeremonyMission(Action iResCallbackAction)
    {
        OnLoading();
        // Set before sending so that the deadline handling and bonus sentinel in the reply already
        // use the right type.
        m_eActivityType = eActivityType.Carnival;
        SendPacket(new with.CeremonyQuest(),
                        (with.RootPacket iRootPacket) =>
                        {
                            with.CeremonyQuestRes iCeremonyQuestRes = iRootPacket.CeremonyQuestRes;

                            if (IsPeriodOfCeremony(iCeremonyQuestRes.ceremonyID))
                            {
                                // The response converts implicitly to TranslateServerClass, so
                                // both ceremony kinds share one loading path.
                                SetCeremonyDataFromServer(iCeremonyQuestRes);
                                iResCallbackAction();
                            }
                        });
    }
    public void RequestNewbieCeremonyMission(Action iResCallbackAction)
    {
        OnLoading();
        // Same flow as the general ceremony, but against the newbie request and response types.
        m_eActivityType = eActivityType.NewCarnival;
        SendPacket(new with.NewbieCeremonyQuest(),
                        (with.RootPacket iRootPacket) =>
                        {
                            with.NewbieCeremonyQuestRes iNewbieCeremonyQuestRes = iRootPacket.NewbieCeremonyQuestRes;

                            if (IsPeriodOfCeremony(iNewbieCeremonyQuestRes.ceremonyID))
                            {
                                SetCeremonyDataFromServer(iNewbieCeremonyQuestRes);
                                iResCallbackAction();
                            }
                        });
    }
    /// <summary>
    /// Claims one mission by its questSid; the bonus is claimed the same way through a sentinel
    /// Mission. On error only a dialog is shown and the callback is not called. Loading is hidden
    /// after either outcome.
    /// </summary>
    public void RequestReceiveMissReward(Mission iMission, Action iResCallbackAction)
    {
        OnLoading();
        with.CQReward cqRewardPacket = new with.CQReward()
            {
                questSid = iMission.MissionSid
            };
        SendPacket(cqRewardPacket,
            (with.RootPacket iRootPacket) =>
            {

                with.CQRewardRes iCQRewardRes = iRootPacket.CQRewardRes;
                eResError ieResError = GetResError(iCQRewardRes.errorCode);
                if (IsOnErrSituation(ieResError))
                    OnErrorSituation(ieResError, iCQRewardRes.errorCode);
                else
                {
                    // A bonus claim removes only the bonus red dot. The day, page and completed
                    // counts are left alone.
                    if (iMission.IsBonusReward())
                        DecreaseRedDot();
                    else
                    {
                        // The local record is marked received first, so the page re-sort and the
                        // counts below see the new state.
                        iMission.OnReceievdReward();
                        MissionDay iMissionDay = GetMissionDay(iMission.Day);
                        iMissionDay.OnReceiveOneMissReward(iMission);
                        // The day's red dot goes away only once none of its pages has a claimable
                        // mission left.
                        if (!iMissionDay.IsRedPoint())
                            DecreaseRedDot();
                        // Adds one to the completed percentage. This may re-add the bonus red dot
                        // and always rebuilds the reward item.
                        OnSettingCompeletedCount();
                    }

                    // The reward list is merged into one object and applied to the player data.
                    // The returned difference is what the congratulation frame shows.
                    with.GetObjClass iRewardDiff = iCQRewardRes.rewardList.GetObjClassMany_to_One().SetToDataModule_ReturnDiff();
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(iRewardDiff);
                    iResCallbackAction();
                }
                OffLoading();
            });
    }
    void OnSettingCompeletedCount()
    {
        SetCompletedPercentage(GetCompletedPercentage() + 1);
    }
    public void RequestReceiveBonusReward(Action iResCallbackAction)
    {
        // The sentinel chosen depends on which ceremony was loaded last. The received flag is set
        // only in the success callback.
        RequestReceiveMissReward(IsNewbieCeremony() ? Mission.NewbieBonus : Mission.GeneralBonus, () =>
        {
            m_isReceiveBonusReward = true;
            iResCallbackAction();

        });
    }
    #endregion

    #region Get
    public MissionDay GetMissionDay(int iDay)
    {
        MissionDay iMissionDay;
        // Returns null for a day that is not present and logs an error. Callers that use the
        // result directly will fail on such days.
        if (!m_dic_Days_MissionPage.TryGetValue(iDay, out iMissionDay))
            Debug.LogError("沒有第" + iDay + "天的資料");
        return iMissionDay;
    }
    #endregion

    #region IS
    public Item GetBonusRewardItem()
    {
        return m_bonusRewardItem;
    }
    public bool IsReceivedBonusReward()
    {
        return m_isReceiveBonusReward;
    }
    public bool IsCloseRedPoint_OnHomeUIView()
    {
        return m_count_CeremonyRedDot <= 0;
    }
    public bool IsCanReceiveBonusReward()
    {
        // The bonus can be claimed at 100 percent. It can also be claimed when less than one whole
        // day remains (including after expiry) and at least one phase is reached. For example,
        // with 10 percent per phase, 12 percent in the last day qualifies, but 9 does not.
        return IsCompletedBonusPercentage() || (GetTime_CeremonyOver().Days < 1 && IsAchieveBonusPercentage());
    }
    public bool IsDirectIntoBonusPage()
    {
        return m_isDirectIntoBonusPage;
    }
    public bool IsAchieveBonusPercentage()
    {
        // This compares the rounded-down phase percentage, so 19 percent with 10 per phase counts
        // as 10.
        return GetNowPharePercentage() >= GetBonusPercentage();
    }
    public bool IsCompletedBonusPercentage()
    {
        // Exactly 100 works here because SetCompletedPercentage caps the value at 100.
        return m_completedPercentage == 100;
    }
    public bool IsCeremonyTerminate()
    {
        // Any remaining time under one tick, including negative time after the end, means the
        // ceremony is over.
        long iTime = GetTime_CeremonyOver().Ticks;
        return iTime < 1;
    }
    public int GetOpenDays()
    {
        // This reads the static day shared by all MissionDay instances, last set by whichever load
        // ran most recently.
        return MissionDay.NowOpenDay;
    }
    public int GetNowPharePercentage()
    {
        return GetPerPhasePercentage() * GetNowPerPhase();
    }
    public int GetNextPharePercentage()
    {
        return GetNowPharePercentage() + GetPerPhasePercentage();
    }
    public int GetNowRewardAmount()
    {
        return m_bonusRewardItem.amount;
    }
    public int GetNextRewardAmount()
    {
        // The preview adds one phase's increase to the current amount, matching what
        // SetBonusRewardItem would produce at the next phase.
        return m_bonusRewardItem.amount + GetPerPhaseIncrease();
    }
    public int GetCompletedPercentage()
    {
        return m_completedPercentage;
    }
    public TimeSpan GetTime_CeremonyOver()
    {
        // The result is negative once the server clock passes the end time. The Days component is
        // what the last-day bonus rule checks.
        return (m_date_EndTime - Singleton<TimeModule>.Ins.ServerTime);
    }
    #endregion
    public void RemoveRedDot()
    {
        // Clears the home page red dot for the system matching the current activity type; it does
        // not touch m_count_CeremonyRedDot.
        Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(IsNewbieCeremony() ? eSystemIDData.NewCarnival : eSystemIDData.Carnival);
    }
    #endregion
    /// <summary>
    /// Normalizes the two response types into one shape for SetCeremonyDataFromServer. Instances
    /// can only come from the implicit conversions, because the constructor is private.
    /// </summary>
    private class TranslateServerClass
    {
        public int CeremonyId;
        public int DaysSinceStart;
        /// <summary>
        /// Filled from the response's timeLeft field and turned into a DateTime by
        /// Utility.ServerLongToDateTime.
        /// </summary>
        public long DeadLine_byServerLongTime;
        public List<with.CeremonyClass> List_CeremonyClass;
        /// <summary>
        /// The value 1 means the final reward was taken.
        /// </summary>
        public int GotFinalReward;

        /// <summary>
        /// The mission list is stored as given, not copied.
        /// </summary>
        private TranslateServerClass(int iCeremonyId, int iDaysSinceStart, long iDeadLine, List<with.CeremonyClass> iList_CeremonyClass, int iGotFinalReward)
        {
            CeremonyId = iCeremonyId;
            DaysSinceStart = iDaysSinceStart;
            DeadLine_byServerLongTime = iDeadLine;
            List_CeremonyClass = iList_CeremonyClass;
            GotFinalReward = iGotFinalReward;
        }
        public static implicit operator TranslateServerClass(with.CeremonyQuestRes iRes)
        {
            return new TranslateServerClass(iRes.ceremonyID,
                                                iRes.daysSinceStart,
                                                iRes.timeLeft,
                                                iRes.quests,
                                                iRes.gotFinalReward);
        }
        public static implicit operator TranslateServerClass(with.NewbieCeremonyQuestRes iRes)
        {
            return new TranslateServerClass(iRes.ceremonyID,
                                                iRes.daysSinceStart,
                                                iRes.timeLeft,
                                                iRes.quests,
                                                iRes.gotFinalReward);
        }
    }


    //==============================================================================
    // Class
    //==============================================================================
    #region Class
    public class MissionDay : IComparable<MissionDay>
    {
        /// <summary>
        /// Both ordering and red dot visibility use this day number.
        /// </summary>
        private int m_day;
        /// <summary>
        /// Kept in page id order after OnSortForPage, so the 1-based page numbers in GetMissionPage
        /// follow that order.
        /// </summary>
        private List<MissionPage> m_list_MissionPage;
        /// <summary>
        /// Counts pages that currently show a red point. It is built once by OnUpdateRedPointCount
        /// and lowered as pages run out of claimable missions.
        /// </summary>
        private int m_count_CanReceive;
        /// <summary>
        /// Static, so every MissionDay, from either ceremony type, shares the current open day.
        /// </summary>
        private static int m_stc_openDay;

        public MissionDay(Mission iMission)
        {
            m_day = iMission.Day;
            m_list_MissionPage = new List<MissionPage>();
            Add(new MissionPage(iMission));
        }
        public int CompareTo(MissionDay iOther)
        {
            return m_day.CompareTo(iOther.m_day);
        }
        public void Add(MissionPage iMissionPage)
        {
            m_list_MissionPage.Add(iMissionPage);
        }
        public MissionPage GetMissionPage(int iPage)
        {
            // Pages are 1-based, so page 1 is index 0. A number outside 1..Count throws.
            return m_list_MissionPage[iPage - 1];
        }
        public bool IsFindPage(int iPageId, out MissionPage iOut_MissionPage)
        {
            iOut_MissionPage = m_list_MissionPage.Find((MissionPage iPage) => iPage.IsSamePage(iPageId));
            // Find returns null when no page has that id, which gives false here.
            return !(iOut_MissionPage == null);
        }
        public bool IsRedPoint()
        {
            return m_count_CanReceive > 0;
        }
        public void OnSortForPage()
        {
            // More than three pages in one day is only logged; the list is still sorted and used.
            if (m_list_MissionPage.Count > 3)
                Debug.LogError("每天的任務頁數異常，請確認登入時的CeremonyQuestData檢查有無異常");

            m_list_MissionPage.Sort();
        }
        public void OnUpdateRedPointCount()
        {
            // The count is only added to, so calling this twice on the same day double-counts its
            // pages.
            for (int i = 0; i < m_list_MissionPage.Count; i++)
            {
                if (m_list_MissionPage[i].IsRedPoint())
                    m_count_CanReceive++;
            }
        }
        public bool IsRedPointByPage(int iPage)
        {
            return GetMissionPage(iPage).IsRedPoint();
        }
        public string TitleByPage(int iPage)
        {
            return GetMissionPage(iPage).Title;
        }
        public void OnReceiveOneMissReward(Mission iMission_ReceiveReward)
        {
            // The page is found by the mission's page id and is expected to exist, since every
            // loaded mission was grouped into one.
            MissionPage iMissionPage = m_list_MissionPage.Find((MissionPage iMPage) => iMPage.IsSamePage(iMission_ReceiveReward.PageId));
            iMissionPage.OnReceiveOneMissReward();
            // The page is re-sorted so the claimed mission moves behind unreceived ones.
            iMissionPage.OnSortPage();
            // This decrements once for the page that just became empty of claimable missions.
            if (!iMissionPage.IsRedPoint())
                m_count_CanReceive--;
        }

        public static void SetNowOpenDay(int iOpenDay)
        {
            // This is set from the server's days-since-start on every load.
            m_stc_openDay = iOpenDay;
        }
        public static int NowOpenDay
        {
            get { return m_stc_openDay; }
        }
    }
    public class MissionPage : IComparable<MissionPage>
    {
        private int m_missionBelongDay;
        private string m_pageTitle;
        /// <summary>
        /// Both page ordering and lookup by id use this value.
        /// </summary>
        private int m_ceremonyPageId;
        private List<Mission> m_list_Mission;
        /// <summary>
        /// This counts missions that could be claimed when they were added (gotReward 0). It is
        /// lowered once per claim.
        /// </summary>
        private int m_count_CanReceive;
        /// <summary>
        /// Lets GetList_Mission sort only on its first call; later reorders go through OnSortPage.
        /// </summary>
        private bool m_isSort;
        public MissionPage(Mission iMission)
        {
            m_ceremonyPageId = iMission.PageId;
            m_missionBelongDay = iMission.Day;
            m_list_Mission = new List<Mission>();

            m_pageTitle = iMission.PageName;
            Add(iMission);
        }
        public int CompareTo(MissionPage iOther)
        {
            return m_ceremonyPageId.CompareTo(iOther.m_ceremonyPageId);
        }
        public void Add(Mission iMission)
        {
            if (iMission.IsCanReceive())
                m_count_CanReceive++;
            m_list_Mission.Add(iMission);
        }
        public bool IsSamePage(int iPageId)
        {
            return m_ceremonyPageId == iPageId;
        }
        public List<Mission> GetList_Mission()
        {
            if (!m_isSort)
            {
                OnSortPage();
                m_isSort = true;
            }
            return m_list_Mission;
        }
        public void OnSortPage()
        {
            m_list_Mission.Sort();
        }
        public bool IsRedPoint()
        {
            // A page whose day is not yet open never shows a red point, even with claimable
            // missions.
            return (m_missionBelongDay <= MissionDay.NowOpenDay) && m_count_CanReceive > 0;
        }
        public string Title
        {
            get
            {
                return m_pageTitle;
            }
        }
        public void OnReceiveOneMissReward()
        {
            m_count_CanReceive--;
        }
    }
    /// <summary>
    /// Wraps one server quest record together with its client quest setting. gotReward 0 means
    /// claimable, 1 means received, and a negative value means not completed.
    /// </summary>
    public class Mission : IComparable<Mission>
    {
        //Internal
        private const byte CAN_RECEIVE = 0;
        /// <summary>
        /// These constants are not referenced by the checks below, which compare against literal 0
        /// and 1.
        /// </summary>
        private const byte BE_RECEIVE = 1;

        //Reward for this mission
        List<Item> m_list_RewardItem;

        //Server Data
        private with.CeremonyClass m_ceremonyClz;

        //Client Setting
        private CeremonyQuestData m_ceremonySetting;

        //Bonus Reward
        public static Mission GeneralBonus = new Mission(new with.CeremonyClass() { questSid = 0 });
        /// <summary>
        /// Sentinel missions used only for claiming the bonus, told apart by questSid 0 or -1. They
        /// load no setting or reward list, so setting-based members cannot be used on them.
        /// </summary>
        public static Mission NewbieBonus = new Mission(new with.CeremonyClass() { questSid = -1 });

        private Mission(with.CeremonyClass iCeremonyClz)
        {
            m_ceremonyClz = iCeremonyClz;

            // The setting and reward list are loaded only for a positive questID; otherwise both
            // stay null.
            if (iCeremonyClz.questID > 0)
            {
                m_ceremonySetting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CeremonyQuestData>(ExcelEnum.CeremonyQuestData.ceremonyQuestID, iCeremonyClz.questID);
                m_list_RewardItem = new List<Item>();
                // The loop runs over the setting's rewardPack in order. Each entry becomes an Item
                // of its chgToObjID with its maxAmount.
                for (int i = m_ceremonySetting.rewardPack.Count, j = 0; j < i; j++)
                {
                    OtherRewardData iOtherReward = m_ceremonySetting.rewardPack[j];
                    m_list_RewardItem.Add(new Item(iOtherReward.chgToObjID, iOtherReward.maxAmount));
                }
            }
        }

        private int GetSortBySetting()
        {
            return m_ceremonySetting.questOrder;
        }

        public void OnReceievdReward()
        {
            // Only the local record is changed, so IsCanReceive now returns false and IsBeReceived
            // returns true.
            m_ceremonyClz.gotReward = 1;
        }
        public bool IsCompleted()
        {
            // Both claimable (0) and received (1) count as completed.
            return (m_ceremonyClz.gotReward >= 0);
        }
        public bool IsCanReceive()
        {
            return (m_ceremonyClz.gotReward == 0);
        }
        public bool IsBeReceived()
        {
            return (m_ceremonyClz.gotReward == 1);
        }
        public bool IsTransferGoTo()
        {
            return false;
        }
        public bool IsBonusReward()
        {
            // This checks reference identity with the two static sentinels, not the questSid.
            return (this == GeneralBonus || this == NewbieBonus);
        }
        public bool IsTeachingMission()
        {
            // This compares the quest id with the project setting for the teaching quest.
            return CeremonyQuestId.Equals(RPS_ProjectSettings.TeachingCeremonyQuestID);
        }

        //Data Interface
        public int CompletedCount
        {
            get { return m_ceremonyClz.completedTimes; }
        }
        public int NeedCompletedAmout
        {
            get { return m_ceremonySetting.count; }
        }
        public string Content
        {
            // Fills the quest text's placeholder with the required count.
            get { return string.Format(m_ceremonySetting.questText, m_ceremonySetting.count); }
        }
        public List<Item> GetList_RewardItem()
        {
            return m_list_RewardItem;
        }
        public int CeremonyQuestId
        {
            get { return m_ceremonyClz.questID; }
        }
        public int Day
        {
            get { return m_ceremonyClz.day; }
        }
        public int PageId
        {
            get { return m_ceremonySetting.ceremonyPage.ceremonyPageID; }
        }
        public int MissionSid
        {
            get { return m_ceremonyClz.questSid; }
        }
        public string PageName
        {
            get { return m_ceremonySetting.ceremonyPage.pageName; }
        }
        /// <summary>
        /// Unreceived missions sort before received ones, and among those, claimable ones come
        /// first. Ties fall back to the setting's questOrder. For example, a claimable mission with
        /// order 5 precedes an unclaimed uncompleted one with order 1, and both precede any
        /// received mission.
        /// </summary>
        public int CompareTo(Mission iOther)
        {
            if (iOther.IsBeReceived() && !IsBeReceived())
                return -1;
            else if (!iOther.IsBeReceived() && IsBeReceived())
                return 1;

            if (IsCanReceive() && !iOther.IsCanReceive())
                return -1;
            else if (!IsCanReceive() && iOther.IsCanReceive())
                return 1;

            return this.GetSortBySetting().CompareTo(iOther.GetSortBySetting());
        }
        public static implicit operator Mission(with.CeremonyClass iCeremonyClass)
        {
            // Each conversion builds a new Mission and, for a real quest, looks up its setting
            // again.
            return new Mission(iCeremonyClass);
        }
    }
    #endregion

    //==============================================================================
    // ENUM
    //==============================================================================
    #region ENUM
    enum eResError
    {
        /// <summary>
        /// These values are local and differ from the server codes; GetResError does the
        /// translation.
        /// </summary>
        NoneDefine = 0,
        Success = 1,
        NoExistRecord = 2,
        NoExistSetting = 3,
        HaveBeen_Received = 4,
        BeNot_Finished = 5,
        Full_Item = 6,
        Full_Equip = 7,
        Full_Gem = 8,
        BehindReceiveBounsTime = 9,
    }
    #endregion
}

/*
 * Fetches daily, main and time-limited mission lists from the server, claims mission rewards, and
 * decides when the home page should show a red dot for newly opened time-limited missions. Start
 * creates the three mission lists and caches TimeModule, so it must run before a request or the
 * counting check. OnRedDotCheck_Restrikt scans the ActiveMissionData settings for the latest start
 * time already reached and the next one still ahead, and Update re-runs that scan once server time
 * passes the next start while counting is on. OnRecordRestrictOpenTime stores the reached start
 * time in player prefs, and the red dot is added only while the stored text differs from the
 * current one.
 */
using com.teldatia.game.protobuf;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DateTime = System.DateTime;

public class DailyMis_AchieveNetWorkModule : DataModuleBase
{
    private TimeModule m_timeModule;
    /// <summary>
    /// Gates the check in Update; set by StartCount, which every OnRedDotCheck_Restrikt call runs,
    /// and cleared by StopCount.
    /// </summary>
    private bool m_isCount;

    private const string KEY_RestrictOpen = "RestrictOpen";

    private DateTime m_dateTime_NextStart_Restrict;//下個時間區間開放的時間
    private DateTime m_dateTime_OpenRestrict;//開啟時間
    private List<DailyMission_UIView.Mission> m_list_DailyMission;
    private List<DailyMission_UIView.Mission> m_list_MainMission;
    private List<DailyMission_UIView.Mission> m_list_RestrictMission;
    /// <summary>
    /// End time of the last time-limited mission in the latest server reply; default(DateTime)
    /// until a reply with such missions arrives.
    /// </summary>
    private DateTime m_dateTime_End_Restrict;

    public DailyMis_AchieveNetWorkModule()
    {
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    private string SystemTitle()
    {
        return DialogTxt(eGameText.DialogSentence.title_system);
    }

    private string DialogTxt(eGameText.DialogSentence iDialog)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(iDialog);
    }

    private string GameUITxt(object ieGameEnum)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(ieGameEnum);
    }

    /// <summary>
    /// An eGameText.DialogSentence argument binds to this overload and reads dialog text; any other
    /// enum is boxed into the object overload and read as UI text.
    /// </summary>
    private void ShowSystemDialogView(eGameText.DialogSentence iDialog_Content)
    {
        ShowSystemDialogView(DialogTxt(iDialog_Content));
    }

    private void ShowSystemDialogView(object ieGameEnum)
    {
        ShowSystemDialogView(GameUITxt(ieGameEnum));
    }

    private void ShowSystemDialogView(string iContent)
    {
        // All three overloads end here, with the system title and no close callback.
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(SystemTitle(), iContent, null);
    }

    private void OnLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
    }

    private void OffLoading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false);
    }

    /// <summary>
    /// Forwards the whole RootPacket to the caller; no loading view or error handling is added.
    /// </summary>
    private void SendPacket<T>(T iPacket,Action<RootPacket> iCallBackResponse)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(iPacket, (iResRootPacket) =>
        {
            iCallBackResponse(iResRootPacket);
        });
    }

    #region ===========================Unity回調===========================
    private void Start()
    {
        // The lists are created here and reused: the request handler clears and refills them, so
        // the public properties return the same instances across refreshes.
        m_list_DailyMission = new List<DailyMission_UIView.Mission>(30);
        m_list_MainMission = new List<DailyMission_UIView.Mission>(30);
        m_list_RestrictMission = new List<DailyMission_UIView.Mission>(30);
        m_timeModule = Singleton<TimeModule>.Ins;
    }

    private void Update()
    {
        // m_timeModule is read only while counting, and it is set in Start.
        if (m_isCount)
            if ((m_dateTime_NextStart_Restrict - m_timeModule.ServerTime).Ticks < 0)
            {
                OnRedDotCheck_Restrikt();
            }
    }
    #endregion

    #region 計時控制
    public void StartCount()
    {
        m_isCount = true;
    }

    public void StopCount()
    {
        m_isCount = false;
    }

    /// <summary>
    /// 當按離活動結束最接近的下個<活動>開啟時間發現＜＝目前時間
    /// </summary>
    public void OnRedDotCheck_Restrikt()
    {
        // Every scan turns counting on, so the first call also arms the check in Update.
        StartCount();
        var _currentTime = m_timeModule.ServerTime;

        // Keeps only missions whose end time is still in the future and collects their start
        // times. Duplicate start times are kept; they do not change the result below.
        var list = new List<DateTime>(Singleton<SettingsModule>.Ins.GetSettingsData<ActiveMissionData>().Where(iSetting =>
         {
             return iSetting.timeGroup.DateTime_End.CompareTo(_currentTime) > 0;
         }).Select
         (iSetting =>
         {
             return iSetting.timeGroup.DateTime_Start;
         }));

        // Ascending order lets the loop stop at the first start after now.
        list.Sort();

        // Reset so that, if no start lies ahead, Update does not trigger again.
        m_dateTime_NextStart_Restrict = DateTime.MaxValue;

        if (list.Count > 0)
        {
            m_dateTime_OpenRestrict = default(DateTime);

            // Example: unexpired starts 09:00, 12:00 and 15:00 with server time 13:00 leave
            // m_dateTime_OpenRestrict at 12:00 and m_dateTime_NextStart_Restrict at 15:00. If
            // every start is still ahead, the open time stays at default.
            foreach (var iDateTime_Start in list)
            {
                //如果＜開啟時間＞晚於目前時間
                if (iDateTime_Start.CompareTo(_currentTime) > 0)
                {
                    m_dateTime_NextStart_Restrict = iDateTime_Start;
                    break;
                }

                m_dateTime_OpenRestrict = iDateTime_Start;
            }

            // Zero ticks means no unexpired mission has started yet, so no red dot is added. When
            // the list is empty this whole block is skipped and the previous open time is kept.
            if (m_dateTime_OpenRestrict.Ticks != 0)
            {
                // The dot is added only if the stored open time differs and the home page does not
                // already need it, so repeated scans do not add it twice.
                if (IsRedDot_RestrictOpen() && !Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.DailyMission))
                {
                    Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.DailyMission);
                }
            }
        }
    }

    public void OnRecordRestrictOpenTime()
    {
        // Marks the current open time as seen; IsRedDot_RestrictOpen compares against this exact
        // ToString text, so both sides must format the DateTime the same way.
        Singleton<PlayerPrefsModule>.Ins.SetString(KEY_RestrictOpen, m_dateTime_OpenRestrict.ToString());
    }

    public bool IsRedDot_RestrictOpen()
    {
        var list_str = Singleton<PlayerPrefsModule>.Ins.GetString(KEY_RestrictOpen);

        // True when nothing has been recorded yet or a different start time has opened since the
        // last record.
        return (string.IsNullOrEmpty(list_str) || !list_str.Equals(m_dateTime_OpenRestrict.ToString()));
    }
    #endregion

    #region public屬性
    public List<DailyMission_UIView.Mission> List_DailyMission { get { return m_list_DailyMission; } }

    public List<DailyMission_UIView.Mission> List_MainMission { get { return m_list_MainMission; } }

    public List<DailyMission_UIView.Mission> List_RestrictMission { get { return m_list_RestrictMission; } }

    public TimeSpan GetTimeSpan_RestrictEnd()
    {
        // Negative once the end has passed; with no time-limited missions in the last reply the
        // end is default(DateTime), giving a large negative span.
        return m_dateTime_End_Restrict - m_timeModule.ServerTime;
    }
    #endregion

    #region 網路資料
    public void RequestDailyDataFormServer(Action iCallBack)
    {
        SendPacket(new DailyMission(), (iRootRes) =>
        {
            m_dateTime_End_Restrict = default(DateTime);

            // Static state in Mission is reset before the conversions below build new Mission
            // objects from the reply.
            DailyMission_UIView.Mission.StcValueRevert();

            var _newData = iRootRes.DailyMissionRes;

            // All three lists are cleared before refilling, so each reply replaces the previous
            // one rather than appending to it.
            m_list_DailyMission.Clear();
            m_list_MainMission.Clear();
            m_list_RestrictMission.Clear();

            foreach (var chat in _newData.dmInitList)
            {
                m_list_DailyMission.Add(DailyMission_UIView.Mission.ToDaily(chat));
            }

            foreach (var chat in _newData.mmInitList)
            {
                m_list_MainMission.Add(DailyMission_UIView.Mission.ToMain(chat));
            }

            foreach (var chat in _newData.amInitList)
            {
                var _setting = DailyMission_UIView.Mission.ToRestrickt(chat);

                m_list_RestrictMission.Add(_setting);

                // After the loop this holds the end time of the last mission in amInitList; the
                // comparison only skips redundant writes.
                if (!m_dateTime_End_Restrict.Equals(_setting.ToEndTime()))
                {
                    m_dateTime_End_Restrict = _setting.ToEndTime();
                }
            }

            // Each list is sorted by Mission's own ordering before the callback reads it.
            m_list_DailyMission.Sort();
            m_list_MainMission.Sort();
            m_list_RestrictMission.Sort();

            iCallBack();
        });
    }

    public void RequestDailyReward(DailyMission_UIView.Mission iMission, Action iCallBack)
    {
        OnLoading();

        DMReward _packet = new DMReward()
        {
            misID = iMission.ID,
            mistypeID = iMission.ToTreatyValue()
        };

        SendPacket(_packet, (iRes_RootPacket) =>
        {
            // The loading view closes before any result is shown, for every error code.
            OffLoading();

            var _resPacket = iRes_RootPacket.DMRewardRes;

            // Only complete shows the rewards and calls iCallBack; timeUp reuses the not-complete
            // text, the VIP case puts the mission's required level into the message, and any
            // unlisted code shows the generic data-error dialog.
            switch (_resPacket.errorCode)
            {
                case (eErrorCode.complete):
                    var _getObj_reward = RPSUtility.Convert.GetObjClassMany_to_One(_resPacket.rewardList);
                    Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(_getObj_reward, true, null);
                    iCallBack();
                    break;
                case (eErrorCode.notComplete):
                    ShowSystemDialogView(eGameText.UIPhrase.DailyMissionUI.NOT_COMPLETE);
                    break;
                case (eErrorCode.notExist):
                    ShowSystemDialogView(eGameText.UIPhrase.DailyMissionUI.NOT_EXIST);
                    break;
                case (eErrorCode.haveGet):
                    ShowSystemDialogView(eGameText.UIPhrase.Global.received);
                    break;
                case (eErrorCode.timeUp):
                    ShowSystemDialogView(eGameText.UIPhrase.DailyMissionUI.NOT_COMPLETE);
                    break;
                case (eErrorCode.vipLvNotEnough):
                    ShowSystemDialogView(string.Format(DialogTxt(eGameText.DialogSentence.message_vip_not_enough_lv), iMission.GetVipReq()));
                    break;
                case (eErrorCode.itemBagFull):
                    ShowSystemDialogView(eGameText.DialogSentence.message_item_bag_full);
                    break;
                case (eErrorCode.equipBagFull):
                    ShowSystemDialogView(eGameText.DialogSentence.message_equip_bag_full);
                    break;
                case (eErrorCode.gemBagFull):
                    ShowSystemDialogView(eGameText.DialogSentence.message_gem_bag_full);
                    break;
                default:
                    ShowSystemDialogView(eGameText.DialogSentence.message_data_error);
                    break;
            }
        });
    }
    #endregion
}

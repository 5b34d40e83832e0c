/*
 * Builds the adventure hub screen with four buttons: daily, stage, experiment and activity. Each
 * button shows a title, status text, a red dot and a "new" tag, all read from the game's singleton
 * modules. Awake creates the return button and gathers each button's child objects into arrays
 * indexed by a matching private enum. It then attaches click handlers and fills all four panels,
 * and OnUpdateUI refills them when the view is shown again. A click plays a system-specific sound
 * and asks GlobalMainUIModule to open that system. The activity banner is delegated to an
 * AdventureSystem_Banner component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AdventureSystem_UIView : MainUIBase
{
    /// <summary>
    /// Value order must match the names passed to GetGOs in Awake, because values are cast to int
    /// as array indexes and the click loop casts indexes back to this enum.
    /// </summary>
    private enum eSystemBtnGroupType
    {
        Day,
        Adventure,
        Experiment,
        Activity,
    }
    /// <summary>
    /// Order matches the child names looked up in Awake. For example, RedDot (3) indexes the
    /// "Point" object and Day1_Particle (4) indexes "Day1 (1)".
    /// </summary>
    private enum eDayInfoGroupType
    {
        DayTilteText,
        DayInfoText,
        DayCompleteText,
        RedDot,
        Day1_Particle,
    }
    /// <summary>
    /// Image (4) indexes the "StarImage" child.
    /// </summary>
    private enum eAdventureInfoGroupType
    {
        LevelTilteText,
        Progress_Exp,
        NameText,
        Text,
        Image
    }
    /// <summary>
    /// RedDot (2) indexes "Point" and Unlock_Particle (6) indexes "Unlock".
    /// </summary>
    private enum eExperimentInfoGroupType
    {
        ExperimentTilteText,
        ExperimentText,
        RedDot,
        ExperimentLevelText,
        Experiment1_Particle,
        Experiment2_Particle,
        Unlock_Particle
    }
    /// <summary>
    /// Banner (1) indexes "Banner", RedDot (2) indexes "Point" and BannerAnima (3) indexes
    /// "BannerAnima".
    /// </summary>
    private enum eActivityInfoGroupType
    {
        ActivityTilteText,
        Banner,
        RedDot,
        BannerAnima
    }

    private GameObject[] SystemBtnGroupGO;
    private GameObject[] DayInfoGroupGO;
    private GameObject[] AdventureInfoGroupGO;
    private GameObject[] ExperimentInfoGroupGO;
    private GameObject[] ActivityInfoGroupGO;
    private GameObject ExperimentUnLockGO;
    private GameObject ExperimentOpenGO;
    private GameObject m_ReturnBtnGO;

    public AdventureSystem_UIView()
    {

    }

    void Awake()
    {
        // The return button closes this view through OnEscKeyCalled, the same path as the escape
        // key.
        m_ReturnBtnGO = CreateReturnButton_AndAutoAddParent();
        m_ReturnBtnGO.AddComponent<ReturnBtnScript>();
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Stage);
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "10_07");

        // Names follow the eSystemBtnGroupType order, with "Level" standing for Adventure at index
        // 1.
        SystemBtnGroupGO = GetGOs("Day", "Level", "Experiment", "Activity");

        DayInfoGroupGO = GetGOs(
            SystemBtnGroupGO[(int)eSystemBtnGroupType.Day - 0].transform, "DayTilteText", "DayInfoText",
            "DayCompleteText", "Point", "Day1 (1)");
        AdventureInfoGroupGO = GetGOs(
             SystemBtnGroupGO[(int)eSystemBtnGroupType.Adventure - 0].transform,
             "LevelTilteText", "Progress_Exp", "NameText", "Text", "StarImage");
        ExperimentInfoGroupGO = GetGOs(
             SystemBtnGroupGO[(int)eSystemBtnGroupType.Experiment - 0].transform,
             "ExperimentTilteText", "ExperimentText",
             "Point", "ExperimentLevelText",
             "Experiment1 (1)", "Experiment2 (1)",
             "Unlock");
        ActivityInfoGroupGO = GetGOs(
             SystemBtnGroupGO[(int)eSystemBtnGroupType.Activity - 0].transform, "ActivityTilteText", "Banner",
             "Point", "BannerAnima");

        // The loop index becomes the enum value passed to the handler, so i = 2 reports
        // Experiment.
        for (int i = 0; i < SystemBtnGroupGO.Length; i++)
        {
            SystemBtnGroupGO[i].AddComponent<BtnClickEvent>().
                SetBtnClick_CallWithCustomObj((eSystemBtnGroupType)i, OnClick_SystemBtnGroup, "-1");
        }
        // These InputID assignments replace the "-1" given when each handler was attached.
        SystemBtnGroupGO[(int)eSystemBtnGroupType.Adventure - 0].GetComponent<BtnClickEvent>().InputID = "10_04";
        SystemBtnGroupGO[(int)eSystemBtnGroupType.Day - 0].GetComponent<BtnClickEvent>().InputID = "10_05";
        SystemBtnGroupGO[(int)eSystemBtnGroupType.Experiment - 0].GetComponent<BtnClickEvent>().InputID = "10_06";
        SystemBtnGroupGO[(int)eSystemBtnGroupType.Activity - 0].GetComponent<BtnClickEvent>().InputID = "10_16";
        SetDailyInfoText();
        SetAdventureInfoText();
        SetExperimentInfotText();
        SetActivityInfotText();

        //實驗系統圖層上鎖
        ExperimentUnLockGO = GetGO(SystemBtnGroupGO[(int)eSystemBtnGroupType.Experiment - 0].transform, "Unlock");
        ExperimentOpenGO = GetGO(SystemBtnGroupGO[(int)eSystemBtnGroupType.Experiment - 0].transform, "Open_Image");
        // The lock layer is shown exactly when the experiment system is not open.
        SetExperimentSystemStatic(!GetExperimentSystemIsOpen());
    }

    /// <summary>
    /// When true, shows the lock and the unlock particle and hides the open image and both
    /// experiment particles. When false, the reverse.
    /// </summary>
    void SetExperimentSystemStatic(bool iIsShowLock)
    {
        ExperimentUnLockGO.SetActive(iIsShowLock);
        ExperimentOpenGO.SetActive(!iIsShowLock);
        ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.Unlock_Particle].SetActive(iIsShowLock);
        ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.Experiment1_Particle].SetActive(!iIsShowLock);
        ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.Experiment2_Particle].SetActive(!iIsShowLock);
    }

    /// <summary>
    /// Both ExperimentModule's own flag and SystemOpenModule must report the system open. Either
    /// one failing returns false.
    /// </summary>
    bool GetExperimentSystemIsOpen()
    {
        if (!Singleton<ExperimentModule>.Ins.GetNoewSystemIsOpen())
        {
            return false;
        }

        if (!Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Experiment, false))
        {
            return false;
        }
        return true;
    }

    //System按鈕Click
    void OnClick_SystemBtnGroup(bool ibool, eSystemBtnGroupType ieSystemType)
    {
        // Each case plays its entry sound, then asks GlobalMainUIModule to open the system with an
        // empty completion callback.
        switch (ieSystemType)
        {
            case eSystemBtnGroupType.Day://每日
                Singleton<SoundModule>.Ins.PlaySE("51_EenterLimitedChallenge");
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.SpecialDaily, delegate (MainUIBase iMainUI) { });
                break;

            case eSystemBtnGroupType.Adventure://關卡
                Singleton<SoundModule>.Ins.PlaySE("50_battle_game_start");
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Stage, delegate (MainUIBase iMainUI) { });
                break;

            case eSystemBtnGroupType.Experiment://實驗
                Singleton<SoundModule>.Ins.PlaySE("52_EenterTrial");
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Experiment, delegate (MainUIBase iMainUI) { });
                break;

            case eSystemBtnGroupType.Activity://委託 
                Singleton<SoundModule>.Ins.PlaySE("53_EenterEvent");
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.ActivitySection, delegate (MainUIBase iMainUI) { });
                break;

            default: Debug.Log("No define switch/case, eSystemBtnGroupType : " + ieSystemType); break;
        }
    }

    void SetDailyInfoText()
    {
        SystemIDData iSystemData = Singleton<SystemOpenModule>.Ins.GetSystemIDData(eSystemIDData.SpecialDaily);
        if (iSystemData != null)
        {
            DayInfoGroupGO[(int)eDayInfoGroupType.DayTilteText].SetText(iSystemData.systemName);
        }
        DayInfoGroupGO[(int)eDayInfoGroupType.DayTilteText].SetText(eGameText.UIPhrase.Experiment.DAILYACTIVITY);

        // Stays empty when there is no current daily area, so the info text is cleared.
        string iDayDesr = string.Empty;
        if (Singleton<StageModule>.Ins.nowDailyArea != null)
        {
            // An areaDescribe of "-1" passes an empty description to the progress phrase. With
            // LastDailyCount 2 and arealimit 3, the phrase gets "", "2" and "3".
            if (Singleton<StageModule>.Ins.nowDailyArea.areaDescribe.Equals("-1"))
            {
                if (Singleton<StageModule>.Ins.LastDailyCount > 0)
                    iDayDesr = GetGameText(eGameText.UIPhrase.Experiment.SECTIONPROGRESS,
                    string.Empty, Singleton<StageModule>.Ins.LastDailyCount.ToString(), Singleton<StageModule>.Ins.nowDailyArea.arealimit.ToString());
                else
                    iDayDesr = GetGameText(eGameText.UIPhrase.Stage.daily_noCountPlay);
            }
            else
            {
                if (Singleton<StageModule>.Ins.LastDailyCount > 0)
                    iDayDesr = GetGameText(eGameText.UIPhrase.Experiment.SECTIONPROGRESS,
                        Singleton<StageModule>.Ins.nowDailyArea.areaDescribe, Singleton<StageModule>.Ins.LastDailyCount.ToString(), Singleton<StageModule>.Ins.nowDailyArea.arealimit.ToString());
                else
                    iDayDesr = GetGameText(eGameText.UIPhrase.Stage.daily_noCountPlay);
            }
        }
        DayInfoGroupGO[(int)eDayInfoGroupType.DayInfoText].SetText(iDayDesr);
        DayInfoGroupGO[(int)eDayInfoGroupType.DayCompleteText].SetText(eGameText.UIPhrase.Experiment.TODAYCOMPLETE);
        DayInfoGroupGO[(int)eDayInfoGroupType.DayCompleteText].SetActive(false);

        GameObject iRedDotNewText = GetGO(SystemBtnGroupGO[(int)eSystemBtnGroupType.Day - 0].transform, "NewText");
        iRedDotNewText.SetText(eGameText.UIPhrase.Stage.tip_new);
        // The "new" tag's visibility comes from RedDotModule's per-system new state.
        iRedDotNewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.SpecialDaily));
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.SpecialDaily, false))
        {
            // The red dot shows while today's plays are below the limit. For example, DailyCount 1
            // with arealimit 3 shows it.
            DayInfoGroupGO[(int)eDayInfoGroupType.RedDot].SetActive(Singleton<StageModule>.Ins.DailyCount < Singleton<StageModule>.Ins.nowDailyArea.arealimit);
            DayInfoGroupGO[(int)eDayInfoGroupType.Day1_Particle].SetActive(true);
        }
        else
        {
            DayInfoGroupGO[(int)eDayInfoGroupType.RedDot].SetActive(false);
            DayInfoGroupGO[(int)eDayInfoGroupType.Day1_Particle].SetActive(false);
        }

        // A visible "new" tag hides the red dot, so the two are never shown together.
        if (iRedDotNewText.activeSelf)
        {
            DayInfoGroupGO[(int)eDayInfoGroupType.RedDot].SetActive(false);
        }

        // LockSprite is optional on the button. When present, it applies the daily system's lock
        // state.
        LockSprite iSysLock = SystemBtnGroupGO[(int)eSystemBtnGroupType.Day - 0].GetComponent<LockSprite>();
        if (iSysLock != null)
        {
            iSysLock.SetLockStatus(eSystemIDData.SpecialDaily);
        }
    }

    void SetAdventureInfoText()
    {
        SystemIDData iSystemData = Singleton<SystemOpenModule>.Ins.GetSystemIDData(eSystemIDData.Adventure);
        if (iSystemData != null)
        {
            AdventureInfoGroupGO[(int)eAdventureInfoGroupType.LevelTilteText].SetText(iSystemData.systemName);
        }

        // Fraction of the area's stars earned. For example, 18 of 30 gives 0.6, which fills the
        // bar to 60% and drives the percentage text.
        float iAreaValue = (float)Singleton<StageModule>.Ins.lastSection.areaID.allStar / (float)Singleton<StageModule>.Ins.lastSection.areaID.starCount3;

        SetImageFillment(AdventureInfoGroupGO[(int)eAdventureInfoGroupType.Progress_Exp].GetComponent<Image>(), iAreaValue);

        AdventureInfoGroupGO[(int)eAdventureInfoGroupType.NameText].SetText(Singleton<StageModule>.Ins.lastSection.areaID.areaName);

        // Flooring keeps the percentage from rounding up. For example, 0.666 shows as 66.
        AdventureInfoGroupGO[(int)eAdventureInfoGroupType.Text].SetText(GetGameText(eGameText.UIPhrase.Experiment.PERCENTAGE,
            Mathf.FloorToInt(iAreaValue * 100)));

        // The star image appears only once every star in the area is collected.
        AdventureInfoGroupGO[(int)eAdventureInfoGroupType.Image].SetActive(
            Singleton<StageModule>.Ins.lastSection.areaID.allStar >= Singleton<StageModule>.Ins.lastSection.areaID.starCount3);
    }

    void SetExperimentInfotText()
    {
        SystemIDData iSystemData = Singleton<SystemOpenModule>.Ins.GetSystemIDData(eSystemIDData.Experiment);
        // Without system data, the whole experiment panel keeps its prefab state, including the
        // lock, red dot and "new" tag.
        if (iSystemData == null)
        {
            return;
        }

        ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.ExperimentTilteText].SetText(iSystemData.systemName);
        // The unlock-level hint appears only when a positive player level is configured.
        if (iSystemData.systemUnlockPlayerLv > 0)
        {
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.ExperimentText].SetActive(true);
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.ExperimentText].SetText(
                GetGameText(eGameText.UIPhrase.Experiment.LEVEL_UP_OPEN, iSystemData.systemUnlockPlayerLv.ToString()));
        }
        else
        {
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.ExperimentText].SetActive(false);
        }
        GameObject iRedDotNewText = GetGO(SystemBtnGroupGO[(int)eSystemBtnGroupType.Experiment - 0].transform, "NewText");
        iRedDotNewText.SetText(eGameText.UIPhrase.Stage.tip_new);
        iRedDotNewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.Experiment));

        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Experiment, false))
        {
            // A positive GetAllReset value forces the red dot. Otherwise RedDotModule decides.
            if (Singleton<ExperimentModule>.Ins.GetAllReset() > 0)
            {
                ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.RedDot].SetActive(true);
            }
            else
            {
                bool iIsNeedRedDot = Singleton<RedDotModule>.Ins.GetIsNeedRedDot(eSystemIDData.Experiment);
                ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.RedDot].SetActive(iIsNeedRedDot);
            }
        }
        else
        {
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.RedDot].SetActive(false);
        }

        if (iRedDotNewText.activeSelf)
        {
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.RedDot].SetActive(false);
        }

        // The level text is updated only when section data exists for the current section.
        // Otherwise it keeps its previous state.
        int iExperimentSection = Singleton<ExperimentModule>.Ins.GetNowExperimentSection();
        ExperimentSectionData iLastSectionData = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(iExperimentSection);
        if (iLastSectionData != null)
        {
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.ExperimentLevelText].SetActive(true);
            ExperimentInfoGroupGO[(int)eExperimentInfoGroupType.ExperimentLevelText].SetText(
                GetGameText(eGameText.UIPhrase.Experiment.ExperimentProgress, iLastSectionData.sectionName));
        }

        LockSprite iSysLock = SystemBtnGroupGO[(int)eSystemBtnGroupType.Experiment - 0].GetComponent<LockSprite>();
        if (iSysLock != null)
        {
            iSysLock.SetLockStatus(eSystemIDData.Experiment);
        }
    }

    void SetActivityInfotText()
    {
        SystemIDData iSystemData = Singleton<SystemOpenModule>.Ins.GetSystemIDData(eSystemIDData.ActivitySection);
        // Returning here also skips the lock, the "new" tag and the banner setup.
        if(iSystemData == null) return;
        ActivityInfoGroupGO[(int)eActivityInfoGroupType.ActivityTilteText].SetText(iSystemData.systemName);

        LockSprite iSysLock = SystemBtnGroupGO[(int)eSystemBtnGroupType.Activity - 0].GetComponent<LockSprite>();
        if (iSysLock != null)
        {
            iSysLock.SetLockStatus(eSystemIDData.ActivitySection);
        }

        GameObject iRedDotNewText = GetGO(SystemBtnGroupGO[(int)eSystemBtnGroupType.Activity - 0].transform, "NewText");
        iRedDotNewText.SetText(eGameText.UIPhrase.Stage.tip_new);
        iRedDotNewText.SetActive(Singleton<RedDotModule>.Ins.GetSystemBtnNewState(eSystemIDData.ActivitySection));
        
        // The banner and its red dot appear only when the activity section is open and teaching
        // status is off.
        if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.ActivitySection, false) && !Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.Banner].SetActive(true);
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.BannerAnima].SetActive(true);
            //Banner
            SetupActivityBanner();
            // Set after the banner setup. It may still be cleared below when the "new" tag is
            // showing.
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.RedDot].SetActive(IsShowActivityRedDot());
        }
        else
        {
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.BannerAnima].SetActive(false);
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.Banner].SetActive(false);
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.RedDot].SetActive(false);
            
        }

        if (iRedDotNewText.activeSelf) 
        {
            ActivityInfoGroupGO[(int)eActivityInfoGroupType.RedDot].SetActive(false);
        }
    }

    void Start()
    {
        // The home background scene is hidden while this view is shown.
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        }

        UIInitEnd();
    }

    #region Override Function
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        GameObject.Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // The view destroys itself only after the dismiss transition calls back.
        OnUIDismiss(
            () =>
            {
                DesrtoyUIView_MySelf();
            });
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// Runs when the view is shown again. It restores the home music and settings, resets
    /// GoBackMainUI, reapplies the experiment lock state and refills all four panels.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        Singleton<SoundModule>.Ins.PlayBGM("HomeBGM");
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);

        Singleton<ExperimentModule>.Ins.GoBackMainUI = false;
        SetExperimentSystemStatic(!GetExperimentSystemIsOpen());
        SetAdventureInfoText();
        SetDailyInfoText();
        SetExperimentInfotText();
        SetActivityInfotText();
    }
    #endregion

    /// <summary>
    /// The component is added on first use and reused afterwards. SetupActivityData reruns every
    /// time to pick the current activity.
    /// </summary>
    private void SetupActivityBanner() 
    {
        GameObject iGO = GetGO("Banner");
        AdventureSystem_Banner iBanner = iGO.GetComponent<AdventureSystem_Banner>();
        if (iBanner == null) {
            iBanner = iGO.AddComponent<AdventureSystem_Banner>();
        }
        iBanner.SetupActivityData();
    }

    /// <summary>
    /// The red dot shows unless the stored entry date equals today's server date in yyyyMMdd form.
    /// A missing key yields an empty string, which never matches, so the dot shows.
    /// </summary>
    private bool IsShowActivityRedDot() 
    {
        string mEnterActivityStageTime = Singleton<PlayerPrefsModule>.Ins.GetString("EnterActivityStageTimeKey", string.Empty);
        string mServerTimeString = Singleton<TimeModule>.Ins.ServerTime.ToString("yyyyMMdd");
        if (mServerTimeString == mEnterActivityStageTime) {
            return false;
        }
        return true;
    }
}

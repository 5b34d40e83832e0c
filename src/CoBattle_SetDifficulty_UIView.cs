/*
 * Runs a co-op boss battle screen. It shows the selected boss, the difficulty tiers in its boss
 * group, and, while the battle is waiting, a countdown to its start. The battle state comes from
 * OnCreateUISend or falls back to the module's first state entry. Awake caches child objects by
 * name, and Start resolves the boss data, then fills the screen in a fixed order before calling
 * UIInitEnd. Tabs, a difficulty dropdown and web-link buttons are wired through BtnClickEvent
 * callbacks, and a coroutine keeps re-rendering the remaining time against the server clock.
 */
using System;
using System.Collections;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

public class CoBattle_SetDifficulty_UIView : MainUIBase
{
    private CoBattleModule m_CoBattleModule;
    private AllianceBattleState m_ABattleStateData;
    private CoBattleBossData m_CoBattleBossData;
    private GameObject m_webBtn;
    /// <summary>
    /// Indexed by eBossInfoUI, so the names passed to GetGOs in Awake must stay in that enum's
    /// order.
    /// </summary>
    private GameObject[] m_BossInfos;
    private GameObject m_CountDownUI;
    /// <summary>
    /// Indexed by eCountDownUI, in the same order as the names given to GetGOs.
    /// </summary>
    private GameObject[] m_CountDowns;
    private GameObject[] m_TipTabBtns;

    public override void OnCreateUISend(params object[] iObject)
    {
        // With no arguments, the first entry of the module's battle state list is used; Start
        // reads bossId from this value, so it must be set by then.
        if (iObject.Length > 0)
        {
            m_ABattleStateData = (AllianceBattleState)iObject[0];
        }
        else
        {
            m_ABattleStateData = Singleton<CoBattleModule>.Ins.m_AllianceBattleStateList[0];
        }
    }

    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // Destroys the view at once, without the dismiss step that OnEscKeyCalled goes through.
        Destroy(gameObject);
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        // The view is destroyed only in the dismiss completion callback.
        OnUIDismiss(delegate { DesrtoyUIView_MySelf(); });
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
    }

    private void Awake()
    {
        CreateHomeButton_AndAutoAddParent();
        GameObject m_ReturnBtnObj = CreateReturnButton_AndAutoAddParent();
        m_ReturnBtnObj.AddComponent<ReturnBtnScript>();
        m_ReturnBtnObj.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.CoBattle);
        // Closing through the return button routes to OnEscKeyCalled, so it gets the same sound
        // and dismiss as the Escape key.
        m_ReturnBtnObj.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        m_ReturnBtnObj.GetComponent<ReturnBtnScript>().AddInfoBtnEvent(OnClick_IntoSystemTutorial);
        // Name order maps to eBossInfoUI, where Bar is BloodBar and Text_Combat is FightInfo.
        m_BossInfos = GetGOs(GetGO("BossInfoTitle").transform,
            "BossName", "Bar", "Blood", "Text", "Text_Combat");
        //CountDownUI
        m_CountDownUI = GetGO("CountDown");
        // Name order maps to eCountDownUI, where Text is Title and Time is TimeText.
        m_CountDowns = GetGOs(m_CountDownUI.transform,
            "Text", "CountDownTime", "DayText", "Time", "OpenText");

        m_TipTabBtns = GetGOs("TabBtn_Plus", "TabBtn_Point");
    }

    private void Start()
    {
        m_CoBattleModule = Singleton<CoBattleModule>.Ins;
        // Every Set method below reads this boss data, so the lookup must happen first.
        m_CoBattleBossData = m_CoBattleModule.GetCoBattleBossDataByBossID(m_ABattleStateData.bossId);
        m_webBtn = GetGO("Btn_Tip");
        // The web button shows only when Get_WebBtnState allows it, and gets its click handler
        // only while active.
        m_webBtn.SetActive(Get_WebBtnState(eOtherSettings.CoBattleContentUrl));
        if (m_webBtn.activeSelf)
        {
            m_webBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                Application.OpenURL(Get_WebUrl(eOtherSettings.CoBattleContentUrl));
            };
        }
        // UIInitEnd is called last, after all content has been filled in.
        SetAllUI();
        SetBossDifficultyListUI();
        SetWaitUI();
        UIInitEnd();
    }

    #region All_UI

    // 全台UI
    private void SetAllUI()
    {
        string _name = m_CoBattleBossData.boss1_Info.info.name;
        // The boss name goes to the BossName slot, and the Title slot shows the countdown label.
        ExtendFunction.SetText(m_BossInfos[(int)eBossInfoUI.BossName], _name);
        ExtendFunction.SetText(m_CountDowns[(int)eCountDownUI.Title], eGameText.UIPhrase.CoBattle.countText);
        ExtendFunction.SetText(m_CountDowns[(int)eCountDownUI.DayText], eGameText.UIPhrase.CoBattle.dayText);
        ExtendFunction.SetText(m_CountDowns[(int)eCountDownUI.OpenText], eGameText.UIPhrase.CoBattle.openText);
        //TabBtn
        ExtendFunction.SetText(GetGO(m_TipTabBtns[(int)eTipTabBtn.TabBtn_Plus].transform, "Cm_Text"),
            eGameText.UIPhrase.CoBattle.lable_role);
        ExtendFunction.SetText(GetGO(m_TipTabBtns[(int)eTipTabBtn.TabBtn_Point].transform, "Cm_Text"),
            eGameText.UIPhrase.CoBattle.lable_combined);
        // Plus starts selected; the loop matches that by showing only its Checkmark and binds each
        // index i as the tab id given to OnTabBtnClick.
        m_TipTabBtns[(int)eTipTabBtn.TabBtn_Plus].GetComponent<Toggle>().isOn = true;
        for (int i = 0; i < m_TipTabBtns.Length; i++)
        {
            bool _status = i == (int)eTipTabBtn.TabBtn_Plus ? true : false;
            GetGO(m_TipTabBtns[i].transform, "Checkmark").SetActive(_status);

            m_TipTabBtns[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(i, OnTabBtnClick);
        }
        GameObject _Info = GetGO(m_TipTabBtns[(int)eTipTabBtn.TabBtn_Point].transform, "Btn_Info");
        // The info button uses the same visibility rule as the web button, but for the activity
        // URL setting.
        _Info.SetActive(Get_WebBtnState(eOtherSettings.CoBattleActUrl));
        if (_Info.activeSelf)
        {
            _Info.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
            {
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                Application.OpenURL(Get_WebUrl(eOtherSettings.CoBattleActUrl));
            };
        }
        // 怪物掉落
        ExtendFunction.SetText(GetGO("Title_Drop_Text"), eGameText.UIPhrase.Stage.drop_text);
        ExtendFunction.SetText(GetGO("Text_name_Attack"), eGameText.UIPhrase.CoBattle.killSpeed);
        ExtendFunction.SetText(GetGO("Text_name_Limmit"), eGameText.UIPhrase.CoBattle.killTime);
    }

    #endregion

    #region BossDifficultyList UI

    private void SetBossDifficultyListUI()
    {
        ExtendFunction.SetText(GetGO("ehText"), eGameText.UIPhrase.CoBattle.easyHard);
        // The localized level format is filled with this boss's alliance level limit.
        string level = string.Format(GetGameText(eGameText.UIPhrase.CoBattle.level), m_CoBattleBossData.allianceLvLimit);
        ExtendFunction.SetText(GetGO("SingleNum_Text"), level);

        GameObject _SingleStarObj = GetGO("Star_Image");
        GameObject _StarParnet = GetGO("Star_Grid");
        // Star_Image is a template: a boss1_StarRank of 3 gives three active clones under
        // Star_Grid, and the template itself is left as it is.
        for (int i = 0; i < m_CoBattleBossData.boss1_StarRank; i++)
        {
            GameObject _BossStarObj = null;
            _BossStarObj = Instantiate(_SingleStarObj);
            Utility.AddChild(_BossStarObj, _StarParnet);
            _BossStarObj.SetActive(true);
        }


        GameObject _ehListObj = GetGO("DifficultyList");
        GameObject _DegreeParent = GetGO(_ehListObj.transform, "Degree_Root");
        GameObject _EasyHard = GetGO(_ehListObj.transform, "Degree");

        #region 易到難
        // The label is set on the Degree template before cloning, so every row cloned below
        // carries the same text.
        ExtendFunction.SetText(GetGO(_EasyHard.transform, "Text"), eGameText.UIPhrase.CoBattle.easyHard);
        GameObject _Btn = GetGO("ListBtn");
        // The dropdown starts hidden, and each ListBtn click flips whether it is active.
        _ehListObj.SetActive(false);
        _Btn.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate {
            _ehListObj.SetActive(!_ehListObj.activeSelf);
        };
        #endregion

        #region 陣營共斗boss
        {
            // One Degree row is made for each boss data entry in the battle's boss group, and each
            // row shows its own level limit.
            var _BossDataList = m_CoBattleModule.GetCoBattleBossDataListByBossGroupID(m_ABattleStateData.bossGroupId);

            for (int i = 0; i < _BossDataList.Count; i++)
            {
                GameObject m_Obj = null;
                m_Obj = Instantiate(_EasyHard);
                Utility.AddChild(m_Obj, _DegreeParent);
                m_Obj.SetActive(true);

                ExtendFunction.SetText(m_Obj.transform.Find("levelText").gameObject,
                    string.Format(GetGameText(eGameText.UIPhrase.CoBattle.level),
                        _BossDataList[i].allianceLvLimit));
                int starLen = _BossDataList[i].boss1_StarRank;
                for (int k = 0; k < starLen; k++)
                {
                    GameObject _BossStarObj2 = null;
                    // Stars are cloned from the row's own Img_Star into its Star_Root, so a row
                    // with star rank 2 gets two stars.
                    _BossStarObj2 = Instantiate(m_Obj.transform.Find("Img_Star").gameObject);
                    Utility.AddChild(_BossStarObj2, m_Obj.transform.Find("Star_Root").gameObject);
                    _BossStarObj2.SetActive(true);
                }
            }
        }
        #endregion
    }
    #endregion

    #region WaitUI
    private void SetWaitUI()
    {
        // Only in the WaitUISet state are the health bar and fight info hidden and the countdown
        // shown; in any other state this method changes nothing.
        if (m_CoBattleModule.isCoBattleStateType == CoBattleModule.CoBattleStateType.WaitUISet)
        {
            m_BossInfos[(int)eBossInfoUI.BloodBar].SetActive(false);
            m_BossInfos[(int)eBossInfoUI.FightInfo].SetActive(false);//戰鬥資訊
            //CountDown
            m_CountDownUI.SetActive(true);
            // The server's long start time becomes the target that the coroutine counts down to.
            DateTime _endTimeLimit = Utility.ServerLongToDateTime(m_ABattleStateData.startBattleTime);
            StartCoroutine(
                showCountTime(_endTimeLimit,
                () =>
                {
                    // Remaining time is measured against server time on each tick; with 1 h 2 min
                    // 3 s left, Hours 1, Minutes 2 and Seconds 3 go to the format, and whole days
                    // are not among these components.
                    TimeSpan _EnterLimit = (_endTimeLimit - Singleton<TimeModule>.Ins.ServerTime);
                    string _formt = GetGameText(eGameText.UIPhrase.Global.formt_countdown_time);
                    string _text = string.Format(_formt, _EnterLimit.Hours, _EnterLimit.Minutes, _EnterLimit.Seconds);
                    ExtendFunction.SetText(m_CountDowns[(int)eCountDownUI.CountDownTime], _text);
                }
                ));

            // showBattleTime fills the first placeholder of the battle time format, and 0 fills
            // the second.
            string _time = string.Format(GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat), m_ABattleStateData.showBattleTime, 0);
            ExtendFunction.SetText(m_CountDowns[(int)eCountDownUI.TimeText], _time);
        }
    }
    #endregion
    

    private IEnumerator showCountTime(DateTime iEndTime, Action iTimeUIAction)
    {
        // Loops while the end time has not passed on the server clock; each pass waits about one
        // frame's duration and then runs the action, so the refresh comes after the wait.
        while (iEndTime >= Singleton<TimeModule>.Ins.ServerTime)
        {
            yield return new WaitForSeconds(Time.deltaTime);
            iTimeUIAction();
        }
    }

    /// <summary>
    /// iType is the tab index bound in SetAllUI, and only that tab's Checkmark stays visible.
    /// </summary>
    private void OnTabBtnClick(bool iBtnStatus, int iType)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
        for (int i = 0; i < m_TipTabBtns.Length; i++)
        {
            bool _status = i == iType ? true : false;
            GetGO(m_TipTabBtns[i].transform, "Checkmark").SetActive(_status);
        }
    }

    private void OnClick_IntoSystemTutorial()
    {
        // 進入教學
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        // The loading counter raised here is lowered in the creation callback, once the rule view
        // has its title and text.
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_rule", (iUIView) =>
        {
            iUIView.ShowRuleView(GetGameText(eGameText.GuideSentence.rule_coBattle_settings_title),
                GetGameText(eGameText.GuideSentence.rule_coBattle_settings));
            Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
        });
    }

    private string Get_WebUrl(eOtherSettings iSettingsNum)
    {
        // JP-only builds read the URL from the Jp variant of the setting string.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            return GetOtherSettingJpStr(iSettingsNum);
        }
        else
        {
            return GetOtherSettingStr(iSettingsNum);
        }
    }

    private bool Get_WebBtnState(eOtherSettings iSettingsNum)
    {
        // True only when the setting's value is 1 and its string is not "-1".
        if (GetOtherSettingValue(iSettingsNum) == 1 && !string.Equals(GetOtherSettingStr(iSettingsNum), "-1")) 
        { return true; }
        else
        { return false; }
    }

    /// <summary>
    /// These values index m_BossInfos, so reordering them would point the lookups at the wrong
    /// objects.
    /// </summary>
    private enum eBossInfoUI
    {
        BossName,
        BloodBar,
        Blood,
        BloodText,
        FightInfo,
    }

    private enum eCountDownUI
    {
        Title,
        CountDownTime,
        DayText,
        TimeText,
        OpenText,
    }

    private enum eTipTabBtn
    {
        TabBtn_Plus,
        TabBtn_Point,
    }
}

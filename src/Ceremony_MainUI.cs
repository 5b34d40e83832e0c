/*
 * Runs a multi-day ceremony event screen with two pages. The mission page has five day tabs and
 * three page tabs that feed a scrolling mission list. The bonus page shows the completion
 * percentage and a claimable reward. Awake looks up child objects by name into two arrays indexed
 * by the eCeremony and eReward enums. Start builds the tab wrappers and click handlers, then calls
 * UIInitEnd either at once or after the banner download. OnInitialSetting picks which page to
 * show. Event data and server requests go through the CeremonyNetWorkModule singleton, and
 * LateUpdate keeps the countdown running and closes the screen once the event ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ceremony_MainUI : MainUIBase
{
    #region UnityMassage

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    #region EventFunction

    /// <summary>
    /// Closes at once: runs OnCloseSetting, then destroys the object without the dismiss transition
    /// that OnEscKeyCalled uses.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();

        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// The normal exit path, also used by the back button, by the bonus page's return button on
    /// direct entry, and by the deadline dialog; the view is destroyed only inside the dismiss
    /// callback.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnCloseSetting();

        OnUIDismiss(() => {

            DesrtoyUIView_MySelf();
        });
    }

    void OnCloseSetting()
    {
    }

    #endregion

    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// Reapplies global settings and the VIP level-up display on every UI update, then opens the
    /// teaching banner at most once per flag set.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        
        Singleton<VipModule>.Ins.ShowVipLevelUp();
        // The flag is raised in SetDatas when teaching 890000012 can be triggered; the banner
        // opens here once that ID can no longer be triggered, and the flag is cleared so later
        // updates do not open it again.
        if (isNeedOpenTeachingBanner && !Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000012))
        {
            // The loading counter goes up before the banner is requested and comes down in the
            // creation callback, so the loading view stays up until the banner exists.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_TeachingBanner_UIView>("Teaching_Banner", (Global_TeachingBanner_UIView iUIView) =>
            {
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
            isNeedOpenTeachingBanner = false;
        }
    }

    #endregion

    /// <summary>
    /// Layout(eCeremony) casts the enum to an array index, so this order must match the name list
    /// in SetAllLayoutObjects; for example Click_Day1 is 3, which maps to "Btn_Item01".
    /// </summary>
    enum eCeremony { Click_Page1, Click_Page2, Click_Page3, Click_Day1, Click_Day2, Click_Day3, Click_Day4, Click_Day5, Scroll_Mission, Element_Mission, Click_FinailReward, Click_Back, Txt_CountdownTime, UI_Time, Img_Banner, Txt_Completed_Percentage }
    /// <summary>
    /// Must match the m_ary_Page2Layout name list position for position; for example Click_Receive
    /// is 16, which maps to "Global_Btn_03", and Click_Return is 17, which maps to "Close_Btn".
    /// </summary>
    enum eReward { Txt_Title, Txt_Complete, Txt_Completed_Percentage, Txt_ReceiveTip, Txt_Ceremony_Rules, Txt_Countdown, Txt_Countdown_Format, Txt_RewardItemNme, Txt_Now_Percentage, Txt_Now_Receive, Txt_Next_Percentage, Txt_Next_Receive, Root_RewardIcon, Root_NowReward, Root_NextReward, UI_Bar, Click_Receive, Click_Return, Group_HeroIcon_1, Group_HeroIcon_2, Group_Arrow }

    /// <summary>
    /// Both enums start at 1, so IdxTranslate subtracts 1 for the local arrays while the raw value
    /// is passed straight to the network module's day and page lookups.
    /// </summary>
    enum eDays { First = 1, Second, Third, Fourth, Fiveth }
    enum ePages { One = 1, Two, Three }

    GameObject[] m_ary_Page1Layout;
    GameObject[] m_ary_Page2Layout;
    CeremonyNetWorkModule m_ceremonyNetModule;
    LayoutElmtCtrler<CeremonyNetWorkModule.Mission> m_missionElmController;

    /// <summary>
    /// The layout arrays are filled first because every Layout call below indexes them; the network
    /// module is cached before Start needs it.
    /// </summary>
    void Awake()
    {
        SetAllLayoutObjects();
        SetModuleDatas();

        Layout(eReward.UI_Bar).AddComponent<ImgBarContorller>();
        Layout(eReward.Root_RewardIcon).AddComponent<CacheItemIcon_SubUI>();
        Layout(eReward.Root_NowReward).AddComponent<CacheItemIcon_SubUI>();
        Layout(eReward.Root_NextReward).AddComponent<CacheItemIcon_SubUI>();

        // The receive callback is static and shared by every MissionElement, so it is set here
        // before the template gets its component; each row then reports clicks to this screen.
        MissionElement.SetClick_ReceiveMissionReward(OnClick_ReceiveReward);
        Layout(eCeremony.Element_Mission).AddComponent<MissionElement>();

        ScrollRect scrollRect = Layout(eCeremony.Scroll_Mission).GetComponent<ScrollRect>();
        // The list controller gets the scroll view, the template element that now carries
        // MissionElement, and OnMissScrollElementUpdate to fill each element with a mission.
        m_missionElmController = new LayoutElmtCtrler<CeremonyNetWorkModule.Mission>(scrollRect, Layout(eCeremony.Element_Mission), OnMissScrollElementUpdate);
    }

    void Start()
    {
        SetDatas();
    }

    #region GetGO

    GameObject Layout(eCeremony ieCeremony)
    {
        return m_ary_Page1Layout[(int)ieCeremony];
    }

    /// <summary>
    /// The red point on the bonus-reward entry button is a child found by name, and
    /// OnUpdate_BonusRedPoint toggles it.
    /// </summary>
    GameObject RedPointGobj_BonusReward()
    {
        return Layout(eCeremony.Click_FinailReward).transform.Find_Enhance("Globle_tip").gameObject;
    }

    GameObject Txt_MissionPageCountdown()
    {
        return Layout(eCeremony.UI_Time).transform.Find_Enhance("Text").gameObject;
    }

    GameObject Layout(eReward ieReward)
    {
        return m_ary_Page2Layout[(int)ieReward];
    }

    GameObject RootGobj_MissionPage()
    {
        return GetGO("Page1");
    }

    GameObject RootGobj_BonusRewardPage()
    {
        return GetGO("Page2");
    }

    GameObject TxtGobj_ReceiveBonus()
    {
        return GetGO(Layout(eReward.Click_Receive).transform, "Text");
    }

    /// <summary>
    /// offBtn is the greyed overlay on the bonus receive button, and
    /// OnUpdate_BonusPageReceiveBtnState shows or hides it.
    /// </summary>
    GameObject OffGobj_ReceiveBonus()
    {
        return GetGO(Layout(eReward.Click_Receive).transform, "offBtn");
    }

    #endregion

    #region Class

    /// <summary>
    /// Adds a lock overlay to a button that has a red point and a label. The overlay's activeSelf
    /// is the one record of the lock state, and IsOnLock reads it back.
    /// </summary>
    private class OnOffTxtBtnWithRedPoint_Lock
    {
        private OnOffTxtBtnWithRedPoint m_onOffBtnWithTip;
        private GameObject m_lockGobj;

        public OnOffTxtBtnWithRedPoint_Lock(OnOffTxtBtnWithRedPoint iOnOffBtnWithTip, GameObject iLockGobj)
        {
            m_onOffBtnWithTip = iOnOffBtnWithTip;
            m_lockGobj = iLockGobj;
        }

        public void OnState()
        {
            m_onOffBtnWithTip.OnState();
        }

        public void OffState()
        {
            m_onOffBtnWithTip.OffState();
        }

        public void OnRedPoint()
        {
            m_onOffBtnWithTip.OnRedPoint();
        }

        public void OffRedPoint()
        {
            m_onOffBtnWithTip.OffRedPoint();
        }

        /// <summary>
        /// Locking and unlocking both clear the red point and the selected state, so a caller that
        /// unlocks must set the red point again afterwards, as OnSettingDaysBtnState does.
        /// </summary>
        public void OnLock()
        {
            m_lockGobj.SetActive(true);
            OffRedPoint();
            OffState();
        }

        public void OffLock()
        {
            m_lockGobj.SetActive(false);
            OffRedPoint();
            OffState();
        }

        public void SetBtnTxt(string iStr_Btn)
        {
            m_onOffBtnWithTip.SetBtnTxt(iStr_Btn);
        }

        public bool IsOnLock()
        {
            return m_lockGobj.activeSelf;
        }
    }

    /// <summary>
    /// Adds a red-point object that is shown or hidden beside an OnOffTxtBtn.
    /// </summary>
    private class OnOffTxtBtnWithRedPoint
    {
        private OnOffTxtBtn m_onOffBtn;
        private GameObject m_redPointGobj;

        public OnOffTxtBtnWithRedPoint(OnOffTxtBtn iOnOffBtn, GameObject iRedPointGobj)
        {
            m_onOffBtn = iOnOffBtn;
            m_redPointGobj = iRedPointGobj;
        }

        public void OnState()
        {
            m_onOffBtn.OnState();
        }

        public void OffState()
        {
            m_onOffBtn.OffState();
        }

        public void OnRedPoint()
        {
            m_redPointGobj.SetActive(true);
        }

        public void OffRedPoint()
        {
            m_redPointGobj.SetActive(false);
        }

        public void SetBtnTxt(string iStr_Btn)
        {
            m_onOffBtn.SetBtnTxt(iStr_Btn);
        }
    }

    /// <summary>
    /// Pairs an OnOffBtn with a text object so that the label can be set apart from the on/off
    /// state.
    /// </summary>
    private class OnOffTxtBtn
    {
        private GameObject m_txt_Btn;
        private OnOffBtn m_onOffBtn;

        public OnOffTxtBtn(OnOffBtn iOnOffBtn, GameObject iTxtGo)
        {
            m_onOffBtn = iOnOffBtn;
            m_txt_Btn = iTxtGo;
        }

        public void OnState()
        {
            m_onOffBtn.OnState();
        }

        public void OffState()
        {
            m_onOffBtn.OffState();
        }

        public void SetBtnTxt(string iStr_Btn)
        {
            m_txt_Btn.SetText(iStr_Btn);
        }
    }

    /// <summary>
    /// Works in one of two modes. The two-object constructor swaps the visibility of an on object
    /// and an off object, and the Toggle constructor drives Toggle.isOn. m_isToggle records which
    /// constructor ran, and only that mode's fields are set.
    /// </summary>
    private class OnOffBtn
    {
        private GameObject m_onState;
        private GameObject m_offState;

        private bool m_isToggle;
        private Toggle m_toggle;

        public OnOffBtn(GameObject iOnState, GameObject iOffState)
        {
            m_onState = iOnState;
            m_offState = iOffState;
        }

        public OnOffBtn(GameObject iToggleBtn)
        {
            m_isToggle = true;
            m_toggle = iToggleBtn.GetComponent<Toggle>();
        }

        /// <summary>
        /// In two-object mode OnState shows the on object and hides the off object, and OffState
        /// does the reverse, so exactly one of the pair is visible after either call.
        /// </summary>
        public void OnState()
        {
            if (m_isToggle)
            {
                m_toggle.isOn = true;

            }
            else
            {
                m_onState.SetActive(true);
                m_offState.SetActive(false);
            }
        }

        public void OffState()
        {
            if (m_isToggle)
            {
                m_toggle.isOn = false;
            }
            else
            {
                m_onState.SetActive(false);
                m_offState.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Holds one day tab. eLastPage starts at page One and records the last page tab chosen on that
    /// day, so OnClick_Days can return to it when the day is chosen again.
    /// </summary>
    private class DaysLablaData
    {
        private eDays m_eDay;
        public ePages eLastPage;

        private OnOffTxtBtnWithRedPoint_Lock m_daysBtn;

        public DaysLablaData(OnOffTxtBtnWithRedPoint_Lock iDaysBtn, eDays ieDay)
        {
            m_daysBtn = iDaysBtn;
            eLastPage = ePages.One;
            m_eDay = ieDay;
        }

        public eDays eDay { get { return m_eDay; } }

        public void OnState()
        {
            m_daysBtn.OnState();
        }

        public void OffState()
        {
            m_daysBtn.OffState();
        }

        public void SetRedPoint(bool iIsDisplayRedPoint)
        {
            if (iIsDisplayRedPoint) OnRedPoint();
            else OffRedPoint();
        }

        public void OnRedPoint()
        {
            m_daysBtn.OnRedPoint();
        }

        public void OffRedPoint()
        {
            m_daysBtn.OffRedPoint();
        }

        public void OnLock()
        {
            m_daysBtn.OnLock();
        }

        public void OffLock()
        {
            m_daysBtn.OffLock();
        }

        public void SetBtnTxt(string iStr_Btn)
        {
            m_daysBtn.SetBtnTxt(iStr_Btn);
        }

        public bool IsOnLock()
        {
            return m_daysBtn.IsOnLock();
        }
    }

    /// <summary>
    /// Holds one page tab: a toggle-mode button with a red point, plus the ePages value that tells
    /// which mission page it selects.
    /// </summary>
    private class PagesLableData
    {
        private ePages m_ePage;
        private OnOffTxtBtnWithRedPoint m_pageBtn;

        public PagesLableData(OnOffTxtBtnWithRedPoint iPageBtn, ePages iePage)
        {
            m_pageBtn = iPageBtn;
            m_ePage = iePage;
        }

        public ePages ePage { get { return m_ePage; } }

        public void OnState()
        {
            m_pageBtn.OnState();
        }

        public void OffState()
        {
            m_pageBtn.OffState();
        }

        public void SetRedPoint(bool iIsDisplayRedPoint)
        {
            if (iIsDisplayRedPoint) OnRedPoint();
            else OffRedPoint();
        }

        public void OnRedPoint()
        {
            m_pageBtn.OnRedPoint();
        }

        public void OffRedPoint()
        {
            m_pageBtn.OffRedPoint();
        }

        public void SetBtnTxt(string iStr_Btn)
        {
            m_pageBtn.SetBtnTxt(iStr_Btn);
        }
    }

    /// <summary>
    /// The component on each mission row. SetMission fills the row from one Mission, and receive
    /// clicks go to the static callback that the screen registers.
    /// </summary>
    public class MissionElement : SubUIBase
    {
        /// <summary>
        /// The order must match the name array in SetLayoutObjects. Root_Reward_1 to Root_Reward_4
        /// are consecutive, so GetRoot_ItemIcon can add an index to Root_Reward_1.
        /// </summary>
        enum eMission { Txt_Name, Txt_Count, Txt_Amount, Root_Reward_1, Root_Reward_2, Root_Reward_3, Root_Reward_4, Click_GoTo, Click_Receive, UI_BeReceived, Group_Reward }

        #region static

        static Action<CeremonyNetWorkModule.Mission> m_stc_clickAction;

        public static void SetClick_ReceiveMissionReward(Action<CeremonyNetWorkModule.Mission> iClickAction)
        {
            m_stc_clickAction = iClickAction;
        }

        #endregion

        GameObject[] m_ary_MainGo;

        OnOffTxtBtnWithRedPoint m_btn_ReceiveState;
        BtnClickEvent m_onReceiveBtn;

        CeremonyNetWorkModule.Mission m_mission;

        GameObject Layout(eMission ieMission)
        {
            return m_ary_MainGo[(int)ieMission];
        }

        GameObject OnReceiveBtnGobj()
        {
            return GetGO(Layout(eMission.Click_Receive).transform, "Btn_On");
        }

        GameObject OffReceiveBtnGobj()
        {
            return GetGO(Layout(eMission.Click_Receive).transform, "Btn_Off");
        }

        void Awake()
        {
            SetLayoutObjects();
            OnSettingBtnInitialState();
        }

        /// <summary>
        /// Hides all three button groups and blanks the texts, so nothing shows until SetMission
        /// picks a state.
        /// </summary>
        void OnSettingBtnInitialState()
        {
            Layout(eMission.Click_GoTo).SetActive(false);
            Layout(eMission.Click_Receive).SetActive(false);
            Layout(eMission.UI_BeReceived).SetActive(false);

            Layout(eMission.Txt_Name).SetText(string.Empty);
            Layout(eMission.Txt_Count).SetText(string.Empty);
            Layout(eMission.Txt_Amount).SetText(string.Empty);
        }

        void SetLayoutObjects()
        {
            m_ary_MainGo = GetGOs(new string[] { "Text_titlemission", "Num1", "Num2", "MissionIcon_Root1", "MissionIcon_Root2", "MissionIcon_Root3", "MissionIcon_Root4", "Btn_goto", "Btn_receive", "Recieved", "FlagBg" });

            // The order of the array (on, off, text, red point) is what the wrapper built a few
            // lines below relies on.
            GameObject[] aryReceive = GetGOs(Layout(eMission.Click_Receive).transform, new string[] { "Btn_On", "Btn_Off", "Strengthen_Text", "Globle_tip" });

            GetGO(Layout(eMission.Click_Receive).transform, "Strengthen_Text").SetText(eGameText.UIPhrase.Mail.receive);
            m_btn_ReceiveState = new OnOffTxtBtnWithRedPoint(new OnOffTxtBtn(new OnOffBtn(aryReceive[0], aryReceive[1]), aryReceive[2]), aryReceive[3]);

            //事件初始化綁定
            m_onReceiveBtn = OnReceiveBtnGobj().AddComponent<BtnClickEvent>();
            // The on and off receive objects both call the same handler, which checks completion
            // itself, so tapping the greyed button shows a hint.
            m_onReceiveBtn.OnBtnClickCall = OnClick_ReceiveMissionReward;
            Layout(eMission.Click_GoTo).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_GoToTransfer;
            OffReceiveBtnGobj().AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReceiveMissionReward;

            OnAddCompAndDestroyChild_forRewardRoot();
        }

        /// <summary>
        /// Sets up each reward root under Group_Reward. Each index i resolves through Root_Reward_1
        /// + i, so Group_Reward is expected to have at most four children.
        /// </summary>
        void OnAddCompAndDestroyChild_forRewardRoot()
        {
            int iRootCount = Layout(eMission.Group_Reward).transform.childCount;
            for (int i = 0; i < iRootCount; i++)
            {
                GameObject rootTemp = GetRoot_ItemIcon(i);
                rootTemp.AddComponent<CacheItemIcon_SubUI>();

                if (rootTemp.transform.childCount > 0)
                {
                    Transform rootTrans = rootTemp.transform;
                    for (int j = 0; j < rootTrans.childCount; j++)
                    {
                        // Unity's Destroy takes effect at the end of the frame, so the child count
                        // does not drop during this loop. This clears the placeholder icons before
                        // CacheItemIcon_SubUI manages the root.
                        Destroy(rootTrans.GetChild(j).gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// The four SetBtnState methods are mutually exclusive. Received shows only the received
        /// mark, and GoTo shows only the go-to button.
        /// </summary>
        void SetBtnState_BeReceive()
        {
            Layout(eMission.UI_BeReceived).SetActive(true);
            Layout(eMission.Click_GoTo).SetActive(false);
            Layout(eMission.Click_Receive).SetActive(false);
        }

        /// <summary>
        /// Can-receive and can't-receive both show the receive button. They differ only in on or
        /// off art and whether the red point is lit.
        /// </summary>
        void SetBtnState_CanReceive()
        {
            Layout(eMission.Click_Receive).SetActive(true);
            m_btn_ReceiveState.OnState();
            m_btn_ReceiveState.OnRedPoint();

            Layout(eMission.Click_GoTo).SetActive(false);
            Layout(eMission.UI_BeReceived).SetActive(false);
        }

        void SetBtnState_CantReceive()
        {
            Layout(eMission.Click_Receive).SetActive(true);
            m_btn_ReceiveState.OffState();
            m_btn_ReceiveState.OffRedPoint();

            Layout(eMission.Click_GoTo).SetActive(false);
            Layout(eMission.UI_BeReceived).SetActive(false);
        }

        void SetBtnState_CanTransferGoTo()
        {
            Layout(eMission.Click_GoTo).SetActive(true);

            Layout(eMission.Click_Receive).SetActive(false);
            Layout(eMission.UI_BeReceived).SetActive(false);
        }

        GameObject GetRoot_ItemIcon(int iIdx)
        {
            return Layout(eMission.Root_Reward_1 + iIdx);
        }

        CacheItemIcon_SubUI GetComponentOnRewardIconRoot(int iIdx)
        {
            return GetRoot_ItemIcon(iIdx).GetComponent<CacheItemIcon_SubUI>();
        }

        #region EventFunction

        void OnClick_GoToTransfer()
        {
            PlaySE("01_ClickInto");

            Debug.LogWarning("轉跳未實作");
        }

        /// <summary>
        /// Completed missions go to the shared static callback, which sends the server request.
        /// Incomplete ones show a hint and send nothing.
        /// </summary>
        void OnClick_ReceiveMissionReward()
        {
            PlaySE("05_ClickToUse2");

            if (m_mission.IsCompleted())
            {
                m_stc_clickAction(m_mission);
            }
            else
            {
                HintViewMessge(eGameText.UIPhrase.CeremonyUI.tip_mission_not_complete);
            }
        }

        #endregion

        void OnSettingLayoutTxt()
        {
            Layout(eMission.Txt_Name).SetText(m_mission.Content);
            Layout(eMission.Txt_Count).SetText(m_mission.CompletedCount.ToString());
            // Count and amount are separate texts. For example, a count of 3 and a needed amount
            // of 5 display as "3" and the slash text followed by 5.
            Layout(eMission.Txt_Amount).SetText(GetGameText(eGameText.UIPhrase.Global.Slash) + m_mission.NeedCompletedAmout);
        }

        /// <summary>
        /// The order of the checks sets precedence. Received beats can-receive, which beats go-to,
        /// and everything else gets the greyed receive button.
        /// </summary>
        void OnSettingBtnState()
        {
            if (m_mission.IsBeReceived()) SetBtnState_BeReceive();
            else if (m_mission.IsCanReceive()) SetBtnState_CanReceive();
            else if (m_mission.IsTransferGoTo()) SetBtnState_CanTransferGoTo();
            else SetBtnState_CantReceive();
        }

        /// <summary>
        /// Walks every reward root. The first N roots get the mission's N items with their amounts,
        /// and the rest have their icons destroyed. For example, 2 rewards and 4 roots fill roots 0
        /// and 1 and clear roots 2 and 3. Items beyond the root count are not shown.
        /// </summary>
        void OnCreateRewardItemIcon()
        {
            var aryRewardItems = m_mission.GetList_RewardItem();
            int iListItemCount = aryRewardItems.Count;
            int iRootCount = Layout(eMission.Group_Reward).transform.childCount;
            for (int i = 0; i < iRootCount; i++)
            {
                var cacheIconTemp = GetComponentOnRewardIconRoot(i);

                if (i < iListItemCount)
                {
                    Item _item = aryRewardItems[i];
                    cacheIconTemp.SetItemWithLoading(_item, (ItemIcon iItemIcon) =>
                    {
                        iItemIcon.SetNum(_item.amount);
                    });
                }
                else
                {
                    cacheIconTemp.DestroyIcon();
                }
            }
        }

        /// <summary>
        /// While the tutorial is active, the teaching mission's receive button gets the input ID
        /// "28_03", and other missions keep whatever ID the row already had. With no tutorial, the
        /// ID is reset to "-1" when it differs.
        /// </summary>
        void OnSettingTeachingInputID()
        {
            // 有教學關閉後不送出，沒教學才送出
            if (Singleton<TeachingModule>.Ins.GetTeachingStatus() == true)
            {
                // 教學要指著｢節慶活動_領獎按鈕｣
                if (this.m_mission.IsTeachingMission() == true)
                {
                    this.m_onReceiveBtn.InputID = "28_03";
                }
            }
            else if (this.m_onReceiveBtn.InputID.Equals("-1") == false)
            {
                this.m_onReceiveBtn.InputID = "-1";
            }
        }

        #region Public

        /// <summary>
        /// Activates the row if it is hidden, then refreshes icons, texts, button state and the
        /// tutorial input ID from the new mission.
        /// </summary>
        public void SetMission(CeremonyNetWorkModule.Mission iMission)
        {
            m_mission = iMission;

            if (this.gameObject.activeSelf == false)
            {
                this.gameObject.SetActive(true);
            }

            OnCreateRewardItemIcon();
            OnSettingLayoutTxt();
            OnSettingBtnState();
            OnSettingTeachingInputID();
        }

        #endregion
    }
    #endregion

    #region Value

    /// <summary>
    /// Indexed by IdxTranslate(eDays) and filled with five entries in SetDatas;
    /// m_ary_PagesLableData below holds three entries the same way.
    /// </summary>
    DaysLablaData[] m_ary_DaysLablaData;

    PagesLableData[] m_ary_PagesLableData;
    /// <summary>
    /// The current page selection. It stays null until OnSettingPageState runs, and the mission
    /// list, GetUseIconAmout and the red-point checks all read it.
    /// </summary>
    PagesLableData m_lastClick_PageLable;

    /// <summary>
    /// The current day selection. It is set in OnSettingDaysBtnState, and GetMissionPage depends on
    /// it, so page lookups always use this day.
    /// </summary>
    DaysLablaData m_lastClick_DayLable;

    /// <summary>
    /// Keeps the deadline dialog in LateUpdate from being shown more than once.
    /// </summary>
    bool m_isShowWarningDialog;
    #endregion

    void SetModuleDatas()
    {
        m_ceremonyNetModule = Singleton<CeremonyNetWorkModule>.Ins;
    }

    /// <summary>
    /// Each name list must line up position for position with its enum, because Layout indexes
    /// these arrays by the enum's integer value.
    /// </summary>
    void SetAllLayoutObjects()
    {
        m_ary_Page1Layout = GetGOs(RootGobj_MissionPage().transform, new string[] {
            "Btn_1", "Btn_2", "Btn_3", "Btn_Item01", "Btn_Item02", "Btn_Item03", "Btn_Item04", "Btn_Item05",
            "SteamStart_Mask", "ListContentCopy", "Btn_Allreceive",
            "Close_Btn", "TimeTexT", "Time" ,"CarnivalBanner","Text_Percentage"
        });

        m_ary_Page2Layout = GetGOs(RootGobj_BonusRewardPage().transform, new string[] {
            "Text_title", "Txt_complete", "Txt_completed_percentage", "Txt_tip", "SmallB_Unload_Text", "Txt_countdown", "Txt_countdown_format", "Txt_item_name",
            "Txt_now_percentage", "Txt_now_receive", "Txt_next_percentage", "Txt_next_receive",
            "root", "root_now", "root_next", "Bar",
            "Global_Btn_03", "Close_Btn",
            "Hero_Icon_1", "Hero_Icon_2", "Group_Arrow"
        });
    }

    /// <summary>
    /// Builds the day and page tab wrappers and wires the click handlers with their tutorial input
    /// IDs. It then sets the static texts and finishes init through UIInitEnd.
    /// </summary>
    void SetDatas()
    {
        CreateHomeButton_AndAutoAddParent();

        #region Set Data

        // The array sizes match the enum counts: five days and three pages.
        m_ary_DaysLablaData = new DaysLablaData[5];

        SetDaysDataToCacheAryAndClickBtn(eDays.First, Layout(eCeremony.Click_Day1));
        SetDaysDataToCacheAryAndClickBtn(eDays.Second, Layout(eCeremony.Click_Day2));
        SetDaysDataToCacheAryAndClickBtn(eDays.Third, Layout(eCeremony.Click_Day3));
        SetDaysDataToCacheAryAndClickBtn(eDays.Fourth, Layout(eCeremony.Click_Day4));
        SetDaysDataToCacheAryAndClickBtn(eDays.Fiveth, Layout(eCeremony.Click_Day5));

        //Set Sheet Data
        m_ary_PagesLableData = new PagesLableData[3];

        SetPageDataToCacheAryAndClickBtn(ePages.One, Layout(eCeremony.Click_Page1), "-1");
        SetPageDataToCacheAryAndClickBtn(ePages.Two, Layout(eCeremony.Click_Page2), "-1");
        SetPageDataToCacheAryAndClickBtn(ePages.Three, Layout(eCeremony.Click_Page3), "28_02");

        SetClickComponent(Layout(eCeremony.Click_Back), OnClick_LeaveCeremony, "28_01");
        SetClickComponent(Layout(eCeremony.Click_FinailReward), OnClick_IntoReviewBonusReward);

        SetClickComponent(Layout(eReward.Click_Return), OnClick_CloseBonusRewardPage);
        SetClickComponent(Layout(eReward.Click_Receive), OnClick_ReceiveBonusReward);

        Txt_MissionPageCountdown().SetText(eGameText.UIPhrase.CeremonyUI.countdownTime);

        GetGO(Layout(eCeremony.Click_FinailReward).transform, "Text").SetText(eGameText.UIPhrase.CeremonyUI.title_bonus_reward);

        SetBonusRewardPageLayoutTxt();

        #endregion

        // When the screen goes straight to the bonus page, the banner download is skipped.
        // Otherwise UIInitEnd waits for the download callback.
        if (IsDirectIntoBonusPage())
        {
            UIInitEnd();
        }
        else
        {
            GetBannerURL(UIInitEnd);
        }

        if (Singleton<TeachingModule>.Ins.isTeachingID_CanBeTrigger(890000012))
        {
            isNeedOpenTeachingBanner = true;
        }
    }

    #region Logic_Function

    void SetBonusRewardPageLayoutTxt()
    {
        Layout(eReward.Txt_Title).SetText(eGameText.UIPhrase.CeremonyUI.title_bonus_reward);
        Layout(eReward.Txt_Complete).SetText(eGameText.UIPhrase.CeremonyUI.now_completed);
        Layout(eReward.Txt_ReceiveTip).SetText(eGameText.GuideSentence.ceremony_tip);
        Layout(eReward.Txt_Ceremony_Rules).SetText(eGameText.GuideSentence.ceremony_rules);

        Layout(eReward.Txt_Countdown).SetText(eGameText.UIPhrase.CeremonyUI.countdownTime);
        Layout(eReward.Txt_Now_Receive).SetText(eGameText.UIPhrase.CeremonyUI.now_receive);
        Layout(eReward.Txt_Next_Receive).SetText(eGameText.UIPhrase.CeremonyUI.next_receive);
    }

    /// <summary>
    /// Stores the wrapper at index day minus one (Third goes to index 2), sets the day's label, and
    /// routes clicks to OnClick_Days with this wrapper.
    /// </summary>
    void SetDaysDataToCacheAryAndClickBtn(eDays ieDays, GameObject iBtnGo)
    {
        var daysLableTemp = CreateDaysLablaData(ieDays, iBtnGo);

        //Cache用
        m_ary_DaysLablaData[IdxTranslate(ieDays)] = daysLableTemp;

        //Set Btn Txt
        daysLableTemp.SetBtnTxt(GetStr_Day(ieDays));

        SetClickComponent(iBtnGo, OnClick_Days, daysLableTemp);
    }

    void SetPageDataToCacheAryAndClickBtn(ePages iePage, GameObject iBtnGo, string iInputId = "-1")
    {
        var pageLableDataTemp = CreatePagesLableData(iePage, iBtnGo);

        //Cache用
        m_ary_PagesLableData[IdxTranslate(iePage)] = pageLableDataTemp;

        SetClickComponent(iBtnGo, OnClick_Pages, pageLableDataTemp, iInputId);
    }

    /// <summary>
    /// The home-screen red dot is only ever removed here; nothing in this screen turns it back on.
    /// </summary>
    void Check_CloseRedPoint_OnHomeUIView()
    {
        if (IsCloseRedPoint_OnHomeUIView())
        {
            m_ceremonyNetModule.RemoveRedDot();
        }
    }

    #endregion

    #region ValueTranslate

    /// <summary>
    /// Convert.ToInt32 on the boxed enum gives its underlying value; subtracting 1 turns the
    /// 1-based day and page values into array indexes, e.g. ePages.Three gives 2.
    /// </summary>
    int IdxTranslate(Enum ieEnum)
    {
        return Convert.ToInt32(ieEnum) - 1;
    }

    #endregion

    #region Check

    /// <summary>
    /// True when the selected day no longer needs a red point. It reads m_lastClick_DayLable, so a
    /// day must already be selected.
    /// </summary>
    bool IsCloseRedPoint_OnSelectedDay()
    {
        return !GetMissionDay(m_lastClick_DayLable.eDay).IsRedPoint();
    }

    bool IsCloseRedPoint_OnSelectedPage()
    {
        return !GetMissionPage(m_lastClick_PageLable.ePage).IsRedPoint();
    }

    bool IsCloseRedPoint_OnHomeUIView()
    {
        return m_ceremonyNetModule.IsCloseRedPoint_OnHomeUIView();
    }

    bool IsCompletedBonusPercentage()
    {
        return m_ceremonyNetModule.IsCompletedBonusPercentage();
    }

    bool IsNotReceivedBonusReward()
    {
        return !m_ceremonyNetModule.IsReceivedBonusReward();
    }

    bool IsDirectIntoBonusPage()
    {
        return m_ceremonyNetModule.IsDirectIntoBonusPage();
    }

    bool IsCanReceiveBonusReward()
    {
        return m_ceremonyNetModule.IsCanReceiveBonusReward();
    }

    bool IsNotAchieveBonusPercentage()
    {
        return !m_ceremonyNetModule.IsAchieveBonusPercentage();
    }

    /// <summary>
    /// The bonus red point shows when the reward can be received and has not been received yet.
    /// </summary>
    bool IsDisplayRedPoint_ReceiveBonus()
    {
        return IsCanReceiveBonusReward() && IsNotReceivedBonusReward();
    }

    #endregion

    #region Ceremony_module

    int GetCompletedPercentage()
    {
        return m_ceremonyNetModule.GetCompletedPercentage();
    }

    #endregion

    #region Get_string

    string GetStr_Day(eDays ieDays)
    {
        switch (ieDays)
        {
            case eDays.First:
                return GetGameText(eGameText.UIPhrase.CeremonyUI.first_day);
            case eDays.Second:
                return GetGameText(eGameText.UIPhrase.CeremonyUI.second_day);
            case eDays.Third:
                return GetGameText(eGameText.UIPhrase.CeremonyUI.third_day);
            case eDays.Fourth:
                return GetGameText(eGameText.UIPhrase.CeremonyUI.fourth_day);
            case eDays.Fiveth:
                return GetGameText(eGameText.UIPhrase.CeremonyUI.fiveth_day);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Passes the TimeSpan's components rather than its totals. For example, 1 day, 2 hours, 3
    /// minutes and 4 seconds passes 1, 2, 3, 4, so the hours value stays below 24.
    /// </summary>
    string GetStr_CountdownTime(TimeSpan iTimeSpan)
    {
        return string.Format(GetGameText(eGameText.UIPhrase.CeremonyUI.countdownTime_format), iTimeSpan.Days, iTimeSpan.Hours, iTimeSpan.Minutes, iTimeSpan.Seconds);
    }

    #endregion

    #region Get_Objcet

    DaysLablaData GetDaysClickData(eDays ieDay)
    {
        return m_ary_DaysLablaData[IdxTranslate(ieDay)];
    }

    PagesLableData GetPageClickData(ePages iePage)
    {
        return m_ary_PagesLableData[IdxTranslate(iePage)];
    }

    CeremonyNetWorkModule.MissionDay GetMissionDay(eDays ieDay)
    {
        return m_ceremonyNetModule.GetMissionDay((int)ieDay);
    }

    /// <summary>
    /// Always looks the page up within the currently selected day, not a day passed in.
    /// </summary>
    CeremonyNetWorkModule.MissionPage GetMissionPage(ePages iePage)
    {
        return GetMissionDay(m_lastClick_DayLable.eDay).GetMissionPage((int)iePage);
    }

    List<CeremonyNetWorkModule.Mission> GetList_Mission(ePages iePage)
    {
        return GetMissionPage(iePage).GetList_Mission();
    }

    /// <summary>
    /// Adds up the reward items across every mission on the current page. For example, missions
    /// with 2, 1 and 4 rewards give 7. OnSettingMissionListToScroll passes this to the icon cache
    /// before the list is filled.
    /// </summary>
    int GetUseIconAmout()
    {
        int iIconAmount = 0;

        var listRewardItems = GetList_Mission(m_lastClick_PageLable.ePage);
        foreach (var mulItemTemp in listRewardItems)
        {
            iIconAmount += mulItemTemp.GetList_RewardItem().Count;
        }

        return iIconAmount;
    }

    #endregion

    #region On/Off-redPoint

    void CloseRedPoint_OnSelectedDay()
    {
        m_lastClick_DayLable.OffRedPoint();
    }

    void CloseRedPoint_OnSelectedPage()
    {
        m_lastClick_PageLable.OffRedPoint();
    }

    #endregion

    #region PageState

    /// <summary>
    /// The bar width is the percentage divided by 100, so 45 percent gives 0.45. The float literal
    /// keeps the division from being an integer division.
    /// </summary>
    void OpenBonusRewardPage()
    {
        RootGobj_BonusRewardPage().SetActive(true);
        OnUpdate_InsideBonusPercentage();
        Layout(eReward.UI_Bar).GetComponent<ImgBarContorller>().SetWidthBy(m_ceremonyNetModule.GetCompletedPercentage() / 100.0f);

    }

    void CloseBonusRewardPage()
    {
        RootGobj_BonusRewardPage().SetActive(false);
    }

    void OpenMissionPage()
    {
        RootGobj_MissionPage().SetActive(true);
    }

    void CloseMissionPage()
    {
        RootGobj_MissionPage().SetActive(false);
    }

    #endregion
    #region Set_OnUpdate_Property

    #region Bonus

    /// <summary>
    /// Updates the red point on the mission page's bonus entry button and switches the receive
    /// label between receive and received.
    /// </summary>
    void OnUpdate_BonusRedPoint()
    {
        RedPointGobj_BonusReward().SetActive(IsDisplayRedPoint_ReceiveBonus());
        TxtGobj_ReceiveBonus().SetText(IsNotReceivedBonusReward() ? eGameText.UIPhrase.Global.receive : eGameText.UIPhrase.Global.receive_completed);
    }

    void OnUpdate_OutsideBonusPercentage()
    {
        Layout(eCeremony.Txt_Completed_Percentage).SetText(eGameText.UIPhrase.Global.percent, GetCompletedPercentage());
    }

    /// <summary>
    /// Refreshes the bonus page. The current reward and percentage are always shown. The next tier
    /// is filled only while the bonus is not complete. At completion the second hero icon and the
    /// arrow are hidden.
    /// </summary>
    void OnUpdate_InsideBonusPercentage()
    {
        Item bonusRewardItem = m_ceremonyNetModule.GetBonusRewardItem();

        OnCreateReceiveItemIcon(bonusRewardItem, Layout(eReward.Root_NowReward), m_ceremonyNetModule.GetNowRewardAmount());

        Layout(eReward.Txt_Completed_Percentage).SetText(eGameText.UIPhrase.Global.percent, GetCompletedPercentage());
        Layout(eReward.Txt_Now_Percentage).SetText(eGameText.UIPhrase.CeremonyUI.completed_percentage, GetCompletedPercentage());

        if (IsCompletedBonusPercentage())
        {
            Layout(eReward.Group_HeroIcon_2).SetActive(false);
            Layout(eReward.Group_Arrow).SetActive(false);
        }
        else
        {
            Layout(eReward.Txt_Next_Percentage).SetText(eGameText.UIPhrase.CeremonyUI.completed_percentage, m_ceremonyNetModule.GetNextPharePercentage());
            OnCreateReceiveItemIcon(bonusRewardItem, Layout(eReward.Root_NextReward), m_ceremonyNetModule.GetNextRewardAmount());
        }

        OnUpdate_BonusPageReceiveBtnState();
    }

    void OnUpdate_BonusPageReceiveBtnState()
    {
        // Shows the grey overlay if the reward has been received or cannot be received, so it is
        // hidden only when the reward is claimable and unclaimed.
        OffGobj_ReceiveBonus().SetActive(!IsNotReceivedBonusReward() || !IsCanReceiveBonusReward());
    }

    #endregion

    #region Countdown

    void OnChangeTxt_BonusPageActiveToExtra()
    {
        Layout(eReward.Txt_Countdown).SetText(eGameText.UIPhrase.CeremonyUI.countdown_extra);
    }

    /// <summary>
    /// Writes the time left until the event ends into the given text, using the
    /// day/hour/minute/second format from GetStr_CountdownTime.
    /// </summary>
    void OnUpdate_CountdownTxt(GameObject iTxtGo)
    {
        iTxtGo.SetText(GetStr_CountdownTime(m_ceremonyNetModule.GetTime_CeremonyOver()));
    }

    #endregion

    #region Mission

    void SetPageTitleAndRedPoint(CeremonyNetWorkModule.MissionDay iMissionDay)
    {
        // Runs over page numbers 1 to 3, setting each tab's red point and title from the given
        // day; the module takes the 1-based page number.
        for (int iListIdx = 1; iListIdx <= 3; iListIdx++)
        {
            ePages iePageTemp = (ePages)iListIdx;
            var pageLabelTemp = GetPageClickData(iePageTemp);
            pageLabelTemp.SetRedPoint(iMissionDay.IsRedPointByPage(iListIdx));
            pageLabelTemp.SetBtnTxt(iMissionDay.TitleByPage(iListIdx));
        }
    }

    /// <summary>
    /// The default of -1 leaves the icon's number untouched. Any value of 0 or more, including 0,
    /// is written to the icon.
    /// </summary>
    void OnCreateReceiveItemIcon(Item iBonusRewardItem, GameObject iRoot, int iNeedDisplayNum = -1)
    {
        iRoot.GetComponent<CacheItemIcon_SubUI>().SetItem(iBonusRewardItem, (ItemIcon iItemIcon) =>
        {
            if (iNeedDisplayNum >= 0) iItemIcon.SetNum(iNeedDisplayNum);
        });
    }

    void OnMissScrollElementUpdate(GameObject iElementGo, CeremonyNetWorkModule.Mission iMission)
    {
        iElementGo.GetComponent<MissionElement>().SetMission(iMission);
    }

    /// <summary>
    /// Days up to GetOpenDays are unlocked and get their red point from the module, and later days
    /// are locked. For example, openDays 2 opens days 1 and 2 and locks days 3 to 5. Day one is
    /// then selected even if it is locked.
    /// </summary>
    void OnSettingDaysBtnState()
    {
        int openDays = m_ceremonyNetModule.GetOpenDays();
        int maxDays = (int)eDays.Fiveth;

        for (int iListIdx = 1; iListIdx <= maxDays; iListIdx++)
        {
            bool isEnable = iListIdx <= openDays;

            eDays eDayTemp = (eDays)iListIdx;
            var dayLabelTemp = GetDaysClickData(eDayTemp);
            if (isEnable)
            {
                dayLabelTemp.OffLock();
                dayLabelTemp.SetRedPoint(GetMissionDay(eDayTemp).IsRedPoint());
            }
            else
            {
                dayLabelTemp.OnLock();
            }
        }

        m_lastClick_DayLable = GetDaysClickData(eDays.First);
        m_lastClick_DayLable.OnState();
    }

    /// <summary>
    /// Sets the page titles from day one and selects page One. It must run before
    /// OnSettingMissionListToScroll, which reads the selected page.
    /// </summary>
    void OnSettingPageState()
    {
        SetPageTitleAndRedPoint(GetMissionDay(eDays.First));

        m_lastClick_PageLable = GetPageClickData(ePages.One);
        m_lastClick_PageLable.OnState();
    }

    void OnSettingBonusRewardPageInfo()
    {
        Item bonusRewardItem = m_ceremonyNetModule.GetBonusRewardItem();

        Layout(eReward.Txt_RewardItemNme).SetText(bonusRewardItem.Name);
        OnCreateReceiveItemIcon(bonusRewardItem, Layout(eReward.Root_RewardIcon));
    }

    /// <summary>
    /// Scrolls back to the top and sizes the icon cache for the current page before handing over
    /// the page's missions, so the cache has room for every icon the list will create.
    /// </summary>
    void OnSettingMissionListToScroll()
    {
        //Setting Transform.Position to (0,0)
        m_missionElmController.SetPositionToTop();

        //使用動態IconAsset得outOfRang error
        CacheItemIcon_SubUI.SetCreateIconAmount(GetUseIconAmout());

        m_missionElmController.SetDateToElement(GetList_Mission(m_lastClick_PageLable.ePage));
    }

    /// <summary>
    /// Stores the page on the current day, so that switching away and back to this day restores it.
    /// It then selects the page and reloads the list.
    /// </summary>
    void OnSettingMissionPageElement(PagesLableData iPageLable)
    {
        m_lastClick_DayLable.eLastPage = iPageLable.ePage;

        m_lastClick_PageLable = iPageLable;
        iPageLable.OnState();

        OnSettingMissionListToScroll();
    }

    #endregion

    #endregion

    #region Click_Event

    /// <summary>
    /// A locked day shows a hint and stops, and a repeat click on the selected day does nothing.
    /// Otherwise the selection moves, page titles are reloaded for the new day, and that day's last
    /// page is restored, which also reloads the list.
    /// </summary>
    void OnClick_Days(DaysLablaData iDayLable)
    {
        PlaySE("03_SwitchPage");

        if (iDayLable.IsOnLock())
        {
            HintViewMessge(GetStr_Day(iDayLable.eDay) + GetGameText(eGameText.UIPhrase.CeremonyUI.tip_day_onLock));
            return;
        }
        else if (m_lastClick_DayLable == iDayLable)
        {
            return;
        }

        if (m_lastClick_DayLable != null) m_lastClick_DayLable.OffState();

        m_lastClick_DayLable = iDayLable;
        iDayLable.OnState();

        SetPageTitleAndRedPoint(GetMissionDay(iDayLable.eDay));

        OnSettingMissionPageElement(GetPageClickData(iDayLable.eLastPage));
    }

    /// <summary>
    /// Reloads only when a different page is clicked. Day and page state are both kept by
    /// OnSettingMissionPageElement.
    /// </summary>
    void OnClick_Pages(PagesLableData iPageLable)
    {
        PlaySE("03_SwitchPage");

        if (m_lastClick_PageLable == iPageLable)
        {
            return;
        }

        OnSettingMissionPageElement(iPageLable);
    }

    #region Outside

    void OnClick_LeaveCeremony()
    {   
        PlaySE("02_ClickBack");

        OnEscKeyCalled();
    }

    void OnClick_IntoReviewBonusReward()
    {
        PlaySE("01_ClickInto");

        OpenBonusRewardPage();
    }

    #endregion

    #region Inside
    /// <summary>
    /// On direct entry the mission page was never set up, so return closes the whole screen.
    /// Otherwise it only hides the bonus page.
    /// </summary>
    void OnClick_CloseBonusRewardPage()
    {
        PlaySE("02_ClickBack");

        if (IsDirectIntoBonusPage()) OnEscKeyCalled();
        else CloseBonusRewardPage();
    }

    /// <summary>
    /// Checks in this order: already received shows a hint, claimable sends the request, below the
    /// base percentage shows a hint, and any other case shows the can't-receive hint.
    /// </summary>
    void OnClick_ReceiveBonusReward()
    {
        PlaySE("05_ClickToUse2");

        if (IsNotReceivedBonusReward())
        {
            if (IsCanReceiveBonusReward())
            {
                m_ceremonyNetModule.RequestReceiveBonusReward(() =>
                {
                    //要更新OUTSIDE_得state，不然會有接書狀態時退出re-enter會顯示不能再次領取
                    OnUpdate_BonusRedPoint();

                    //檢查HomeUIView上得RedPoint, 只會關閉, 不會再次打開
                    Check_CloseRedPoint_OnHomeUIView();

                    //改變下方灰色得狀態圖(領取...或已領取
                    OnUpdate_BonusPageReceiveBtnState();
                });
            }
            else if (IsNotAchieveBonusPercentage())
            {
                HintViewMessge(eGameText.UIPhrase.CeremonyUI.tip_bonus_not_achieve_base);
            }
            else
            {
                HintViewMessge(eGameText.UIPhrase.CeremonyUI.tip_bonus_reward_cant_receive);
            }
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.CeremonyUI.tip_bonus_reward_be_received);
        }
    }
    #endregion

    /// <summary>
    /// Called by mission rows through the static callback. After the server succeeds, it refreshes
    /// the list and the outside percentage, then clears red points from the inside out. The page
    /// goes first, the day only once its page is clear, and the home screen only once the day is
    /// clear.
    /// </summary>
    void OnClick_ReceiveReward(CeremonyNetWorkModule.Mission iMission_ReceiveReward)
    {
        PlaySE("05_ClickToUse2");

        m_ceremonyNetModule.RequestReceiveMissReward(iMission_ReceiveReward, () =>
        {
            //1. 更新Lzt
            OnSettingMissionListToScroll();

            //2. 更新out side
            OnUpdate_OutsideBonusPercentage();

            //3. 檢查是否全部領到完
            if (IsCloseRedPoint_OnSelectedPage())
            {
                CloseRedPoint_OnSelectedPage();

                if (IsCloseRedPoint_OnSelectedDay())
                {
                    CloseRedPoint_OnSelectedDay();

                    Check_CloseRedPoint_OnHomeUIView();
                }
            }
        });
    }

    #endregion


    #region GM_MODE

    /// <summary>
    /// Each frame, an ended event shows the deadline dialog once, and the dialog's callback closes
    /// the screen. Otherwise the countdown text on whichever page is visible is refreshed.
    /// </summary>
    void LateUpdate()
    {
        if (m_ceremonyNetModule.IsCeremonyTerminate())
        {
            if (m_isShowWarningDialog == false)
            {
                m_isShowWarningDialog = true;
                m_ceremonyNetModule.ShowSystemOnDeadline(OnEscKeyCalled);
            }
        }
        else
        {
            if (RootGobj_BonusRewardPage().activeSelf)
            {
                OnUpdate_CountdownTxt(Layout(eReward.Txt_Countdown_Format));
            }
            else
            {
                OnUpdate_CountdownTxt(Layout(eCeremony.Txt_CountdownTime));
            }
        }
    }

    #endregion
    #region EventFunction

    /// <summary>
    /// 節慶活動的伺服器檢查後調用
    /// </summary>
    public void OnInitialSetting()
    {
        // Direct entry hides the mission page and opens the bonus page with the extra countdown
        // label. Otherwise the mission page is set up in the order days, pages, list, because each
        // step reads the selection made by the one before. The bonus reward info is filled in both
        // cases.
        if (IsDirectIntoBonusPage())
        {
            CloseMissionPage();

            OnChangeTxt_BonusPageActiveToExtra();

            OpenBonusRewardPage();
        }
        else
        {
            CloseBonusRewardPage();
            OpenMissionPage();

            OnSettingDaysBtnState();

            OnSettingPageState();
            OnSettingMissionListToScroll();
            OnUpdate_OutsideBonusPercentage();
            OnUpdate_BonusRedPoint();
        }
        OnSettingBonusRewardPageInfo();
    }

    #endregion

    /// <summary>
    /// Downloads the banner and assigns it to the Image if one exists. The continuation is called
    /// in the callback either way, so init completes once the download callback runs.
    /// </summary>
    void GetBannerURL(Action iWWWOverEvent)
    {
        Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(m_ceremonyNetModule.GetBannerURL(), (Sprite iSprite) =>
        {
            Image myRawImage = Layout(eCeremony.Img_Banner).GetComponent<Image>();
            if (myRawImage)
            {
                myRawImage.sprite = iSprite;
            }
            iWWWOverEvent();
        });
    }

    #region Comp_Create

    /// <summary>
    /// Day tabs use two-object mode (the "Checkmark" and "Background" children) plus a "Lock"
    /// child. Page tabs, built by CreatePagesLableData, use the Toggle component on the button
    /// itself.
    /// </summary>
    DaysLablaData CreateDaysLablaData(eDays ieDays, GameObject iBtnGo)
    {
        return new DaysLablaData(CreateOnOffBtnWithRedPoint_Lock(iBtnGo.transform), ieDays);
    }

    PagesLableData CreatePagesLableData(ePages iePage, GameObject iBtnGo)
    {
        return new PagesLableData(CreateOnOffBtnWithRedPoint_forToggle(iBtnGo), iePage);
    }

    OnOffTxtBtnWithRedPoint_Lock CreateOnOffBtnWithRedPoint_Lock(Transform iBtnTrans)
    {
        return new OnOffTxtBtnWithRedPoint_Lock(CreateOnOffBtnWithRedPoint(iBtnTrans), GetGO(iBtnTrans, "Lock"));
    }
    OnOffTxtBtnWithRedPoint CreateOnOffBtnWithRedPoint(Transform iBtnTrans)
    {
        return new OnOffTxtBtnWithRedPoint(CreateOnOffTxtBtn(iBtnTrans), GetGO(iBtnTrans, "Global_RedPoint"));
    }

    OnOffTxtBtn CreateOnOffTxtBtn(Transform iBtnTrans)
    {
        return new OnOffTxtBtn(CreateOnOffBtn(iBtnTrans), GetGO(iBtnTrans, "Btn_Text"));
    }

    OnOffBtn CreateOnOffBtn(Transform iBtnTrans)
    {
        return new OnOffBtn(GetGO(iBtnTrans, "Checkmark"), GetGO(iBtnTrans, "Background"));
    }

    OnOffTxtBtnWithRedPoint CreateOnOffBtnWithRedPoint_forToggle(GameObject iBtnGobj)
    {
        return new OnOffTxtBtnWithRedPoint(CreateOnOffTxtBtn_forToggle(iBtnGobj), GetGO(iBtnGobj.transform, "Global_RedPoint"));
    }

    OnOffTxtBtn CreateOnOffTxtBtn_forToggle(GameObject iBtnGobj)
    {
        return new OnOffTxtBtn(CreateOnOffBtn_forToggle(iBtnGobj), GetGO(iBtnGobj.transform, "Btn_Text"));
    }

    OnOffBtn CreateOnOffBtn_forToggle(GameObject iBtnGobj)
    {
        return new OnOffBtn(iBtnGobj);
    }
    #endregion

    /// <summary>
    /// Set in SetDatas when teaching 890000012 can be triggered, and consumed and cleared in
    /// OnUpdateUI once the banner is opened.
    /// </summary>
    bool isNeedOpenTeachingBanner;
}

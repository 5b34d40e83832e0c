/*
 * Builds the team-edit screen that several battle modes share. OnInitialScroll records the edit
 * type and the start action, loads a prefab under the fighting-roles root, attaches the nested
 * role-list controller, fills it with roles, and then calls UseNowType to show and wire the start
 * button for that mode. The nested controller keeps the full initial role list and the list now on
 * screen, re-sorts through a RoleFilter whenever sorting or element filters change, and hands each
 * scroll cell to a MyHeroMember that loads a cached icon. MyHeroBaseUI keeps display flags so that
 * an icon assigned later still picks them up. Layout lookups need CreateLayoutGOs (and
 * CreateSelectedTeamGOs for the selection layouts) to have run first, and OnInitialState reads
 * whatever edit type is set at that moment.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using com.teldatia.game.protobuf;


public class TeamUIView_Base : MainUIBase {

    /// <summary>
    /// Asset ID that OnInitialScroll passes to CreateSimplePrefab. The loaded object becomes the
    /// role-list panel and gets RoleFightingList_SubUI attached.
    /// </summary>
    const string TeamEdit_AssetID = "Fight_team_Anime";

    /// <summary>
    /// Stays None until OnInitialScroll sets it. Every Is...Team predicate, OnInitialState's
    /// visibility choices and the UseNowType switch read it.
    /// </summary>
    private eEditTeamType m_eEditTeamType = eEditTeamType.None;

    #region Element Definition
    /// <summary>
    /// Each member is cast to an index into m_arr_LayoutGOs, so the order must match the 36 names
    /// in CreateLayoutGOs position by position. For example, Root_SubUI_FightRoles is index 2 and
    /// maps to "Fight_team_Root", and Group_RoleIcon is index 3 and maps to "Hero_Root".
    /// </summary>
    protected enum eMain
    {
        View_SelectedAstrolabe, //隊列圖鑑面板
        View_ElementAgainst, //屬性相剋面板

        //──────────────
        Root_SubUI_FightRoles, //出戰角色列表

        //──────────────
        Group_RoleIcon,

        Group_SelectTeam,

        Group_Information,

        Group_Star,
        Group_YimoActivity,

        Group_BossInfo,

        Group_ExperimentInfo,

        Group_ClickFunc,

        Group_Astrolabe,
        Group_ExtraEffectCondion,
        Group_ExtraEffectRole,

        Layout_Astrolabe,
        Layout_ExtraEffectRole,

        Click_ElementAgainst,
        Click_ToAstrolabe,
        Click_ToExtraEffectCondition,
        Click_ToExtraEffectRole,
        Click_ToChangeAstrolobe,
        Click_AutoFighting,

        Click_BanClick,
        
        Txt_Sally,
        Txt_Power,
        Txt_Power_Value,
        Txt_IntoChange,

        Txt_Guard,
        Txt_Fighter,
        Txt_Archer,
        Txt_Master,

        Txt_Priest,

        Txt_ExtraEffectCondition,
        Txt_ExtraEffectRole,

        Txt_YimoActivity,

        Txt_Yimo_BuffRole
    }

    /// <summary>
    /// Cast to an index into m_arr_SelectBtnGOs, so the order must match the names in
    /// CreateSelectedTeamGOs. For example, select_off_2 is index 3 and maps to "select_off_2".
    /// </summary>
    protected enum eSelectBtn
    {
        select_on_1,
        select_off_1,

        select_on_2,
        select_off_2,

        select_on_3,
        select_off_3,

        select_on_4,
        select_off_4,

        select_on_5,
        select_off_5,
    }

    /// <summary>
    /// Because None is -1, Btn_Friend casts to 0 and Btn_My to 1. These are the indexes
    /// WorldBossTeamPageClick and WorldBossType_Handle use on TeamPage.
    /// </summary>
    public enum eEditTeam
    {
        None = -1,

        Btn_Friend,
        Btn_My
    }

    /// <summary>
    /// Cast to an index into InfoContents, which MyHeroMember.Awake fills through
    /// GetGOs&lt;eInfoContent&gt;(). FriendMember entries are read with the same indexes in
    /// SetFriInfoContent.
    /// </summary>
    public enum eInfoContent
    {
        Body_Btn,
        Icon_Root,
        FigthText,
        FightNumText,
        nameText,
        Sex_Root,
        attackType_Root,
        Reco
    }

    #endregion
    #region Pojo

    #region MyHeroBaseUI

    /// <summary>
    /// Caches select, in-team, green-bar and dead state. State set before the cached icon has
    /// loaded is then pushed to the icon when the Icon setter runs.
    /// </summary>
    public class MyHeroBaseUI : SubUIBase
    {
        private RoleMainIcon mIcon;
        public GameObject FatherGo;

        public GameObject[] InfoContents;

        //旗標
        private bool mIsSelect;
        private bool mIsTeamStatus;
        private bool mIsDead;
        /// <summary>
        /// -1 marks "not set". The Icon setter applies the value only when it is above 0, while
        /// SetGreenPercent forwards any value at once if an icon already exists.
        /// </summary>
        private float mGreenPercent = -1f;

        public RoleMainIcon Icon
        {
            get { return mIcon; }
            // Only flags that are true, and a percent above 0, are pushed to a newly assigned
            // icon. For example, SetDead(true) before loading sets mIsDead, and the later
            // assignment calls SetDieStatus(true).
            set
            {
                mIcon = value;
                if (mIcon != null)
                {
                    if (mIsSelect)
                        mIcon.SetCheckStatus(true);

                    if (mIsTeamStatus)
                        mIcon.SetInTeamStatus(true);

                    if (mGreenPercent > 0)
                        mIcon.SetRoleProgressBar_Green(mGreenPercent);

                    if (mIsDead)
                        mIcon.SetDieStatus(true);

                    // Runs on every non-null assignment, after the cached flags have been applied.
                    mIcon.LongPressEnterLibary();
                }
                else
                    Debug.LogError("RoleMainIcon == NULL~!!");
            }
        }

        private void SetIsSelect(bool iStatus)
        {
            mIsSelect = iStatus;

            if (mIcon != null)
                mIcon.SetCheckStatus(mIsSelect);
        }

        public bool IsTeamStatus { get { return mIsTeamStatus; } }
        /// <summary>
        /// Selection follows team status, so joining the team also shows the check mark and leaving
        /// clears it.
        /// </summary>
        public void SetTeamStatus(bool iStatus)
        {
            mIsTeamStatus = iStatus;

            if (mIcon != null)
                mIcon.SetInTeamStatus(iStatus);

            SetIsSelect(iStatus);
        }

        public void SetGreenPercent(float iValue)
        {
            mGreenPercent = iValue;

            if (mIcon != null)
                mIcon.SetRoleProgressBar_Green(mGreenPercent);
        }

        public void SetDead(bool iStatus)
        {
            mIsDead = iStatus;

            if (mIcon != null)
                mIcon.SetDieStatus(mIsDead);
        }
    }

    #endregion
    #region MyHeroMember

    /// <summary>
    /// One role entry in the standby list or a scroll cell, bound to RoleMain. Clicks on the body
    /// button and on the role icon both go to the one static handler.
    /// </summary>
    public class MyHeroMember : MyHeroBaseUI
    {
        public RoleMain RoleMain;

        public int FightPower;

        /// <summary>
        /// Static, so SetClickEvent_Icon replaces the handler for every MyHeroMember at once. It
        /// has to be set before any entry is clicked, because both click paths call Invoke on it
        /// directly.
        /// </summary>
        private static Action<MyHeroMember> m_stc_ClickRoleIcon;

        /// <summary>
        /// Fills InfoContents before Start and OnSettingIcon index into it, and hooks the body
        /// button to the shared click handler.
        /// </summary>
        private void Awake()
        {
            this.InfoContents = this.GetGOs<eInfoContent>();
            this.InfoContents[(int)eInfoContent.Body_Btn].AddComponent<BtnClickEvent>().OnBtnClickCall = new Action(this.OnClick_ElementBody);
        }

        void Start()
        {
            //推薦
            InfoContents[(int)eInfoContent.Reco].transform.Find("Text").SetText(eGameText.UIPhrase.Team.recommended);

            //戰力
            InfoContents[(int)eInfoContent.FigthText].SetText(eGameText.UIPhrase.Global.fighting_power);
        }

        private void SetIcon_AttacktType(string iResource)
        {
            RootGO_AttacktType.GetorAddComponent<SimpleIcon>().SetIcon(iResource);
        }

        private GameObject RootGO_AttacktType
        {
            // Looks up the "IconRoot" child under the attack-type root on each access, and
            // SetIcon_AttacktType adds a SimpleIcon there if none exists.
            get { return GetGO(InfoContents[(int)eInfoContent.attackType_Root].transform, "IconRoot"); }
        }

        public int SID
        {
            get { return this.RoleMain.serialID; }
        }

        private void OnClick_ElementBody()
        {
            PlaySE("05_ClickToUse2");
            m_stc_ClickRoleIcon.Invoke(this);
        }

        /// <summary>
        /// RoleMain must be set first, because name, power and the attack icon are read from it at
        /// once. The role icon arrives through the CacheRoleIcon_SubUI callback, so iCallBack runs
        /// only after that callback, not before this method returns. iTeachingID becomes the icon
        /// click's InputID.
        /// </summary>
        public void OnSettingIcon( Action<MyHeroMember> iCallBack, string iTeachingID = "-1")
        {
            //role name
            InfoContents[(int)eInfoContent.nameText].SetText(RoleMain.Name_byQuality);

            //戰力
            InfoContents[(int)eInfoContent.FightNumText].SetText(BattleValueInterFace.GetRolesPower(RoleMain).ToString());

            //性別
            if (InfoContents[(int)eInfoContent.Sex_Root] != null)
                InfoContents[(int)eInfoContent.Sex_Root].SetActive(false);

            //屬性
            SetIcon_AttacktType(RoleMain.InfoSetting.GetAtkIconID());

            // Assigning through the Icon property runs its setter, so any flags cached earlier are
            // applied to this icon.
            InfoContents[(int)eInfoContent.Icon_Root].GetorAddComponent<CacheRoleIcon_SubUI>().SetRole(RoleMain, delegate(RoleMainIcon iRoleIcon)
            {
                Icon = iRoleIcon;
                iRoleIcon.SetIconType_Role(false);

                BtnClickEvent _clickEvent = iRoleIcon.GetComponent<BtnClickEvent>();
                // Cached icons are reused, so the click component is added only once. The handler
                // and InputID are refreshed on each call, so the icon reports the current member.
                if (!_clickEvent)
                {
                    _clickEvent = iRoleIcon.gameObject.AddComponent<BtnClickEvent>();
                }
                _clickEvent.OnBtnClickCall = new Action(this.OnClick_RoleIcon);
                _clickEvent.InputID = iTeachingID;

                if (iCallBack != null)
                    iCallBack(this);
            });
        }

        /// <summary>
        /// Hides or shows the recommendation badge, and does nothing if that child was not found.
        /// </summary>
        public void SetRecommandState(bool iShowRecommand)
        {
            if (this.InfoContents[(int)eInfoContent.Reco] != null)
                this.InfoContents[(int)eInfoContent.Reco].SetActive(iShowRecommand);
        }

        private void OnClick_RoleIcon()
        {
            PlaySE("04_ClickToUse1");
            m_stc_ClickRoleIcon.Invoke(this);
        }

        /// <summary>
        /// Replaces the static handler shared by all MyHeroMember instances.
        /// </summary>
        public static void SetClickEvent_Icon(Action<MyHeroMember> iClickRoleIcon)
        {
            m_stc_ClickRoleIcon = iClickRoleIcon;
        }
    }
    #endregion
    #region FriendMember

    /// <summary>
    /// Holds friend data for a list entry. SetFriInfoContent reads FriendData, Power and
    /// RoleMain.InfoSetting from it, so all three need values before that call.
    /// </summary>
    public class FriendMember : MyHeroBaseUI
    {
        public WorldBossInvitedClass FriendData;

        public int Power;

        public RoleMain RoleMain;
    }

    #endregion
    #region Member

    #endregion
    #region RoleFightingList_SubUI

    /// <summary>
    /// Controls the standby role list inside the loaded prefab. It filters by element, sorts by a
    /// norm and an order, and drives a loop scroll whose cells are MyHeroMember entries. Sort and
    /// filter changes always go through SetLoopScroll or RefillScroll, so totalCount is reset after
    /// each change.
    /// </summary>
    class RoleFightingList_SubUI : SubUIBase
    {
        /// <summary>
        /// Indexes into m_arr_mainLayouGOs, matching the 14 names in Awake by position. For
        /// example, Scroll_StandbyRole is index 10 and maps to "FriendMask", and Element_Role is
        /// index 11 and maps to "Hero_ListCopy".
        /// </summary>
        enum eMain
        {
            Click_IntoFilter,
            Click_SortType,
            Click_UpOrDown,
            Click_OneKeyToTeam,

            Click_Fire,
            Click_Earth,
            Click_Wind,
            Click_Water,
            Click_Light,
            Click_Dark,

            Scroll_StandbyRole,
            Element_Role,

            Tip_World,
            Tip_Normal
        }
        //-----------------
        GameObject[] m_arr_mainLayouGOs;

        //-------
        LoopVerticalScrollRect m_loopScroll_StandByRole;
        /// <summary>
        /// Up/down toggle. OnClickEvent_SortUpAndDown reads its new state and passes it to
        /// m_roleFilter.SetOrder.
        /// </summary>
        RoleGrowth_UIView.SortUpOrDown m_click_SortUpOrDown;

        /// <summary>
        /// Holds the sort norm, the order and the enabled elements. ToPick builds a filtered list
        /// from the initial roles, and ToSort is called on the shown list itself without its result
        /// being taken.
        /// </summary>
        RoleFilter m_roleFilter;

        /// <summary>
        /// The full list from SetInitialLoopScroll. Quick element toggles always pick from it
        /// again.
        /// </summary>
        List<RoleMain> m_list_initialRoles;
        /// <summary>
        /// The list currently bound to the scroll. Scroll indexes, totalCount and GetScrollObj all
        /// refer to this list.
        /// </summary>
        List<RoleMain> m_list_RoleAtScroll;

        /// <summary>
        /// Called after each cell's icon has loaded. Set from OnInitialScroll's
        /// iAction_ElementUpdate.
        /// </summary>
        Action<MyHeroMember> m_updateEvent_ElementIcon;

        //-------

        GameObject Layout(eMain ieMain) { return m_arr_mainLayouGOs[(int)ieMain]; }

        void Awake()
        {
            // Set up in Awake so the filter exists before the sort layout sets its norm and before
            // the element buttons enable their filters.
            m_arr_mainLayouGOs = GetGOs(new string[]{ "Select_Btn", "Soring_Condition", "Soring_Order", "OneTouch_Btn",
                                                             "Btn_FireOff", "Btn_earthOff", "Btn_WindOff", "Btn_WaterOff", "Btn_LightOff", "Btn_DarkOff",
                                                             "FriendMask", "Hero_ListCopy", "World_Tip", "Normal_Tip" });

            m_roleFilter = new RoleFilter();

            Layout(eMain.Click_IntoFilter).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_IntoFilter;

            m_click_SortUpOrDown = Layout(eMain.Click_UpOrDown).AddComponent<RoleGrowth_UIView.SortUpOrDown>();
            m_click_SortUpOrDown.SetBtnClickListener(this.OnClickEvent_SortUpAndDown);

            //筛选
            QuickSortLayout _sortLayout = Layout(eMain.Click_SortType).AddComponent<QuickSortLayout>();
            _sortLayout.SetOnQuickSortClickListener(this.OnClickEvent_ComfirmSortType);
            // The starting norm comes from the value the sort layout holds under the key
            // "EditorTeam.eSortType".
            m_roleFilter.SetNorm(_sortLayout.GetValue_ByLocalKEY("EditorTeam.eSortType"));

            //滚动条
            m_loopScroll_StandByRole = Layout(eMain.Scroll_StandbyRole).GetorAddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(Layout(eMain.Element_Role), this.OnScrollElementUpdate);
            Layout(eMain.Element_Role).SetActive(false);

            Layout(eMain.Element_Role).AddComponent<MyHeroMember>();

            //
            Layout(eMain.Tip_Normal).SetActive(false);
            Layout(eMain.Tip_World).SetActive(false);

            //快速元素筛选
            SetQucklyElementFilter(eMain.Click_Dark, eAttributes.Dark);
            SetQucklyElementFilter(eMain.Click_Earth, eAttributes.Earth);
            SetQucklyElementFilter(eMain.Click_Fire, eAttributes.Fire);
            SetQucklyElementFilter(eMain.Click_Light, eAttributes.Light);
            SetQucklyElementFilter(eMain.Click_Water, eAttributes.Water);
            SetQucklyElementFilter(eMain.Click_Wind, eAttributes.Wind);
        }

        void Start()
        {
            Layout(eMain.Tip_Normal).transform.Find("InfoText").SetText(eGameText.UIPhrase.Team.tip_normalTip);
            Layout(eMain.Tip_World).transform.Find("InfoText").SetText(eGameText.UIPhrase.Team.tip_worldBossTip);

            //一鍵上陣
            Layout(eMain.Click_OneKeyToTeam).transform.Find("OneTouchText").SetText(eGameText.UIPhrase.CharacterGrowth.one_key_to_team);
            //筛选
            Layout(eMain.Click_IntoFilter).transform.Find("SelectText").SetText(eGameText.UIPhrase.CharacterGrowth.sift);
        }
        
        //--------

        void SetQucklyElementFilter(eMain ieMain_ElementClick, eAttributes ieElement)
        {
            Layout(ieMain_ElementClick).GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eAttributes>(ieElement, this.OnClick_QucklyElementFilter);
            m_roleFilter.SetFilter_Element(true, ieElement);
        }

        /// <summary>
        /// For example, turning Fire off calls SetFilter_Element(false, Fire), so ToPick returns
        /// the initial roles without Fire. SetLoopScroll then binds that list, sorts it and resets
        /// totalCount.
        /// </summary>
        void OnClick_QucklyElementFilter(bool iIsOn, eAttributes ieElement)
        {
            m_roleFilter.SetFilter_Element(iIsOn, ieElement);
            SetLoopScroll(m_roleFilter.ToPick(m_list_initialRoles));
        }

        private void Execut_ElementUpdateEvent(MyHeroMember iMyHeroMember)
        {
            if (m_updateEvent_ElementIcon != null)
                m_updateEvent_ElementIcon(iMyHeroMember);
        }

        /// <summary>
        /// The loop scroll calls this for each cell it shows, rebinding the cell's MyHeroMember to
        /// the role at that index.
        /// </summary>
        private void OnScrollElementUpdate(Transform iElementTrans, int iIdx)
        {
            // iIdx indexes m_list_RoleAtScroll, which RefillScroll keeps in step with totalCount.
            RoleMain _roleData = m_list_RoleAtScroll[iIdx];
            MyHeroMember _myHeroMember = iElementTrans.GetComponent<MyHeroMember>();

            _myHeroMember.RoleMain = _roleData;
            // The update event fires only once the cached icon has loaded, not when the cell is
            // rebound.
            _myHeroMember.OnSettingIcon(delegate(MyHeroMember iMyHero)
            {                
                Execut_ElementUpdateEvent(iMyHero);
            });
        }

        /// <summary>
        /// Changes the norm and re-sorts the shown list. Passing -1 keeps the current scroll
        /// position.
        /// </summary>
        void OnClickEvent_ComfirmSortType(eRoleNorm ieRoleNorm)
        {
            PlaySE("01_ClickInto");

            m_roleFilter.SetNorm(ieRoleNorm);
            RefillScroll(-1);
        }

        private void OnClickEvent_SortUpAndDown()
        {
            PlaySE("05_ClickToUse2");
            bool _state = false;
            // _state is passed by ref. OnSwitchState writes the toggle's new state into it, and
            // that state becomes the filter's order.
            m_click_SortUpOrDown.OnSwitchState(ref _state);
            m_roleFilter.SetOrder(_state);
            RefillScroll(-1);
        }

        void OnClick_IntoFilter()
        {
            PlaySE("01_ClickInto");

            // The filter screen gets every role the module holds, not just m_list_initialRoles,
            // along with the current norm and order translated by ToeSequenceCondition and
            // ToeSequenceOrder.
            Singleton<RoleMainModule>.Ins.GetRoleSequenceUIView(Singleton<RoleMainModule>.Ins.GetAllRole(), delegate(List<RoleMain> iList_RoleMain)
            {
                // Results from the filter screen replace what is shown but not m_list_initialRoles,
                // so a later quick element toggle goes back to the full initial list.
                SetLoopScroll(iList_RoleMain);
            }, ToeSequenceCondition(), ToeSequenceOrder());
        }

        //--------

        public void SetInitialLoopScroll(List<RoleMain> iList_Role, int iStartIndex = -1)
        {
            // Stores the full list so later element toggles pick from it, then shows it.
            m_list_initialRoles = iList_Role;
            SetLoopScroll(m_list_initialRoles, iStartIndex);
        }

        void SetLoopScroll(List<RoleMain> iList_Role, int iStartIndex = -1)
        {
            // If the scroll has not been built yet, the list is only stored. It is shown once
            // RefillScroll runs.
            m_list_RoleAtScroll = iList_Role;

            if (m_loopScroll_StandByRole != null)
                RefillScroll(iStartIndex);
        }

        public void RefillScroll(int iStartIdx = -1)
        {
            // Sorts before the count is set, so cell index i shows the i-th role in sorted order.
            m_roleFilter.ToSort(m_list_RoleAtScroll);

            m_loopScroll_StandByRole.totalCount = m_list_RoleAtScroll.Count;

            // Any index of 0 or more scrolls to that cell. For example, SetRoleTeamInfo passes 3
            // to start at the fourth role, while -1 refills the cells where the scroll already is.
            if (iStartIdx > -1)
                m_loopScroll_StandByRole.RefillCells(iStartIdx);
            else
                m_loopScroll_StandByRole.RefillCells_Current();
        }

        //--------

        public GameObject Find(string iClick_GO)
        {
            return GetGO(iClick_GO);
        }

        /// <summary>
        /// World Boss shows only the world tip, and every other type shows only the normal tip.
        /// </summary>
        public void SetTipType( eEditTeamType ieEditTeamType)
        {
            switch (ieEditTeamType)
            {
                case eEditTeamType.WorldBoss:
                    Layout(eMain.Tip_Normal).SetActive(false);
                    Layout(eMain.Tip_World).SetActive(true);

                    break;
                default:

                    Layout(eMain.Tip_Normal).SetActive(true);
                    Layout(eMain.Tip_World).SetActive(false);

                    break;
            }
        }

        public void SetAutoCompose(Action iAction_AutoComposeTeam)
        {
            // A null action hides the one-key button. OnInitialScroll passes a method group, which
            // is never null, so the button is always shown there.
            Layout(eMain.Click_OneKeyToTeam).SetActive(iAction_AutoComposeTeam != null);
            if (Layout(eMain.Click_OneKeyToTeam).activeSelf)
            {
                BtnClickEvent _oneKeyClick = Layout(eMain.Click_OneKeyToTeam).GetorAddComponent<BtnClickEvent>();
                _oneKeyClick.OnBtnClickCall = delegate() {
                    PlaySE("05_ClickToUse2");
                    iAction_AutoComposeTeam(); 
                };
                _oneKeyClick.InputID = "26_06";
            }
        }

        public ScrollObjectOnScreen GetScrollObj( RoleMain iFindTargetRole)
        {
            // Matches by reference, so only the same RoleMain instance counts. When there is no
            // match, FindIndex's -1 is passed on to GetDataIndexObject unchanged.
            return m_loopScroll_StandByRole.GetDataIndexObject(m_list_RoleAtScroll.FindIndex((RoleMain iRole) => {
                return iRole == iFindTargetRole;
            }));
        }

        public void SetEvent_ElementIconUpdate(Action<MyHeroMember> iElementIcon)
        {
            m_updateEvent_ElementIcon = iElementIcon;
        }
        //=====

        eSequenceCondition ToeSequenceCondition()
        {
            // Translates the filter's norm into the sequence screen's condition. Norms without a
            // case map to FightingPower.
            switch (m_roleFilter.eNorm)
            {   
                case eRoleNorm.FightingPower:
                    return eSequenceCondition.FightingPower;
                case eRoleNorm.Level:
                    return eSequenceCondition.LV;
                case eRoleNorm.Quality:
                    return eSequenceCondition.Quality;
                case eRoleNorm.Star:
                    return eSequenceCondition.Star;
                default:
                    return eSequenceCondition.FightingPower;
            }
        }

        eSequenceOrder ToeSequenceOrder()
        {
            // A descending filter maps to Down, and anything else maps to Up.
            if (m_roleFilter.IsDescending())
                return  eSequenceOrder.Down;
            else
                return eSequenceOrder.Up;
        }
    }
    #endregion
    #endregion
    #region Field

    /// <summary>
    /// Layouts filled by CreateSelectedTeamGOs, indexed by eSelectBtn.
    /// </summary>
    private GameObject[] m_arr_SelectBtnGOs;
    /// <summary>
    /// Layouts filled by CreateLayoutGOs, indexed by eMain. They are null until that method runs.
    /// </summary>
    private GameObject[] m_arr_LayoutGOs;

    #region TeamEditor_View

    #region Guard_View
    /// <summary>
    /// Created in OnInitialScroll's prefab callback. Methods that use it need that callback to have
    /// run.
    /// </summary>
    RoleFightingList_SubUI m_controller_RoleFightingList;
    #endregion

    #endregion

    #region WorldBoss_View

    /// <summary>
    /// Friend and My page toggles found in WorldBossType_Handle, indexed by eEditTeam.
    /// </summary>
    private GameObject[] TeamPage;
    private eEditTeam mNowPage;

    /// <summary>
    /// Read from the singleton when this component is constructed. InitMapGo checks it before use.
    /// </summary>
    private BattleMapSystem mBattleMapSys = Singleton<BattleMapSystem>.Ins;
    #endregion

    #endregion
    #region Method

    #region IAssetUI

    public override void OnCreateUISend(params object[] iObject)
    {
    }
    public override void OnDirectlyCloseThisUI()
    {
    }
    public override void OnEscKeyCalled()
    {
        // Escape closes this view by destroying it.
        this.DesrtoyUIView_MySelf();
    }
    public override void OnUIMessage(params object[] iObject)
    {
    }
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        // Reapplies the global settings to this view on each UI update.
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);
    }

    #endregion

    #region Guard_View

    /// <summary>
    /// Forwards to the list controller, so OnInitialScroll must have finished first.
    /// </summary>
    public ScrollObjectOnScreen GetScrollObject( RoleMain iFindTargetRole)
    {
        return m_controller_RoleFightingList.GetScrollObj(iFindTargetRole);
    }

    /// <summary>
    /// Set in OnInitialScroll. Every start button, the world-boss purchase and the auto countdown
    /// reach it through ExecuteStartClick, which ignores a null action.
    /// </summary>
    private Action mStartClick;
    private void ExecuteStartClick()
    {
        if (mStartClick != null)
            mStartClick();
    }

    protected void CheckIsNeedAuto(GameObject iTextGO)
    {
        // Only starts a countdown when the stage module asks for auto fight. The countdown writes
        // into the Text on iTextGO and then triggers the start action.
        bool _isAuto = Singleton<StageModule>.Ins.IsNeedAutoFight;
        if (_isAuto)
            Singleton<StageModule>.Ins.StartAutoCountDown(iTextGO.GetComponent<Text>(), ExecuteStartClick);
    }
    #endregion

    #region Main_View
    #region Find Object
    /// <summary>
    /// Each predicate compares the single stored edit type, so exactly one of the base checks can
    /// be true at a time.
    /// </summary>
    protected bool IsGeneralTeam() { return m_eEditTeamType == eEditTeamType.ROLE; }
    protected bool IsPvPDEFTeam() { return m_eEditTeamType == eEditTeamType.PVP_DEF; }
    protected bool IsWuDouDEFTeam() { return m_eEditTeamType == eEditTeamType.WuDouPVP_DEF; }
    protected bool IsPvPTeam() { return m_eEditTeamType == eEditTeamType.PVP; }
    protected bool IsWuDouPvPTeam() { return m_eEditTeamType == eEditTeamType.WuDouPVP; }
    protected bool IsActivityTeam() { return m_eEditTeamType == eEditTeamType.Activity; }
    protected bool IsDailyTeam() { return m_eEditTeamType == eEditTeamType.Daily; }
    protected bool IsPvETeam() { return m_eEditTeamType == eEditTeamType.PVE; }
    protected bool IsYiMoTeam() { return m_eEditTeamType == eEditTeamType.Yimo; }
    protected bool IsExperimentTeam() { return m_eEditTeamType == eEditTeamType.Experiment; }

    /// <summary>
    /// Groups of base types. Adventure is PVE, Daily or Activity. The PvP group is PVP or WuDouPVP,
    /// and the defence group is PVP_DEF or WuDouPVP_DEF.
    /// </summary>
    protected bool IsAdventureTeam() { return IsPvETeam() || IsDailyTeam() || IsActivityTeam(); }
    protected bool IsPvPGroupTeam() { return IsPvPTeam() || IsWuDouPvPTeam(); }
    protected bool IsPvPGroupDEFTeam() { return IsPvPDEFTeam() || IsWuDouDEFTeam(); }
    #endregion

    protected GameObject Layout(eSelectBtn ieSelectBtn) { return m_arr_SelectBtnGOs[(int)ieSelectBtn]; }
    protected GameObject Layout(eMain ieMain) { return m_arr_LayoutGOs[(int)ieMain]; }

    protected void CreateLayoutGOs()
    {
        // Must run before any Layout(eMain) call. The names pair with eMain by position.
        m_arr_LayoutGOs = GetGOs(new string[]{"Window_Astrolabe", "Info", "Fight_team_Root", "Hero_Root", "select_all", "Group_Info", "StarList", "Activty",
                                                     "BossInfo", "ExperimentInfo","ButtonGruop", "Group_Astrolabe", "ExtraEffectCondion", "ExtraEffectRole","Layout_Astrolabe",
                                                     "Layout_ExtraEffectRole","Btn_ElementAgainst","Btn_Astrolabe", "Btn_ExtraEffectCondition", "Btn_ExtraEffectRole",
                                                     "Btn_IntoChange","Auto_Battle", "ImageCollider","Text_Sally", "Text_Power", "Text_Power_Value", "Text_IntoChange",
                                                     "Text_guard", "Text_fighters", "Text_archer", "Text_master", "Text_priest",
                                                     "Text_ExtraEffectCondion","Text_ExtraEffectRole", "ActivtyTitle_Text", "Activity_Text"});
        // Runs right after lookup, so the visibility reflects the edit type set at that moment.
        OnInitialState();
    }

    protected void CreateSelectedTeamGOs()
    {
        m_arr_SelectBtnGOs = GetGOs(new string[]{"select_on_1","select_off_1",
                                                        "select_on_2","select_off_2",
                                                        "select_on_3","select_off_3",
                                                        "select_on_4","select_off_4",
                                                        "select_on_5","select_off_5"});
    }

    //--------

    void OnInitialState()
    {
        Layout(eMain.Txt_Power).SetText(eGameText.UIPhrase.Team.allPower);
        Layout(eMain.Txt_Guard).SetText(eGameText.UIPhrase.Team.info_defense);
        Layout(eMain.Txt_Fighter).SetText(eGameText.UIPhrase.Team.info_attack_front);
        Layout(eMain.Txt_Archer).SetText(eGameText.UIPhrase.Team.info_attack_select);
        Layout(eMain.Txt_Master).SetText(eGameText.UIPhrase.Team.info_attack_range);
        Layout(eMain.Txt_Priest).SetText(eGameText.UIPhrase.Team.info_help);

        // For example, with PVE the star group and team selection show, while the experiment info,
        // Yimo group and auto-fight button stay hidden. With WorldBoss, team selection is hidden
        // as well, because WorldBoss is in none of the listed groups.
        Layout(eMain.Group_ExperimentInfo).SetActive(IsExperimentTeam());
        Layout(eMain.Group_BossInfo).SetActive(false);
        Layout(eMain.Group_Star).SetActive(IsAdventureTeam());

        Layout(eMain.Group_YimoActivity).SetActive(IsYiMoTeam());

        Layout(eMain.Group_SelectTeam).SetActive(IsAdventureTeam() || IsGeneralTeam() || IsPvPGroupTeam());

        Layout(eMain.View_ElementAgainst).SetActive(false);
        Layout( eMain.View_SelectedAstrolabe).SetActive(false);

        Layout(eMain.Click_ToExtraEffectCondition).SetActive(false);
        Layout(eMain.Click_ToExtraEffectRole).SetActive(false);

        Layout(eMain.Click_AutoFighting).SetActive(IsActivityTeam());

        // Each click toggles the element-counter panel, which starts hidden.
        Layout(eMain.Click_ElementAgainst).AddComponent<BtnClickEvent>().OnBtnClickCall = delegate(){
            Layout(eMain.View_ElementAgainst).SetActive(!Layout(eMain.View_ElementAgainst).activeSelf);
        };
    }

    #region Select
    #region TeamPageClick
    public void SetWorldBossTeamPageClick( eEditTeam iType)
    {
        // Used from outside to switch the World Boss page directly.
        WorldBossTeamPageClick(true, iType);
    }
    private void WorldBossTeamPageClick(bool iState, eEditTeam iType)
    {
        // Forces the page's Toggle on and records the page as mNowPage. The bool passed from the
        // button is not read.
        TeamPage[(int)iType].GetComponent<Toggle>().isOn = true;
        this.mNowPage = iType;
    }
    //---------------------------------

    #endregion

    protected void SetFriInfoContent(FriendMember iFriendM, Action<bool,int> iCallBack, GameObject iFatherRoot = null)
    {
        // Returns without changes when the entry or its friend data is missing.
        if (iFriendM == null)
            return;
        if (iFriendM.FriendData == null)
            return;

        // Name and power come from FriendData and Power rather than from the role itself.
        iFriendM.InfoContents[(int)eInfoContent.nameText].GetComponent<Text>().text = iFriendM.FriendData.detailClass.iconClassData.accNickName;
        iFriendM.InfoContents[(int)eInfoContent.FightNumText].GetComponent<Text>().text = iFriendM.Power.ToString();

        if (iFriendM.InfoContents[(int)eInfoContent.Sex_Root] != null)
        {
            iFriendM.InfoContents[(int)eInfoContent.Sex_Root].SetActive(false);
        }

        // The attack-type icon comes from RoleMain, so it must be set alongside FriendData.
        GetGO(iFriendM.InfoContents[(int)eInfoContent.attackType_Root].transform, "IconRoot").GetorAddComponent<SimpleIcon>().SetIcon(iFriendM.RoleMain.InfoSetting.GetAtkIconID());
    } 

    #endregion

    #region 角色圖示設置區

    protected void OnSettingRoleIcon_InTeam( RoleMain[] iTeamRoleMain, Action<RoleMainIcon> iInstanceCallback)
    {
        // The alpha loading overlay is removed after the last non-null role's icon callback
        // drops _loadingCount to zero. If every slot is null the overlay is removed at once.
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

        int _loadingCount = 0;
        foreach (RoleMain _role in iTeamRoleMain)
        {
            if (_role != null)
                _loadingCount++;
        }

        if (_loadingCount == 0)
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);

        // Child i of the icon group shows iTeamRoleMain[i]. The array needs at least as many items
        // as the group has children.
        Transform _iconGroupTrans = Layout(eMain.Group_RoleIcon).transform;
        int _roleIconCount = _iconGroupTrans.childCount;

        for (int i = 0; i < _roleIconCount; i++)
        {
            GameObject _roleIconGO = _iconGroupTrans.GetChild(i).gameObject;
            // Copied per iteration so each callback checks its own slot's role when deciding
            // whether to decrement.
            RoleMain _slotRole = iTeamRoleMain[i];
            _roleIconGO.GetorAddComponent<CacheRoleIcon_SubUI>().SetRole(_slotRole, delegate(RoleMainIcon iRoleIcon)
            {
                iRoleIcon.SetIconType_Role(false);
                // Marks the icon in-team only when it holds role data, so an empty slot shows no
                // team status.
                iRoleIcon.SetInTeamStatus(iRoleIcon.GetRoleMainData() != null);

                iInstanceCallback(iRoleIcon);

                // Only callbacks for non-null roles decrement, matching how the count was built.
                if (_slotRole != null && --_loadingCount == 0)
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            });
        }

        // Team power is computed from the whole array right away and does not wait for the icon
        // callbacks.
        Layout(eMain.Txt_Power_Value).SetText(BattleValueInterFace.GetRolesPower(iTeamRoleMain).ToString());
    }

    #endregion

    //==========

    protected virtual void OnClickEvent_AutoComposeTeam() { }
    #endregion
    #region Setting_View

    #region Handle init Role List

    //------------

    public List<RoleMain> GetTop5RoleMain(List<RoleMain> iTargetRole)
    {
        // Returns null for null input. Otherwise it sorts by weighted fighting power, highest
        // first, and takes up to ROLE_COUNT_IN_PVE_TEAM roles; with 3 roles and a larger cap, all
        // 3 are returned.
        if (null == iTargetRole)
            return null;

        List<RoleMain> _sortOrder = Singleton<RoleMainModule>.Ins.GetRoleMainOrder_QualificationWeighted(iTargetRole, eSequenceCondition.FightingPower, eSequenceOrder.Down);
        return _sortOrder.GetRange(0, Mathf.Min(_sortOrder.Count, RPS_Const.ROLE_COUNT_IN_PVE_TEAM));
    }
    #endregion
    #endregion
    #region StarLayout_View

    #endregion
    #region Intu_Star_View

    #endregion
    #region Item_Master_View

    #endregion
    #endregion

    public void OnInitialScroll( eEditTeamType iEditType, List<RoleMain> iList_RoleInScroll, Action<MyHeroMember> iAction_ElementUpdate, Action iAction_StartBtnClick, System.Action iFinish)
    {
        // Auto fight is switched off each time the screen is set up.
        Singleton<StageModule>.Ins.SetAutoFightStatus(false);

        m_eEditTeamType = iEditType;
        mStartClick = iAction_StartBtnClick;

        // Everything below waits for the prefab to load, so the controller, role list and start
        // button exist only after this callback.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(TeamEdit_AssetID, delegate(GameObject iGO_Team)
        {
            // The list panel is placed under Root_SubUI_FightRoles, which is the "Fight_team_Root"
            // layout.
            Utility.AddChild(iGO_Team, Layout(eMain.Root_SubUI_FightRoles));

            m_controller_RoleFightingList = iGO_Team.AddComponent<RoleFightingList_SubUI>();
            m_controller_RoleFightingList.SetEvent_ElementIconUpdate(iAction_ElementUpdate);

            m_controller_RoleFightingList.SetTipType(iEditType);
            m_controller_RoleFightingList.SetAutoCompose(this.OnClickEvent_AutoComposeTeam);

            // Needs the controller created just above.
            SetRoleTeamInfo(iList_RoleInScroll);

            // The mode handlers look up buttons through the controller, so this call comes after
            // it exists.
            this.UseNowType();

            if (iFinish != null)
                iFinish();
        });
    }

    /// <summary>
    /// Starts at the top unless the listed tutorial step is active in PVP. In that case the scroll
    /// starts at the tutorial role.
    /// </summary>
    private void SetRoleTeamInfo(List<RoleMain> iList_Roles)
    {
        int _startIndex = -1;

        if (Singleton<TeachingModule>.Ins.GetTeachingStatus() &&
            Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000002 && 
            m_eEditTeamType == eEditTeamType.PVP)
        {
            // The tutorial role ID comes from the other-settings table.
            int _tutorialSID = this.GetOtherSettingValue(eOtherSettings.Tutorial_Use_Role_1);

            for (int i = 0; i < iList_Roles.Count; i++)
            {
                // The loop does not stop at a match, so the last role with that ID sets the start
                // index.
                if (iList_Roles[i].RoleInfoID == _tutorialSID)
                    _startIndex = i;
            }
        }

        m_controller_RoleFightingList.SetInitialLoopScroll(iList_Roles, _startIndex);
    }

    protected void RefillScroll( int iStartIdx = -1)
    {
        m_controller_RoleFightingList.RefillScroll(iStartIdx);
    }

    /// <summary>
    /// Callback runs only when the map system exists and the map data has an asset ID. If that map
    /// is already the current background, it is called at once; otherwise it is called after the
    /// new scene loads and DelayShowEditTeamData finishes.
    /// </summary>
    public void InitMapGo(int iId, eBattleType iBattleType, System.Action iCallBack)
    {
        if (mBattleMapSys)
        {
            mBattleMapSys.SetMapData(iId, iBattleType);
            MapData _mapData = mBattleMapSys.GetMapData();
            if (_mapData != null && !string.IsNullOrEmpty(_mapData.mapAssetID) && _mapData.mapAssetID.Length > 0)
            {
                GameObject _mapGo = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene;
                if (_mapGo.name != _mapData.mapAssetID)
                {
                    Singleton<SceneModule>.Ins.LoadLevel(_mapData.mapAssetID, delegate(GameObject _go)
                    {
                        StartCoroutine(DelayShowEditTeamData(_go, iCallBack));
                    });
                }
                else
                {
                    if (iCallBack != null)
                        iCallBack();
                }
            }
        }
    }

    IEnumerator DelayShowEditTeamData(GameObject iGo, System.Action iCallBack)
    {
        // Waits three frames before swapping the background.
        yield return null;
        yield return null;
        yield return null;

        // With a loaded object, the old background is deleted by name, then the new one is stored
        // and activated. With null, the old one stays and the callback still runs.
        if (iGo != null)
        {
            Singleton<SceneModule>.Ins.DeleteSceneObj(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iGo;
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
        }

        if (iCallBack != null)
            iCallBack();
    }

    //-------

    public void UseNowType()//According to eEditTeamType
    {
        // Chooses the start button for the mode. PVP_DEF, ROLE and WuDouPVP_DEF get no button, and
        // unhandled types only log an error.
        switch (m_eEditTeamType)
        {
            case eEditTeamType.WorldBoss:
                WorldBossType_Handle();
                break;
            case eEditTeamType.Experiment:
                ExperimentType_Handle();
                break;
            case eEditTeamType.PVE:
                PVEType_Handle();
                break;
            case eEditTeamType.Daily:
                DailyType_Handler();
                break;
            case eEditTeamType.PVP_DEF:
            case eEditTeamType.ROLE: 
            case eEditTeamType.WuDouPVP_DEF:
                break;
            case eEditTeamType.PVP:
                PVPType_Handle();
                break;
            case eEditTeamType.WuDouPVP:
                WuDouPVPType_Handle();
                break;
            case eEditTeamType.Activity:
                ActivityType_Handle();
                break;
            case eEditTeamType.Yimo:
                YimoType_Handle();
                break;
            default:
                Debug.LogError("尚未處理到的類型~!! mNowEditType ");
                break;
        }
    }

    void WorldBossType_Handle()
    {
        bool IsUseMoney = false;
        GameObject _btnGO = null;

        // The normal button is used when no extra-buy item exists or attempts remain. For example,
        // with nowTimes 0 and an extra-buy item set, the money button is chosen and shows the item
        // amount.
        if (Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem == null)
            _btnGO = m_controller_RoleFightingList.Find("World_Btn");
        else if (Singleton<WorldBossModule>.Ins.nowTimes > 0)
            _btnGO = m_controller_RoleFightingList.Find("World_Btn");
        else
        {
            _btnGO = m_controller_RoleFightingList.Find("World_Money_Btn");
            IsUseMoney = true;
        }
        
        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);
        _btnGO.SetActive(true);

        if (!IsUseMoney)
        {
            // The normal button shows remaining attempts over the maximum and starts straight
            // away.
            GetGO(_btnGO.transform, "NumText").SetText(GetGameText(eGameText.UIPhrase.Global.fraction, Singleton<WorldBossModule>.Ins.nowTimes.ToString(),
                Singleton<WorldBossModule>.Ins.maxTimes.ToString()));
            _btnGO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
        }
        else
        {
            GetGO(_btnGO.transform, "NumText").SetText(Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount.ToString());
            _btnGO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                //檢查不夠錢購買額外次數
                var n_haveItemAmount = Singleton<ItemModule>.Ins.GetItem(Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.itemID).amount;

                if (n_haveItemAmount < Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount)
                {
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog("",
                        GetGameText(eGameText.DialogSentence.message_something_not_enought, Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.Name),
                        null);
                }
                else
                {
                    var n_message = GetGameText(eGameText.DialogSentence.message_content_resetWBCount,
                        Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.Name, Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount.ToString());

                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(GetGameText(eGameText.DialogSentence.message_title_resetWBCount),
                        n_message,
                        Singleton<WorldBossModule>.Ins.ExtraBuyNeedItem.amount, () =>
                        {
                            // Shows loading, then sends the purchase request with
                            // ExecuteStartClick as its completion action, so the battle starts
                            // after the purchase.
                            Singleton<LoadingViewModule>.Ins.Loading(true, false);
                            Singleton<WorldBossModule>.Ins.SyncBuyExtraCountPacket(ExecuteStartClick);
                        }, ()=>{ });
                }

            };
        }
        // InputID is set on whichever button was chosen.
        if (_btnGO.GetComponent<BtnClickEvent>() != null)
            _btnGO.GetComponent<BtnClickEvent>().InputID = "26_09";

        GameObject _team = m_controller_RoleFightingList.Find("World_PageGruop");
        _team.SetActive(true);

        // Finds page toggles under "World_PageGruop" by the enum's names. Index 0 is wired as
        // Friend and index 1 as My.
        TeamPage = GetGOs(_team.transform, Utility.EnumToStrArray<eEditTeam>());

        TeamPage[0].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eEditTeam>(eEditTeam.Btn_Friend, this.WorldBossTeamPageClick);
        TeamPage[1].GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eEditTeam>(eEditTeam.Btn_My, this.WorldBossTeamPageClick);
    }

    void ExperimentType_Handle()
    {
        // The Experiment mode shows the experiment button and starts directly.
        GameObject _btnGO = m_controller_RoleFightingList.Find("Experiment_Btn");
        _btnGO.SetActive(true);

        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Experiment.EXPERIMENT_START);

        var _btn = _btnGO.GetorAddComponent<BtnClickEvent>();
        _btn.OnBtnClickCall = ExecuteStartClick;
        _btn.InputID = "26_07";
    }

    void PVEType_Handle()
    {
        // The PVE mode shows the current section's energy cost on the button.
        GameObject _btnGO = m_controller_RoleFightingList.Find("PVE_Btn");
        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);

        _btnGO.SetActive(true);

        GameObject _numText = GetGO(_btnGO.transform, "NumText");
        _numText.GetComponent<Text>().text = Singleton<StageModule>.Ins.nowSection.energyCost.ToString();

        var _btn = _btnGO.GetorAddComponent<BtnClickEvent>();
        _btn.OnBtnClickCall = ExecuteStartClick;

        _btn.InputID = "26_01";
    }

    private void ActivityType_Handle()
    {
        GameObject _btnGO = m_controller_RoleFightingList.Find("PVE_Btn");
        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);
        _btnGO.SetActive(true);

        // Activity and Daily read their cost from the special-section data for the current
        // section.
        SpecialSectionData _spCost = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(
            Singleton<StageModule>.Ins.nowSection.sectionID);

        GetGO(_btnGO.transform, "NumText").SetText(_spCost.energyCost.ToString());

        GameObject _energy = GetGO(_btnGO.transform, "UiIconRoot");
        GameObject _energyTemp = GetGO(_energy.transform, "Item_003_Ui");

        if (_energy != null)
        {
            // An item requirement of -1 hides the energy icon. The one listed ID shows the
            // existing "Item_003_Ui" child, and any other item builds its UI asset, falling back
            // to the icon asset when uiAssetID is "-1".
            if (_spCost.energyItemRequir == -1)
            {
                _energy.SetActive(false);
            }
            else if (_spCost.energyItemRequir == 200000002)
            {
                _energy.SetActive(true);
                if (_energyTemp != null){ _energyTemp.SetActive(true); }
            }
            else
            {
                _energy.SetActive(true);
                if (_energyTemp != null){ _energyTemp.SetActive(false); }
                Item _item = Singleton<ItemModule>.Ins.GetItem(_spCost.energyItemRequir);
                string _itemBG = _item.ItemDataSetting.uiAssetID;
                if (_itemBG == "-1") { _itemBG = _item.ItemDataSetting.iconAssetID; }

                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_itemBG, delegate(GameObject _obj)
                {
                    Utility.AddChild(_obj, _energy);
                });
            }
        }

        // When auto fight is pending, a click shows a hint instead of starting the battle.
        _btnGO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        { 
            if (Singleton<StageModule>.Ins.IsNeedAutoFight)
            {
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_autobattle_tip));
            }
            else
            {
                ExecuteStartClick(); 
            }
        };
    }

    /// <summary>
    /// Same button as PVE, but NumText shows sweepRequireItemAmount rather than energyCost.
    /// </summary>
    private void DailyType_Handler()
    {
        GameObject _btnGO = m_controller_RoleFightingList.Find("PVE_Btn");
        _btnGO.SetActive(true);
        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);

        SpecialSectionData _spCost = Singleton<StageModule>.Ins.GetSpecialSectionBySectionID(
            Singleton<StageModule>.Ins.nowSection.sectionID);

        // The icon follows the same -1 check as Activity. Any other item loads its UI asset, or
        // its icon asset when uiAssetID is "-1".
        GameObject _energy = GetGO(_btnGO.transform, "UiIconRoot");
        if (_energy != null)
        {
            if (_spCost.energyItemRequir == -1)
            {
                _energy.SetActive(false);
            }
            else
            {
                _energy.SetActive(true);
                Item _item = Singleton<ItemModule>.Ins.GetItem(_spCost.energyItemRequir);

                string _itemBG = _item.ItemDataSetting.uiAssetID;
                if (_itemBG == "-1") { _itemBG = _item.ItemDataSetting.iconAssetID; }

                Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_itemBG, delegate(GameObject _obj)
                {
                    Utility.AddChild_OnlyMe(_obj, _energy);
                });
            }
        }

        GetGO(_btnGO.transform, "NumText").SetText(_spCost.sweepRequireItemAmount.ToString());

        var _btn = _btnGO.GetorAddComponent<BtnClickEvent>();
        _btn.OnBtnClickCall = ExecuteStartClick;
    }

    /// <summary>
    /// The Yimo mode reuses the experiment button with the battle-start text.
    /// </summary>
    private void YimoType_Handle()
    {
        GameObject _btnGO = m_controller_RoleFightingList.Find("Experiment_Btn");
        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);
        _btnGO.SetActive(true);

        _btnGO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
    }

    void PVPType_Handle()
    {
        GameObject _btnGO = null;
        int _needMoney = -1;

        // When more attempts must be bought, the money button is used and shows the required
        // amount. Both buttons start the battle through ExecuteStartClick.
        if (Singleton<PvPNetWorkModule>.Ins.IsNeedBuyCountToStartFight(out _needMoney))
        {
            _btnGO = m_controller_RoleFightingList.Find("PVP_Money_Btn");
            Text _num = GetGO(_btnGO.transform, "NumText").GetComponent<Text>();
            _num.text = _needMoney.ToString();
        }
        else
        {
            _btnGO = m_controller_RoleFightingList.Find("PVP_Btn");
        }

        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);
        _btnGO.SetActive(true);
        _btnGO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;

        _btnGO.GetComponent<BtnClickEvent>().InputID = "26_08";
    }

    private void WuDouPVPType_Handle()
    {
        GameObject _btnGO = null;
        int _needMoney = -1;

        // Same choice as PVPType_Handle, but it asks the WuDou module and sets no InputID.
        if (Singleton<WuDouPvPNetWorkModule>.Ins.IsNeedBuyCountToStartFight(out _needMoney))
        {
            _btnGO = m_controller_RoleFightingList.Find("PVP_Money_Btn");
            Text _num = GetGO(_btnGO.transform, "NumText").GetComponent<Text>();
            _num.text = _needMoney.ToString();
        }
        else
        {
            _btnGO = m_controller_RoleFightingList.Find("PVP_Btn");
        }

        GetGO(_btnGO.transform, "StartText").SetText(eGameText.UIPhrase.Yimo.battle_start);
        _btnGO.SetActive(true);
        _btnGO.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = ExecuteStartClick;
    }
}

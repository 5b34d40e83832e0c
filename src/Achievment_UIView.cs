/*
 * Builds the achievement screen from the player's achievement records. Awake wraps each record as
 * an Achieve, buckets it by category into AchieveGroup objects that share one group setting, and
 * sorts groups by group ID and their achievements by sub ID. Start then fills the category list;
 * the element for the default category is marked selected and its groups are pushed to the group
 * list. Category clicks arrive through a static callback that swaps the selected element and group
 * list, while each group element can expand to list its own achievements.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using com.teldatia.game.protobuf;

/// <summary>
/// 這是分布在格柵布局上的UIView
/// </summary>
public class Achievment_UIView : MainUIBase
{
    #region Enum

    /// <summary>
    /// Indexes into m_layout_MainGOs, so the order must match the names passed to GetGOs in Awake,
    /// e.g. Root_Content_Achieve is content_Achieve and Elmt_Variety is contentCopy_Variety.
    /// </summary>
    private enum eMain
    {
        Root_Content_Achieve,
        Root_Content_Variety,
        Elmt_Achieve,
        Elmt_Variety
    }


    #endregion


    #region Property
    /// <summary>
    /// Category ID whose list element is marked selected and has its groups shown when the category
    /// list is first filled.
    /// </summary>
    private const int DEFAULT_ACHIEVEMENTGROUP = 247000001;
    #endregion



    #region Var

    private GameObject[] m_layout_MainGOs;
    private LayoutElmtCtrler<AchievementCategoryData> m_elmtCtrler_Variety;
    private LayoutElmtCtrler<AchieveGroup> m_elmtCtrler_AchieveGroup;
    /// <summary>
    /// Maps category data to its achievement groups and is filled in Awake; a lookup for an absent
    /// category adds an empty list instead of failing.
    /// </summary>
    private Dictionary<AchievementCategoryData, List<AchieveGroup>> m_dic_AchieveCategory;

    /// <summary>
    /// Currently selected category element, set while the default category is laid out and replaced
    /// each time another category is clicked.
    /// </summary>
    Element_AchieveVariety m_lastClickElmt;
    #endregion


    #region Implement MainUIBase
    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    void OnCloseSetting()
    {
    }

    /// <summary>
    /// Runs the dismiss routine and destroys this view only in its completion callback, unlike
    /// OnDirectlyCloseThisUI which destroys it at once.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        UnityEngine.Object.Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {

    }
    #endregion


    #region Method

    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }

    void Awake()
    {
        //先取得root，再交由layoutCtrler管理
        m_layout_MainGOs = GetGOs("content_Achieve", "content_Variety", "contentCopy_Achieve", "contentCopy_Variety");

        //從root中找取elmenet的prefeb
        m_dic_AchieveCategory = new Dictionary<AchievementCategoryData, List<AchieveGroup>>();

        // Category elements are filled by OnUpdate_ElmtAchieveVariety and group elements by
        // OnUpdate_ElmtAchieve.
        m_elmtCtrler_Variety = new LayoutElmtCtrler<AchievementCategoryData>(Layout(eMain.Root_Content_Variety),
                                                                        Layout(eMain.Elmt_Variety),
                                                                        OnUpdate_ElmtAchieveVariety);
        m_elmtCtrler_AchieveGroup = new LayoutElmtCtrler<AchieveGroup>(Layout(eMain.Root_Content_Achieve),
                                                                        Layout(eMain.Elmt_Achieve),
                                                                        OnUpdate_ElmtAchieve);
        m_elmtCtrler_Variety.AddCompentToElementToDisable<Element_AchieveVariety>();
        m_elmtCtrler_AchieveGroup.AddCompentToElementToDisable<Element_AchieveGroup>();

        // The click action is static and shared by every category element, so it is set once here;
        // another call to SetClickAction replaces it for all of them.
        Element_AchieveVariety.SetClickAction(OnClick_SwitchVariety);

        // The return button leaves through OnClick_LeaveAchievment, which follows the same path as
        // the Escape key.
        ReturnBtnScript returnBtn_Script = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        returnBtn_Script.SetReturnBtnTitleName(eSystemIDData.Achievement);
        returnBtn_Script.AddReturnBtnCloseEvent(OnClick_LeaveAchievment);

        CreateHomeButton_AndAutoAddParent();

        // Grouping must finish here, before Start fills the category list, because laying out the
        // default category reads its groups from the dictionary.
        SetAchieveCategoryToDic();
    }

    void Start()
    {

        // Passes every configured category, not only those the player has records in; a category
        // without achievements yields an empty group list when shown.
        m_elmtCtrler_Variety.SetDateToElement(Singleton<SettingsModule>.Ins.GetSettingsData<AchievementCategoryData>());
        UIInitEnd();
    }

    void SetLastClickVarietyUI(Element_AchieveVariety iElmt_AchieveVariety)
    {
        m_lastClickElmt = iElmt_AchieveVariety;
    }

    /// <summary>
    /// 因為目前成就分類跟子區分都是使用類別為主，組別為副
    /// </summary>
    void SetAchieveCategoryToDic()
    {
        List<AchievementClass> list_achieveClass = Singleton<PlayerModule>.Ins.AchievementClass;
        Achieve achieve;
        foreach (AchievementClass achieveClass in list_achieveClass)
        {
            // Uses the implicit conversion defined on Achieve, which looks up the settings row for
            // the record.
            achieve = achieveClass;
            List<AchieveGroup> list_AchieveGroup = GetListAchieveGroup_FromDicBy(achieve.GroupSetting.categoryID);
            bool isFindBelongGroup = false;
            // Adds the achievement to the group with the same group setting; a new group is made
            // only when none matches, so each setting appears once per list. Example: A and B in
            // group g1 and C in g2, all in one category, give [g1 {A, B}, g2 {C}].
            foreach (AchieveGroup achieveGroup in list_AchieveGroup)
            {
                if (achieveGroup.IsBelongWith(achieve))
                {
                    isFindBelongGroup = true;
                    achieveGroup.AddAchieve(achieve);
                }
            }
            if (!isFindBelongGroup)
            {
                list_AchieveGroup.Add(CreateAchieveGroup(achieve));
            }
        }
        // Groups sort by group ID and achievements inside a group by sub ID, through the
        // IComparable implementations of AchieveGroup and Achieve.
        foreach (List<AchieveGroup> list_AchieveGroup in m_dic_AchieveCategory.Values)
        {
            list_AchieveGroup.Sort();
            foreach (AchieveGroup iAchieveGroup in list_AchieveGroup)
            {
                iAchieveGroup.Sort();
            }
        }
    }

    void OnUpdate_ElmtAchieveVariety(GameObject iElmtGO, AchievementCategoryData iCategorySetting)
    {
        Element_AchieveVariety iElmt_AchieveVariety = iElmtGO.GetComponent<Element_AchieveVariety>();
        iElmt_AchieveVariety.SetAchievementCategoryData(iCategorySetting);
        iElmt_AchieveVariety.OnSettingLayout();

        // Only the default category is preselected: it becomes the last clicked element and its
        // groups fill the group list.
        if (iCategorySetting.categoryID == DEFAULT_ACHIEVEMENTGROUP)
        {
            iElmt_AchieveVariety.OnState();
            SetLastClickVarietyUI(iElmt_AchieveVariety);
            m_elmtCtrler_AchieveGroup.SetDateToElement(GetListAchieveGroup_FromDicBy(iCategorySetting));
        }
    }

    void OnUpdate_ElmtAchieve(GameObject iElmtGO, AchieveGroup iAchieveGroup)
    {
        if (iElmtGO.activeSelf == false)
        {
            iElmtGO.SetActive(true);
        }
        Element_AchieveGroup iElmt_AchieveGroup = iElmtGO.GetComponent<Element_AchieveGroup>();
        iElmt_AchieveGroup.SetAchieveGroup(iAchieveGroup);
        iElmt_AchieveGroup.OnSettingLayout();
    }

    void OnClick_SwitchVariety(Element_AchieveVariety iElmt_AchieveVariety)
    {
        PlaySE("03_SwitchPage");
        // The sound plays even on a repeated click, but reselecting the current category returns
        // before the group list is rebuilt.
        if (m_lastClickElmt == iElmt_AchieveVariety)
        {
            return;
        }

        // Clears the highlight on the old selection before highlighting the new one, so only one
        // category shows as selected.
        m_lastClickElmt.OffState();
        SetLastClickVarietyUI(iElmt_AchieveVariety);
        iElmt_AchieveVariety.OnState();
        m_elmtCtrler_AchieveGroup.SetDateToElement(GetListAchieveGroup_FromDicBy(iElmt_AchieveVariety.GategorySetting));

    }

    void OnClick_LeaveAchievment()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    AchieveGroup CreateAchieveGroup(Achieve iAchieve)
    {
        return new AchieveGroup(iAchieve);
    }

    List<AchieveGroup> CreateList_AchieveGroup()
    {
        // Initial capacity only; the list grows as groups are added.
        return new List<AchieveGroup>(10);
    }

    /// <summary>
    /// Lazily creates and stores an empty list, so every caller gets a list it can add to and that
    /// list is the one kept in the dictionary.
    /// </summary>
    List<AchieveGroup> GetListAchieveGroup_FromDicBy(AchievementCategoryData iCategoryData)
    {
        List<AchieveGroup> list_AchieveGroup = null;
        if (m_dic_AchieveCategory.TryGetValue(iCategoryData, out list_AchieveGroup) == false)
        {
            list_AchieveGroup = CreateList_AchieveGroup();
            m_dic_AchieveCategory.Add(iCategoryData, list_AchieveGroup);
        }

        return list_AchieveGroup;
    }
    #endregion


    #region Element
    public class Element_AchieveVariety : SubUIBase
    {
        #region delegate
        static Action<Element_AchieveVariety> m_stc_clickAction;    //靜態化就好，因為其他成就也是用一樣的方式，也就是不用每個元件甲都產生一堆
        #endregion

        #region Var

        GameObject m_group_OnSelected;
        GameObject m_varietyTxtGo;
        #endregion


        #region Var_Data
        AchievementCategoryData m_categorySetting;
        #endregion


        #region Implement SubUiBase
        void Awake()
        {
            m_group_OnSelected = GetGO("Checkmark");
            m_varietyTxtGo = GetGO("Text");
            GameObject iBtnGo = GetGO("Background");
            // Clicks on the Background child play a sound and pass this element to the shared
            // static action.
            BtnClickEvent iClickEvent = iBtnGo.GetorAddComponent<BtnClickEvent>();
            iClickEvent.OnBtnClickCall = OnClick_ReviewAchievement;
        }
        #endregion

        #region Method
        void OnClick_ReviewAchievement()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            // SetClickAction must have been called before any click reaches this line.
            m_stc_clickAction(this);
        }

        /// <summary>
        /// 設定為開啟的組態
        /// </summary>
        public void OnState()
        {
            m_group_OnSelected.SetActive(true);
        }

        /// <summary>
        /// 設定成關閉的組態
        /// </summary>
        public void OffState()
        {
            m_group_OnSelected.SetActive(false);
        }

        public void SetAchievementCategoryData(AchievementCategoryData iCategorySetting)
        {
            m_categorySetting = iCategorySetting;
        }

        public void OnSettingLayout()
        {
            if (gameObject.activeSelf == false)
            {
                gameObject.SetActive(true);
            }
            m_varietyTxtGo.SetText(m_categorySetting.categoryName);
        }

        public AchievementCategoryData GategorySetting
        {
            get { return m_categorySetting; }
        }
        #endregion

        #region Static_Method
        public static void SetClickAction(System.Action<Element_AchieveVariety> iClickAction)
        {
            m_stc_clickAction = iClickAction;
        }
        #endregion
    }


    /// <summary>
    /// 主要是以明細為主，所以必須記住明細的佈局。
    /// </summary>
    public class Element_AchieveGroup : SubUIBase
    {
        #region Enum
        /// <summary>
        /// Order must match the child names passed to GetGOs in Awake, e.g. Root_AchieveBadge is
        /// Icon_Badge_Root and Txt_Detail is Text_detail.
        /// </summary>
        private enum eMain
        {
            Click_ReviewDetail,
            Root_AchieveBadge,
            UI_ProgressingRate,
            UI_Completed,
            Txt_AchieveName,
            Txt_Description,
            Txt_ProgressCount,
            Txt_Detail,
        }
        #endregion


        #region Var
        GameObject[] m_layout_MainGOs;
        LayoutElmtCtrler<Achieve> m_elmtCtrler_Achieve;
        GameObject m_root_Acheive;
        #endregion

        Achievment_UIView.AchieveGroup m_achieveGroup;

        #region Implement SubUiBase
        GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }

        void Awake()
        {
            // gos[0] is the row's main layout, gos[1] the detail panel that holds achievement
            // rows, and gos[2] the row template used by the achievement controller.
            GameObject[] gos = GetGOs("Main", "detail_Content", "Detail_Copy");

            m_layout_MainGOs = GetGOs(gos[0].transform, "Btn_detail", "Icon_Badge_Root", "Bar", "Recieved", "Text_titlemission", "Text_mission", "Text_number", "Text_detail");
            m_root_Acheive = gos[1];
            m_elmtCtrler_Achieve = new LayoutElmtCtrler<Achieve>(gos[1], gos[2], OnElementUpdate_Achieve);
            m_elmtCtrler_Achieve.AddCompentToElementToDisable<Element_Achieve>();
            Layout(eMain.Click_ReviewDetail).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReviewDetail;
            // The detail panel starts collapsed.
            m_root_Acheive.SetActive(false);
        }
        #endregion

        #region Method
        void OnClick_ReviewDetail()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            // Toggles the panel; opening refills the achievement rows from the group and relabels
            // the button with the close text, while closing restores the content label.
            m_root_Acheive.SetActive(!m_root_Acheive.activeSelf);
            if (m_root_Acheive.activeSelf)
            {
                Layout(eMain.Txt_Detail).SetText(eGameText.UIPhrase.Global.close);
                m_elmtCtrler_Achieve.SetDateToElement(m_achieveGroup.GetList_Achieve());
            }
            else
            {
                Layout(eMain.Txt_Detail).SetText(eGameText.UIPhrase.AchievmentMedal.content);
            }
        }

        void OnElementUpdate_Achieve(GameObject iGo, Achieve iAchieve)
        {
            if (iGo.activeSelf == false)
            {
                iGo.SetActive(true);
            }
            iGo.GetComponent<Element_Achieve>().OnSettingLayout(iAchieve);
        }

        public void SetAchieveGroup(AchieveGroup iAchieveGroup)
        {
            m_achieveGroup = iAchieveGroup;
        }

        public void OnSettingLayout()
        {
            // Collapses the detail panel on every refill, so an element given a new group never
            // shows the previous group's achievements.
            m_root_Acheive.SetActive(false);
            Layout(eMain.Txt_Detail).SetText(eGameText.UIPhrase.AchievmentMedal.content);
            Layout(eMain.Txt_AchieveName).SetText(m_achieveGroup.Name);
            Layout(eMain.Txt_Description).SetText(m_achieveGroup.Description);
            Layout(eMain.Root_AchieveBadge).GetorAddComponent<SimpleIcon>().SetIcon(m_achieveGroup.Icon_Medal);
            Layout(eMain.UI_Completed).SetActive(m_achieveGroup.IsCompleted());

            Layout(eMain.Txt_ProgressCount).SetText(GetGameText(eGameText.UIPhrase.Global.fraction, m_achieveGroup.GetCompletedCount(), m_achieveGroup.GetAchieveCount()));
            // Fill is completed over total, e.g. 2 of 5 gives 0.4; the total is at least 1 because
            // every group is constructed with one achievement.
            SetImageFillment(Layout(eMain.UI_ProgressingRate).GetComponent<Image>(), (float)m_achieveGroup.GetCompletedCount() / m_achieveGroup.GetAchieveCount());
        }
        #endregion
    }

    public class Element_Achieve : SubUIBase
    {
        #region Enum
        enum eMain
        {
            Click_GoTo,
            Root_RewardIcon,
            UI_ProgressingRate,
            UI_Completed,
            Txt_AchieveName,
            Txt_Description,
            Txt_ProgressCount
        }
        #endregion



        #region Var
        GameObject[] m_layout_MainGOs;
        #endregion


        Achievment_UIView.Achieve m_achieve;

        #region Implement SubUiBase
        GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGOs[(int)ieMain];
        }

        void Awake()
        {
            m_layout_MainGOs = GetGOs("Btn_goto",
                                          "ProductIcon_Root",
                                          "Bar",
                                          "Recieved",
                                          "Text_titlemission",
                                          "Text_mission",
                                          "Text_number");
            // The go-to button is hidden for every achievement row.
            Layout(eMain.Click_GoTo).SetActive(false);
        }
        #endregion

        #region Method
        public void OnSettingLayout(Achievment_UIView.Achieve iAchieve)
        {
            // Does nothing when the row already holds this same Achieve instance, so refills with
            // unchanged data leave the row and its reward icon as they are.
            if (m_achieve != iAchieve)
            {
                m_achieve = iAchieve;
                Layout(eMain.UI_Completed).SetActive(iAchieve.IsCompleted());
                Layout(eMain.Txt_AchieveName).SetText(iAchieve.Name);
                Layout(eMain.Txt_Description).SetText(iAchieve.Description);
                Layout(eMain.Txt_ProgressCount).SetText(GetGameText(eGameText.UIPhrase.Global.fraction, iAchieve.GetCompleteTimes(), iAchieve.GetAchieveCount()));
                // Same fraction as the group row, e.g. 3 completions toward a count of 10 gives
                // 0.3.
                SetImageFillment(Layout(eMain.UI_ProgressingRate).GetComponent<Image>(), (float)iAchieve.GetCompleteTimes() / iAchieve.GetAchieveCount());

                Item _reward = iAchieve.GetAchieveReward();
                GameObject iGo = Layout(eMain.Root_RewardIcon);
                CacheItemIcon_SubUI cacheItemIcon = iGo.GetorAddComponent<CacheItemIcon_SubUI>();
                // The callback sets the amount shown on the icon once the item has been set.
                cacheItemIcon.SetItem(_reward, (iIcon) =>
                {
                    iIcon.SetNum(_reward.amount);
                });
            }
        }
        #endregion
    }
    #endregion


    #region ModuleSub

    /// <summary>
    /// Holds the achievements of one category that share one group setting, together with a running
    /// count of completed ones.
    /// </summary>
    public class AchieveGroup : IComparable<AchieveGroup>
    {
        public AchieveGroup(Achieve iAchieve)
        {
            m_groupSetting = iAchieve.GroupSetting;
            m_list_Achieve = new List<Achieve>(6);
            AddAchieve(iAchieve);
        }

        #region Implement IComparable<Achievment_UIView.AchieveGroup>
        /// <summary>
        /// Orders groups by group ID for the list sort in SetAchieveCategoryToDic.
        /// </summary>
        public int CompareTo(AchieveGroup iAchieveGroup)
        {
            return m_groupSetting.groupID.CompareTo(iAchieveGroup.m_groupSetting.groupID);
        }
        #endregion


        /// <summary>
        /// The completed count is taken when an achievement is added, so it reflects the
        /// achievement's state at that moment.
        /// </summary>
        public void AddAchieve(Achieve iAchieve)
        {
            if (iAchieve.IsCompleted())
            {
                m_completeCount++;
            }

            m_list_Achieve.Add(iAchieve);
        }

        public void Sort()
        {
            m_list_Achieve.Sort();
        }

        public string Name
        {
            get
            {
                return m_groupSetting.name;
            }
        }

        public string Description
        {
            get
            {
                return m_groupSetting.depiction;
            }
        }

        public string Icon_Medal
        {
            get
            {
                return m_groupSetting.medalID.iconName;
            }
        }

        public int GetAchieveCount()
        {
            return m_list_Achieve.Count;
        }

        public int GetCompletedCount()
        {
            return m_completeCount;
        }

        public bool IsCompleted()
        {

            // A group is complete when every added achievement was complete, e.g. 3 of 3.
            return GetAchieveCount() == m_completeCount;
        }

        public bool IsBelongWith(Achieve iAchieve)
        {
            // Compares group settings with ==, which is how SetAchieveCategoryToDic decides group
            // membership.
            return (m_groupSetting == iAchieve.GroupSetting);
        }

        public List<Achieve> GetList_Achieve()
        {
            return m_list_Achieve;
        }

        public AchievementCategoryData CategorySetting
        {
            get { return m_groupSetting.categoryID; }
        }

        #region Var
        List<Achieve> m_list_Achieve;

        AchievementGroupData m_groupSetting;
        int m_completeCount;

        #endregion

    }

    /// <summary>
    /// Wraps one player achievement record with its settings row; built only through the implicit
    /// conversion, since the constructor is private.
    /// </summary>
    public class Achieve : IComparable<Achieve>
    {
        Achieve(AchievementClass iAchievementClass)
        {
            // Looks up the settings row whose subID equals the record's achiID, and keeps
            // achiStatus as the number of completions.
            m_achieve = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<AchievementData>(ExcelEnum.AchievementData.subID, iAchievementClass.achiID);
            m_completeTimes = iAchievementClass.achiStatus;
        }

        #region Implement IComparable<Achievment_UIView.Achieve>
        /// <summary>
        /// Orders achievements by settings subID for AchieveGroup.Sort.
        /// </summary>
        public int CompareTo(Achieve iAchieve)
        {
            return m_achieve.subID.CompareTo(iAchieve.m_achieve.subID);
        }
        #endregion



        public string Name
        {
            get
            {
                // The name comes from the group setting, so every achievement in a group shows the
                // group's name.
                return GroupSetting.name;
            }
        }

        public string Description
        {
            get
            {
                // The settings text is a format string whose {0} is replaced with the target
                // count.
                return string.Format(m_achieve.depiction, GetAchieveCount());
            }
        }

        public int GetAchieveCount()
        {
            return m_achieve.count;
        }

        public int GetCompleteTimes()
        {
            return m_completeTimes;
        }

        public bool IsCompleted()
        {

            // Complete only when completions equal the target exactly.
            return (m_completeTimes == GetAchieveCount());
        }

        public Item GetAchieveReward()
        {
            // Creates a new Item on each call from the reward item ID and count in the settings.
            return new Item(m_achieve.rewardItemID.itemID, m_achieve.rewardItemCount);
        }
        public AchievementGroupData GroupSetting
        {
            //API的值，永遠不會是null，所以可以不用考慮到抓到null的狀況
            get { return m_achieve.groupID; }
        }


        #region Var
        AchievementData m_achieve;
        int m_completeTimes;

        #endregion


        #region Static_OP Method
        /// <summary>
        /// Lets SetAchieveCategoryToDic assign an AchievementClass directly to an Achieve variable.
        /// </summary>
        public static implicit operator Achieve(AchievementClass iAchievementClass)
        {
            return new Achieve(iAchievementClass);
        }
        #endregion

    }

    #endregion

}

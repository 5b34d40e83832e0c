/*
 * Builds the role library screen and fills it from server activity data. Awake maps named child
 * objects into an array indexed by eMain, reads the star and power record types, and sets up the
 * role scroll, the reward window, the return and home buttons, the element buttons and the reward
 * buttons. Start shows the current values, then requests the library's activity data; the callback
 * groups the listed roles by element, sorts each group, sets the star total and bar, selects the
 * first element button and calls UIInitEnd. Element buttons then switch which group the role
 * scroll shows, and the reward buttons open Window_Reward with the matching record type.
 */
using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// role Library_main.
/// </summary>
public partial class RoleLibrary_Main : MainUIBase
{
    /// <summary>
    /// Indexed by eMain value through Layout, so position matters: eMain.Click_Reward_Star is 7 and
    /// picks "Btn_Star", the eighth name passed to GetGOs in Awake.
    /// </summary>
    private GameObject[]            m_layout_MainGOs;
    private RoleMainModule          m_roleModule;
    private RoleLibraryNetWorkModule m_libraryNet;

    private LoopVerticalScrollRect  m_loop_RoleScroll;
    private Window_Reward           m_window_RequestReward;
    /// <summary>
    /// Member order is the index into m_layout_MainGOs; a new member needs its name inserted at the
    /// same position in Awake's GetGOs call (20 names for 20 members now).
    /// </summary>
    private enum eMain
    {
        Click_Wind,
        Click_Earth,
        Click_Water,
        Click_Fire,
        Click_Holy,
        Click_Dark,
        Click_None,

        Click_Reward_Star,
        Click_Reward_Power,
        Window_Reward,
        Scroll_RoleLayout,
        Scroll_TypeLayout,
        Elmt_RoleUI,

        UI_Bar_AccumulateStar,
        Txt_StarTitle,
        Txt_Tip_AccumulateStar,
        Txt_CurrentStar,
        Txt_TotalStar,

        Txt_PowerTile,
        Txt_PowerValue,
    }
    private GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGOs[(int)ieMain];
    }
    private void Awake()
    {
        m_layout_MainGOs = GetGOs(
            "Btn_Wind",
            "Btn_Stone",
            "Btn_Water",
            "Btn_Fire",
            "Btn_Light",
            "Btn_Dark",
            "Btn_00",

            "Btn_Star",
            "Btn_Power",
            "Window",
            "Role_Mask",
            "Type_Mask",

            "contentCopy",

            "Bar_Star",
            "StarTitle_Text",
            "Tip_Text_Star",
            "NumberLText",
            "NumberRText",
            
            "PowerTitle_Text",
            "Power_Text"
        );
        m_roleModule = Singleton<RoleMainModule>.Ins;
        m_libraryNet = Singleton<RoleLibraryNetWorkModule>.Ins;
        m_recordType_Star   = m_libraryNet.ToRecrodType_Star();
        m_recordType_Power  = m_libraryNet.ToRecrodType_Power();

        // The loop scroll gets the hidden Elmt_RoleUI object as its cell template and calls
        // OnScrllUpdate_ElementRoleUI with each visible index.
        m_loop_RoleScroll = Layout(eMain.Scroll_RoleLayout).AddComponent<LoopVerticalScrollRect>()
            .InitLoopScrollRect(Layout(eMain.Elmt_RoleUI), OnScrllUpdate_ElementRoleUI);
        m_window_RequestReward = Layout(eMain.Window_Reward).AddComponent<Window_Reward>();

        var returnBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        returnBtn.SetInfoBtnStatus(true);
        returnBtn.SetReturnBtnTitleName(Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.RoleLibrary));
        returnBtn.AddReturnBtnCloseEvent(OnClick_ReturnToHomePage);
        returnBtn.AddInfoBtnEvent(OnClick_IntoSystemTutorial);
        returnBtn.SetInfoBtnStatus(false);

        CreateHomeButton_AndAutoAddParent();

        // The click event is static on ElementTypeBtn, so this single assignment serves every
        // element button, including those created on the next lines.
        ElementTypeBtn.SetClickEvent(OnClick_SwitchElementType);
        OnInitialElementTypeBtn(eMain.Click_Fire, eGameText.UIPhrase.ElementEffectUI.fire);
        OnInitialElementTypeBtn(eMain.Click_Earth, eGameText.UIPhrase.ElementEffectUI.earth);
        OnInitialElementTypeBtn(eMain.Click_Wind, eGameText.UIPhrase.ElementEffectUI.wind);
        OnInitialElementTypeBtn(eMain.Click_Water, eGameText.UIPhrase.ElementEffectUI.water);
        OnInitialElementTypeBtn(eMain.Click_Holy, eGameText.UIPhrase.ElementEffectUI.holy);
        OnInitialElementTypeBtn(eMain.Click_Dark, eGameText.UIPhrase.ElementEffectUI.dark);
        OnInitialElementTypeBtn(eMain.Click_None, eGameText.UIPhrase.ElementEffectUI.none);

        SetClickComponent(eMain.Click_Reward_Star, OnClick_IntoAccumulateStarReward);
        SetClickComponent(eMain.Click_Reward_Power, OnClick_IntoAccumulatePowerReward);


        // The window needs this reference to call back into OnUpdateRedDot once no rewards remain.
        m_window_RequestReward.SetUnderWhichMainUI(this);
        Layout(eMain.Elmt_RoleUI).SetActive(false);
        Layout(eMain.Elmt_RoleUI).AddComponent<Element_RoleUI>();
    }

    private LibraryType m_recordType_Star;
    private LibraryType m_recordType_Power;

    /// <summary>
    /// Created only inside Start's request callback, so it is null until the server answers;
    /// OnRefillCell relies on it being set.
    /// </summary>
    Dictionary<eAttributes, List<RoleMain>> m_dic_AllRoleClassByElementType;

    /// <summary>
    /// Assigned by OnRefillCell's TryGetValue; becomes null when the selected element has no roles.
    /// </summary>
    List<RoleMain> m_list_ReviewRoleByElement;

    private ElementTypeBtn m_current_ReviewElement;

    private void Start()
    {
        // These current values are shown at once; the titles, total and bar wait for the request
        // below.
        ExtendFunction.SetText(Layout(eMain.Txt_PowerValue), m_recordType_Power.CurrentValue.ToString());
        ExtendFunction.SetText(Layout(eMain.Txt_CurrentStar), m_recordType_Star.CurrentValue.ToString());

        OnUpdateRedDot();

        // All list building happens in this callback, and UIInitEnd is only called from it.
        Singleton<ActivityModule>.Ins.RequestGetActivityIntervalDataPacket(
            Singleton<ActivityModule>.Ins.GetSettingTypeID("RoleLibraryData"),
            (iRes) =>
            {
                ExtendFunction.SetText(Layout(eMain.Txt_StarTitle), eGameText.UIPhrase.RoleLibraryUI.accumulate_star);
                ExtendFunction.SetText(Layout(eMain.Txt_PowerTile), eGameText.UIPhrase.RoleLibraryUI.accumulate_power);
                ExtendFunction.SetText(Layout(eMain.Txt_Tip_AccumulateStar), eGameText.UIPhrase.RoleLibraryUI.tip_accumulate_star_1);

                ExtendFunction.SetText(
                        GetGO(Layout(eMain.Click_Reward_Star).transform, "Text"),
                        eGameText.UIPhrase.RoleLibraryUI.reward_star);
                ExtendFunction.SetText(
                        GetGO(Layout(eMain.Click_Reward_Power).transform, "Text"),
                        eGameText.UIPhrase.RoleLibraryUI.reward_power);

                // A new dictionary on each response, so a repeated response rebuilds the groups
                // rather than adding to them.
                m_dic_AllRoleClassByElementType = new Dictionary<eAttributes, List<RoleMain>>();
                List<RoleInfoData> roleInfoDataID = GetRoleMainIDList(iRes.GetActivityIntervalDataRes.activityIntervalDataList);

                // With no matching library entries the dictionary stays empty, no element is
                // selected and the total and bar stay unset, but UIInitEnd still runs.
                if (roleInfoDataID.Count > 0)
                {
                    int _got = 0;
                    foreach (var _data in roleInfoDataID)
                    {
                        // Only entries with a positive initialRoleMainID are counted in _got and
                        // grouped.
                        if (_data.initialRoleMainID > 0)
                        {
                            var _role = m_roleModule.GetRoleByInfoID(_data.roleID);

                            // A negative serialID marks a role the player does not own; only those
                            // get CheckRolePower(true).
                            if (_role.serialID < 0)
                            {
                                _role.CheckRolePower(true);
                            }
                            _got++;

                            List<RoleMain> _roleListByElement;
                            if (m_dic_AllRoleClassByElementType.TryGetValue(_role.eElement, out _roleListByElement))
                            {
                                _roleListByElement.Add(_role);
                            }
                            else
                            {
                                m_dic_AllRoleClassByElementType.Add(
                                    _role.eElement, new List<RoleMain>() { _role });
                            }
                        }
                    }

                    // Each element list is sorted in place with one comparer, and the scroll shows
                    // roles in that order.
                    var _comparer = new RoleRareComparer(-1);
                    foreach (var _roleList in m_dic_AllRoleClassByElementType.Values)
                    {
                        _roleList.Sort(_comparer);
                    }
    
                    // Every counted role adds a full set of stars: with 12 roles and a per-role
                    // count of 5 the total is 60, and a current star value of 15 fills the bar to
                    // 15 / 60 = 0.25.
                    var _total = _got * RPS_Const.ROLE_STAR_COUNT;
                    ExtendFunction.SetText(Layout(eMain.Txt_TotalStar),
                                           eGameText.UIPhrase.Global.fraction2, _total.ToString());

                    // The float cast keeps the ratio from being cut to 0 by integer division.
                    SetImageFillment(
                        Layout(eMain.UI_Bar_AccumulateStar).GetComponent<Image>(), (m_recordType_Star.CurrentValue / (float)_total));
                    // The default element is whichever button comes first in the type scroll's
                    // content, so hierarchy order decides it.
                    var _button = GetFirstChildElementType();
                    if (_button)
                    {
                        OnSetLastReviewElement(_button);
                    }
                }
                UIInitEnd();
            });
    }
    /// <summary>
    /// For each activity group it takes the RoleLibraryData whose roleLibraryID equals the groupID;
    /// groups with no match are skipped, and the result keeps activity order, duplicates included.
    /// </summary>
    List<RoleInfoData> GetRoleMainIDList(List<ActivityIntervalDataClass> iActivityList)
    {
        var _allRoleLibraty = Singleton<SettingsModule>.Ins.GetSettingsData<RoleLibraryData>();
        List<RoleInfoData> _roleIDlist = new List<RoleInfoData>();

        for (int i = 0; i < iActivityList.Count; i++)
        {
            var _res = _allRoleLibraty.Find((_iData) =>
            {
                return _iData.roleLibraryID == iActivityList[i].groupID;
            });

            if (_res != null)
            {
                _roleIDlist.Add(_res.roleID);
            }
        }
        return _roleIDlist;
    }
    /// <summary>
    /// The default "-1" tells SetElement to leave the button's input ID unchanged.
    /// </summary>
    void OnInitialElementTypeBtn(
        eMain ieMain_Click,
        eGameText.UIPhrase.ElementEffectUI ieElementEffectUI,
        string iInputId = "-1")
    {
        var btn = Layout(ieMain_Click).AddComponent<ElementTypeBtn>();
        btn.SetElement(ieElementEffectUI, iInputId);
    }
    /// <summary>
    /// Returns null when the content has no children; a first child without ElementTypeBtn also
    /// gives null.
    /// </summary>
    ElementTypeBtn GetFirstChildElementType()
    {
        var _tran = Layout(eMain.Scroll_TypeLayout).GetComponent<ScrollRect>().content;

        if (_tran.childCount > 0)
        {
            return _tran.GetChild(0).GetComponent<ElementTypeBtn>();
        }
        return null;
    }
    void SetClickComponent(eMain ieMain, Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(
            Layout(ieMain),
            iClickAction,
            iInputId);
    }
    /// <summary>
    /// If the selected element has no roles, the count stays 0, so the scroll builds no cells and
    /// the callback never indexes the null list.
    /// </summary>
    private void OnRefillCell()
    {
        int _count = 0;
        if (m_dic_AllRoleClassByElementType.TryGetValue(m_current_ReviewElement.eElememtType, out m_list_ReviewRoleByElement))
        {
            _count = m_list_ReviewRoleByElement.Count;
        }

        m_loop_RoleScroll.totalCount = _count;
        m_loop_RoleScroll.RefillCells();
    }
    /// <summary>
    /// iIdx runs from 0 to totalCount - 1; cells start inactive like their template, so they are
    /// switched on before the layout is set.
    /// </summary>
    private void OnScrllUpdate_ElementRoleUI(Transform iElmtGO, int iIdx)
    {
        if (iElmtGO.gameObject.activeSelf == false)
        {
            iElmtGO.gameObject.SetActive(true);
        }
        iElmtGO.GetComponent<Element_RoleUI>().OnSettingLayout(m_list_ReviewRoleByElement[iIdx]);
    }

    /// <summary>
    /// OnEscKeyCalled resets the global settings and destroys this view.
    /// </summary>
    private void OnClick_ReturnToHomePage()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }
    /// <summary>
    /// The loading view stays up until the rule prefab is created, and the callback hides it again.
    /// </summary>
    private void OnClick_IntoSystemTutorial()
    {
        PlaySE("01_ClickInto");
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>(
            "Global_MainUI_rule",
            (iUIView) =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
                iUIView.ShowRuleView(
                        GetGameText(eGameText.GuideSentence.role_library_Title_1),
                        GetGameText(eGameText.GuideSentence.role_library_Content_1));
            });
    }

	/// <summary>
	/// OnActive comes first: Unity only runs Awake on a component of an inactive object once it is
	/// activated, and OnSettingLayout needs the scroll and layout that Window_Reward's Awake
	/// creates.
	/// </summary>
	private void OnClick_IntoAccumulateStarReward()
	{
        m_window_RequestReward.OnActive();
        m_window_RequestReward.OnSettingLayout(
                eGameText.UIPhrase.RoleLibraryUI.tip_accumulate_star_2, m_recordType_Star);
	}
    private void OnClick_IntoAccumulatePowerReward()
    {
        m_window_RequestReward.OnActive();
        m_window_RequestReward.OnSettingLayout(
            eGameText.UIPhrase.RoleLibraryUI.tip_accumulate_power, m_recordType_Power);
    }
    private void OnClick_SwitchElementType(ElementTypeBtn iElementTypeBtn)
    {
        OnSetLastReviewElement(iElementTypeBtn);
    }
    /// <summary>
    /// Selecting the current button again does nothing; otherwise the old button's checkmark goes
    /// off, the new one goes on and the scroll is refilled for its element.
    /// </summary>
    private void OnSetLastReviewElement(ElementTypeBtn iElementTypeBtn)
    {
        if (m_current_ReviewElement != iElementTypeBtn)
        {
            if (m_current_ReviewElement)
            {
                m_current_ReviewElement.OffState();
            }
            m_current_ReviewElement = iElementTypeBtn;
            m_current_ReviewElement.OnState();
            OnRefillCell();
        }
    }
	/// <summary>
	/// Public so Window_Reward can call it after claims; the home page red dot is removed only when
	/// both reward buttons are clear, and nothing here adds it back.
	/// </summary>
	public void OnUpdateRedDot()
	{
		RedDotGO_Star().SetActive(m_recordType_Star.IsRedDot());
		RedDotGO_Power().SetActive(m_recordType_Power.IsRedDot());
        if (!RedDotGO_Star().activeSelf && !RedDotGO_Power().activeSelf)
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.RoleLibrary);
        }
	}
	/// <summary>
	/// The red dot is a child named "Globle_tip", looked up again on each call.
	/// </summary>
	GameObject RedDotGO_Star()
	{
		return GetGO(Layout(eMain.Click_Reward_Star).transform, "Globle_tip");
	}
	GameObject RedDotGO_Power()
	{
		return GetGO(Layout(eMain.Click_Reward_Power).transform, "Globle_tip");
	}
}

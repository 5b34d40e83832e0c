/*
 * Runs an equipment tab with four parts: a looping list of the player's equipment, six slots
 * showing what the chosen role wears, and panels to compare, improve (level up), promote (star
 * up), break down and transfer (inherit) equipment. Awake looks up the UI objects by name into
 * arrays indexed by the private enums, then adds the nested view components and wires them to each
 * other and back to this class. Start sets texts and click handlers, builds the list, then hides
 * the object until OnActiveUIView. m_eState records which panel list clicks feed, and
 * m_eReviewOrAtBody records whether an action targets the item worn in the reviewed slot or the
 * item picked in the list. Each action checks costs locally and sends a request through
 * RoleGrowthNetWorkModule; the reply callback refreshes slots, list cells, red dots and fighting
 * power, using a power snapshot taken before the request.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using UI_CacheItemIcon = CacheItemIcon_SubUI;
using UnityEngine.UI;
using Item_EqPart = eEquipParts;

/// <summary>
/// GetGO, GetGOs, SetClickComponent, PlaySE, HintViewMessge, GetGameText and m_underWhichMainUI are
/// called without qualification, so they come from SubUIBase. Every nested view below derives from
/// the same base, directly or through IconElement.
/// </summary>
public class RoleGrowth_Equip : SubUIBase
{
    /// <summary>
    /// Each m_layout_* array is indexed by the ordinal of its matching enum, so the name lists in
    /// Awake must stay in the same order as the enum members.
    /// </summary>
    private GameObject[] m_layout_MainGo;
    /// <summary>
    /// This and the next four arrays are filled in Awake from children of the matching main-page
    /// object. They are read only through the Layout overloads, each keyed by its own enum.
    /// </summary>
    private GameObject[] m_layout_Breakdown;
    private GameObject[] m_layout_PromoteEquipPage;
    private GameObject[] m_layout_Improve;
    private GameObject[] m_layout_Compare;
    private GameObject[] m_layout_Inherit;
    /// <summary>
    /// Cached EquipModule singleton. It supplies the filtered lists, costs and property data, and
    /// it holds the selected and chosen breakdown lists read by GetOnSelectedBkEquip and
    /// GetOnChosenBkEquip.
    /// </summary>
    private EquipModule m_eqModule;
    /// <summary>
    /// The main equipment list. Cells are built by OnScroll_EqElmtCreate, and a cell's data index
    /// is its index in m_list_equipOnScroll, so totalCount must be reset whenever that list is
    /// replaced.
    /// </summary>
    private LoopVerticalScrollRect m_loopScrl_totalEquip;
    /// <summary>
    /// Rebuilt by SetEquipList on every refresh. On the breakdown page it comes from the breakdown
    /// query; elsewhere it is the selected role's equipment. Both use the filter's current part and
    /// qualities.
    /// </summary>
    private List<Equip> m_list_equipOnScroll;
    /// <summary>
    /// Controller for the six worn-equipment slots. It calls back into OnClick_EquipNotch and
    /// SetBigEauipReview, which are handed to it in Start.
    /// </summary>
    private LayoutController_EquipNotch m_sixEquipNotch;
    /// <summary>
    /// Fills the compare panel's property rows from PropertyCompare data through
    /// OnCompareScrollPropertyUpdate.
    /// </summary>
    private LayoutElmtCtrler<PropertyCompare> m_comparePropertyElmt;
    /// <summary>
    /// Fills the inherit panel's property rows through OnInheritPropertyUpdate.
    /// </summary>
    private LayoutElmtCtrler<PropertyCompare> m_inheritPropertyElmt;
    /// <summary>
    /// Running preview of what the chosen breakdown items give back. It is reset on entering
    /// breakdown and again after each breakdown reply.
    /// </summary>
    private BkItems_Review m_bkItems_review;
    /// <summary>
    /// Shows the bag amounts of five breakdown return items. It is refreshed after each breakdown
    /// reply.
    /// </summary>
    private BkItems_InBag m_bkItems_InBag;
    /// <summary>
    /// Promote material list. It also owns the consumed-equipment list that OnClick_Promote sends
    /// with the request.
    /// </summary>
    private PromoteLayout m_promoteItems;
    private InheritSurplusItems m_inheritSurplusItems;
    /// <summary>
    /// One-key improve window. It calls back into OnCheckIsShowHintMessge_forImproveEq and
    /// OnReqImproveEquip through its reference to this class.
    /// </summary>
    private ViewOneKeyToImprveBest m_view_OneKeyToImproveBest;
    /// <summary>
    /// Owns the part and quality filter and the current part (eEqPart_NowReview). This class reads
    /// and writes the part through SetNowReviewEquipPart and eEquipPart_NowReview.
    /// </summary>
    private View_Filter m_view_Filter;
    /// <summary>
    /// Quality-based batch breakdown window. Its breakdown button calls OnRequest_BreakdownBatch.
    /// </summary>
    private View_BreakdownFilter m_view_breakdownFilter;
    /// <summary>
    /// List of replacement materials, opened from an equipment icon in the promote material list.
    /// </summary>
    private ChoosePromoteEquipLayout m_choosePromoteEqLayout;
    /// <summary>
    /// Role whose equipment is shown. It is copied from UIPreferecneModule only in
    /// SetNowSelectedRole, so it can differ from the UI's clicked role until the next refresh;
    /// IsReviewRoleChange reports that case.
    /// </summary>
    private RoleMain m_nowCultivateRole;
    /// <summary>
    /// Power snapshot taken by SetTempRolePower and compared with the role's current power by
    /// ShowRolePowerChange.
    /// </summary>
    private int m_tempRolePower;
    /// <summary>
    /// Which sub-page owns list clicks. It starts as Review, the enum's first value, and the back
    /// handlers set it to Review again.
    /// </summary>
    private eState m_eState;
    /// <summary>
    /// Review means actions target m_nowReviewEquip; AtBody means they target the item worn in the
    /// reviewed slot. GetNowSelectedEquip turns this value into the actual item.
    /// </summary>
    private eState m_eReviewOrAtBody;
    /// <summary>
    /// Set by OnClick_IntoInherit and read by OnClick_Inherit to decide whether a confirm dialog is
    /// needed.
    /// </summary>
    private InheritItemAmout m_inheritNeedItem;
    /// <summary>
    /// Part filter saved by OnClick_IntoBreakdown and restored by OnClickBack_Breakdown.
    /// </summary>
    private Item_EqPart m_cacheEqPartBeforeEnterBkEq;
    /// <summary>
    /// Number of items chosen for breakdown. OnClick_ScrlEqIcon caps it at
    /// RPS_Const.EQUIPBROKEN_AMOUNT, and it is reset to 0 on entry and after each breakdown.
    /// </summary>
    private int m_bkEqCounter;
    /// <summary>
    /// Item last picked in the list or shown in the compare panel. It is also the target of wear
    /// and inherit, and of improve and promote in Review mode.
    /// </summary>
    private Equip m_nowReviewEquip;
    /// <summary>
    /// Scroll index of the selected cell, or -1 for none. OnScroll_EqElmtCreate marks the cell at
    /// this index as selected when it builds that cell.
    /// </summary>
    private int m_nowIdx_ReviewEquip = -1;
    /// <summary>
    /// Cached by OnSettingPromoteLayout and checked first by OnClick_Promote.
    /// </summary>
    private bool m_isCanPromote;
    private List<string> m_EquipTeachingIDList = new List<string>();    //一單獨功能教學ID已出現過的ID紀錄
    /// <summary>
    /// Success effect UI. It is created on the first improve or promote and reused after that.
    /// </summary>
    private Global_MainUI_StarOrStrengthSuccess m_effectUI;
    /// <summary>
    /// Set to false for good the first time the teaching status reads false (see IsTeachingMode).
    /// </summary>
    private bool m_isCheckTeachingMode = true;

    /// <summary>
    /// Sub-page states. AtBody is never stored in m_eState; it only travels as a handler argument
    /// and in m_eReviewOrAtBody.
    /// </summary>
    private enum eState
    {
        Review,
        Improve,
        Breakdown,
        Promote,
        Inherit,
        AtBody,
    }

    /// <summary>
    /// Keys for m_layout_MainGo. The order must match the first name list in Awake.
    /// </summary>
    private enum eEquipPage
    {
        Equip_content_Scroll,
        EquipNumTotal,
        Equip_ToggleText,
        Equip_HeroRig,
        Promote,
        Breakdown,
        Improve,
        Click_Pickup,
        Click_IntoBreakdown,
        Click_UnloadEquips,
        Click_AutoEquip,
        EquipElement,
        Compare,
        Inherit,
        Txt_EquipType,
        View_OneKeyToBest,
        View_Filter,
        View_BreakdownFilter,
        Txt_Tip_NotOwnEquip,
    }

    /// <summary>
    /// Keys for m_layout_Breakdown, in the same order as its name list in Awake.
    /// </summary>
    private enum eBreakdown
    {
        TitleText,
        Click_Breakdown,
        UI_OffState_Breakdown,
        BreakdownBtnText,
        Click_Back,
        Root_BkItem,
        Root_BkItemInBag,
        Txt_HaveBeenChosen,
        Txt_CurrentChoose,
        Txt_MaxBreakdownCount,
        Stonebottom_EquipImg,
        Group_SurplusItme,
        tip2_Text,
        Click_Breakdown_Batch,
        UI_OffState_Breakdown_Batch,
        Txt_Breakdown,
        Txt_BatchBreakdown,
        Txt_Tip_Backage_Own,
    }

    /// <summary>
    /// Keys for m_layout_PromoteEquipPage, in the same order as its name list in Awake.
    /// </summary>
    private enum ePromote
    {
        CloseBtn,
        Click_Promote,
        Click_Promote_Off,
        TitleText,
        FirstToChooseEquip,
        Icon_PromoteEquip,
        Root_PromoteItems,
        Txt_PropertyName,
        Txt_PropertyValue,
        Arrow,
        Txt_PropertyValue_Promote,
        Star_Current,
        Star_Promote,
        Txt_PromoteCost,
        Anima_PromoteEq,
        UI_Tip_MaxRoleStar,
        Txt_Tip_MaxStar,
        Txt_PassiveSkill_Des,
        Txt_Tip_Source_Material_Be_Lost,
        View_ChoosePromoteNeedEq,
        Txt_PromoteEq_Need_Item,
        Txt_PromoteProgram,
        Txt_Promote,
    }

    /// <summary>
    /// Keys for m_layout_Improve, in the same order as its name list in Awake.
    /// </summary>
    private enum eImprove
    {
        Icon_ImproveEquip,
        Click_Improve,
        Txt_ImproveDustAmountInBag,
        Click_Improve_oneKey,
        ReturnBtn,
        Txt_title,
        Icon_ImproveDust,
        Txt_ImproveProgram,
        Txt_PropertyName,
        Txt_PropertyValue,
        Arrow,
        Txt_PropertyValue_Promote,
        Txt_CurrentLv,
        Txt_ImproveLv,
        Txt_ImproveCost,
        UI_OffImprove,
        UI_OffImprove_OneKey,
        Anima_ImproveEq,
        Txt_OneKeyImprove,
        UI_Tip_MaxLv,
        Txt_Tip_MaxLv,
        Group_ImproveDust,
        Txt_PassiveSkill_Des,
        Txt_Improve_Material,
        Txt_Own_Material,
        Txt_Improve,
    }

    /// <summary>
    /// Keys for m_layout_Compare. The two Group_ entries hold the button rows for the worn item on
    /// the left and the compared item on the right.
    /// </summary>
    private enum eCompare
    {
        Return,
        Arrow,
        CurrentEquip,
        CompareEquip,
        Scroll,
        Element_Property,
        Group_ClickCurrentEqFunc,
        Group_ClickCompareEqFunc,
    }

    /// <summary>
    /// Keys for m_layout_Inherit, in the same order as its name list in Awake.
    /// </summary>
    private enum eInherit
    {
        Icon_CurrentEquip,
        Icon_InheritEquip,
        Element_Property,
        Root_Propery,
        Root_InhertSurplusItem,
        Click_Inherit,
        Click_Back,
        Txt_InheritCostMoney,
    }

    /// <summary>
    /// Result of GetEnum_EqEnhanceState. None is -1, so the blocking states start at 0.
    /// IsShowHintMessge_OnImproveEquip maps each blocking state to its hint.
    /// </summary>
    private enum eEqEnhanceState
    {
        None = -1,
        NotEnough_BySetting,
        NotEnough_PlayerLv,
        NotEnough_ImproveDust,
        NotEnough_Coin,
        enhanceLv_Max,
    }

    /// <summary>
    /// Each Layout overload casts its enum to int and indexes the matching array, so an enum value
    /// past the array's end throws.
    /// </summary>
    GameObject Layout(eEquipPage ieEquipPage) { return m_layout_MainGo[((int)ieEquipPage)]; }
    GameObject Layout(eBreakdown ieBreakdown) { return m_layout_Breakdown[((int)ieBreakdown)]; }
    /// <summary>
    /// Back buttons are the "Exit_Btn" child of each return object, not the object itself.
    /// </summary>
    GameObject ClickObj_BreakdownBack() { return ClickObj_Back(Layout(eBreakdown.Click_Back)); }

    GameObject Layout(ePromote iePromote) { return m_layout_PromoteEquipPage[((int)iePromote)]; }
    GameObject ClickObj_PromoteBack() { return ClickObj_Back(Layout(ePromote.CloseBtn)); }

    GameObject Layout(eImprove ieStrongInfo) { return m_layout_Improve[((int)ieStrongInfo)]; }
    GameObject ClickObj_ImproveBack() { return ClickObj_Back(Layout(eImprove.ReturnBtn)); }
    /// <summary>
    /// The improve cost icon is built under the "root" child of Icon_ImproveDust.
    /// GetCacheItemIcon_ImproveDust reads the component that Awake adds there.
    /// </summary>
    GameObject RootObj_ImproveItemIcon() { return Layout(eImprove.Icon_ImproveDust).transform.Find("root").gameObject; }

    GameObject Layout(eCompare ieCompare) { return m_layout_Compare[((int)ieCompare)]; }
    GameObject ClickObj_CompareBack() { return ClickObj_Back(Layout(eCompare.Return)); }
    /// <summary>
    /// The compare panel's buttons are found by name under either button group, so one helper
    /// serves both the worn-item side and the compared-item side.
    /// </summary>
    GameObject ClickObj_IntoPromote(eCompare ieCompare) { return Layout(ieCompare).transform.Find_Enhance("SmallB_Up_Btn").gameObject; }
    GameObject ClickObj_IntoImprove(eCompare ieCompare) { return Layout(ieCompare).transform.Find_Enhance("SmallB_Strengthen_Btn").gameObject; }
    GameObject ClickObj_UnloadEquip(eCompare ieCompare) { return Layout(ieCompare).transform.Find_Enhance("SmallB_ChangeEquip_Btn").gameObject; }
    GameObject ClickObj_Equip(eCompare ieCompare) { return Layout(ieCompare).transform.Find_Enhance("SmallB_Equipment_Btn").gameObject; }
    /// <summary>
    /// A second equip button that exists only in the compared-item group. OnSwitchCompareEqBtn
    /// shows either this button or the group's normal equip button.
    /// </summary>
    GameObject ClickObj_SingleEquip() { return Layout(eCompare.Group_ClickCompareEqFunc).transform.Find_Enhance("SmallB_Equipment_Btn2").gameObject; }
    GameObject ClickObj_IntoInherit(eCompare ieCompare) { return Layout(ieCompare).transform.Find_Enhance("SmallB_inherit_Btn").gameObject; }

    GameObject Layout(eInherit ieInherit) { return m_layout_Inherit[((int)ieInherit)]; }

    GameObject ClickObj_Back(GameObject iBtnGObj) { return GetGO(iBtnGObj.transform, "Exit_Btn");}

    /// <summary>
    /// Turns the loading overlay on and off. OnLoading runs before the effect or material UI is
    /// created, and OffLoading runs once that UI is ready.
    /// </summary>
    void OnLoading() { Singleton<LoadingViewModule>.Ins.Loading(true, false); }
    void OffLoading() { Singleton<LoadingViewModule>.Ins.Loading(false, false); }

    /// <summary>
    /// Network module used for every equipment request. Each request takes a callback that runs the
    /// local refresh.
    /// </summary>
    RoleGrowthNetWorkModule NetWork { get { return Singleton<RoleGrowthNetWorkModule>.Ins; } }
    //---------------------------------------------------------------------------------------------------------------
    void Awake()
    {
        // The order of these names must match eEquipPage one for one. Every Layout(eEquipPage.X)
        // call reads this array by the member's ordinal.
        m_layout_MainGo = GetGOs(new string[]{
        "Equip_mask", "EquipNumTotal","Selected_Part_Text", 
        "Equip_HeroRig","Bclass_Equip_Star", 
        "Bclass_Equip_breakdown", "Bclass_Equip_Strengthen", "Star_Btn", "Strengthen_Button", "breakDown_Button", 
        "Equip_Select_Button", "list", "SmallBclass_Equip2", "Bclass_Equip_inherit", 
        "Text_Title_EquipType", "Window_Equip_Strengthen", "Window_Equip_Filter", "Window_Equip_breakdown",
        "Tip_no_equip"
        });

        // The promote, improve, breakdown, compare and inherit lookups search under children of
        // the main page, so m_layout_MainGo must be filled first. Each name list must follow the
        // order of its enum.
        m_layout_PromoteEquipPage = GetGOs(Layout(eEquipPage.Promote).transform, new[]
        {
         "Small_Bclass_ReturnBtn", "on_StarUp_Btn_Btn", "off_StarUp_img", "titleStrengthen_Text", "FirstStrengthen_Text",
        "Equip_Hero_Icon", "Mask_Equip_Star", "Real_Name_Text","Real_Value_Text","Arrow","Preview_Value_Text",
        "RealStar","PreviewStar","strongNum_Text","EquipLevelUp", "Tip_MaxStar","Text_Tip_MaxStar",
        "Txt_PassiveSkill", "Text_Tip","Window_Select_Equip","Text_Promote_Eq_Star","Real_Title_Text",
        "startName_Text"
        });

        // Improve page objects, looked up under the Improve main-page object.
        m_layout_Improve = GetGOs(Layout(eEquipPage.Improve).transform, new[]
        {
            "Equip_Hero_Icon", "on_strong_Btn", "StrengthenItmeNum_Text", "on_batchstrong_Btn",
            "Small_Bclass_ReturnBtn", "titleStrengthen_Text", "Item1", "Real_Title_Text", "Real_Name_Text",
            "Real_Value_Text", "Arrow", "Preview_Value_Text", "Real_LV_Text", "Preview_LV_Text","strongNum_Text",
            "off_strong_img","off_batchstrong_img","EquipLevelUp","batchstrongBtn_Text","Tip_MaxLv",
            "Text_Tip_MaxLv", "Bclass_Icon_all", "Txt_PassiveSkill", 
            "Text_Improve_Material", "Text_Own_Material", "strongName_Text",
        });

        // Breakdown page objects. Group_SurplusItme and Root_BkItemInBag get the return-preview
        // and bag-amount components further down.
        m_layout_Breakdown = GetGOs(Layout(eEquipPage.Breakdown).transform, new[]
        {
        "titlebreakdown_Text","on_breakdown_Btn","off_breakdown_Btn","breakdown_Text","Small_Bclass_ReturnBtn",
        "Bclass_Icon_all","layout","tip_Text1","tip_Text2","tip_Text3","Stonebottom_EquipImg","bg2","tip2_Text",
        "batch_breakdown_Btn","off_BatchBreakdown_Btn","breakdown_Text","BatchBreakdown_Text","Text_tip_backage_own",
        });

        // Compare panel objects. Element_Property is the row template for the property scroll.
        m_layout_Compare = GetGOs(Layout(eEquipPage.Compare).transform, new[]
        { 
            "Small_Bclass_ReturnBtn (1)", "Arrow", "Equip_Hero_Icon_Defaul", 
            "Equip_Hero_Icon1" ,"Scroll View", "List_Text", "SmallBDefaul","SmallB2",
        });

        // Inherit panel objects. Element_Property is the row template placed under Root_Propery.
        m_layout_Inherit = GetGOs(Layout(eEquipPage.Inherit).transform, new[]
        {"Equip_Hero_Icon_Defaul","Equip_Hero_Icon1",
         "Content_copy","Content","Bclass_Icon_all","Equip_inherit_Button", "Exit_Btn",
         "strongNum_Text"
        });

        // Must be set here, before Start, because SetNowSelectedRole and SetEquipList use it.
        m_eqModule = Singleton<EquipModule>.Ins;
        // The scroll component is added at run time. InitLoopScrollRect at the end of Awake gives
        // it its template and build callback.
        m_loopScrl_totalEquip = Layout(eEquipPage.Equip_content_Scroll).AddComponent<LoopVerticalScrollRect>();
        // Slot controller. Its click and review callbacks are handed over in Start.
        m_sixEquipNotch = Layout(eEquipPage.Equip_HeroRig).AddComponent<LayoutController_EquipNotch>();
        m_bkItems_review = Layout(eBreakdown.Group_SurplusItme).AddComponent<BkItems_Review>();
        m_bkItems_InBag = Layout(eBreakdown.Root_BkItemInBag).AddComponent<BkItems_InBag>();
        m_promoteItems = Layout(ePromote.Root_PromoteItems).AddComponent<PromoteLayout>();
        m_inheritSurplusItems = Layout(eInherit.Root_InhertSurplusItem).AddComponent<InheritSurplusItems>();
        m_choosePromoteEqLayout = Layout(ePromote.View_ChoosePromoteNeedEq).AddComponent<ChoosePromoteEquipLayout>();
        // The two promote components call each other. Clicking a material icon opens the choose
        // list with the candidates, and picking one there swaps it into the material list.
        m_promoteItems.SetClickEvent_IconChange(m_choosePromoteEqLayout.OnSettingLayout);
        m_choosePromoteEqLayout.SetClickEvent_OnChangePromoteNeedEq(m_promoteItems.OnClickEvent_ChangeConsumeEq);
        // Icon components for the two compare slots. OnSettingCompareLayout fills them.
        Layout(eCompare.CurrentEquip).AddComponent<EqIcon>();
        Layout(eCompare.CompareEquip).AddComponent<EqIcon>();
        // The default row height is read from the template before any element is built, because
        // skill rows use double this value.
        ComparePropertyElement.SetDefaulHeight(Layout(eCompare.Element_Property).AddComponent<ComparePropertyElement>());
        // Inherit icons: the current worn item goes on the left and the preview of the result on
        // the right.
        Layout(eInherit.Icon_CurrentEquip).AddComponent<EqIcon>();
        Layout(eInherit.Icon_InheritEquip).AddComponent<EqIcon>();
        Layout(eInherit.Element_Property).AddComponent<InheritPropertElement>();
        // Rows are built from the Element_Property template under Root_Propery.
        m_inheritPropertyElmt = new LayoutElmtCtrler<PropertyCompare>(Layout(eInherit.Root_Propery), Layout(eInherit.Element_Property), OnInheritPropertyUpdate);
        Layout(ePromote.Icon_PromoteEquip).AddComponent<EqIcon>();
        Layout(eImprove.Icon_ImproveEquip).AddComponent<EqIcon>();
        // The improve cost item icon is cached under this root.
        RootObj_ImproveItemIcon().AddComponent<CacheItemIcon_SubUI>();

        // The compare rows sit in a scroll view, so this controller gets the ScrollRect instead of
        // a root object.
        ScrollRect iScrollProperty = Layout(eCompare.Scroll).GetComponent<ScrollRect>();
        m_comparePropertyElmt = new LayoutElmtCtrler<PropertyCompare>(iScrollProperty, Layout(eCompare.Element_Property), OnCompareScrollPropertyUpdate);

        // Sub-windows get a reference to this class so they can reuse its checks, requests and
        // text lookups.
        m_view_OneKeyToImproveBest = Layout(eEquipPage.View_OneKeyToBest).AddComponent<ViewOneKeyToImprveBest>();
        m_view_OneKeyToImproveBest.SetEquipSubUI(this);

        m_view_Filter = Layout(eEquipPage.View_Filter).AddComponent<View_Filter>();
        m_view_Filter.SetEquipSubUI(this);
        // Needs m_view_Filter, because the part is stored there. Setting Max starts the page with
        // no part filter.
        SetMaxStateForEquipPart();

        m_view_breakdownFilter = Layout(eEquipPage.View_BreakdownFilter).AddComponent<View_BreakdownFilter>();
        m_view_breakdownFilter.SetEquipSubUI(this);

        Layout(eEquipPage.EquipElement).AddComponent<EquipElement>();
        // The static click handler is set before the scroll is initialised, so every cell the
        // scroll builds routes its clicks to OnClick_ScrlEqIcon.
        EquipElement.SetEquipIconClickAction(OnClick_ScrlEqIcon);
        m_loopScrl_totalEquip.InitLoopScrollRect(Layout(eEquipPage.EquipElement), OnScroll_EqElmtCreate);
    }

    void Start()
    {
        // Shows the part label from the filter, which is Max after Awake.
        OnUpdateTxt_EquipType();
        // Clears any slot selection before the first layout.
        OnHideReviewEquipInfo();
        OnSettingLayoutOnceTxt();

        // Only the slots are shown at first. The sub-pages open from clicks.
        Layout(eEquipPage.Equip_HeroRig).SetActive(true);
        Layout(ePromote.FirstToChooseEquip).SetActive(false);
        Layout(eEquipPage.Promote).SetActive(false);
        Layout(eEquipPage.Improve).SetActive(false);
        Layout(eEquipPage.Breakdown).SetActive(false);
        Layout(eEquipPage.Inherit).SetActive(false);

        // Back buttons for the sub-pages. Where a third argument is given, it is a string passed
        // through to SetClickComponent.
        SetClickComponent(ClickObj_BreakdownBack(), OnClickBack_Breakdown, "01_30");
        SetClickComponent(ClickObj_ImproveBack(), OnClickBack_Improve, "01_19");
        SetClickComponent(ClickObj_PromoteBack(), OnClickBack_Promote, "01_22");
        SetClickComponent(ClickObj_CompareBack(), OnClickBack_Compare);
        SetClickComponent(Layout(eInherit.Click_Back), OnClickBack_Inherit);

        SetClickComponent(Layout(eEquipPage.Click_Pickup), OnClick_Filter);
        SetClickComponent(Layout(eEquipPage.Click_UnloadEquips), OnClick_UnloadEquipsShowType);
        SetClickComponent(Layout(eEquipPage.Click_IntoBreakdown), OnClick_IntoBreakdown, "01_29");
        SetClickComponent(Layout(eEquipPage.Click_AutoEquip), OnClick_WearAutoBestEquips);

        SetClickComponent(Layout(eBreakdown.Click_Breakdown), OnClick_Breakdown, "01_37");
        SetClickComponent(Layout(eBreakdown.Click_Breakdown_Batch), OnClick_Breakdown_Batch);

        SetClickComponent(Layout(eInherit.Click_Inherit), OnClick_Inherit);
        // The eState argument is handed to the handler on click. Buttons in the worn-item group
        // pass AtBody, and those in the compared-item group pass Review, which GetNowSelectedEquip
        // turns into the target item.
        SetClickComponent(ClickObj_IntoPromote(eCompare.Group_ClickCurrentEqFunc), OnClick_IntoPromote, eState.AtBody, "01_38");
        SetClickComponent(ClickObj_IntoImprove(eCompare.Group_ClickCurrentEqFunc), OnClick_IntoImprove, eState.AtBody, "01_17");
        SetClickComponent(ClickObj_UnloadEquip(eCompare.Group_ClickCurrentEqFunc), OnClick_UnloadEquip, eState.AtBody);

        SetClickComponent(ClickObj_IntoPromote(eCompare.Group_ClickCompareEqFunc), OnClick_IntoPromote, eState.Review, "01_36");
        SetClickComponent(ClickObj_IntoImprove(eCompare.Group_ClickCompareEqFunc), OnClick_IntoImprove, eState.Review);
        SetClickComponent(ClickObj_Equip(eCompare.Group_ClickCompareEqFunc), OnClick_WearEquip, eState.Review);
        SetClickComponent(ClickObj_SingleEquip(), OnClick_WearEquip, eState.Review);

        SetClickComponent(Layout(eImprove.Click_Improve), OnClick_Improve, "01_18");
        SetClickComponent(Layout(eImprove.Click_Improve_oneKey), OnClick_Improve_oneKey);

        SetClickComponent(Layout(ePromote.Click_Promote), OnClick_Promote, "01_21");

        // Slot clicks call OnClick_EquipNotch with the slot's part. The review action reopens the
        // compare panel after a wear or unload in the reviewed slot.
        m_sixEquipNotch.SetEquipNotchClickAndOffActive(OnClick_EquipNotch);
        m_sixEquipNotch.SetBigEauipReviewAction(SetBigEauipReview);

        // Sets the first button layout: the worn side has no equip button, and the compared side
        // has no inherit or unload button.
        ClickObj_Equip(eCompare.Group_ClickCurrentEqFunc).SetActive(false);
        ClickObj_Equip(eCompare.Group_ClickCompareEqFunc).SetActive(true);
        ClickObj_IntoInherit(eCompare.Group_ClickCompareEqFunc).SetActive(false);
        ClickObj_UnloadEquip(eCompare.Group_ClickCompareEqFunc).SetActive(false);

        // The role and slots must be set before SetEquipList, which reads the cached role.
        OnSettingRoleWearEquipAndBaseInfo();
        UpdateEquipPageAmount();

        // The breakdown cap is written once, since it never changes here.
        Layout(eBreakdown.Txt_MaxBreakdownCount).SetText(eGameText.UIPhrase.Global.fraction2, RPS_Const.EQUIPBROKEN_AMOUNT);

        // The rise-up marker is on for the first build, because the page opens outside breakdown.
        EquipElement.IsShowEquipRiseUp = true;
        SetEquipList();
        // The scroll's count is set from the list just built, so it matches the data read by
        // OnScroll_EqElmtCreate.
        m_loopScrl_totalEquip.totalCount = m_list_equipOnScroll.Count;

        // The view builds its list and then hides itself. OnActiveUIView shows it again.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 只会設定一次的語言包
    /// </summary>
    void OnSettingLayoutOnceTxt()
    {
        // Writes the limit side of the owned/limit counter. UpdateEquipPageAmount writes the owned
        // side into the "Text" child.
        GetGO(Layout(eEquipPage.EquipNumTotal).transform, "Text2").SetText(eGameText.UIPhrase.Global.fraction2, RPS_Const.AmountLimit_Equip);
        GetGO(Layout(eEquipPage.EquipNumTotal).transform, "Text1").SetText(eGameText.UIPhrase.CharacterGrowth.own_number);
        GetGO(Layout(eEquipPage.Click_UnloadEquips).transform, "Text").SetText(eGameText.UIPhrase.CharacterGrowth.one_key_unload);
        GetGO(Layout(eEquipPage.Click_IntoBreakdown).transform, "Text").SetText(eGameText.UIPhrase.CharacterGrowth.equip_breakdown);
        GetGO(Layout(eEquipPage.Click_AutoEquip).transform, "Selected_Part_Text").SetText(eGameText.UIPhrase.CharacterGrowth.one_key_equip);
        GetGO(Layout(eEquipPage.Click_Pickup).transform, "Text").SetText(eGameText.UIPhrase.CharacterGrowth.sift);

        // Both button groups hold buttons with the same child names, so the same labels are set in
        // each group.
        GetGO(ClickObj_IntoPromote(eCompare.Group_ClickCurrentEqFunc).transform, "SmallB_EquipBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.rank_up);
        GetGO(ClickObj_IntoImprove(eCompare.Group_ClickCurrentEqFunc).transform, "SmallB_Strengthen_Text").SetText(eGameText.UIPhrase.CharacterGrowth.strengthen);
        GetGO(ClickObj_UnloadEquip(eCompare.Group_ClickCurrentEqFunc).transform, "SmallB_ChangeBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.equip_unload);
        GetGO(ClickObj_Equip(eCompare.Group_ClickCurrentEqFunc).transform, "SmallB_EquipBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.equip_equip);

        GetGO(ClickObj_IntoPromote(eCompare.Group_ClickCompareEqFunc).transform, "SmallB_EquipBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.rank_up);
        GetGO(ClickObj_IntoImprove(eCompare.Group_ClickCompareEqFunc).transform, "SmallB_Strengthen_Text").SetText(eGameText.UIPhrase.CharacterGrowth.strengthen);
        GetGO(ClickObj_UnloadEquip(eCompare.Group_ClickCompareEqFunc).transform, "SmallB_ChangeBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.equip_unload);
        GetGO(ClickObj_Equip(eCompare.Group_ClickCompareEqFunc).transform, "SmallB_EquipBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.equip_equip);
        // The single equip button shares the equip label with the group's normal equip button.
        GetGO(ClickObj_SingleEquip().transform, "SmallB_EquipBtn_Text").SetText(eGameText.UIPhrase.CharacterGrowth.equip_equip);

        Layout(eImprove.Txt_title).SetText(eGameText.UIPhrase.CharacterGrowth.equip_equipstren);
        Layout(eImprove.Txt_ImproveProgram).SetText(eGameText.UIPhrase.CharacterGrowth.strengthen);
        Layout(eImprove.Txt_Improve_Material).SetText(eGameText.UIPhrase.CharacterGrowth.imporve_need_item);
        Layout(eImprove.Txt_Own_Material).SetText(eGameText.UIPhrase.Backpack.own);
        Layout(eImprove.Txt_Improve).SetText(eGameText.UIPhrase.CharacterGrowth.strengthen);
        Layout(eImprove.Txt_OneKeyImprove).SetText(eGameText.UIPhrase.CharacterGrowth.one_key_to_best);
        Layout(eImprove.Txt_Tip_MaxLv).SetText(eGameText.UIPhrase.CharacterGrowth.reach_max_lv);

        Layout(eBreakdown.TitleText).SetText(eGameText.UIPhrase.CharacterGrowth.equip_equipbreakdown);
        Layout(eBreakdown.tip2_Text).SetText(eGameText.DialogSentence.equip_d_004);
        Layout(eBreakdown.Txt_Tip_Backage_Own).SetText(eGameText.DialogSentence.equip_d_002);
        Layout(eBreakdown.Txt_Breakdown).SetText(eGameText.UIPhrase.CharacterGrowth.equip_breakdown);
        Layout(eBreakdown.Txt_BatchBreakdown).SetText(eGameText.UIPhrase.CharacterGrowth.breakdown_batch);

        Layout(ePromote.Txt_Promote).SetText(eGameText.UIPhrase.CharacterGrowth.rank_up);
        Layout(ePromote.Txt_PromoteProgram).SetText(eGameText.UIPhrase.CharacterGrowth.sort_type_star);
        Layout(ePromote.Txt_Tip_MaxStar).SetText(eGameText.UIPhrase.CharacterGrowth.reach_max_star);

        // The empty-list tip is a format filled with the word for equipment.
        Layout(eEquipPage.Txt_Tip_NotOwnEquip).SetText(eGameText.UIPhrase.Global.format_dont_own, GetGameText(eGameText.UIPhrase.SpecialWord.equip));
        Layout(eBreakdown.Txt_HaveBeenChosen).SetText(eGameText.UIPhrase.CharacterGrowth.have_been_choice_eq);
        Layout(ePromote.Txt_PromoteEq_Need_Item).SetText(eGameText.UIPhrase.CharacterGrowth.promote_eq_need_item);
        Layout(ePromote.Txt_Tip_Source_Material_Be_Lost).SetText(eGameText.UIPhrase.CharacterGrowth.tip_will_be_lost);
    }
    /// <summary>
    /// Order matters: the role must be set before the slots read its worn items and before the
    /// power text is refreshed.
    /// </summary>
    void OnSettingRoleWearEquipAndBaseInfo()
    {
        SetNowSelectedRole();
        OnUpdateAllEquipNotch();
        OnUpdateTxt_FightingPower();
    }
    /// <summary>
    /// Reads the clicked role from UIPreferecneModule, refreshes the module's best-equipment data
    /// for it, and hands it to the slot controller.
    /// </summary>
    void SetNowSelectedRole()
    {
        m_nowCultivateRole = GetNowReviewRole();
        m_eqModule.OnUpdateRoleBestEquip(m_nowCultivateRole);
        m_sixEquipNotch.SetReviewRole(m_nowCultivateRole);
    }
    /// <summary>
    /// Rebuilds m_list_equipOnScroll from EquipModule using the filter's current part and
    /// qualities. It does not touch the scroll cells, so callers follow it with RefillScrollCell.
    /// </summary>
    void SetEquipList()
    {
        // The breakdown query takes no role, while the normal query is limited to the selected
        // role.
        if (IsOnBreakdownPage()) { m_list_equipOnScroll = m_eqModule.GetEquips_forBreakdown(m_view_Filter.GetEquipFilter()); }
        else { m_list_equipOnScroll = m_eqModule.GetEquips(NowOnSelectedRole(), m_view_Filter.GetEquipFilter()); }

        // Shows the "no equipment" tip when the filtered list is empty.
        Layout(eEquipPage.Txt_Tip_NotOwnEquip).SetActive(m_list_equipOnScroll.Count < 1);

        // The teaching reorder runs after filtering, so indices found later through
        // FindIdx_EqOnBody must allow for these items sitting ahead of the worn one.
        if(IsTeachingMode())
        {
            // Each call moves one match to the front, so the last call's item ends up first.
            SetTeachingEquipToFirst(RPS_Const.Teach_EquipImprove);
            SetTeachingEquipToFirst(RPS_Const.Teach_EquipBreakdown);
            SetTeachingEquipToFirst(RPS_Const.Teach_EquipPromote);
        }
    }

    void SetTeachingEquipToFirst(int iTeachingEquipID)
    {
        // This moves only the first unequipped match to the front. Because SetEquipList calls it
        // for improve, then breakdown, then promote, the final order starts with promote, then
        // breakdown, then improve.
        int iIdx = m_list_equipOnScroll.FindIndex(iEq => 
                                                ( iEq.IsSameEquipID(iTeachingEquipID) ) && ( !iEq.IsEquipped)
                                        );
        // -1 means no unequipped copy is in the filtered list, and the list is left as it is.
        if(iIdx > -1)
        {
            Equip iSwithEquip = m_list_equipOnScroll[iIdx];
            m_list_equipOnScroll.RemoveAt(iIdx);
            m_list_equipOnScroll.Insert(0,
                                        iSwithEquip);
        }
    }

    /// <summary>
    /// Returns the role cached by SetNowSelectedRole, not the UI's live choice.
    /// </summary>
    RoleMain NowOnSelectedRole() { return m_nowCultivateRole; }

    RoleMain GetNowReviewRole() { return Singleton<UIPreferecneModule>.Ins.getClickRoleMainData(); }
    /// <summary>
    /// Item worn in the part from GetNowEquipPart. It is null when that slot is empty.
    /// </summary>
    Equip GetWearEq_ReviewPart() { return NowOnSelectedRole().GetRoleEquip(GetNowEquipPart()); }
    /// <summary>
    /// The cast gives null if the owning UI is of another type.
    /// </summary>
    RoleGrowth_UIView MainUI { get { return m_underWhichMainUI as RoleGrowth_UIView; } }

    /// <summary>
    /// The selected and chosen breakdown lists live in EquipModule; this class only reads them.
    /// </summary>
    List<Equip> GetOnSelectedBkEquip() { return m_eqModule.GetList_EqOnSelected(); }
    List<Equip> GetOnChosenBkEquip() { return m_eqModule.GetList_EqOnChosen(); }
    /// <summary>
    /// Best wearable items for the cached role, as worked out by EquipModule.
    /// </summary>
    List<Equip> GetBestEquips() { return m_eqModule.GetCanWearBestEquipFor(NowOnSelectedRole()); }
    /// <summary>
    /// Tests the state field, while IsOnBreakdownLayer tests whether the page object is active.
    /// OnClick_IntoBreakdown sets both.
    /// </summary>
    bool IsOnBreakdownPage() { return m_eState == eState.Breakdown; }
    /// <summary>
    /// Tests the panel's own active flag, so it stays true while teaching keeps the panel open
    /// after a close.
    /// </summary>
    bool IsOnCompareLayout() { return Layout(eEquipPage.Compare).activeSelf; }
    bool IsReviewAllEqs() { return m_view_Filter.IsReviewAllEqs(); }

    /// <summary>
    /// Asks PlayerModule whether the coin balance covers this item's promote cost.
    /// </summary>
    bool IsPlayerCoinsEnoughToPromote(Equip iReviewEquip) { return !Singleton<PlayerModule>.Ins.IsCoinNotEnoughToPay(iReviewEquip.GetPromoteCost()); }
    /// <summary>
    /// Runs iEvent_ReqPromoteEquip either directly or from the OK button of a warning dialog. The
    /// choice depends on the consumed materials listed in m_promoteItems.
    /// </summary>
    void CheckIsShowDialogueForConsumeEq(System.Action iEvent_ReqPromoteEquip)
    {
        bool iIsConsumeEqCanPromoteNew = false;
        // Reads the current consumed list, which includes any replacement picked in the choose
        // view.
        List<Equip> iList_Consume = m_promoteItems.GetList_ConsumeEq();
        foreach (Equip iEq in iList_Consume)
        { 
            if(!iIsConsumeEqCanPromoteNew)
            {
                // The warning dialog is shown if any consumed item has more than one star or is
                // above level 1. The loop stops at the first such item.
                if (iEq.Star > 1 || iEq.equipLV > 1)
                {
                    iIsConsumeEqCanPromoteNew = true;
                    break;
                }
            }
        }

        if(iIsConsumeEqCanPromoteNew)
        {
            // The dialog's OK action is the request itself. No cancel action is given, so
            // cancelling sends nothing.
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_system),
                                                                     GetGameText(eGameText.DialogSentence.message_confirm_eq_promote),
                                                                    iEvent_ReqPromoteEquip
                                                                      );
        }
        else
        {
            // This runs immediately with no dialog when every consumed item is at base star and
            // level.
            if (iEvent_ReqPromoteEquip != null) { iEvent_ReqPromoteEquip(); }
        }
    }

    /// <summary>
    /// Improving is only allowed when every check in GetEnum_EqEnhanceState passes, meaning the
    /// state is None.
    /// </summary>
    bool IsCantImprove(Equip iReviewEquip) { return !(GetEnum_EqEnhanceState(iReviewEquip) == eEqEnhanceState.None); }
    /// <summary>
    /// Compares by reference with the item last picked. This keeps the stored scroll index when the
    /// target is already the reviewed item.
    /// </summary>
    bool IsNowReviewEq_ImproveOrPromote(Equip iTargetEq) { return iTargetEq == m_nowReviewEquip; }

    /// <summary>
    /// 判斷是否包含史詩或傳說品質的裝備
    /// </summary>
    bool IsExistEpicOrLegendEq(List<Equip> iList_NeedCheckEq) 
    {
        foreach (Equip iEq in iList_NeedCheckEq)
        {
            // Gold and Purple are the qualities GetGameTextEnum labels legend and epic. Any one of
            // them in the list makes breakdown ask for confirmation.
            if(iEq.eQuality == eQualityTypeData.Gold || iEq.eQuality == eQualityTypeData.Purple)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Once the teaching status reads false it is never queried again, so teaching mode stays off
    /// for the life of this view.
    /// </summary>
    bool IsTeachingMode()
    {
        if(m_isCheckTeachingMode)
        {
            // The teaching status is read again on each call only while it keeps returning true.
            m_isCheckTeachingMode = Singleton<TeachingModule>.Ins.GetTeachingStatus();
        }

        return m_isCheckTeachingMode;
    }

    /// <summary>
    /// Looks the item up by a fixed ID on every call, so its amount is current. The same ID is used
    /// by the breakdown, inherit and one-key views below.
    /// </summary>
    Item GetItem_ImproveDust() { return Singleton<ItemModule>.Ins.GetItem(200200049); }
    /// <summary>
    /// Maps a quality to its label text. The filter views call it through their m_equipSubUI
    /// reference.
    /// </summary>
    eGameText.UIPhrase.Global GetGameTextEnum(eQualityTypeData ieQuality)
    {
        switch (ieQuality)
        {
            // White shares the default label.
            case eQualityTypeData.White:
            // Unknown qualities fall back to the "general" label.
            default: return eGameText.UIPhrase.Global.general;
            case eQualityTypeData.Green: return eGameText.UIPhrase.Global.great;
            case eQualityTypeData.Blue: return eGameText.UIPhrase.Global.rare;
            case eQualityTypeData.Purple: return eGameText.UIPhrase.Global.epic;
            case eQualityTypeData.Gold: return eGameText.UIPhrase.Global.legend;
        }
    }
    /// <summary>
    /// Returns the cached icon component that Awake added under the improve icon root.
    /// </summary>
    UI_CacheItemIcon GetCacheItemIcon_ImproveDust() { return RootObj_ImproveItemIcon().GetComponent<UI_CacheItemIcon>(); }

    /// <summary>
    /// Shared by the back handlers: it plays the back sound and returns list clicks to Review. Each
    /// caller closes its own layouts.
    /// </summary>
    void RevertOnUIBackClick() 
    {
        PlaySE("02_ClickBack");
        m_eState = eState.Review; 
    }

    /// <summary>
    /// Moves a window in the main UI's hierarchy through SetChildUILayoutAfterHeroScroll. The
    /// sub-windows call it before showing themselves.
    /// </summary>
    void SetUILayerToBottom(GameObject iUIGo)
    {
        MainUI.SetChildUILayoutAfterHeroScroll(iUIGo.transform);
    }
    /// <summary>
    /// Max is the filter's "all parts" value.
    /// </summary>
    void SetMaxStateForEquipPart() { SetNowReviewEquipPart(eEquipParts.Max); }
    /// <summary>
    /// -1 means no scroll item is selected. Scroll lookups with -1 are expected to find no object
    /// on screen.
    /// </summary>
    void SetNowSelectedToNegative() { m_nowIdx_ReviewEquip = -1; }
    /// <summary>
    /// Clears the selected flag on the module's selected list and zeroes the chosen counter. The
    /// chosen flags themselves are left unchanged.
    /// </summary>
    void SetOnSelectedEqToOff()
    {
        m_bkEqCounter = 0;
        foreach (Equip eachEq in GetOnSelectedBkEquip()) { eachEq.beSelected = false; }
    }
    /// <summary>
    /// The role's power is stored before a request so that ShowRolePowerChange can show the
    /// difference between before and after.
    /// </summary>
    void SetTempRolePower() { m_tempRolePower = NowOnSelectedRole().RolePower; }

    /// <summary>
    /// Shows the change from the snapshot to the role's power now, for example 1200 before and 1350
    /// after.
    /// </summary>
    void ShowRolePowerChange()
    {
        Singleton<HintForceViewModule>.Ins.ShowFightingForce(m_tempRolePower, NowOnSelectedRole().RolePower); 
    }

    /// <summary>
    /// Used after wear, unload and compare-back. The list cell at the old index loses its selected
    /// and chosen marks before the index is cleared.
    /// </summary>
    void CloseCompareLayoutAndSetNowIdxToNegative()
    {
        m_eState = eState.Review;
        OffSelectCheckScrollObj(m_nowIdx_ReviewEquip);
        SetNowSelectedToNegative();

        // While teaching is active the compare panel is left open, even though the state and
        // selection are reset.
        if(!Singleton<TeachingModule>.Ins.GetTeachingStatus())
            Layout(eEquipPage.Compare).SetActive(false);
    }

    /// <summary>
    /// Only the improve and promote pages are deactivated; the compare panel is left as it is.
    /// </summary>
    void CloseLayout_Improve_Promote_Compare()
    {
        Layout(eEquipPage.Improve).SetActive(false);
        Layout(eEquipPage.Promote).SetActive(false);
    }

    /// <summary>
    /// Review gives m_nowReviewEquip and AtBody gives the item worn in the reviewed slot. Any other
    /// state also gives m_nowReviewEquip.
    /// </summary>
    Equip GetNowSelectedEquip(eState ieState)
    {
        Equip iEquip = m_nowReviewEquip;
        if (ieState == eState.AtBody) { iEquip = GetWearEquipOnTargetEqNotch(); }

        return iEquip;
    }
    /// <summary>
    /// While the compare panel is still open, the list selection is kept so the panel keeps showing
    /// the same item.
    /// </summary>
    void OnClickBack_Improve()
    {
        RevertOnUIBackClick();
        if (!IsOnCompareLayout())
        {
            OffSelectCheckScrollObj(m_nowIdx_ReviewEquip);
            SetNowSelectedToNegative();
        }
         Layout(eEquipPage.Improve).SetActive(false);
    }
    /// <summary>
    /// Same steps as OnClickBack_Improve, for the promote page.
    /// </summary>
    void OnClickBack_Promote()
    {
        RevertOnUIBackClick();
        if (!IsOnCompareLayout())
        {
            OffSelectCheckScrollObj(m_nowIdx_ReviewEquip);
            SetNowSelectedToNegative();
        }

        Layout(eEquipPage.Promote).SetActive(false);
    }
    /// <summary>
    /// The slot whose toggle is cleared is found from m_nowReviewEquip or the filter part.
    /// CloseCompareLayoutAndSetNowIdxToNegative leaves both unchanged.
    /// </summary>
    void OnClickBack_Compare()
    {
        PlaySE("02_ClickBack");
        CloseCompareLayoutAndSetNowIdxToNegative();
        GetEqNotch().OffSelected();
    }

    /// <summary>
    /// Returns to Review and hides the inherit page. The list and compare panel stay as they were.
    /// </summary>
    void OnClickBack_Inherit()
    {
        RevertOnUIBackClick();
        Layout(eEquipPage.Inherit).SetActive(false);
    }

    /// <summary>
    /// Leaving breakdown clears selection marks and the counter, refreshes best-equipment data and
    /// red dots, restores the saved part filter, rebuilds the normal list and shows the page
    /// buttons again.
    /// </summary>
    void OnClickBack_Breakdown()
    {
        SetOnSelectedEqToOff();
        RevertOnUIBackClick();
        SetNowSelectedToNegative();
        // Uses the UI's live role, not the cached one.
        m_eqModule.OnUpdateRoleBestEquip(GetNowReviewRole());
        OnUpdateRedDot_AllEqNotchAndPage();
        // The part must be restored before the list rebuild so that the rebuild uses it.
        SetNowReviewEquipPart(m_cacheEqPartBeforeEnterBkEq);
        // m_eState is already back to Review, so this rebuild takes the role-specific list.
        OnUpdateScrollEquip();
        OpenBtn_Breakdown_Unload_Pickup_AutoEquip();
        Layout(eEquipPage.Breakdown).SetActive(false);
    }

    /// <summary>
    /// Entry is refused when IsAchievePlayerLv is true. Otherwise the state and target mode are
    /// stored before the page is drawn, because later clicks and requests read them.
    /// </summary>
    void OnClick_IntoImprove(eState ieEnterState)
    {
        PlaySE("01_ClickInto");
        Equip iImproveEquip = GetNowSelectedEquip(ieEnterState);
        if (iImproveEquip.IsAchievePlayerLv()) { HintViewMessge(eGameText.UIPhrase.CharacterGrowth.improve_max); }
        else
        {
            // The success animation is turned off so it starts fresh on the next improve.
            Layout(eImprove.Anima_ImproveEq).SetActive(false);
            Layout(eEquipPage.Improve).SetActive(true);
            m_eState = eState.Improve;
            m_eReviewOrAtBody = ieEnterState;
            OnSettingImproveLayout(iImproveEquip);
        }
    }

    /// <summary>
    /// Entry is refused at max star. OnSettingPromoteLayout reads the target again from
    /// ieEnterState.
    /// </summary>
    void OnClick_IntoPromote(eState ieEnterState)
    {
        PlaySE("01_ClickInto");
        Equip _eqPromote = GetNowSelectedEquip(ieEnterState);
        if (_eqPromote.IsMaxStar()) { HintViewMessge(eGameText.UIPhrase.CharacterGrowth.rank_up_max); }
        else
        {
            Layout(ePromote.Anima_PromoteEq).SetActive(false);
            Layout(eEquipPage.Promote).SetActive(true);
            m_eState = eState.Promote;
            m_eReviewOrAtBody = ieEnterState;
            OnSettingPromoteLayout(ieEnterState);
        }
    }

    /// <summary>
    /// Compares the item in the reviewed slot with m_nowReviewEquip. The module returns the
    /// transfer's cost and the levels and stars gained.
    /// </summary>
    void OnClick_IntoInherit(eState ieState)
    {
        PlaySE("01_ClickInto");
        SetUILayerToBottom(Layout(eEquipPage.Inherit));
        Layout(eEquipPage.Inherit).SetActive(true);
        m_eState = eState.Inherit;
        Equip _leftEquip = GetWearEquipOnTargetEqNotch();
        m_inheritNeedItem = m_eqModule.GetIneritSurplusItem(_leftEquip, m_nowReviewEquip);
        m_inheritSurplusItems.SetInheritData(m_inheritNeedItem);
        // The total cost is the two parts added, for example 300 promote plus 200 improve shows
        // 500.
        Layout(eInherit.Txt_InheritCostMoney).SetText((m_inheritNeedItem.PromoteCost + m_inheritNeedItem.ImproveCost).ToString());
        // This preview item is built locally from the promote ID and the reviewed level plus the
        // levels gained. It is used only for icons and the property comparison.
        Equip iRightEquip = new Equip(m_inheritNeedItem.PromoteEqID, m_nowReviewEquip.equipLV + m_inheritNeedItem.ImproveLv);
        List<PropertyCompare> iList_Property = m_eqModule.CombineProperty(_leftEquip, iRightEquip);
        // Fills the property rows with the combined worn-versus-preview comparison.
        m_inheritPropertyElmt.SetDateToElement(iList_Property);
        Layout(eInherit.Icon_CurrentEquip).GetComponent<EqIcon>().SetEquipIcon(_leftEquip);
        Layout(eInherit.Icon_InheritEquip).GetComponent<EqIcon>().SetEquipIcon(iRightEquip);
    }
    /// <summary>
    /// Order: show the page, close improve and promote, hide every main button except the filter,
    /// save and clear the part, set the state, clear old selections, then rebuild the list and
    /// reset the preview and counter text.
    /// </summary>
    void OnClick_IntoBreakdown()
    {
        PlaySE("01_ClickInto");
        Layout(eEquipPage.Breakdown).SetActive(true);
        Layout(eBreakdown.UI_OffState_Breakdown).SetActive(true);
        CloseLayout_Improve_Promote_Compare();
        OpenBtn_PickUp_CloseOtherBtn();
        // The part is cached before it is switched to Max, so breakdown lists every part and
        // leaving it restores the previous filter.
        m_cacheEqPartBeforeEnterBkEq = eEquipPart_NowReview;
        SetMaxStateForEquipPart();
        m_eState = eState.Breakdown;
        // Selection flags and the counter are reset on entry, so choices never carry over from an
        // earlier visit.
        SetOnSelectedEqToOff();
        // The state is already Breakdown, so SetEquipList takes the breakdown query.
        OnUpdateScrollEquipOnBreakdown();
        m_bkItems_review.OnResetBkItemCounter();
        UpdateEquipBreakdownCount();
    }
    void SetNowReviewEquipPart(eEquipParts iePart) { m_view_Filter.eEqPart_NowReview = iePart; }
    eEquipParts eEquipPart_NowReview { get { return m_view_Filter.eEqPart_NowReview;} }

    /// <summary>
    /// Opens the compare panel for the item worn in the reviewed slot, or hides the panel when that
    /// slot is empty.
    /// </summary>
    void SetBigEauipReview()
    {
        Layout(eEquipPage.Compare).SetActive(GetWearEquipOnTargetEqNotch() != null);
        if (Layout(eEquipPage.Compare).activeSelf)
        {
            // The stored index is set to 0, Review becomes the target mode, and the worn item
            // becomes m_nowReviewEquip.
            SetCurrentReviewIdxOnScroll(0);
            m_nowReviewEquip = GetWearEquipOnTargetEqNotch();
            m_eReviewOrAtBody = eState.Review;
            OnSettingCompareLayout();
        }
    }

    /// <summary>
    /// iIsOnState_UILightFrame is the slot's new toggle state. On opens the compare panel for that
    /// slot; off clears the selection and returns to all parts.
    /// </summary>
    void OnClick_EquipNotch(bool iIsOnState_UILightFrame, eEquipParts iEquipPart)
    {
        SetNowReviewEquipPart(iEquipPart);
        if (iIsOnState_UILightFrame) { SetBigEauipReview(); }
        else
        {
            OnHideReviewEquipInfo();
            SetMaxStateForEquipPart();
            SetNowSelectedToNegative();
        }

        // The list is rebuilt in both cases, because the part filter has changed.
        OnUpdateScrollEquip();
    }
    void OnUpdateTxt_FightingPower() { MainUI.OnSettingRoleFightingPower(); }
    /// <summary>
    /// The label follows the filter's current part, Max giving the "all" text.
    /// </summary>
    void OnUpdateTxt_EquipType() { Layout(eEquipPage.Txt_EquipType).SetText(m_view_Filter.GetLableTxt()); }
    void OnUpdateRedDot_Page()
    {
        MainUI.OnRedDotUpdate_EquipLable();
        MainUI.OnRedDotUpdate_FateLable();
    }

    void OnUpdateAllEquipNotch() { m_sixEquipNotch.OnUpdateEquipNotches(); }
    void OnUpdate_WearOrUnloadForSixEquipNotch() { m_sixEquipNotch.OnUpdate_forEquip_UnloadAllEquips(); }

    /// <summary>
    /// The reviewed slot's toggle is cleared unless the part resolves to the EMPTY placeholder.
    /// </summary>
    void OnHideReviewEquipInfo()
    {
        EquipNotch iEqNotch = GetEqNotch();
        if (!iEqNotch.IsEmptyNotch() && iEqNotch.IsReviewThisEqNotch()) {iEqNotch.OffSelected();}
        m_sixEquipNotch.OnHideMajorInfo();
    }

    void OnUpdateMajorInfoEqProperty()
    {
        m_sixEquipNotch.OnUpdateMajorInfoEqProperty();
    }

    /// <summary>
    /// Refreshes the level on the improved item's list cell, then the better-item markers on every
    /// built cell.
    /// </summary>
    void OnUpdateImproveEqOnScroll(eState ieEnterState)
    {
        EquipElement iFindMe = GetEquipElement(ieEnterState);
        // Unity's bool test skips the update when no cell component was found.
        if (iFindMe) { iFindMe.OnImproveUpdate(); }
        ForeachScrollIconToRefreshBetterEqState();
    }

    /// <summary>
    /// Improving a worn item changes only the reviewed slot's level and the power text.
    /// </summary>
    void OnUpdateImproveEqOnEqNotch()
    {
        m_sixEquipNotch.OnUpdateImprove(GetNowEquipPart());
        OnUpdateTxt_FightingPower();
    }

    /// <summary>
    /// Same as OnUpdateImproveEqOnScroll, but for stars.
    /// </summary>
    void OnUpdatePromoteEqOnScroll(eState ieEnterState)
    {
        EquipElement iFindMe = GetEquipElement(ieEnterState);
        if (iFindMe) { iFindMe.OnPromoteUpdate(); }
        ForeachScrollIconToRefreshBetterEqState();
    }

    /// <summary>
    /// 移除放在升級素材的裝備，並刷新目前裝備位置
    /// </summary>
    void OnRemoveEqOnScroll(List<Equip> iList_NeedRemoveEq)
    {
        // The current element is captured before the removal, because removing entries shifts the
        // indices of later items.
        EquipElement _currentElement = GetEquipElement(m_eReviewOrAtBody);
        // If no cell was found, the target is taken from GetNowSelectedEquip instead.
        Equip _currentSelectedEq = _currentElement != null ? _currentElement.Equip : GetNowSelectedEquip(m_eReviewOrAtBody);
        foreach (Equip iRemoveEq in iList_NeedRemoveEq)
        {
            // Remove takes out the first matching reference. Items not in the list are skipped.
            m_list_equipOnScroll.Remove(iRemoveEq);
        }
        // With no target, the entries are removed but the cells are not refilled here.
        if(_currentSelectedEq != null)
        {
            RefillScrollCell();
            // This can be -1 if the reviewed item was itself among the removed entries.
            int iScrollIdx = m_list_equipOnScroll.FindIndex(iEq => iEq == _currentSelectedEq);
            // The last-click index and the selection index both move to the item's new place, so
            // the next click unmarks the right cell.
            EquipElement.SetLastClick(iScrollIdx);
            SetCurrentReviewIdxOnScroll(iScrollIdx);
        }
    }

    /// <summary>
    /// Promoting a worn item refreshes its slot's stars, the power text and the power change
    /// display.
    /// </summary>
    void OnUpdatePromoteEqOnEqNotch()
    {
        m_sixEquipNotch.OnUpdatePromote(GetNowEquipPart());
        OnUpdateTxt_FightingPower();
        ShowRolePowerChange();
    }

    /// <summary>
    /// After a wear, the compare panel closes and the list is rebuilt so the worn flags show.
    /// </summary>
    void OnUpdateWearEqOnScroll()
    {
        CloseCompareLayoutAndSetNowIdxToNegative();
        OnUpdateScrollEquip();
    }

    /// <summary>
    /// Updates the slot for the newly worn item's part. The slot controller reopens the compare
    /// panel if that slot is under review.
    /// </summary>
    void OnUpdateWearEqOnEqNotch()
    {
        m_sixEquipNotch.OnUpdateWearEq(m_nowReviewEquip);
        OnUpdateTxt_FightingPower();
        ShowRolePowerChange();
    }

    /// <summary>
    /// Unload refresh: the compare panel closes, the list is rebuilt and the power change is shown.
    /// </summary>
    void OnUpdateUnloadEqOnScroll()
    {
        CloseCompareLayoutAndSetNowIdxToNegative();
        OnUpdateScrollEquip();
        OnUpdateTxt_FightingPower();
        ShowRolePowerChange();
    }

    /// <summary>
    /// Used by both unload-all requests. All six slots are redrawn before the list.
    /// </summary>
    void OnUpdateUnloadAllEqs()
    {
        OnUpdate_WearOrUnloadForSixEquipNotch();
        OnUpdateUnloadEqOnScroll();
        OnUpdateRedDot_Page_AllRoleIcon();
    }

    /// <summary>
    /// Clears only the reviewed part's slot.
    /// </summary>
    void OnUpdateUnloadEqOnEqNotch()
    {
        m_sixEquipNotch.OnUpdateUnloadOneEquip(GetNowEquipPart());
    }

    void OnUpdateRedDot_EqNotch() { GetEqNotch().OnUpdateRedDot(); }
    /// <summary>
    /// Red dots for all six slots, then the equipment and fate tabs.
    /// </summary>
    void OnUpdateRedDot_AllEqNotchAndPage()
    {
        m_sixEquipNotch.OnUpdateRedDot_AllEqNotch();
        OnUpdateRedDot_Page();
    }

    /// <summary>
    /// Red dots for the equipment tab and the current role's icon.
    /// </summary>
    void OnUpdateRedDot_Page_MyRoleIcon()
    {
        MainUI.OnRedDotUpdate_EquipLable();
        MainUI.OnRedDotUpdate_CurrentRoleIcon();
    }

    /// <summary>
    /// Red dots for the tabs and every role icon in the main UI's scroll.
    /// </summary>
    void OnUpdateRedDot_Page_AllRoleIcon()
    {
        OnUpdateRedDot_Page();
        MainUI.OnRedDotUpdate_ScrollIcon();
    }

    /// <summary>
    /// No bound check happens here; OnClick_ScrlEqIcon checks the cap before calling.
    /// </summary>
    void OnIncreaseBkEqCounter()
    {
        m_bkEqCounter++;
        UpdateEquipBreakdownCount();
    }
    /// <summary>
    /// Called by the filter window's confirm button.
    /// </summary>
    void OnUpdateFilter() { OnUpdateScrollEquip(); }

    /// <summary>
    /// After a breakdown reply, this refreshes bag amounts, the list, red dots and the owned-count
    /// text.
    /// </summary>
    void OnUpdateBreakdownEvent()
    {
        m_bkItems_InBag.UpdateBkItemAmount();
        OnUpdateScrollEquipOnBreakdown();
        OnUpdateRedDot_Page_AllRoleIcon();
        UpdateEquipPageAmount();
    }

    /// <summary>
    /// Rebuilds the list data, then the visible cells.
    /// </summary>
    void OnUpdateScrollEquip()
    {
        SetEquipList();
        RefillScrollCell();
    }

    /// <summary>
    /// Same steps as OnUpdateScrollEquip. The list choice depends on m_eState, not on which of the
    /// two is called.
    /// </summary>
    void OnUpdateScrollEquipOnBreakdown()
    {
        SetEquipList();
        RefillScrollCell();
    }

    void RefillScrollCell()
    {
        // Upgrade and fate markers on list icons are hidden while on the breakdown page and shown
        // everywhere else.
        EquipElement.IsShowEquipRiseUp = !IsOnBreakdownPage();
        // Teaching tags are given out again on every refill, so the record of tags already used
        // starts empty each time.
        m_EquipTeachingIDList.Clear();

        int iChildCount = m_loopScrl_totalEquip.content.childCount;
        // When the content's child count is not a multiple of five, all cells are cleared before
        // the refill. Otherwise the existing cells are reused by RefillCells(0).
        if(iChildCount % 5 != 0)
        {
            m_loopScrl_totalEquip.ClearCells();
        }

        // totalCount is reset to the new list length before RefillCells(0) rebuilds from the first
        // item.
        m_loopScrl_totalEquip.totalCount = m_list_equipOnScroll.Count;
        m_loopScrl_totalEquip.RefillCells(0);
        // The part label is refreshed as well, since a filter change leads here.
        OnUpdateTxt_EquipType();
    }
    /// <summary>
    /// 刷新相同部位的優劣態勢
    /// </summary>
    void ForeachScrollIconToRefreshBetterEqState()
    {
        // Only cells that exist under the content are refreshed. Others get their state when they
        // are built.
        foreach (Transform iElmtTransform in m_loopScrl_totalEquip.content)
        {
            EquipElement iElement = iElmtTransform.GetComponent<EquipElement>();
            // The component is used without a check, so every content child must carry
            // EquipElement.
            iElement.OnRefreshBetterEqState();
        }
    }

    void OnDecreaseBkEqCounter()
    {
        m_bkEqCounter--;
        UpdateEquipBreakdownCount();
    }

    /// <summary>
    /// The owned count comes from EquipModule.GetEquipAmount, not from the filtered list.
    /// </summary>
    void UpdateEquipPageAmount() { GetGO(Layout(eEquipPage.EquipNumTotal).transform, "Text").SetText(m_eqModule.GetEquipAmount().ToString()); }
    void UpdateEquipBreakdownCount() { Layout(eBreakdown.Txt_CurrentChoose).SetText(m_bkEqCounter.ToString()); }

    /// <summary>
    /// On breakdown, only the filter button stays visible.
    /// </summary>
    void OpenBtn_PickUp_CloseOtherBtn()
    {
        CloseBtn_Breakdown_Unload_Pickup_AutoEquip();
        Layout(eEquipPage.Click_Pickup).SetActive(true);

    }
    void OpenBtn_Breakdown_Unload_Pickup_AutoEquip()
    {
        Layout(eEquipPage.Click_IntoBreakdown).SetActive(true);
        Layout(eEquipPage.Click_UnloadEquips).SetActive(true);
        Layout(eEquipPage.Click_Pickup).SetActive(true);
        Layout(eEquipPage.Click_AutoEquip).SetActive(true);
    }

    void CloseBtn_Breakdown_Unload_Pickup_AutoEquip()
    {
        Layout(eEquipPage.Click_IntoBreakdown).SetActive(false);
        Layout(eEquipPage.Click_UnloadEquips).SetActive(false);
        Layout(eEquipPage.Click_Pickup).SetActive(false);
        Layout(eEquipPage.Click_AutoEquip).SetActive(false);
    }

    /// <summary>
    /// A three-button dialog. Cancel has no callback; the other two unload this role's items or
    /// every role's items.
    /// </summary>
    void OnClick_UnloadEquipsShowType()
    {
        PlaySE("01_ClickInto");
        List<ManyBtnInfo> iList_BtnInfo = new List<ManyBtnInfo>();
        iList_BtnInfo.Add(new ManyBtnInfo()
        {
            btnName = GetGameText(eGameText.UIPhrase.Global.Cancel_text),
            btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal,
        });

        iList_BtnInfo.Add(new ManyBtnInfo()
        {
            btnName = GetGameText(eGameText.DialogSentence.btn_unload_single_role),
            btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal,
            ClickCallBack = OnClick_UnloadEquips_Role,
        });

        iList_BtnInfo.Add(new ManyBtnInfo()
        {
            btnName = GetGameText(eGameText.DialogSentence.btn_unload_all_role),
            btnColorType = ManyBtnInfo.ManyBtnInfoColorType.Normal,
            ClickCallBack = OnClick_UnloadEquips_AllRole,
        });

        Singleton<GlobalUIModule>.Ins.ManyBtn_TextDialog(GetGameText(eGameText.DialogSentence.title_unload_all_equip),
                                                          GetGameText(eGameText.DialogSentence.message_unload_all_equip),
                                                          iList_BtnInfo);       
    }

    /// <summary>
    /// The snapshot is taken first so the reply can show the power change.
    /// </summary>
    void OnClick_UnloadEquips_Role()
    {
        PlaySE("45_suitDown");
        SetTempRolePower();
        NetWork.RequestUnloadRoleEquips(NowOnSelectedRole(),OnUpdateUnloadAllEqs);
    }
    /// <summary>
    /// Same as the single-role unload, but for every role; the reply refresh is shared.
    /// </summary>
    void OnClick_UnloadEquips_AllRole()
    {
        PlaySE("45_suitDown");
        SetTempRolePower();
        NetWork.RequestUnloadAllRoleEquips(OnUpdateUnloadAllEqs);
    }

    /// <summary>
    /// These test whether page objects are active, independent of m_eState.
    /// </summary>
    bool IsOnPromoteLayer() { return Layout(eEquipPage.Promote).activeSelf; }
    bool IsOnImproveLayer() { return Layout(eEquipPage.Improve).activeSelf; }
    bool IsOnCompareLayer() { return Layout(eEquipPage.Compare).activeSelf; }
    bool IsOnBreakdownLayer() { return Layout(eEquipPage.Breakdown).activeSelf; }

    /// <summary>
    /// Public queries for the owning UI. The second layer is improve or promote; the first layer is
    /// compare or breakdown.
    /// </summary>
    public bool IsReviewSecondLayer() { return IsOnPromoteLayer() || IsOnImproveLayer(); }
    public bool IsReviewFirstLayer() { return IsOnCompareLayer() || IsOnBreakdownLayer(); }
    /// <summary>
    /// Closes one second-layer page, checking promote before improve.
    /// </summary>
    public void CloseSecondLayer()
    {
        if (IsOnPromoteLayer()) { OnClickBack_Promote(); }
        else if (IsOnImproveLayer()) { OnClickBack_Improve(); }
    }
    /// <summary>
    /// Closes compare before breakdown when both are open.
    /// </summary>
    public void CloseOneLayer()
    {
        if (IsOnCompareLayer()) { OnClickBack_Compare(); }
        else if (IsOnBreakdownLayer()) { OnClickBack_Breakdown(); }
    }

    /// <summary>
    /// Start hides the object after building, so the owner shows it again here.
    /// </summary>
    public void OnActiveUIView()
    {
        gameObject.SetActive(true);
    }

    public void RefreshTransferView()
    {
        RefreshView();
    }

    /// <summary>
    /// True when the UI's clicked role differs from the cached one, meaning RefreshView has not run
    /// since the role changed.
    /// </summary>
    public bool IsReviewRoleChange()
    {
        return NowOnSelectedRole() != GetNowReviewRole();
    }

    /// <summary>
    /// 重置此UI的所有數據，若目前不處在分解頁面
    /// </summary>
    void RefreshView()
    {
        // Role, slots and power are refreshed first, then any open slot review is redrawn.
        OnSettingRoleWearEquipAndBaseInfo();
        OnUpdateMajorInfoEqProperty();
        // While on the breakdown page the sub-pages and list are left untouched, so the chosen
        // items survive a refresh.
        if (!IsOnBreakdownPage()) 
        {
	        CloseLayout_Improve_Promote_Compare();
	        OnUpdateScrollEquip();
        }
    }

    bool IsTargetTeachEq_NotBeEquipped(Equip iEq_OnScroll,out string iOutKey_TeachId)
    {
        // "-1" is the "not a teaching item" value. Any other value means the item matched one of
        // the three teaching IDs.
        iOutKey_TeachId = "-1";
        // Three teaching IDs map to three fixed keys, checked in this order.
        if(iEq_OnScroll.IsSameEquipID(RPS_Const.Teach_EquipImprove)) { iOutKey_TeachId = "01_04"; }
        else if(iEq_OnScroll.IsSameEquipID(RPS_Const.Teach_EquipBreakdown)) {iOutKey_TeachId = "01_34";}
        else if(iEq_OnScroll.IsSameEquipID(RPS_Const.Teach_EquipPromote)) {iOutKey_TeachId = "01_35"; }
        
        // A teaching item that is already equipped is never tagged.
        bool iIsTarget = (!iOutKey_TeachId.Equals("-1")) && ( !iEq_OnScroll.IsEquipped);
        // Each teaching key is attached to at most one scroll cell per refill. For example, with
        // two unequipped copies of the improve teaching item, only the first one built gets the
        // tag.
        bool iIsNotRepeatTargetTeachID = iIsTarget && (!m_EquipTeachingIDList.Contains(iOutKey_TeachId));
        
        // The key is recorded only for the first matching cell, so later cells with the same key
        // fail this test.
        if (iIsNotRepeatTargetTeachID)
            m_EquipTeachingIDList.Add(iOutKey_TeachId);
        
        return iIsTarget && iIsNotRepeatTargetTeachID;
    }

    /// <summary>
    /// Called by the loop scroll for each built cell with its data index. The cell is marked
    /// selected when that index equals m_nowIdx_ReviewEquip.
    /// </summary>
    void OnScroll_EqElmtCreate(Transform iIcon, int iIdx)
    {
        EquipElement iEqElement = iIcon.GetComponent<EquipElement>();
        Equip iEqOnScroll = m_list_equipOnScroll[iIdx];
        bool iIsSelected = iIdx == m_nowIdx_ReviewEquip;

        string iOutKeyTeachId;
        // IsTargetTeachEq_NotBeEquipped adds to m_EquipTeachingIDList, and the && short circuit
        // means it runs only in teaching mode.
        if (IsTeachingMode() && IsTargetTeachEq_NotBeEquipped(iEqOnScroll, out iOutKeyTeachId))
        {
            iEqElement.SetTeachEquipIcon(iIdx, iEqOnScroll, iOutKeyTeachId, iIsSelected);
        }
        else { iEqElement.SetEquipIcon(iIdx, iEqOnScroll, iIsSelected); }      
    }

    void OnCompareScrollPropertyUpdate(GameObject iElementGo, PropertyCompare iPropertyCompare)
    {
        iElementGo.GetComponent<ComparePropertyElement>().SetPropertyCompare(iPropertyCompare);
    }

    void OnInheritPropertyUpdate(GameObject iElementGo, PropertyCompare iPropertyCompare)
    {
        iElementGo.GetComponent<InheritPropertElement>().SetCompareProperty(iPropertyCompare);
    }

    /// <summary>
    /// The breakdown button is greyed out whenever nothing is chosen, that is when the counter is 0
    /// or below.
    /// </summary>
    void OnUpdateBreakdownBtnState() { Layout(eBreakdown.UI_OffState_Breakdown).SetActive(m_bkEqCounter <= 0); }
    /// <summary>
    /// iLastClickIdx is the previously clicked cell, tracked by EquipElement. The new selection and
    /// target are stored before the state decides what the click does.
    /// </summary>
    void OnClick_ScrlEqIcon(int iLastClickIdx,EquipElement iCurrentElement)
    {
        PlaySE("04_ClickToUse1");
        SetCurrentReviewIdxOnScroll(iCurrentElement.Idx);
        m_nowReviewEquip = iCurrentElement.Equip;
        m_eReviewOrAtBody = eState.Review;
        bool iIsOnBreakdownPage = IsOnBreakdownPage();
        if (iIsOnBreakdownPage) 
        {
            // On breakdown, only the selected mark moves. The chosen mark records breakdown picks
            // and is changed below.
            OffSelectScrollObj(iLastClickIdx);
            iCurrentElement.OnSelectState();
        }
        else
        {
            // Elsewhere the previous cell loses both marks and the new cell gets both.
            OffSelectCheckScrollObj(iLastClickIdx);
            iCurrentElement.OnSelectAndCheckState();
        }
        
        // In Review state, clicking a list item opens the compare panel. In the other states the
        // click feeds the open sub-page instead.
        if (m_eState == eState.Review) { Layout(eEquipPage.Compare).SetActive(true); }
        else if (iIsOnBreakdownPage)
        {
            // A click toggles the pick: an unchosen item is added while under the cap, and a
            // chosen item is always removed, even at the cap.
            bool iBeNotChosen = !m_nowReviewEquip.IsChosen;
            // At most RPS_Const.EQUIPBROKEN_AMOUNT items can be chosen. A click beyond that cap on
            // an unchosen item only shows the "can't break down" hint.
            if (iBeNotChosen && m_bkEqCounter < RPS_Const.EQUIPBROKEN_AMOUNT)
            {
                OnIncreaseBkEqCounter();
                iCurrentElement.OnCheckState();
                m_bkItems_review.AddBreakdownEquip(m_nowReviewEquip);
                // The breakdown button is enabled as soon as one item is chosen.
                Layout(eBreakdown.UI_OffState_Breakdown).SetActive(false);
            }

            else if (m_nowReviewEquip.IsChosen)
            {
                OnDecreaseBkEqCounter();
                iCurrentElement.OffCheckState();
                m_bkItems_review.RemoveBreakdownEquip(m_nowReviewEquip);
                // The button greys out again only when the count falls to 0.
                OnUpdateBreakdownBtnState();
            }
            else { HintViewMessge(eGameText.UIPhrase.CharacterGrowth.tip_cant_breakdown); }
        }
        else if (m_eState == eState.Improve) { OnSettingImproveLayout(m_nowReviewEquip); }
        else if (m_eState == eState.Promote) { OnSettingPromoteLayout();}

        // A click made on any page also refreshes the compare panel if it is open.
        if(IsOnCompareLayout())
        {
            // The compare side is treated as "at body" when the clicked item is already worn by
            // someone.
            m_eReviewOrAtBody = m_nowReviewEquip.IsEquipped ? eState.AtBody : eState.Review;
            OnSettingCompareLayout();
        }
    }

    void SetCurrentReviewIdxOnScroll(int iIdx) { m_nowIdx_ReviewEquip = iIdx; }

    /// <summary>
    /// Counts the selected role's non-empty slots and uses that count as the search range. For
    /// example, 4 worn items give a range of 7.
    /// </summary>
    int GetIdx_EqOnBody()
    {
        int iHowManyEqCanWeardOnBody = 0;
        foreach (Equip iEq in NowOnSelectedRole().WearedEquips)
        {
            if(iEq != null) {++iHowManyEqCanWeardOnBody;}
        }

        return FindIdx_EqOnBody(iHowManyEqCanWeardOnBody);
    }
    /// <summary>
    /// Searches only the start of the list for the item worn in the reviewed part. The default
    /// range of 1 becomes 4.
    /// </summary>
    int FindIdx_EqOnBody(int iRange = 1)
    {
        Equip _wearEquip = GetWearEq_ReviewPart();
        // For example, a role wearing 2 items gives a range of 2+3 = 5. The range is capped to the
        // list length so that FindIndex does not go past the end.
        iRange += 3;//如果前幾個部位屬於新手引導裝備時。我們會進行裝備排序，因此會多補幾個範圍搜索。
        // The cap keeps FindIndex's count in range. For example, a list of 3 with a range of 5
        // searches 3 entries.
        if(iRange > m_list_equipOnScroll.Count) {iRange = m_list_equipOnScroll.Count;}

        // This returns -1 when the worn item is not within the first iRange entries.
        return m_list_equipOnScroll.FindIndex(0,iRange, iEquip => iEquip == _wearEquip);
    }
    /// <summary>
    /// Gives the scroll index of the improve or promote target. For Review it is the stored index;
    /// for AtBody it depends on the filter and on teaching mode.
    /// </summary>
    int GetEqIdx_AtBodyOrAtScroll(eState ieEnterState)
    {
        int _index = m_nowIdx_ReviewEquip;
        if (ieEnterState == eState.AtBody)
        {
            // When the filter shows a single part, the worn item is expected at index 0 outside
            // teaching mode.
            if (!IsReviewAllEqs())
            {
                _index = IsTeachingMode() ? FindIdx_EqOnBody(1) : 0; /*如果進行分解 教學，則索引值會改變*/
            }
            else
            {
                // This only searches for the worn item when the item being improved or promoted is
                // not already the one under review. Otherwise the stored scroll index is kept.
                if (!IsNowReviewEq_ImproveOrPromote(GetNowSelectedEquip(ieEnterState))) { _index = GetIdx_EqOnBody(); }
            }
        }

        return _index;
    }

    EquipElement GetEquipElement(eState ieEnterState)
    {
        // The index may point to a cell that is off screen. Callers such as
        // OnUpdateImproveEqOnScroll check the component before using it.
        ScrollObjectOnScreen iObj = GetObjOnScroll(GetEqIdx_AtBodyOrAtScroll(ieEnterState));
        return iObj.GetComponent<EquipElement>();
    }
    ScrollObjectOnScreen GetObjOnScroll(int iIdx)
    {
        // Returns the scroll's wrapper for a data index. IsExistOnScreen tells whether a built
        // cell backs it.
        return m_loopScrl_totalEquip.GetDataIndexObject(iIdx);
    }

    void OffSelectScrollObj(int iIdx)
    {
        ScrollObjectOnScreen iObj = GetObjOnScroll(iIdx);
        // The state is only cleared on cells currently on screen. Off-screen cells take their
        // state from the Equip flags on refill.
        if (iObj.IsExistOnScreen()) { iObj.GetComponent<EquipElement>().OffSelectState(); }
    }
    /// <summary>
    /// Same as OffSelectScrollObj, but also clears the chosen mark.
    /// </summary>
    void OffSelectCheckScrollObj(int iIdx)
    {
        ScrollObjectOnScreen iObj = GetObjOnScroll(iIdx);
        if (iObj.IsExistOnScreen()) { iObj.GetComponent<EquipElement>().OffSelectAndCheckState();}
    }


    void OnCloseGroup_CompareEqFunc() { Layout(eCompare.Group_ClickCompareEqFunc).SetActive(false); }
    void OnOpenGroup_Compare() { Layout(eCompare.Group_ClickCompareEqFunc).SetActive(true); }
    void OnCloseGroup_CurrenEqFunc(){ Layout(eCompare.Group_ClickCurrentEqFunc).SetActive(false); }
    void OnSwitchCompareEqBtn()
    {
        // The multi-button "equip" is shown only when the current-item group is visible. Otherwise
        // the single equip button replaces it. Only the visible one carries teaching ID "01_05".
        ClickObj_Equip(eCompare.Group_ClickCompareEqFunc).SetActive(Layout(eCompare.Group_ClickCurrentEqFunc).activeSelf);
        ClickObj_SingleEquip().SetActive(!ClickObj_Equip(eCompare.Group_ClickCompareEqFunc).activeSelf);
        ClickObj_Equip(eCompare.Group_ClickCompareEqFunc).GetComponent<BtnClickEvent>().InputID = ClickObj_Equip(eCompare.Group_ClickCompareEqFunc).activeSelf ? "01_05" : "-1";
        ClickObj_SingleEquip().GetComponent<BtnClickEvent>().InputID = ClickObj_SingleEquip().activeSelf ? "01_05" : "-1";
    }
    /// <summary>
    /// Worn side when there is a compared item: the group shows, with inherit and unload hidden.
    /// </summary>
    void OnOpenGroup_CurrenEqInheritState()
    {
        Layout(eCompare.Group_ClickCurrentEqFunc).SetActive(true);
        ClickObj_IntoInherit(eCompare.Group_ClickCurrentEqFunc).SetActive(false);
        ClickObj_UnloadEquip(eCompare.Group_ClickCurrentEqFunc).SetActive(false);
    }
    /// <summary>
    /// Worn side alone: unload shows and inherit stays hidden.
    /// </summary>
    void OnOpenGroup_CurrenEqUnloadState()
    {
        Layout(eCompare.Group_ClickCurrentEqFunc).SetActive(true);
        ClickObj_IntoInherit(eCompare.Group_ClickCurrentEqFunc).SetActive(false);
        ClickObj_UnloadEquip(eCompare.Group_ClickCurrentEqFunc).SetActive(true);
    }

    eEquipParts GetNowEquipPart() 
    {
        // In "all parts" review the part comes from the reviewed item, or Max when none is
        // selected. Otherwise it comes from the filter.
        return IsReviewAllEqs() ? (m_nowReviewEquip == null ? eEquipParts.Max : m_nowReviewEquip.eEquipPart)
                                : eEquipPart_NowReview; 
    }

    /// <summary>
    /// Logs the part on each call. Max returns the EMPTY placeholder from the slot controller.
    /// </summary>
    EquipNotch GetEqNotch()
    {
        Debug.Log("GetNowEquipPart() : " + GetNowEquipPart());
        return m_sixEquipNotch.GetEquipNotch(GetNowEquipPart());
    }
    /// <summary>
    /// Null when the reviewed slot is empty or the part is Max, since EMPTY never holds an item.
    /// </summary>
    Equip GetWearEquipOnTargetEqNotch() { return GetEqNotch().GetWearEquip(); }

    Equip GetWearEquipOnTargetEqNotch(out Equip iOut_CompareEquip)
    {
        Equip iWearEquip = GetWearEquipOnTargetEqNotch();
        // When the reviewed item is the one worn, the compare side is null, so only the left icon
        // and the unload buttons are shown.
        iOut_CompareEquip = (iWearEquip == m_nowReviewEquip ) ? null : m_nowReviewEquip;
        return iWearEquip;
    }

    void OnUpdateGroupBtnState(Equip iLeftEquip, Equip iRightEquip)
    {
        // If there is a compare item, the worn side gets its inherit layout, or is hidden when the
        // slot is empty. If there is no compare item, the worn side shows the unload button.
        if(iRightEquip != null)
        {
            OnOpenGroup_Compare();
            if(iLeftEquip != null)
            {
                OnOpenGroup_CurrenEqInheritState();
            }
            else
            {
                OnCloseGroup_CurrenEqFunc();
            }
            // Runs after the worn group is set, because it reads that group's active state.
            OnSwitchCompareEqBtn();
        }
        else
        {
            OnCloseGroup_CompareEqFunc();
            OnOpenGroup_CurrenEqUnloadState();
        }
    }
    /// <summary>
    /// The left icon is the worn item and the right icon is the compared item. A null item shows
    /// the icon's empty state.
    /// </summary>
    void OnSettingCompareLayout()
    {
        Equip iCompareEq;
        Equip iWearEq = GetWearEquipOnTargetEqNotch(out iCompareEq);
        OnUpdateGroupBtnState(iWearEq, iCompareEq);	
        Layout(eCompare.CurrentEquip).GetComponent<EqIcon>().SetEquipIcon(iWearEq);
        Layout(eCompare.CompareEquip).GetComponent<EqIcon>().SetEquipIcon(iCompareEq);
        OnUpdateCompareProperty();
    }

    /// <summary>
    /// Rebuilds the compare rows: the combined property rows, plus one skill row at the end when
    /// either side has a passive skill.
    /// </summary>
    void OnUpdateCompareProperty()
    {
        Equip iCompareEq;
        Equip iWearEq = GetWearEquipOnTargetEqNotch(out iCompareEq);
        List<PropertyCompare> iList_Combine = m_eqModule.CombineProperty(iWearEq, iCompareEq);
        PropertyCompare iSkill = null;
        // The skill row is added only when at least one side has a passive skill. A side with no
        // skill keeps its description empty, which the element shows as "no skill".
        if(iWearEq != null && iWearEq.IsExistPassiveSkill())
        {
            iSkill = new PropertyCompare();
            iSkill.SetCurrentSkillDes(iWearEq.ToSkillDes());
        }

        if (iCompareEq != null && iCompareEq.IsExistPassiveSkill())
        {
            // The skill row can carry only the new description when the worn side has none.
            if(iSkill == null) { iSkill = new PropertyCompare(); }
            iSkill.SetNewSkillDes(iCompareEq.ToSkillDes());
        }

        if(iSkill != null) { iList_Combine.Add(iSkill); }
        m_comparePropertyElmt.SetDateToElement(iList_Combine);
    }
    /// <summary>
    /// Draws the improve page for iReviewEquip: bag amount, levels before and after one level,
    /// cost, button states, and property rows built from both property lists.
    /// </summary>
    void OnSettingImproveLayout(Equip iReviewEquip)
    {
        Item iImproveDust = GetItem_ImproveDust();
        // Preview item one level higher. Its properties fill the right-hand column.
        Equip iEqAfterImprove = iReviewEquip.GetEq_ImproveOne();
        Layout(eImprove.Txt_ImproveDustAmountInBag).SetText(iImproveDust.amount.ToString());
        Layout(eImprove.Icon_ImproveEquip).GetComponent<EqIcon>().SetEquipIcon(iReviewEquip);
        // Both levels use the plusOne_text format, for example 4 and then 5.
        Layout(eImprove.Txt_CurrentLv).SetText(eGameText.UIPhrase.Global.plusOne_text, iReviewEquip.equipLV);
        Layout(eImprove.Txt_ImproveLv).SetText(eGameText.UIPhrase.Global.plusOne_text, iEqAfterImprove.equipLV);
        // At max level the dust group is hidden and the max tip shown.
        Layout(eImprove.Group_ImproveDust).SetActive(!iReviewEquip.IsMaxLv());
        Layout(eImprove.UI_Tip_MaxLv).SetActive(iReviewEquip.IsMaxLv());
        // At max level the cost shows a dash and the dust icon is not rebuilt.
        if (Layout(eImprove.UI_Tip_MaxLv).activeSelf)
        {
            Layout(eImprove.Txt_ImproveCost).SetText(eGameText.UIPhrase.Global.dashdash);
        }
        else
        {
            // Coin and dust costs for one level.
            ImproveCost _reqImproveCost = iReviewEquip.GetEnhanceConsume();
            Layout(eImprove.Txt_ImproveCost).SetText(_reqImproveCost.Cost_Coin.ToString());
            UI_CacheItemIcon _cacheItemIcon = GetCacheItemIcon_ImproveDust();
            // The callback runs once the cached icon is ready and sets the needed dust count on
            // it.
            _cacheItemIcon.SetItem(iImproveDust, (iItemIcon) =>
            {
                iItemIcon.SetNum(_reqImproveCost.Cost_Dust);
                // The click handler is added only once per icon object, so later calls keep the
                // first handler. That handler captured the dust item fetched on that first call.
                if (iItemIcon.gameObject.GetComponent<BtnClickEvent>() == null)
                {
                    BtnClickEvent iClickEvent_ItemInfo = iItemIcon.gameObject.AddComponent<BtnClickEvent>();
                    iClickEvent_ItemInfo.OnBtnClickCall = () =>
                    {
                        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                        OnLoading();
                        // Opens the material source UI for the dust item. The loading overlay is
                        // removed once that UI is created.
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GetMaterial>("Global_GetMaterial",
                                                                                                         iUIView_GetMaterial =>
                                                                                                         {
                                                                                                             OffLoading();
                                                                                                         },
                                                                                                         iImproveDust.itemID);
                    };
                         
                }
            });
            
        }
        
        // The same check greys out both the improve button and the one-key button.
        bool isCantImprove = IsCantImprove(iReviewEquip);
        Layout(eImprove.UI_OffImprove).SetActive(isCantImprove);
        Layout(eImprove.UI_OffImprove_OneKey).SetActive(isCantImprove);

        List<PropertyType> iOne_List = m_eqModule.GetEquipPropValues(iReviewEquip);
        List<PropertyType> iTwo_List = m_eqModule.GetEquipPropValues(iEqAfterImprove);
        // 变换时名称和数值分开处理
        // 属性名称文本
        StringBuilder iPropertyName = new StringBuilder();
        // 当前数值文本
        StringBuilder iPropertyValue = new StringBuilder();
        // 提升数值文本
        StringBuilder iPropertyValue_Promote = new StringBuilder();
        // 百分号替换文本
        string iPercentageSign = GetGameText(eGameText.UIPhrase.Global.percent);

        // Both property lists are read by the same index, so the after-improve list must hold at
        // least as many entries in the same order.
        int _iPropertyCount = iOne_List.Count;
        // Builds three newline-separated texts with one line per property, so names and both value
        // columns line up by line.
        for (byte bI = 0; bI < _iPropertyCount; bI++)
        {
            PropertyType iProperty = iOne_List[bI];
            // 加入转行符
            if (bI != 0)
            {
                iPropertyName.Append("\n");
                iPropertyValue.Append("\n");
                iPropertyValue_Promote.Append("\n");
            }
            // 属性名称
            iPropertyName.Append(iProperty.Name);
            // 数值要处理百分比符号
            if (iProperty.IsPercentage)
            {
                // The percent text is used as a format string, with the value as its argument.
                iPropertyValue.AppendFormat(iPercentageSign, iProperty.Value);
                iPropertyValue_Promote.AppendFormat(iPercentageSign, iTwo_List[bI].Value);
                // Percent values skip the plain appends below.
                continue;
            }
            iPropertyValue.Append(iProperty.Value);
            iPropertyValue_Promote.Append(iTwo_List[bI].Value);
        }
        // 属性名称文本赋值
        Layout(eImprove.Txt_PropertyName).SetText(iPropertyName.ToString());
        // 当前数值文本赋值
        Layout(eImprove.Txt_PropertyValue).SetText(iPropertyValue.ToString());
        // 提升数值文本赋值
        Layout(eImprove.Txt_PropertyValue_Promote).SetText(iPropertyValue_Promote.ToString());
        // 箭头设置
        int iArraySize = Layout(eImprove.Arrow).transform.childCount - 1;
        // Arrow children with an index below property count + 1 are shown. For example, 3
        // properties activate children 0 to 3 and hide the rest.
        int _imaxPropertyCount = _iPropertyCount + 1;
        // Children are walked from last to first. Each one is shown only if its index is below the
        // property count plus one.
        for (int i = iArraySize; i >= 0; i--)
        {
            Layout(eImprove.Arrow).transform.GetChild(i).gameObject.SetActive(i < _imaxPropertyCount);
        }

        // The skill text shows only for items with a passive skill.
        Layout(eImprove.Txt_PassiveSkill_Des).SetActive(iReviewEquip.IsExistPassiveSkill());
        if (Layout(eImprove.Txt_PassiveSkill_Des).activeSelf) { Layout(eImprove.Txt_PassiveSkill_Des).SetText(iReviewEquip.ToSkillDes()); }
    }

    /// <summary>
    /// Draws the promote page for the target of ieState: cost, materials, property rows for the
    /// current and next star, both star rows, and the promote button state.
    /// </summary>
    void OnSettingPromoteLayout(eState ieState)
    {
        Equip iPromoteEquip = GetNowSelectedEquip(ieState);
        // At max star the materials list is hidden and m_promoteItems is not updated, so it still
        // holds the previous equipment's requirements.
        Layout(ePromote.Root_PromoteItems).SetActive(!iPromoteEquip.IsMaxStar());
        Layout(ePromote.UI_Tip_MaxRoleStar).SetActive(iPromoteEquip.IsMaxStar());
        if (Layout(ePromote.UI_Tip_MaxRoleStar).activeSelf)
        {
            Layout(ePromote.Txt_PromoteCost).SetText(eGameText.UIPhrase.Global.dashdash);
        }
        else
        {
            Layout(ePromote.Txt_PromoteCost).SetText(iPromoteEquip.GetPromoteCost().ToString());
            // Loads this item's material requirements into the material list.
            m_promoteItems.SetPromoteEquip(iPromoteEquip);
        }

        Layout(ePromote.Icon_PromoteEquip).GetComponent<EqIcon>().SetEquipIcon(iPromoteEquip);
        List<PropertyType> iOne_List = m_eqModule.GetEquipPropValues(iPromoteEquip);
        // Property values at the next star, taken from EquipModule.
        List<PropertyType> iTwo_List = m_eqModule.GetNextStarPropValues(iPromoteEquip);
        // 变换时名称和数值分开处理
        // 属性名称文本
        StringBuilder iPropertyName = new StringBuilder();
        // 当前数值文本
        StringBuilder iPropertyValue = new StringBuilder();
        // 提升数值文本
        StringBuilder iPropertyValue_Promote = new StringBuilder();
        // 百分号替换文本
        string iPercentageSign = GetGameText(eGameText.UIPhrase.Global.percent);

        // The loop count comes from the next-star list, but the current list is read at the same
        // index, so both lists must be aligned and equally long.
        int _iPropertyCount = iTwo_List.Count;

        for (byte bI = 0; bI < _iPropertyCount; bI++)
        {
            PropertyType iProperty = iOne_List[bI];
            // 加入转行符
            if (bI != 0)
            {
                iPropertyName.Append("\n");
                iPropertyValue.Append("\n");
                iPropertyValue_Promote.Append("\n");
            }
            // 属性名称
            iPropertyName.Append(iProperty.Name);
            // 数值要处理百分比符号
            if (iProperty.IsPercentage)
            {
                iPropertyValue.AppendFormat(iPercentageSign, iProperty.Value);
                iPropertyValue_Promote.AppendFormat(iPercentageSign, iTwo_List[bI].Value);
                continue;
            }
            iPropertyValue.Append(iProperty.Value);
            iPropertyValue_Promote.Append(iTwo_List[bI].Value);
        }
        // 属性名称文本赋值
        Layout(ePromote.Txt_PropertyName).SetText(iPropertyName.ToString());
        // 当前数值文本赋值
        Layout(ePromote.Txt_PropertyValue).SetText(iPropertyValue.ToString());
        // 提升数值文本赋值
        Layout(ePromote.Txt_PropertyValue_Promote).SetText(iPropertyValue_Promote.ToString());
        // 箭头设置
        int iArraySize = Layout(ePromote.Arrow).transform.childCount - 1;
        int _imaxPropertyCount = _iPropertyCount + 1;
        for (int i = iArraySize; i >= 0; i--)
        {
            Layout(ePromote.Arrow).transform.GetChild(i).gameObject.SetActive(i < _imaxPropertyCount);
        }

        // Both star rows are walked with Star_Current's child count, so Star_Promote needs at
        // least as many children.
        int iStarChildCount = Layout(ePromote.Star_Current).transform.childCount - 1;
        // For example, star 3 that is not at max shows 4 preview stars. At max star both rows show
        // the same count.
        int _imaxStar = iPromoteEquip.IsMaxStar() ? iPromoteEquip.Star : (iPromoteEquip.Star + 1);
        for (int i = iStarChildCount; i >= 0; i--)
        {
            // For example, star 3 lights children 0 to 2 in the current row.
            Layout(ePromote.Star_Current).transform.GetChild(i).gameObject.SetActive(i < iPromoteEquip.Star);
            Layout(ePromote.Star_Promote).transform.GetChild(i).gameObject.SetActive(i < _imaxStar);
        }

        // The cached flag is read later by OnClick_Promote, so it reflects the item state at the
        // time this layout was last built.
        m_isCanPromote = m_eqModule.IsEnoughItemToPromote(iPromoteEquip);
        // The button is greyed when materials are short, the item is at max star, or coins are
        // short. For example, enough materials with too few coins still greys it.
        Layout(ePromote.Click_Promote_Off).SetActive(
            !m_isCanPromote || iPromoteEquip.IsMaxStar() || !IsPlayerCoinsEnoughToPromote(iPromoteEquip)
                                                               );

        Layout(ePromote.Txt_PassiveSkill_Des).SetActive(iPromoteEquip.IsExistPassiveSkill());
        if (Layout(ePromote.Txt_PassiveSkill_Des).activeSelf) {Layout(ePromote.Txt_PassiveSkill_Des).SetText(iPromoteEquip.ToSkillDes());}
    }

    /// <summary>
    /// Used by list clicks while the promote page is open. Review makes m_nowReviewEquip the
    /// target.
    /// </summary>
    void OnSettingPromoteLayout() { OnSettingPromoteLayout(eState.Review); }

    /// <summary>
    /// Breaks down the items picked by hand. The list comes from EquipModule's chosen list and gets
    /// a quality check; the reply resets the counter, button and preview before the shared refresh.
    /// </summary>
    void OnClick_Breakdown()
    {
        PlaySE("48_EquipDisintegrate");
        // With nothing chosen, no request is sent.
        if (m_bkEqCounter <= 0) { HintViewMessge(GetGameText(eGameText.DialogSentence.message_choose_break_equip)); }
        else
        {
            List<Equip> _list_Breakdown_Batch_Eq = GetOnChosenBkEquip();
            // The request runs directly, or from the confirm dialog when a gold or purple item is
            // in the list.
            OnCheckBreakdownEquip(_list_Breakdown_Batch_Eq, () =>
            {
                NetWork.RequestEquipsBreakdown(_list_Breakdown_Batch_Eq, () =>
                {
                    m_bkEqCounter = 0;
                    UpdateEquipBreakdownCount();
                    OnUpdateBreakdownBtnState();
                    m_bkItems_review.OnResetBkItemCounter();
                    OnUpdateBreakdownEvent();
                });
            });
        }
    }
    void OnClick_Breakdown_Batch()
    {
        PlaySE("01_ClickInto");
        m_view_breakdownFilter.OnSettingLayout();
    }

    /// <summary>
    /// With a gold or purple item, the execute action runs from the dialog's OK and iCancelEvent
    /// from its cancel. Otherwise the execute action runs at once.
    /// </summary>
    void OnCheckBreakdownEquip(List<Equip> iList_BreakdownEquips, System.Action iExecuteEvent, System.Action iCancelEvent = null)
    {
        if (IsExistEpicOrLegendEq(iList_BreakdownEquips))
        {
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_breakdown),
                                                                         GetGameText(eGameText.DialogSentence.message_breakdown_epic_equip),
                                                                         iExecuteEvent,
                                                                         iCancelEvent
                                                                         );
        } 
        else { iExecuteEvent(); }   
    }

    /// <summary>
    /// Batch breakdown from the quality window. On cancel, the window's batch list is cleared
    /// through OnClearCacheBreakEq.
    /// </summary>
    void OnRequest_BreakdownBatch(List<Equip> iList_Breakdown_Batch_Equips)
    {
        OnCheckBreakdownEquip(iList_Breakdown_Batch_Equips, 
            () =>
        {
            NetWork.RequestEquipsBreakdown(iList_Breakdown_Batch_Equips,
            () =>
            {
                // The quality filter's list already cleared every chosen flag, so the chosen
                // tally starts again, as after a breakdown of the chosen items.
                m_bkEqCounter = 0;
                UpdateEquipBreakdownCount();
                OnUpdateBreakdownBtnState();
                m_bkItems_review.OnResetBkItemCounter();
                OnUpdateBreakdownEvent();
            });
        },
        m_view_breakdownFilter.OnClearCacheBreakEq);
        // The filter window closes right after the confirm dialog is shown or the request is sent.
        // On cancel, only the cached batch list is cleared.
        m_view_breakdownFilter.CloseWindowView();
    }

    /// <summary>
    /// Relies on m_inheritNeedItem, which OnClick_IntoInherit set.
    /// </summary>
    void OnClick_Inherit()
    {
        PlaySE("05_ClickToUse2");
        // When the transfer gains neither level nor star, the player must confirm first.
        if(m_inheritNeedItem.ImproveLv > 0 || m_inheritNeedItem.PromoteStar > 0)
        {
            OnRequestInherit();
        }
        else
        {
            Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_equip_worse),
                                                                         GetGameText(eGameText.DialogSentence.message_equip_worse), 
                                                                        OnRequestInherit);
        }
    }

    /// <summary>
    /// Sends the transfer request. The reply refreshes the slot, the list and the red dots, then
    /// hides the inherit page.
    /// </summary>
    void OnRequestInherit()
    {
        // The item worn in the reviewed notch is the source sent to the inherit request, together
        // with the reviewed item.
        Equip iMonsterized = GetWearEquipOnTargetEqNotch();
        SetTempRolePower();
        // The cached role, the worn item and the reviewed item go with the request.
        NetWork.RequestInheritEquip(NowOnSelectedRole(), iMonsterized, m_nowReviewEquip, () =>
        {
            OnUpdateWearEqOnEqNotch();//OnUpdateWearEqOnEqNotch會判斷是否刷新鄰畀UI
            OnUpdateWearEqOnScroll();
            OnUpdateRedDot_Page_AllRoleIcon();
            Layout(eEquipPage.Inherit).SetActive(false);
        });
    }

    /// <summary>
    /// Wears every item in the module's best list for the role in one request.
    /// </summary>
    void OnClick_WearAutoBestEquips()
    {
        PlaySE("05_ClickToUse2");
        List<Equip> _list_bestEquips = GetBestEquips();
        // An empty best-equipment list sends no request and only shows a hint.
        if (_list_bestEquips.Count > 0)
        {
            SetTempRolePower();
            NetWork.RequestWearBestEquip(_list_bestEquips, NowOnSelectedRole(), () => 
            { 
                OnUpdate_WearOrUnloadForSixEquipNotch();
                OnUpdateWearEqOnScroll();
                OnUpdateRedDot_Page_AllRoleIcon();
                OnUpdateTxt_FightingPower();
                ShowRolePowerChange();

                // After wearing, the destiny UI receives the destinies these items activate for
                // the role.
                Singleton<GlobalUIModule>.Ins.ShowNewDestiny(Singleton<Role_NewDestinyModule>.Ins.GetActiveRoleDestinyBy(NowOnSelectedRole(), _list_bestEquips), null, false);

            });
        }
        else
        {
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_wear_best_equips));
        }
    }

    void OnClick_Filter()
    {
        PlaySE("01_ClickInto");
        m_view_Filter.OnSettingLayout();
    }

    /// <summary>
    /// Both compare-side equip buttons land here. The target is always m_nowReviewEquip.
    /// </summary>
    void OnClick_WearEquip(eState ieState)
    {
        PlaySE("44_suitUp");
        OnReqWearEquip();
    }

    /// <summary>
    /// Wears m_nowReviewEquip on the cached role if the role's level meets the item's required
    /// level.
    /// </summary>
    void OnReqWearEquip()
    {
        RoleMain _now_OnSelectedRole = NowOnSelectedRole();
        // The level requirement is checked here before any request, and it shows the required
        // level in the hint.
        if(_now_OnSelectedRole.Level < m_nowReviewEquip.EquipDataSetting.RequireLv())
        {
            // The hint shows the required level as text.
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_equip_lv_needed, m_nowReviewEquip.EquipDataSetting.RequireLv().ToString()));
        }
        else
        {
            SetTempRolePower();
            NetWork.RequestWearEquip(m_nowReviewEquip, _now_OnSelectedRole, () =>
            {
                OnUpdateWearEqOnEqNotch();
                OnUpdateWearEqOnScroll();
                OnUpdateRedDot_Page_AllRoleIcon();

                // The list passed to the destiny lookup holds only the newly worn item.
                Singleton<GlobalUIModule>.Ins.ShowNewDestiny(Singleton<Role_NewDestinyModule>.Ins.GetActiveRoleDestinyBy(_now_OnSelectedRole, new List<Equip>() { m_nowReviewEquip }), null, false);

            });
        }
    }

    /// <summary>
    /// Unloads the item in the reviewed slot. The reply clears that slot, closes compare and
    /// rebuilds the list.
    /// </summary>
    void OnClick_UnloadEquip( eState ieState)
    {
        PlaySE("45_suitDown");
        SetTempRolePower();
        NetWork.RequestUnloadOneEquip(GetWearEquipOnTargetEqNotch(), NowOnSelectedRole(), () =>
        { 
            OnUpdateUnloadEqOnEqNotch();
            OnUpdateUnloadEqOnScroll();
            OnUpdateRedDot_Page_AllRoleIcon();
        });
    }

    /// <summary>
    /// Improves the target by one level after the checks pass. The target comes from
    /// m_eReviewOrAtBody, set when the page opened or by the last list click.
    /// </summary>
    void OnClick_Improve()
    {
        PlaySE("12_EquipEnhance");
        Equip _improveEq = GetNowSelectedEquip(m_eReviewOrAtBody);
        OnCheckIsShowHintMessge_forImproveEq(_improveEq, () => 
        {
            OnReqImproveEquip(m_eReviewOrAtBody, _improveEq, 1);
        });
    }
    /// <summary>
    /// The state is passed as an int and cast back inside the window.
    /// </summary>
    void OnClick_Improve_oneKey()
    {
        PlaySE("01_ClickInto");
        m_view_OneKeyToImproveBest.ShowReviewWindow((int)m_eReviewOrAtBody);
    }
    /// <summary>
    /// Runs the action only when no blocking state was found. Otherwise the hint has already been
    /// shown and nothing else happens.
    /// </summary>
    void OnCheckIsShowHintMessge_forImproveEq(Equip iImproveEquip,System.Action iAfterCheckEvent)
    {
        if (!IsShowHintMessge_OnImproveEquip(iImproveEquip)) {iAfterCheckEvent();}
    }
    /// <summary>
    /// 裝備強化網路檢查，一操作才能派送強化封包。行經點： a.一鍵和 b.一般兩處
    /// </summary>
    void OnReqImproveEquip(eState ieEnterState,Equip iImproveEquip,int iImporveLv)
    {
        // AtBody means the improved item is worn. That decides the snapshot, the slot refresh and
        // which compare icon updates.
        bool _isFocusAtBody = ieEnterState == eState.AtBody;
        // The power snapshot is only taken for worn items, since only then does
        // ShowRolePowerChange run.
        if (_isFocusAtBody) { SetTempRolePower(); }
        // iImporveLv is the number of levels requested: 1 from the improve button, or the
        // simulated count from the one-key window.
        NetWork.RequestEquipImprove(iImproveEquip, iImporveLv, (iIsBecomeBestEq) => 
        {
            // Loading is shown here and hidden by OffLoading, which is passed as the callback once
            // the effect UI is ready.
            OnLoading();
            // If the animation object is already active, Rebind restarts the animation. Otherwise
            // activating it starts the animation.
            if (Layout(eImprove.Anima_ImproveEq).activeSelf) { Layout(eImprove.Anima_ImproveEq).GetComponent<Animator>().Rebind(); }
            else { Layout(eImprove.Anima_ImproveEq).SetActive(true); }
            // Power change and notch refresh only apply when the improved item is worn. A
            // scroll-side item only updates the red dots.
            if (_isFocusAtBody) { OnUpdateImproveEqOnEqNotch(); }
            else { OnUpdateRedDot_Page_AllRoleIcon(); }

            if (IsOnCompareLayout())
            {
                // The worn item sits on the left (CurrentEquip) and the reviewed item on the right
                // (CompareEquip).
                Layout((_isFocusAtBody ? eCompare.CurrentEquip : eCompare.CompareEquip)).GetComponent<EqIcon>().OnUpdateImprove();
                OnUpdateCompareProperty();
            }
            // When the item became the best for its part, the red dots are refreshed for this
            // role's icon or for that part's slot.
            if (iIsBecomeBestEq)
            {
                if (_isFocusAtBody) { OnUpdateRedDot_Page_MyRoleIcon(); }
                else{ m_sixEquipNotch.OnUpdateRedDotBy(iImproveEquip.eEquipPart); }
            }
            // Next the list cell, the improve page and, if open, the one-key window are redrawn
            // with the new level.
            OnUpdateImproveEqOnScroll(ieEnterState);
            OnSettingImproveLayout(iImproveEquip);
            // The one-key window is refreshed so its simulated target level reflects the dust left
            // after this improve.
            if (m_view_OneKeyToImproveBest.IsActive()) { m_view_OneKeyToImproveBest.OnSettingLayout(); }
            // OffLoading is the callback, so the overlay shown by OnLoading above goes away once
            // the effect is up.
            OnImproveEffectUI(_isFocusAtBody,OffLoading);
        });
    }

    bool IsShowHintMessge_OnImproveEquip(Equip iWannaImproveEquip)
    {
        switch (GetEnum_EqEnhanceState(iWannaImproveEquip))
        {
            // This returns true for every blocking state, and each one has shown its hint or
            // opened the coin window. Callers run the improve action only on false.
            case eEqEnhanceState.None: return false;
            case eEqEnhanceState.NotEnough_BySetting: HintViewMessge(eGameText.UIPhrase.CharacterGrowth.improve_to_limit_lv); break;
            case eEqEnhanceState.NotEnough_PlayerLv: HintViewMessge(eGameText.UIPhrase.CharacterGrowth.improve_max); break;
            case eEqEnhanceState.NotEnough_ImproveDust: HintViewMessge(GetGameText(eGameText.DialogSentence.message_powder_not_enough)); break;
            case eEqEnhanceState.enhanceLv_Max: HintViewMessge(GetGameText(eGameText.DialogSentence.message_equip_lv_max)); break;
            // Missing coins open the coin purchase window instead of showing a hint.
            case eEqEnhanceState.NotEnough_Coin: Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin); break;
        }
        return true;
    }

    eEqEnhanceState GetEnum_EqEnhanceState(Equip iEquip)
    {
        eEqEnhanceState iEnhanceState = eEqEnhanceState.None;
        // The order of these checks sets which hint the player sees. The setting limit comes
        // first, then player level, then max level, then dust, then coin.
        if (!iEquip.IsLvImporveToSettingLimit()) { iEnhanceState = eEqEnhanceState.NotEnough_BySetting; }
        else if (!iEquip.IsPlayerLvEnoughImprove()) { iEnhanceState = eEqEnhanceState.NotEnough_PlayerLv; }
        else
        {
            ImproveCost iImprove = iEquip.GetEnhanceConsume();
            // A dust cost of int.MaxValue is how the consume data marks that no further level
            // exists.
            if (iImprove.Cost_Dust == int.MaxValue) { iEnhanceState = eEqEnhanceState.enhanceLv_Max; }
            else if (iImprove.Cost_Dust > GetItem_ImproveDust().amount) { iEnhanceState = eEqEnhanceState.NotEnough_ImproveDust; }
            else if (Singleton<PlayerModule>.Ins.IsCoinNotEnoughToPay(iImprove.Cost_Coin)) { iEnhanceState = eEqEnhanceState.NotEnough_Coin; }
        }

        return iEnhanceState;
    }

    void OnClick_Promote()
    {
        PlaySE("47_EquipStaUp");
        // The checks run in order: materials, then max star, then coins. Each failure shows its
        // own hint or opens the coin purchase window.
        if (m_isCanPromote)
        {
            Equip _wannaPromoteEquip = GetNowSelectedEquip(m_eReviewOrAtBody);
            if (!_wannaPromoteEquip.IsMaxStar())
            {
                if (IsPlayerCoinsEnoughToPromote(_wannaPromoteEquip))
                {
                    // The consume list is read again inside the request. A replacement made
                    // through the choose view before confirming is included.
                    CheckIsShowDialogueForConsumeEq(() =>
                    {
                        // The snapshot is taken only for worn items, as with improve.
                        bool _isFocusAtBody = (m_eReviewOrAtBody == eState.AtBody);
                        if (_isFocusAtBody) { SetTempRolePower(); }
                        // The consumed list from m_promoteItems is sent with the request.
                        NetWork.RequestEquipPromote(_wannaPromoteEquip, m_promoteItems.GetList_ConsumeEq(), (iIsBecomeBestEq) =>
                        {
                            OnLoading();
                            if (Layout(ePromote.Anima_PromoteEq).activeSelf) { Layout(ePromote.Anima_PromoteEq).GetComponent<Animator>().Rebind(); }
                            else { Layout(ePromote.Anima_PromoteEq).SetActive(true); }
                            if (_isFocusAtBody) { OnUpdatePromoteEqOnEqNotch(); }
                            else { OnUpdateRedDot_Page_AllRoleIcon(); }
                            if (IsOnCompareLayout())
                            {
                                // The compare panel is redrawn in full after a promote, not just
                                // the icon.
                                OnSettingCompareLayout();
                            }
                            if (iIsBecomeBestEq)
                            {
                                if (_isFocusAtBody) { OnUpdateRedDot_Page_MyRoleIcon(); }
                                else { m_sixEquipNotch.OnUpdateRedDotBy(_wannaPromoteEquip.eEquipPart); }
                            }
                            OnUpdatePromoteEqOnScroll(m_eReviewOrAtBody);
                            // Consumed equipment is taken out of the local scroll list after the
                            // server reply, and the selection index is then re-found for the item
                            // under review.
                            OnRemoveEqOnScroll(m_promoteItems.GetList_ConsumeEq());
                            // Then the promote page is redrawn for the same target, which may now
                            // be at max star.
                            OnSettingPromoteLayout(m_eReviewOrAtBody);
                            OnPromoteEffectUI(_isFocusAtBody,OffLoading);
                        });
                    });
                }
                else { Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin); }
            }
            else { HintViewMessge(eGameText.UIPhrase.CharacterGrowth.rank_up_max); }
        }
        else { HintViewMessge(GetGameText(eGameText.DialogSentence.message_rank_up_material_enough)); }
    }

    /// <summary>
    /// Shows the improve success effect; the power change appears only for worn items.
    /// </summary>
    void OnImproveEffectUI(bool iIsShowRolePowerChange,System.Action iCreateOverCallBack)
    {
        OnCreateOrUpdateEffectUI("Global_Strengthen",iIsShowRolePowerChange,iCreateOverCallBack);
    }
    void OnPromoteEffectUI(bool iIsShowRolePowerChange, System.Action iCreateOverCallBack)
    {
        OnCreateOrUpdateEffectUI("Global_StarUP", iIsShowRolePowerChange,iCreateOverCallBack);
    }
    void OnCreateOrUpdateEffectUI(string iResource, bool iIsShowRolePowerChange, System.Action iCreateOverCallBack)
    {
        // The first call creates the effect UI asynchronously and stores it in the callback. Later
        // calls reuse it and restart its delayed close.
        if (!m_effectUI)
        {
            // The effect UI is created through UIPrefabCreatorModule, and m_effectUI is set inside
            // the callback once creation finishes.
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_StarOrStrengthSuccess>(iResource, iUIView =>
            {
                m_effectUI = iUIView;
                iCreateOverCallBack();
                // On creation the power change is shown at the animation's event. When the UI is
                // reused, it is shown immediately.
                if (iIsShowRolePowerChange) { iUIView.OnAnimaWayEvent(ShowRolePowerChange); }
            });
        }
        else
        {
            // On reuse, the callback runs at once and the effect's delayed close restarts.
            iCreateOverCallBack();
            m_effectUI.OnDelayClose();
            if (iIsShowRolePowerChange){ ShowRolePowerChange(); }
        }
    }

    /// <summary>
    /// One-key improve window. It works out how many levels the bag's dust can buy for the target
    /// item, previews the result, and sends one improve request for all those levels through the
    /// outer class.
    /// </summary>
    public class ViewOneKeyToImprveBest : SubUIBase
    {
        GameObject[] m_layout_main;
        enum eMain
        {
            Click_Close,
            Click_OnOneKeyToImprove,
            Group_ImproveItem,
            Group_Arrow,
            UI_OffOneKeyState,
            Txt_Title_Window,
            Txt_RemainImproveDust,
            Txt_CarryAmount,
            Txt_Title_ReviewCost,
            Txt_OneKeyImprove,
            Txt_OneKeyCostCoin,
            Txt_Improve,
            Txt_NowEqLv,
            Txt_ImproveEqLv,
            Txt_AbilityName,
            Txt_AbilityValue,
            Txt_AbilityValue_Improve,
        }
        GameObject Layout(eMain ieMain) { return m_layout_main[((int)ieMain)]; }

        GameObject Root_ImproveItemIcon() { return GetGO(Layout(eMain.Group_ImproveItem).transform, "root"); }

        /// <summary>
        /// Levels the current dust can buy, set by SetSimulateImproveLv. A value of 0 greys out the
        /// button.
        /// </summary>
        int m_simulateImproveLv;
        /// <summary>
        /// Target mode passed in by ShowReviewWindow: AtBody or Review.
        /// </summary>
        eState m_eEnterState;
        /// <summary>
        /// Target item, fetched from the outer class when the window opens.
        /// </summary>
        Equip m_reviewEquip;
        void Awake()
        {
            // Names follow eMain's order.
            m_layout_main = GetGOs(new string[]
            {
                "close_btn", 
                "on_batchstrong_Btn",
                "Item1",
                "Arrow",
                "off_batchstrong_img",
                "Text_Window_Title", 
                "StrengthenItmeNum_Text", 
                "gat_Text", 
                "info_Text", 
                "batchstrongBtn_Text",
                "strongNum_Text",
                "Real_Title_Text",
                "Real_LV_Text",
                "Preview_LV_Text",
                "Real_Name_Text",
                "Real_Value_Text",
                "Preview_Value_Text",
            });

            Layout(eMain.Click_Close).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Close;
            Layout(eMain.Click_OnOneKeyToImprove).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_OneKeyToImprove;
            Root_ImproveItemIcon().AddComponent<CacheItemIcon_SubUI>();
        }

        void Start()
        {
            Layout(eMain.Txt_Title_Window).SetText(eGameText.UIPhrase.CharacterGrowth.one_key_to_best);
            Layout(eMain.Txt_CarryAmount).SetText(eGameText.UIPhrase.CharacterGrowth.own_number);
            Layout(eMain.Txt_Title_ReviewCost).SetText(eGameText.UIPhrase.CharacterGrowth.imporve_need_item);
            Layout(eMain.Txt_OneKeyImprove).SetText(eGameText.UIPhrase.CharacterGrowth.one_key_improve);
            Layout(eMain.Txt_Improve).SetText(eGameText.UIPhrase.CharacterGrowth.strengthen);
        }

        void OnClick_Close() 
        {
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
            gameObject.SetActive(false); 
        }

        /// <summary>
        /// The checks run again at click time, since the bag and the level may have changed after
        /// the window opened.
        /// </summary>
        void OnClick_OneKeyToImprove()
        {
            PlaySE("46_EquipUpgrade");
            m_equipSubUI.OnCheckIsShowHintMessge_forImproveEq(m_reviewEquip, OnReqImproveEquip);
        }

        /// <summary>
        /// Sends all simulated levels in one request through the outer class, which redraws this
        /// window after the reply.
        /// </summary>
        void OnReqImproveEquip()
        {
            m_equipSubUI.OnReqImproveEquip(m_eEnterState, m_reviewEquip, m_simulateImproveLv);
        }

        EquipModule EquipModule { get { return Singleton<EquipModule>.Ins; } }
        /// <summary>
        /// Same fixed item ID as GetItem_ImproveDust in the outer class.
        /// </summary>
        Item GetImproveItem() { return Singleton<ItemModule>.Ins.GetItem(200200049); }
        bool IsCantImproveAtLeastOneLv() { return m_simulateImproveLv == 0; }

        void SetSimulateImproveLv(Equip iSimulateEq)
        {
            // The simulated gain is the difference in levels. For example, going from level 5 to 9
            // gives 4, and 0 means the dust in the bag cannot pay for even one level.
            m_simulateImproveLv = iSimulateEq.equipLV - m_reviewEquip.equipLV;
        }

        /// <summary>
        /// Draws the window for m_reviewEquip. At max level it shows dashes and unchanged values;
        /// otherwise it shows the cost and result of spending the bag's dust.
        /// </summary>
        public void OnSettingLayout()
        {
            Item _improveItemAboutMe = GetImproveItem();
            Layout(eMain.Txt_NowEqLv).SetText(eGameText.UIPhrase.Global.plusOne_text, m_reviewEquip.equipLV);
            Layout(eMain.Txt_RemainImproveDust).SetText(_improveItemAboutMe.amount.ToString());
            // At max level, the current values are shown on both sides.
            Layout(eMain.UI_OffOneKeyState).SetActive(m_reviewEquip.IsMaxLv());
            if (Layout(eMain.UI_OffOneKeyState).activeSelf)
            {
                Layout(eMain.Txt_OneKeyCostCoin).SetText(eGameText.UIPhrase.Global.dashdash);
                OnSettingMaxAbiltyValue();
            }
            else
            {
                ImproveCost _improveData;
                // The module returns the item as it would be after spending the dust, with the
                // cost given in _improveData.
                Equip iSimulateImproveEq = EquipModule.GetImproveEqUseImproveDustAtBag(m_reviewEquip, out _improveData);
                SetSimulateImproveLv(iSimulateImproveEq);
                // The off state is set again from the simulated level count, replacing the
                // max-level result.
                Layout(eMain.UI_OffOneKeyState).SetActive(IsCantImproveAtLeastOneLv());

                // When not even one level is affordable, the window previews a single level with
                // its normal cost and keeps the button greyed out.
                if (Layout(eMain.UI_OffOneKeyState).activeSelf)
                {
                    // Falls back to the one-level cost and preview when nothing is affordable.
                    _improveData = m_reviewEquip.GetEnhanceConsume();
                    iSimulateImproveEq = m_reviewEquip.GetEq_ImproveOne();
                }

                // The coin cost shown is the total for all simulated levels, or for one level in
                // the fallback.
                Layout(eMain.Txt_OneKeyCostCoin).SetText(_improveData.Cost_Coin.ToString());
                Root_ImproveItemIcon().GetComponent<CacheItemIcon_SubUI>().SetItem(_improveItemAboutMe, (iItemIcon) =>
                {
                    iItemIcon.SetNum(_improveData.Cost_Dust);
                });

                // Shows the simulated level, for example 9 for a level-5 item whose dust buys 4
                // levels.
                Layout(eMain.Txt_ImproveEqLv).SetText(eGameText.UIPhrase.Global.plusOne_text, iSimulateImproveEq.equipLV);
                OnSettingAbiltyPromoteValue(iSimulateImproveEq);
            }
        }
        /// <summary>
        /// At max level both columns show the current values.
        /// </summary>
        void OnSettingMaxAbiltyValue()
        {
            List<PropertyType> iOne_List = EquipModule.GetEquipPropValues(m_reviewEquip);
            OnSettingAbiltyLayout(iOne_List, iOne_List);
        }
        /// <summary>
        /// Fills the columns with the current values and the simulated item's values.
        /// </summary>
        void OnSettingAbiltyPromoteValue(Equip iSimulateEq)
        {
            OnSettingAbiltyLayout(EquipModule.GetEquipPropValues(m_reviewEquip), 
                                  EquipModule.GetEquipPropValues(iSimulateEq));
        }

        /// <summary>
        /// Fills three newline-separated columns and shows one arrow child per property plus one,
        /// as on the improve page.
        /// </summary>
        void OnSettingAbiltyLayout(List<PropertyType> ilzt_NowProperty, List<PropertyType> ilzt_PromoteProperty)
        {
            List<PropertyType> iOne_List = ilzt_NowProperty;
            List<PropertyType> iTwo_List = ilzt_PromoteProperty;
            // 属性名称文本
            StringBuilder iPropertyName = new StringBuilder();
            // 当前数值文本
            StringBuilder iPropertyValue = new StringBuilder();
            // 提升数值文本
            StringBuilder iPropertyValue_Promote = new StringBuilder();
            // 百分号替换文本
            string iPercentageSign = GetGameText(eGameText.UIPhrase.Global.percent);

            // The count comes from the current list, and the preview list is read at the same
            // indexes.
            int _iPropertyCount = iOne_List.Count;

            for (byte bI = 0; bI < _iPropertyCount; bI++)
            {
                PropertyType iProperty = iOne_List[bI];
                // 加入转行符
                if (bI != 0)
                {
                    iPropertyName.Append("\n");
                    iPropertyValue.Append("\n");
                    iPropertyValue_Promote.Append("\n");
                }
                // 属性名称
                iPropertyName.Append(iProperty.Name);
                // 数值要处理百分比符号
                if (iProperty.IsPercentage)
                {
                    iPropertyValue.AppendFormat(iPercentageSign, iProperty.Value);
                    iPropertyValue_Promote.AppendFormat(iPercentageSign, iTwo_List[bI].Value);
                    continue;
                }
                iPropertyValue.Append(iProperty.Value);
                iPropertyValue_Promote.Append(iTwo_List[bI].Value);
            }
            // 属性名称文本赋值
            Layout(RoleGrowth_Equip.ViewOneKeyToImprveBest.eMain.Txt_AbilityName).SetText(iPropertyName.ToString());
            // 当前数值文本赋值
            Layout(RoleGrowth_Equip.ViewOneKeyToImprveBest.eMain.Txt_AbilityValue).SetText(iPropertyValue.ToString());
            // 提升数值文本赋值
            Layout(RoleGrowth_Equip.ViewOneKeyToImprveBest.eMain.Txt_AbilityValue_Improve).SetText(iPropertyValue_Promote.ToString());
            // 箭头设置
            int iArraySize = Layout(RoleGrowth_Equip.ViewOneKeyToImprveBest.eMain.Group_Arrow).transform.childCount - 1;
            int _imaxPropertyCount = _iPropertyCount + 1;
            for (int i = iArraySize; i >= 0; i--)
            {
                Layout(RoleGrowth_Equip.ViewOneKeyToImprveBest.eMain.Group_Arrow).transform.GetChild(i).gameObject.SetActive(i < _imaxPropertyCount);
            }
        }

        /// <summary>
        /// Stores the target and opens the window only after the improve checks pass.
        /// </summary>
        public void ShowReviewWindow(int iEnterState)
        {
            m_eEnterState = (eState)iEnterState;
            m_reviewEquip = m_equipSubUI.GetNowSelectedEquip(m_eEnterState);
            // The window opens only if the improve checks pass. Otherwise the matching hint has
            // already been shown.
            m_equipSubUI.OnCheckIsShowHintMessge_forImproveEq(m_reviewEquip,()=>
            {
                // The window is moved in the main UI's hierarchy before it is shown.
                m_equipSubUI.SetUILayerToBottom(this.gameObject);
                gameObject.SetActive(true);
                OnSettingLayout();
            });
        }

        /// <summary>
        /// Outer class reference, set by SetEquipSubUI in the outer Awake before this window is
        /// used.
        /// </summary>
        RoleGrowth_Equip m_equipSubUI;
        
        public void SetEquipSubUI(RoleGrowth_Equip iEquiSubUI) { m_equipSubUI = iEquiSubUI; }
        public bool IsActive() { return gameObject.activeSelf; }
    }

    /// <summary>
    /// Batch breakdown window. Toggles pick qualities, each change re-queries the breakdown list
    /// for those qualities across all parts, and the breakdown button hands that list to the outer
    /// OnRequest_BreakdownBatch.
    /// </summary>
    public class View_BreakdownFilter : SubUIBase
    {
        GameObject[] m_layout_Main;
        enum eMain
        {
            Click_Cancel, Click_Breakdown, Click_Close, Group_Btn_EquipType,
            Group_Legend, Group_Epic, Group_Rare, Group_Great, Group_General,
            UI_OffState_Breakdown,
            Txt_Window_Title, Txt_UI_Quality,
            Txt_Btn_Cancel, Txt_Btn_Breakdown
        }

        GameObject Layout(eMain ieMain) { return m_layout_Main[((int)ieMain)]; }

        /// <summary>
        /// Shared with m_equipFilter in Awake, so toggling a quality changes the filter in place.
        /// </summary>
        HashSet<eQualityTypeData> m_hash_eQuality;
        /// <summary>
        /// Batch list, rebuilt on each toggle change and cleared by OnClearCacheBreakEq when the
        /// confirm dialog is cancelled.
        /// </summary>
        List<Equip> m_list_Breakdown_Batch_Equips;
        /// <summary>
        /// Max means no part filter, so a batch breakdown covers every part.
        /// </summary>
        EquipFilter m_equipFilter = new EquipFilter() {eEquipPart = eEquipParts.Max};

        void Awake()
        {
            // Names follow eMain's order.
            m_layout_Main = GetGOs(new string[]
            {
                "Cancel_Btn",
                "Breakdown_Btn",
                "close_btn",
                "Content",
                "Legend",
                "Epic",
                "Rare",
                "Great",
                "General",
                "off_Breakdown_Btn",
                "Text_Window_Title",
                "Text_EquipType",
                "Text_Cancel_Btn",
                "Text_Breakdown_Btn"
            });

            m_hash_eQuality = new HashSet<eQualityTypeData>();
            m_list_Breakdown_Batch_Equips = new List<Equip>();
            // The filter keeps a reference to the set, so it reads the picked qualities at query
            // time.
            m_equipFilter.Hash_PickQuality = m_hash_eQuality;
            Layout(eMain.Click_Close).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Close;
            Layout(eMain.Click_Breakdown).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Breakdown;
            Layout(eMain.Click_Cancel).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Cancel;
        }

        void Start()
        {
            SetTextBy(eMain.Txt_Window_Title, eGameText.UIPhrase.CharacterGrowth.breakdown_batch);
            SetTextBy(eMain.Txt_UI_Quality, eGameText.UIPhrase.CharacterGrowth.tip_pick_breakdown_quality);
            SetTextBy(eMain.Txt_Btn_Cancel, eGameText.UIPhrase.Global.Cancel_text);
            SetTextBy(eMain.Txt_Btn_Breakdown, eGameText.UIPhrase.CharacterGrowth.equip_breakdown);
            SetQulityFilterBtn(eMain.Group_Legend, eQualityTypeData.Gold);
            SetQulityFilterBtn(eMain.Group_Epic, eQualityTypeData.Purple);
            SetQulityFilterBtn(eMain.Group_Rare, eQualityTypeData.Blue);
            SetQulityFilterBtn(eMain.Group_Great, eQualityTypeData.Green);
            SetQulityFilterBtn(eMain.Group_General, eQualityTypeData.White);
            // The close button is hidden; the cancel button closes the window.
            Layout(eMain.Click_Close).SetActive(false);
        }

        void SetTextBy(eMain ieMain, object ieStr) { Layout(ieMain).SetText(ieStr); }
        /// <summary>
        /// Labels the toggle with the outer class's quality text and passes the quality with each
        /// toggle event.
        /// </summary>
        void SetQulityFilterBtn(eMain ieMain,eQualityTypeData ieQualityTypeData)
        {
            BtnClickEvent iBtn = GetBtnCompent_andSetToggleTxt(ieMain, m_equipSubUI.GetGameTextEnum(ieQualityTypeData));
            iBtn.SetBtnClick_CallWithCustomObj<eQualityTypeData>(ieQualityTypeData, OnClick_QualityFilterItem);
        }

        BtnClickEvent GetBtnCompent_andSetToggleTxt(eMain ieMain, object ieTxt)
        {
            GetGO(Layout(ieMain).transform, "Text").SetText(ieTxt);
            return GetToggleGO(ieMain).AddComponent<BtnClickEvent>();
        }

        GameObject GetToggleGO(eMain ieMain) { return GetGO(Layout(ieMain).transform, "Btn"); }

        /// <summary>
        /// The breakdown button acts only when at least one item matched.
        /// </summary>
        bool IsCanBreakdownBatch() { return m_list_Breakdown_Batch_Equips.Count > 0; }

        /// <summary>
        /// Turns off every quality toggle by walking the group's children.
        /// </summary>
        void OnResetToggleState()
        {
            Transform iEquipTypeGroup = Layout(eMain.Group_Btn_EquipType).transform;
            for (int i = iEquipTypeGroup.childCount, j = 0; j < i; j++)
            {
                Transform iChild = iEquipTypeGroup.GetChild(j);
                Toggle iToggle = GetGO(iChild, "Btn").GetComponent<Toggle>();
                iToggle.isOn = false;
            }
        }

        void OnClick_Close() { PlaySE("02_ClickBack"); CloseWindowView(); }
        void OnClick_Cancel() { OnClick_Close();}
        void OnClick_Breakdown()
        {
            PlaySE("48_EquipDisintegrate");
            if (IsCanBreakdownBatch()) { m_equipSubUI.OnRequest_BreakdownBatch(m_list_Breakdown_Batch_Equips); }
            else { HintViewMessge(eGameText.UIPhrase.CharacterGrowth.tip_cant_find_quality); }
        }

        void OnClick_QualityFilterItem(bool iIsSelected,eQualityTypeData ieQuality)
        {
            // The equipment list is rebuilt on every toggle change, and the button is greyed out
            // while the list is empty.
            if(iIsSelected) { if(!m_hash_eQuality.Contains(ieQuality)) { m_hash_eQuality.Add(ieQuality); } }
            else { m_hash_eQuality.Remove(ieQuality); }
            // Equipment of the picked qualities across all parts, since the filter's part is Max.
            m_list_Breakdown_Batch_Equips = Singleton<EquipModule>.Ins.GetEquips_forBreakdown(m_equipFilter);
            Layout(eMain.UI_OffState_Breakdown).SetActive(!IsCanBreakdownBatch());
        }

        void OffState_BreakdownBtn() { Layout(eMain.UI_OffState_Breakdown).SetActive(true); }
        /// <summary>
        /// Each opening starts greyed out with every toggle off; the set was cleared on the last
        /// close.
        /// </summary>
        public void OnSettingLayout()
        {
            m_equipSubUI.SetUILayerToBottom(gameObject);
            gameObject.SetActive(true);
            OffState_BreakdownBtn();
            OnResetToggleState(); 
        }

        RoleGrowth_Equip m_equipSubUI;
        public void SetEquipSubUI(RoleGrowth_Equip iEquipSubUI) { m_equipSubUI =iEquipSubUI;}
        /// <summary>
        /// The picked qualities are cleared on close, and OnSettingLayout turns every toggle off,
        /// so each opening starts with nothing picked.
        /// </summary>
        public void CloseWindowView() { m_hash_eQuality.Clear(); gameObject.SetActive(false); }
        /// <summary>
        /// Called as the cancel action of the confirm dialog, so the next breakdown needs a new
        /// toggle change.
        /// </summary>
        public void OnClearCacheBreakEq() { m_list_Breakdown_Batch_Equips.Clear(); }
    }

    /// <summary>
    /// Filter window for the main list. It holds the current part and quality set and updates them
    /// as toggles change; the confirm button asks the outer class to rebuild the list.
    /// </summary>
    public class View_Filter : SubUIBase
    {
        GameObject[] m_layout_Main;
        enum eMain
        {
            Click_Close, Click_Confirm, Click_Reset,
            Group_Btn_EquipType, Group_Btn_PartsType,
            Group_Legend, Group_Epic, Group_Rare, Group_Great, Group_General,
            Group_All, Group_Head, Group_Body, Group_Leg, Group_Necklace, Group_Weapon, Group_Foot,
            Txt_WindowTitle, Txt_Btn_Confirm, Txt_Btn_Reset, Txt_UI_Quality, Txt_UI_Part,
        }
        GameObject Layout(eMain ieMain) { return m_layout_Main[((int)ieMain)]; }

        /// <summary>
        /// Qualities the filter offers, in toggle order. The quality set starts with all of them.
        /// </summary>
        eQualityTypeData[] m_ary_CanPickQuality =
        {
            eQualityTypeData.Gold,
            eQualityTypeData.Purple,
            eQualityTypeData.Blue,
            eQualityTypeData.Green,
            eQualityTypeData.White
        };

        /// <summary>
        /// Created on first read through Hash_eQuality, not in Awake.
        /// </summary>
        HashSet<eQualityTypeData> m_hash_eQuality;
        /// <summary>
        /// One filter object, reused by GetEquipFilter on every call.
        /// </summary>
        EquipFilter m_equipFilter = new EquipFilter();

        HashSet<eQualityTypeData> Hash_eQuality
        {
            get
            {
                // The set is created lazily with every quality, so an untouched filter includes
                // all of them.
                if (m_hash_eQuality == null) { m_hash_eQuality = new HashSet<eQualityTypeData>(m_ary_CanPickQuality); }
                return m_hash_eQuality;
            }
        }

        /// <summary>
        /// Current part, where Max means all parts. It is written by the outer class and by part
        /// toggles.
        /// </summary>
        public eEquipParts eEqPart_NowReview { get; set; }

        void Awake()
        {
            // Names follow eMain's order.
            m_layout_Main = GetGOs(new string[]
            {
                "close_btn", "Confirm_btn", "Reset_btn", "Content_EquipType", "Content_PartsType",
                "legend", "epic", "rare", "great", "general",
                "All", "Head", "Body", "Leg", "Accessories", "Weapon", "Foot",
                "Title_Text", "Text_Confirm_btn", "Text_Reset_btn", "Text_EquipType", "Text_PartsType"
            });

            Layout(eMain.Click_Close).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Close;
            Layout(eMain.Click_Confirm).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Confirm;
            Layout(eMain.Click_Reset).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Reset;
        }

        void Start()
        {
            SetTextBy(eMain.Txt_WindowTitle, eGameText.UIPhrase.CharacterGrowth.sift);
            SetTextBy(eMain.Txt_Btn_Confirm, eGameText.UIPhrase.Global.Confirm_text);
            SetTextBy(eMain.Txt_Btn_Reset, eGameText.UIPhrase.Global.reset);
            SetTextBy(eMain.Txt_UI_Quality, eGameText.UIPhrase.CharacterGrowth.quality);
            SetTextBy(eMain.Txt_UI_Part, eGameText.UIPhrase.CharacterGrowth.part);
            SetQulityFilterBtn(eMain.Group_Legend, eQualityTypeData.Gold);
            SetQulityFilterBtn(eMain.Group_Epic, eQualityTypeData.Purple);
            SetQulityFilterBtn(eMain.Group_Rare, eQualityTypeData.Blue);
            SetQulityFilterBtn(eMain.Group_Great, eQualityTypeData.Green);
            SetQulityFilterBtn(eMain.Group_General, eQualityTypeData.White);
            // The "All" toggle maps to Max.
            SetPartFilterBtn(eMain.Group_All, eEquipParts.Max);
            SetPartFilterBtn(eMain.Group_Body, eEquipParts.Body);
            SetPartFilterBtn(eMain.Group_Head, eEquipParts.Head);
            SetPartFilterBtn(eMain.Group_Weapon, eEquipParts.Weapon);
            SetPartFilterBtn(eMain.Group_Necklace, eEquipParts.Necklace);
            SetPartFilterBtn(eMain.Group_Leg, eEquipParts.Legging);
            // The foot toggle carries Gauntlet.
            SetPartFilterBtn(eMain.Group_Foot, eEquipParts.Gauntlet);
        }

        void SetTextBy(eMain ieMain,object ieStr) { Layout(ieMain).SetText(ieStr); }
        void SetQulityFilterBtn(eMain ieMain, eQualityTypeData ieQualityTypeData)
        {
            BtnClickEvent iBtn = GetBtnCompent_andSetToggleTxt(ieMain, m_equipSubUI.GetGameTextEnum(ieQualityTypeData));
            iBtn.SetBtnClick_CallWithCustomObj<eQualityTypeData>(ieQualityTypeData, OnClick_QulityFilterItem);
        }
        void SetPartFilterBtn(eMain ieMain,eEquipParts ieEquipParts)
        {
            BtnClickEvent iBtn = GetBtnCompent_andSetToggleTxt(ieMain, GetGameTextEnum(ieEquipParts));
            iBtn.SetBtnClick_CallWithCustomObj<eEquipParts>(ieEquipParts, OnClick_PartFilterItem);
        }

        BtnClickEvent GetBtnCompent_andSetToggleTxt(eMain ieMain, object ieTxt)
        {
            GetGO(Layout(ieMain).transform, "Text").SetText(ieTxt);
            return GetToggleGO(ieMain).AddComponent<BtnClickEvent>();
        }

        GameObject GetToggleGO(eMain ieMain) { return GetGO(Layout(ieMain).transform, "Btn"); }
        /// <summary>
        /// Maps a quality to its toggle, used to turn a toggle back on.
        /// </summary>
        eMain QualityTo_eMain(eQualityTypeData ieQuality)
        {
            switch (ieQuality)
            {
                case eQualityTypeData.Gold: return eMain.Group_Legend;
                case eQualityTypeData.Purple: return eMain.Group_Epic;
                case eQualityTypeData.Blue: return eMain.Group_Rare;
                case eQualityTypeData.Green: return eMain.Group_Great;
                default:
                // Unknown qualities map to the general toggle.
                case eQualityTypeData.White: return eMain.Group_General;
            }
        }

        /// <summary>
        /// Maps a part to its label. The outer class shows it as the list's part text.
        /// </summary>
        eGameText.UIPhrase.CharacterGrowth GetGameTextEnum(eEquipParts iePart)
        {
            switch (iePart)
            {
                // Max shares the default "all" label.
                case eEquipParts.Max:
                default: return eGameText.UIPhrase.CharacterGrowth.equip_all;
                case eEquipParts.Body: return eGameText.UIPhrase.CharacterGrowth.equip_body;
                case eEquipParts.Weapon: return eGameText.UIPhrase.CharacterGrowth.equip_weapon;
                case eEquipParts.Gauntlet: return eGameText.UIPhrase.CharacterGrowth.equip_gauntlet;
                case eEquipParts.Necklace: return eGameText.UIPhrase.CharacterGrowth.equip_necklace;
                case eEquipParts.Legging: return eGameText.UIPhrase.CharacterGrowth.equip_leg;
                case eEquipParts.Head: return eGameText.UIPhrase.CharacterGrowth.equip_head;
            }
        }

        /// <summary>
        /// Puts every offered quality back into the set.
        /// </summary>
        void OnReset_eQualityType()
        {
            foreach (eQualityTypeData iIncludeQuality in m_ary_CanPickQuality) { AddQualityToHash(iIncludeQuality); }
        }

        void AddQualityToHash(eQualityTypeData ieQuality)
        {
            if (!Hash_eQuality.Contains(ieQuality)) { Hash_eQuality.Add(ieQuality); }
        }

        void OnClick_Close() 
        { 
            Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
            gameObject.SetActive(false); 
        }
        /// <summary>
        /// Part and quality changes are applied as toggles are clicked. Confirm only triggers the
        /// list rebuild and closes the window.
        /// </summary>
        void OnClick_Confirm() { m_equipSubUI.OnUpdateFilter(); OnClick_Close(); }
        /// <summary>
        /// Reset selects all parts and every quality, both on the toggles and in the stored state.
        /// </summary>
        void OnClick_Reset()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            eEqPart_NowReview = eEquipParts.Max;
            GetToggleGO(eMain.Group_All).GetComponent<Toggle>().isOn = true;
            OnLoopQulityFilter((iToogle) =>{iToogle.isOn = true;});

            OnReset_eQualityType();
        }

        void OnClick_QulityFilterItem(bool iIsSelected,eQualityTypeData ieQuality)
        {
            if(iIsSelected)
            {
                AddQualityToHash(ieQuality);
            }
            else
            {
                // At least one quality must stay picked. Clearing the last one turns its toggle
                // back on instead of emptying the set.
                if (Hash_eQuality.Count > 1) { Hash_eQuality.Remove(ieQuality); }
                else { GetToggleGO(QualityTo_eMain(ieQuality)).GetComponent<Toggle>().isOn = true; }
            }
        }

        /// <summary>
        /// Any event from a part toggle sets the part to that toggle's part.
        /// </summary>
        void OnClick_PartFilterItem(bool iIsSelected, eEquipParts ieEquipPart) { eEqPart_NowReview = ieEquipPart; }
        /// <summary>
        /// Calls iOnLoopEvent with each child's "Btn" toggle and the child's index.
        /// </summary>
        void OnLoopGroup(eMain ieMain,System.Action<Toggle,int> iOnLoopEvent)
        {
            Transform iGroupTrans = Layout(ieMain).transform;
            for (int i = iGroupTrans.childCount, j = 0; j < i; j++)
            {
                Transform iChild = iGroupTrans.GetChild(j);
                Toggle iToggle = GetGO(iChild, "Btn").GetComponent<Toggle>();
                iOnLoopEvent(iToggle, j);
            }
        }

        void OnLoopQulityFilter(System.Action<Toggle> iLoopQualityEvent)
        {
            OnLoopGroup(eMain.Group_Btn_EquipType, (iToggle, iChildIdx) =>
            {
                iLoopQualityEvent(iToggle);
            });
        }

        /// <summary>
        /// Hands each toggle the part whose value equals its child index.
        /// </summary>
        void OnLoopPartFilter(System.Action<Toggle,eEquipParts> iOnSelectedStateEquipPartsEvent)
        {
            OnLoopGroup(eMain.Group_Btn_PartsType, (iToggle, iChildIdx) =>
            {
                iOnSelectedStateEquipPartsEvent(iToggle,(eEquipParts)(iChildIdx));
            });
        }

        /// <summary>
        /// Shows the window and syncs the part toggles with the current part. Quality toggles are
        /// left as they are.
        /// </summary>
        public void OnSettingLayout()
        {
            m_equipSubUI.SetUILayerToBottom(gameObject);
            gameObject.SetActive(true);
            OnLoopPartFilter((iToogle, ieEqPart) =>
            {
                // Part toggles are matched by child index cast to eEquipParts. Child 0 is treated
                // as "all", so the toggle order under the parts group must follow the enum values.
                if (ieEqPart == eEquipParts.Zero) iToogle.isOn = IsReviewAllEqs();
                else iToogle.isOn = eEqPart_NowReview == ieEqPart;
            });
        }

        RoleGrowth_Equip m_equipSubUI;
        public void SetEquipSubUI(RoleGrowth_Equip iEquipSubUI) { m_equipSubUI =iEquipSubUI;}
        /// <summary>
        /// Max stands for all parts.
        /// </summary>
        public bool IsReviewAllEqs() { return eEqPart_NowReview == eEquipParts.Max; }
        public eGameText.UIPhrase.CharacterGrowth GetLableTxt() { return GetGameTextEnum(eEqPart_NowReview); }
        /// <summary>
        /// Writes the current part and quality set into the shared filter before returning it.
        /// </summary>
        public EquipFilter GetEquipFilter() 
        {
            // The same filter object is returned on every call and is changed in place, so callers
            // see it change after later calls.
            m_equipFilter.eEquipPart = eEqPart_NowReview;
            m_equipFilter.Hash_PickQuality = Hash_eQuality;
            return m_equipFilter; 
        }
    }

    /// <summary>
    /// Six-slot controller. It maps each part to a slot object, keeps their EquipNotch components
    /// up to date for the review role, and forwards slot clicks and compare-panel redraw requests
    /// to the outer class through stored callbacks.
    /// </summary>
    public class LayoutController_EquipNotch : SubUIBase
    {
        /// <summary>
        /// Names follow part values 1 to 6.
        /// </summary>
        GameObject[] m_layout_EquipNotch;
        /// <summary>
        /// Role whose worn items the slots show.
        /// </summary>
        RoleMain m_reviewRole;
        /// <summary>
        /// Parts are mapped by their value minus one. Part 1 reads index 0 ("Head_hole") and part 6
        /// reads index 5. eEquipParts.Max must never reach here; GetEquipNotch filters it out.
        /// </summary>
        GameObject Layout(Item_EqPart ieEquipParts) { return m_layout_EquipNotch[((int)ieEquipParts) - 1]; }

        void Awake()
        {
            m_layout_EquipNotch = GetGOs(new string[]
            {
                "Head_hole",
                "Body_hole",
                "Legging_hole",
                "Necklace_hole",
                "Weapon_hole",
                "Gauntlet_hole",
            });
        }

        void LoopEquipParts(System.Action<GameObject, eEquipParts> iExecuteAction)
        {
            // This walks part values 1 through 6 in order, which covers the six notch names set up
            // in Awake.
            for (int i = 1; i <= 6; i++)
            {
                Item_EqPart iEqPart = (Item_EqPart)i;
                iExecuteAction(Layout(iEqPart), iEqPart);
            }
        }

        /// <summary>
        /// Calls CheckRolePower on the static review role and passes that role to
        /// BattleValueFormula.InitRoleInfo after a worn item changes.
        /// </summary>
        void OnRoleFightPowerChangeEvent()
        {
            RoleEquipIcon_OnSubUI.Stc_ReviewRole.CheckRolePower();
            BattleValueFormula.Ins.InitRoleInfo(RoleEquipIcon_OnSubUI.Stc_ReviewRole);
        }
        
        public void SetReviewRole(RoleMain iReviewRole)
        {
            m_reviewRole = iReviewRole;
            RoleEquipIcon_OnSubUI.SetReviewRole(iReviewRole);
        }

        /// <summary>
        /// Adds EquipNotch to a slot the first time, then sets its part and worn item.
        /// </summary>
        public void OnUpdateEquipNotches()
        {
            LoopEquipParts((iEquipPartGo, ieEquipParts) => 
            {
                EquipNotch iNotch = iEquipPartGo.GetorAddComponent<EquipNotch>();
                iNotch.SetEquipPart(ieEquipParts);
                iNotch.SetEquipIcon(m_reviewRole.GetRoleEquip(ieEquipParts));
            });
        }

        public void OnUpdateRedDot_AllEqNotch() { LoopEquipParts((iEquipPartGo, ieEquipParts) => { OnUpdateRedDotBy(ieEquipParts); }); }
        public void OnUpdateRedDotBy(eEquipParts iTargetEqPart)
        {
            EquipNotch iTargetNotch = GetEquipNotch(iTargetEqPart);
            iTargetNotch.OnUpdateRedDot();
        }

        /// <summary>
        /// Full redraw after wearing or unloading several items. Afterwards the compare panel is
        /// redone if a slot is under review.
        /// </summary>
        public void OnUpdate_forEquip_UnloadAllEquips()
        { 
            OnUpdateEquipNotches();
            OnRoleFightPowerChangeEvent();
            OnUpdateMajorInfoEqProperty();
        }

        /// <summary>
        /// Clears one slot, updates power, and reopens the compare panel if that slot was under
        /// review.
        /// </summary>
        public void OnUpdateUnloadOneEquip(eEquipParts iUnloadEquipPart)
        {
            EquipNotch iUnloadNotch = GetEquipNotch(iUnloadEquipPart);
            iUnloadNotch.OnUnloadEq();
            OnRoleFightPowerChangeEvent();
            if (iUnloadNotch.IsReviewThisEqNotch()) { m_SetBigEauipReviewAction.Invoke(); }
        }

        public void OnUpdateWearEq(Equip iWearEquip)
        {
            EquipNotch iWearNotch = GetEquipNotch(iWearEquip.eEquipPart);
            iWearNotch.OnWearEq(iWearEquip);
            OnRoleFightPowerChangeEvent();
            if (iWearNotch.IsReviewThisEqNotch()) { m_SetBigEauipReviewAction.Invoke(); }
        }

        public void OnUpdateImprove(Item_EqPart ieEquipPart)
        {
            EquipNotch iWearNotch = GetEquipNotch(ieEquipPart);
            iWearNotch.OnImproveUpdate();
            OnRoleFightPowerChangeEvent();
        }

        public void OnUpdatePromote(Item_EqPart ieEquipPart)
        {
            EquipNotch iWearNotch = GetEquipNotch(ieEquipPart);
            iWearNotch.OnPromoteUpdate();
            OnRoleFightPowerChangeEvent();
        }

        public void OnDisplayMajorInfo()
        {
        }

        public void OnHideMajorInfo()
        {
        }

        /// <summary>
        /// Any part other than Max indexes the slot array.
        /// </summary>
        public EquipNotch GetEquipNotch(Item_EqPart ieEquipPart)
        {
            // Max stands for "no single part" or "all parts", so it returns the shared EMPTY notch
            // instead of indexing the array.
            if (ieEquipPart != eEquipParts.Max) { return Layout(ieEquipPart).GetComponent<EquipNotch>(); }
            return EquipNotch.EMPTY;
        }

        void OnClick_EquipNotch(bool iIsOnState_UILightFrame, eEquipParts ieEquipPart)
        {
            PlaySE("05_ClickToUse2");
            m_clickAction(iIsOnState_UILightFrame, ieEquipPart);
        }

        System.Action<bool, eEquipParts> m_clickAction;
        /// <summary>
        /// Each slot gets a click component that passes the slot's part to OnClick_EquipNotch.
        /// </summary>
        public void  SetEquipNotchClickAndOffActive(System.Action<bool,eEquipParts> iClickAction)
        {
            m_clickAction = iClickAction;
            LoopEquipParts((iEquipPartGo, ieEquipParts) =>
            {
                iEquipPartGo.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(ieEquipParts, OnClick_EquipNotch);
            });
            // The weapon slot alone gets the input ID "01_03".
            Layout(Item_EqPart.Weapon).GetComponent<BtnClickEvent>().InputID = "01_03";
        }

        System.Action m_SetBigEauipReviewAction;
        public void SetBigEauipReviewAction(System.Action iSetAction) { m_SetBigEauipReviewAction = iSetAction; }

        /// <summary>
        /// Calls the review action once for each slot whose toggle is on.
        /// </summary>
        public void OnUpdateMajorInfoEqProperty()
        {
            LoopEquipParts((iEquipPartGo, ieEquipParts) =>
            {
                EquipNotch iNotch = iEquipPartGo.GetComponent<EquipNotch>();
                if (iNotch.IsReviewThisEqNotch()) { m_SetBigEauipReviewAction(); }
            });
        }
    }

    /// <summary>
    /// RoleGrowth 裝備頁，左方玩家裝備部位Single
    /// </summary>
    public class EquipNotch : SubUIBase
    {
        /// <summary>
        /// This is a shared placeholder for "no part". IsEmptyNotch compares against it by
        /// reference.
        /// </summary>
        public static EquipNotch EMPTY = new EquipNotch();

        EquipModule m_equipModule;
        GameObject m_iconRoot;
        GameObject m_redPoint;
        /// <summary>
        /// Icon from the slot's icon callback. OnPromoteUpdate and OnImproveUpdate need it to be
        /// set.
        /// </summary>
        EquipIcon m_equipIcon;
        /// <summary>
        /// Part stored as an int and passed to the module's red dot checks.
        /// </summary>
        int m_equipPart;
        /// <summary>
        /// Item shown in the slot, or null.
        /// </summary>
        Equip m_currentEquip;

        void Awake()
        {
            GameObject[] iObjs = GetGOs(new string[] { "root", "Global_RedPoint" });
            m_iconRoot = iObjs[0];
            m_redPoint = iObjs[1];

            m_equipModule = Singleton<EquipModule>.Ins;
            m_iconRoot.AddComponent<RoleEquipIcon_OnSubUI>();
        }

        /// <summary>
        /// A notch counts as under review while its toggle is on.
        /// </summary>
        void OffState() { GetToggle().isOn = false; }
        void DisplayIcon() { m_iconRoot.SetActive(true); }
        void HideIcon() { m_iconRoot.SetActive(false); }
        void OpenRedDot() { m_redPoint.SetActive(true); }
        void CloseRedDot() { m_redPoint.SetActive(false); }
        /// <summary>
        /// Red dot test for a worn slot: asks the module whether the worn item is worse than the
        /// best one.
        /// </summary>
        bool IsShowRedDotForThisNotch() { return m_equipModule.IsRoleNowWearEqWorseThanBestEq(RoleEquipIcon_OnSubUI.Stc_ReviewRole,m_equipPart); }
        bool IsBestEqNotEquip() { return m_equipModule.IsBestEqNotEquipbyRole(RoleEquipIcon_OnSubUI.Stc_ReviewRole, m_equipPart); }
        Toggle GetToggle() { return GetComponent<Toggle>(); }

        /// <summary>
        /// With an item worn, the red dot shows when a better item exists. On an empty slot, it
        /// shows when a wearable best item is not equipped.
        /// </summary>
        void OnSettingRedDotState()
        {
            if (IsWearEquip())
            {
                if(IsShowRedDotForThisNotch()) { OpenRedDot(); }
                else { CloseRedDot(); }
            }
            else
            {
                if (IsBestEqNotEquip()) { OpenRedDot(); }
                else { CloseRedDot(); }
            }
        }

        void OnSettingEquipIcon(EquipIcon iEqIcon){m_equipIcon = iEqIcon;}

        public void SetEquipPart(eEquipParts ieEquipPart) { m_equipPart = (int)ieEquipPart; }
        /// <summary>
        /// Stores the item and updates the red dot, then fills the icon, or hides it for null.
        /// </summary>
        public void SetEquipIcon(Equip iEquip)
        {
            m_currentEquip = iEquip;
            OnSettingRedDotState();
            if(IsWearEquip())
            {
                DisplayIcon();
                m_iconRoot.GetComponent<RoleEquipIcon_OnSubUI>().SetEquip(
                    iEquip,
                    OnSettingEquipIcon);                
            }
            else { HideIcon(); }
        }

        public bool IsWearEquip() { return GetWearEquip() != null; }
        public bool IsReviewThisEqNotch() { return GetToggle().isOn; }
        public bool IsEmptyNotch() { return this == EMPTY; }
        public Equip GetWearEquip() { return m_currentEquip; }
        public void OffSelected() { OffState(); }
        public void OnPromoteUpdate()
        {
            // Reads the worn item's star, so an item and an icon must be in place.
            m_equipIcon.SetStars(m_currentEquip.Star);
            OnSettingRedDotState();
        }
        public void OnImproveUpdate()
        {
            m_equipIcon.SetLv(GetWearEquip().equipLV);
            OnSettingRedDotState();
            
        }
        public void OnUnloadEq()
        {
            SetEquipIcon(null);
            // After an unload the red dot is turned on directly instead of using the usual check.
            OpenRedDot(); //要拔掉就代表有更適合的裝備
        }
        public void OnWearEq(Equip iWearEq) { SetEquipIcon(iWearEq); }

        public void OnUpdateRedDot() { OnSettingRedDotState(); }
    }

    /// <summary>
    /// RoleGrowth 裝備頁，左右兩方比較之裝備類型(例如比較之後按鈕切換成單一裝備按鈕，而此受影響的部分為此類型的裝備icon)
    /// </summary>
    public class EqIcon : SubUIBase
    {
        GameObject m_equipName;
        GameObject m_iconRoot;
        GameObject m_group_EqNameInfo;
        SimpleIcon m_simpleIcon;
        /// <summary>
        /// Level and star at the last SetEquipIcon, used to skip redraws.
        /// </summary>
        int m_lv;
        int m_star;
        EquipIcon m_equipIcon;
        Equip m_currentEquip;
        void Awake()
        {
            GameObject[] iObjs = GetGOs("equipName", "equipName_Text", "root", "IconRoot_attackType");
            m_group_EqNameInfo = iObjs[0];
            m_equipName = iObjs[1];
            m_iconRoot = iObjs[2];
            m_simpleIcon = iObjs[3].AddComponent<SimpleIcon>();

            m_iconRoot.AddComponent<RoleEquipIcon_OnSubUI>();
        }

        void DisplayIcon()
        {
            m_group_EqNameInfo.SetActive(true);
            m_iconRoot.SetActive(true);
        }

        /// <summary>
        /// Null shows the empty state, with the name and icon hidden.
        /// </summary>
        public void SetEquipIcon(Equip iEquip)
        {
            m_currentEquip = iEquip;
            if (IsExistEquip())
            {
                m_lv = m_currentEquip.equipLV;
                m_star = m_currentEquip.Star;

                DisplayIcon();
                m_equipName.SetText(iEquip.Name);
                m_simpleIcon.SetIcon(iEquip.EquipDataSetting.GetAttributeIcon());
                m_iconRoot.GetComponent<RoleEquipIcon_OnSubUI>().SetEquip(
                    iEquip,
                    (iEqIcon) =>{m_equipIcon = iEqIcon;}
                    );
            }
            else {OnEmptyState();}
        }

        public bool IsTheSameEquip(Equip iTargetEquip) { return IsExistEquip() && (m_currentEquip == iTargetEquip); }
        public bool IsExistEquip() { return m_currentEquip != null; }
        public void OnEmptyState()
        {
            m_group_EqNameInfo.SetActive(false);
            m_iconRoot.SetActive(false);
        }

        /// <summary>
        /// 看是否戰力有改變或等級有改變，才更新UI
        /// </summary>
        public void OnUpdateImprove()
        {
            // The icon is only redrawn when the level actually changed since the last set.
            if(m_lv != m_currentEquip.equipLV)
            {
                m_lv = m_currentEquip.equipLV; 
                m_equipIcon.SetLv(m_lv);
            }
        }

        /// <summary>
        /// Redraws the stars only when the count changed since the last set.
        /// </summary>
        public void OnUpdatePromote()
        {
            if (m_star != m_currentEquip.Star)
            {
                m_star = m_currentEquip.Star;
                m_equipIcon.SetStars(m_star);
            }
        }
    }

    /// <summary>
    /// Item slot element. It holds a BagGoods object and, for items, builds a cached icon whose
    /// click opens the material source UI.
    /// </summary>
    private class IconElement : SubUIBase 
    {
        /// <summary>
        /// Shared ItemModule, fetched on first use.
        /// </summary>
        static ItemModule m_stc_ItemModule;
        GameObject m_iconRoot;
        GameObject m_groupGObj;
        BagGoods m_reviewBagGood;
        ItemIcon m_itemIcon;
        #region 取得組件
        static ItemModule ItemModule
        {
            get
            {
                if (m_stc_ItemModule == null) { m_stc_ItemModule = Singleton<ItemModule>.Ins; }
                return m_stc_ItemModule;
            }
        }
        UI_CacheItemIcon GetCacheItemIcon() { return this.GetorAddComponent_forIconRoot<UI_CacheItemIcon>(); }
        protected T GetorAddComponent_forIconRoot<T>() where T : MonoBehaviour { return m_iconRoot.GetorAddComponent<T>(); }
        #endregion

        #region 快取處理
        /// <summary>
        /// Casts the held goods to Item, so the goods must be an item.
        /// </summary>
        protected ItemData GetCacheItemData() { return (m_reviewBagGood as Item).ItemDataSetting; }
        #endregion
        void Awake()
        {
            SetInitialObj();
        }
        /// <summary>
        /// Sets the group and icon root. Subclasses with their own Awake call it themselves.
        /// </summary>
        protected void SetInitialObj()
        {
            m_groupGObj = gameObject;
            m_iconRoot = GetGO("root");
        }

        public void SetCachObj(BagGoods iReviewBagGood)
        {
            m_reviewBagGood = iReviewBagGood;
        }

        /// <summary>
        /// Reports whether the held goods is a T and returns the cast result, which is null when it
        /// is not.
        /// </summary>
        protected bool IsTargetType<T>(out T iOut_Obj) where T : class
        {
            iOut_Obj = ToTargetType<T>();
            return IsTargetType<T>();
        }
        bool IsTargetType<T>() { return m_reviewBagGood is T; }
        protected T ToTargetType<T>() where T : class { return m_reviewBagGood as T; }
        #region OBJ & ICON 操作

        /// <summary>
        /// 創建Icon
        /// </summary>
        public void CreateIcon() { SetorCreateIcon(SetDefaultNum); }
        /// <summary>
        /// Shows the group. For an item with an amount above 0 it builds the icon, sets the click
        /// and then runs iCreateOverAction; an empty item hides the group.
        /// </summary>
        protected virtual void SetorCreateIcon(System.Action iCreateOverAction)
        {
            m_groupGObj.SetActive(true);

            Item iItem;

            if (IsTargetType(out iItem))
            {
                // An item with no amount hides its icon group instead of showing zero.
                if (0 < iItem.amount)
                {
                    GetCacheItemIcon().SetItem(iItem, (iItemIcon) =>
                    {
                        m_itemIcon = iItemIcon;
                        // The click component is added once and its handler replaced on each
                        // build.
                        if (iItemIcon.GetComponent<BtnClickEvent>() == null) { iItemIcon.gameObject.AddComponent<BtnClickEvent>(); }
                        iItemIcon.GetComponent<BtnClickEvent>().OnBtnClickCall = () =>
                        {
                            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                            Singleton<LoadingViewModule>.Ins.Loading(true, false);
                            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_GetMaterial>("Global_GetMaterial",
                                                                                                            iUIView_GetMaterial =>
                                                                                                            {
                                                                                                                Singleton<LoadingViewModule>.Ins.Loading(false, false);
                                                                                                            },
                                                                                                             iItem.itemID);
                        };
                        // Runs only after the icon has loaded.
                        iCreateOverAction();
                    });
                }
                else { OnCloseIcon(); }
            }
            
        }

        public int GetItemAmount() { return ToTargetType<Item>().amount; }
        /// <summary>
        /// Shows the owned amount from ItemModule against the needed amount in the held item.
        /// </summary>
        public void SetPromoteNum()
        {
            m_itemIcon.SetNum_need(ItemModule.GetItem(ToTargetType<Item>().itemID).amount, GetItemAmount());
        }
        /// <summary>
        /// Skipped until the icon has been created.
        /// </summary>
        public void SetNum(int iBkAmout) { if(m_itemIcon) { m_itemIcon.SetNum(iBkAmout); } }
        public void SetDefaultNum() { if (m_itemIcon) { m_itemIcon.SetNum(GetItemAmount()); } }
        public void OnCloseIcon() { m_groupGObj.SetActive(false); }
        #endregion
    }

    /// <summary>
    /// Promote material slot. Items use the base path with owned and needed counts; equipment shows
    /// its own icon that can be clicked to pick a replacement.
    /// </summary>
    private class PromoteResourceIcon : IconElement
    {
        GameObject m_group_Eq;
        GameObject m_root_EqIcon;
        bool m_isSetClickEvent;
        /// <summary>
        /// Shared click handler for all slots, set by PromoteLayout.
        /// </summary>
        static System.Action<PromoteResourceIcon> m_stc_ClickEvent_Change;

        /// <summary>
        /// Calls SetInitialObj itself so that the base fields are set.
        /// </summary>
        void Awake()
        {
            m_group_Eq = GetGO("Group_Equip");
            m_root_EqIcon = GetGO("Root_Equip_Icon");
            GameObject iBG = GetGO("BG");
            // The slot background also opens the replacement list.
            iBG.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ChangeEq;

            SetInitialObj();
        }

        void OnClick_ChangeEq()
        {
            PlaySE("01_ClickInto");
            m_stc_ClickEvent_Change(this);
        }

        #region 取得組件
        CacheEquipIcon_SubUI GetCacheEqIcon() { return ExtendFunction.GetorAddComponent<CacheEquipIcon_SubUI>(m_root_EqIcon); }
        #endregion

        protected override void SetorCreateIcon(System.Action iCreateOverAction)
        {
            m_group_Eq.SetActive(false);
            // The base class builds the item path with SetPromoteNum, so item icons show owned
            // versus needed amounts rather than the default count.
            base.SetorCreateIcon(SetPromoteNum);
            Equip iEq;

            if (IsTargetType(out iEq))
            {
                m_group_Eq.SetActive(true);
                // An equipment requirement the player does not own shows the group without an
                // icon.
                m_root_EqIcon.SetActive(iEq.IsOwned);
                if(m_root_EqIcon.activeSelf)
                {
                    GetCacheEqIcon().SetEquip(iEq, iEquipIcon =>
                    {
                        // Handlers are added once per slot.
                        if(!m_isSetClickEvent)
                        {
                            iEquipIcon.SetChangeState(true);
                            iEquipIcon.SetClickEvent_Change(OnClick_ChangeEq);
                            iEquipIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ChangeEq;

                            m_isSetClickEvent = true;
                        }
                        iCreateOverAction();
                    });
                }
            }
        }

        public Equip ToEquip() { return ToTargetType<Equip>(); }
        public static void SetClickEvent_Change(System.Action<PromoteResourceIcon> iClickEvent_Change)
        {
            m_stc_ClickEvent_Change = iClickEvent_Change;
        }
    }

    /// <summary>
    /// 獲得物品欄
    /// </summary>
    public class BkItems_Review : SubUIBase
    {
        LoopHorizontalScrollRect m_loopScroll_SurplusItem;
        /// <summary>
        /// Preview of the items a breakdown returns. Index 0 is the dust entry.
        /// </summary>
        List<Item> m_list_currentSurplus;

        void Awake()
        {
            GameObject[] iObjs = GetGOs(new string[]{"Text_Breakdown_Get","Mask","Item_copy"});
            ExtendFunction.SetText(iObjs[0], eGameText.DialogSentence.equip_d_003);
            iObjs[2].AddComponent<IconElement>();
            // Cells are built from the "Item_copy" template by OnScrollUpdate_ItemElement.
            m_loopScroll_SurplusItem = iObjs[1].AddComponent<LoopHorizontalScrollRect>().
                                                InitLoopScrollRect(iObjs[2], OnScrollUpdate_ItemElement);
        }

        void OnScrollUpdate_ItemElement(Transform iElementTrans, int iIdx)
        {
            IconElement iICon = iElementTrans.GetComponent<IconElement>();
            iICon.SetCachObj(m_list_currentSurplus[iIdx]);
            iICon.CreateIcon();
        }

        public void OnResetBkItemCounter()
        {
            // Index 0 is always the dust item, starting at 0. AddBreakdownEquip and
            // RemoveBreakdownEquip add its amount to slot 0 directly.
            m_list_currentSurplus = new List<Item>(15){new Item(200200049, 0)};
            OnSettingItemAmount();
        }
        /// <summary>
        /// Adds an item's returns to the preview, merging by item ID and appending new IDs. The
        /// dust share goes into slot 0.
        /// </summary>
        public void AddBreakdownEquip(Equip iBreakdownEquip)
        {
            BreakdownItem iSurplus = Singleton<EquipModule>.Ins.GetBreakdownEqReturnItem(iBreakdownEquip);
            List<Item> iList_Item = iSurplus.List_Return;
            for (int i = 0; i < iList_Item.Count; i++)
            {
                Item iItem_ToAdd = iList_Item[i];
                // A match adds to the existing entry's amount.
                Item _cacheItem = m_list_currentSurplus.Find(iItem => iItem.IsSameItemID(iItem_ToAdd));
                if (_cacheItem != null) { _cacheItem.AddAmount(iItem_ToAdd); }
                else { m_list_currentSurplus.Add(iItem_ToAdd); }
            }
            // Slot 0's amount is raised by the item's dust amount.
            m_list_currentSurplus[0].AddAmount(0, iSurplus.ImproveDustAmout);

            OnSettingItemAmount();
        }
        public void RemoveBreakdownEquip(Equip iBreakdownEquip)
        {
            BreakdownItem iSurplus = Singleton<EquipModule>.Ins.GetBreakdownEqReturnItem(iBreakdownEquip);
            List<Item> iList_Item = iSurplus.List_Return;
            for (int i = 0; i < iList_Item.Count; i++)
            {
                Item iItem_TargetSurplus = iList_Item[i];
                // Entries with no amount are skipped.
                if (0 < iItem_TargetSurplus.amount)
                {
                    // The same returns were added earlier, so a matching entry is expected here.
                    Item _cacheItem = m_list_currentSurplus.Find(iItem => iItem.IsSameItemID(iItem_TargetSurplus));
                    // An entry is removed once its amount would fall to zero or below.
                    if (_cacheItem.amount > iItem_TargetSurplus.amount)
                    {
                        _cacheItem.DecreaseAmount(iItem_TargetSurplus);
                    }
                    else { m_list_currentSurplus.Remove(_cacheItem); }
                }
            }

            // Removing an item subtracts its dust by adding the negative amount.
            m_list_currentSurplus[0].AddAmount(0,-1 * iSurplus.ImproveDustAmout);

            OnSettingItemAmount();
        }

        /// <summary>
        /// The count is reset and the cells refilled after every change.
        /// </summary>
        void OnSettingItemAmount()
        {
            m_loopScroll_SurplusItem.totalCount = m_list_currentSurplus.Count;
            m_loopScroll_SurplusItem.RefillCells();
        }
    }
    /// <summary>
    /// 已經擁有的素養數量物品欄
    /// </summary>
    public class BkItems_InBag : SubUIBase
    {
        #region 關於物品欄位之ItemClass

        /// <summary>
        /// Bag slot showing an item's icon and its amount text.
        /// </summary>
        private class ItemIconClz_withText : IconElement
        {
            GameObject m_txt_Amount;
            void Awake()
            {
                SetInitialObj();
                m_txt_Amount = transform.Find_Enhance("num_Text").gameObject;
            }

            /// <summary>
            /// Shows the held item's amount.
            /// </summary>
            public void UpdateItemNumTxt() { m_txt_Amount.SetText(GetItemAmount().ToString()); }
            public void CreateSimpleIcon()
            {
                GetorAddComponent_forIconRoot<SimpleIcon>().SetIcon(GetCacheItemData().uiAssetID);
            }
        }
        #endregion
        ItemIconClz_withText m_improveDust;
        ItemIconClz_withText m_phyFrgmt;
        ItemIconClz_withText m_magFrgmt;
        ItemIconClz_withText m_rareFrgmt;
        ItemIconClz_withText m_ultFrgmt;
        
        ItemModule ItemModule { get { return Singleton<ItemModule>.Ins; } }
        /// <summary>
        /// Five fixed slots, filled once here.
        /// </summary>
        void Awake()
        {
            GameObject[] iObjs = GetGOs(new string[]{"Item1","Item2","Item3","Item4","Item5"});
            m_improveDust = iObjs[0].AddComponent<ItemIconClz_withText>();
            m_phyFrgmt = iObjs[1].AddComponent<ItemIconClz_withText>();
            m_magFrgmt = iObjs[2].AddComponent<ItemIconClz_withText>();
            m_rareFrgmt = iObjs[3].AddComponent<ItemIconClz_withText>();
            m_ultFrgmt = iObjs[4].AddComponent<ItemIconClz_withText>();

            CreateReviewItem();
        }

        void CreateReviewItem()
        {
            OnSettingItemIconClz(m_improveDust, 200200049);
            OnSettingItemIconClz(m_phyFrgmt, RPS_Const.PhyFrgmtItemID);
            OnSettingItemIconClz(m_magFrgmt, RPS_Const.MagFrgmtItemID);
            OnSettingItemIconClz(m_rareFrgmt, RPS_Const.RareFrgmtItemID);
            OnSettingItemIconClz(m_ultFrgmt, RPS_Const.UltFrgmtItemID);
        }

        void OnSettingItemIconClz(ItemIconClz_withText iItemIconClz, int iFrgmtItemID)
        {
            iItemIconClz.SetCachObj(ItemModule.GetItem(iFrgmtItemID));
            iItemIconClz.CreateSimpleIcon();
            iItemIconClz.UpdateItemNumTxt();
        }

        /// <summary>
        /// Redraws all five amounts after a breakdown.
        /// </summary>
        public void UpdateBkItemAmount()
        {
            UpdateItemAmount(m_improveDust, 200200049);
            UpdateItemAmount(m_phyFrgmt, RPS_Const.PhyFrgmtItemID);
            UpdateItemAmount(m_magFrgmt, RPS_Const.MagFrgmtItemID);
            UpdateItemAmount(m_rareFrgmt, RPS_Const.RareFrgmtItemID);
            UpdateItemAmount(m_ultFrgmt, RPS_Const.UltFrgmtItemID);
        }

        void UpdateItemAmount(ItemIconClz_withText iItemIconClz,int iItemId)
        {
            // An icon whose cached amount is 0 or less is pointed at a fresh lookup from the item
            // module before its text is redrawn.
            if (iItemIconClz.GetItemAmount() <= 0) { iItemIconClz.SetCachObj(ItemModule.GetItem(iItemId)); }
            iItemIconClz.UpdateItemNumTxt();
        }
    }

    /// <summary>
    /// One property line: a name and a value formatted by the percent or plusOne_text format.
    /// </summary>
    public class PropertyElement : SubUIBase
    {
        GameObject m_propertyName;
        GameObject m_propertyValue;
        PropertyType m_property;

        void Awake()
        {
            GameObject[] iObjs = GetGOs("SmallB_content_Text", "SmallB_content_Text1");
            m_propertyName = iObjs[0];
            m_propertyValue = iObjs[1];
        }

        public void SetProperty(PropertyType iProperty) { m_property = iProperty; }
        public void OnSettingLayout()
        {
            gameObject.SetActive(true);
            m_propertyName.SetText(m_property.Name);
            // Percent properties use the percent format; others use plusOne_text.
            m_propertyValue.SetText(m_property.IsPercentage ? eGameText.UIPhrase.Global.percent : eGameText.UIPhrase.Global.plusOne_text, m_property.Value);
        }
    }

    /// <summary>
    /// 裝備欄元素
    /// </summary>
    public class EquipElement : SubUIBase
    {
        RoleEquipIcon_OnSubUI m_equipCacheIcon;
        int m_scrollIdx;
        Equip m_cacheEquip;
        EquipIcon m_equipIcon;
        /// <summary>
        /// Index of the last clicked cell, shared by all cells. It is -1 after the handler is set.
        /// </summary>
        static int m_stc_lastClickIdx;
        /// <summary>
        /// Wrapped click handler, shared by all cells.
        /// </summary>
        static System.Action<EquipElement> m_stc_EquipIconClickAction;
        /// <summary>
        /// Set by the outer class before each refill: false on breakdown, true elsewhere.
        /// </summary>
        public static bool IsShowEquipRiseUp;
        void Awake()
        {
            m_equipCacheIcon = GetGO("root").AddComponent<RoleEquipIcon_OnSubUI>();
        }

        void UpdateState(bool iIsSelected)
        {
            OnUpdateIconCheckState();
            OnUpdateIconSelectedState();
            OnUpdateIconWearState();
        }
        bool IsEquip() { return Equip.IsEquipped; }
        bool IsSelected() { return Equip.beSelected; }
        bool IsChosen() { return Equip.IsChosen; }
        void OnUpdateIconWearState() { m_equipIcon.Set_OnEquipStatus(IsEquip()); }
        void OnUpdateIconSelectedState() { m_equipIcon.SetSelectStatus(IsSelected()); }
        void OnUpdateIconCheckState() { m_equipIcon.SetCheckStatus(IsChosen()); }
        bool IsBetterEqThanNowRoleWear() { return m_equipCacheIcon.IsBetterEqThanNowRoleWear(); }
        /// <summary>
        /// Rebuilds with the stored index and the current selected flag, and with no teaching ID.
        /// </summary>
        public void SetEquipIcon(Equip iEquip) { SetTeachEquipIcon(m_scrollIdx ,iEquip,"-1",IsSelected()); }
        public void SetEquipIcon(int iScrollIdx, Equip iEquip, bool iIsSelected) { SetTeachEquipIcon(iScrollIdx, iEquip, "-1", iIsSelected); }
        /// <summary>
        /// Stores the index and item and sets the item's flags, then fills the icon. The callback
        /// hides markers on breakdown, adds the click handler once, sets the input ID and redraws
        /// the marks.
        /// </summary>
        public void SetTeachEquipIcon(int iScrollIdx, Equip iEquip,string iTeachID,bool iIsSelected)
        {
            m_scrollIdx = iScrollIdx;         
            m_cacheEquip = iEquip;
            // The selected flag on the item follows the argument on every build.
            m_cacheEquip.beSelected = iIsSelected;
            // The chosen flag follows selection only outside breakdown. On the breakdown page it
            // is kept as set by clicks.
            if(IsShowEquipRiseUp) { m_cacheEquip.IsChosen = iIsSelected; }

            m_equipCacheIcon.SetEquip(iEquip, (iEquipIcon) =>
            {
                m_equipIcon = iEquipIcon;
                if (!IsShowEquipRiseUp)
                {
                    iEquipIcon.Set_UpStatus(false);
                    iEquipIcon.Set_FateStatus(false);
                }

                // The click component is added only on the first build of this icon.
                BtnClickEvent iClickEvent = iEquipIcon.GetComponent<BtnClickEvent>();
                if(!iClickEvent)
                {
                    iClickEvent = iEquipIcon.gameObject.AddComponent<BtnClickEvent>();
                    iClickEvent.OnBtnClickCall = () =>{m_stc_EquipIconClickAction(this);};
                }
                // The input ID is set on every build, so a reused cell drops an old teaching tag
                // through "-1".
                iClickEvent.InputID = iTeachID;

                // Redraws the chosen, selected and worn marks from the item's flags.
                UpdateState(iIsSelected);
            });
        }

        public int Idx { get { return m_scrollIdx; } }
        public Equip Equip { get { return m_cacheEquip; } }
        /// <summary>
        /// Sets the flag on the item and redraws the mark.
        /// </summary>
        public void OnSelectState() 
        {
            Equip.beSelected = true;
            OnUpdateIconSelectedState();
        }
        public void OffSelectState()
        {
            Equip.beSelected = false;
            OnUpdateIconSelectedState();
        }

        public void OnCheckState() 
        {
            Equip.IsChosen = true;
            OnUpdateIconCheckState();
        }
        public void OffCheckState()
        {
            Equip.IsChosen = false;
            OnUpdateIconCheckState();
        }
        public void OnSelectAndCheckState() { OnSelectState(); OnCheckState(); }
        public void OffSelectAndCheckState() { OffSelectState(); OffCheckState(); }

        public void OnImproveUpdate() { m_equipIcon.SetLv(Equip.equipLV); }
        public void OnPromoteUpdate() { m_equipIcon.SetStars(Equip.Star); }
        /// <summary>
        /// Shows the up marker when this item beats the role's worn one.
        /// </summary>
        public void OnRefreshBetterEqState() { m_equipIcon.Set_UpStatus(IsBetterEqThanNowRoleWear()); }
        /// <summary>
        /// Plays a click sound when it is set, resets the last click to -1, and wraps the handler.
        /// </summary>
        public static void SetEquipIconClickAction(System.Action<int,EquipElement> iEquipIconClickAction)
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
            m_stc_lastClickIdx = -1;
            // The handler receives the previously clicked index, and only then records this
            // element's index as the new last click.
            m_stc_EquipIconClickAction = (iElement) =>{iEquipIconClickAction(m_stc_lastClickIdx,iElement); SetLastClick(iElement.Idx);};
        }

        public static void SetLastClick(int iLastClick) {m_stc_lastClickIdx = iLastClick;}
    }

    /// <summary>
    /// One compare row: a property name with current, new and difference values, or two skill texts
    /// for a skill row.
    /// </summary>
    public class ComparePropertyElement : SubUIBase
    {
        GameObject m_propertyName;
        GameObject m_currentValue;
        GameObject m_newValue;
        GameObject m_differValue;
        GameObject m_txt_currentSkill;
        GameObject m_txt_newSkill;
        GameObject m_txt_currentSkill_Empty;
        GameObject m_txt_newSkill_Empty;
        UnityEngine.UI.LayoutElement m_layout;
        void Awake()
        {
            GameObject[] iObjs = GetGOs(
                "SmallB_content_Text",
                "SmallB_content_Text1",
                "SmallB_content_Text1 (1)",
                "SmallB_content_Text1 (2)",
                "Txt_skill_current",
                "Txt_skill_new",
                "Txt_skill_current_Empty",
                "Txt_skill_new_Empty"
                );
            m_propertyName = iObjs[0];
            m_currentValue = iObjs[1];
            m_newValue = iObjs[2];
            m_differValue = iObjs[3];
            m_txt_currentSkill = iObjs[4];
            m_txt_newSkill = iObjs[5];
            m_txt_currentSkill_Empty = iObjs[6];
            m_txt_newSkill_Empty = iObjs[7];

            // LayoutElement whose preferred height sets the row's size.
            m_layout = GetComponent<UnityEngine.UI.LayoutElement>();
        }

        void Start()
        {
            ExtendFunction.SetText(m_txt_currentSkill_Empty, eGameText.UIPhrase.CharacterGrowth.none_attach_skill);
            ExtendFunction.SetText(m_txt_newSkill_Empty, eGameText.UIPhrase.CharacterGrowth.none_attach_skill);
        }
        public void SetPropertyCompare(PropertyCompare iPropertyCompare)
        {
            gameObject.SetActive(true);
            // Skill rows clear the value texts and show the skill texts or their empty labels.
            if (iPropertyCompare.IsPassiveSkill())
            {
                m_propertyName.SetText(string.Empty);
                m_currentValue.SetText(string.Empty);
                m_newValue.SetText(string.Empty);
                m_differValue.SetText(string.Empty);

                // An empty description shows the "no skill" label instead.
                m_txt_currentSkill_Empty.SetActive(string.IsNullOrEmpty(iPropertyCompare.CurrentSkillDes));
                m_txt_currentSkill.SetActive(!m_txt_currentSkill_Empty.activeSelf);
                if (m_txt_currentSkill.activeSelf) { m_txt_currentSkill.SetText(iPropertyCompare.CurrentSkillDes); }

                m_txt_newSkill_Empty.SetActive(string.IsNullOrEmpty(iPropertyCompare.NewSkillDes));
                m_txt_newSkill.SetActive(!m_txt_newSkill_Empty.activeSelf);
                if (m_txt_newSkill.activeSelf) { m_txt_newSkill.SetText(iPropertyCompare.NewSkillDes); }

                // For example, a default of 40 gives 80.
                m_layout.preferredHeight = 2 * m_stc_DefaulfHeight;
            }
            else
            {
                // Normal rows hide all four skill texts and use the default height.
                m_propertyName.SetText(iPropertyCompare.Name);
                m_currentValue.SetText(iPropertyCompare.NowValue);
                m_newValue.SetText(iPropertyCompare.NewValue);
                m_differValue.SetText(iPropertyCompare.DiffValue);
                m_txt_currentSkill.SetActive(false);
                m_txt_newSkill.SetActive(false);
                m_txt_currentSkill_Empty.SetActive(false);
                m_txt_newSkill_Empty.SetActive(false);
                m_layout.preferredHeight = m_stc_DefaulfHeight;
            }
        }
        /// <summary>
        /// Template row height, set once in the outer Awake.
        /// </summary>
        static float m_stc_DefaulfHeight;
        public static void SetDefaulHeight(ComparePropertyElement iElement) { m_stc_DefaulfHeight = iElement.GetComponent<UnityEngine.UI.LayoutElement>().preferredHeight; }
    }

    /// <summary>
    /// 升星 資源
    /// </summary>
    public class PromoteLayout : SubUIBase
    {
        EquipModule m_equipModule;
        LayoutElmtCtrler<BagGoods> m_layoutCtrler;

        /// <summary>
        /// Material being replaced.
        /// </summary>
        Equip m_consumeEq;
        /// <summary>
        /// Slot that opened the replacement list.
        /// </summary>
        PromoteResourceIcon m_resourceIcon;
        /// <summary>
        /// Requirements from EquipModule: List_Request fills the slots, and List_ConsumeEq goes
        /// with the request.
        /// </summary>
        PromoteItem m_promoteReq;
        /// <summary>
        /// Item being promoted.
        /// </summary>
        Equip m_wannaPromoteEq;
        System.Action<List<Equip>> m_clickEvent_OnOpenChooseView;
        void Awake()
        {
            GameObject[] iObjs = GetGOs(new string[]
            {
                "Item_copy",
                "content",
            });
            m_layoutCtrler = new LayoutElmtCtrler<BagGoods>(GetComponent<UnityEngine.UI.ScrollRect>(),
                                                             iObjs[0],
                                                             OnScrollElement_IconObj);
            // The template is hidden; OnScrollElement_IconObj shows each clone as it fills it.
            iObjs[0].SetActive(false);
            iObjs[0].AddComponent<PromoteResourceIcon>();

            m_equipModule = Singleton<EquipModule>.Ins;
            // Sets the shared static handler, so the last PromoteLayout to wake receives clicks
            // from every slot.
            PromoteResourceIcon.SetClickEvent_Change(OnClickEvent_Change);
        }
        void OnScrollElement_IconObj(GameObject iElementGO,BagGoods iPromoteNeedObj)
        {
            iElementGO.SetActive(true);
            PromoteResourceIcon iResourceIcon = iElementGO.GetComponent<PromoteResourceIcon>();
            iResourceIcon.SetCachObj(iPromoteNeedObj);
            iResourceIcon.CreateIcon();           
        }

        /// <summary>
        /// Item slots are ignored.
        /// </summary>
        void OnClickEvent_Change(PromoteResourceIcon iResourceIcon)
        {
            if (iResourceIcon.ToEquip() == null) { return; }
            m_resourceIcon = iResourceIcon;
            // The excluded items are the equipment being promoted and every other consumed item
            // except the one being replaced, which can be picked again.
            List<Equip> iListOut_ExcludeEq = new List<Equip>(5){ m_wannaPromoteEq };
            m_consumeEq = iResourceIcon.ToEquip();
            foreach (Equip iToEquip in m_promoteReq.List_ConsumeEq) { if(iToEquip != m_consumeEq) {iListOut_ExcludeEq.Add(iToEquip); } }
            // Candidates from the same group, minus the excluded items.
            List<Equip> iList_Equips = m_equipModule.GetEquips_SameGroup_WithOut(m_wannaPromoteEq.EquipDataSetting, iListOut_ExcludeEq);
            // The replaced item is marked selected, so the choose list shows it checked.
            m_consumeEq.beSelected = true;
            if(m_clickEvent_OnOpenChooseView != null) { m_clickEvent_OnOpenChooseView(iList_Equips); }
        }

        /// <summary>
        /// Loads the requirements for the item and fills the slots.
        /// </summary>
        public void SetPromoteEquip(Equip iPromoteEquip)
        {
            m_wannaPromoteEq = iPromoteEquip;
            m_promoteReq = m_equipModule.GetPromoteReqItem(iPromoteEquip);
            m_layoutCtrler.SetDateToElement(m_promoteReq.List_Request);
        }

        public void SetClickEvent_IconChange(System.Action<List<Equip>> iClickEvent_OnOpenChooseView)
        {
            m_clickEvent_OnOpenChooseView = iClickEvent_OnOpenChooseView;
        }

        /// <summary>
        /// Replaces the material in the slot that opened the list: the slot's request entry, the
        /// consumed list and the icon.
        /// </summary>
        public void OnClickEvent_ChangeConsumeEq(Equip iConsumeEq)
        {
            // Unity's null test skips this when no slot has opened the list.
            if (m_resourceIcon)
            {
                // The icon's sibling index is used as the slot in List_Request, so the element
                // order must match the request list.
                m_promoteReq.List_Request[m_resourceIcon.transform.GetSiblingIndex()] = iConsumeEq;
                m_promoteReq.List_ConsumeEq.Remove(m_consumeEq);
                m_promoteReq.List_ConsumeEq.Add(iConsumeEq);

                m_resourceIcon.SetCachObj(iConsumeEq);
                m_resourceIcon.CreateIcon();
            }
        }

        /// <summary>
        /// The same list object the promote request reads.
        /// </summary>
        public List<Equip> GetList_ConsumeEq() { return m_promoteReq.List_ConsumeEq; } 
    }

    /// <summary>
    /// Return view for inherit: one fixed dust slot plus four slots for other items.
    /// </summary>
    public class InheritSurplusItems : SubUIBase
    {
        IconElement m_improveDust;
        List<IconElement> m_list_Surplus;
        void Awake()
        {
            GameObject[] iObjs = GetGOs(new string[]{"Item1","Item2","Item3","Item4","Item5"});
            m_improveDust = iObjs[0].AddComponent<IconElement>();
            m_list_Surplus = new List<IconElement>()
            {
                iObjs[1].AddComponent<IconElement>(), 
                iObjs[2].AddComponent<IconElement>(), 
                iObjs[3].AddComponent<IconElement>(), 
                iObjs[4].AddComponent<IconElement>()
            };
        }

        /// <summary>
        /// For example, two surplus items fill the second and third slots and hide the last two.
        /// </summary>
        public void SetInheritData(InheritItemAmout iSurplusItem)
        {
            SetItemUI(m_improveDust, 200200049, iSurplusItem.ImproveDustAmout);

            List<Item> iList_SurplusItem = iSurplusItem.List_SurplusItem;
            for(int i=0;i<m_list_Surplus.Count;i++)
            {
                IconElement iIconElement = m_list_Surplus[i];
                if(i < iList_SurplusItem.Count)
                {
                    Item iItem = iList_SurplusItem[i];
                    SetItemUI(iIconElement, iItem.itemID, iItem.amount);
                }
                else
                {
                    iIconElement.OnCloseIcon();
                }
            }
        }

        void SetItemUI(IconElement iIconElement,int iItemId,int iSurplusAmount)
        {
            // A new Item is built for display. CreateIcon hides the slot when the amount is 0 or
            // less.
            iIconElement.SetCachObj(new Item(iItemId, iSurplusAmount));
            iIconElement.CreateIcon();
        }
    }

    /// <summary>
    /// One inherit property row: name, resulting value and gain.
    /// </summary>
    public class InheritPropertElement : SubUIBase
    {
        GameObject m_propertyName;
        GameObject m_nowPropertyValue;
        GameObject m_gainValue;

        void Awake()
        {
            GameObject[] iObjs = GetGOs(
                "SmallB_content_Text",
                "SmallB_content_Text1",
                "SmallB_content_Text1 (2)");

            m_propertyName = iObjs[0];
            m_nowPropertyValue = iObjs[1];
            m_gainValue = iObjs[2];
        }

        public void SetCompareProperty(PropertyCompare iPropertyCompare)
        {
            gameObject.SetActive(true);
            m_propertyName.SetText(iPropertyCompare.Name);
            // The value column shows NewValue, not NowValue.
            m_nowPropertyValue.SetText(iPropertyCompare.NewValue);
            m_gainValue.SetText(iPropertyCompare.DiffValue);
        }
    }

    /// <summary>
    /// Replacement picker. It shows candidate equipment and passes the picked item to the stored
    /// callback.
    /// </summary>
    public class ChoosePromoteEquipLayout : SubUIBase
    {
        LoopVerticalScrollRect m_loopScroll_ChooseEq;
        System.Action<Equip> m_action_ClickEvent;
        List<Equip> m_list_ChooseEq;

        #region Class
        class EqElement : SubUIBase
        {
            CacheEquipIcon_SubUI m_cacheEqIcon;
            Equip m_equip;
            /// <summary>
            /// Shared handler for all rows.
            /// </summary>
            static System.Action<Equip> m_stc_ClickEvent;
            void Awake()
            {
                m_cacheEqIcon = GetGO("Item_Icon_Root").AddComponent<CacheEquipIcon_SubUI>();
            }

            void OnClick_EqIcon()
            {
                PlaySE("04_ClickToUse1");
                // Worn equipment cannot be chosen as promote material.
                if (!m_equip.IsEquipped) { m_stc_ClickEvent(m_equip); }
                else { HintViewMessge(eGameText.UIPhrase.CharacterGrowth.tip_cant_chosse_equipped); }
            }

            public void SetIcon(Equip iEquip)
            {
                m_equip = iEquip;
                m_cacheEqIcon.SetEquip(iEquip, (iEqIcon) =>
                {
                    // The check mark follows the item's selected flag.
                    m_cacheEqIcon.SetCheckState(iEquip.beSelected);
                    if(m_equip.IsEquipped)
                    {
                        iEqIcon.Set_OnEquipStatus(true);
                    }

                    if (!iEqIcon.GetComponent<BtnClickEvent>())
                    {
                        iEqIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_EqIcon;
                    }
                });
                
            }

            public static void SetClickEvent(System.Action<Equip> iAction_ClickEvent)
            {
                m_stc_ClickEvent = iAction_ClickEvent;
            }
        }
        #endregion
        void Awake()
        {
            GameObject[] iObjs = GetGOs(
                "mask",
                "Item_copy",
                "Tilte_Text",
                "Btn_back");

            // Rows are built from "Item_copy" by OnScrollUpdate_EqElement.
            m_loopScroll_ChooseEq = iObjs[0].AddComponent<LoopVerticalScrollRect>().InitLoopScrollRect(iObjs[1], OnScrollUpdate_EqElement);
            iObjs[1].SetActive(false);
            iObjs[1].AddComponent<EqElement>();
            iObjs[2].SetText(eGameText.UIPhrase.CharacterGrowth.title_plz_choose_eq);
            iObjs[3].AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Back;

            // Row clicks call OnClickEvent_OnChangePromoteNeedEq.
            EqElement.SetClickEvent(OnClickEvent_OnChangePromoteNeedEq);
        }

        void OnScrollUpdate_EqElement(Transform iElementTrans,int iIdx)
        {
            iElementTrans.GetComponent<EqElement>().SetIcon(m_list_ChooseEq[iIdx]);
        }
        void OnClick_Back() 
        {
            PlaySE("02_ClickBack");
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the list before passing the pick on.
        /// </summary>
        void OnClickEvent_OnChangePromoteNeedEq(Equip iNeedToConsumeEq)
        {
            gameObject.SetActive(false);
            m_action_ClickEvent(iNeedToConsumeEq);
        }

        public void SetClickEvent_OnChangePromoteNeedEq(System.Action<Equip> iAction_ClickEvent)
        {
            m_action_ClickEvent = iAction_ClickEvent;
        }

        void SetList_ChooseEquip(List<Equip> iList_ChooseEq)
        {
            m_list_ChooseEq = iList_ChooseEq;
            m_loopScroll_ChooseEq.totalCount = m_list_ChooseEq.Count;
            m_loopScroll_ChooseEq.RefillCells();
        }
        /// <summary>
        /// Shows the window and rebuilds the rows from the given list.
        /// </summary>
        public void OnSettingLayout(List<Equip> iList_ChooseEq)
        {
            gameObject.SetActive(true);
            SetList_ChooseEquip(iList_ChooseEq);
        }
    }
}

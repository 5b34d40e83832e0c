/*
 * Runs the compose screen. A left loop scroll lists the compose recipes for the active page tab,
 * and selecting one fills an info header and a right panel where the player sets a count and
 * confirms. A second loop scroll lets a chosen material slot be swapped for another object. Awake
 * collects child objects by name into arrays indexed by the nested enums, attaches the nested
 * components and wires their callbacks, and Start sets texts and draws the first page. ReviewIcon
 * keeps a static click handler and last-selected index, and ComposeLayout keeps a static replace
 * flag; the main UI, RightLayoutController and ReviewIcon read that flag to decide whether a
 * scroll click selects a recipe or supplies a replacement material. Compose requests go out
 * through RoleGrowthNetWorkModule, and their response handlers refresh counts, red dots and the
 * scroll.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Compose_MainUI : MainUIBase {
    #region ---enum---

    /// <summary>
    /// Member order must match the name array passed to GetGOs in Awake, because Layout casts a
    /// member to int and uses it as the array index. A new member needs its object name inserted at
    /// the same position.
    /// </summary>
    enum eMain {
        Group_ResultInfo,
        Group_RightComposeLayout,
        Group_Choose,

        Element_ReviewIcon,
        Scroll_ReviewIcon,
        Element_ChooseEq,
        Scroll_ChooseEq,
        Group_ResultIcon,

        Click_HowToGet,
        UI_ComposeAnima,

        //--Text
        Txt_InfoTitle_Program,
        Txt_InfoTitle_Resource,
        Txt_InfoTitle_ComposeCount,
        Txt_Tip_PlzChoosen,
        Txt_ComposeName,

        Txt_OwnCount,
        Txt_OwnCount_Value,

        Txt_Tip_ComposeSelected,
    }

    /// <summary>
    /// The same positional rule applies to the page tab buttons: each member indexes
    /// m_layout_TypeClikcGOs, which is filled from the five Btn_Item names in Awake.
    /// </summary>
    enum eClick {
        General,
        RoleTransfer,
        Imporve,
        Equip,
        Rare,
    }

    #endregion

    #region ---參數宣告---

    private GameObject[] m_layout_MainGOs; //up to eMain
    private GameObject[] m_layout_TypeClikcGOs; //up to eClick

    private ComposeModule m_composeModule;

    /// <summary>
    /// Both loop scrolls draw their cells through OnUpdateElement_ReviewIcon, which reads
    /// m_list_ComposeReview, so whichever list was assigned last feeds both scrolls.
    /// </summary>
    private LoopVerticalScrollRect m_loopScroll_ComposeResult;
    private LoopVerticalScrollRect m_loopScroll_ChooseEq;

    private RightLayoutController m_right_LayoutCtrler;
    private ObjIcon m_resultObjIcon;

    /// <summary>
    /// The active tab. Its eType chooses which list the module returns in OnRefreshScroll, and
    /// OnClick_ChangePage replaces it. It is set during Awake, so OnRefreshScroll cannot run
    /// earlier.
    /// </summary>
    private LableBtn m_last_ClickPageCase;

    /// <summary>
    /// Holds either the active page's recipe list or the candidate list for a material swap.
    /// SetList_ChooseEqReview overwrites it, and the replace branch of OnClick_ReviewIcon puts the
    /// page list back through OnRefreshScroll.
    /// </summary>
    private List<ComposeReview> m_list_ComposeReview;
    #endregion

    #region ---override---

    public override void OnCreateUISend(params object[] iObject) {

    }

    /// <summary>
    /// 當UI被Destroy時 
    /// 由LayoutControlCenter Event 呼叫 
    /// </summary>
    public override void OnDirectlyCloseThisUI() {
        // Resets the right panel before removal. This also clears ComposeLayout's static replace
        // flag through OnChangeResourceOver.
        OnCloseSetting();

        Destroy(this.gameObject);
    }

    /// <summary>
    /// 當UI被Hide時 
    /// Call By LayoutControlCenter 
    /// </summary>
    public override void OnEscKeyCalled() {
        OnCloseSetting();

        // Unlike OnDirectlyCloseThisUI, this hands removal to DesrtoyUIView_MySelf instead of
        // destroying the GameObject here.
        DesrtoyUIView_MySelf();
    }

    /// <summary>
    /// 當UI需要傳送訊息時 
    /// </summary>
    public override void OnUIMessage(params object[] iObject) {

    }

    /// <summary>
    /// 當UI更新時 
    /// Call By LayoutControlCenter 
    /// </summary>
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject) {

    }
    #endregion

    #region ---Close Function---

    private void OnCloseSetting() {
        // OnEmptyState sets the amount back to 1, hides the icon and count groups, greys every
        // count and compose button, and clears the static replace flag.
        m_right_LayoutCtrler.OnEmptyState();
    }
    #endregion

    #region ---Get GO方便尋找---

    private GameObject Layout(eMain ieMain) {
        // No range check is made: a member without a matching entry in the name array throws
        // IndexOutOfRangeException.
        return m_layout_MainGOs[(int)ieMain];
    }

    private GameObject Click(eClick ieClick) {
        return m_layout_TypeClikcGOs[(int)ieClick];
    }

    #region ---RedDot---
    private void OffClickRedDot(eClick ieClick) {
        // Each tab button needs a child named Global_RedPoint, which GetGO finds under the
        // button's transform.
        GetGO(Click(ieClick).transform, "Global_RedPoint").SetActive(false);
    }

    private void OnClickRedDot(eClick ieClick) {
        GetGO(Click(ieClick).transform, "Global_RedPoint").SetActive(true);
    }
    #endregion

    #endregion

    #region ---Initial---

    private void Awake() {
        //---取得所有物件 #GetGOs
        m_layout_MainGOs = GetGOs(new string[] {
            "StrenInfo",
            "Layout_Compose",
            "Group_Choose",
            "list_content_copy",
            "Backpack_mask",
            "list_Choose_copy",
            "Choose_mask",
            "Equip_Hero_Icon",
            "get_Button",
            "Combine_Effect",


            "titleStrengthen_Text",
            "titleDescribe_Text",
            "titleSell_Text",
            "empty_text",
            "ItemName_Text",
            "Own_Text",
            "NumTotal_Text",
            "Tip_Text"
        });



        m_layout_TypeClikcGOs = GetGOs(new string[] {
            "Btn_Item01",
            "Btn_Item02",
            "Btn_Item03",
            "Btn_Item04",
            "Btn_Item05",
        });

        #region ---自訂義初始化---

        // Recipe lists, red dot state and swap candidates all come from this shared module
        // instance.
        m_composeModule = Singleton<ComposeModule>.Ins;


        //Backpack ScrollView
        m_loopScroll_ComposeResult = Layout(eMain.Scroll_ReviewIcon).AddComponent<LoopVerticalScrollRect>()
            .InitLoopScrollRect(Layout(eMain.Element_ReviewIcon), OnUpdateElement_ReviewIcon);

        //Choose ScrollView
        m_loopScroll_ChooseEq = Layout(eMain.Scroll_ChooseEq).AddComponent<LoopVerticalScrollRect>()
            .InitLoopScrollRect(Layout(eMain.Element_ChooseEq), OnUpdateElement_ReviewIcon);

        // The swap candidate panel stays hidden until a material slot's change button opens it in
        // OnClickEvent_ScrollObjTransToResource.
        Layout(eMain.Group_Choose).SetActive(false);

        // SetChangeResourceEvent forwards to the ComposeLayout that RightLayoutController creates
        // in its own Awake, so that Awake must already have run when the next line executes.
        m_right_LayoutCtrler = Layout(eMain.Group_RightComposeLayout).AddComponent<RightLayoutController>();
        m_right_LayoutCtrler.SetChangeResourceEvent(OnClickEvent_ScrollObjTransToResource);
        #endregion

        // The template cells handed to the loop scrolls are hidden. They carry a ReviewIcon
        // because OnUpdateElement_ReviewIcon fetches that component from every element transform.
        Layout(eMain.Element_ReviewIcon).SetActive(false);
        Layout(eMain.Element_ReviewIcon).AddComponent<ReviewIcon>();

        Layout(eMain.Element_ChooseEq).SetActive(false);
        Layout(eMain.Element_ChooseEq).AddComponent<ReviewIcon>();

        // One static handler serves every ReviewIcon in both scrolls. Registering it also resets
        // the last clicked index to -1.
        ReviewIcon.SetClickEvent(OnClick_ReviewIcon);

        CreateHomeButton_AndAutoAddParent();

        var ReBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        ReBtn.SetReturnBtnTitleName(eSystemIDData.Compose);
        ReBtn.AddReturnBtnCloseEvent(OnClick_Back);

        m_resultObjIcon = Layout(eMain.Group_ResultIcon).AddComponent<ObjIcon>();

        // Compose requests built by the right panel come back to OnClickEvent_Compose, which adds
        // the main screen's response work and then sends them.
        m_right_LayoutCtrler.SetClickEvent_Compose(OnClickEvent_Compose);

        // The compose animation object stays hidden until a compose response arrives.
        Layout(eMain.UI_ComposeAnima).SetActive(false);

        // Runs last in Awake because it queries m_composeModule for tab red dots. It also sets
        // m_last_ClickPageCase, which Start's OnRefreshScroll reads.
        OnInitiailPageCaseBtn();
    }

    void Start() {
        #region ---多國語系---
        ExtendFunction.SetText(Layout(eMain.Txt_OwnCount), eGameText.UIPhrase.Backpack.own);
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_PlzChoosen), eGameText.UIPhrase.Backpack.selectfromleft);
        ExtendFunction.SetText(Layout(eMain.Txt_InfoTitle_Program), eGameText.UIPhrase.ComposeUI.compose_info);
        ExtendFunction.SetText(Layout(eMain.Txt_InfoTitle_Resource), eGameText.UIPhrase.ComposeUI.compose_resource);
        ExtendFunction.SetText(Layout(eMain.Txt_InfoTitle_ComposeCount), eGameText.UIPhrase.ComposeUI.compose_count);
        #endregion

        OnUpdateTip();
        OnRefreshScroll();
        UIInitEnd();
    }

    private void OnUpdateTip() {
        // Chooses between two prompts by the static replace flag: no_resource_change while a
        // material slot waits for a replacement, and no_resource_choose otherwise. This class
        // calls it after each change it makes to that flag.
        ExtendFunction.SetText(Layout(eMain.Txt_Tip_ComposeSelected),
            m_right_LayoutCtrler.IsOnReplaceState() ? eGameText.UIPhrase.ComposeUI.no_resource_change
                                      : eGameText.UIPhrase.ComposeUI.no_resource_choose);
    }

    private void OnInitiailPageCaseBtn() {
        // General is the initial tab and the only LableBtn kept in a field. The other four are
        // reachable only as the custom data passed back to OnClick_ChangePage.
        m_last_ClickPageCase = SetPageCaseAndClickBtn(eComposeType.General,
                                                      eClick.General,
                                                      eGameText.UIPhrase.ComposeUI.general);

        SetPageCaseAndClickBtn(eComposeType.RoleTransfer,
                               eClick.RoleTransfer,
                               eGameText.UIPhrase.ComposeUI.RoleTransfer);
        SetPageCaseAndClickBtn(eComposeType.Imporve,
                               eClick.Imporve,
                               eGameText.UIPhrase.ComposeUI.Imporve);
        SetPageCaseAndClickBtn(eComposeType.Equip,
                               eClick.Equip,
                               eGameText.UIPhrase.ComposeUI.equip);
        SetPageCaseAndClickBtn(eComposeType.Rare,
                               eClick.Rare,
                               eGameText.UIPhrase.ComposeUI.rare);



        // Only the General tab is switched on here.
        m_last_ClickPageCase.OnState();
    }

    private LableBtn SetPageCaseAndClickBtn(eComposeType ieComposeType, eClick ieClick, object ieGameTxt, string iInputId = "-1") {
        var go = Click(ieClick);

        // The LableBtn wraps the button's Check and ability_Text children and carries the compose
        // type used later for module lookups.
        var page = CreateLableBtn(ieComposeType, go);
        page.SetLableTxt(GetGameText(ieGameTxt));

        // The LableBtn itself is the click data, so OnClick_ChangePage receives the pressed tab
        // directly.
        SetClickBtn(go, page, OnClick_ChangePage, iInputId);

        // Sets the tab's red dot once at creation. OnUpdateRedDot_AllPageLable refreshes all tabs
        // after each compose response.
        OnUpdateRedDot_PageLable(ieComposeType, ieClick);

        return page;
    }

    private LableBtn CreateLableBtn(eComposeType ieComposeType, GameObject iOnOffBtnGObj) {
        return new LableBtn(CreateOnOffBtn(iOnOffBtnGObj)) { eType = ieComposeType };
    }

    private OnOffBtnLayout CreateOnOffBtn(GameObject iOnOffBtnGObj) {
        return new OnOffBtnLayout(GetGO(iOnOffBtnGObj.transform, "Check"),
                                  GetGO(iOnOffBtnGObj.transform, "ability_Text"));
    }

    private void SetClickBtn<T>(GameObject iBtnGo, T iData, System.Action<bool, T> iClickAction, string iInputId) {
        // The component is created with input id "-1", and iInputId is then passed to
        // SetBtnClick_CallWithCustomObj together with the data and the callback.
        AddComponentToClickBtn(iBtnGo, "-1").SetBtnClick_CallWithCustomObj(iData, iClickAction, iInputId);
    }

    private BtnClickEvent AddComponentToClickBtn(GameObject iBtnGo, string iInputId) {
        // AddComponent creates a new BtnClickEvent on every call, so running this twice on one
        // button leaves two components on it.
        BtnClickEvent component = iBtnGo.AddComponent<BtnClickEvent>();

        // InputID is written only when it differs from the requested id.
        if (component.InputID.Equals(iInputId) == false) {
            component.InputID = iInputId;
        }

        return component;
    }

    #region ---RedDot---
    private void OnUpdateRedDot_AllPageLable() {
        OnUpdateRedDot_PageLable(eComposeType.General,      eClick.General);
        OnUpdateRedDot_PageLable(eComposeType.RoleTransfer, eClick.RoleTransfer);
        OnUpdateRedDot_PageLable(eComposeType.Imporve,      eClick.Imporve);
        OnUpdateRedDot_PageLable(eComposeType.Equip,        eClick.Equip);
        OnUpdateRedDot_PageLable(eComposeType.Rare,         eClick.Rare);
    }

    private void OnUpdateRedDot_PageLable(eComposeType ieComposeType, eClick ieClick) {
        // The RoleTransfer tab never shows a red dot, whatever the module reports. Every other tab
        // mirrors IsRedDotBy for its compose type.
        if (ieComposeType != eComposeType.RoleTransfer && m_composeModule.IsRedDotBy(ieComposeType)) {
            OnClickRedDot(ieClick);
        }
        else {
            OffClickRedDot(ieClick);
        }
    }
    #endregion

    #endregion

    #region ---Scroll_Complete funciton---

    private void OnUpdateElement_ReviewIcon(Transform iElementTrans, int iIdx) {
        // The index comes from the loop scroll and must be within m_list_ComposeReview.Count; that
        // count is set as totalCount before every refill.
        iElementTrans.GetComponent<ReviewIcon>().SetIcon(iIdx, m_list_ComposeReview[iIdx]);
    }

    private void OnRefreshScroll() {
        // Refills the recipe scroll for the active tab. This is also how the shared list is
        // restored after a material swap.
        SetList_ComposeReview(m_composeModule.GetList_ComposeReviewBy(m_last_ClickPageCase.eType));
    }

    private void SetList_ComposeReview(List<ComposeReview> iList_ComposeReview) {
        m_list_ComposeReview = iList_ComposeReview;
        // Example: a page with 12 recipes gives a totalCount of 12, so the scroll asks only for
        // cells 0 through 11.
        m_loopScroll_ComposeResult.totalCount = m_list_ComposeReview.Count;
        m_loopScroll_ComposeResult.RefillCells();
    }

    private void SetList_ChooseEqReview(List<ComposeReview> iList_ChooseEqReview) {
        // This overwrites the list the recipe scroll also reads. The replace branch of
        // OnClick_ReviewIcon calls OnRefreshScroll to restore the page's list.
        m_list_ComposeReview = iList_ChooseEqReview;

        m_loopScroll_ChooseEq.totalCount = m_list_ComposeReview.Count;
        m_loopScroll_ChooseEq.RefillCells();
    }
    #endregion

    #region ---Click Event---

    private void OnClick_Back() {
         PlaySE("02_ClickBack");

        // The back button takes the same close path as the Esc key.
        OnEscKeyCalled();
    }

    private void OnClick_ReviewIcon(ReviewIcon iReviewIcon) {
         PlaySE("01_ClickInto");

        // In replace mode, a click supplies a replacement material. The swap panel closes, the
        // waiting slot takes the clicked object's preview, and OnChangeResource ends replace mode.
        // The recipe list is then reloaded into the shared field before the tip text is updated.
        if (m_right_LayoutCtrler.IsOnReplaceState()) {
            Layout(eMain.Group_Choose).SetActive(false);
            m_right_LayoutCtrler.OnChangeResource(iReviewIcon.ReviewObj);
            OnRefreshScroll();
            OnUpdateTip();
        }
        else {
            // In normal mode, a click selects a recipe. The previously checked cell is unchecked
            // first. This works because ReviewIcon updates LastClickIdx only after this handler
            // returns.
            OffState_CurrentScrollObj();

            iReviewIcon.OnCheckState();
            OnSettingLayout_Right(iReviewIcon.ComposeObj);
        }
    }

    private void OnClick_ChangePage(bool iBool, LableBtn iLableBtn) {
        PlaySE("03_SwitchPage");

        // Pressing the active tab again re-marks it and unchecks the selected cell. Only a
        // different tab clears the selection, replaces m_last_ClickPageCase and reloads the list.
        iLableBtn.OnState();

        OffState_CurrentScrollObj();

        if (m_last_ClickPageCase != iLableBtn) {
            m_last_ClickPageCase.OffState();
            m_last_ClickPageCase = iLableBtn;
            // ClearItemInfo sets ReviewIcon's last index to -1 and empties the right panel before
            // the new list is drawn, so no cell on the new page shows as checked.
            ClearItemInfo();

            OnRefreshScroll();
        }
    }

    /// <summary>
    /// 替換合成素材
    /// </summary>
    private void OnClickEvent_ScrollObjTransToResource(ComposeResult.ResourceObj iResourceObj) {
        // Reached when a ComposeLayout material slot's change button fires, which has already set
        // the static replace flag, so OnUpdateTip below shows the change prompt.
        Layout(eMain.Group_Choose).SetActive(true);

        // The candidates for swapping this slot come from the module, looked up by the resource
        // object.
        List<ComposeReview> list_EqObj = m_composeModule.GetList_ComposeReviewBy(iResourceObj);

        iResourceObj.OnCheckState();

        SetList_ChooseEqReview(list_EqObj);
        OnUpdateTip();
    }

    private void OnClickEvent_Compose(ComposeReq iComposeReq) {
        // The animation component on UI_ComposeAnima is attached to the request before it is sent.
        iComposeReq.SetAnimaEvent_Compose(Layout(eMain.UI_ComposeAnima).GetComponent<AnimaEvent_Compose>());
        // This handler is added after the one RightLayoutController attached in OnClick_Compose,
        // which redraws the right panel for the same recipe.
        iComposeReq.ResponseAction += () => {
            Layout(eMain.UI_ComposeAnima).SetActive(true);

            // After a response, shows the owned count of the result object, refreshes every tab's
            // red dot and redraws the recipe scroll cells.
            OnUpdateOwnCount_ComposeProgram(iComposeReq.GetCount_ResultObj());
            OnUpdateRedDot_AllPageLable();

            m_loopScroll_ComposeResult.RefillCells_Current();
        };

        // Sending comes last, so both response handlers are attached before the request goes out.
        Singleton<RoleGrowthNetWorkModule>.Ins.Request_Compose(iComposeReq);
    }

    private void OnSettingLayout_Right(ComposeResult iComposeResult) {
        OnSettingObjInfo(iComposeResult);

        m_right_LayoutCtrler.OnSettingLayout(iComposeResult);
    }
    #endregion

    #region Functions---

    private void OnSettingObjInfo(ComposeResult iComposeResult) {
        // The please-choose tip and the result info group are shown one at a time. This method
        // swaps them one way and ClearItemInfo swaps them back.
        if (Layout(eMain.Txt_Tip_PlzChoosen).activeSelf) {
            Layout(eMain.Txt_Tip_PlzChoosen).SetActive(false);
        }

        if (!Layout(eMain.Group_ResultInfo).activeSelf) {
            Layout(eMain.Group_ResultInfo).SetActive(true);
        }

        m_resultObjIcon.SetIcon_Active();
        // For equipment, the callback cuts the icon down to its picture only. Item icons are left
        // as drawn.
        m_resultObjIcon.SetIcon(iComposeResult.ToReview(),
                (iIconBase) => {
                    if (iIconBase is EquipIcon) {
                        (iIconBase as EquipIcon).Set_OnlyIconPic();
                    }
                });

        ExtendFunction.SetText(Layout(eMain.Txt_ComposeName), iComposeResult.Name);

        OnUpdateOwnCount_ComposeProgram(iComposeResult.GetCount_ResultObj());
    }

    private void OnUpdateOwnCount_ComposeProgram(int iOwnCount) {
        ExtendFunction.SetText(Layout(eMain.Txt_OwnCount_Value), iOwnCount.ToString());
    }

    private void ClearItemInfo() {
        // The index -1 matches no cell, so every cell redrawn in normal mode shows as unchecked.
        ReviewIcon.RestLastClickIdx();

        Layout(eMain.Txt_Tip_PlzChoosen).SetActive(true);
        Layout(eMain.Group_ResultInfo).SetActive(false);

        m_resultObjIcon.SetIcon_Disable();

        m_right_LayoutCtrler.OnEmptyState();
    }

    private void OffState_CurrentScrollObj() {
        // The returned object is used only when IsExistOnScreen reports the cell as shown, so an
        // index with no visible cell is skipped.
        ScrollObjectOnScreen selectIconGo = GetObjOnScroll(ReviewIcon.LastClickIdx);

        if (selectIconGo.IsExistOnScreen()) {
            selectIconGo.GetComponent<ReviewIcon>().OffCheckState();
        }
    }

    private ScrollObjectOnScreen GetObjOnScroll(int iIdx) {
        // Looks only in the recipe scroll, never in the swap candidate scroll.
        return m_loopScroll_ComposeResult.GetDataIndexObject(iIdx);
    }



    #endregion

    #region ---ObjIcon---
    /// <summary>
    /// Wraps a CacheIcon_SubUI on the child Icon_root and remembers whether the last preview drawn
    /// was an item or equipment, so SetCheckState can reach the matching cached component.
    /// </summary>
    public sealed class ObjIcon : SubUIBase {
        #region ---enum---
        private enum eType {
            Item,
            Equip,
        }
        #endregion

        #region---參數宣告---
        private CacheIcon_SubUI m_cacheIcon;

        private GameObject m_root;

        private ObjIcon.eType m_eType;
        #endregion

        void Awake() {
            m_root = GetGO("Icon_root");

            m_cacheIcon = m_root.AddComponent<CacheIcon_SubUI>();
        }

        #region---functions---

        private bool IsEquip() {
            return m_eType == ObjIcon.eType.Equip;
        }

        private bool IsItem() {
            return m_eType == ObjIcon.eType.Item;
        }

        public void SetIcon(PreviewModule.PreviewBase iPreviewReward, System.Action<IconBase> iAction = null) {
            // Any preview that is not a PreviewItem counts as equipment. Before the first SetIcon,
            // m_eType holds its default, Item.
            m_eType = iPreviewReward is PreviewModule.PreviewItem ? ObjIcon.eType.Item : ObjIcon.eType.Equip;
            m_cacheIcon.SetIcon(iPreviewReward, iAction);
        }

        public void SetIcon_Disable() {
            if (m_root.activeSelf) {
                m_root.SetActive(false);
            }
        }

        public void SetIcon_Active() {
            if (!m_root.activeSelf) {
                m_root.SetActive(true);
            }
        }

        public void SetCheckState(bool iIsCheckState) {
            // The lookup is made on m_root, so the cached item or equipment component must sit on
            // Icon_root.
            if (IsItem()) {
                m_root.GetComponent<CacheItemIcon_SubUI>().SetCheckState(iIsCheckState);
            }
            else if (IsEquip()) {
                m_root.GetComponent<CacheEquipIcon_SubUI>().SetCheckState(iIsCheckState);
            }
        }
        #endregion
    }
    #endregion

    #region ---ReviewIcon---
    /// <summary>
    /// One cell of either loop scroll. The static fields hold the single click handler and the last
    /// selected index shared by all cells.
    /// </summary>
    public sealed class ReviewIcon : SubUIBase {
        private static int m_stc_lastClickIdx;

        private static System.Action<ReviewIcon> m_stc_ClickEvent;
        //---lateGetCompon-------
        private ObjIcon m_cacheIcon;
        private GameObject m_redDotGObj;
        private int m_idx;

        private ComposeReview m_composeReview;

        void Awake() {
            m_cacheIcon = this.gameObject.AddComponent<ObjIcon>();
            m_redDotGObj = GetGO("Global_RedPoint");
            m_redDotGObj.SetActive(false);
        }

        private void OnClick_ReviewIcon() {
             PlaySE("04_ClickToUse1");

            // Read before invoking the handler because its replace branch ends replace mode
            // through OnChangeResource. Reading it afterwards would record a swap click as a
            // recipe selection.
            bool isOnSelected = IsNotOnReplaceState();

            m_stc_ClickEvent.Invoke(this);

            if (isOnSelected) {
                // The index is stored after the handler runs, so the handler's
                // OffState_CurrentScrollObj still sees the previous selection.
                SetLastClickIdx(Idx);
            }
        }

        private bool IsNotOnReplaceState() {
            return ComposeLayout.IsOnReplaceState == false;
        }

        private bool IsIdxLastClick() {
            return Idx == m_stc_lastClickIdx;
        }

        private BagGoods BagObj {
            get {
                return m_composeReview.ToBagObj();
            }
        }

        public ComposeResult ComposeObj {
            get {
                return m_composeReview as ComposeResult;
            }
        }

        public PreviewModule.PreviewBase ReviewObj {
            get {
                return m_composeReview.ToReview();
            }
        }

        public int Idx {
            get { return m_idx; }
        }

        /// <summary>
        /// Runs each time the loop scroll draws this cell for an index, so one component shows
        /// different reviews over time.
        /// </summary>
        public void SetIcon(int iIdx, ComposeReview iComposeReview) {
            m_idx = iIdx;
            m_composeReview = iComposeReview;

            m_cacheIcon.SetIcon(ReviewObj,
                (iIconBase) => {
                    // BtnClickEvent is added only once per icon object, so repeated SetIcon calls
                    // do not stack click handlers.
                    if ((bool)iIconBase.GetComponent<BtnClickEvent>() == false) {
                        iIconBase.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_ReviewIcon;
                    }

                    // In normal mode the cell is checked only when its index equals the static
                    // last clicked index. In replace mode the checked state comes from the bag
                    // object's beSelected.
                    SetCheckState(IsNotOnReplaceState() ? IsIdxLastClick() : BagObj.beSelected);

                    m_redDotGObj.SetActive(m_composeReview.IsRedDot());
                });
        }

        private void SetCheckState(bool iIsCheckState) {
            m_cacheIcon.SetCheckState(iIsCheckState);
        }

        public void OffCheckState() {
            SetCheckState(false);
        }

        public void OnCheckState() {
            SetCheckState(true);
        }

        public static int LastClickIdx {
            get { return m_stc_lastClickIdx; }
        }

        public static void SetClickEvent(System.Action<ReviewIcon> iClickEvent) {
            // Clears the previous selection before the new handler takes effect.
            RestLastClickIdx();
            m_stc_ClickEvent = iClickEvent;
        }

        private static void SetLastClickIdx(int iUpdateIdx) {
            m_stc_lastClickIdx = iUpdateIdx;
        }

        public static void RestLastClickIdx() {
            SetLastClickIdx(-1);
        }
    }
    #endregion

    #region ---RightLayoutController---
    /// <summary>
    /// The count and confirm panel. It holds the selected recipe and a compose amount clamped
    /// between 1 and m_maxComposeCount. A button is greyed by showing its off_strong_img child. It
    /// builds ComposeReq objects and passes them to the main UI's callback.
    /// </summary>
    private sealed class RightLayoutController : SubUIBase {
        #region ---enum---

        private enum eMain {
            Group_ComposeIcon,
            Group_ComposeCount,

            Click_Minus,
            Click_Minus10,
            Click_Plus,
            Click_Plus10,
            Click_Compose,

            UI_RedDot_Compose,

            Txt_ComposeCount,
            Txt_Minus10,
            Txt_Plus10,
            Txt_Combine,
        }

        #endregion

        #region ---參數宣告---
        private GameObject[] m_layout_MainGOs;

        private ComposeLayout m_composeLayout;

        /// <summary>
        /// Divisor for the step of the ±10 buttons, and also the number shown in their percent
        /// labels.
        /// </summary>
        private const int m_cst_quota = 10;

        private ComposeResult m_composeResult;
        /// <summary>
        /// Reset to 1 by OnEmptyState. The count clicks keep it between 1 and m_maxComposeCount.
        /// </summary>
        private int m_composeAmount = 1;
        private int m_maxComposeCount;
        private System.Action<ComposeReq> m_action_ComposeReq;
        #endregion

        #region ---Local Function---

        private GameObject Layout(eMain ieMain) {
            return m_layout_MainGOs[(int)ieMain];
        }

        private GameObject OffGO(eMain ieMain) {
            // A button counts as disabled while this overlay is active. OnClick_Compose reads it
            // to decide whether composing is allowed.
            return GetGO(Layout(ieMain).transform, "off_strong_img");
        }

        private void OffState(params eMain[] iAry_eMain) {
            foreach (var eMain in iAry_eMain) {
                // OffState shows the overlay to grey the button out, and OnState below hides it
                // again.
                OffGO(eMain).SetActive(true);
            }
        }

        private void OnState(params eMain[] iAry_eMain) {
            foreach (var eMain in iAry_eMain) {
                OffGO(eMain).SetActive(false);
            }
        }

        private void OffAllBtnState() {
            OffState(eMain.Click_Minus,
                     eMain.Click_Minus10,
                     eMain.Click_Plus,
                     eMain.Click_Plus10,
                     eMain.Click_Compose);
        }
        #endregion

        private void Awake() {
            m_layout_MainGOs = GetGOs(new string[] {
                "LayoutGroup",
                "Layout_Num",
                "Less_Btn",
                "Less10_Btn",
                "Add_Btn",
                "Add10_Btn",
                "Combine_Btn",
                "Global_RedPoint",
                "sellAmount_Text",
                "Less10_Text",
                "Add10_Text",
                "Combine_Text"
            });

            m_composeLayout = Layout(eMain.Group_ComposeIcon).AddComponent<ComposeLayout>();

            SetClickBtn(eMain.Click_Minus, OnClick_Minus);
            SetClickBtn(eMain.Click_Minus10, OnClick_Minus10);
            SetClickBtn(eMain.Click_Plus, OnClick_Plus);
            SetClickBtn(eMain.Click_Plus10, OnClick_Plus10);
            SetClickBtn(eMain.Click_Compose, OnClick_Compose);
        }

        void Start() {
            #region ---Localization---

            // Both labels are formatted with the quota of 10.
            ExtendFunction.SetText(Layout(eMain.Txt_Plus10), eGameText.UIPhrase.Global.format_plus_percent, m_cst_quota);
            ExtendFunction.SetText(Layout(eMain.Txt_Minus10), eGameText.UIPhrase.Global.format_minus_percent, m_cst_quota);
            ExtendFunction.SetText(Layout(eMain.Txt_Combine), eGameText.UIPhrase.ComposeUI.compose);
            #endregion

            // Starts with everything hidden and greyed until a recipe is chosen.
            OnEmptyState();
        }

        private void SetClickBtn(eMain ieMain, System.Action iClickAction, string iInputId = "-1") {
            AddComponentToClickBtn(Layout(ieMain), iInputId).OnBtnClickCall = iClickAction;
        }

        private BtnClickEvent AddComponentToClickBtn(GameObject iBtnGo, string iInputId) {
            BtnClickEvent component = iBtnGo.AddComponent<BtnClickEvent>();

            if (component.InputID.Equals(iInputId) == false) {
                component.InputID = iInputId;
            }

            return component;
        }


        private bool IsNotReach_MaxComposeCount() {
            return m_composeAmount != m_maxComposeCount;
        }

        private bool IsNotReach_MinComposeCount() {
            return m_composeAmount != 1;
        }

        private int Get_10PercentValue() {
            // Integer division: a max of 37 gives a step of 3, and a max of 7 gives 0, which is
            // raised to 1 so the step never stalls.
            int iPercetValue = m_maxComposeCount / m_cst_quota;

            if (iPercetValue == 0) {
                iPercetValue = 1;
            }

            return iPercetValue;
        }

        #region ---ClickEvent---
        private void OnClick_Plus() {
             PlaySE("05_ClickToUse2");

            // At the limit, the click changes nothing and the texts are not redrawn.
            if (IsNotReach_MaxComposeCount()) {
                OnCheckIncreaseComposeCount(1);
                OnUpdate_ComposeCount();
                OnUpdate_ResourceReqCount();
            }
        }

        private void OnClick_Plus10() {
             PlaySE("05_ClickToUse2");

            if (IsNotReach_MaxComposeCount()) {
                OnCheckIncreaseComposeCount(Get_10PercentValue());
                OnUpdate_ComposeCount();
                OnUpdate_ResourceReqCount();
            }
        }

        private void OnClick_Minus() {
             PlaySE("05_ClickToUse2");

            if (IsNotReach_MinComposeCount()) {
                OnCheckDereaseComposeCount(1);
                OnUpdate_ComposeCount();
                OnUpdate_ResourceReqCount();
            }
        }

        private void OnClick_Minus10() {
             PlaySE("05_ClickToUse2");

            if (IsNotReach_MinComposeCount()) {
                OnCheckDereaseComposeCount(Get_10PercentValue());
                OnUpdate_ComposeCount();
                OnUpdate_ResourceReqCount();
            }
        }

        private void OnClick_Compose() {
             PlaySE("05_ClickToUse2");

            // A hidden overlay means composing is enabled. Even then, replace mode blocks it with
            // a hint, and a shown overlay gives the not-enough-resource hint instead.
            if (OffGO(eMain.Click_Compose).activeSelf == false) {
                if (ComposeLayout.IsOnReplaceState == false) {
                    // The request takes the current recipe and amount. Its response redraws this
                    // panel for the same recipe, which puts the amount back to 1.
                    var sereReq = new ComposeReq(m_composeResult, m_composeAmount);
                    sereReq.ResponseAction += () => {
                        OnSettingLayout(m_composeResult);
                    };

                    // m_action_ComposeReq must be set through SetClickEvent_Compose before any
                    // click; the main UI does this in its Awake.
                    m_action_ComposeReq(sereReq);
                }
                else {
                    HintViewMessge(eGameText.UIPhrase.ComposeUI.tip_dont_choose_resource);
                }
            }
            else {
                HintViewMessge(eGameText.UIPhrase.ComposeUI.tip_resource_not_enough);
            }
        }
        #endregion

        #region ---計算數量---

        private void OnCheckIncreaseComposeCount(int iIncreaseValue) {
            // Example: amount 36, max 37 and step 3 gives 39, which is cut to 37.
            m_composeAmount += iIncreaseValue;

            if (m_composeAmount > m_maxComposeCount) {
                m_composeAmount = m_maxComposeCount;
            }
        }

        private void OnCheckDereaseComposeCount(int iDereaseValue) {
            // Example: amount 2 and step 3 gives -1, which is raised to 1.
            m_composeAmount -= iDereaseValue;

            if (m_composeAmount < 1) {
                m_composeAmount = 1;
            }
        }

        private void OnUpdate_ComposeCount() {
            ExtendFunction.SetText(Layout(eMain.Txt_ComposeCount), m_composeAmount.ToString());
        }

        private void OnUpdate_ResourceReqCount() {
            // The resource need texts and the result count scale with the new amount, and then the
            // buttons at either limit are greyed.
            m_composeLayout.OnChangeComposeCount(m_composeAmount);

            OnUpdateState_CountBtn(IsNotReach_MaxComposeCount(), eMain.Click_Plus, eMain.Click_Plus10);
            OnUpdateState_CountBtn(IsNotReach_MinComposeCount(), eMain.Click_Minus, eMain.Click_Minus10);
        }

        private void OnUpdateState_CountBtn(bool iIsNotReachTargetValue, eMain ieMain1, eMain ieMain2) {
            // When the count group is hidden, as for equipment recipes, the count buttons keep the
            // grey state from OnEmptyState.
            if (Layout(eMain.Group_ComposeCount).activeSelf) {
                if (iIsNotReachTargetValue) {
                    // Turns a pair back on only when it is currently greyed.
                    if (OffGO(ieMain1).activeSelf) {
                        OnState(ieMain1, ieMain2);
                    }
                }
                else {
                    OffState(ieMain1, ieMain2);
                }
            }
        }
        #endregion

        #region ---Open UI Layout---

        public void OnSettingLayout(ComposeResult iComposeResult) {
            m_composeResult = iComposeResult;

            // Resets first: the amount becomes 1, all buttons grey and replace mode ends before
            // the new recipe is drawn.
            OnEmptyState();

            if (!Layout(eMain.Group_ComposeIcon).activeSelf) {
                Layout(eMain.Click_Compose).SetActive(true);

                Layout(eMain.Group_ComposeIcon).SetActive(true);
                // Count controls are shown only when the result is an item.
                Layout(eMain.Group_ComposeCount).SetActive(iComposeResult.IsItem());
            }

            m_composeLayout.OnSettingLayout(iComposeResult);
            OnUpdate_ComposeCount();

            Layout(eMain.UI_RedDot_Compose).SetActive(iComposeResult.IsRedDot());

            // When the recipe can be composed, Compose and both plus buttons are enabled. The
            // minus buttons stay grey because the amount is 1.
            if (iComposeResult.IsCanCompose()) {
                OnState(eMain.Click_Compose, eMain.Click_Plus, eMain.Click_Plus10);
            }

            if (Layout(eMain.Group_ComposeCount).activeSelf) {
                int iMaxCount = iComposeResult.GetMaxComposeCount();
                // A max of 0 or less falls back to the current amount, 1, so the plus clicks then
                // do nothing.
                m_maxComposeCount = iMaxCount > 0 ? iMaxCount : m_composeAmount;
            }
        }

        public void OnEmptyState() {
            m_composeAmount = 1;

            Layout(eMain.Group_ComposeIcon).SetActive(false);
            Layout(eMain.Group_ComposeCount).SetActive(false);
            Layout(eMain.Click_Compose).SetActive(false);

            OffAllBtnState();

            m_composeLayout.OnChangeResourceOver();
        }
        #endregion

        #region ---Resource---
        public void SetChangeResourceEvent(System.Action<ComposeResult.ResourceObj> iClickEvent) {
            m_composeLayout.SetChangeResourceEvent(iClickEvent);
        }

        public void OnChangeResource(PreviewModule.PreviewBase iPreviewObj) {
            m_composeLayout.OnChangeResource(iPreviewObj);
        }
        #endregion

        #region ---SetClickEvent---

        public void SetClickEvent_Compose(System.Action<ComposeReq> iAction_ComposeReq) {
            m_action_ComposeReq = iAction_ComposeReq;
        }
        #endregion

        public bool IsOnReplaceState() {
            return ComposeLayout.IsOnReplaceState;
        }
    }
    #endregion

    #region ---ComposeLayout---
    /// <summary>
    /// Shows the result icon and up to three material slots for a recipe, and owns the static
    /// replace flag. A slot's change button turns replace mode on and reports that slot's resource;
    /// OnChangeResource or OnChangeResourceOver turns it off.
    /// </summary>
    private sealed class ComposeLayout : SubUIBase {
        #region ---enum---

        private enum eMain {
            Group_ResultObj,
            Group_ResourceObj1,
            Group_ResourceObj2,
            Group_ResourceObj3,

            Group_LineUI,
            UI_CrabwiseLine,
        }
        #endregion

        #region---參數宣告---
        private GameObject[] m_layout_MainGOs;

        private CacheIcon_SubUI m_resultIcon;

        private ComposeResult m_composeResult;
        private List<ComposeResult.ResourceObj> m_list_ResourceObj;
        /// <summary>
        /// Static, so every reader going through IsOnReplaceState sees one shared flag.
        /// </summary>
        private static bool m_stc_isOnReplaceState = false;

        private ResourceObjIcon m_currentIcon;

        private System.Action<ComposeResult.ResourceObj> m_clickEvent;
        #endregion

        #region ---Local Funciton---

        private GameObject Layout(eMain ieMain) {
            return m_layout_MainGOs[(int)ieMain];
        }

        void Awake() {
            m_layout_MainGOs = GetGOs(new string[] {
                "Item_result",
                "Item1",
                "Item2",
                "Item3",
                "Group_Line",
                "LineImage3",
            });


            AddObjIcon(eMain.Group_ResourceObj1);
            AddObjIcon(eMain.Group_ResourceObj2);
            AddObjIcon(eMain.Group_ResourceObj3);

            m_resultIcon = GetGO(Layout(eMain.Group_ResultObj).transform, "Icon_root").AddComponent<CacheIcon_SubUI>();

            // One static handler serves all three slots.
            ResourceObjIcon.SetClickEvent(OnClickEvent_ChangeResource);
        }

        void Start() {
            OnEmptyState();
        }

        private void AddObjIcon(eMain ieMain) {
            // Activated before AddComponent. ResourceObjIcon's Awake hides the slot again, so
            // slots stay hidden until OnLoopResourceObjIcon shows them.
            Layout(ieMain).SetActive(true);
            Layout(ieMain).AddComponent<ResourceObjIcon>();
        }
        #endregion

        private void OnEmptyState() {

        }

        private ComposeResult.ResultObj ResultObj {
            get {
                return m_composeResult.GetResultObj();
            }
        }

        public void OnSettingLayout(ComposeResult iComposeResult) {
            m_composeResult = iComposeResult;
            m_list_ResourceObj = iComposeResult.GetList_ResourceObj();

            // The count text is written inside the callback, once the icon is ready, and shows the
            // yield of a single compose.
            m_resultIcon.SetIcon(ResultObj.PreviewObj,
                (iIconBase) => {
                    Layout(eMain.Group_ResultObj).SetActive(true);

                    ExtendFunction.SetText(GetGO(Layout(eMain.Group_ResultObj).transform, "Num_Text"),
                                    ResultObj.ComposeCount.ToString());
                });

            OnInitialResourceObjIcon();

            // The diagonal line is hidden only when the recipe has exactly one material.
            Layout(eMain.UI_CrabwiseLine).SetActive(m_list_ResourceObj.Count != 1);
        }

        private void OnInitialResourceObjIcon() {
            OnLoopResourceObjIcon((iIdx, iResourceObjIcon) => {
                iResourceObjIcon.SetInitialIcon(m_list_ResourceObj[iIdx],
                    () => {
                        // One material uses the single layout with the Owned2/Need2 texts. Two or
                        // three use the standard texts.
                        if (m_list_ResourceObj.Count == 1) {
                            iResourceObjIcon.OnSingleIcon();
                        }
                        else {
                            iResourceObjIcon.OnMultipleIcon();
                        }
                    });
            });
        }

        private void OnLoopResourceObjIcon(System.Action<int, ResourceObjIcon> iAction) {
            // Three fixed slots. With two resources, slots 1 and 2 are shown and slot 3 is hidden;
            // resources beyond the third are never shown.
            var aryObjIcon = new eMain[] {eMain.Group_ResourceObj1, eMain.Group_ResourceObj2, eMain.Group_ResourceObj3};

            for (int i = 0; i < aryObjIcon.Length; i++) {
                var iIdxObjIcon = aryObjIcon[i];

                if (m_list_ResourceObj.Count > i) {
                    Layout(iIdxObjIcon).SetActive(true);
                    iAction(i, Layout(iIdxObjIcon).GetComponent<ResourceObjIcon>());
                }
                else {
                    Layout(iIdxObjIcon).SetActive(false);
                }
            }
        }

        public static bool IsOnReplaceState {
            get { return m_stc_isOnReplaceState; }
        }

        private void OnClickEvent_ChangeResource(ResourceObjIcon iResourceIcon) {
            m_stc_isOnReplaceState = true;

            // A second click on the slot already waiting for a replacement keeps replace mode on
            // without reopening the candidate list.
            if (m_currentIcon != iResourceIcon) {
                m_currentIcon = iResourceIcon;
                m_clickEvent(m_currentIcon.GetResourceObj());
            }
        }

        public void SetChangeResourceEvent(System.Action<ComposeResult.ResourceObj> iClickEvent) {
            m_clickEvent = iClickEvent;
        }

        public void OnChangeResource(PreviewModule.PreviewBase iPreviewObj) {
            // Requires a slot click to have set m_currentIcon first; after OnChangeResourceOver
            // that field is null.
            m_currentIcon.SetReplaceObj(iPreviewObj);
            m_currentIcon.OnCreateIcon();

            // Ends replace mode once the slot is redrawn.
            OnChangeResourceOver();
        }

        public void OnChangeResourceOver() {
            m_currentIcon = null;
            m_stc_isOnReplaceState = false;
        }

        public void OnChangeComposeCount(int iTargetComposeCount) {
            // Example: amount 5 with a per-compose yield of 2 shows 10.
            ExtendFunction.SetText(GetGO(Layout(eMain.Group_ResultObj).transform, "Num_Text"), 
                                   (iTargetComposeCount * ResultObj.ComposeCount).ToString());

            OnLoopResourceObjIcon((iIdx, iResourceObjIcon) => {
                iResourceObjIcon.OnResetComposeCount(iTargetComposeCount);
            });
        }

        #region ---ResourceObjIcon---
        /// <summary>
        /// One material slot. It draws the resource icon with owned and needed counts, darkens it
        /// when none are owned, and offers a change button for equipment.
        /// </summary>
        private class ResourceObjIcon : SubUIBase {
            #region ---參數宣告---
            private ObjIcon m_resourceIcon;

            private Transform m_txt_OwnedNum2;
            private GameObject m_group_Change;
            private GameObject m_mask_Change;
            private GameObject m_txt_NeedNum;
            private GameObject m_txt_OwnedNum;

            private ComposeResult.ResourceObj m_resource;
            private static System.Action<ResourceObjIcon> m_stc_ClickEvent;
            #endregion

            private void Awake() {
                m_resourceIcon = this.gameObject.AddComponent<ObjIcon>();
                // These child paths must exist. Owned2_Text alone is optional, and the
                // single-layout methods check it before use.
                m_group_Change = this.transform.Find("change").gameObject;
                m_mask_Change = this.transform.Find("change/Mask").gameObject;
                m_txt_OwnedNum = this.transform.Find("Owned_Text").gameObject;
                m_txt_NeedNum = this.transform.Find("Owned_Text/Need_Text").gameObject;
                m_txt_OwnedNum2 = this.transform.Find("Owned2_Text");

                m_group_Change.AddComponent<BtnClickEvent>().OnBtnClickCall = this.OnClick_ChangeResource;
                // Each slot starts hidden until OnLoopResourceObjIcon shows it.
                this.gameObject.SetActive(false);
            }

            private void OnClick_ChangeResource() {
                 PlaySE("04_ClickToUse1");

                // The mask is shown when none are owned, and a click is ignored then.
                if (m_mask_Change.activeSelf == false) {
                    m_stc_ClickEvent(this);
                }
            }

            private int CurrentCount {
                get {
                    return m_resource.CurrentCount;
                }
            }

            private int RequireCount {
                get {
                    return m_resource.ComposeRequestCount;
                }
            }

            private bool IsLessMaterial() {
                return CurrentCount < RequireCount;
            }

            public void SetInitialIcon(ComposeResult.ResourceObj iResource, System.Action iCreateIconOverEvent) {
                m_resource = iResource;

                m_group_Change.SetActive(false);

                OnCreateIcon((iIconBase) => {
                    if (IsLessMaterial()) {
                        // The owned number uses the not-enough colour format when fewer are owned
                        // than required, for example 2 owned against 3 required.
                        ExtendFunction.SetText(m_txt_OwnedNum.gameObject, eGameText.UIPhrase.TextColor.Compose_Not_Enough, CurrentCount.ToString());
                    }
                    else {
                        ExtendFunction.SetText(m_txt_OwnedNum.gameObject, CurrentCount.ToString());
                    }

                    // Shows the requirement for a single compose. OnResetComposeCount later
                    // rescales it to the chosen amount.
                    ExtendFunction.SetText(m_txt_NeedNum, eGameText.UIPhrase.Global.fraction2, RequireCount);

                    // The change button appears only for equipment slots.
                    if (iIconBase is EquipIcon) {
                        m_group_Change.SetActive(true);
                        m_mask_Change.SetActive(CurrentCount < 1);
                    }

                    iCreateIconOverEvent();
                });
            }

            public void OnCreateIcon(System.Action<IconBase> iCreateIconOverEvent = null) {
                m_resourceIcon.SetIcon(m_resource.PreviewObj,
                    (iIconBase) => {
                        // The icon is darkened when the owned count is zero.
                        if (m_resource.IsItem()) {
                            (iIconBase as ItemIcon).SetDarkState(CurrentCount < 1);
                        }
                        else if (m_resource.IsEquip()) {
                            (iIconBase as EquipIcon).SetDarkState(CurrentCount < 1);
                        }

                        if (iCreateIconOverEvent != null) {
                            iCreateIconOverEvent(iIconBase);
                        }
                    });
            }

            public void SetReplaceObj(PreviewModule.PreviewBase iReplaceObj) {
                // Writes the chosen preview into the shared resource object. OnChangeResource then
                // calls OnCreateIcon to redraw the slot.
                m_resource.SetResource(iReplaceObj);
            }

            public void OnSingleIcon() {
                // The single layout hides Owned_Text and uses Owned2_Text and Need2_Text when the
                // prefab has them.
                m_txt_OwnedNum.SetActive(false);
                
                if (m_txt_OwnedNum2) {
                    m_txt_OwnedNum2.gameObject.SetActive(true);

                    if (IsLessMaterial()) {
                        ExtendFunction.SetText(m_txt_OwnedNum2.gameObject, eGameText.UIPhrase.TextColor.Compose_Not_Enough, CurrentCount.ToString());
                    }
                    else {
                        ExtendFunction.SetText(m_txt_OwnedNum2.gameObject, CurrentCount.ToString());
                    }

                    ExtendFunction.SetText(GetGO("Need2_Text"), eGameText.UIPhrase.Global.fraction2, RequireCount);
                }
            }

            public void OnMultipleIcon() {
                m_txt_OwnedNum.SetActive(true);

                if (m_txt_OwnedNum2) {
                    m_txt_OwnedNum2.gameObject.SetActive(false);
                }
            }

            public void OnResetComposeCount(int iTargetComposeCount) {
                // Writes to whichever need text is in use: Need_Text under Owned_Text in the
                // multi-slot layout, or Need2_Text in the single layout. Example: amount 4 with a
                // requirement of 3 shows 12.
                GameObject ui_CountText = m_txt_OwnedNum.activeSelf ? m_txt_NeedNum : GetGO("Need2_Text");
                ExtendFunction.SetText(ui_CountText, eGameText.UIPhrase.Global.fraction2, iTargetComposeCount * RequireCount);
            }

            public ComposeResult.ResourceObj GetResourceObj() {
                return m_resource;
            }

            public static void SetClickEvent(System.Action<ResourceObjIcon> iClickEvent) {
                m_stc_ClickEvent = iClickEvent;
            }
        }
        #endregion
    }
    #endregion

    #region ---LableBtn---
    /// <summary>
    /// 和PageCase相關的按鈕, 會有eType
    /// </summary>
    private class LableBtn {
        /// <summary>
        /// OnRefreshScroll passes this compose type to the module to get the tab's recipe list.
        /// </summary>
        public eComposeType eType;

        private OnOffBtnLayout m_pageBtn;

        public LableBtn(OnOffBtnLayout iPageBtn) {
            m_pageBtn = iPageBtn;
        }

        public void OnState() {
            m_pageBtn.OnState();
        }

        public void OffState() {
            m_pageBtn.OffState();
        }

        public void SetLableTxt(string iTxt) {
            m_pageBtn.SetLableTxt(iTxt);
        }
    }
    #endregion
}

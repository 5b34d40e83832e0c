/*
 * Drives the backpack screen: a paged, recycling grid of the player's items on the left, a detail
 * panel on the right that sells, uses or combines the picked item, and a batch-sell mode that
 * gathers several items into one sale. Page buttons pick which items ItemModule returns,
 * ItemPageChange stores them in m_list_ItemsOnScroll, and the loop scroll fills an ItemElement for
 * each visible index. Clicking a cell makes its item the reviewed one and hands it to
 * RightHandLayoutController. That panel's buttons call back here to send sell, use and compose
 * requests through RoleGrowthNetWorkModule, and the success callbacks refresh counts, red dots and
 * the list. Using a box can award roles, which are shown one by one in a separate role view before
 * a congratulation dialog; m_getObj carries each use result across these steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Backpack_MainUI : MainUIBase 
{
    #region Enum
    /// <summary>
    /// Each member is an index into m_ary_main_layout, so this order must match the order of names
    /// passed to GetGOs in Awake. Inserting a member without also adding its name shifts every
    /// later lookup by one.
    /// </summary>
    enum ePack
    {
        Click_IntoFuncItem,
        Click_IntoImproveItem,
        Click_IntoResourceItem,
        Click_IntoGemStone,
        Click_IntoComposeBook,
        Click_IntoEqOrRoleShred,

        Scroll_ItemPack,
        Element_ItemIcon,

        Click_IntoBatch,
        Group_GeneralState,
        Group_IntoBatchSell,
        Click_CancelBatch,
        Click_ConfirmBatch,
        Txt_OwnItemAmount,
        Txt_OwnItemLimit,

        Group_RightHandLayout,

        Txt_Tip_No_Item,
    }

    /// <summary>
    /// Indexes into m_amountDisplay, in the same order as the three names Awake fetches from the
    /// batch-sell group.
    /// </summary>
    enum eAmountDisplay
    {
        ChooseCount,
        LimitAmount,
        GainMoney,
    }
    #endregion

    /// <summary>
    /// Scene objects looked up once in Awake and read only through Layout, indexed by ePack value.
    /// </summary>
    private GameObject[] m_ary_main_layout;
    /// <summary>
    /// Batch-sell counters: the chosen count, the fixed cap text and the money the chosen items
    /// would bring.
    /// </summary>
    private GameObject[] m_amountDisplay;

    /// <summary>
    /// True while batch-sell mode is open. OnClick_IntoBatchSell sets it, OnSetting_BatchSellReturn
    /// clears it, and page switching checks it so it can leave the mode first.
    /// </summary>
    private bool m_isBatchSellstate;
    /// <summary>
    /// Items picked for the next batch sale. IsLegalChange_BatchSellItemAmount checks Contains
    /// before adding, so the list holds no duplicates. That method also refuses to add past
    /// RPS_Const.PACKBATCHITEM_AMOUNT items.
    /// </summary>
    private List<Item> m_list_batchSellItem = new List<Item>();

    private ItemModule m_itemModule;
    private RoleGrowthNetWorkModule m_roleNetModule;
    private RightHandLayoutController m_rightHandLayout;

    private LoopVerticalScrollRect m_scroll_Pack;
    /// <summary>
    /// The list the loop scroll draws: cell index n shows element n. totalCount has to be reset
    /// through OnScrollRefill whenever this list is replaced or shrunk.
    /// </summary>
    private List<Item> m_list_ItemsOnScroll;
    /// <summary>
    /// Item shown in the right-hand panel, and the target of batch choose and unchoose.
    /// m_currentReviewIdx is its cell index in the scroll, and starts at -1 before any click.
    /// </summary>
    private Item m_currentReviewItem;
    private int m_currentReviewIdx = -1;

    /// <summary>
    /// Page button whose item type is on display. ReflashItemScroll reloads that type, so this must
    /// be set before InitialBackpack does the first reload.
    /// </summary>
    private LableBtn m_lastClickPackPageBtn;


    /// <summary>
    /// Result object of the last use request. For normal items it is set before the request; for
    /// select boxes it is set inside the success callback. The new-role and congratulation steps
    /// all read it afterwards.
    /// </summary>
    private UseItemGetObj m_getObj;

    /// <summary>
    /// Role currently on show in the role view. GetNewRoleToDisplay compares new roles against it
    /// to skip repeats.
    /// </summary>
    private RoleMain m_displayRole;
    /// <summary>
    /// Set by CheckIsGetNewRole. When true, the congratulation step also opens the new-destiny
    /// dialog.
    /// </summary>
    private bool m_isGetNewRole;
    /// <summary>
    /// Role view, created on the first new role and reused afterwards. OnDestroyDisplayNewRoleGO
    /// destroys it together with m_backgroundGO when the backpack closes.
    /// </summary>
    private RoleShow_UIView m_showRoleUIView;
    /// <summary>
    /// Background prefab that holds the Role_Root under which the role view places its model.
    /// </summary>
    private GameObject m_backgroundGO;
    #region OverrideFunc

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject) { }

    #region CloseFunc

    /// <summary>
    /// Both close paths run this before closing. It tears down the role display if one was created,
    /// then calls RevertState on every item in the current scroll list.
    /// </summary>
    void OnCloseSetting()
    {
        OnDestroyDisplayNewRoleGO();

        OnRevertItemStateAtScroll();
    }

    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        // Escape and the return button close through the UI-view destroy call, while
        // OnDirectlyCloseThisUI below destroys the GameObject directly.
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();

        Destroy(gameObject);
    }

    #endregion

    public override void OnUIMessage(params object[] iObject) { }
    #endregion


    /// <summary>
    /// Maps an ePack member to the GameObject fetched at the same position in Awake.
    /// </summary>
    GameObject Layout(ePack iePack)
    {
        return m_ary_main_layout[(int)iePack];
    }

    /// <summary>
    /// Red-dot child of a page button; assumes every page button has a child named Global_RedPoint.
    /// </summary>
    GameObject RedDotGobj(ePack iePack)
    {
        return GetGO(Layout(iePack).transform, "Global_RedPoint");
    }

    GlobalUIModule DialogueUI { get { return GlobalUIModule.Ins; } }
    
    #region UnityFunc
    /// <summary>
    /// Fetches every scene object by name, creates the right-hand controller and the loop scroll,
    /// and adds the home and return buttons. Start and all later methods rely on these references.
    /// </summary>
    void Awake()
    {
        #region GetGameObj

        // Names must stay in ePack order, because the nth name fills index n. For example,
        // "Btn_Item05" lands at index 4, which is Click_IntoComposeBook.
        m_ary_main_layout = GetGOs(

            "Btn_Item01",
            "Btn_Item02",
            "Btn_Item03",
            "Btn_Item04",
            "Btn_Item05",
            "Btn_Item06",
            "Backpack_mask",
            "list_content_copy",

            "IntoBatchSell_Btn",
            "Group_GeneralState",
            "Group_IntoBatchSell",
            "close_Button",
            "Sell_ConfirmBtn",
            "NumText",
            "DivisorNumTxt",
            "Block",

            "Tip_no_item");

        // Looked up under the batch-sell group, in eAmountDisplay order.
        m_amountDisplay = GetGOs(Layout(ePack.Group_IntoBatchSell).transform,

            "Select_NumTxt",
            "Select_DivisorNumTxt",
            "batchSellMoney_Text");
        #endregion

        m_itemModule = ItemModule.Ins;
        m_roleNetModule = RoleGrowthNetWorkModule.Ins;

        // The controller is added at runtime. Unity runs its Awake during AddComponent when the
        // object is active, and that Awake creates the combine panels that OnSettingBtnClickEvent
        // wires later in Start.
        m_rightHandLayout = Layout(ePack.Group_RightHandLayout).AddComponent<RightHandLayoutController>();

        // Registers the static click handler every ItemElement invokes. Registering it also resets
        // the remembered last-clicked index to -1.
        ItemElement.SetItemIconClickAction(OnClick_ItemIcon);

        // The scene's item icon serves as the loop scroll's template. It is hidden and given an
        // ItemElement, so every cloned cell carries one.
        GameObject aElement_ItemIconGosbj = Layout(ePack.Element_ItemIcon);

        aElement_ItemIconGosbj.SetActive(false);
        aElement_ItemIconGosbj.AddComponent<ItemElement>();

        #region LoopScroll
        // The scroll clones the template for each visible index and calls OnScrollCreate_ItemElmt
        // to fill it from m_list_ItemsOnScroll.
        m_scroll_Pack = Layout(ePack.Scroll_ItemPack).AddComponent<LoopVerticalScrollRect>()
                                                    .InitLoopScrollRect(aElement_ItemIconGosbj, OnScrollCreate_ItemElmt);

        #endregion
        CreateHomeButton_AndAutoAddParent();

        ReturnBtnScript aReturnBtnScript = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();

        aReturnBtnScript.SetReturnBtnTitleName(eSystemIDData.Backpack);
        aReturnBtnScript.AddReturnBtnCloseEvent(OnClick_LeaveBackpack, "02_05");

        // The compose-book page button is hidden here and the gem-stone one in
        // OnSettingPackPageClickBtn, so only four pages can be picked.
        Layout(ePack.Click_IntoComposeBook).SetActive(false);

        // In iPhone X mode the grid is reset to four columns, and the left padding and horizontal
        // gap are set to 13. The vertical gap is kept as it was.
        if (TeldatiaDefineStatic.IsiPhoneXMode)
        {
            GridLayoutGroup aPackScrollGridGroup = m_scroll_Pack.content.GetComponent<GridLayoutGroup>();

            aPackScrollGridGroup.constraintCount = 4;
            aPackScrollGridGroup.padding.left = 13;
            aPackScrollGridGroup.spacing = new Vector2(13f, aPackScrollGridGroup.spacing.y);
        }
    }
    /// <summary>
    /// Order matters here. The page buttons, and with them m_lastClickPackPageBtn, must exist
    /// before InitialBackpack reloads the list for that button's type.
    /// </summary>
    void Start()
    {
        OnSettingPackPageClickBtn();
        OnSettingRedDotForPackPageBtn();

        OnSettingBtnClickEvent();
        InitialBackpack();
        InitialOnceSettingText();
        UIInitEnd();
    }




    /// <summary>
    /// Shows the backpack again after the role display closes.
    /// </summary>
    void OnUIActive()
    {
        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Hides the backpack while the role view is open, and first tells the global non-stack UI to
    /// close its info and chat parts.
    /// </summary>
    void OnUIDisable()
    {
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);

        gameObject.SetActive(false);
    }
    #endregion

    #region RedDotFunc
    /// <summary>
    /// Refreshes the red dots of the function, compose-book and shred page buttons from
    /// ItemModule's existence checks.
    /// </summary>
    void OnSettingRedDotForPackPageBtn()
    {
        OnUpdateRedDot_FuncItem();
        OnUpdateRedDot_ComposeBook();
        OnUpdateRedDot_Shred();
    }

    void OnUpdateRedDot_ComposeBook()
    {
        RedDotGobj(ePack.Click_IntoComposeBook).SetActive(m_itemModule.IsExistCanComposeBook());
    }

    void OnUpdateRedDot_Shred()
    {
        RedDotGobj(ePack.Click_IntoEqOrRoleShred).SetActive(m_itemModule.IsExistCanComposeEquipShred());
    }

    void OnUpdateRedDot_FuncItem()
    {
        RedDotGobj(ePack.Click_IntoFuncItem).SetActive(m_itemModule.IsExistCanOpenItem());
    }
    #endregion

    #region OnSettingFunc
    /// <summary>
    /// Wires the right-hand panel's buttons back to this class. Both use buttons share OnClick_Use
    /// and both sell buttons share OnClick_SellSingleItem; the panel decides which of each pair is
    /// visible. IsLegalChange_BatchSellItemAmount is handed over as the batch amount check.
    /// </summary>
    void OnSettingBtnClickEvent()
    {
        m_rightHandLayout.OnSettingBatchItemIconClick(IsLegalChange_BatchSellItemAmount);

        m_rightHandLayout.OnSetClick_RightUse(OnClick_Use);
        m_rightHandLayout.OnSetClick_MiddleUse(OnClick_Use);
        m_rightHandLayout.OnSetClick_LeftSell(OnClick_SellSingleItem);
        m_rightHandLayout.OnSetClick_MiddleSell(OnClick_SellSingleItem);

        m_rightHandLayout.OnSetClick_CombineB(OnRequest_ComposeEquipFragment);
        m_rightHandLayout.OnSetClick_CombineA(OnRequest_ComposeComposeBook);
        
        SetClickBtn(Layout(ePack.Click_ConfirmBatch), OnClick_ConfirmBatchSell);
        SetClickBtn(Layout(ePack.Click_CancelBatch), OnClick_BatchSellReturn);
    }

    /// <summary>
    /// Opens in the general, non-batch state on the current page and fills the owned count. The
    /// batch button is hidden because the starting page is the function page, and
    /// OnClick_SwitchPage shows that button only on the shred page.
    /// </summary>
    void InitialBackpack()
    {
        Layout(ePack.Group_GeneralState).SetActive(true);
        Layout(ePack.Group_IntoBatchSell).SetActive(false);

        SetClickBtn(Layout(ePack.Click_IntoBatch), OnClick_IntoBatchSell);

        ReflashItemScroll();

        UpdateBPOwnNum();

        Layout(ePack.Click_IntoBatch).SetActive(false);
    }

    /// <summary>
    /// Writes the fixed texts. The two limit texts are built from the fraction2 phrase and the
    /// batch and bag constants.
    /// </summary>
    void InitialOnceSettingText()
    {
        
        m_amountDisplay[(int)eAmountDisplay.LimitAmount].SetText(eGameText.UIPhrase.Global.fraction2, RPS_Const.PACKBATCHITEM_AMOUNT.ToString());

        Layout(ePack.Txt_OwnItemLimit).SetText(eGameText.UIPhrase.Global.fraction2, RPS_Const.PACKLIMIT_AMOUNT.ToString());

        GetGO(Layout(ePack.Click_ConfirmBatch).transform, "sell_Text").SetText(eGameText.UIPhrase.Backpack.sell);
        GetGO(Layout(ePack.Click_CancelBatch).transform, "close_Text").SetText(eGameText.UIPhrase.Global.Cancel_text);

        GetGO(Layout(ePack.Click_IntoBatch).transform, "IntoBatchSell_Text").SetText(eGameText.UIPhrase.Backpack.batchsell);

        GetGO(Layout(ePack.Group_GeneralState).transform, "Text1").SetText(eGameText.UIPhrase.Backpack.own);
        GetGO(Layout(ePack.Group_IntoBatchSell).transform, "Text1").SetText(eGameText.UIPhrase.Backpack.limit);

        GetGO(Layout(ePack.Group_IntoBatchSell).transform, "batchSell_Text").SetText(eGameText.UIPhrase.Backpack.sell_total_get);
    }
    #endregion


    /// <summary>
    /// Called by the loop scroll for each cell it builds or recycles. If the item placed in the
    /// cell is marked selected, its index becomes the remembered last click, so the next click on
    /// another cell turns this one off.
    /// </summary>
    void OnScrollCreate_ItemElmt(Transform iIcon, int iIdx)
    {
        ItemElement aScriptPack = iIcon.GetComponent<ItemElement>();
        aScriptPack.SetItem(iIdx, m_list_ItemsOnScroll[iIdx]);

        if(aScriptPack.IsOnState)
        {
            ItemElement.RestLastClickIdx(aScriptPack.Idx);
        }
    }


    #region ClickItemFuncCenter
    /// <summary>
    /// Clears the selection flag on m_currentReviewItem, not on the item at iIdx. The highlight at
    /// iIdx is turned off only if that index is on screen; an off-screen cell is left as it is.
    /// </summary>
    void OffStateScrollObj(int iIdx)
    {
        if(m_currentReviewItem != null)
        {
            m_currentReviewItem.beSelected = false;
        }

        ScrollObjectOnScreen aObjOnScreen = GetObjOnScroll(iIdx);
        if (aObjOnScreen.IsExistOnScreen())
        {
            aObjOnScreen.GetComponent<ItemElement>().OffSelectState();
        }
    }

    void OffStateCurrentItmeElmt()
    {
        OffStateScrollObj(m_currentReviewIdx);
    }

    /// <summary>
    /// Looks up the on-screen cell for a data index through the loop scroll.
    /// </summary>
    ScrollObjectOnScreen GetObjOnScroll(int iIdx)
    {
        return m_scroll_Pack.GetDataIndexObject(iIdx);
    }


    /// <summary>
    /// iLastClick is the index ItemElement recorded for the previous click, or -1 on the first
    /// click. That cell is turned off before the new cell is marked and its item shown in the
    /// right-hand panel.
    /// </summary>
    void OnClick_ItemIcon(int iLastClick, ItemElement iItemElement)
    {
        PlaySE("01_ClickInto");
        OffStateScrollObj(iLastClick);

        m_currentReviewIdx = iItemElement.Idx;
        m_currentReviewItem = iItemElement.Item;

        iItemElement.OnSelectState();

        m_rightHandLayout.OnSettingItemInfo(m_currentReviewItem);
    }
    #endregion

    #region OnItemIconUpdate
    /// <summary>
    /// Returns ItemElement.Empty when the reviewed index is not on screen, so callers check IsEmpty
    /// rather than null.
    /// </summary>
    ItemElement GetNowSelectedItemElement()
    {
        ScrollObjectOnScreen aObjOnScreen = m_scroll_Pack.GetDataIndexObject(m_currentReviewIdx);

        if (aObjOnScreen.IsExistOnScreen())
        {
            return aObjOnScreen.GetComponent<ItemElement>();
        }

        return ItemElement.Empty;
    }

    void OnUpdateRedDot_CurrentItemElmt()
    {
        GetNowSelectedItemElement().UpdateRedDot();
    }

    /// <summary>
    /// Refreshes the reviewed cell's count and red dot after its amount changed. Nothing happens
    /// when the cell is scrolled off screen.
    /// </summary>
    void OnUpdate_OnSelectedItemElmtCount()
    {
        ItemElement aNowSelectedObj = GetNowSelectedItemElement();
        if (!aNowSelectedObj.IsEmpty)
        {
            aNowSelectedObj.UpdateNum();

            OnUpdateRedDot_CurrentItemElmt();
        }
    }
    #endregion

    #region ClickInBatch
    /// <summary>
    /// The right-hand panel calls this in batch mode whenever the reviewed item's sell amount
    /// changes. A positive amount adds the item to the batch list if it is absent, and zero removes
    /// it. Returning false makes the panel reset the amount to 0.
    /// </summary>
    bool IsLegalChange_BatchSellItemAmount(int iSellAmount)
    {
        
        // Any positive amount enables the confirm button, even before the cap check below.
        if(iSellAmount > 0)
        {
            OnState_ConfirmBatch();

            if (!m_list_batchSellItem.Contains(m_currentReviewItem))
            {  
                // The cap counts distinct items, not units. With the list already at
                // PACKBATCHITEM_AMOUNT items, a new item is refused and false is returned.
                // Changing the amount of an item already in the list still passes.
                if (m_list_batchSellItem.Count < RPS_Const.PACKBATCHITEM_AMOUNT)
                {
                    m_currentReviewItem.IsChosen = true;

                    ItemElement aNowSelectedObj = GetNowSelectedItemElement();
                    if (!aNowSelectedObj.IsEmpty)
                    {
                        aNowSelectedObj.OnChooseState();
                    }

                    m_list_batchSellItem.Add(m_currentReviewItem);
                }
                else
                {
                    HintViewMessge(GetGameText(eGameText.DialogSentence.message_batchsell_full));

                    return false;
                }
            }

            UpdateBatchSellInfoText();
            return true;
            
        }

        // Amount 0 removes the item if it was listed. Example: with one item chosen, dropping its
        // amount to 0 removes it, the count becomes 0, and the check below disables confirm.
        if(m_list_batchSellItem.Remove(m_currentReviewItem))
        {
            m_currentReviewItem.IsChosen = false;

            ItemElement aNowSelectedObj = GetNowSelectedItemElement();
            if (!aNowSelectedObj.IsEmpty)
            {
                aNowSelectedObj.OffChooseState();
            }

            UpdateBatchSellInfoText();
        }

        // The confirm button stays disabled while nothing is chosen.
        if(m_list_batchSellItem.Count <= 0)
        {
            OffState_ConfirmBatch();
        }

        return true;
    }
    #endregion



    /// <summary>
    /// Shows the bag's current item count from ItemModule.
    /// </summary>
    void UpdateBPOwnNum()
    {
        Layout(ePack.Txt_OwnItemAmount).SetText(m_itemModule.ItemBagAmount().ToString());
    }

    /// <summary>
    /// Creates the six page buttons. Only the function page button is kept, as the starting
    /// selection, and lit. The "02_01" input id goes only to the shred page button.
    /// </summary>
    void OnSettingPackPageClickBtn()
    {
        m_lastClickPackPageBtn = SetPageCaseAndClickBtn(eItemType.Function, ePack.Click_IntoFuncItem, eGameText.UIPhrase.Backpack.functional_item);
        SetPageCaseAndClickBtn(eItemType.Improve, ePack.Click_IntoImproveItem, eGameText.UIPhrase.Backpack.streng_item);
        SetPageCaseAndClickBtn(eItemType.Resource, ePack.Click_IntoResourceItem, eGameText.UIPhrase.Backpack.meteral_item);

        SetPageCaseAndClickBtn(eItemType.GemStone, ePack.Click_IntoGemStone, eGameText.UIPhrase.Backpack.gemstone);

        SetPageCaseAndClickBtn(eItemType.ComposeBook, ePack.Click_IntoComposeBook, eGameText.UIPhrase.Backpack.compose_book);
        SetPageCaseAndClickBtn(eItemType.EqOrRoleShred, ePack.Click_IntoEqOrRoleShred, eGameText.UIPhrase.Backpack.shred, "02_01");

        m_lastClickPackPageBtn.OnState();

        Layout(ePack.Click_IntoGemStone).SetActive(false);
    }

    /// <summary>
    /// Builds the LableBtn for a page and writes its localized name on the label. A click calls
    /// OnClick_SwitchPage with that LableBtn.
    /// </summary>
    LableBtn SetPageCaseAndClickBtn(eItemType ieItemType, ePack iePack, object ieGameTxt, string iInputId = "-1")
    {
        GameObject aGObj = Layout(iePack);

        LableBtn aLableBtn = CreateLableBtn(ieItemType, aGObj, ieGameTxt);
        aLableBtn.SetLableTxt(aLableBtn.Name);

        SetClickBtn<LableBtn>(aGObj, aLableBtn, OnClick_SwitchPage, iInputId);
        return aLableBtn;
    }

    /// <summary>
    /// The component is created with the default id "-1"; the caller's input id is passed through
    /// SetBtnClick_CallWithCustomObj instead.
    /// </summary>
    void SetClickBtn<T>(GameObject iBtnGo, T iData, Action<bool,T> iClickAction, string iInputId)
    {
        AddComponentToClickBtn(iBtnGo, "-1").SetBtnClick_CallWithCustomObj<T>(iData, iClickAction, iInputId);
    }

    void SetClickBtn(GameObject iBtnGo, Action iClickAction, string iInputId = "-1")
    {
        AddComponentToClickBtn(iBtnGo, iInputId).OnBtnClickCall = iClickAction;
    }

    /// <summary>
    /// Each call adds a new BtnClickEvent to the button, and writes InputID only when the
    /// component's current id differs from the given one.
    /// </summary>
    BtnClickEvent AddComponentToClickBtn(GameObject iBtnGo, string iInputId)
    {
        BtnClickEvent aResult = iBtnGo.AddComponent<BtnClickEvent>();

        if (!aResult.InputID.Equals(iInputId))
        {
            aResult.InputID = iInputId;
        }

        return aResult;
    }


    void OnClick_LeaveBackpack()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    /// <summary>
    /// Runs in two steps. First, if batch mode is open, it leaves it and loads the clicked page's
    /// items. Then, if the clicked button differs from the lit one, it moves the lit state, reloads
    /// for the new type, and shows the batch button only on a shred page with at least one item.
    /// </summary>
    void OnClick_SwitchPage(bool iBtnStatus, LableBtn iLableBtn)
    {
        PlaySE("03_SwitchPage");

        iLableBtn.OnState();
        // The old reviewed cell loses its highlight before the list may be replaced.
        OffStateCurrentItmeElmt();

        if (m_isBatchSellstate)
        {
            OnSetting_BatchSellReturn();
            ClearItemInfo();
            ItemPageChange(iLableBtn.eItemType);
        }
        if(m_lastClickPackPageBtn != iLableBtn)
        {
            m_lastClickPackPageBtn.OffState();
            m_lastClickPackPageBtn = iLableBtn;

            if (!m_isBatchSellstate)
            {
                ClearItemInfo();
                ReflashItemScroll();
            }

            // totalCount here reflects the list just loaded for the clicked page.
            if (m_scroll_Pack.totalCount > 0 && iLableBtn.eItemType == eItemType.EqOrRoleShred)
            {
                Layout(ePack.Click_IntoBatch).SetActive(true);
            }
            else
            {
                Layout(ePack.Click_IntoBatch).SetActive(false);
            }

        }

    }

    /// <summary>
    /// Fetches one page type's items from ItemModule, sorting the function, compose-book and shred
    /// pages, then stores them as the scroll list and rebuilds the scroll. The gem-stone page
    /// always gets an empty list. An empty list shows the "don't own" tip with the lit page
    /// button's name.
    /// </summary>
    void ItemPageChange(eItemType iType)
    {
        List<Item> aItemList = new List<Item>();

        switch (iType)
        {
            #region FuncItem
            case eItemType.Function:
                aItemList = m_itemModule.GetItems(eItemUseType.open, eItemUseType.use, eItemUseType.SelectedSelf);
                m_itemModule.SortOpenItem(aItemList);
                break;
            #endregion

            #region Improve
            case eItemType.Improve:
                aItemList = m_itemModule.GetItems(eItemUseType.expbooks);
                break;
            #endregion

            #region Resource
            case eItemType.Resource:
                aItemList = m_itemModule.GetItems(eItemUseType.Meterial);
                break;
            #endregion

            case eItemType.ComposeBook:
                aItemList = m_itemModule.GetItems(eItemUseType.composebooks);
                m_itemModule.SortComposebooks(aItemList);
                break;

            case eItemType.EqOrRoleShred:
                aItemList = m_itemModule.GetItems(eItemUseType.pieces, eItemUseType.rolePieces);
                m_itemModule.SortEquipAndRoleShred(aItemList);
                break;
            case eItemType.GemStone:
                aItemList = new List<Item>();
             break;
        }

        // Replaces the scroll list; the previous list's items keep whatever state they had.
        m_list_ItemsOnScroll = aItemList; 

        Layout(ePack.Txt_Tip_No_Item).SetActive(m_list_ItemsOnScroll.Count < 1);

        if(Layout(ePack.Txt_Tip_No_Item).activeSelf)
        {
            Layout(ePack.Txt_Tip_No_Item).SetText(eGameText.UIPhrase.Global.format_dont_own, m_lastClickPackPageBtn.Name);
        }

        OnScrollRefill();
    }

    /// <summary>
    /// ClearCells drops the current cells, then totalCount is set from the list before RefillCells.
    /// This order keeps every cell index within m_list_ItemsOnScroll.
    /// </summary>
    void OnScrollRefill()
    {
        m_scroll_Pack.ClearCells();
        m_scroll_Pack.totalCount = m_list_ItemsOnScroll.Count;
        m_scroll_Pack.RefillCells();
    }


    /// <summary>
    /// Enters batch-sell mode. It deselects the reviewed cell, swaps to the batch group (which
    /// zeroes the counters and disables confirm), unlights the page button and empties the
    /// right-hand panel in batch mode. The scroll then lists every sellable item from ItemModule
    /// instead of the page's items.
    /// </summary>
    void OnClick_IntoBatchSell()
    {
        PlaySE("01_ClickInto");

        m_isBatchSellstate = true;

        OffStateCurrentItmeElmt();

        MultiStateChange();

        m_lastClickPackPageBtn.OffState();

        m_rightHandLayout.OnSettingIntoBatchItem();

        m_list_ItemsOnScroll = m_itemModule.GetCanSellItems();

        OnScrollRefill();
    }


    /// <summary>
    /// Cancel button: leaves batch mode and reloads the page that was lit before.
    /// </summary>
    void OnClick_BatchSellReturn()
    {
        PlaySE("02_ClickBack");

        OnSetting_BatchSellReturn();
        ReflashItemScroll();
    }

    /// <summary>
    /// Clears batch state without reloading the list, so callers reload afterwards. RevertState
    /// runs on every listed item before the batch list is emptied and the panel leaves batch mode.
    /// </summary>
    void OnSetting_BatchSellReturn()
    {
        m_isBatchSellstate = false;

        OnRevertItemStateAtScroll();

        m_list_batchSellItem.Clear();
        m_rightHandLayout.OnUpdate_BatchItemReturn();
        MultiStateChange();
    }

    void OnRevertItemStateAtScroll()
    {
        foreach(var aItem in m_list_ItemsOnScroll)
        {
            aItem.RevertState();
        }
    }

    /// <summary>
    /// Confirm button: sells the whole batch list in one request.
    /// </summary>
    void OnClick_ConfirmBatchSell()
    {
        PlaySE("01_ClickInto");
        RequestBatchSell();
    }


    #region OnOffState
    /// <summary>
    /// The off_strong_img overlay marks the confirm button as disabled. OffState shows the overlay
    /// and OnState hides it.
    /// </summary>
    void OffState_ConfirmBatch()
    {
        GetGO(Layout(ePack.Click_ConfirmBatch).transform, "off_strong_img").SetActive(true);
    }

    void OnState_ConfirmBatch()
    {
        GetGO(Layout(ePack.Click_ConfirmBatch).transform, "off_strong_img").SetActive(false);
    }

    /// <summary>
    /// Shows exactly one of the general and batch groups. Entering batch mode also refreshes the
    /// counters and disables confirm until something is chosen.
    /// </summary>
    void MultiStateChange()
    {
        Layout(ePack.Group_GeneralState).SetActive(!m_isBatchSellstate);
        Layout(ePack.Group_IntoBatchSell).SetActive(m_isBatchSellstate);

        if(m_isBatchSellstate)
        {
            UpdateBatchSellInfoText();
            OffState_ConfirmBatch();
        }
    }
    #endregion

    /// <summary>
    /// Recomputes the batch counters from the list: the number of listed items and the sum of each
    /// item's BatchSellGainMoney. Example: two items worth 30 and 45 show "2" and "75".
    /// </summary>
    void UpdateBatchSellInfoText()
    {

        int aMoneyCount = 0;

        foreach (var aItem in m_list_batchSellItem)
        {
            aMoneyCount += aItem.BatchSellGainMoney();
        }

        m_amountDisplay[(int)eAmountDisplay.ChooseCount].SetText(m_list_batchSellItem.Count.ToString());
        m_amountDisplay[(int)eAmountDisplay.GainMoney].SetText(aMoneyCount.ToString());
    }

    /// <summary>
    /// Empties the right-hand panel, which also sets its reviewed item to null.
    /// </summary>
    void ClearItemInfo()
    {
        m_rightHandLayout.OnEmptyState();
    }

    #region ItemSale
    void OnRequest_ComposeComposeBook(ItemComposeBookData iMixBook)
    {
    }

    /// <summary>
    /// Sends the compose request only when the fragment data's ErrorId equals
    /// RPS_Const.NullDataOnSetting; other data does nothing. On success the shred red dot is
    /// refreshed. If the fragment ran out, the item is reverted, the page reloaded and the panel
    /// emptied; otherwise the cell count and the combine panel are updated.
    /// </summary>
    void OnRequest_ComposeEquipFragment(EquipFragmentData iFragment)
    {
        if (iFragment.ErrorId.Equals(RPS_Const.NullDataOnSetting))
        {
            m_roleNetModule.Request_ComposeEquipFragment(iFragment.itemID, () =>
            {
                OnUpdateRedDot_Shred();

                Item aItem = m_itemModule.GetItem(iFragment.itemID);

                if (aItem.amount == 0)
                {
                    aItem.RevertState();
                    ReflashItemScroll();
                    ClearItemInfo();
                    UpdateBPOwnNum();
                }
                else
                {
                    OnUpdate_OnSelectedItemElmtCount();
                    m_rightHandLayout.OnUpdate_CombineEquip();
                }
            });
        }
    }
    #endregion
    /// <summary>
    /// True when the player's energy is at or above RPS_Const.ENERGYMAXVALUE.
    /// </summary>
    bool IsNowPlayerEnergyOverThanSettings()
    {
        return PlayerModule.Ins.energy.amount >= RPS_Const.ENERGYMAXVALUE;
    }
    /// <summary>
    /// For a stack larger than one, opens the global amount dialog and returns true; the amount
    /// chosen there goes to ReqUseItem_orCheckSelectedSelfDialogue. A single item returns false, so
    /// the caller uses it directly.
    /// </summary>
    bool IsShowUseManyItemDialogue(Item iItem)
    {
        if (iItem.amount > 1)
        {
            GlobalUIModule.Ins.ShowUseManyItemDialogue(iItem, ReqUseItem_orCheckSelectedSelfDialogue);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Select boxes open the picker UI for the chosen amount. Other items pass the energy check
    /// first and then send the use request.
    /// </summary>
    void ReqUseItem_orCheckSelectedSelfDialogue(Item iItem,int iAmount)
    {
        if(iItem.IsSelectedSelfBox())
        {
            ShowUseSelectedSelfItemBoxDialogue(iItem, iAmount);
        }
        else
        {
            
            checkOverEnergy(iItem, iAmount, () =>
            {
                ReqUseItem(iItem,iAmount);
            });
        }
    }

    /// <summary>
    /// Only cure potions are checked. The gain is the item's ItemEffectValueData value times the
    /// amount, e.g. 20 × 3 = 60, and VipModule decides whether and when iCallBack runs. Other items
    /// run iCallBack at once.
    /// </summary>
    void checkOverEnergy(Item iItem,int iAmount,Action iCallBack)
    {
        if (m_itemModule.IsCurePotion(iItem))
        {
            int aGainValue = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemEffectValueData>(ExcelEnum.ItemEffectValueData.itemID, iItem.itemID).value;

            VipModule.Ins.CheckAndSetEnergyOverMessage(aGainValue * iAmount, eEnergyMessageType.Use, iCallBack);
        }
        else
        {
            iCallBack();
        }
    }

    /// <summary>
    /// OnLoading in the use flow is paired with OffLoading in a later callback: after the picker is
    /// created, or once the success path has checked for new roles.
    /// </summary>
    void OnLoading()
    {
        LoadingViewModule.Ins.Loading(true);
    }

    void OffLoading()
    {
        LoadingViewModule.Ins.Loading(false);
    }

    /// <summary>
    /// Shows loading while the picker UI is created on the stack, then fills the picker with the
    /// box and amount. The picker's confirm passes the chosen icon and amount to
    /// ReqUseSelectedTypeItemBox.
    /// </summary>
    void ShowUseSelectedSelfItemBoxDialogue(Item iSelectBox,int iAmount)
    {
        OnLoading();

        UIPrefabCreatorModule.Ins.CreateUI_OnStack<Global_MainUI_Activity_Store>("Global_MainUI_Activity_Store", (iMainUI) =>
        {
            iMainUI.SetUIContent(iSelectBox, iAmount, (iIconBas, iOpenAmount) =>
            {
                ReqUseSelectedTypeItemBox(iSelectBox, iIconBas, iOpenAmount);
            });

            OffLoading();
        });
    }

    /// <summary>
    /// A full bag blocks any use and shows a hint. Otherwise stacks go through the amount dialog
    /// and single items are used with amount 1.
    /// </summary>
    void OnClick_Use(Item iItem)
    {
        PlaySE("01_ClickInto");
        if (m_itemModule.isItemBagFull())
        {
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_bag_full, GetGameText(eGameText.UIPhrase.Global.item)));
        }
        else if (!IsShowUseManyItemDialogue(iItem))
        {
            ReqUseItem_orCheckSelectedSelfDialogue(iItem,1);
        }
    }

    /// <summary>
    /// Reads the chosen reward's ID from whichever icon type was picked: item, equipment or role.
    /// Any other icon leaves the ID at 0. m_getObj is replaced only when the request succeeds, and
    /// then the shared success path runs.
    /// </summary>
    void ReqUseSelectedTypeItemBox(Item iUseSelectBox,IconBase iIcon,int iOpenAmount)
    {
        OnLoading();

        int aSelectedItemID = 0;

        if(iIcon is ItemIcon)
        {
            aSelectedItemID = (iIcon as ItemIcon).GetItemID();
        }
        else if(iIcon is EquipIcon)
        {
            aSelectedItemID = (iIcon as EquipIcon).GetEquipData().equipID;
        }
        else if(iIcon is RoleMainIcon)
        {
            aSelectedItemID = (iIcon as RoleMainIcon).GetRoleMainData().RoleMainID;
        }

        UseSelectBoxGetObj aGetObj = new UseSelectBoxGetObj(aSelectedItemID);

        aGetObj.UseItem = iUseSelectBox;

        m_roleNetModule.RequestUseSelectedBox(aGetObj, iOpenAmount, () =>
        {
            m_getObj = aGetObj;
            UseItemSuccessAction();
        });
    }

    /// <summary>
    /// A new result object is created before each request, so the success handler reads this use's
    /// item and rewards.
    /// </summary>
    void ReqUseItem(Item iItem,int iUseAmount = 1)
    {
        OnLoading();

        m_getObj = new UseItemGetObj();
        m_getObj.UseItem = iItem;
        m_roleNetModule.RequestUseItem(m_getObj, iUseAmount, UseItemSuccessAction);
    }


    /// <summary>
    /// If the item is used up, it refreshes the function page's red dot for openable items, reverts
    /// the item, empties the panel, and reloads the page and owned count. Otherwise only the panel
    /// and the reviewed cell's count change. New roles are checked last; loading ends either right
    /// away or once the first role is created.
    /// </summary>
    void UseItemSuccessAction()
    {
        if (m_getObj.UseItem.amount == 0)
        {
            if (m_getObj.UseItem.IsCanOpen())
            {
                OnUpdateRedDot_FuncItem();
            }

            m_getObj.UseItem.RevertState();
            ClearItemInfo();
            ReflashItemScroll();
            UpdateBPOwnNum();
        }
        else
        {
            m_rightHandLayout.OnUpdate_UseItem();
            OnUpdate_OnSelectedItemElmtCount();
        }

        CheckIsGetNewRole(OffLoading);
    }

    /// <summary>
    /// Writes the next role to show into the ref argument, null when there is none, and reports
    /// whether there is one.
    /// </summary>
    bool IsExistNewRole(ref RoleMain iRef_Role)
    {
        iRef_Role = GetNewRoleToDisplay();

        return iRef_Role != null;
    }

    void ClearUnknowbox()
    {
        m_getObj.UnknowBox.ClearNeedDisplayRole();
    }

    /// <summary>
    /// Takes the next new role from the result. A role with the same role info as the one already
    /// on show is skipped by asking again. Returns once GetNewRole gives null or a different role.
    /// </summary>
    RoleMain GetNewRoleToDisplay()
    {
        RoleMain aResult = m_getObj.UnknowBox.GetNewRole();

        if (aResult != null)
        {
            if (m_displayRole == null 
                || !aResult.IsSameRoleInfo(m_displayRole.RoleInfoID))
            {
                return aResult;
            }
            else
            {
                return GetNewRoleToDisplay();
            }
        }

        return null;
    }

    /// <summary>
    /// The congratulation frame gets the merged rewards and the highlight list, and
    /// Check_FiveStarDialog runs after it closes. The new-destiny dialog opens as well when this
    /// use brought a new role.
    /// </summary>
    void OnDisplayCongratulationUI()
    {
        DialogueUI.CongratulationGetSomeThing_Frame(m_getObj.UnknowBox.ToMergeGetObj(), false, ()=>Check_FiveStarDialog(), m_getObj.UnknowBox.ToItemHighLigthList());

        if (m_isGetNewRole)
        {//打開
            DialogueUI.ShowNewDestiny();
        }
    }

    /// <summary>
    /// The used item is compared with the ID from RPS_ProjectSettings.isFiveStarItemBox(). For that
    /// box the five-star dialog check runs first and then calls NextStep.
    /// </summary>
    void Check_FiveStarDialog()
    {
        if(m_getObj.UseItem.itemID == RPS_ProjectSettings.isFiveStarItemBox())
        {
            RPSUtility.Logic.Check_FiveStarDialogByItemBox(NextStep);
        }
        else
        {
            NextStep();
        }
    }

    /// <summary>
    /// Reopens the amount dialog if the used item still has more than one left; otherwise nothing
    /// more happens.
    /// </summary>
    void NextStep()
    {
        IsShowUseManyItemDialogue(m_getObj.UseItem);
    }

    /// <summary>
    /// With a new role, broadcasts are paused, an existing role view is shown again, and the role
    /// is displayed; iOverAction runs once the role is created. Without one, iOverAction runs and
    /// the congratulation frame opens straight away.
    /// </summary>
    void CheckIsGetNewRole(Action iOverAction)
    {
        m_isGetNewRole = false;
        if (IsExistNewRole(ref m_displayRole))
        {
            m_isGetNewRole = true;

            BroadcastResNetWorkModule.Ins.IsShowBroadcast = false;

            OnActiveNewRoleGO();
            ShowNewRoleDisplay(iOverAction);
        }
        else
        {
            iOverAction();
            OnDisplayCongratulationUI();
        }
    }

    /// <summary>
    /// Converts the view reference to bool, so it is false until the role view has been created.
    /// </summary>
    bool IsHaveBeenDisplayRole()
    {
        return m_showRoleUIView;
    }

    /// <summary>
    /// The first call builds the background prefab and hides the backpack. It then creates the role
    /// view, roots its 3D model under the background's Role_Root, and wires screen tap and skip.
    /// Later calls reuse the view. iCreateOverAction runs after the role is created; taps that move
    /// to the next role pass none.
    /// </summary>
    void ShowNewRoleDisplay(Action iCreateOverAction = null)
    {


        if (IsHaveBeenDisplayRole())
        {
            m_showRoleUIView.CreateRole_AndPlayVictory(m_displayRole,iCreateOverAction);
        }
        else
        {
            UIPrefabCreatorModule.Ins.CreateSimplePrefab("Goddess_GetChar", (iUIViewGobj) => 
            {
                m_backgroundGO = iUIViewGobj;

                OnUIDisable();

                UIPrefabCreatorModule.Ins.CreateUI_NoneStack<RoleShow_UIView>("Gacha", (iRoleShowUI) =>
                {
                    m_showRoleUIView = iRoleShowUI; 

                    m_showRoleUIView.SetRootGo_for3DModle(GetGO(m_backgroundGO.transform, "Role_Root"));

                    m_showRoleUIView.SetClickEvent_Screen(OnClickEvent_DisplayNextNewRole);
                    m_showRoleUIView.SetClickEvent_Skip(OnClickEvent_Skip);

                    m_showRoleUIView.CreateRole_AndPlayVictory(m_displayRole, iCreateOverAction);
                    
                });
            },false);
        }

        
    }

    /// <summary>
    /// Hides the background and view, and destroys the first child under Role_Root if there is one.
    /// </summary>
    void OnDisableDisplayNewRoleGO()
    {
        m_backgroundGO.SetActive(false);

        m_showRoleUIView.OnDisableUI();

        if (GetGO(m_backgroundGO.transform, "Role_Root").transform.childCount > 0)
        {
            Destroy(GetGO(m_backgroundGO.transform, "Role_Root").transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// If the role view already exists, it is shown again and the backpack hidden. On the first
    /// role, ShowNewRoleDisplay does this itself.
    /// </summary>
    void OnActiveNewRoleGO()
    {
        if(IsHaveBeenDisplayRole())
        {
            m_backgroundGO.SetActive(true);

            OnUIDisable();
        }
    }
    /// <summary>
    /// Called on close; destroys the role view and background only if they were created.
    /// </summary>
    void OnDestroyDisplayNewRoleGO()
    {
        if (IsHaveBeenDisplayRole())
        {
            m_showRoleUIView.OnDirectlyCloseThisUI();
            Destroy(m_backgroundGO);
        }
    }

    /// <summary>
    /// Screen tap in the role view shows the next new role if there is one. Otherwise it closes the
    /// role display, shows the backpack again, resumes broadcasts, reopens the currency info and
    /// shows the congratulation frame.
    /// </summary>
    void OnClickEvent_DisplayNextNewRole()
    {
        if (IsExistNewRole(ref m_displayRole))
        {
            ShowNewRoleDisplay();
        }
        else
        {
            OnDisableDisplayNewRoleGO();
            OnUIActive();

            BroadcastResNetWorkModule.Ins.IsShowBroadcast = true;
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OpenCurrencyInfo);

            OnDisplayCongratulationUI();
        }
    }

    /// <summary>
    /// Skip clears the roles still waiting for display in the result, then runs the same step as a
    /// screen tap.
    /// </summary>
    void OnClickEvent_Skip()
    {
        ClearUnknowbox();
        OnClickEvent_DisplayNextNewRole();
    }

    /// <summary>
    /// iAmount is the panel's sell counter, carried to SellItem through the item's BatchSellAmount.
    /// After success, if some of the stack remains, that field is reset and the cell and panel
    /// refreshed; an emptied stack is reverted and the page reloaded. A zero amount only shows a
    /// hint.
    /// </summary>
    void OnClick_SellSingleItem(Item iItem,int iAmount)
    {
        PlaySE("01_ClickInto");
        if (iAmount > 0)
        {
            iItem.BatchSellAmount = iAmount;
            m_roleNetModule.SellItem(new List<Item>() { iItem }, () =>
            {
                if (iItem.amount > 0)
                {
                    iItem.BatchSellAmount = 0;

                    OnUpdate_OnSelectedItemElmtCount();
                    m_rightHandLayout.OnUpdate_SingleSell();
                }
                else
                {
                    iItem.RevertState();
                    ClearItemInfo();
                    ReflashItemScroll();
                    UpdateBPOwnNum();
                }

            });
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.HintTip.tip_at_least_sell_one);
        }

    }

    /// <summary>
    /// Sells every chosen item in one request. On success each is reverted and those now at 0 are
    /// removed from the scroll list. Then the batch list empties, the counters drop to 0 and the
    /// scroll is rebuilt, while batch mode stays open.
    /// </summary>
    void RequestBatchSell()
    {
        if (m_list_batchSellItem.Count == 0)
        {
            HintViewMessge(GetGameText(eGameText.DialogSentence.message_no_item_sale));
        }
        else
        {
            m_roleNetModule.SellItem(m_list_batchSellItem, () =>
            {
                foreach (var aItem in m_list_batchSellItem)
                {
                    aItem.RevertState();

                    if(aItem.amount == 0)
                    {
                        m_list_ItemsOnScroll.Remove(aItem);
                    }
                }

                m_list_batchSellItem.Clear();
                ClearItemInfo();
                UpdateBatchSellInfoText();
                OnScrollRefill();

                OffState_ConfirmBatch();
            });
        }
    }


    /// <summary>
    /// Reloads the scroll for the page button that is currently lit.
    /// </summary>
    void ReflashItemScroll()
    {
        ItemPageChange(m_lastClickPackPageBtn.eItemType);
    }

    #region LableBtn
    /// <summary>
    /// Pairs a page button's on/off visuals with the item type and localized name that page shows.
    /// </summary>
    class LableBtn
    {
        public LableBtn(OnOffBtnLayout iPageBtn)
        {
            m_pageBtn = iPageBtn;
        }

        public eItemType eItemType;
        OnOffBtnLayout m_pageBtn;
        public string Name;

        public void OnState()
        {
            m_pageBtn.OnState();
        }

        public void OffState()
        {
            m_pageBtn.OffState();
        }

        public void SetLableTxt(string iTxt)
        {
            m_pageBtn.SetLableTxt(iTxt);
        }
    }

    /// <summary>
    /// Name holds the localized text, used both on the label and in the no-item tip.
    /// </summary>
    LableBtn CreateLableBtn(eItemType ieItemType,GameObject iOnOffBtnGObj,object ieGameTxt)
    {
        return new LableBtn(CreateOnOffBtn(iOnOffBtnGObj))
        {
            eItemType = ieItemType,
            Name = GetGameText(ieGameTxt)
        };
    }

    /// <summary>
    /// Builds the on/off layout from the button's Check and ability_Text children.
    /// </summary>
    OnOffBtnLayout CreateOnOffBtn(GameObject iOnOffBtnGObj)
    {
        return new OnOffBtnLayout(GetGO(iOnOffBtnGObj.transform, "Check"), GetGO(iOnOffBtnGObj.transform, "ability_Text"));
    }
    #endregion



    /// <summary>
    /// Page types; ItemPageChange maps each one to the ItemModule use types it lists.
    /// </summary>
    enum eItemType
    {
        Function,
        Improve,
        Resource,
        GemStone,
        ComposeBook,
        EqOrRoleShred,
    }
}
#region SubUIClass
public partial class Backpack_MainUI : MainUIBase
{
    #region RightHandLayout
    /// <summary>
    /// Right-hand detail panel for the reviewed item. OnSettingItemInfo shows its name, count, icon
    /// and description and picks the sell or non-sell layout, which then shows use, open, sell or
    /// combine buttons by use type. The +/- buttons keep m_sellAmount between 0 and the item's
    /// amount, and in batch mode each change is checked through the owner's callback. Combine
    /// buttons swap the general layout for Layout_CombineA or Layout_CombineB.
    /// </summary>
    public class RightHandLayoutController : SubUIBase
    {
        #region Enum
        /// <summary>
        /// Each member indexes m_ary_Layout_RightHandInfo and must stay in the order of the names
        /// in Awake.
        /// </summary>
        enum eLayout
        {
            Root_ReviewItemIcon,
            Group_ItemAmoutInfo,
            Txt_ItemName,
            Txt_TotalAmount,
            Txt_Own,
            Click_GetItemWay,
            Txt_GetItemWay,

            Group_Use_orCombine,
            Group_SellLayout,
            Txt_ItemExplain_Sell,
            Txt_SellMoney,
            Txt_SellGain,
            Txt_SellAmount,
            Click_Less,
            Click_Add,
            Click_Less10,
            Click_Add10,
            Click_LeftSell,
            Click_RightUse,
            Click_RightCombine,
            Click_MiddleSell,

            Group_NoneSellLayout,
            Txt_ItemExplain_NonSell,
            Click_MiddleUse,


            Group_GeneralLayout,
            Group_Combine_A,
            Group_Combine_B,
            Txt_LayoutTitle,
            Txt_PlzChooseItem,
            Txt_TitleDescribe_Sell,
            Txt_TitleSell,
            Txt_LeftSell,
            Txt_RightUse,
            Txt_RightCombine,
            Txt_MiddleSell,
            Txt_Less10,
            Txt_Add10,
            Txt_MiddleUse,
            Txt_TitleDescribe_NoneSell
        }

        #endregion

        GameObject[] m_ary_Layout_RightHandInfo;

        GameObject Layout(eLayout ieLayout)
        {
            return m_ary_Layout_RightHandInfo[(int)ieLayout];
        }

        /// <summary>
        /// Red-dot child of a panel button; assumes a child named Global_RedPoint.
        /// </summary>
        GameObject RedDotGobj(eLayout ieLayout)
        {
            return GetGO(Layout(ieLayout).transform, "Global_RedPoint");
        }



        ItemModule m_itemModule;


        Layout_CombineA m_combineA;
        Layout_CombineB m_combineB;

        /// <summary>
        /// Cached result of ItemModule.IsRedDotFor for the reviewed item. SetRedDotState has to run
        /// before OnRedDotUpdate_Combine reads it.
        /// </summary>
        bool m_isShowRedDot;

        /// <summary>
        /// Units of the reviewed item chosen for sale, kept between 0 and the item's amount by the
        /// +/- handlers.
        /// </summary>
        int m_sellAmount;
        /// <summary>
        /// Divisor for the ±10% buttons, and the number shown on their labels.
        /// </summary>
        int m_cst_quota = 10;
        Item m_reviewItem;

        /// <summary>
        /// True while the owner is in batch-sell mode. Sell amounts then go to the item's
        /// BatchSellAmount and the owner's check instead of a direct sale.
        /// </summary>
        bool m_isBatchItem;
        /// <summary>
        /// The owner's batch check; it returns false when the amount must go back to 0.
        /// </summary>
        Func<int, bool> m_onCheckBatchAmountFunc;

        #region UnituFunc
        void Awake()
        {
            // Names are in eLayout order, so the nth name fills index n.
            m_ary_Layout_RightHandInfo = GetGOs("Itemicon_root",
                                                "StrenInfo",
                                                "ItemName_Text",
                                                "NumTotal_Text",
                                                "Own_Text",
                                                "get_Button",
                                                "get_Text",

                                                "SellGroup_Use_Combine",
                                                "Sell",
                                                "TipTex_Sell",
                                                "sellMoney_Text",
                                                "getlNum_Text",
                                                "sellAmount_Text",
                                                "Less_Btn",
                                                "Add_Btn",
                                                "Less10_Btn",
                                                "Add10_Btn",
                                                "sellLeft_Btn",
                                                "useRight_Btn",
                                                "combine_Btn",
                                                "sellMide_Btn",
                                                "Use",
                                                "TipTex_NonSell",
                                                "UseMide_Btn",

                                                "Group_Sell_NonSell",
                                                "Combine1",
                                                "Combine2",
                                                "titleStrengthen_Text",
                                                "empty_text",

                                                "titleDescribe_Text",
                                                "titleSell_Text",
                                                "sellLeft_Text",
                                                "useRight_Text",
                                                "combine_Text",
                                                "sellMide_Text",
                                                "Less10_Text",
                                                "Add10_Text",
                                                "UseMide_Text",
                                                "info_Text");

            // The review root gets the icon cache that OnSettingMainItemIcon fills.
            m_ary_Layout_RightHandInfo[(int)eLayout.Root_ReviewItemIcon].AddComponent<CacheItemIcon_SubUI>();

            m_itemModule = ItemModule.Ins;

            // The combine panels are created in Awake so the owner can wire their confirm buttons
            // from its Start.
            m_combineA = Layout(eLayout.Group_Combine_A).AddComponent<Layout_CombineA>();
            m_combineB = Layout(eLayout.Group_Combine_B).AddComponent<Layout_CombineB>();

            // Starts empty, so the "choose an item" prompt shows before any click.
            OnEmptyState();
        }

        void Start()
        {
            OnSettingInitial();
        }
        #endregion

        #region OnSettingFunc
        /// <summary>
        /// Hides the get-way button, wires the four amount buttons and the combine button, and
        /// writes the fixed labels. The labels of the 10% buttons take m_cst_quota as their number.
        /// </summary>
        void OnSettingInitial()
        {

            CloseGameObj(eLayout.Click_GetItemWay);

            SetClickBtnComponent(eLayout.Click_GetItemWay, OnClick_GetItemWay);

            SetClickBtnComponent(eLayout.Click_RightCombine, OnClick_IntoCombine, "02_02");

            SetClickBtnComponent(eLayout.Click_Add, OnClick_Add);
            SetClickBtnComponent(eLayout.Click_Add10, OnClick_Add_TenPercent);
            SetClickBtnComponent(eLayout.Click_Less, OnClick_Minus);
            SetClickBtnComponent(eLayout.Click_Less10, OnClick_Minus_TenPercent);

            Layout(eLayout.Txt_TitleDescribe_NoneSell).SetText(eGameText.UIPhrase.Backpack.item_describe);
            Layout(eLayout.Txt_TitleDescribe_Sell).SetText(eGameText.UIPhrase.Backpack.item_describe);
            Layout(eLayout.Txt_LayoutTitle).SetText(eGameText.UIPhrase.Backpack.item_info_title);

            Layout(eLayout.Txt_PlzChooseItem).SetText(eGameText.UIPhrase.Backpack.selectfromleft);
            Layout(eLayout.Txt_Own).SetText(eGameText.UIPhrase.Backpack.own);

            Layout(eLayout.Txt_TitleSell).SetText(eGameText.UIPhrase.Backpack.sell_amount);
            Layout(eLayout.Txt_SellGain).SetText(eGameText.UIPhrase.Backpack.sell_gain);

            Layout(eLayout.Txt_LeftSell).SetText(eGameText.UIPhrase.Backpack.sell);
            Layout(eLayout.Txt_MiddleSell).SetText(eGameText.UIPhrase.Backpack.sell);
            Layout(eLayout.Txt_RightCombine).SetText(eGameText.UIPhrase.Backpack.combinebook);

            Layout(eLayout.Txt_Add10).SetText(eGameText.UIPhrase.Global.format_plus_percent, m_cst_quota);
            Layout(eLayout.Txt_Less10).SetText(eGameText.UIPhrase.Global.format_minus_percent, m_cst_quota);
        }
        #endregion

        #region ItemCountMethod
        int GetReviewItemAmount()
        {
            return m_reviewItem.amount;
        }
        #endregion

        #region GetItemFunc

        /// <summary>
        /// Composebooks and pieces open a combine panel from the middle button instead of the use
        /// action.
        /// </summary>
        bool IsIntoCombineLayout()
        {
            return m_reviewItem.eUseType == eItemUseType.composebooks
                                || m_reviewItem.eUseType == eItemUseType.pieces;
        }
        #endregion

        #region ChangeInfoMethod
        bool IsZeroAmount()
        {
            return GetReviewItemAmount() == 0;
        }
        bool IsCanSellReviewItem()
        {
            return m_reviewItem.IsCanSell;
        }

        void SetRedDotState()
        {
            m_isShowRedDot = m_itemModule.IsRedDotFor(m_reviewItem);
        }
        #endregion

        #region GameObjSwitch
        #region SellBtnState
        /// <summary>
        /// Hides the disabled overlay on both sell buttons, touching each one only while it is
        /// showing.
        /// </summary>
        void OnCanSellState()
        {
            if (GetGO(Layout(eLayout.Click_LeftSell).transform, "off_use_img").activeSelf)
            {
                GetGO(Layout(eLayout.Click_LeftSell).transform, "off_use_img").SetActive(false);
            }

            if (GetGO(Layout(eLayout.Click_MiddleSell).transform, "off_use_img").activeSelf)
            {
                GetGO(Layout(eLayout.Click_MiddleSell).transform, "off_use_img").SetActive(false);
            }
        }

        /// <summary>
        /// Shows the disabled overlay on both sell buttons; used when the sell amount is 0 and on
        /// an empty panel.
        /// </summary>
        void OnCantSellState()
        {
            GetGO(Layout(eLayout.Click_LeftSell).transform, "off_use_img").SetActive(true);

            GetGO(Layout(eLayout.Click_MiddleSell).transform, "off_use_img").SetActive(true);
        }
        #endregion



        void CloseGameObj(params eLayout[] ieLayout)
        {
            foreach (var aLayout in ieLayout)
            {
                Layout(aLayout).SetActive(false);
            }
        }

        void OpenGameObj(params eLayout[] ieLayout)
        {
            foreach (var aLayout in ieLayout)
            {
                Layout(aLayout).SetActive(true);
            }
        }

        void OpenRedDot(eLayout ieLayout)
        {
            RedDotGobj(ieLayout).SetActive(true);
        }

        void CloseRedDot(eLayout ieLayout)
        {
            RedDotGobj(ieLayout).SetActive(false);
        }

        /// <summary>
        /// Sellable items show their combine action on the right combine button, and others on the
        /// middle use button. The red dot follows whichever button that layout uses.
        /// </summary>
        void OnRedDotUpdate_Combine()
        {
            eLayout aCombineBtnLayout = IsCanSellReviewItem() ? eLayout.Click_RightCombine : eLayout.Click_MiddleUse;

            if (m_isShowRedDot)
            {
                OpenRedDot(aCombineBtnLayout);
            }
            else
            {
                CloseRedDot(aCombineBtnLayout);
            }
        }

        #endregion

        /// <summary>
        /// Adds a click component. The input id is written only when a value other than "-1" is
        /// given.
        /// </summary>
        void SetClickBtnComponent(eLayout ieLayout, Action iClickAction,string iInputId = "-1")
        {
            BtnClickEvent aClickBtn = Layout(ieLayout).AddComponent<BtnClickEvent>();
            aClickBtn.OnBtnClickCall = iClickAction;

            if(!iInputId.Equals("-1"))
            {
                aClickBtn.InputID = iInputId;
            }
        }

        /// <summary>
        /// The money shown is the sell count times the item's soldPrice, e.g. 4 × 25 = 100.
        /// </summary>
        void OnUpdateSellMoneyAndSellAmount()
        {
            Layout(eLayout.Txt_SellAmount).SetText(m_sellAmount.ToString());
            Layout(eLayout.Txt_SellMoney).SetText((m_sellAmount * m_reviewItem.ItemDataSetting.soldPrice).ToString());
        }

        /// <summary>
        /// The icon callback does nothing; the root only has to show the item.
        /// </summary>
        void OnSettingMainItemIcon()
        {
            Layout(eLayout.Root_ReviewItemIcon).GetComponent<CacheItemIcon_SubUI>().SetItem(m_reviewItem, (iItemIcon) =>
            {
            });
        }

        /// <summary>
        /// IsCanSell chooses between the sell and non-sell layouts. In the sell layout the count
        /// starts at the item's BatchSellAmount in batch mode, so a chosen item shows its chosen
        /// units again, and at 0 otherwise. Action buttons are rearranged only outside batch mode,
        /// since entering batch mode already hid them. The use type then picks which action button,
        /// label and red dot appear.
        /// </summary>
        void OnSettingItemType()
        {
            eItemUseType aType = m_reviewItem.eUseType;
            string aItemDescrptinoTxt = RPSUtility.Logic.GetItemDescription(m_reviewItem);

            if (m_reviewItem.IsCanSell)
            {
                CloseGameObj(eLayout.Group_NoneSellLayout);
                OpenGameObj(eLayout.Group_SellLayout);

                Layout(eLayout.Txt_ItemExplain_Sell).SetText(aItemDescrptinoTxt);

                m_sellAmount = m_isBatchItem ? m_reviewItem.BatchSellAmount : 0;

                OnUpdateSellMoneyAndSellAmount();

                if (!m_isBatchItem)
                {

                    switch (aType)
                    {
                        // Types without an action keep only the middle sell button.
                        case eItemUseType.normal:
                        case eItemUseType.expbooks:
                        case eItemUseType.rolePieces:
                            CloseGameObj(eLayout.Group_Use_orCombine);
                            OpenGameObj(eLayout.Click_MiddleSell);
                            break;
                        case eItemUseType.use:
                            CloseGameObj(eLayout.Click_MiddleSell, eLayout.Click_RightCombine);
                            OpenGameObj(eLayout.Click_RightUse, eLayout.Group_Use_orCombine);
                            CloseRedDot(eLayout.Click_RightUse);
                            Layout(eLayout.Txt_RightUse).SetText(eGameText.UIPhrase.Backpack.use);
                            break;
                        // Openable items and select boxes get the right button, labelled open,
                        // with its red dot on.
                        case eItemUseType.open:
                        case eItemUseType.SelectedSelf:
                            CloseGameObj(eLayout.Click_MiddleSell, eLayout.Click_RightCombine);
                            OpenGameObj(eLayout.Click_RightUse, eLayout.Group_Use_orCombine);
                            OpenRedDot(eLayout.Click_RightUse);
                            Layout(eLayout.Txt_RightUse).SetText(eGameText.UIPhrase.Backpack.open);
                            break;
                        case eItemUseType.pieces:
                            CloseGameObj(eLayout.Click_MiddleSell, eLayout.Click_RightUse);
                            OpenGameObj(eLayout.Click_RightCombine, eLayout.Group_Use_orCombine);
                            OnRedDotUpdate_Combine();
                            Layout(eLayout.Txt_RightCombine).SetText(eGameText.UIPhrase.Backpack.combine_equip);
                            break;
                        case eItemUseType.composebooks:
                            CloseGameObj(eLayout.Click_MiddleSell, eLayout.Click_RightUse);
                            OpenGameObj(eLayout.Click_RightCombine, eLayout.Group_Use_orCombine);
                            OnRedDotUpdate_Combine();
                            Layout(eLayout.Txt_RightCombine).SetText(eGameText.UIPhrase.Backpack.combinebook);
                            break;
                    }
                }
            }
            else
            {
                // Non-sellable items use the middle button alone for their action, and it is
                // hidden for types that have none.
                CloseGameObj(eLayout.Group_SellLayout);
                OpenGameObj(eLayout.Group_NoneSellLayout, eLayout.Txt_ItemExplain_NonSell);
                CloseRedDot(eLayout.Click_MiddleUse);


                Layout(eLayout.Txt_ItemExplain_NonSell).SetText(aItemDescrptinoTxt);

                switch (aType)
                {
                    case eItemUseType.normal:
                    case eItemUseType.expbooks:
                    case eItemUseType.rolePieces:
                        CloseGameObj(eLayout.Click_MiddleUse);
                        break;
                    case eItemUseType.use:
                            OpenGameObj(eLayout.Click_MiddleUse);
                            Layout(eLayout.Txt_MiddleUse).SetText(eGameText.UIPhrase.Backpack.use);
                        break;
                    case eItemUseType.open:
                    case eItemUseType.SelectedSelf:
                            OpenGameObj(eLayout.Click_MiddleUse);
                            OpenRedDot(eLayout.Click_MiddleUse);
                            Layout(eLayout.Txt_MiddleUse).SetText(eGameText.UIPhrase.Backpack.open);
                        break;
                    case eItemUseType.pieces:
                            OpenGameObj(eLayout.Click_MiddleUse);
                            OnRedDotUpdate_Combine();
                            Layout(eLayout.Txt_MiddleUse).SetText(eGameText.UIPhrase.Backpack.combine_equip);
                        break;
                    case eItemUseType.composebooks:
                            OpenGameObj(eLayout.Click_MiddleUse);
                            OnRedDotUpdate_Combine();
                            Layout(eLayout.Txt_MiddleUse).SetText(eGameText.UIPhrase.Backpack.combinebook);
                        break;
                }

            }
        }
        #region UIClick
        void OnClick_GetItemWay()
        {
        }

        /// <summary>
        /// Replaces the general layout with the compose-book panel for composebooks and with the
        /// equipment-fragment panel for anything else.
        /// </summary>
        void OnClick_IntoCombine()
        {
            CloseGameObj(eLayout.Group_GeneralLayout);

            if (m_reviewItem.eUseType == eItemUseType.composebooks)
            {
                OpenGameObj(eLayout.Group_Combine_A);
                m_combineA.SetCombineBookItem(m_reviewItem);
            }
            else
            {
                OpenGameObj(eLayout.Group_Combine_B);
                m_combineB.SetSingleCombineItem(m_reviewItem);
            }
        }

        /// <summary>
        /// Adds one unit, capped at the stack size: with amount 3 and 3 already chosen, the count
        /// stays at 3.
        /// </summary>
        void OnClick_Add()
        {
            int aAmount = GetReviewItemAmount();

            if(++m_sellAmount > aAmount)
            {
                m_sellAmount = aAmount;
            }

            OnCanSellState();
            OnSellAmountChange();
        }

        /// <summary>
        /// The step is a tenth of the stack, rounded down, but at least 1: 57 gives 5 and 7 gives
        /// 1. The result is capped at the stack size.
        /// </summary>
        void OnClick_Add_TenPercent()
        {
            int aAmount = GetReviewItemAmount();

            int aDo10Percent = aAmount / m_cst_quota;

            if(aDo10Percent == 0)
            {
                aDo10Percent = 1;
            }

            m_sellAmount += aDo10Percent;

            if(m_sellAmount > aAmount)
            {
                m_sellAmount = aAmount;
            }

            OnCanSellState();
            OnSellAmountChange();
        }


        /// <summary>
        /// Removes one unit; reaching 0 disables the sell buttons.
        /// </summary>
        void OnClick_Minus()
        {
            if(--m_sellAmount <= 0)
            {
                m_sellAmount = 0;
                OnCantSellState();
            }

            OnSellAmountChange();
        }

        /// <summary>
        /// Uses the same step as the add button. Example: with 57 units and 3 chosen, 3 − 5 = −2 is
        /// clamped to 0 and selling is disabled.
        /// </summary>
        void OnClick_Minus_TenPercent()
        {
            int aAmount = GetReviewItemAmount();

            int aDo10Percent = aAmount / m_cst_quota;

            if (aDo10Percent == 0)
            {
                aDo10Percent = 1;
            }

            m_sellAmount -= aDo10Percent;

            if (m_sellAmount <= 0)
            {
                m_sellAmount = 0;
                OnCantSellState();
            }

            OnSellAmountChange(); 
        }
        #endregion


        void OnUpdateItemAmount()
        {
            Layout(eLayout.Txt_TotalAmount).SetText(m_reviewItem.amount.ToString());
        }




        /// <summary>
        /// Outside batch mode only the display changes. In batch mode the new count is first stored
        /// on the item and then checked by the owner. If the owner refuses, both the count and the
        /// item's BatchSellAmount go back to 0.
        /// </summary>
        void OnSellAmountChange()
        {
            //數量設定批次賣送設置
            if(m_isBatchItem)
            {
                m_reviewItem.BatchSellAmount = m_sellAmount;

                if(!m_onCheckBatchAmountFunc(m_sellAmount))
                {
                    m_sellAmount = 0;
                    m_reviewItem.BatchSellAmount = 0;
                }
            }

            OnUpdateSellMoneyAndSellAmount();
        }
        #region RightHandInfo_Method
        /// <summary>
        /// Clicking the item already under review does nothing, which keeps its current sell count.
        /// Otherwise the red-dot flag is refreshed before OnSettingItemType uses it, and any open
        /// combine panel is closed.
        /// </summary>
        public void OnSettingItemInfo(Item iReviewItem)
        {
            if(m_reviewItem == iReviewItem)
            {
                return;
            }

            m_reviewItem = iReviewItem;

            SetRedDotState();

            CloseGameObj(eLayout.Txt_PlzChooseItem, eLayout.Group_Combine_A, eLayout.Group_Combine_B);
            OpenGameObj(eLayout.Group_ItemAmoutInfo, eLayout.Root_ReviewItemIcon, eLayout.Group_GeneralLayout);
            
            Layout(eLayout.Txt_ItemName).SetText(iReviewItem.Name);

            OnUpdateItemAmount();

            OnSettingMainItemIcon();

            OnSettingItemType();
        }
        #endregion

        #region BatchMethod
        /// <summary>
        /// Enters batch mode: empties the panel and hides the use/combine group and the middle sell
        /// button for the rest of the batch session.
        /// </summary>
        public void OnSettingIntoBatchItem()
        {
            m_isBatchItem = true;

            OnEmptyState();

            CloseGameObj(eLayout.Group_Use_orCombine,eLayout.Click_MiddleSell);
        }

        public void OnUpdate_BatchItemReturn()
        {
            m_isBatchItem = false;

            OnEmptyState();
        }

        public void OnSettingBatchItemIconClick(Func<int, bool> iClickFunc)
        {
            m_onCheckBatchAmountFunc = iClickFunc;
        }
        #endregion

        #region StateChange
        /// <summary>
        /// Clears the reviewed item and shows the prompt. Methods that read m_reviewItem must not
        /// run again until OnSettingItemInfo sets a new item.
        /// </summary>
        public void OnEmptyState()
        {
            m_reviewItem = null;

            OpenGameObj(eLayout.Group_NoneSellLayout, eLayout.Txt_PlzChooseItem);
            CloseGameObj(eLayout.Root_ReviewItemIcon,
                        eLayout.Txt_ItemExplain_NonSell,
                        eLayout.Click_GetItemWay,
                        eLayout.Group_SellLayout,
                        eLayout.Group_ItemAmoutInfo,
                        eLayout.Click_MiddleUse,
                        eLayout.Group_Combine_A,
                        eLayout.Group_Combine_B);

            OnCantSellState();
        }

        public void OnActiveGroup_GeneralLayout()
        {
            OpenGameObj(eLayout.Group_GeneralLayout);
        }

        #endregion
        /// <summary>
        /// After a single sale, the count returns to 0 with sell disabled, and the amount, money
        /// and red dot are redrawn for the remaining stack.
        /// </summary>
        public void OnUpdate_SingleSell()
        {
            m_sellAmount = 0;

            SetRedDotState();

            OnCantSellState();

            OnUpdateItemAmount();

            OnUpdateSellMoneyAndSellAmount();

            OnRedDotUpdate_Combine();
        }

        /// <summary>
        /// If the fragment stack is now empty the panel is cleared. Otherwise the counts, red dots
        /// and button state of the equipment panel are refreshed.
        /// </summary>
        public void OnUpdate_CombineEquip()
        {
            if(IsZeroAmount())
            {
                OnEmptyState();
            }
            else
            {
                SetRedDotState();

                OnUpdateItemAmount();

                OnRedDotUpdate_Combine();

                m_combineB.OnUpdate_CombineEquip();
                m_combineB.OnUpdateRedDotAndBtnState();
            }
        }

        /// <summary>
        /// Compose-book counterpart of OnUpdate_CombineEquip, refreshing Layout_CombineA instead.
        /// </summary>
        public void OnUpdate_CombineItem()
        {
            if (IsZeroAmount())
            {
                OnEmptyState();
            }
            else
            {
                SetRedDotState();

                OnUpdateItemAmount();
                OnRedDotUpdate_Combine();

                m_combineA.OnUpdate_CombineItem();
                m_combineA.OnUpdateRedDotAndBtnState();
            }
        }

        public void OnUpdate_UseItem()
        {
            SetRedDotState();

            OnUpdateItemAmount();

            OnRedDotUpdate_Combine();
        }



        #region IconSale
        /// <summary>
        /// The lambdas read m_reviewItem and m_sellAmount when clicked, not when wired.
        /// </summary>
        public void OnSetClick_MiddleSell(Action<Item, int> iClickAction)
        {
            SetClickBtnComponent(eLayout.Click_MiddleSell, () => { iClickAction(m_reviewItem, m_sellAmount); });
        }

        public void OnSetClick_LeftSell(Action<Item, int> iClickAction)
        {
            SetClickBtnComponent(eLayout.Click_LeftSell, () => { iClickAction(m_reviewItem, m_sellAmount); });
        }
        #endregion

        #region Use
        public void OnSetClick_RightUse(Action<Item> iClickAction)
        {
            SetClickBtnComponent(eLayout.Click_RightUse, () => { iClickAction(m_reviewItem); });
        }

        /// <summary>
        /// For combine types the middle button opens the combine panel here instead of calling the
        /// owner's use action.
        /// </summary>
        public void OnSetClick_MiddleUse(Action<Item> iClickAction)
        {
            SetClickBtnComponent(eLayout.Click_MiddleUse, () => 
            {
                if(IsIntoCombineLayout())
                {
                    OnClick_IntoCombine();
                }
                else
                {
                    iClickAction(m_reviewItem);
                }

            });
        }
        #endregion

        public void OnSetClick_CombineA(Action<ItemComposeBookData> iClickAction)
        {
            m_combineA.OnSetClick_CombineA(iClickAction);
        }

        public void OnSetClick_CombineB(Action<EquipFragmentData> iClickAction)
        {
            m_combineB.OnSetClick_CombineB(iClickAction);
        }


    }

    #endregion

    #region ComBinIcon
    /// <summary>
    /// One slot in a combine panel: an item or equipment icon plus an owned/required number pair.
    /// The owned number refreshes after the item icon loads and on OnRefreshNum; SetNum fixes the
    /// required number.
    /// </summary>
    public class CombineItemIcon : SubUIBase
    {
        CacheItemIcon_SubUI m_cacheItemIcon;
        CacheEquipIcon_SubUI m_cacheEquipIcon;

        /// <summary>
        /// m_dividend shows the owned count and m_divisor the required one. The owned text stays
        /// hidden until SetNum runs, so a result slot without a requirement shows no count.
        /// </summary>
        GameObject m_divisor;
        GameObject m_dividend;

        Item m_cacheItem;
        int m_requireAmount;

        void Awake()
        {
            GameObject[] aIconInfo = GetGOs("Num01_Text", "Num02_Text", "root_1");

            m_dividend = aIconInfo[0];
            m_divisor = aIconInfo[1];

            // Both icon caches sit on root_1; SetItem or SetEquip decides which one fills it.
            m_cacheEquipIcon = aIconInfo[2].AddComponent<CacheEquipIcon_SubUI>();
            m_cacheItemIcon = aIconInfo[2].AddComponent<CacheItemIcon_SubUI>();

            m_dividend.SetActive(false);
        }

        public void SetItem(Item iCacheItem)
        {
            m_cacheItem = iCacheItem;

            m_cacheItemIcon.SetItem(iCacheItem,(iItemIcon)=> 
            {
                OnRefreshNum();
            });
        }

        public void SetEquip(Equip iResultEquip)
        {
            m_cacheEquipIcon.SetEquip(iResultEquip,(iEquipIcon)=> 
            {   
            });
        }

        public void SetNum(int iNeedAmount)
        {
            m_requireAmount = iNeedAmount;

            m_divisor.SetText(eGameText.UIPhrase.Global.fraction2, iNeedAmount.ToString());
            m_dividend.SetActive(true);
        }

        #region Utility
        public int GetItemAmount()
        {
            return m_cacheItem.amount;
        }

        public string GetItemName()
        {
            return m_cacheItem.Name;
        }

        /// <summary>
        /// Owning exactly the requirement is enough: 5 owned against 5 needed returns true.
        /// </summary>
        public bool IsOwnAmountOverRequireAmount()
        {
            return GetItemAmount() >= m_requireAmount;
        }

        public void OnRefreshNum()
        {
            m_dividend.SetText(GetItemAmount().ToString());
        }
        #endregion
    }
    #endregion

    #region CombineLayout

    #region CombineA
    /// <summary>
    /// Compose-book panel. It shows the result item, the book itself with a need of 1, and one or
    /// two materials with owned/required counts. SetCombineBookItem loads the book's compose
    /// settings, the combine button's state comes from ItemModule.IsCompose_Item, and confirming
    /// passes the settings to the owner's compose callback.
    /// </summary>
    public class Layout_CombineA : SubUIBase
    {
        #region Enum
        /// <summary>
        /// Indexes m_ary_Layout_CombineAInfo in the order of the names in Awake.
        /// </summary>
        enum eCombine
        {
            Group_ResultItem,
            Group_StuffItem1,
            Group_StuffItem2,
            Group_StuffItem3,
            Click_Return,
            Click_Combine,
            Txt_TitleCombine,
            Txt_Tip,
            Txt_CloseBtn,
            Txt_CombineBtn
        }
        #endregion


        GameObject[] m_ary_Layout_CombineAInfo;

        GameObject Layout(eCombine ieLayout)
        {
            return m_ary_Layout_CombineAInfo[(int)ieLayout];
        }

        ItemModule ItemModule { get { return ItemModule.Ins; } }

        #region ObjScript
        CombineItemIcon m_resultItem;

        CombineItemIcon m_composeBookItem;

        CombineItemIcon m_stuffItem1;
        CombineItemIcon m_stuffItem2;
        //第二道素材
        #endregion
        #region UnityFunc
        void Awake()
        {
            m_ary_Layout_CombineAInfo = GetGOs("Item0",
                                            "Item1",
                                            "Item2",
                                            "Item3",
                                            "Close_Btn",
                                            "Combine_Btn",
                                            "titleCombine1_Text",
                                            "TipTex",
                                            "Close_Text",
                                            "Combine_Text");

            // The panel's slots in order: result, book, first material, second material.
            m_resultItem = Layout(eCombine.Group_ResultItem).AddComponent<CombineItemIcon>();
            m_composeBookItem = Layout(eCombine.Group_StuffItem1).AddComponent<CombineItemIcon>();
            m_stuffItem1 = Layout(eCombine.Group_StuffItem2).AddComponent<CombineItemIcon>();
            m_stuffItem2 = Layout(eCombine.Group_StuffItem3).AddComponent<CombineItemIcon>();

            Layout(eCombine.Click_Return).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Return;
        }

        void Start()
        {
            Layout(eCombine.Txt_Tip).SetText(eGameText.UIPhrase.Backpack.gain_combine_item);
            Layout(eCombine.Txt_CombineBtn).SetText(eGameText.UIPhrase.Backpack.combine);
            Layout(eCombine.Txt_CloseBtn).SetText(eGameText.UIPhrase.Global.Cancel_text);
            Layout(eCombine.Txt_TitleCombine).SetText(eGameText.UIPhrase.Backpack.combine_item);
        }

        /// <summary>
        /// Closes this panel and reopens the general layout through the parent's
        /// RightHandLayoutController, so this object must be a direct child of that controller's
        /// object.
        /// </summary>
        void OnClick_Return()
        {
            PlaySE("02_ClickBack");
            gameObject.SetActive(false);
            transform.parent.GetComponent<RightHandLayoutController>().OnActiveGroup_GeneralLayout();
        }

        /// <summary>
        /// Builds the failure message from the materials that are short of their need: one name,
        /// the other, or both joined by the comma phrase. Whether composing fails still comes from
        /// IsCanComposeItem, and the bag-full check runs only when composing is possible.
        /// </summary>
        void OnClick_ComfirmComposeEquip(Action<ItemComposeBookData> iClickAction)
        {
            PlaySE("04_ClickToUse1");

            string aOut_MaterialItemName1,aOut_MaterialItemName2;
            if (IsCantComposeItem(out aOut_MaterialItemName1, out aOut_MaterialItemName2))
            {
                string aNameRecord = aOut_MaterialItemName1;
                if (string.IsNullOrEmpty(aOut_MaterialItemName1))
                {
                    aNameRecord = aOut_MaterialItemName2;
                }
                else if (!string.IsNullOrEmpty(aOut_MaterialItemName2))
                {
                    aNameRecord = GetGameText(eGameText.UIPhrase.Global.commaSingle, aOut_MaterialItemName1, aOut_MaterialItemName2);
                }

                HintViewMessge(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure, aNameRecord));
            }
            else if (ItemModule.isItemBagFull())
            {
                HintViewMessge(GetGameText(eGameText.DialogSentence.message_bag_full, GetGameText(eGameText.UIPhrase.Global.item)));
            }
            else
            {
                iClickAction(m_itemComposeData);
            }
        }


        #endregion

        #region ItemEffectSetting
        void SetStuff1Num(int iRequireAmount)
        {
            m_stuffItem1.SetNum(iRequireAmount);
        }

        /// <summary>
        /// Single-material books take their material and need from the settings' single-item
        /// accessors.
        /// </summary>
        void SetItemIcon_forSingle()
        {
            Item aUseItem = GetItemInBag_Stuff(m_itemComposeData.GetSingleItemSetting());
            m_stuffItem1.SetItem(aUseItem);

            SetStuff1Num(m_itemComposeData.GetSingleItemRequireAmount());
        }

        void SetItemIcon1()
        {
            Item aUseItem = GetItemInBag_Stuff(m_itemComposeData.materialID1);
            m_stuffItem1.SetItem(aUseItem);

            SetStuff1Num(m_itemComposeData.materialAmount1);
        }

        /// <summary>
        /// Reopens the second slot if an earlier single-material book hid it.
        /// </summary>
        void SetItemIcon2()
        {
            if (!IsActivity_StuffItem2())
            {
                OpenItemIcon2();
            }

            Item aUseItem = GetItemInBag_Stuff(m_itemComposeData.materialID2);

            m_stuffItem2.SetItem(aUseItem);
            m_stuffItem2.SetNum(m_itemComposeData.materialAmount2);
        }
        #endregion

        void OpenItemIcon2()
        {
            m_stuffItem2.gameObject.SetActive(true);
        }

        void CloseItemIcon2()
        {
            m_stuffItem2.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns the bag's Item for a material's settings entry.
        /// </summary>
        Item GetItemInBag_Stuff(ItemData iItemSetting)
        {
            return ItemModule.GetItem(iItemSetting.itemID);
        }

        bool IsActivity_StuffItem2()
        {
            return m_stuffItem2.gameObject.activeSelf;
        }

        bool IsCanComposeItem()
        {
            return ItemModule.IsCompose_Item(m_combineBookItem);
        }

        /// <summary>
        /// Fills a name only for a material that is short of its need, and checks the second one
        /// only while its slot is shown. The return value comes from ItemModule, not from these
        /// checks.
        /// </summary>
        bool IsCantComposeItem(out string iOut_Name_MaterialItem1, out string iOut_Name_MaterialItem2)
        {
            iOut_Name_MaterialItem1 = iOut_Name_MaterialItem2 = null;

            if (!m_stuffItem1.IsOwnAmountOverRequireAmount())
            {
                iOut_Name_MaterialItem1 = m_stuffItem1.GetItemName();
            }
            if (IsActivity_StuffItem2() && !m_stuffItem2.IsOwnAmountOverRequireAmount())
            {
                iOut_Name_MaterialItem2 = m_stuffItem2.GetItemName();
            }

            return !IsCanComposeItem();
        }

        bool IsCoupleItem()
        {
            return m_itemComposeData.IsCoupleComposeItem();
        }
        #region PublicMethod
        Item m_combineBookItem;
        ItemComposeBookData m_itemComposeData;
        /// <summary>
        /// If no compose settings exist for the book, only the book slot is updated and the other
        /// slots keep their previous content.
        /// </summary>
        public void SetCombineBookItem(Item iCombineBookItem)
        {
            m_combineBookItem = iCombineBookItem;

            m_composeBookItem.SetItem(iCombineBookItem);
            m_composeBookItem.SetNum(1);

            m_itemComposeData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ItemComposeBookData>(ExcelEnum.ItemComposeBookData.itemID, iCombineBookItem.itemID);

            if (m_itemComposeData != null)
            {
                m_resultItem.SetItem(new Item(m_itemComposeData.outputTargetItem.itemID, 1));

                if (IsCoupleItem())
                {
                    SetItemIcon1();
                    SetItemIcon2();
                }
                else
                {
                    SetItemIcon_forSingle();
                    CloseItemIcon2();
                }

                OnUpdateRedDotAndBtnState();
            }

        }

        /// <summary>
        /// Sets the disabled overlay and the red dot as opposites of the same check.
        /// </summary>
        public void OnUpdateRedDotAndBtnState()
        {
            bool aIsCanCompose = IsCanComposeItem();

            GetGO(Layout(eCombine.Click_Combine).transform, "off_strong_img").SetActive(!aIsCanCompose);

            GetGO(Layout(eCombine.Click_Combine).transform, "Global_RedPoint").SetActive(aIsCanCompose);
        }

        /// <summary>
        /// Refreshes owned counts after a compose; the second material is refreshed only for
        /// two-material books.
        /// </summary>
        public void OnUpdate_CombineItem()
        {
            m_composeBookItem.OnRefreshNum();

            m_stuffItem1.OnRefreshNum();
            if (IsCoupleItem())
            {
                m_stuffItem2.OnRefreshNum();
            }
        }

        /// <summary>
        /// Adds the combine click. The owner's callback runs only after the checks in
        /// OnClick_ComfirmComposeEquip pass.
        /// </summary>
        public void OnSetClick_CombineA(Action<ItemComposeBookData> iClickAction)
        {
            BtnClickEvent aCombine_Btn = Layout(eCombine.Click_Combine).AddComponent<BtnClickEvent>();
            aCombine_Btn.OnBtnClickCall = () =>
            {
                OnClick_ComfirmComposeEquip(iClickAction);
            };
            aCombine_Btn.InputID = "02_07";
        }
        #endregion
    }
    #endregion


    #region CombineB
    /// <summary>
    /// Equipment-fragment panel: shows the fragment with its required count and the equipment it
    /// makes. SetSingleCombineItem loads the fragment settings. The button is enabled once the
    /// owned fragments reach materialAmount, and confirming passes the settings to the owner.
    /// </summary>
    public class Layout_CombineB : SubUIBase
    {
        #region Enum
        /// <summary>
        /// Indexes m_ary_Layout_CombineAInfo in the order of the names in Awake.
        /// </summary>
        enum eCombine
        {
            Group_CombinIcon,
            Group_ResultItem,
            Group_StuffItem,
            Click_Return,
            Click_Combine,
            Txt_TitleCombine,
            Txt_Tip,
            Txt_Tip2,
            Txt_CloseBtn,
            Txt_CombineBtn
        }
        #endregion

        GameObject[] m_ary_Layout_CombineAInfo;

        GameObject Layout(eCombine ieLayout)
        {
            return m_ary_Layout_CombineAInfo[(int)ieLayout];
        }

        #region ObjScript
        CombineItemIcon m_resultItem;

        CombineItemIcon m_stuffItem;
        #endregion
        #region UnityFunc
        void Awake()
        {
            m_ary_Layout_CombineAInfo = GetGOs("Message", "Item0", "Item1", "Close_Btn", "Combine_Btn", "titleCombine2_Text", "TipTex", "TipTex2", "Close_Text", "Combine_Text");

            Layout(eCombine.Group_CombinIcon).SetActive(true);
            Layout(eCombine.Group_ResultItem).SetActive(true);
            Layout(eCombine.Group_StuffItem).SetActive(true);

            // The fragment slot sits on the object fetched as "Item0" and the result slot on
            // "Item1".
            m_stuffItem = Layout(eCombine.Group_ResultItem).AddComponent<CombineItemIcon>();
            m_resultItem = Layout(eCombine.Group_StuffItem).AddComponent<CombineItemIcon>();

            Layout(eCombine.Click_Return).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Return;
        }

        void Start()
        {
            Layout(eCombine.Txt_Tip).SetText(eGameText.UIPhrase.Backpack.gain_after_expense);
            Layout(eCombine.Txt_Tip2).SetText(eGameText.UIPhrase.Backpack.gain_combine_equip);

            Layout(eCombine.Txt_CombineBtn).SetText(eGameText.UIPhrase.Backpack.combine);
            Layout(eCombine.Txt_CloseBtn).SetText(eGameText.UIPhrase.Global.Cancel_text);

            Layout(eCombine.Txt_TitleCombine).SetText(eGameText.UIPhrase.Backpack.combine_equip);
        }

        void OnClick_Return()
        {
            PlaySE("02_ClickBack");
            gameObject.SetActive(false);
            transform.parent.GetComponent<RightHandLayoutController>().OnActiveGroup_GeneralLayout();
        }

        /// <summary>
        /// Checks run in order: enough fragments first, then equipment bag space. Only when both
        /// pass is the owner's compose callback called.
        /// </summary>
        void OnClick_ComfirmComposeEquip(Action<EquipFragmentData> iClickAction)
        {
            PlaySE("04_ClickToUse1");

            if (IsCantCompose())
            {
                HintViewMessge(string.Format(GetGameText(eGameText.UIPhrase.HintTip.tip_sth_failure), m_singleCombineItem.Name));
            }
            else if(EquipModule.Ins.IsEquipBagFull())
            {
                HintViewMessge(string.Format(GetGameText(eGameText.DialogSentence.message_bag_full), GetGameText(eGameText.UIPhrase.Global.equip)));
            }
            else
            {
                iClickAction(m_equipFragData);
            }
        }


        #endregion
        #region ItemEffectSetting
        void SetStuffNum()
        {
            m_stuffItem.SetNum(m_equipFragData.materialAmount);
        }

        /// <summary>
        /// Example: needing 30 with 25 owned returns true, while owning 30 is enough to compose.
        /// </summary>
        bool IsCantCompose()
        {
            return m_equipFragData.materialAmount > m_singleCombineItem.amount;
        }
        #endregion

       

        #region PublicMethod
        Item m_singleCombineItem;
        EquipFragmentData m_equipFragData;
        /// <summary>
        /// For pieces, a placeholder data object whose ErrorId is the item's ID is stored first. If
        /// fragment settings exist, they replace it and the count, result and button are filled.
        /// Other use types leave the previous data in place.
        /// </summary>
        public void SetSingleCombineItem(Item iSingleCombineItem)
        {
            m_singleCombineItem = iSingleCombineItem;

            m_stuffItem.SetItem(iSingleCombineItem);

            if (iSingleCombineItem.eUseType == eItemUseType.pieces)
            {
                m_equipFragData = new EquipFragmentData() {ErrorId = iSingleCombineItem.itemID   };

                EquipFragmentData aShredOfEquipSetting = RPSUtility.Logic.GetPiecesOfEquipSetting(iSingleCombineItem.itemID);

                if (aShredOfEquipSetting != null)
                {
                    m_equipFragData = aShredOfEquipSetting;

                    SetStuffNum();
                    m_resultItem.SetEquip(new Equip(m_equipFragData.outputTargetEquip.equipID, 1));


                    OnUpdateRedDotAndBtnState();
                }
            }

        }

        /// <summary>
        /// Shows the disabled overlay when fragments are short, and the red dot otherwise.
        /// </summary>
        public void OnUpdateRedDotAndBtnState()
        {
            bool aIsCantCompose = IsCantCompose();

            GetGO(Layout(eCombine.Click_Combine).transform, "off_strong_img").SetActive(aIsCantCompose);

            GetGO(Layout(eCombine.Click_Combine).transform, "Global_RedPoint").SetActive(!aIsCantCompose);

        }

        public void OnSetClick_CombineB(Action<EquipFragmentData> iClickAction)
        {
            BtnClickEvent aCombine_Btn = Layout(eCombine.Click_Combine).AddComponent<BtnClickEvent>();
            aCombine_Btn.OnBtnClickCall = () =>
            {
                OnClick_ComfirmComposeEquip(iClickAction);
            };
            aCombine_Btn.InputID = "02_04";
        }

        public void OnUpdate_CombineEquip()
        {
            m_stuffItem.OnRefreshNum();
        }
        #endregion
    }
    #endregion

    #endregion

    #region ItemElement
    /// <summary>
    /// One cell of the item scroll. SetItem binds an Item and its scroll index, and once the cached
    /// icon loads it shows the count, red dot, check mark and selected mark. The first load also
    /// adds a click that calls the shared static handler with this cell. Select and choose changes
    /// write the Item's flags and redraw the matching mark.
    /// </summary>
    public class ItemElement : SubUIBase
    {
        CacheItemIcon_SubUI m_itemCacheIcon;
        GameObject m_redDotGobj;

        ItemModule m_itemModule;

        int m_scrollIdx;
        Item m_item;
        ItemIcon m_itemIcon;

        /// <summary>
        /// Scroll index of the last clicked cell, shared by all cells; SetItemIconClickAction
        /// resets it to -1.
        /// </summary>
        static int m_stc_lastClickIdx;
        /// <summary>
        /// Shared handler built by SetItemIconClickAction. It passes the previous index and then
        /// records the new one.
        /// </summary>
        static Action<ItemElement> m_stc_ItemIconClickAction;

        void Awake()
        {
            m_itemCacheIcon = GetGO("root").AddComponent<CacheItemIcon_SubUI>();

            m_redDotGobj = GetGO("Global_RedPoint");

            m_itemModule = ItemModule.Ins;
        }

        void OpenRedDot()
        {
            m_redDotGobj.SetActive(true);
        }

        void CloseRedDot()
        {
            m_redDotGobj.SetActive(false);
        }


        public void SetItem(int iScrollIdx,Item iItem)
        {
            m_scrollIdx = iScrollIdx;
            m_item = iItem;

            m_itemCacheIcon.SetItem(iItem, (iItemIcon)=> 
            {
                m_itemIcon = iItemIcon;

                UpdateNum();

                UpdateRedDot();

                m_itemCacheIcon.OnUpdateCheckState();
                m_itemCacheIcon.OnUpdateSelectedState();

                BtnClickEvent aIconClickEvent = iItemIcon.GetComponent<BtnClickEvent>();

                // The click component is added only the first time an icon loads. Later SetItem
                // calls on a reused icon keep that component, whose handler refers to this
                // element.
                if (!aIconClickEvent)
                {
                    aIconClickEvent = iItemIcon.gameObject.AddComponent<BtnClickEvent>();

                    aIconClickEvent.OnBtnClickCall = () =>
                    {
                        m_stc_ItemIconClickAction(this);
                    };
                }

                // Icons of the item named by the Tutorial_Use_Item setting get the "02_06" input
                // id.
                int aBpItemIconId = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, (int)eOtherSettings.Tutorial_Use_Item).value;

                if(iItem.itemID == aBpItemIconId)
                {
                    aIconClickEvent.InputID = "02_06";
                }

                
            });
        }


        #region Property
        public Item Item
        {
            get
            {
                return m_item;
            }
        }

        public int Idx
        {
            get
            {
                return m_scrollIdx;
            }
        }

        /// <summary>
        /// True for the Empty sentinel that GetNowSelectedItemElement returns for off-screen cells.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return this == Empty;
            }
        }
        #endregion

        /// <summary>
        /// Sentinel for "no cell on screen"; callers test IsEmpty before using a returned element.
        /// </summary>
        public static ItemElement Empty = new ItemElement();

        /// <summary>
        /// Reads the bound item's selected flag.
        /// </summary>
        public bool IsOnState
        {
            get
            {
                return Item.beSelected;
            }
        }

        public void OnSelectState()
        {
            m_item.beSelected = true;
            m_itemCacheIcon.OnUpdateSelectedState();
        }

        public void OffSelectState()
        {
            m_item.beSelected = false;
            m_itemCacheIcon.OnUpdateSelectedState();
        }

        public void OnChooseState()
        {
            m_item.IsChosen = true;
            m_itemCacheIcon.OnUpdateCheckState();
        }

        public void OffChooseState()
        {
            m_item.IsChosen = false;
            m_itemCacheIcon.OnUpdateCheckState();
        }

        public void UpdateNum()
        {
            m_itemIcon.SetNum(m_item.amount);
        }


        public void UpdateRedDot()
        {
            if (m_itemModule.IsRedDotFor(m_item))
            {
                OpenRedDot();
            }
            else
            {
                CloseRedDot();
            }
        }


        /// <summary>
        /// Resets the last index to -1 and wraps the handler so each click reports the previous
        /// index before storing the clicked one. Example: clicking cell 3 then cell 7 calls the
        /// handler with (-1, cell 3) and then (3, cell 7).
        /// </summary>
        public static void SetItemIconClickAction(Action<int,ItemElement> iItemIconClickAction)
        {
            m_stc_lastClickIdx = -1;
            m_stc_ItemIconClickAction = (iElement) =>
            {
                iItemIconClickAction(m_stc_lastClickIdx, iElement);
                RestLastClickIdx(iElement.Idx);
            };
        }

        /// <summary>
        /// Also called by the owner when a rebuilt cell is already selected.
        /// </summary>
        public static void RestLastClickIdx(int iUpdateIdx)
        {
            m_stc_lastClickIdx = iUpdateIdx;
        }

    }
    #endregion
}
#endregion

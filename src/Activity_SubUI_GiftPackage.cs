/*
 * Drives the gift-package page of the activity screen: a row of package-type buttons on top and a
 * looping horizontal list of package cards below. The owner calls OnServerDataFromServerToSet
 * after Awake has built both lists; it fills the type buttons, selects one, and that selection
 * reloads, sorts and redraws the cards. The nested GiftPackageElement and Element_TypeBtn report
 * clicks through static callbacks that this class registers in Awake, so every card and every type
 * button leads back into this one instance. Clicking a buyable card opens the store view on the UI
 * stack, and UpdateUI later refreshes that card and the red dots.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

using GiftPackage = GiftPackageNetModule.GiftPackage;

public class Activity_SubUI_GiftPackage : SubUIBase, IActivitySubUI
{
    private GiftPackageNetModule m_giftNetModule;

    private LoopHorizontalScrollRect m_loop_GiftScroll;
    private LayoutElmtCtrler<GiftPackageTypeData> m_elmtCtrler_GiftpackageType;
    /// <summary>
    /// Currently selected type button; OnSetLastTypeBtn keeps it in step with which button shows
    /// its on state, and its Type picks the packages that are listed.
    /// </summary>
    private Element_TypeBtn m_last_Elmt_TypeBtn;

    /// <summary>
    /// Last card whose buy flow was opened; set only when that card could still be bought, so
    /// UpdateUI can redraw its remaining count afterwards.
    /// </summary>
    private GiftPackageElement m_giftPackageElement;

    /// <summary>
    /// Packages of the selected type in display order; the card callback reads it by scroll index,
    /// so it must stay in step with the scroll's totalCount.
    /// </summary>
    private List<GiftPackage> m_list_GiftPackage;

    void IActivitySubUI.CreatUI(GameObject iActivityParents)
    {

    }
    #region ActivityInterface Method

    void IActivitySubUI.ReSetUI()
    {
    }
    /// <summary>
    /// Refreshes the last opened card, re-runs the type-button callback so each label and red dot
    /// is redrawn, then updates the package red dots from the current list.
    /// </summary>
    void IActivitySubUI.UpdateUI()
    {
        // Unity's bool conversion is false for a card that has been destroyed, as well as before
        // any card was opened.
        if (m_giftPackageElement)
        {
            m_giftPackageElement.OnUpdate_RemainCount();
        }

        if(m_elmtCtrler_GiftpackageType != null)
        {
            m_elmtCtrler_GiftpackageType.ReLoopElement(OnScrollUpdate_GiftPackageType);
        }

        m_giftNetModule.SetGiftPackageRedDot(m_list_GiftPackage);
    }
    #endregion
    #region Junior Method

    void Awake() // * 初始化物件 * //
    {
        m_giftNetModule = Singleton<GiftPackageNetModule>.Ins;

        // init Layout
        GameObject GO_Element = GetGO("List");
        // The "List" object is the cell template for the looping scroll under "bottom"; each
        // visible cell is filled by OnScrollUpdate_GiftPackageElmt.
        m_loop_GiftScroll = GetGO("bottom").AddComponent<LoopHorizontalScrollRect>().InitLoopScrollRect(GO_Element,OnScrollUpdate_GiftPackageElmt);
        GO_Element.AddComponent<GiftPackageElement>();
        // The callback is static, so one registration covers every card copied from the template.
        GiftPackageElement.SetOnCheckAndBuyClickEvent(OnClick_CheckAndBuy);

        ScrollRect GO_TypeScroll = GetGO("List_Mask").GetComponent<ScrollRect>();
        m_elmtCtrler_GiftpackageType = new LayoutElmtCtrler<GiftPackageTypeData>(GO_TypeScroll,
                                               GetGO("contentCopy"), OnScrollUpdate_GiftPackageType);
        m_elmtCtrler_GiftpackageType.AddCompentToElementToDisable<Element_TypeBtn>();

        // Static as well: every type button reports its click to OnClick_SwitchType of this
        // instance.
        Element_TypeBtn.SetClickEvent(OnClick_SwitchType);
    }

    // * 對滾動條 做更新 * //
    void OnRefillScroll_Giftpackage()
    {
        m_list_GiftPackage = m_giftNetModule.GetList_GiftPackageBy(m_last_Elmt_TypeBtn.Type);

        m_list_GiftPackage.Sort((x, y) =>
        {
            // Packages that can still be bought go first; the sort-key comparison only orders
            // packages with the same buyable state. Example: x buyable, y not gives -(1)*2 = -2,
            // and a sort-key result of -1, 0 or 1 leaves the sum negative, so x comes first.
            return x.GetSort().CompareTo(y.GetSort()) + (-x.IsRemainCount_CanBuy().CompareTo(y.IsRemainCount_CanBuy())*2);
        }
        );

        // totalCount must match the list before RefillCells, because cells index m_list_GiftPackage
        // directly by position.
        m_loop_GiftScroll.totalCount = m_list_GiftPackage.Count;
        m_loop_GiftScroll.RefillCells();
    }

    /// <summary>
    /// iIdx is the cell's position in the scroll and indexes m_list_GiftPackage directly.
    /// </summary>
    void OnScrollUpdate_GiftPackageElmt(Transform iElementTrans, int iIdx)
    {
        GiftPackageElement Elmt = iElementTrans.GetComponent<GiftPackageElement>();

        Elmt.SetGiftPackageData(m_list_GiftPackage[iIdx]);
        Elmt.OnSettingLayout();
    }

    void OnScrollUpdate_GiftPackageType(GameObject iElmtGO, GiftPackageTypeData iGiftPackageTypeData)
    {
        // Copied type elements can start inactive, so each one is switched on before its data is
        // set.
        if (!iElmtGO.activeSelf)
        {
            iElmtGO.SetActive(true);
        }

        Element_TypeBtn ElmtCtrler = iElmtGO.GetComponent<Element_TypeBtn>();

        ElmtCtrler.SetGiftType(iGiftPackageTypeData);
    }

    void OnClick_SwitchType(Element_TypeBtn iElmt_TypeBtn)
    {
        OnSetLastTypeBtn(iElmt_TypeBtn);
    }

    /// <summary>
    /// Picking the button that is already selected does nothing, so clicking it again does not
    /// reload the list. Otherwise the old button is turned off before the new one is turned on and
    /// the cards are rebuilt for the new type.
    /// </summary>
    void OnSetLastTypeBtn(Element_TypeBtn iElmt_TypeBtn)
    {
        if (m_last_Elmt_TypeBtn != iElmt_TypeBtn)
        {
            if (m_last_Elmt_TypeBtn != null)
            {
                m_last_Elmt_TypeBtn.OffState();
            }

            m_last_Elmt_TypeBtn = iElmt_TypeBtn;
            iElmt_TypeBtn.OnState();

            OnRefillScroll_Giftpackage();
        }
    }

    /// <summary>
    /// Also receives clicks from the sold-out button; those fall through to the "limit reached"
    /// hint.
    /// </summary>
    void OnClick_CheckAndBuy(GiftPackageElement iGiftPackageElement)
    {
        if (iGiftPackageElement.IsCanBuy())
        {
            m_giftPackageElement = iGiftPackageElement;
            // The loading view stays up until the store view's creation callback below has filled
            // the content.
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Activity_Store>("Global_MainUI_Activity_Store", (iUIView) =>
            {
                iUIView.SetUIContent(iGiftPackageElement.GetGiftPackage());
                // The opened package is stored so that it stops being shown as new.
                Singleton<GiftPackageNetModule>.Ins.SetNoShowNewGiftIDListInPlayerPrefs(iGiftPackageElement.GetGiftPackage());
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.GiftPackageUI.tip_limit_times_to_buy);
        }
    }
    #endregion
    #region InterGiftPackage

    /// <summary>
    /// The first type button is always selected and the owner is told the setup is done before any
    /// requested type is looked at.
    /// </summary>
    public void OnServerDataFromServerToSet(Action<SubUIBase> iSettingOverAction, int iGiftpackageTypeID = 0)
    {
        m_elmtCtrler_GiftpackageType.SetDateToElement(m_giftNetModule.GetList_GiftPackageType());
        OnSetLastTypeBtn(m_elmtCtrler_GiftpackageType.GetFirstElmentComponent<Element_TypeBtn>());
        iSettingOverAction(this);

        // Example: with the default iGiftpackageTypeID of 0 and no type whose typeID is 0, the
        // method stops here and the first type stays selected.
        if(m_giftNetModule.GetList_GiftPackageType().Find(x => x.typeID == iGiftpackageTypeID) == null)
        {
            return;
        }

        // Runs the selection for each element whose data matches the requested typeID.
        m_elmtCtrler_GiftpackageType.ReLoopElement((i, j) =>
        {
            if (j.typeID == iGiftpackageTypeID)
            {
                OnSetLastTypeBtn(i.GetComponent<Element_TypeBtn>());
            }
        });
    }
    #endregion

    #region Manager_Hander
    /// <summary>
    /// One package card. It renders a GiftPackage set through SetGiftPackageData and hands clicks
    /// to the shared static handler.
    /// </summary>
    public class GiftPackageElement : SubUIBase
    {
        /// <summary>
        /// The enum order must match the order of names passed to GetGOs in Awake, because Layout
        /// indexes the array by the enum value.
        /// </summary>
        enum eMain
        {
            Click_CheckAndBuy,
            Click_CantBuy,
            Root_Banner,
            Root_Currency,

            Group_RemainDays,
            Group_ReqLv,
            Group_PreviewObj,

            Txt_Name,
            Txt_Description,
            Txt_Count_CanBuy,
            Txt_CurrencyType,
            Txt_Price,
            Txt_RemainDays,
            Txt_New
        }

        private GameObject[] m_layout_MainGO;
        private GiftPackage m_giftPackage;

        private GameObject Layout(eMain ieMain)
        {
            return m_layout_MainGO[(int)ieMain];
        }

        private GameObject GetGO_BtnTxt(eMain ieMain)
        {
            return GetGO(Layout(ieMain).transform, "btn_Text");
        }

        #region Init UI
        void Awake()
        {
            // Fourteen names, one per eMain member and in the same order; for example
            // Txt_CurrencyType is "Currency_Text" and Txt_Price is "Num_Text".
            m_layout_MainGO = GetGOs(new string[]
                { 
                  "btn_on","btn_off",
                  "IconRoot","CurrencyIconRoot",
                  "Tip","VIP","Item_Icon",
                  "Title_Text", "Tip_Text", "InfoText",  "Currency_Text", "Num_Text",
                  "RemainDays_Text","NewText"
                });

            // * 以下添加事件 * //
            Layout(eMain.Root_Banner).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckAndBuy;

            // The banner, the sold-out button and the buy button all lead to the same handler; the
            // outer class decides whether to buy or to show the hint.
            Layout(eMain.Click_CantBuy).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckAndBuy;
            Layout(eMain.Click_CheckAndBuy).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckAndBuy;

            // * 重設 Preview Obj 的按鈕功能 * //
            foreach (Transform TransChild in Layout(eMain.Group_PreviewObj).transform)
            {
                // Preview slots get their icon holder once here; OnSettingPreviewObjIcon then
                // fills them.
                TransChild.gameObject.AddComponent<CacheIcon_SubUI>();
            }
        }

        void OnClick_CheckAndBuy()
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
            // Goes through the static handler registered by the outer class, so that handler must
            // be set before any card is clicked.
            m_stc_OnClickCheckAndBuy(this);
        }

        #endregion

        #region Element
        void OnUpdate_RemainDays()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_RemainDays), eGameText.UIPhrase.GiftPackageUI.format_remain_days, m_giftPackage.GetRemainDays());
        }

        void OnSettingPreviewObjIcon()
        {
            List<PreviewModule.PreviewBase> ListPreview = Singleton<PreviewModule>.Ins.GetList_PreviewBaseBy(m_giftPackage.GetPreviewObjID());

            foreach (Transform TransChild in Layout(eMain.Group_PreviewObj).transform)
            {
                GameObject TargetGo = TransChild.gameObject;
                int i = TransChild.GetSiblingIndex();

                // A child is shown only when a preview exists for its sibling index. Example: 3
                // previews and 5 children show children 0–2 and hide 3–4.
                TargetGo.SetActive(i<ListPreview.Count);
                if (TargetGo.activeSelf)
                {
                    TargetGo.GetComponent<CacheIcon_SubUI>().SetIcon(ListPreview[i],
                        (iIconBase) =>
                        {
                            // A preview icon opens the same buy flow as the banner.
                            iIconBase.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_CheckAndBuy;
                        }
                    );
                }
            }
        }
        #endregion

        /// <summary>
        /// Only stores the package; OnSettingLayout or OnUpdate_RemainCount must be called
        /// afterwards for the card to show it.
        /// </summary>
        public void SetGiftPackageData(GiftPackage iGiftPackage)
        {
            m_giftPackage = iGiftPackage;
        }

        public void OnSettingLayout()
        {
            this.gameObject.SetActive(true);

            ExtendFunction.SetText(Layout(eMain.Txt_Name), m_giftPackage.GetName());

            // A description equal to the NullDataOnSetting marker counts as no description and
            // hides the text.
            Layout(eMain.Txt_Description).SetActive(!m_giftPackage.GetDescription().Equals(RPS_Const.NullDataOnSetting.ToString()));
            if (Layout(eMain.Txt_Description).activeSelf)
            {
                ExtendFunction.SetText(Layout(eMain.Txt_Description), m_giftPackage.GetDescription());
            }

            ExtendFunction.SetText(GetGO_BtnTxt(eMain.Click_CantBuy),eGameText.UIPhrase.GiftPackageUI.have_been_bought);
            ExtendFunction.SetText(GetGO_BtnTxt(eMain.Click_CheckAndBuy),eGameText.UIPhrase.GiftPackageUI.package_content);

            Singleton<UIPrefabCreatorModule>.Ins.Download_BackendPng_toSprite(m_giftPackage.GetResource_Banner(),(iSprite)=>
                {
                    // The download finishes later; if the banner object has been destroyed by
                    // then, the sprite is destroyed rather than left unused.
                    if(Layout(eMain.Root_Banner) != null)
                    {
                        Image ImageBanner = Layout(eMain.Root_Banner).GetComponent<Image>();
                        if (ImageBanner)
                        {
                            ImageBanner.sprite = iSprite;
                        }
                    }
                    else
                    {
                        Destroy(iSprite);
                    }
                }
            );
            // Setup ReqLV
            Layout(eMain.Group_ReqLv).SetActive(m_giftPackage.IsExistBuyCondition());
            if(Layout(eMain.Group_ReqLv).activeSelf)
            {
                // A level requirement uses the level format, a VIP requirement uses the VIP
                // format; both show GetLV_BuyCondition.
                ExtendFunction.SetText(GetGO(Layout(eMain.Group_ReqLv).transform, "Text"), (m_giftPackage.IsVIPConditition() == false)? eGameText.UIPhrase.Global.format_lv 
                                                                                                            : eGameText.UIPhrase.Global.format_vip, m_giftPackage.GetLV_BuyCondition());

                if(m_giftPackage.IsVIPConditition())
                {
                    // For VIP requirements the text is shown only when the project's VIP setting
                    // is on.
                    GetGO(Layout(eMain.Group_ReqLv).transform, "Text").SetActive(RPS_ProjectSettings.Get_VipState);
                }
            }

            // Setup Price
            IAPModule Iap = Singleton<IAPModule>.Ins;
            // Both currency texts are passed in so the IAP module can pick which one to show for
            // this product.
            string MoneyType = Iap.GetMoneyTypeToShow(m_giftPackage.GetIdentifier(), GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType), GetGameText(eGameText.UIPhrase.Global.money_type_usd));
            string Price =  Iap.GetPriceToShow(m_giftPackage.GetPrice(),m_giftPackage.GetIdentifier());

            ExtendFunction.SetText(Layout(eMain.Txt_CurrencyType),  MoneyType);
            ExtendFunction.SetText(Layout(eMain.Txt_Price), Price);

            Layout(eMain.Group_RemainDays).SetActive(m_giftPackage.IsExistActivityTime());

            if(Layout(eMain.Group_RemainDays).activeSelf)
            {
                OnUpdate_RemainDays();
            }

            OnSettingPreviewObjIcon();

            OnUpdate_RemainCount();
        }

        public void OnUpdate_RemainCount()
        {
            ExtendFunction.SetText(Layout(eMain.Txt_Count_CanBuy), m_giftPackage.GetTxt_CanBuyCount());

            bool IsCanBuy = m_giftPackage.IsRemainCount_CanBuy();

            // Exactly one of the two buttons is active, chosen by whether the package can still be
            // bought.
            Layout(eMain.Click_CantBuy).SetActive(!IsCanBuy);
            Layout(eMain.Click_CheckAndBuy).SetActive(IsCanBuy);

            // Setup IsNew
            Layout(eMain.Txt_New).SetActive(m_giftPackage.IsShowNew);
        }

        public bool IsCanBuy()
        {
            return m_giftPackage.IsRemainCount_CanBuy();
        }

        public GiftPackage GetGiftPackage()
        {
            return m_giftPackage;
        }

        /// <summary>
        /// Shared by every card; SetOnCheckAndBuyClickEvent replaces whatever was set before.
        /// </summary>
        private static Action<GiftPackageElement> m_stc_OnClickCheckAndBuy;

        public static void SetOnCheckAndBuyClickEvent(Action<GiftPackageElement> iOnClickCheckAndBuy)
        {
            m_stc_OnClickCheckAndBuy = iOnClickCheckAndBuy;
        }
    }

    /// <summary>
    /// A type tab with an on/off marker, a label and a red dot; clicks go to the static
    /// m_clickEvent.
    /// </summary>
    private class Element_TypeBtn : SubUIBase
    {
        private OnOffBtnLayout m_OnOffBtn;
        private GameObject m_redDot;
        private GiftPackageTypeData m_typeSetting;
        private static Action<Element_TypeBtn> m_clickEvent;


        void Awake()
        {
            Debug.LogError("Element_TypeBtn Awake");
            m_OnOffBtn = new OnOffBtnLayout(GetGO("Check"),GetGO("ability_Text"));
            m_redDot = GetGO("Global_RedPoint");
            // The whole tab object is the clickable area.
            this.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_SelectedType;
        }

        void OnClick_SelectedType()
        {
            PlaySE("03_SwitchPage"); 

            m_clickEvent(this);
        }

        public void SetGiftType(GiftPackageTypeData iTypeSetting)
        {
            // Must be stored first, because the red-dot lookup below reads it through the Type
            // property.
            m_typeSetting = iTypeSetting;
            m_OnOffBtn.SetLableTxt(iTypeSetting.name);
            m_redDot.SetActive(Singleton<GiftPackageNetModule>.Ins.GetGiftPackageTypeRedDot(Type));
        }

        public void OnState()
        {
            m_OnOffBtn.OnState();
        }

        public void OffState()
        {
            m_OnOffBtn.OffState();
        }

        public GiftPackageTypeData Type
        {
            get
            {
                return m_typeSetting;
            }
        }

        public static void SetClickEvent(Action<Element_TypeBtn> iClickEvent)
        {
            m_clickEvent = iClickEvent;
        }

        /// <summary>
        /// Shows the selected state by toggling the "Check" object and sets the label text on a
        /// separate object.
        /// </summary>
        private class OnOffBtnLayout
        {
            private GameObject m_onState;
            private GameObject m_txtGobj;

            public OnOffBtnLayout(GameObject iOnState, GameObject iTxtGobj)
            {
                m_onState = iOnState;
                m_txtGobj = iTxtGobj;
                // Every tab starts unselected until OnState is called.
                OffState();
            }

            public void OnState()
            {
                m_onState.SetActive(true);
            }

            public void OffState()
            {
                m_onState.SetActive(false);
            }

            public void SetLableTxt(string iTxt)
            {
                ExtendFunction.SetText(m_txtGobj,iTxt);
            }
        }

    }
    #endregion
}

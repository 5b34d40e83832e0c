/*
 * Lets the player feed experience books to the selected role, either one book per click or through
 * a planned batch that covers one level or ten levels. OnInitialSetting runs the setup: owned exp
 * books are loaded and sorted by item ID, a parallel list of per-book exp values and counts is
 * built, one cell is cloned per book, and the selected role is shown. Each use goes through
 * RequestImproveRoleExp, whose callback plays the particle, refreshes cells, counts, exp bar and
 * buttons, and on a level-up also runs the stored level-up action. Index i of m_list_expbooks,
 * m_ExpbookNew and the content's children refers to the same book. SetVFX_forUseExpBook and
 * OnRoleImproveLevelEvent should be called before any book is used, because the request callback
 * calls both stored values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowth_ExpBook : MainUIBase
{
    /// <summary>
    /// Indexed by casting an eExpBook value, so slot k holds the k-th name passed to GetGOs in
    /// Awake.
    /// </summary>
    private GameObject[] m_layout_BClazz;
    private GameObject m_group_ExpBook;
    private Transform m_ExpBookContentTrans;
    private CacheRoleIcon_SubUI m_cacheRoleIcon;
    private ParticleSystem m_particle;

    private Action m_onRoleImproveLvEvent;
    private RoleMain m_nowReviewRole;
    /// <summary>
    /// Parallel to m_list_expbooks; bookAmount is a cached count that OnUpdate_ExpbookAmount copies
    /// back from the item after every use.
    /// </summary>
    private List<RoleGrowth_ExpBook.ExpBookSimulatorNew> m_ExpbookNew = new List<RoleGrowth_ExpBook.ExpBookSimulatorNew>();
    private List<Item> m_list_expbooks = new List<Item>();

    /// <summary>
    /// In m_ExpbookNew bookAmount is the owned count; in a plan from GetList_ExpBookSimulator it is
    /// the number of books to spend.
    /// </summary>
    private class ExpBookSimulatorNew
    {
        public Item expBook;
        public int expPerBook;
        public int bookAmount;
    }

    /// <summary>
    /// Each value is an index into m_layout_BClazz, so adding or reordering entries also means
    /// reordering the names in Awake, e.g. Click_TenLv is 2 and maps to "ten_btn".
    /// </summary>
    private enum eExpBook
    {
        ExpBookScroll,
        Elmt_ExpBook,
        Click_TenLv,
        Click_OneLv,
        RoleExpBar,
        RoleExpBarText,
        Anima_LvUp,
        Txt_CurrentLv,
        Txt_MaxLv,
        Txt_RoleJob,
        Txt_RoleName,
        Root_RoleIcon,
    }

    public override void OnCreateUISend(params object[] iObjects)
    {

    }

    private void OnDestroyClick()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    /// <summary>
    /// The update is passed on to the active RoleGrowth_UIView together with the type of the UI
    /// that closed.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<RoleGrowth_UIView>(new object[] {
            RoleGrowth_UIView.eCharacterUIMessage.OnUpdateUI,
            iDestroyUIClassType
        });
    }

    public override void OnEscKeyCalled()
    {
        OnUIDismiss(OnCloseThisUI);
    }
    
    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void OnCloseThisUI()
    {
        DesrtoyUIView_MySelf();
    }

    private GameObject Layout(RoleGrowth_ExpBook.eExpBook ieExpBook)
    {
        return this.m_layout_BClazz[(int)ieExpBook];
    }
    
    private void Awake()
    {
        this.m_group_ExpBook = base.GetGO("ExpBook");
        GameObject parent = base.GetGO(this.m_group_ExpBook.transform, "BClass_EXPBook_content");
        // The name order must match eExpBook, starting with "ExpBook_mask" at index 0 for
        // ExpBookScroll.
        this.m_layout_BClazz = base.GetGOs(
            parent.transform, "ExpBook_mask",
            "expBook_content_copy",
            "ten_btn",
            "one_btn",
            "LV_UpdateExp",
            "LV_UpdateExp_BarText",
            "AClass",
            "LV_Update_Text",
            "LV_Update_Text2",
            "Hero_JobText",
            "Hero_NameText",
            "playicon");
        base.GetGO("Tip_Text").SetText(eGameText.GuideSentence.CharacterGrowth_EXPBook);
        GameObject closeBtn = base.GetGO(this.m_group_ExpBook.transform, "close_btn");
        // The component added here is the one GetComponent finds on the next line, which sets its
        // input ID.
        closeBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnDestroyClick;
        closeBtn.GetComponent<BtnClickEvent>().InputID = "01_09";
        // The scroll content is the parent of every cloned book cell, and OnUpdate_BookSlot reads
        // cells back by child index.
        this.m_ExpBookContentTrans = Layout(eExpBook.ExpBookScroll).GetComponent<UnityEngine.UI.ScrollRect>().content;   
        // The component is added to the template so each clone made in OnBookGen already carries
        // an ExpBook_SubUI.
        Layout(eExpBook.Elmt_ExpBook).AddComponent<ExpBook_SubUI>();     
        this.m_cacheRoleIcon = Layout(eExpBook.Root_RoleIcon).transform.Find_Enhance("Root").gameObject.AddComponent<CacheRoleIcon_SubUI>();       
    }

    private void Start()
    {
        // In iPhone X mode the group's top edge is moved down 119 units from the parent's top.
        if (TeldatiaDefineStatic.IsiPhoneXMode)
        {
            RectTransform _rect = this.m_group_ExpBook.transform as RectTransform;
            _rect.offsetMax = new Vector2(_rect.offsetMax.x, -119);
        }

        UIInitEnd(); 
    }

    private void OnUpdateLv_BtnRedPoint()
    {
        // Both red points stay hidden, because IsShowRedPointForClick_OneLv and
        // IsShowRedPointForClick_TenLv return false.
        Layout(eExpBook.Txt_CurrentLv).SetText(eGameText.UIPhrase.Global.lv_text, this.m_nowReviewRole.Level);
        this.Layout(eExpBook.Click_OneLv).transform.Find_Enhance("Global_RedPoint").gameObject.SetActive(IsShowRedPointForClick_OneLv());
        this.Layout(eExpBook.Click_OneLv).transform.Find_Enhance("Text").gameObject.SetText(eGameText.UIPhrase.CharacterGrowth.one_key_one_lv);
        this.Layout(eExpBook.Click_TenLv).transform.Find_Enhance("Global_RedPoint").gameObject.SetActive(IsShowRedPointForClick_TenLv());
        this.Layout(eExpBook.Click_TenLv).transform.Find_Enhance("Text").gameObject.SetText(eGameText.UIPhrase.CharacterGrowth.one_key_improve);
    }

    private void OnUpdate_RoleIcon()
    {
        this.m_cacheRoleIcon.SetRole(this.m_nowReviewRole, iRoleIcon =>
        {
            iRoleIcon.SetIconType_Role(false);
        });
    }

    public void SetVFX_forUseExpBook(ParticleSystem iParticle)
    {
        this.m_particle = iParticle;
    }

    public void OnInitialSetting()
    {
        this.m_group_ExpBook.SetActive(true);
        OnSettingRoleImproveLvLayout();
    }

    public void OnRoleImproveLevelEvent(Action iOnRoleImproveLvEvent)
    {
        this.m_onRoleImproveLvEvent = iOnRoleImproveLvEvent;
    }

    public void OnSettingReviewRole()
    {
        // The role is read again on each call, so this refreshes the screen for whichever role was
        // last clicked.
        this.m_nowReviewRole = Singleton<UIPreferecneModule>.Ins.getClickRoleMainData();
        Layout(eExpBook.Txt_RoleName).SetText(this.m_nowReviewRole.Name_byQuality);
        Layout(eExpBook.Txt_RoleJob).SetText(this.m_nowReviewRole.Title);
        Layout(eExpBook.Txt_MaxLv).SetText(eGameText.UIPhrase.Global.fraction2, this.m_nowReviewRole.MaxLv);
        OnUpdate_RoleIcon();
        UpdateRoleExpBarView();
        OnUpdateLv_BtnRedPoint();
    }

    /// <summary>
    /// The order matters: GetAllExpBook reads the sorted m_list_expbooks, OnBookGen indexes
    /// m_ExpbookNew, and OnSettingReviewRole needs the ImgBarContorller added on the first line.
    /// </summary>
    private void OnSettingRoleImproveLvLayout()
    {
        Layout(eExpBook.RoleExpBar).AddComponent<ImgBarContorller>();
        // The first argument selects the target: 1 plans enough books for ten levels and 2 for one
        // level, as read by GetList_ExpBookSimulator.
        Layout(eExpBook.Click_TenLv).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(1, this.OnClick_AutoExpUp, "-1");
        Layout(eExpBook.Click_OneLv).AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(2, this.OnClick_AutoExpUp, "01_08");
        OnSettingBookClass();
        GetAllExpBook();
        OnBookGen();
        OnSettingReviewRole();
    }

    private bool IsTargetRoleExpFull()
    {
        return this.m_nowReviewRole.IsExpFull();
    }

    private bool IsShowRedPointForClick_OneLv()
    {
        return false;
    }

    private bool IsShowRedPointForClick_TenLv()
    {
        return false;
    }

    private void UpdateRoleExpBarView()
    {
        RoleExp _roleExp = this.m_nowReviewRole.RoleExpWhitPercentage;
        ImgBarContorller _bar = Layout(eExpBook.RoleExpBar).GetComponent<ImgBarContorller>();
        // The bar width comes from the role's percentage; the text shows the max phrase when exp
        // is full, otherwise dividend over divisor.
        _bar.SetWidthBy(_roleExp.ExpPercentage);
        if (IsTargetRoleExpFull())
        {
            Layout(eExpBook.RoleExpBarText).SetText(eGameText.UIPhrase.Global.max_text);
        }else
        {
            Layout(eExpBook.RoleExpBarText).SetText(GetGameText(eGameText.UIPhrase.Global.fraction, _roleExp.ExpDividend, _roleExp.ExpDivisor));
        }
    }

    /// <summary>
    /// Builds one cell per owned book type; index i of m_list_expbooks, m_ExpbookNew and the
    /// content's children must all refer to the same book.
    /// </summary>
    private void OnBookGen()
    {
        GameObject prefab_Book = Layout(eExpBook.Elmt_ExpBook);
        GameObject parent_Book = this.m_ExpBookContentTrans.gameObject;
        int listCount = this.m_list_expbooks.Count;

        // The icon cache is told how many icons are coming before the cells are created.
        CacheItemIcon_SubUI.SetCreateIconAmount(listCount);
        for (int i = 0; i < listCount; i++)
        {
            GameObject go_Book = UnityEngine.Object.Instantiate(prefab_Book);
            go_Book.AddChild(parent_Book, false);
            go_Book.SetActive(true);
            ExpBook_SubUI expBook_SubUI = go_Book.GetComponent<ExpBook_SubUI>();
            expBook_SubUI.SetThisBookProvideExp(this.m_ExpbookNew[i].expPerBook);
            Item _expBookItem = this.m_list_expbooks[i];
            // The loop variable is copied because a C# for loop shares one i across iterations,
            // and the callback below may run after the loop ends.
            int _num = i;

            CacheItemIcon_SubUI _itemIcomCache = expBook_SubUI.GetCacheItemIcon_SubUI();
            // The callback reads the item's amount when it runs; an amount of zero switches on the
            // zero-count text colour and grey background.
            _itemIcomCache.SetItemWithLoading(_expBookItem, delegate (ItemIcon iItemIcon)
            {
                int _amount = _expBookItem.amount;
                bool _isZero = (_amount == 0);
                iItemIcon.IsSpecialTextColor_WhenNumIsZero = _isZero;
                iItemIcon.IsUseGrayBg_WhenNumIsZero = _isZero;
                iItemIcon.SetNum(_amount);
                iItemIcon.gameObject.AddComponent<BtnClickEvent>().OnBtnClickCall = delegate ()
                {
                    OnClick_ExpBook(_expBookItem);
                };
                // Only the first cell, and only when it holds books, gets input ID "01_28".
                if (_num == 0 && _amount > 0)
                {
                    iItemIcon.GetComponent<BtnClickEvent>().InputID = "01_28";
                }
            });
        }
    }

    private void OnUpdate_BookSlot()
    {
        int listCount = this.m_list_expbooks.Count;

        for (int i = 0; i < listCount; i++)
        {
            Item _expBookItem = this.m_list_expbooks[i];
            // Child i is taken to be the cell built for book i, which OnBookGen guarantees by
            // adding cells in list order.
            ExpBook_SubUI expBook_SubUI = this.m_ExpBookContentTrans.GetChild(i).GetComponent<ExpBook_SubUI>();
            CacheItemIcon_SubUI _itemIcomCache = expBook_SubUI.GetCacheItemIcon_SubUI();
            // Unlike OnBookGen this uses SetItem without loading and reuses the BtnClickEvent that
            // OnBookGen added, only replacing its click handler.
            _itemIcomCache.SetItem(_expBookItem, delegate (ItemIcon iItemIcon)
            {
                int _amount = _expBookItem.amount;
                bool _isZero = (_amount == 0);
                iItemIcon.IsSpecialTextColor_WhenNumIsZero = _isZero;
                iItemIcon.IsUseGrayBg_WhenNumIsZero = _isZero;
                iItemIcon.SetNum(_amount);
                iItemIcon.GetComponent<BtnClickEvent>().OnBtnClickCall = delegate ()
                {
                    OnClick_ExpBook(_expBookItem);
                };
            });
        }
    }

    private void OnUpdate_ExpbookAmount()
    {
        int listCount = this.m_ExpbookNew.Count;

        for (int i = 0; i < listCount; i++)
        {
            // The cached count is copied back from the stored item so later plans use the amounts
            // after a use.
            this.m_ExpbookNew[i].bookAmount = this.m_ExpbookNew[i].expBook.amount;
        }
    }

    /// <summary>
    /// With exp full the hint is chosen in order: the global level limit, then the cap from the
    /// player's level, then the role's own max; the result is false even when none of the three
    /// matches.
    /// </summary>
    private bool IsRoleCanImproveExp()
    {
        if (IsTargetRoleExpFull())
        {
            int _roleLv = this.m_nowReviewRole.Level;

            if (_roleLv >= RPS_Const.LimitRoleLvByOtherSetting)
            {
                HintViewMessge(GetGameText(eGameText.DialogSentence.message_role_lv_limit));
            }
            else if (_roleLv >= Singleton<PlayerModule>.Ins.GetLimitRoleLvByPlayerLv())
            {
                HintViewMessge(GetGameText(eGameText.DialogSentence.message_role_lv_upperbound));
            }
            else if (this.m_nowReviewRole.IsMaxLv)
            {
                HintViewMessge(eGameText.UIPhrase.CharacterGrowth.tip_lv_limit);
            }
            return false;
        }
        return true;
    }

    private void OnClick_ExpBook(Item iBook)
    {
        PlaySE("05_ClickToUse2");
        // A book with zero count only shows a hint; otherwise exactly one copy of it is requested.
        if (iBook.amount == 0)
        {
            HintViewMessge(eGameText.UIPhrase.CharacterGrowth.tip_exp_book_failure);
        }
        else if (IsRoleCanImproveExp())
        {
            OnReqImproveRoleExp(new List<Item>() { new Item(iBook.itemID,1) });
        }
    }

    private void OnReqImproveRoleExp(List<Item> iList_Item_ExpBook)
    {
        // Power is read before the request so the force hint can show the change from before to
        // after a level-up.
        int _rolePower = this.m_nowReviewRole.RolePower;

        Singleton<RoleGrowthNetWorkModule>.Ins.RequestImproveRoleExp(this.m_nowReviewRole, iList_Item_ExpBook, delegate (bool iRoleLvImprove)
        {
            this.m_particle.Play();
            AfterEatExpBook();

            if (iRoleLvImprove)
            {
                PlaySE("42_Champion_levelup");
                Layout(eExpBook.Anima_LvUp).GetComponent<Animator>().Play("AClass_Anima");
                OnUpdate_RoleIcon();

                Singleton<HintForceViewModule>.Ins.ShowFightingForce(_rolePower, m_nowReviewRole.RolePower);
                m_onRoleImproveLvEvent();
            }
        });
    }

    /// <summary>
    /// Books are spent in list order: a book type whose whole stack covers what remains returns
    /// true, otherwise its full value is subtracted. Example: need 250 with 2 books of 100 then 1
    /// of 500 gives 200 &lt; 250, remainder 50, then 500 ≥ 50, so true.
    /// </summary>
    private bool IsExpBookEnoughToSupplyRoleExp(int iNeedExpToImproveLv)
    {
        int listCount = this.m_ExpbookNew.Count;

        for (int i = 0; i < listCount; i++)
        {
            int _bookAmount = this.m_ExpbookNew[i].bookAmount;
            if (_bookAmount > 0)
            {
                int _expPerBook = this.m_ExpbookNew[i].expPerBook;

                for (int bookCount = 1;  bookCount <= _bookAmount; bookCount++)
                {
                    if ((bookCount *_expPerBook) >= iNeedExpToImproveLv)
                    {
                        return true;
                    }
                }
                iNeedExpToImproveLv -= _bookAmount * _expPerBook;
            }
        }
        return false;
    }

    private bool IsExpBookEnough_ImproveOneLv()
    {
        return IsExpBookEnoughToSupplyRoleExp(this.GetNeedExpForNextLv());
    }

    private bool IsExpBookEnough_ImproveTenLv()
    {
        return IsExpBookEnoughToSupplyRoleExp(this.GetNeedExpForTenLv());
    }

    private int GetNeedExpForNextLv()
    {
        // The exp left for the next level is taken as ExpMax minus ExpDiff.
        return this.m_nowReviewRole.ExpMax - this.m_nowReviewRole.ExpDiff;
    }

    private int GetNeedExpForTenLv()
    {
        // The exp needed for ten levels is the role's exp total at level+10 for its qualification
        // minus its current Exp.
        return RPSUtility.Logic.GetRoleExp_ByCheckLv(this.m_nowReviewRole.Level + 10, this.m_nowReviewRole.GetQualification()) - this.m_nowReviewRole.Exp;
    }

    /// <summary>
    /// Plans greedily in item-ID order: whole stacks are taken while they fall short, then the next
    /// stack gives just enough books, rounded up, and the loop stops. Example: need 350 with 2
    /// books of 100 and 3 of 500 gives all 100s (remainder 150), then ceil(0.3) = 1 of 500. If
    /// every stack falls short, the plan holds all owned books; the plan is empty when no count is
    /// above zero.
    /// </summary>
    private List<ExpBookSimulatorNew> GetList_ExpBookSimulator(int iType)
    {
        // Type 2 plans one level; any other value, including 1 from the ten-level button, plans
        // ten levels.
        int remainingExp = (iType == 2) ? this.GetNeedExpForNextLv() : this.GetNeedExpForTenLv();
        List<ExpBookSimulatorNew> bookPlan = new List<ExpBookSimulatorNew>();

        int listCount = this.m_ExpbookNew.Count;

        for (int i = 0; i < listCount; i++)
        {
            ExpBookSimulatorNew expBookSimulator = this.m_ExpbookNew[i];

            if (expBookSimulator.bookAmount > 0)
            {
                float count = remainingExp / (float)expBookSimulator.expPerBook;
                if (count > expBookSimulator.bookAmount)
                {
                    // The cached entry itself is added, which works because its bookAmount already
                    // equals the whole owned stack.
                    bookPlan.Add(expBookSimulator);
                    remainingExp -= expBookSimulator.bookAmount * expBookSimulator.expPerBook;
                }
                else
                {
                    // Rounding up makes the partial stack reach at least the remaining exp, so the
                    // plan can overshoot by less than one book.
                    int atLeastCount = (int)System.Math.Ceiling((double)count);
                    bookPlan.Add(new ExpBookSimulatorNew
                    {
                        expBook = expBookSimulator.expBook,
                        expPerBook = expBookSimulator.expPerBook,
                        bookAmount = atLeastCount
                    });
                    remainingExp -= expBookSimulator.expPerBook * atLeastCount;

                    break;
                }
            }
        }

        return bookPlan;
    }

    /// <summary>
    /// iState is the number bound to the button in OnSettingRoleImproveLvLayout and is passed to
    /// GetList_ExpBookSimulator unchanged.
    /// </summary>
    private void OnClick_AutoExpUp(bool bi,int iState)
    {
        PlaySE("09_ClickToFeed");
        if (IsRoleCanImproveExp())
        {
            List<ExpBookSimulatorNew> _list_BookSimulator = GetList_ExpBookSimulator(iState);

            if (_list_BookSimulator.Count == 0)
            {
                HintViewMessge(GetGameText(eGameText.DialogSentence.message_no_expbook));
            }
            else
            {
                List<Item> _list_item = new List<Item>();
                int listCount_SimulatorBook = _list_BookSimulator.Count;
                for (int i = 0; i < listCount_SimulatorBook; i++)
                {
                    ExpBookSimulatorNew _expBook = _list_BookSimulator[i];

                    // Each plan entry becomes one request item holding the book's ID and the
                    // number of books to spend.
                    _list_item.Add(new Item(_expBook.expBook.itemID,_expBook.bookAmount));
                }
                OnReqImproveRoleExp(_list_item);
            }
        }
    }

    /// <summary>
    /// Cells are refreshed from item amounts first, then the cached counts, so the bar and buttons
    /// see the counts after the use.
    /// </summary>
    private void AfterEatExpBook()
    {
        this.OnUpdate_BookSlot();
        this.OnUpdate_ExpbookAmount();
        this.UpdateRoleExpBarView();
        this.OnUpdateLv_BtnRedPoint();
    }

    private void GetAllExpBook()
    {
        int count = this.m_list_expbooks.Count;
        for (int i = 0; i < count; i++)
        {
            // Exp per book is baseValue scaled by jobMatchEffectPercent over 10000, then
            // truncated; baseValue 1000 with 15000 gives 1500.
            ExpBooksData expBookData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExpBooksData>(ExcelEnum.ExpBooksData.itemID, this.m_list_expbooks[i].itemID);
            this.m_ExpbookNew.Add(new ExpBookSimulatorNew()
            {
                expBook = this.m_list_expbooks[i],
                expPerBook = (int)(expBookData.baseValue * (expBookData.jobMatchEffectPercent / 10000f)),
                bookAmount = this.m_list_expbooks[i].amount
            });
        }
    }

    private void OnSettingBookClass()
    {
        // Only items whose use type is expbooks are listed.
        eItemUseType[] itemUer = new eItemUseType[] { eItemUseType.expbooks };

        this.m_list_expbooks = Singleton<ItemModule>.Ins.GetItemsInSettings(itemUer);
        // Sorting by item ID fixes both the cell order on screen and the order
        // GetList_ExpBookSimulator spends books in.
        this.m_list_expbooks.Sort(delegate (Item x, Item y)
        {
            return x.itemID.CompareTo(y.itemID);
        });
    }

    /// <summary>
    /// One book cell; Awake adds the item icon cache under "root", which OnBookGen and
    /// OnUpdate_BookSlot fetch through GetCacheItemIcon_SubUI.
    /// </summary>
    public class ExpBook_SubUI : SubUIBase
    {
        private GameObject m_txt_exp;
        private GameObject m_root;
        private CacheItemIcon_SubUI m_cacheItemIcon;

        private void Awake()
        {
            this.m_txt_exp = base.GetGO("Text");
            this.m_root = base.GetGO("root");
            this.m_cacheItemIcon = m_root.AddComponent<CacheItemIcon_SubUI>();
        }

        public CacheItemIcon_SubUI GetCacheItemIcon_SubUI()
        {
            return this.m_cacheItemIcon;
        }

        public void SetThisBookProvideExp(int iProvideExp)
        {
            // The label shows the exp one book gives, as computed in GetAllExpBook.
            this.m_txt_exp.SetText(eGameText.UIPhrase.Global.plus_exp, iProvideExp);
        }
    }
}

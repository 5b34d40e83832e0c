/*
 * Runs an activity exchange screen. Start caches named child objects, fills fixed labels and
 * icons, and asks DragonNetWorkModule for the refresh time. Only after that reply does it load the
 * exchange list and build one row per entry: a cost icon, up to three option icons, and enabled,
 * disabled or done buttons. While DragonModule is not in its extended state, Update runs the
 * refresh and activity-end countdowns and switches the screen to the extended state once the end
 * time passes. DragonModule.iconIsLoading is shared state: exchange and refresh clicks are ignored
 * while it is raised, and closing the view clears the module's cached lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using com.teldatia.game.protobuf;

public class DragonMain_UIView : MainUIBase
{
    #region  裸mainUI結構設定Data

    /// <summary>
    /// Names passed to GetGOs in one batch. Their order must match eRefreshContent, because each
    /// enum value is used as an index into m_refreshContentObj (for example, refreshTime is 0,
    /// which is "TimeText").
    /// </summary>
    private string[] str_refreshContent = new string[] { "TimeText", "HeandRefreshBtn", "PayText", "DateText", "EcoinText", "RewardListBtn", "ChangeBtn", "IconRoot", "Item2NumText", "Item1NumText" };
    /// <summary>
    /// Child paths inside a cloned exchange row, indexed by eExchangeContent. The first path holds
    /// the row's cost icon and the other three are the button states.
    /// </summary>
    private string[] str_exchangeContent = new string[] { "Icon/icon_exchange_root", "ExchangeBtnOn", "ExchangeBtnComplete", "ExchangeBtnOff" };
    /// <summary>
    /// Option icon slots in a row, indexed by option position j in UpdateExchangeContent. A row's
    /// exchangeItemList may therefore hold at most three entries.
    /// </summary>
    private string[] str_getIcon = new string[] { "GetIcon_1/icon_img_root", "GetIcon_2/icon_img_root", "GetIcon_3/icon_img_root" };

    /// <summary>
    /// Indexes into str_exchangeContent. Keep both in the same order.
    /// </summary>
    private enum eExchangeContent
    {
        exchangeIconRoot,
        exchangeBtn,
        haveExchange,
        exchangeOffBtn
    }

    /// <summary>
    /// Indexes into str_refreshContent and m_refreshContentObj. Ten values for ten names.
    /// </summary>
    private enum eRefreshContent
    {
        refreshTime,
        refreshBtn,
        refreshPayEcoinNum,
        activityDate,
        totalContributionNum,
        rewardListBtn,
        changeBtn,
        contributionIcon,
        valueTotal,
        value
    }

    //ID介面數值
    private GameObject[] m_refreshContentObj;
    /// <summary>
    /// Parent of the generated exchange rows. UpdateExchangeContent destroys and refills its
    /// children, and UpdateBtn reads them back by index.
    /// </summary>
    private GameObject m_listMain;
    /// <summary>
    /// Template row that is cloned once per exchange entry.
    /// </summary>
    private GameObject m_listSample;

    /// <summary>
    /// Activity countdown label. It is also hidden by SetRefreshContent when the activity has no
    /// end time.
    /// </summary>
    private GameObject m_activityTimeText;
    private GameObject m_btnreturn;

    #endregion

    /// <summary>
    /// Nothing is sent on creation. All setup happens in Start.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {

    }

    /// <summary>
    /// Re-applies the reward tip dot, the currency bar and the hidden home info objects. These are
    /// the same global calls Start makes, so the shared bars match this screen again.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        //重新確認任務提示
        GetGO(m_refreshContentObj[(int)eRefreshContent.rewardListBtn].transform, "Tip").SetActive(Singleton<DragonModule>.Ins.GetAllReceiveStatus());
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, eCurrencyType.Diamond, eCurrencyType.Coin, eCurrencyType.Coins_Ancient);
        Singleton<Home_UIView>.Ins.OnUIMessage(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
    }

    /// <summary>
    /// Unlike OnDirectlyCloseThisUI, this path lets OnUIDismiss finish before the object is
    /// destroyed. Both paths clear the module's cached lists first.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        EixtActivityReSet();
        OnUIDismiss(() => { DesrtoyUIView_MySelf(); });
    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// Destroys the object at once, with no dismiss step, after the same module reset as the Esc
    /// path.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        EixtActivityReSet();
        Destroy(gameObject);
    }

    /// <summary>
    /// Cached in Start. Update and every handler read it, so it must be set before the first
    /// Update.
    /// </summary>
    DragonModule m_dragonModule;

    /// <summary>
    /// Number of icons whose load callback has run during the current rebuild. Reset to 0 at the
    /// start of UpdateExchangeContent.
    /// </summary>
    int iconLoadOkCount;
    /// <summary>
    /// Expected icon total for the current rebuild. UpdateExchangeContent recomputes it before any
    /// row is built, so this starting value is replaced on the first rebuild.
    /// </summary>
    int iconLoadCount = 12;

    /// <summary>
    /// The order matters here. SetUIObject fills m_refreshContentObj and the list roots, and every
    /// later call indexes into them.
    /// </summary>
    void Start()
    {
        m_dragonModule = Singleton<DragonModule>.Ins;

        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseChat);
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, eCurrencyType.Diamond, eCurrencyType.Coin, eCurrencyType.Coins_Ancient);
        Singleton<Home_UIView>.Ins.OnUIMessage(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);

        SetUIObject();
        SetContributionShowUI();

        // Recomputes the extended state from the module before anything reads it. In the extended
        // state both countdowns show placeholders, because Update will not tick them.
        m_dragonModule.SetExtendedState(m_dragonModule.checkExtendedState());
        if (m_dragonModule.isExtendedState)
        {
            ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.refreshTime], string.Format(GetGameText(eGameText.UIPhrase.Global.time_text), "--", "--", "--"));
            ExtendFunction.SetText(m_activityTimeText, GetGameText(eGameText.UIPhrase.DragonTreasure.activity_time_out));
        }

        // The exchange list is loaded only after the refresh time reply, so SetList and the
        // countdown see the fetched m_refreshTime.
        Singleton<DragonNetWorkModule>.Ins.RequestGetRefreshTime(() =>
        {
            SetList();
        });

        // Wires the refresh, reward and exchange-list buttons. It runs once, because each call
        // adds a new BtnClickEvent component.
        SetContribution();
    }



    /// <summary>
    /// Ticks the countdowns every frame until SetTime itself switches the module to the extended
    /// state. After that, ticking stops.
    /// </summary>
    void Update()
    {
        if (!m_dragonModule.isExtendedState)
        {
            SetTime();
        }
    }

    /// <summary>
    /// Updates two countdowns from TimeModule.ServerTime. The first is time until m_refreshTime,
    /// shown as hours, minutes and seconds. The second is time until the activity end, shown as
    /// days, hours, minutes and seconds. Once the end time is reached it applies the expired
    /// layout.
    /// </summary>
    void SetTime()
    {
        if (m_refreshContentObj[(int)eRefreshContent.refreshTime] != null)
        {
            TimeSpan t;
            // Computed before the sign check. Past the refresh time the difference is negative, so
            // the else branch prints zeros instead.
            t = m_dragonModule.m_refreshTime - Singleton<TimeModule>.Ins.ServerTime;
            string time = GetGameText(eGameText.UIPhrase.Global.time_text);
            //避免剩餘時間顯示的-數值
            if (m_dragonModule.m_refreshTime >= Singleton<TimeModule>.Ins.ServerTime)
            {
                ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.refreshTime], string.Format(time, t.Hours, t.Minutes, t.Seconds));
            }
            else
            {
                ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.refreshTime], string.Format(time, 0, 0, 0));
            }
        }

        // An end time of -1 means the activity has no end, and this block is skipped. The null
        // check covers frames that run before SetUIObject has found the label.
        if (m_dragonModule.GetDragonActivityEndTime() != -1 && m_activityTimeText != null)
        {
            DateTime timeEnd = Utility.ServerLongToDateTime(m_dragonModule.GetDragonActivityEndTime());
            TimeSpan serverTimeSpan = timeEnd - Singleton<TimeModule>.Ins.ServerTime;
            string time = GetGameText(eGameText.UIPhrase.Global.dayTime);
            //避免剩餘時間顯示的-數值
            if (timeEnd >= Singleton<TimeModule>.Ins.ServerTime)
            {
                // Example: an end time 2 days, 3 h, 4 min and 5 s away passes 2, 3, 4 and 5 to the
                // dayTime format.
                ExtendFunction.SetText(m_activityTimeText, string.Format(time, serverTimeSpan.Days, serverTimeSpan.Hours, serverTimeSpan.Minutes, serverTimeSpan.Seconds));
            }
            else
            {
                ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.refreshTime], string.Format(GetGameText(eGameText.UIPhrase.Global.time_text), "--", "--", "--"));
                ExtendFunction.SetText(m_activityTimeText, GetGameText(eGameText.UIPhrase.DragonTreasure.activity_time_out));
                // Setting the extended state makes Update stop calling SetTime, so this expiry
                // branch runs once. It hides the row list and banner, and SetRefreshContent then
                // greys the refresh button and shows the extended notice.
                m_dragonModule.SetExtendedState(true);
                m_listMain.SetActive(false);
                SetRefreshContent();

                GetGO("Banner").SetActive(false);
            }
        }
    }

    /// <summary>
    /// Looks up every named object used later, creates the return and home buttons, and fills fixed
    /// localized labels. It also starts async prefab loads for two item icons, which attach
    /// whenever they finish.
    /// </summary>
    void SetUIObject()
    {
        // Any name that is not found leaves its slot as whatever GetGOs returns. Later code
        // indexes these slots without checking.
        m_refreshContentObj = GetGOs(str_refreshContent);
        m_listMain = GetGO("Connet");
        m_listSample = GetGO("ExchangeListCopy");
        m_promolistMain = GetGO(GetGO("ItemPromo").transform, "Content");
        m_promolistSample = GetGO(GetGO("ItemPromo").transform, "Item_Copy");


        //回首頁按鈕
        m_btnreturn = CreateReturnButton_AndAutoAddParent();
        m_btnreturn.AddComponent<ReturnBtnScript>();
        // The return button runs the same OnEscKeyCalled path as the Esc key, so the module reset
        // and dismiss also happen here.
        m_btnreturn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Treasure));
        m_btnreturn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "15_19");
        GameObject m_btnhome = CreateHomeButton_AndAutoAddParent();
        m_btnhome.GetComponent<BtnClickEvent>().InputID = "15_20";


        //玩家貢獻點數icon
        string itemIcon = Singleton<ItemModule>.Ins.GetItem(200000018).ItemDataSetting.uiAssetID;
        GameObject iconObj = m_refreshContentObj[(int)eRefreshContent.contributionIcon];
        // The contribution icon is created only when the item setting has a real asset id. Neither
        // null nor "-1" triggers a load.
        if (itemIcon != "-1" && itemIcon != null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(itemIcon, (_obj) =>
            {
                Utility.AddChild(_obj, iconObj);
            });
        }

        ExtendFunction.SetText(GetGO(GetGO("ActivtyImage").transform, "ActivtyTitle_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.time_activity));
        ExtendFunction.SetText(GetGO("TimeTitle_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.time_count));
        ExtendFunction.SetText(GetGO("TotalText"), GetGameText(eGameText.UIPhrase.DragonTreasure.contribution_my));

        ExtendFunction.SetText(GetGO("Tip1Text"), GetGameText(eGameText.GuideSentence.treasure_reset));

        ExtendFunction.SetText(GetGO(m_refreshContentObj[(int)eRefreshContent.rewardListBtn].transform, "Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.reward));
        ExtendFunction.SetText(GetGO(m_refreshContentObj[(int)eRefreshContent.changeBtn].transform, "Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.coin_exchange));

        ExtendFunction.SetText(GetGO("Title1_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.exchange_item));
        ExtendFunction.SetText(GetGO("Title2_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.exchange_reward));

        ExtendFunction.SetText(GetGO("ExtendedText"), GetGameText(eGameText.DialogSentence.message_content_dragon_not_exchange));

        ExtendFunction.SetText(GetGO("AutoRefreshTipText"), GetGameText(eGameText.UIPhrase.DragonTreasure.refresh_count));
        ExtendFunction.SetText(GetGO("HeandRefreshTipText"), GetGameText(eGameText.UIPhrase.DragonTreasure.refresh_get));

        ExtendFunction.SetText(GetGO("ItemText"), GetGameText(eGameText.UIPhrase.DragonTreasure.contribution_my));
        ExtendFunction.SetText(GetGO(m_refreshContentObj[(int)eRefreshContent.refreshBtn].transform, "Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.refresh));

        ExtendFunction.SetText(GetGO(GetGO("ItemPromo").transform, "Title_Text"), GetGameText(eGameText.UIPhrase.DragonTreasure.promo_tip));

        //取道具icon
        string itemIconUI = Singleton<ItemModule>.Ins.GetItem(200000001).ItemDataSetting.uiAssetID;
        // There is no "-1" or null check here, unlike the contribution icon above. The loaded
        // prefab is parented under the refresh button's UiItemRoot.
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(itemIconUI, (_obj) =>
        {
            Utility.AddChild(_obj, GetGO(m_refreshContentObj[(int)eRefreshContent.refreshBtn].transform, "UiItemRoot"));
        });

        // Walks ActivtyTime, then Image, then ActivtyTitle_Text. Any missing step fails at the
        // .transform access.
        m_activityTimeText = GetGO(GetGO(GetGO("ActivtyTime").transform, "Image").transform, "ActivtyTitle_Text");
    }


    #region  玩家貢獻道具設定

    private GameObject m_promolistMain;
    private GameObject m_promolistSample;
    /// <summary>
    /// Clones one promo entry per item in the module's contribution show list and fills its
    /// Icon_root. The list is built once in Start and not rebuilt later.
    /// </summary>
    void SetContributionShowUI()
    {
        List<ExchangeItemClass> exchangeList = Singleton<DragonModule>.Ins.GetContributionShowIconList();
        for (int i = 0; i < exchangeList.Count; i++)
        {
            GameObject itemObj = null;
            itemObj = Instantiate(m_promolistSample);
            Utility.AddChild(itemObj, m_promolistMain);
            itemObj.SetActive(true);
            GameObject _iconObj = GetGO(itemObj.transform, "Icon_root");
            SetContributionShowIcon(exchangeList[i], _iconObj);
        }
    }

    /// <summary>
    /// Shows only the first reward of the entry (index 0 of exchangeItemList and exItemAmountList).
    /// For item ids, isShow chooses the icon: 101–199 shows a role preview, 201–299 shows an equip
    /// preview, and 301–399 shows the item itself. Any other isShow value shows nothing. Other id
    /// kinds are handled by the id-type checks, and unsupported kinds only log.
    /// </summary>
    void SetContributionShowIcon(ExchangeItemClass iExchangeData, GameObject iIconUI)
    {
        int showType = iExchangeData.isShow;
        int rewardID = iExchangeData.exchangeItemList[0];
        int rewardAmount = iExchangeData.exItemAmountList[0];

        if (ExtendFunction.IsItem(rewardID))
        {
            // Example: isShow 150 falls in 101–199, so rewardID is treated as a role preview and a
            // role icon is drawn in the slot.
            if (showType >= 101 && showType <= 199)
            {
                RoleMain roleMain = Singleton<RoleMainModule>.Ins.GetRoleByPreview(rewardID);
                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(roleMain, (iRoleMain, iRoleMainIcon) =>
                {
                    iRoleMainIcon.SetIconType_Role(false);
                    iRoleMainIcon.LongPressEnterLibary();
                    // AddChild_OnlyMe is used for the role icon and plain AddChild for the other
                    // kinds.
                    Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iIconUI);
                }, false, true);
            }
            else if (showType >= 201 && showType <= 299)
            {
                // The preview lookup may return an equip without setting data. That case logs and
                // leaves the slot empty.
                Equip equip = Singleton<EquipModule>.Ins.GetEquipByPreview(rewardID);
                if (equip.EquipDataSetting == null)
                {
                    Debug.LogWarning("碎片轉換顯示完整裝備=>沒有對應此ID的資料 : " + rewardID);
                    return;
                }

                Singleton<GlobalIconModule>.Ins.GetEquipIcon(equip, (iEquip, iEquipIcon) =>
                {
                    Utility.AddChild(iEquipIcon.gameObject, iIconUI);
                });
            }
            else if (showType >= 301 && showType <= 399)
            {
                Item item = new Item(rewardID, rewardAmount);
                if (item.ItemDataSetting == null)
                {
                    Debug.LogWarning("Item=>沒有對應此ID的資料 : " + rewardID);
                    return;
                }

                Singleton<GlobalIconModule>.Ins.GetItemIcon(item, (iItem, iItemIcon) =>
                {
                    Utility.AddChild(iItemIcon.gameObject, iIconUI);
                });
            }
        }
        else if (ExtendFunction.IsEquip(rewardID))
        {
            // An equip id is drawn as a single piece (amount 1), whatever its listed amount.
            Equip eq = new Equip(rewardID, 1);
            if (eq.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + rewardID);
                return;
            }
            
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(eq, (iEquip, iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, iIconUI);
            });
        }
        else if (ExtendFunction.IsGem(rewardID))
        {
            Debug.LogWarning("目前無寶珠資料");
            return;
        }
        else if (ExtendFunction.IsRoleMain(rewardID))
        {
            Debug.LogWarning("目前不會直接給一整隻角色,只會給碎片!");
            return;
        }
        else if (ExtendFunction.IsCostumes(rewardID))
        {
            Costume costume = Singleton<CostumeModule>.Ins.GetCostume(rewardID);
            if (costume.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + rewardID);
                return;
            }

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costume, (iCostume, iCostumeIcon) =>
            {
                Utility.AddChild(iCostumeIcon.gameObject, iIconUI);
            });
        }
        else
        {
            Debug.LogWarning("It cant handle for setting id : " + rewardID);
        }
    }

    #endregion


    /// <summary>
    /// Picks the list type sent to the server. It stays 0 unless the module is not extended and
    /// teaching point 890000004 can trigger, in which case it is 4. Teaching is checked before the
    /// list is requested, so m_teachingListType is set by the time the request and
    /// UpdateExchangeContent read it.
    /// </summary>
    public void SetList()
    {
        m_teachingListType = 0;
        TeachingModule teachingModule = Singleton<TeachingModule>.Ins;
        if (!m_dragonModule.isExtendedState)
        {
            //教學----------------
            teachingModule.CheckTeachingPoint_And_Trigger(890000004);
            if (teachingModule.isTeachingID_CanBeTrigger(890000004))
            {
                m_teachingListType = 4;
            }
            //-------------------
        }
        else
        {
            teachingModule.CheckTeachingPoint_And_Trigger(890000003);
        }

        // A cached non-empty list is reused without a request. EixtActivityReSet empties it on
        // close, so the next open fetches again.
        if (m_dragonModule.GetNormalExchangeItemList().Count <= 0)
        {
            Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(m_teachingListType, () =>
            {
                UpdateExchangeContent();

                UIInitEnd();
                // Both branches end with the same three steps, so rows, the init signal and the
                // delayed banner do not depend on whether the list came from cache.
                StartCoroutine(DelayBanner());
            });
        }
        else
        {
            UpdateExchangeContent();

            UIInitEnd();
            StartCoroutine(DelayBanner());
        }
    }

    /// <summary>
    /// Waits 1.5 s, then configures the banner. This runs once per SetList call.
    /// </summary>
    IEnumerator DelayBanner()
    {
        yield return new WaitForSeconds(1.5f);
        SetupActivityBanner();
    }



    #region Banner設定
    /// <summary>
    /// Shows the banner only when the object exists, the module is not extended, and BannerModule
    /// has at least one dragon banner. A null banner list returns early and leaves the banner's
    /// current active state unchanged.
    /// </summary>
    void SetupActivityBanner()
    {
        GameObject banner = GetGO("Banner");
        if (banner == null || Singleton<BannerModule>.Ins.GetDragonBanner() == null) return;
        if (m_dragonModule.isExtendedState == false)
        {
            if (Singleton<BannerModule>.Ins.GetDragonBanner().Count > 0)
            {
                banner.SetActive(true);
                GameObject bannerscroller = GetGO("Scroller");
                ActivityArea_Banner_AutoController bannerController = bannerscroller.GetComponent<ActivityArea_Banner_AutoController>();
                // The controller is added only when it is missing, so repeated calls keep a single
                // controller on the scroller.
                if (bannerController == null)
                {
                    bannerController = bannerscroller.AddComponent<ActivityArea_Banner_AutoController>();
                }
            }
            else
            {
                banner.SetActive(false);
            }
        }
        else
        {
            banner.SetActive(false);
        }

    }
    #endregion



    #region 兌換列表設定

    /// <summary>
    /// With optionIndex at -1, the row's currency icon is drawn. Otherwise option optionIndex is drawn. Only a
    /// successful load increments iconLoadOkCount and invokes callback.
    /// </summary>
    private void SetIcon(ExchangeItemClass iExchangeData, GameObject iIconUI, Action callback, int optionIndex = -1)
    {
        int iconId = iExchangeData.currencyID;
        int iconAmount = iExchangeData.currencyAmount;
        // With an option index, the icon and amount come from that option. The amount is taken by
        // index only when both lists have the same length. Otherwise it is 0, with a warning.
        if (optionIndex != -1)
        {
            iconId = iExchangeData.exchangeItemList[optionIndex];
            if (iExchangeData.exchangeItemList.Count == iExchangeData.exItemAmountList.Count)
            {
                iconAmount = iExchangeData.exItemAmountList[optionIndex];
            }
            else
            {
                Debug.LogWarning("**exchangeItemList 和 exItemAmountList長度不一致**");
                iconAmount = 0;
            }
        }

        // Each failure branch below clears iconIsLoading without calling callback.
        // UpdateExchangeContent's final check relies on that flag to drop the overlay when an icon
        // cannot load.
        if (ExtendFunction.IsItem(iconId))
        {
            Item _item = new Item(iconId, iconAmount);
            if (_item.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + iconId);
                m_dragonModule.iconIsLoading = false;
                return;
            }

            Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (iItem, iItemIcon) =>
            {
                // The count badge shows the amount from the option or from currencyAmount. For
                // equip and costume icons no amount is set.
                iItemIcon.SetNum(_item.amount);
                Utility.AddChild(iItemIcon.gameObject, iIconUI);
                iconLoadOkCount++;
                callback();
            });
        }
        else if (ExtendFunction.IsEquip(iconId))
        {
            Equip eq = new Equip(iconId, 1);
            if (eq.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + iconId);
                m_dragonModule.iconIsLoading = false;
                return;
            }

            Singleton<GlobalIconModule>.Ins.GetEquipIcon(eq, (iEquip, iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, iIconUI);
                iconLoadOkCount++;
                callback();
            });
        }
        else if (ExtendFunction.IsGem(iconId))
        {
            Debug.LogWarning("目前無寶珠資料");
            m_dragonModule.iconIsLoading = false;
            return;
        }
        else if (ExtendFunction.IsRoleMain(iconId))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
            m_dragonModule.iconIsLoading = false;
            return;
        }
        else if (ExtendFunction.IsCostumes(iconId))
        {
            Costume costume = Singleton<CostumeModule>.Ins.GetCostume(iconId);
            if (costume.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + iconId);
                m_dragonModule.iconIsLoading = false;
                return;
            }

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(costume, (iCostume, iCostumeIcon) =>
            {
                Utility.AddChild(iCostumeIcon.gameObject, iIconUI);
                iconLoadOkCount++;
                callback();
            });
        }
        else
        {
            Debug.LogWarning("It cant handle for setting id : " + iconId);
            m_dragonModule.iconIsLoading = false;
        }
    }


    /// <summary>
    /// 4 while the teaching list is active, otherwise 0. It is set by SetList, sent with exchange
    /// and list requests, and put back to 0 by OnExchang.
    /// </summary>
    int m_teachingListType = 0;
    /// <summary>
    /// Rebuilds all exchange rows from the module's normal list. It also sets up the loading
    /// overlay and keeps it up until every icon has loaded or one has failed. Callers must have
    /// filled the list first, directly or through RequestGetExchangeList.
    /// </summary>
    public void UpdateExchangeContent()
    {
        //讀取中
        Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(true);

        // The flag and counter are reset before any icon request starts, so callbacks from this
        // rebuild compare against fresh values.
        m_dragonModule.iconIsLoading = true;
        iconLoadOkCount = 0;
        // Clears the previous rows so the list matches the module data after a refresh or
        // exchange.
        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            GameObject itemObj = m_listMain.transform.GetChild(i).gameObject;
            Destroy(itemObj);
        }


        if (!m_dragonModule.isExtendedState)
        {
            #region 交換物品顯示


            List<ExchangeItemClass> exchangeList = m_dragonModule.GetNormalExchangeItemList();
            // Every row needs one cost icon plus one icon per option. Example: 3 rows with 2
            // options each need 3 × (1 + 2) = 9 icon loads before the overlay drops.
            iconLoadCount = 0;
            for (int i = 0; i < exchangeList.Count; i++)
            {
                iconLoadCount += 1 + exchangeList[i].exchangeItemList.Count;
            }
            for (int i = 0; i < exchangeList.Count; i++)
            {
                GameObject itemObj = null;
                itemObj = Instantiate(m_listSample);
                Utility.AddChild(itemObj, m_listMain);
                itemObj.SetActive(true);
                if (itemObj != null)
                {
                    // Find on a path that is not in the template returns null, and .gameObject
                    // then throws.
                    GameObject _iconObj = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.exchangeIconRoot]).gameObject;

                    //目標
                    SetIcon(exchangeList[i], _iconObj, () =>
                    {
                        // The overlay stays up until iconLoadOkCount reaches iconLoadCount or an icon fails.
                        if (iconLoadOkCount >= iconLoadCount)
                        {
                            m_dragonModule.iconIsLoading = false;
                            Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(false);
                        }
                    });

                    //選項
                    for (int j = 0; j < exchangeList[i].exchangeItemList.Count; j++)
                    {
                        // j also indexes str_getIcon, so options beyond the third would index past
                        // that array.
                        _iconObj = itemObj.transform.Find(str_getIcon[j]).gameObject;
                        SetIcon(exchangeList[i], _iconObj, () =>
                        {
                            if (iconLoadOkCount >= iconLoadCount)
                            {
                                m_dragonModule.iconIsLoading = false;
                                Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(false);
                            }
                        }, j);
                    }


                    GameObject btnObj_On = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.exchangeBtn]).gameObject;
                    // The click handler receives this row's ExchangeItemClass, so OnExchangeClick
                    // knows which exchange id and cost to use.
                    btnObj_On.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<com.teldatia.game.protobuf.ExchangeItemClass>(exchangeList[i], OnExchangeClick, "-1");
                    // Only the first row's exchange button gets InputID "15_21"; the other rows
                    // keep the "-1" passed above.
                    if (i == 0)//第一個兌換的按鈕強制給值
                    {
                        btnObj_On.GetComponent<BtnClickEvent>().InputID = "15_21";
                    }
                    ExtendFunction.SetText(btnObj_On.transform.Find("Text").gameObject, GetGameText(eGameText.UIPhrase.DragonTreasure.exchange));

                    GameObject btnObj_Off = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.exchangeOffBtn]).gameObject;
                    // The disabled button only plays a sound and shows the not-enough hint. No
                    // request is sent.
                    btnObj_Off.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
                    {
                        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
                        Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_not_enough_exchangeItem));
                    };
                    ExtendFunction.SetText(btnObj_Off.transform.Find("Text").gameObject, GetGameText(eGameText.UIPhrase.DragonTreasure.exchange));

                    GameObject iconObj_S = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.haveExchange]).gameObject;

                    // Button state: isExchanged 0 shows On when the backpack holds at least
                    // currencyAmount of currencyID, and Off otherwise. isExchanged 1 shows the
                    // done icon only. Any other value leaves the template's defaults.
                    if (exchangeList[i].isExchanged == 0)
                    {
                        //消耗幣種達成
                        if (m_dragonModule.GetBackPackItemAmount(exchangeList[i].currencyID) >= exchangeList[i].currencyAmount)
                        {
                            btnObj_On.SetActive(true);
                            btnObj_Off.SetActive(false);
                        }
                        else
                        {
                            btnObj_On.SetActive(false);
                            btnObj_Off.SetActive(true);
                        }
                        iconObj_S.SetActive(false);

                    }
                    else if (exchangeList[i].isExchanged == 1)
                    {
                        btnObj_On.SetActive(false);
                        btnObj_Off.SetActive(false);
                        iconObj_S.SetActive(true);
                    }

                    // On the teaching list every row is forced to the enabled button, whatever its
                    // exchanged or affordable state.
                    if (m_teachingListType == 4)
                    {
                        btnObj_On.SetActive(true);
                        btnObj_Off.SetActive(false);
                        iconObj_S.SetActive(false);
                    }
                }
            }
            // Covers two cases. Either icon loading has already cleared the flag (a failure or no
            // rows), or every icon loaded synchronously during the loop. If neither holds, the
            // overlay stays up and the load callbacks close it.
            if (!m_dragonModule.iconIsLoading || iconLoadOkCount >= iconLoadCount)
            {
                m_dragonModule.iconIsLoading = false;
                Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(false);
            }
            #endregion
        }
        else
        {
            m_dragonModule.iconIsLoading = false;
            Singleton<LoadingViewModule>.Ins.AlphaLoading_Betty(false);
        }

        // Runs on both branches, so the date range, price, balance and extended notice always
        // match the current state.
        SetRefreshContent();
        GetGO(m_refreshContentObj[(int)eRefreshContent.rewardListBtn].transform, "Tip").SetActive(m_dragonModule.GetAllReceiveStatus());
    }
    #endregion


    #region 交換結構

    /// <summary>
    /// Refreshes the header: the activity date range, the refresh price, the held balance, and the
    /// controls that depend on the extended state. It is also called from SetTime when the activity
    /// expires.
    /// </summary>
    void SetRefreshContent()
    {
        m_refreshContentObj[(int)eRefreshContent.activityDate].SetActive(false);
        // An end time of -1 hides both the countdown label and the date range.
        bool activityIsGoing = m_dragonModule.GetDragonActivityEndTime() != -1;
        //無限期
        m_activityTimeText.SetActive(activityIsGoing);
        //活動時間
        m_refreshContentObj[(int)eRefreshContent.activityDate].SetActive(activityIsGoing);
        if (activityIsGoing)
        {
            DateTime timeStart = Utility.ServerLongToDateTime(m_dragonModule.GetDragonActivityStartTime());
            DateTime timeEnd = Utility.ServerLongToDateTime(m_dragonModule.GetDragonActivityEndTime());
            string tip = GetGameText(eGameText.UIPhrase.Global.Slash);

            // Dates are built from plain int fields, so month and day are not zero-padded. Year,
            // month 3 and day 7 become year, then "3", then "7", separated by the Slash text.
            string timestart = timeStart.Year + tip + timeStart.Month + tip + timeStart.Day;
            string timeend = timeEnd.Year + tip + timeEnd.Month + tip + timeEnd.Day;
            ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.activityDate], string.Format(GetGameText(eGameText.UIPhrase.Global.rang), timestart, timeend));
        }

        //刷新價格
        ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.refreshPayEcoinNum], (GetOtherSettingValue(eOtherSettings.DragonRefreshMoney)).ToString());
        //擁有幣種
        ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.totalContributionNum], Singleton<ItemModule>.Ins.GetItem(200000020).amount.ToString());

        //如果目標活動時間結束按鈕灰掉
        GetGO(m_refreshContentObj[(int)eRefreshContent.refreshBtn].transform, "Gray").SetActive(m_dragonModule.isExtendedState);
        //兌換列表提示
        GetGO("Title1_Text").SetActive(!m_dragonModule.isExtendedState);
        GetGO("Title2_Text").SetActive(!m_dragonModule.isExtendedState);
        GetGO("ExtendedText").SetActive(m_dragonModule.isExtendedState);
    }

    /// <summary>
    /// Adds the click handlers and InputIDs for the refresh, reward-list and exchange-list buttons.
    /// Both value labels show the same DragonRefreshContributePoint setting.
    /// </summary>
    void SetContribution()
    {
        //玩家獲得貢獻設定
        m_refreshContentObj[(int)eRefreshContent.refreshBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnRefreshClick;
        m_refreshContentObj[(int)eRefreshContent.rewardListBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnRewardListClick;
        m_refreshContentObj[(int)eRefreshContent.changeBtn].AddComponent<BtnClickEvent>().OnBtnClickCall = OnExchangeListClick;
        m_refreshContentObj[(int)eRefreshContent.changeBtn].GetComponent<BtnClickEvent>().InputID = "15_09";
        m_refreshContentObj[(int)eRefreshContent.rewardListBtn].GetComponent<BtnClickEvent>().InputID = "15_06";

        ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.valueTotal], GetOtherSettingValue(eOtherSettings.DragonRefreshContributePoint).ToString());
        ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.value], GetOtherSettingValue(eOtherSettings.DragonRefreshContributePoint).ToString());
    }


    /// <summary>
    /// Re-evaluates button states after an exchange without rebuilding icons. Row i is assumed to
    /// match list entry i. Unlike UpdateExchangeContent, it does not apply the teaching override.
    /// </summary>
    void UpdateBtn()
    {
        List<ExchangeItemClass> exchangeList = m_dragonModule.GetNormalExchangeItemList();
        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            GameObject itemObj = m_listMain.transform.GetChild(i).gameObject;
            if (itemObj != null)
            {
                GameObject btnObj_On = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.exchangeBtn]).gameObject;
                GameObject btnObj_Off = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.exchangeOffBtn]).gameObject;

                GameObject iconObj_S = itemObj.transform.Find(str_exchangeContent[(int)eExchangeContent.haveExchange]).gameObject;

                if (exchangeList[i].isExchanged == 0)
                {
                    //消耗幣種達成
                    if (m_dragonModule.GetBackPackItemAmount(exchangeList[i].currencyID) >= exchangeList[i].currencyAmount)
                    {
                        btnObj_On.SetActive(true);
                        btnObj_Off.SetActive(false);
                    }
                    else
                    {
                        btnObj_On.SetActive(false);
                        btnObj_Off.SetActive(true);
                    }
                    iconObj_S.SetActive(false);

                }
                else if (exchangeList[i].isExchanged == 1)
                {
                    btnObj_On.SetActive(false);
                    btnObj_Off.SetActive(false);
                    iconObj_S.SetActive(true);
                }
            }
        }

        //擁有幣種
        ExtendFunction.SetText(m_refreshContentObj[(int)eRefreshContent.totalContributionNum], Singleton<ItemModule>.Ins.GetItem(200000020).amount.ToString());
    }
    /// <summary>
    /// 點擊兌換按鈕
    /// </summary>
    void OnExchangeClick(bool iBtnStatus, com.teldatia.game.protobuf.ExchangeItemClass iExchangData)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        if (!m_dragonModule.isExtendedState && m_dragonModule.iconIsLoading == false)
        {
            if (iExchangData.currencyID == 200000001)
            {
                //金幣兌換時做確認
                string chackT = string.Format(GetGameText(eGameText.UIPhrase.DragonTreasure.checkExchange), iExchangData.currencyAmount);
                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(GetGameText(eGameText.DialogSentence.title_system), chackT, () =>
                {
                    OnExchang(iExchangData.sID);
                }, () => { });
            }
            else
            {
                OnExchang(iExchangData.sID);
            }
        }
    }

    /// <summary>
    /// Sends the exchange under the alpha loading overlay. On success there are three paths. After
    /// a teaching exchange it fetches the normal list (type 0) and rebuilds. If the module's list
    /// has become empty it fetches and rebuilds. Otherwise it only refreshes buttons. On failure it
    /// just drops the overlay.
    /// </summary>
    void OnExchang(int iExchangID)
    {

        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Singleton<DragonNetWorkModule>.Ins.RequestExchangeItem(m_teachingListType, iExchangID, () =>
        {
            if (m_teachingListType == 4)
            {
                Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(0, () =>
                {
                    UpdateExchangeContent();
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                });
                // Runs right after the request is sent, before its reply. By the time
                // UpdateExchangeContent runs in the callback, the teaching override is already
                // off.
                m_teachingListType = 0;
            }
            else if (m_dragonModule.GetNormalExchangeItemList().Count <= 0)
            {
                //因為舊的已用完(創建連接API),所以要請求新的兌換資料
                Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(0, () =>
                {
                    UpdateExchangeContent();
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                });
            }
            else
            {
                UpdateBtn();
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
        }, () =>
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
        });
    }

    /// <summary>
    /// Does nothing while extended or loading. The currency and price check goes through
    /// CheckUseDiamondWindow, and the request runs only in its confirm callback.
    /// </summary>
    void OnRefreshClick()
    {
        if (!m_dragonModule.isExtendedState && m_dragonModule.iconIsLoading == false)
        {
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, GetOtherSettingValue(eOtherSettings.DragonRefreshMoney), () =>
            {
                // Raised before the request so further exchange and refresh clicks are ignored
                // until the reply. On success, UpdateExchangeContent manages the flag; on failure
                // it is cleared here.
                m_dragonModule.iconIsLoading = true;
                Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Singleton<DragonNetWorkModule>.Ins.RequestRefreshExchangeList(() =>
                {
                    UpdateExchangeContent();
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                }, () =>
                {
                    m_dragonModule.iconIsLoading = false;
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                });
            });
        }
    }

    /// <summary>
    /// Opens the ranking/reward list view on the UI stack under the blocking loading overlay, then
    /// calls SetAllserverList on it after creation.
    /// </summary>
    void OnRewardListClick()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DragonList_Main_UIView>("Dragon_Rank_main", (dm) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
            dm.SetAllserverList();
        });
    }

    /// <summary>
    /// Opens the reward exchange view on the stack. The overlay is dropped when it is created.
    /// </summary>
    void OnExchangeListClick()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<DragonList_Reward_UIView>("Global_MainUI_DragonTreasure", (dm) =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
        });
    }
    #endregion

    /// <summary>
    /// Clears the module's five cached lists, so reopening the screen fetches fresh data. It then
    /// updates the home red dot from GetAllReceiveStatus and removes the refresh tip for this
    /// system.
    /// </summary>
    void EixtActivityReSet()
    {

        m_dragonModule.RestNormalExchangeItemList();
        m_dragonModule.RestContributionExchangeItemList();
        m_dragonModule.RestWholeServerCPExchangeList();
        m_dragonModule.RestCPRankClassList();
        m_dragonModule.RestContributionShowIconList();
        if (Singleton<DragonModule>.Ins.GetAllReceiveStatus())
        {
            Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Treasure);
        }
        else
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.Treasure);
        }
        Singleton<RedDotModule>.Ins.RemoveHomePageShowRefreshTip(eSystemIDData.Treasure);
    }

    /// <summary>
    /// Shows a one-button dialog whose OK runs OnEscKeyCalled, so confirming also resets the module
    /// and closes this view.
    /// </summary>
    public void TimeUpDialog()
    {
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_title_dragon),
        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_content_dragon_not_activity), OnEscKeyCalled);
    }
}

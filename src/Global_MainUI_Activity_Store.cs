/*
 * Drives one popup that shows, in one of three modes, a month card offer, a gift package offer, or
 * a self-selected reward box. Awake caches the shared nodes under Store_check. The caller then
 * picks a mode by calling one of the three SetUIContent overloads; each one toggles the right
 * panels and clones a row template into a content area for every reward. Month card purchases are
 * checked here against currency, VIP and level limits recorded during setup, then paid with
 * in-game currency through the network module. Gift packages go through the IAP module, using the
 * recommend ID received in OnCreateUISend. The self-selected box mode hides Store_check, fills the
 * Box panel, and on confirm hands the first toggled icon back to the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Popup controller driven by the MainUIBase lifecycle overrides and by whichever SetUIContent
/// overload the caller invokes after creation.
/// </summary>
public class Global_MainUI_Activity_Store : MainUIBase
{
    #region 以成員變數傳進來另個UI的pattern

    /// <summary>
    /// Results of the month card purchase check. The values are stored and compared as plain ints
    /// through m_monthCardLimitType and OnCheckBuyLimitStatus. As the first member, canBuy is 0,
    /// which is also the default value of an int field.
    /// </summary>
    private enum eMonthCardBuyLimitType
    {
        /// <summary>
        /// Zero value; OnCheckBuyLimitStatus starts from it and returns it when no limit blocks the
        /// purchase.
        /// </summary>
        canBuy,
        /// <summary>
        /// Also used as the recorded limit type when the card's requireRank contains "vip".
        /// </summary>
        isVIP,
        isPlayerLV,
        isMoneyNotEnough,
        isDiamondNotEnough,
        isCoinNotEnough,
    }

    #endregion

    #region Enum

    /// <summary>
    /// Indices into str_refreshContent: name is 0, icon is 1, amount is 2, so the member order must
    /// match the array order.
    /// </summary>
    private enum eUI
    {
        name,
        icon,
        amount,
    }

    #endregion

    #region Variable

    /// <summary>
    /// Child paths inside each cloned reward row, looked up with transform.Find in the month card
    /// mode and indexed by eUI.
    /// </summary>
    private readonly string[] str_refreshContent = new string[] { "Item_Name_Text", "IconImage/IconRoot", "IconImage/NumText" };

    /// <summary>
    /// Parent that cloned reward rows are attached to in the month card and gift package modes.
    /// </summary>
    private GameObject m_listMain;        //Content
    /// <summary>
    /// Row template, cloned once per reward; the clones are activated explicitly, so the template
    /// itself can stay inactive.
    /// </summary>
    private GameObject m_listSample;      //List

    private GameObject m_titleText;       //Rext
    private GameObject m_monthCardObj;    //月卡
    private GameObject m_gifObj;          //每周禮包

    private GameObject m_buyBtn;          //購買價錢的按鈕

    /// <summary>
    /// Holds the month card coinAmount, or the IAP display price in gift package mode.
    /// </summary>
    private GameObject m_buyPriceText;    //購買價錢
    /// <summary>
    /// Hidden in month card mode, and filled with the IAP money type text in gift package mode.
    /// </summary>
    private GameObject m_buyCurrencyText; //購買貨幣類型

    /// <summary>
    /// Set from the card's requireRank in the month card SetUIContent. When the card has no
    /// requirement it stays at its previous value, which is 0 (canBuy) on a fresh instance, so no
    /// VIP or level check runs.
    /// </summary>
    private int m_monthCardLimitType;
    /// <summary>
    /// Number parsed from the text after the first "." in requireRank; for example "vip.3" yields
    /// 3.
    /// </summary>
    private int m_monthCardLimit;
    /// <summary>
    /// Recommend program ID passed as the first creation argument. It stays 0 if none is given, and
    /// it decides the purchase flow in OnClick_BuyGiftPackage and OnBuyGiftIAP.
    /// </summary>
    int m_recommendID;
    #endregion

    #region Override

    //called when Created UI
    public override void OnCreateUISend(params object[] iObject)
    {
        // The first argument is cast straight to int, so callers must pass a boxed int in that
        // position.
        if (iObject.Length > 0)
            m_recommendID = (int)iObject[0];
    }

    public override void OnEscKeyCalled()
    {
        // Same click-back sound as OnDirectlyCloseThisUI. This path closes through
        // DesrtoyUIView_MySelf, while the other destroys the GameObject directly.
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        this.OnCloseSetting();
    }

    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void OnUIMessage(params object[] iObject) { }
    
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        // Runs on every OnUpdateUI call, regardless of which UI type or arguments triggered it.
        Singleton<VipModule>.Ins.ShowVipLevelUp();
    }

    #endregion

    #region Function

    void OnCloseSetting()
    {
        this.DesrtoyUIView_MySelf();
    }

    #endregion

    #region MonoBehaviour

    private void Awake()
    {      
        // Every shared node below is searched under Store_check. The Box panel used by the
        // self-selected box mode is looked up separately.
        Transform rootTrans = this.GetGO("Store_check").transform;

        m_listMain =        this.GetGO(rootTrans, "content");
        m_listSample =      this.GetGO(rootTrans, "List");

        m_titleText =       this.GetGO(rootTrans, "Title_Text");

        m_monthCardObj =    this.GetGO(rootTrans, "Store");
        m_gifObj =          this.GetGO(rootTrans, "Gift");

        m_buyBtn =          this.GetGO(rootTrans, "btn_on");
        // The buy button label is set once here; the price and currency texts are filled later by
        // each mode.
        this.GetGO(m_buyBtn.transform, "btn_Text").GetComponent<Text>().text = this.GetGameText(eGameText.UIPhrase.Global.buy);

        this.m_buyPriceText = this.GetGO(this.m_buyBtn.transform, "Num_Text");
        this.m_buyCurrencyText = this.GetGO(this.m_buyBtn.transform, "Currency_Text");

        // The close button reuses the Esc path, so it plays the same sound and closes the same
        // way.
        this.GetGO(rootTrans, "Close_Btn").AddComponent<BtnClickEvent>().OnBtnClickCall = delegate
        {
            this.OnEscKeyCalled();
        };

        //小圖示預設關閉
        this.GetGO(this.m_gifObj.transform, "Tip").SetActive(false);

    }

    private void Start()
    {
        // Runs after Awake, so the cached references exist before initialization is reported as
        // finished.
        this.UIInitEnd();
    }

    #endregion

    #region 創造物件Function

    /// <summary>
    /// Converts server timestamps with Utility.ServerLongToDateTime, then delegates to the DateTime
    /// overload.
    /// </summary>
    private void SetTime(long iStartTime, long iEndTime, GameObject iTimeText, string iTextFormat)
    {
        DateTime startT = Utility.ServerLongToDateTime(iStartTime);
        DateTime endT = Utility.ServerLongToDateTime(iEndTime);

        this.SetTime(startT, endT, iTimeText, iTextFormat);
    }

    private void SetTime(DateTime iStartTime, DateTime iEndTime, GameObject iTimeText, string iTextFormat)
    {
        // Each end of the range is formatted with the time_detail template, which receives year,
        // month, day, hour and minute as arguments 0 to 4.
        string sTime_Time = String.Format(this.GetGameText(eGameText.UIPhrase.Global.time_detail), iStartTime.Year, iStartTime.Month, iStartTime.Day, iStartTime.Hour, iStartTime.Minute);
        string eTime_Time = String.Format(this.GetGameText(eGameText.UIPhrase.Global.time_detail), iEndTime.Year, iEndTime.Month, iEndTime.Day, iEndTime.Hour, iEndTime.Minute);

        // The caller's format receives the formatted start as argument 0 and the end as argument
        // 1.
        iTimeText.GetComponent<Text>().text = String.Format(iTextFormat, sTime_Time, eTime_Time);
    }

    /// <summary>
    /// Appends one row per element of iList_Data. Item, Equip and RoleMain elements each get an
    /// icon sub-component, and iIconCreateOverEvent fires with the icon, its data ID and its serial
    /// ID once that icon is ready. An empty list adds nothing.
    /// </summary>
    private void CreateScrollElement(IList iList_Data, GameObject iTemplateGO, GameObject iScrollContent, Action<IconBase, int, int> iIconCreateOverEvent)
    {
        for (int i = 0; i < iList_Data.Count; i++)
        {
            GameObject go = GameObject.Instantiate(iTemplateGO);
            Utility.AddChild(go, iScrollContent);
            // The template may be inactive, so each clone is switched on explicitly.
            go.SetActive(true);

            GameObject iconRoot = this.GetGO(go.transform, "IconRoot");

            string name = string.Empty;
            // Only items overwrite this value. Equips, roles and any other element type show a
            // count of 1, and unknown types also keep an empty name and get no icon.
            int ownerAmount = 1;

            object goClz = iList_Data[i];

            if (goClz is Item)
            {
                Item _item = goClz as Item;

                name = _item.Name;
                ownerAmount = _item.amount;

                iconRoot.AddComponent<CacheItemIcon_SubUI>().SetItem(_item, delegate (ItemIcon iItemIcon)
                    {
                        iIconCreateOverEvent(iItemIcon, _item.itemID, _item.serialID);
                    }
                );
            }
            else if (goClz is Equip)
            {
                Equip _eq = goClz as Equip;
                name = _eq.Name;

                iconRoot.AddComponent<CacheEquipIcon_SubUI>().SetEquip(_eq, delegate (EquipIcon iEquipIcon)
                    {
                        iIconCreateOverEvent(iEquipIcon, _eq.equipID, _eq.numberSerialID);
                    }
                );
            }
            else if (goClz is RoleMain)
            {
                RoleMain _role = goClz as RoleMain;
                name = _role.Name;

                iconRoot.AddComponent<CacheRoleIcon_SubUI>().SetRole(_role, delegate(RoleMainIcon iRoleIcon)
                    {
                        // Role icons get SetIconType_Role(false) before the callback, so the
                        // callback sees the icon already configured.
                        iRoleIcon.SetIconType_Role(false);

                        iIconCreateOverEvent(iRoleIcon, _role.RoleMainID, _role.serialID);
                    }
                );
            }

            this.GetGO(go.transform, "Item_Name_Text").GetComponent<Text>().text = name;
            // The count goes through the multiplyOne template; for an item with amount 5, the text
            // is that template with 5 as argument 0.
            this.GetGO(go.transform, "NumText").GetComponent<Text>().text = String.Format(this.GetGameText(eGameText.UIPhrase.Global.multiplyOne), ownerAmount);
        }
    }

    #endregion

    #region 月卡

    /// <summary>
    /// Month card mode: shows the month card panel, looks up the MonthCardData for monthInfoID, and
    /// fills the title, time range, VIP or level requirement, price, description, buy button,
    /// currency icon and one row per reward. It also records the requirement in
    /// m_monthCardLimitType and m_monthCardLimit for the later purchase check.
    /// </summary>
    public void SetUIContent(string iTextTitle, com.teldatia.game.protobuf.MonthInfoClass iMonthInfoClassData)
    {
        //打開月卡UI
        m_gifObj.SetActive(false);
        m_monthCardObj.SetActive(true);

        // Month cards show no currency text; the currency is shown as an icon under
        // CurrencyIconRoot instead.
        GetGO(m_buyBtn.transform, "Currency_Text").SetActive(false);

        //[1.]設定標題
        m_titleText.GetComponent<Text>().text = iTextTitle;

        //[2.]設定月卡內容
        MonthCardModule s_Individual = Singleton<MonthCardModule>.Ins;
        // The MonthCardData is used without a null check from here on.
        MonthCardData monthCardData = s_Individual.GetMonthCardData(iMonthInfoClassData.monthInfoID);

        this.GetGO(this.m_monthCardObj.transform, "Time").SetActive(false);
        // A start or end time of -1 keeps the Time node hidden.
        if (iMonthInfoClassData.startTime != -1 && iMonthInfoClassData.endTime != -1)
        {
            this.GetGO(this.m_monthCardObj.transform, "Time").SetActive(true);
            this.SetTime(iMonthInfoClassData.startTime, iMonthInfoClassData.endTime, this.GetGO(this.m_monthCardObj.transform, "Text"), GetGameText(eGameText.UIPhrase.MonthCard.time));
        }


        GameObject go_VIP = this.GetGO(this.m_monthCardObj.transform, "Vip");
        GameObject go_VIPText = this.GetGO(go_VIP.transform, "VipText");

        go_VIP.SetActive(false);

        // Any requireRank containing "-1" is treated as having no requirement. In that case the
        // VIP row stays hidden and the limit fields are left unchanged.
        if (!monthCardData.requireRank.Contains("-1"))
        {
            go_VIP.SetActive(true);

            string vipOrLevel = string.Empty;

            // Takes everything after the first "."; for example "player.20" gives "20". If the
            // text has no ".", IndexOf returns -1 and the whole string is parsed. int.Parse throws
            // if the remainder is not an integer.
            string s_VipValue = monthCardData.requireRank.Substring(monthCardData.requireRank.IndexOf(".") + 1);
            this.m_monthCardLimit = int.Parse(s_VipValue);


            //VIP限制
            if (monthCardData.requireRank.Contains("vip"))
            {
                // For VIP requirements the row's visibility follows the project VIP setting
                // instead of staying on.
                go_VIP.SetActive(RPS_ProjectSettings.Get_VipState);

                m_monthCardLimitType = (int)eMonthCardBuyLimitType.isVIP;

                vipOrLevel = String.Format(this.GetGameText(eGameText.UIPhrase.Global.vip_text), this.m_monthCardLimit);
            }
            //玩家等級
            else if (monthCardData.requireRank.Contains("player"))
            {
                m_monthCardLimitType = (int)eMonthCardBuyLimitType.isPlayerLV;

                vipOrLevel = String.Format(this.GetGameText(eGameText.UIPhrase.Global.lv_text), this.m_monthCardLimit);
            }

            // The MonthCard.level template receives the formatted VIP or level text. If
            // requireRank contains neither "vip" nor "player", it receives an empty string.
            go_VIPText.GetComponent<Text>().text = string.Format(this.GetGameText(eGameText.UIPhrase.MonthCard.level), vipOrLevel);
        }

        //Diamond
        this.m_buyPriceText.GetComponent<Text>().text = monthCardData.coinAmount.ToString();

        //默認內容
        this.GetGO(this.m_monthCardObj.transform, "Tip_Text").GetComponent<Text>().text = string.Format(monthCardData.monthCardDescribe, monthCardData.daysExpired);

        //購買按鈕
        if (this.m_buyBtn.GetComponent<BtnClickEvent>() == null)
        {
            // The click handler is added only when the button has none yet. A later call on the
            // same instance keeps the MonthCardData bound the first time.
            this.m_buyBtn.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<MonthCardData>(monthCardData, this.OnGoToEcoinBuy, "-1");
        }

        

        GameObject iconRoot = this.GetGO(this.m_buyBtn.transform, "CurrencyIconRoot");
        string ecoinUIAssetID = monthCardData.coinRequired.uiAssetID;
        // A uiAssetID of "-1" or null means no currency icon is created.
        if (ecoinUIAssetID != "-1" && ecoinUIAssetID != null)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(ecoinUIAssetID, delegate (GameObject _obj)
            {
                // The prefab arrives asynchronously; if the target root no longer exists by then,
                // the new object is destroyed instead of being left without a parent.
                if(iconRoot == null && _obj != null)
                {
                    UnityEngine.Object.DestroyObject(_obj);
                    return;
                }

                Utility.AddChild(_obj, iconRoot);
            }, false);
        }

        //[3.]設定內容顯示-獎勵物品

        int rewardDataCollectCount = monthCardData.cardRewardID.Count;
        // One cloned row per entry in cardRewardID. The amount shown is each entry's minAmount.
        for (int i = 0; i < rewardDataCollectCount; i++)
        {
            GameObject go = null;

            //生成
            go = GameObject.Instantiate(m_listSample);
            Utility.AddChild(go, m_listMain);
            go.SetActive(true);

            GameObject iconUI = go.transform.Find(str_refreshContent[(int)eUI.icon]).gameObject;
            GameObject iconNameUI = go.transform.Find(str_refreshContent[(int)eUI.name]).gameObject;
            GameObject iconAmountUI = go.transform.Find(str_refreshContent[(int)eUI.amount]).gameObject;

            this.SetMonthCardRewardIcon(monthCardData.cardRewardID[i], iconUI, iconNameUI);


            iconAmountUI.GetComponent<Text>().text = string.Format(this.GetGameText(eGameText.UIPhrase.Global.multiplyOne), monthCardData.cardRewardID[i].minAmount);
        }
    }

    /// <summary>
    /// Picks the icon type from the reward's chgToObjID. Items are built with minAmount and equips
    /// with amount 1, and costumes come from CostumeModule. The icon is attached asynchronously to
    /// iIconUI and the name is written to iIconNameUI.
    /// </summary>
    private void SetMonthCardRewardIcon(OtherRewardData iReWardData, GameObject iIconUI, GameObject iIconNameUI)
    {
        int id = iReWardData.chgToObjID;
        string name = string.Empty;

        //Item
        if (ExtendFunction.IsItem(id))
        {
            Item newItem = new Item(id, iReWardData.minAmount);

            if (newItem.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + id);
                // Returning here skips the name assignment at the end, so the row's name text
                // keeps its template value.
                return;
            }

            name = newItem.Name;

            Singleton<GlobalIconModule>.Ins.GetItemIcon(newItem, delegate (Item iItem, ItemIcon iItemIcon)
            {
                // Same late-callback handling as the currency icon: if the target is gone, the
                // icon object is destroyed.
                if(iIconUI == null && iItemIcon.gameObject != null)
                {
                    UnityEngine.Object.DestroyObject(iItemIcon.gameObject);

                    return;
                }

                Utility.AddChild(iItemIcon.gameObject, iIconUI);
            });
        }
        //裝備
        else if (ExtendFunction.IsEquip(id))
        {
            Equip newEquip = new Equip(id, 1);

            if (newEquip.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + id);
                return;
            }

            name = newEquip.Name;

            Singleton<GlobalIconModule>.Ins.GetEquipIcon(newEquip, delegate (Equip iEquip, EquipIcon iEquipIcon)
            {
                if (iIconUI == null && iEquipIcon.gameObject != null)
                {
                    UnityEngine.Object.DestroyObject(iEquipIcon.gameObject);

                    return;
                }

                Utility.AddChild(iEquipIcon.gameObject, iIconUI);
            });
        }
        //寶珠
        else if (ExtendFunction.IsGem(id))
        {
            // Gems and whole roles log a warning and return before the name is set, so these rows
            // get no icon and no name.
            Debug.LogWarning("目前無寶珠資料");
            return;
        }
        //角色
        else if (ExtendFunction.IsRoleMain(id))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
            return;
        }
        //時裝
        else if (ExtendFunction.IsCostumes(id))
        {
            Costume getCostume = Singleton<CostumeModule>.Ins.GetCostume(id);

            if (getCostume.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + id);
                return;
            }

            name = getCostume.CostumesDataSetting.name;

            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(getCostume, delegate (Costume iCostume, CostumeIcon iCostumeIcon)
            {
                if (iIconUI == null && iCostumeIcon.gameObject != null)
                {
                    UnityEngine.Object.DestroyObject(iCostumeIcon.gameObject);
                    return;
                }

                Utility.AddChild(iCostumeIcon.gameObject, iIconUI);
            });
        }
        else
        {
            // Unrecognized IDs fall through to the end, so the name text is set to an empty
            // string.
            Debug.LogWarning("It cant handle for setting id : " + id);
        }

        iIconNameUI.GetComponent<Text>().text = name;
    }

    /// <summary>
    /// Buy button handler for month cards. It runs the limit check first; only canBuy leads to
    /// payment, and every other result shows a hint or opens a currency purchase window.
    /// </summary>
    private void OnGoToEcoinBuy(bool ibtnState, MonthCardData iMonthCardData)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        int check = this.OnCheckBuyLimitStatus(iMonthCardData);

        switch (check)
        {
            case (int)eMonthCardBuyLimitType.canBuy:
                // VipModule's diamond confirmation runs before the network request is sent.
                // Loading is turned on inside that confirmation and turned off in the success
                // callback, after the popup has been closed.
                Singleton<VipModule>.Ins.CheckUseDiamondWindow(iMonthCardData.coinRequired.itemID, iMonthCardData.coinAmount, delegate
                {
                    Singleton<LoadingViewModule>.Ins.Loading(true);
                    Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoBuy(iMonthCardData, delegate
                    {
                        Singleton<SoundModule>.Ins.PlaySE("19_BuyingSuccess", string.Empty);
                        this.OnEscKeyCalled();
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    });
                });
                break;
            case (int)eMonthCardBuyLimitType.isVIP:
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_vip_not_enough));
                break;
            case (int)eMonthCardBuyLimitType.isPlayerLV:
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_lv_not_enough));
                break;
            case (int)eMonthCardBuyLimitType.isMoneyNotEnough:
                Singleton<HintViewModule>.Ins.ShowText(GetGameText(eGameText.DialogSentence.message_money_not_enough));
                break;
            case (int)eMonthCardBuyLimitType.isDiamondNotEnough:
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Diamond);
                break;
            case (int)eMonthCardBuyLimitType.isCoinNotEnough:
                Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Returns the first blocking reason as an eMonthCardBuyLimitType int. Currency is checked
    /// before qualification, so a player short on both currency and level gets the currency result.
    /// For example, with coinAmount 300 and only 250 held, the VIP and level check never runs.
    /// </summary>
    private int OnCheckBuyLimitStatus(MonthCardData iMonthCardData)
    {
        int checkStatus = (int)eMonthCardBuyLimitType.canBuy;

        //1.先檢查貨幣種類是不是足夠
        if (iMonthCardData.coinAmount > Singleton<ItemModule>.Ins.GetItem(iMonthCardData.coinRequired.itemID).amount)
        {
            // Two fixed currency item IDs map to the diamond and coin cases; any other currency
            // gives the generic money result.
            switch (iMonthCardData.coinRequired.itemID)
            {
                case 200000001:
                    checkStatus = (int)eMonthCardBuyLimitType.isDiamondNotEnough;
                    break;
                case 200000050:
                    checkStatus = (int)eMonthCardBuyLimitType.isCoinNotEnough;
                    break;
                default:
                    checkStatus = (int)eMonthCardBuyLimitType.isMoneyNotEnough;
                    break;
            }
        }
        //跟以下的順序影響判斷代號
        //2.再檢查是否滿足資格(Vip, 等級)
        else
        {
            //等於VIP
            if (this.m_monthCardLimitType == (int)eMonthCardBuyLimitType.isVIP)
            {
                // Blocks only when the required value is strictly greater than the player's; for
                // example, limit 3 with VIP 3 passes.
                if (this.m_monthCardLimit > Singleton<PlayerModule>.Ins.vip)
                {
                    checkStatus = (int)eMonthCardBuyLimitType.isVIP;
                }
            }
            //等於等級
            else if (this.m_monthCardLimitType == (int)eMonthCardBuyLimitType.isPlayerLV)
            {
                if (this.m_monthCardLimit > Singleton<PlayerModule>.Ins.lv)
                {
                    checkStatus = (int)eMonthCardBuyLimitType.isPlayerLV;
                }
            }
        }
        // The failure sound is played here, so OnGoToEcoinBuy does not play it again for each
        // case.
        if (checkStatus != (int)eMonthCardBuyLimitType.canBuy)
        {
            Singleton<SoundModule>.Ins.PlaySE("20_BuyingFail", string.Empty);
        }
        return checkStatus;
    }

    #endregion

    #region 禮包

    /// <summary>
    /// Gift package mode: shows the gift panel, fills the time range, buy condition, remaining
    /// count and reward rows, shows the IAP price, and binds the buy button to this package.
    /// </summary>
    public void SetUIContent(GiftPackageNetModule.GiftPackage iGiftPackage)
    {
        m_gifObj.SetActive(true);
        m_monthCardObj.SetActive(false);

        m_titleText.GetText().text = GetGameText(eGameText.UIPhrase.GiftPackageUI.buy_gift_package);

        GameObject timeText = GetGO(m_gifObj.transform, "TimeText");
        bool existActTimeSetting = iGiftPackage.IsExistActivityTime();
        // TimeText is shown only when the package has an activity time, and is filled only in that
        // case.
        timeText.SetActive(existActTimeSetting);

        if (iGiftPackage.IsExistActivityTime())
        {
            SetTime(iGiftPackage.GetDate_StartTime(), iGiftPackage.GetDate_EndTime(), timeText, this.GetGameText(eGameText.UIPhrase.GiftPackageUI.format_gift_package_activity_time));
        }


        GameObject imgLV = GetGO(m_gifObj.transform, "Img_Lv");
        bool existCondition = iGiftPackage.IsExistBuyCondition();

        imgLV.SetActive(existCondition);

        if (existCondition)
        {
            // The same LvText node shows either the VIP or the level condition, using the number
            // from GetLV_BuyCondition.
            eGameText.UIPhrase.GiftPackageUI type = iGiftPackage.IsVIPConditition() ? eGameText.UIPhrase.GiftPackageUI.format_vip_condition : eGameText.UIPhrase.GiftPackageUI.format_lv_condition;

            GetGO(m_gifObj.transform, "LvText").GetText().text = String.Format(this.GetGameText(type), iGiftPackage.GetLV_BuyCondition());

            if (iGiftPackage.IsVIPConditition())
            {
                // As in month card mode, a VIP condition is hidden when the project VIP setting is
                // off.
                GetGO(m_gifObj.transform, "LvText").SetActive(RPS_ProjectSettings.Get_VipState);
            }
        }

        GetGO(m_gifObj.transform, "BuyText").GetText().text = iGiftPackage.GetTxt_CanBuyCount();
        GetGO(m_gifObj.transform, "Tip_Text").GetText().text = GetGameText(eGameText.UIPhrase.GiftPackageUI.tip_sure_to_buy_gift_package);


        com.teldatia.game.protobuf.GetObjClass getObjsClz = iGiftPackage.GetRewardObjs();

        // Reward rows are appended in the order roles, equips, items, all into m_listMain.
        CreateScrollElementForGiftPackage(RPSUtility.Convert.ToRoleLvCstrct(getObjsClz.roleList));
        CreateScrollElementForGiftPackage(RPSUtility.Convert.ToEquipList(getObjsClz.equipList));
        CreateScrollElementForGiftPackage(RPSUtility.Convert.ToItemList(getObjsClz.itemList));

        var iapModule = Singleton<IAPModule>.Ins;

        // GetMoneyTypeToShow receives the product identifier and two localized currency labels to
        // choose between.
        string textMoneyType = iapModule.GetMoneyTypeToShow(iGiftPackage.GetIdentifier(),
                                                            GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType),
                                                            GetGameText(eGameText.UIPhrase.Global.money_type_usd));

        string textPrice = iapModule.GetPriceToShow(iGiftPackage.GetPrice(),
                                                    iGiftPackage.GetIdentifier());

        m_buyCurrencyText.GetText().text = textMoneyType;
        m_buyPriceText.GetText().text = textPrice;
        // GetorAddComponent reuses an existing BtnClickEvent and replaces its callback, so the
        // button always buys the package passed to the latest call.
        ExtendFunction.GetorAddComponent<BtnClickEvent>(m_buyBtn).OnBtnClickCall = () => OnClick_BuyGiftPackage(iGiftPackage);


    }

    void CreateScrollElementForGiftPackage(IList iList_Data)
    {
        // Passes an empty icon callback, so gift package rows get no long-press tip.
        this.CreateScrollElement(iList_Data, this.m_listSample, this.m_listMain, delegate (IconBase iIcon, int iID, int iSid)
        {

        });
    }

    /// <summary>
    /// Gift buy button handler. It checks buyability locally, then either starts the IAP purchase
    /// or shows a hint chosen from the failure type.
    /// </summary>
    void OnClick_BuyGiftPackage(GiftPackageNetModule.GiftPackage iGiftPackage)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", String.Empty);

        GiftPackageNetModule.GiftPackage.eFailureType failByWhyType;

        if (iGiftPackage.IsCanBuyAfterCheck(out failByWhyType))
        {
            //推薦禮包的三種類型，ChoioeOne跟Mix沒有禮包主線解鎖，故需禁用連續購買。
            RecommendProgram recoPross = Singleton<RecommendModule>.Ins.GetRecommendProgramData(m_recommendID);
            // When the recommend ID does not resolve to a program, the purchase is tagged
            // NormalGift; when it does, it is tagged RecommendGift.
            if(recoPross!=null)
            {
                if(recoPross.eGiftPackageFrameType == RecommendModule.eFrameType.ChoiceOne
                   || recoPross.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
                {
                    // 購買二選一確認
                    Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialog(
                        GetGameText(eGameText.UIPhrase.GiftPackageUI.buyone),
                        GetGameText(eGameText.DialogSentence.message_buy_ask_choiceone),
                        () => OnBuyGiftIAP(iGiftPackage, IAPModule.eGiftFrom.RecommendGift), () => { });
                }
                else
                    OnBuyGiftIAP(iGiftPackage, IAPModule.eGiftFrom.RecommendGift);
            }
            else
                OnBuyGiftIAP(iGiftPackage, IAPModule.eGiftFrom.NormalGift);
        }
        else
        {
            // Activity time and remaining count get fixed hints. Every other failure type is
            // treated as a VIP or level rejection.
            if (failByWhyType == GiftPackageNetModule.GiftPackage.eFailureType.OutOfActivityTime)
            {
                this.HintViewMessge(eGameText.UIPhrase.GiftPackageUI.tip_out_gift_package_activity_time);
            }
            else if (failByWhyType == GiftPackageNetModule.GiftPackage.eFailureType.NotEnough_RemainCount)
            {
                this.HintViewMessge(eGameText.UIPhrase.GiftPackageUI.tip_remain_count_not_enough_to_buy);
            }
            else
            {
                // Only NotEnough_VIP selects the VIP text; any other remaining failure selects the
                // player level text.
                eGameText.UIPhrase.GiftPackageUI type = failByWhyType == GiftPackageNetModule.GiftPackage.eFailureType.NotEnough_VIP ? eGameText.UIPhrase.GiftPackageUI.tip_reject_current_vip_lv :
                                                                                                                        eGameText.UIPhrase.GiftPackageUI.tip_reject_current_player_lv;

                this.HintViewMessge(string.Format(this.GetGameText(type), iGiftPackage.GetLV_BuyCondition()));
            }
        }
    }

    /// <summary>
    /// Turns loading on, registers the package with the IAP module, and buys the product using the
    /// NTD price parsed as int. After the store callback it asks GiftPackageNetModule to record the
    /// purchase. The second callback passed to RequestPurchaseGiftPacket is the one that turns
    /// loading off.
    /// </summary>
    void OnBuyGiftIAP(GiftPackageNetModule.GiftPackage iGiftPackage, IAPModule.eGiftFrom from)
    {
        Debug.Log("========購買禮包金流========");

        Singleton<LoadingViewModule>.Ins.Loading(true);

        //這樣才有對上ＩＡＰ貨架上的pronductID
        Singleton<IAPModule>.Ins.SaveIapType(iGiftPackage.GiftInfoClz, from);

        Singleton<IAPModule>.Ins.BuyProduct(iGiftPackage.GetIdentifier(),
        int.Parse(iGiftPackage.GetPrice_NTD()), 0, delegate (IapProductData iIapProductData)
        {

            Debug.Log("========BuyProduct========" + iGiftPackage.GetIdentifier());

            Singleton<GiftPackageNetModule>.Ins.RequestPurchaseGiftPacket(from, iGiftPackage, iIapProductData, delegate
            {
                RecommendProgram recoPross = Singleton<RecommendModule>.Ins.GetRecommendProgramData(m_recommendID);
                if(recoPross!=null)
                {
                    // ChoiceOne and Mix programs are marked bought and the popup closes, matching
                    // the no-repeat rule in the buy handler. Other outcomes refresh the remaining
                    // count and leave the popup open for another purchase.
                    if(recoPross.eGiftPackageFrameType == RecommendModule.eFrameType.ChoiceOne
                   || recoPross.eGiftPackageFrameType == RecommendModule.eFrameType.Mix)
                   {
                       Singleton<RecommendModule>.Ins.SetBuyState(m_recommendID,true);
                       OnDirectlyCloseThisUI();
                   }
                   else
                   {
                       GetGO(m_gifObj.transform, "BuyText").GetText().text = iGiftPackage.GetTxt_CanBuyCount();
                       Singleton<IAPModule>.Ins.m_NPCStatesType = 3;
                   }
                }
                else
                {
                    GetGO(m_gifObj.transform, "BuyText").GetText().text = iGiftPackage.GetTxt_CanBuyCount();
                    Singleton<IAPModule>.Ins.m_NPCStatesType = 3;
                }

            }, delegate
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
        });  
    }
    #endregion

    #region Setting自選箱相關

    /// <summary>
    /// Self-selected box mode: works only for boxes that pass IsSelectedSelfBox. It swaps
    /// Store_check for the Box panel and lists the box's choices as toggle rows. On confirm it
    /// passes the chosen icon and iOpenAmount to iOnConfirmAction.
    /// </summary>
    public void SetUIContent(Item iSelectedSelfBox, int iOpenAmount, Action<IconBase, int> iOnConfirmAction)
    {
        if (iSelectedSelfBox.IsSelectedSelfBox())
        {
            GetGO("Store_check").SetActive(false);
            GameObject box = GetGO("Box");
            box.SetActive(true);

            GameObject[] obj_ = GetGOs(box.transform, "btn_yes", "btn_no", "List", "bottom", "Text_btn_yes", "Text_btn_no", "Title_Text", "Tip_Text");

            // Indices into obj_, in the same order as the names passed to GetGOs.
            byte btn_yes = 0, btn_no = 1, list = 2, bottom = 3, Text_btn_yes = 4, Text_btn_no = 5, Title_Text = 6, Tip_Text = 7;

            Transform _scrollContentTrans = obj_[bottom].GetComponent<ScrollRect>().content;


            //Name, Description
            obj_[Title_Text].GetText().text = iSelectedSelfBox.Name;

            //選擇獎勵
            obj_[Tip_Text].GetText().text = GetGameText(eGameText.UIPhrase.Backpack.select_open_reward);

            //確認按鈕文字
            obj_[Text_btn_yes].GetText().text = GetGameText(eGameText.UIPhrase.Global.Confirm_text);
            obj_[Text_btn_no].GetText().text = GetGameText(eGameText.UIPhrase.Global.Cancel_text);



            //取消選擇按鈕
            obj_[btn_no].AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_Cancel;

            //確認選擇按鈕
            obj_[btn_yes].AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                // The scroll content is scanned only when the button is clicked, so the selection
                // reflects the toggles at that moment.
                OnClick_ConfirmToOpenItemBox(_scrollContentTrans, delegate (IconBase iIconBase)
                {
                    iOnConfirmAction(iIconBase, iOpenAmount);
                });
            };

            GameObject iScrollContent = _scrollContentTrans.gameObject;

            GameObject templateGO = obj_[list];

            var temp = Singleton<ItemModule>.Ins.GetChangeItem(iSelectedSelfBox);

            // Hidden before cloning; CreateScrollElement activates each clone itself.
            templateGO.SetActive(false);

            // Choices are appended as items, then roles, then equips. Each row gets a long-press
            // tip through OnIconCreate.
            this.CreateScrollElement(temp.itemList, templateGO, iScrollContent, OnIconCreate);
            this.CreateScrollElement(temp.roleList, templateGO, iScrollContent, OnIconCreate);
            this.CreateScrollElement(temp.equipList, templateGO, iScrollContent, OnIconCreate);
        }
        else
        {
            Debug.LogError("不是自選箱種類");

            // Boxes that are not self-selectable only show a one-button message and leave the
            // panels unchanged.
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(string.Empty, GetGameText(eGameText.UIPhrase.Backpack.not_select), null);
        }
    }

    void OnClick_Cancel()
    {
        this.OnEscKeyCalled();
    }

    /// <summary>
    /// Takes the first row whose first child has its Toggle on, passes the first child of that
    /// row's IconRoot as the IconBase, and closes the popup. If nothing is toggled, it shows a hint
    /// and stays open.
    /// </summary>
    void OnClick_ConfirmToOpenItemBox(Transform iScrollContent, Action<IconBase> iOnConfirmAction)
    {
        for (int i = 0; i < iScrollContent.childCount; i++)
        {
            var elementTrans = iScrollContent.GetChild(i).GetChild(0);


            if (elementTrans.GetComponent<Toggle>().isOn)
            {
                iOnConfirmAction(GetGO(elementTrans, "IconRoot").transform.GetChild(0).GetComponent<IconBase>());
                this.OnCloseSetting();
                return;
            }
        }

        this.HintViewMessge(eGameText.UIPhrase.Backpack.select_one);
    }

    void OnIconCreate(IconBase iIcon, int iID, int iSid)
    {
        // Climbs three parents from the icon and attaches the long-press tip to that ancestor,
        // passing the data ID and serial ID from CreateScrollElement.
        var parentGO = iIcon.transform.parent.parent.parent.gameObject;

        var tipEvent = parentGO.AddComponent<Global_MainUI_LongPress_Tip>();

        tipEvent.SetData(iID, iSid, null, iIcon.gameObject);

        tipEvent.RoleIconLongPressEnterLibrary();
    }

    #endregion
}

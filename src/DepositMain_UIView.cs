/*
 * Shows the deposit and spending activities as one panel: a left column of tabs, one per open
 * activity type from EveryDayDeposit to AccumulateConsume, and a right list of goal rows with
 * reward icons and claim buttons. Start finds the scene objects, builds the tabs, then selects the
 * first tab. SetActivityTypeData fills the header text and draws the list either from
 * DepositModule's cached data or after requesting it. m_btnTabTypelist, m_btnTablist and m_tabOnBg
 * are parallel lists, so index i in each refers to the same tab. A successful claim calls
 * UpdateBtn, which refreshes row buttons and tab red dots in place instead of rebuilding the list.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;

/// <summary> 存金/花金活動Container </summary>
public class DepositMain_UIView : SubUIBase, IActivitySubUI
{
    #region Private field

    /* private */
    eActivityType m_eDepositType = eActivityType.EveryDayDeposit;      // 當前進來的類型
    /// <summary>
    /// Set in Start. All reads of deposit data and all claim requests go through it, so it must be
    /// set before SetTabBtnInfo runs.
    /// </summary>
    DepositModule m_depositModule;
    /// <summary>
    /// Activity types for the tabs, in the order SetTabBtn finds them. Its indexes match
    /// m_btnTablist and m_tabOnBg.
    /// </summary>
    List<eActivityType> m_btnTabTypelist = new List<eActivityType>(); // 按鈕列表相對應各類型的tab
    /// <summary>
    /// Tab button clones. ResetData clears this list together with the type list so the two stay
    /// the same length.
    /// </summary>
    List<GameObject> m_btnTablist = new List<GameObject>();           // 按鈕List

    /* private GameObject */
    GameObject m_timeText;
    GameObject m_nowSpendText;
    GameObject m_listMain;
    GameObject m_listSample;
    GameObject m_btnListMain;
    GameObject m_btnListSample;
    /// <summary>
    /// One checkmark per tab, and only the selected tab's checkmark is active. SetTabBtnInfo sizes
    /// this array to the tab count.
    /// </summary>
    GameObject[] m_tabOnBg; // 存金活動裡左側按鈕群切換按鈕

    /* From 原 DepositList_UIView*/
    GameObject m_spendText;
    GameObject m_total_IconRoot;
    GameObject m_info_iconRoot;
    GameObject m_moneyText;
    GameObject m_total_MoneyText;

    #endregion

    #region Public Function

    #region Interface
    /// <summary>
    /// Left empty, because the panel builds itself in Start.
    /// </summary>
    public void CreatUI(GameObject iActivityParents)
    {
    }

    /// <summary>
    /// Both ReSetUI and UpdateUI only reload when DepositModule holds no deposit data yet.
    /// Otherwise nothing on screen changes.
    /// </summary>
    public void ReSetUI()
    {
        ResetData();
    }

    public void UpdateUI()
    {
        ResetData();
    }
    #endregion 

    #region From 原 DepositList_UIView

    #endregion

    #endregion

    #region Main Flow
    #region 基礎參數

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        // The module is taken first because SetTabBtnInfo reads tab names and red-dot states from
        // it. SetUIObject must run before SetTabBtn, which clones the tab sample that SetUIObject
        // finds.
        m_depositModule = Singleton<DepositModule>.Ins;
        SetUIObject();
        SetTabBtn();
        SetTabBtnInfo();
    }

    #endregion

    #region 按鈕區創建

    /// <summary>
    /// 設置界面物件
    /// </summary>
    void SetUIObject()
    {
        m_timeText = GetGO("Time2Text");
        m_nowSpendText = GetGO("TextValue");
        // The row list and its row template sit under one mask, and the tab column and its tab
        // template under another. The templates are cloned once per row or tab.
        m_listMain = GetGO(GetGO("SteamStart_Mask").transform,"content");
        m_listSample = GetGO(GetGO("SteamStart_Mask").transform,"ListCopy");
        m_btnListMain = GetGO(GetGO("Sort_Mask").transform,"content");
        m_btnListSample = GetGO(GetGO("Sort_Mask").transform,"Button");

        //設置獎勵info
        ExtendFunction.SetText(GetGO("TimeText"), GetGameText(eGameText.UIPhrase.Deposit.TimeTextName));
        // Labels on the row template are set once here, so every cloned row already carries them.
        GameObject activityBtnOff = GetGO(m_listSample.transform, "Btn_Off");
        ExtendFunction.SetText(GetGO(activityBtnOff.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.Mail.receive));
        ExtendFunction.SetText(GetGO(m_listSample.transform, "Text_titlemission2"), GetGameText(eGameText.UIPhrase.Deposit.GetGif));
        m_spendText = GetGO("NowSpendText"); 
        m_total_IconRoot = GetGO("Total_IconRoot");
        m_info_iconRoot = GetGO(GetGO("IconInfo").transform, "IconRoot");
        m_moneyText = GetGO(GetGO("IconInfo").transform, "MoneyText");
        // Both money labels get the same text. SetActivityTypeData only switches whether they or
        // the icon roots are visible.
        ExtendFunction.SetText(m_moneyText, GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType));
        m_total_MoneyText = GetGO("Total_MoneyText");
        ExtendFunction.SetText(m_total_MoneyText, GetGameText(eGameText.UIPhrase.Global.JPMoneyUseType));
    }

    /// <summary>
    /// 設置tab按鈕
    /// </summary>
    void SetTabBtn()
    {
        ActivityModule module = Singleton<ActivityModule>.Ins;
        // 目前可參加的活動清單
        List<SystemActivitiesClass> activities = module.m_systemActivitiesList.Distinct().ToList();

        // Red-dot entries are walked from index 1, so entry 0 never becomes a tab. Tab order
        // follows the red-dot list, not the activity list.
        for (int i = 1; i < module.GetActivityRedDotListCount(); i++)
        {
            for (int j = 0; j < activities.Count; j++)
            {
                bool isOpen = module.getActivityOpenOrClose(activities[j].activityID);
                eActivityType type = (eActivityType)module.GetActivityRedDotValue(i, 0);
                if ((int)type == activities[j].activityID)
                {
                    // A type becomes a tab only if it is in the inclusive enum range
                    // EveryDayDeposit..AccumulateConsume, its activity is open, and it is not
                    // already listed. For example, a type that appears under two red-dot indexes
                    // is added once.
                    if ((type >= eActivityType.EveryDayDeposit && type <= eActivityType.AccumulateConsume)
                        && !m_btnTabTypelist.Contains(type) && isOpen)
                    {
                        m_btnTabTypelist.Add(type);
                    }
                }
            }

        }
        // Clones one button per kept type, in the same order, so m_btnTablist[i] matches
        // m_btnTabTypelist[i].
        for (int i = 0; i < m_btnTabTypelist.Count; i++)
        {
            GameObject newbtn = null;
            newbtn = GameObject.Instantiate(m_btnListSample);
            Utility.AddChild(newbtn, m_btnListMain, false);
            newbtn.SetActive(true);
            m_btnTablist.Add(newbtn);
        }
    }

    /// <summary>
    /// 設置與控制tab按鈕資訊及行為
    /// </summary>
    void SetTabBtnInfo()
    {
        // Recreated on each call, so after ResetData clears it the array matches the new tab
        // count.
        m_tabOnBg = new GameObject[m_btnTablist.Count];
        for (int i = 0; i < m_btnTablist.Count; i++)
        {
            ExtendFunction.SetText(GetGO(m_btnTablist[i].transform, "Text"), m_depositModule.GetDepositName(m_btnTabTypelist[i]));
            // The tab's own type is bound as the click argument, so OnTabBtnClick knows which tab
            // was pressed without a lookup.
            m_btnTablist[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(m_btnTabTypelist[i], OnTabBtnClick);
            m_tabOnBg[i] = GetGO(m_btnTablist[i].transform, "Checkmark");
            m_tabOnBg[i].SetActive(false);
            // The red dot shows whether this type has any reward ready to claim.
            GetGO(m_btnTablist[i].transform, "redPoint").SetActive(m_depositModule.CheckCanReceiveByType(m_btnTabTypelist[i]));
        }
        // When no activity is open, no tab is selected and the content area is left unchanged.
        if (m_btnTablist.Count > 0)
        {
            SetActivityTypeData(m_btnTabTypelist[0]);
            m_tabOnBg[0].SetActive(true);
        }
    }

    /// <summary> Tab按鈕被按的動作 </summary>
    /// <param name="iBtnStatus"></param>
    /// <param name="iEnumOnClick"></param>
    void OnTabBtnClick(bool iBtnStatus, eActivityType iEnumOnClick)
    {
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage", string.Empty);
        // Pressing the tab that is already selected only plays the sound and does not rebuild the
        // list.
        if (m_eDepositType == iEnumOnClick)
        {
            return;
        }
        // Types other than these four leave the content unchanged, but the highlight loop below
        // still runs.
        switch (iEnumOnClick)
        {
            case eActivityType.EveryDayDeposit:
                SetActivityTypeData(eActivityType.EveryDayDeposit);
                break;
            case eActivityType.EveryDayConsume:
                SetActivityTypeData(eActivityType.EveryDayConsume);
                break;
            case eActivityType.AccumulateDeposit:
                SetActivityTypeData(eActivityType.AccumulateDeposit);
                break;
            case eActivityType.AccumulateConsume:
                SetActivityTypeData(eActivityType.AccumulateConsume);
                break;
        }
        for (int i = 0; i < m_btnTablist.Count; i++)
        {
            bool state = m_btnTabTypelist[i] == iEnumOnClick ? true : false;
            m_tabOnBg[i].SetActive(state);
        }
    }

    #endregion

    #region 內容區資訊與函示

    /// <summary> 顯示各個存金活動的主要介面</summary>
    /// <param name="iDepositType"></param>
    void SetActivityTypeData(eActivityType iDepositType)
    {
        // The type is stored first because SetActivityTimeText, SetListUI and the click handlers
        // all read it from this field.
        m_eDepositType = iDepositType;
        SetActivityTimeText();

        // 判斷區域
        bool isRegin = false;
        // isRegin is true only under the JpOnlyJ build setting. It decides whether deposit types
        // show money labels or icon roots.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
            isRegin = true;

        // 顯示說明
        if (m_eDepositType == eActivityType.EveryDayConsume)
        {
            // Spending types always show the icon roots and hide the money labels, whatever the
            // region.
            ExtendFunction.SetText(m_spendText, GetGameText(eGameText.UIPhrase.Deposit.NowSpend));
            m_total_IconRoot.SetActive(true);
            m_total_MoneyText.SetActive(false);
            m_info_iconRoot.SetActive(true);
            m_moneyText.SetActive(false);
        }
        else if (m_eDepositType == eActivityType.AccumulateConsume)
        {
            ExtendFunction.SetText(m_spendText, GetGameText(eGameText.UIPhrase.Deposit.NowCountSpend));
            m_total_IconRoot.SetActive(true);
            m_total_MoneyText.SetActive(false);
            m_info_iconRoot.SetActive(true);
            m_moneyText.SetActive(false);
        }
        else if (m_eDepositType == eActivityType.EveryDayDeposit)
        {
            // Deposit types switch between icon roots and money labels by region. The final else
            // covers AccumulateDeposit and any other type.
            ExtendFunction.SetText(m_spendText, GetGameText(eGameText.UIPhrase.Deposit.NowIap));
            m_total_IconRoot.SetActive(!isRegin);
            m_total_MoneyText.SetActive(isRegin);
            m_info_iconRoot.SetActive(!isRegin);
            m_moneyText.SetActive(isRegin);
        }
        else
        {
            ExtendFunction.SetText(m_spendText, GetGameText(eGameText.UIPhrase.Deposit.NowCountIap));
            m_total_IconRoot.SetActive(!isRegin);
            m_total_MoneyText.SetActive(isRegin);
            m_info_iconRoot.SetActive(!isRegin);
            m_moneyText.SetActive(isRegin);
        }

        // 顯示列表
        if (m_depositModule.GetDepositDataByType(m_eDepositType) == null)
        {
            // With no cached data for this type, the list is drawn only in the request's success
            // callback. Until then the previous rows stay on screen.
            m_depositModule.RequestDepositData(m_eDepositType, () => { SetListUI(); }, null);
        }
        else 
        {
            SetListUI(); 
        }
    }

    /// <summary> 設置時間顯示 </summary>
    void SetActivityTimeText()
    {
        ActivityModule modeule = Singleton<ActivityModule>.Ins;
        // Start and end times come from the activity whose type value equals the current deposit
        // type, converted from the server's long format.
        DateTime starttime = Utility.ServerLongToDateTime(modeule.getSystemActivitiesTypeData((int)m_eDepositType).startDateTime);
        DateTime endtime = Utility.ServerLongToDateTime(modeule.getSystemActivitiesTypeData((int)m_eDepositType).endDateTime);

        //Format - yyyy/MM/dd hh:mm:ss ~ yyyy/MM/dd hh:mm:ss
        string slash = GetGameText(eGameText.UIPhrase.Global.Slash);
        string timetext = GetGameText(eGameText.UIPhrase.Global.time_text);
        string starthourText = string.Format(timetext, starttime.Hour, starttime.Minute, starttime.Second);
        string endhourText = string.Format(timetext, endtime.Hour, endtime.Minute, endtime.Second);

        // Year, month and day are joined as plain integers, so they are not zero-padded. The clock
        // part uses the time_text format, and both ends are placed into the rang template.
        string startTime = starttime.Year + slash + starttime.Month + slash + starttime.Day + " " + starthourText;
        string endTime = endtime.Year + slash + endtime.Month + slash + endtime.Day + " " + endhourText;

        ExtendFunction.SetText(m_timeText, string.Format(GetGameText(eGameText.UIPhrase.Global.rang), startTime, endTime));
    }

    /// <summary> 設置獎勵列表中icon與數量 </summary>
    void SetListUI()
    {
        // Old rows are destroyed first. Unity removes destroyed objects at the end of the frame,
        // so childCount still counts them during this call.
        for (int i = 0; i < m_listMain.transform.childCount; i++)
        {
            GameObject child = m_listMain.transform.GetChild(i).gameObject;
            GameObject.Destroy(child);
        }
        // Resets the content position so a newly selected tab starts from its first row.
        m_listMain.transform.localPosition = Vector3.zero;
        DepositData data = m_depositModule.GetDepositDataByType(m_eDepositType);

        // If the type still has no data, the list stays empty.
        if (data != null)
        {
            // 目前資訊設置
            ExtendFunction.SetText(m_nowSpendText, data.nowAmount.ToString());
            // Each goal entry becomes one row. The row title shows the activity name and NumText
            // shows the goal value.
            List<DepositMissionClass> depositCelebrationDataList = m_depositModule.GetDepositCelebrationData(m_eDepositType);

            // 列表設置
            for (int i = 0; i < depositCelebrationDataList.Count; i++)
            {
                GameObject newbtn = null;
                newbtn = GameObject.Instantiate(m_listSample);
                Utility.AddChild(newbtn, m_listMain, false);
                newbtn.SetActive(true);
                GameObject titleInfo = newbtn.transform.Find("TitleInfo").gameObject;
                ExtendFunction.SetText(GetGO(titleInfo.transform, "Text_titlemission"), data.name);
                ExtendFunction.SetText(GetGO(titleInfo.transform, "NumText"), depositCelebrationDataList[i].goalValue.ToString());
                SetListBtn(newbtn, data, depositCelebrationDataList[i]);

                GameObject flagBg = newbtn.transform.Find("FlagBg").gameObject;
                GameObject scrollRect = GetGO(flagBg.transform, "IconContent");
                GameObject iconSample = GetGO(flagBg.transform, "MissionIcon_Sample");
                // Each reward of the goal is cloned from the icon sample inside that row and
                // filled asynchronously by SetIcon.
                List<OtherRewardData> iconDataList = m_depositModule.GetRewardIconData(depositCelebrationDataList[i]);

                // Icon物件與數量設置
                for (int j = 0; j < iconDataList.Count; j++)
                {
                    GameObject iconObj = null;
                    iconObj = GameObject.Instantiate(iconSample);
                    Utility.AddChild(iconObj, scrollRect, false);
                    iconObj.SetActive(true);
                    GameObject icon = GetGO(iconObj.transform, "icon_img_root");
                    SetIcon(iconDataList[j], icon);
                }
            }
        }
    }

    /// <summary> 設置icon </summary>
    /// <param name="iData"></param>
    /// <param name="iIconUI"></param>
    void SetIcon(OtherRewardData iData, GameObject iIconUI)
    {
        // The id's category is tested in the order item, equip, gem, role, costume. Only items,
        // equips and costumes produce an icon; the other categories just log a warning.
        int id = iData.chgToObjID;
        if (ExtendFunction.IsItem(id))
        {
            // Items pass their reward amount on to the icon count. The equip branch below always
            // uses amount 1, and costumes are taken from CostumeModule.
            Item _item = new Item(id, iData.minAmount);
            if (_item.ItemDataSetting == null)
            {
                Debug.LogWarning("Item=>沒有對應此ID的資料 : " + id);
                return;
            }
            // The loading counter is raised only after the data check passes and lowered inside
            // the icon callback, so each Add is matched by a Sub once the icon arrives.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, (Item iItem, ItemIcon iItemIcon) =>
            {
                iItemIcon.SetNum(_item.amount);
                Utility.AddChild(iItemIcon.gameObject, iIconUI, false);
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
        }
        else if (ExtendFunction.IsEquip(id))
        {
            Equip _equip = new Equip(id, 1);
            if (_equip.EquipDataSetting == null)
            {
                Debug.LogWarning("裝備=>沒有對應此ID的資料 : " + id);
                return;
            }
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, (Equip iEquip, EquipIcon iEquipIcon) =>
            {
                Utility.AddChild(iEquipIcon.gameObject, iIconUI, false);
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
        }
        else if (ExtendFunction.IsGem(id))
        {
            Debug.LogWarning("目前無寶珠資料");
            return;
        }
        else if (ExtendFunction.IsRoleMain(id))
        {
            Debug.LogWarning("不會直接給一整隻角色,只會給碎片!");
            return;
        }
        else if (ExtendFunction.IsCostumes(id))
        {
            Costume _costume = Singleton<CostumeModule>.Ins.GetCostume(id);
            if (_costume.CostumesDataSetting == null)
            {
                Debug.LogWarning("時裝=>沒有對應此ID的資料 : " + id);
                return;
            }
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume, (Costume iCostume, CostumeIcon iCostumeIcon) =>
            {
                Utility.AddChild(iCostumeIcon.gameObject, iIconUI, false);
                Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
            });
        }
        else
        {
            Debug.LogWarning("It cant handle for setting id : " + id);
        }
    }

    /// <summary> 更新列表按鈕資訊 </summary>
    void UpdateBtn()
    {
        // Refreshes the buttons in place without rebuilding the rows, so the list position is
        // kept.
        DepositData data = m_depositModule.GetDepositDataByType(m_eDepositType);
        if (data != null)
        {
            List<DepositMissionClass> depositCelebrationDataList = m_depositModule.GetDepositCelebrationData(m_eDepositType);
            // Rows are matched to goals by index, so this runs only when the row count equals the
            // goal count. Otherwise only the red dots below are updated.
            if (depositCelebrationDataList.Count == m_listMain.transform.childCount)
            {
                for (int i = 0; i < m_listMain.transform.childCount; i++)
                {
                    GameObject newbtn = m_listMain.transform.GetChild(i).gameObject;
                    SetListBtn(newbtn, data, depositCelebrationDataList[i]);
                }
            }
        }
        // Red dots on every tab are refreshed, because a claim can change whether any type still
        // has rewards.
        for (int i = 0; i < m_btnTablist.Count; i++)
        {
            GetGO(m_btnTablist[i].transform, "redPoint").SetActive(m_depositModule.CheckCanReceiveByType(m_btnTabTypelist[i]));
        }
    }

    /// <summary> 設置列表按鈕功能 </summary>
    /// <param name="iObj"></param>
    /// <param name="iData"></param>
    /// <param name="iCelebrationData"></param>
    void SetListBtn(GameObject iObj, DepositData iData, DepositMissionClass iCelebrationData)
    {
        // Each branch below shows exactly one of Recieved, Btn_On and Btn_Off.
        GameObject received = iObj.transform.Find("Recieved").gameObject;
        GameObject btnOn = iObj.transform.Find("Btn_On").gameObject;
        GameObject btnOff = iObj.transform.Find("Btn_Off").gameObject;
        // The claim label is reset on every call, so a row that earlier showed the store label
        // reads correctly once its goal is met.
        ExtendFunction.SetText(GetGO(btnOn.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.Mail.receive));

        // The click component is added once per row, and its callback is replaced on each refresh.
        if (btnOn.GetComponent<BtnClickEvent>() == null)
        {
            btnOn.AddComponent<BtnClickEvent>();
        }

        // 按鈕情形判斷(已領 / 可領 / 滿足條件但需要進入儲值 / 需要達成條件)
        bool goToIap = false;
        // An already claimed goal takes priority over everything else, and no new callback is
        // bound.
        if (m_depositModule.GetDepositBtnState(iData, iCelebrationData.dc_id))
        {
            received.SetActive(true);
            btnOn.SetActive(false);
            btnOff.SetActive(false);
        }
        else if (iCelebrationData.goalValue <= iData.nowAmount)
        {
            // Goal reached. For example, goalValue 500 with nowAmount 500 passes the <= check, so
            // the row becomes claimable and a click sends a claim with goToIap still false.
            received.SetActive(false);
            btnOn.SetActive(true);
            btnOff.SetActive(false);
            btnOn.GetComponent<BtnClickEvent>().OnBtnClickCall = () => { OnReceiveClick(goToIap, iCelebrationData.dc_id); };
        }
        else
        {
            // Goal not reached. For deposit types Btn_On becomes a shortcut to the store; for
            // spending types Btn_Off is shown instead.
            goToIap = iData.activityType == eActivityType.EveryDayDeposit || iData.activityType == eActivityType.AccumulateDeposit ? true : false;
            received.SetActive(false);
            btnOff.SetActive(!goToIap);
            btnOn.SetActive(goToIap);
            // The lambda reads goToIap after the assignment above, so a click on a deposit row
            // opens the store.
            btnOn.GetComponent<BtnClickEvent>().OnBtnClickCall = () => { OnReceiveClick(goToIap, iCelebrationData.dc_id); };
            if (goToIap)
            {//進入儲值按鈕文字
                ExtendFunction.SetText(GetGO(btnOn.transform, "Strengthen_Text"), GetGameText(eGameText.UIPhrase.SpecialWord.value));
            }
        }
    }

    /// <summary> 獎勵領取 </summary>
    /// <param name="iGoToIap"></param>
    /// <param name="iDcID"></param>
    void OnReceiveClick(bool iGoToIap, int iDcID)
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
        // Store shortcut: the loading overlay stays up until the store view has been created on
        // the UI stack.
        if (iGoToIap)
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<IAPStore_UIView>("Gift_Main",
                       (iap) =>
                       {
                           Singleton<LoadingViewModule>.Ins.Loading(false);
                       });
        }
        else
        {
            // Claims are sent only while the activity is open. If it has closed, a dialog is shown
            // whose OK button runs ActivityMain_UIView's OnEscKeyCalled.
            if (Singleton<ActivityModule>.Ins.getActivityOpenOrClose((int)m_eDepositType))
            {
                Singleton<LoadingViewModule>.Ins.Loading(true);
                m_depositModule.RequestReceiveGiftPacket(m_eDepositType, iDcID, () =>
                {
                    // After a successful claim, the row buttons and tab dots are refreshed in
                    // place.
                    UpdateBtn();
                    // When no list has anything left to claim, the activity red dots for enum
                    // values 3 through 6 are switched off.
                    bool state = m_depositModule.CheckAllListCanReceive();
                    if (!state)
                    {
                        for (int i = 3; i <= 6; i++)
                        {
                            Singleton<ActivityModule>.Ins.SetActivityRedDot((eActivityType)i, eRedDotState.Off);
                        }
                    }
                },
                () => { Singleton<LoadingViewModule>.Ins.Loading(false); });
            }
            else
            {
                ActivityMain_UIView activityMain = UnityEngine.Object.FindObjectOfType<ActivityMain_UIView>();
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_activity_close_backhome),
                        activityMain.OnEscKeyCalled);
            }
        }
    }

    #endregion

    #region 私有各種函式
    /// <summary> 設置或重置顯示資料(目前為第一次進入顯示存金資料 )</summary>
    public void ResetData()
    {
        // Reloads only when DepositModule holds no deposit data. In that case the tab lists are
        // cleared, the old tab buttons destroyed, and the tabs rebuilt when the coroutine's
        // callback runs.
        if (Singleton<DepositModule>.Ins.DepositDataList.Count <= 0)
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
            StartCoroutine(Singleton<DepositModule>.Ins.GetDepositDataList(() =>
            {
                // Types, buttons and checkmarks are cleared together so SetTabBtn and
                // SetTabBtnInfo rebuild them with matching indexes.
                m_btnTabTypelist.Clear();
                m_btnTablist.Clear();
                m_tabOnBg = null;
                for (int i = 0; i < m_btnListMain.transform.childCount; i++)
                {
                    GameObject child = m_btnListMain.transform.GetChild(i).gameObject;
                    GameObject.Destroy(child);
                }
                SetTabBtn();
                SetTabBtnInfo();
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }));
        }
    }
    #endregion

    #endregion
}

/*
 * Builds a tabbed activity screen. Start gathers which activities are open from the activity
 * module's red-dot table and several purchase modules, sorts them by a fixed order, and picks the
 * first one as the default when no activity was requested. Setting ActivityType hides the previous
 * sub-UI, then SwitchActivityType either shows a cached sub-UI again or requests its data, loads
 * its prefab and caches it in m_subUI. The first sub-UI to finish loading calls UIInitEnd and
 * builds the tab buttons, and clicking a tab sets ActivityType again. Rows of m_activityString and
 * entries of str_btn share the index that GetBtnNum returns, so all three must stay aligned.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
public class ActivityMain_UIView : MainUIBase
{
    //對應活動系統UI的prefab name, 活動名稱

    private enum eStringType
    {
        ResourcePath = 0,
        ActivityName = 1
    }

    //活動UI的GameUI
    private GameObject m_activityParents = null;

    private eActivityType m_activityType = eActivityType.None;

    /// <summary>
    /// Each row holds a prefab resource name and a display title, indexed first by GetBtnNum and
    /// then by eStringType. Row 0 is an empty placeholder, so row i matches str_btn[i - 1]. For
    /// example, row 1 "ActivityTrain" pairs with "Btn_train". The titles are read once, when the
    /// instance is created.
    /// </summary>
    private string[,] m_activityString =
                                    { { string.Empty, string.Empty },
                                      { "ActivityTrain", Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Traning) },
                                      { "ActivityEat", Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.ExtraEnergy) },
                                      { "ActivityDeposit", Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Deposit) },
                                      { "ActivityDragon", Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Treasure) },
                                      { "ActivityCommunity", Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Activity.fb_share) },
                                      { "Activity_Store",Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.MonthCard)},
                                      { "Activity_GiftPackage",Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.GiftPackage)},
                                      { "ActivityGif_New",Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.NewIAP)},
                                      { "Activity_VIP", Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.GrowthUpCeremony) }
                                    };

    /// <summary>
    /// Format pattern for GetResourcePath: the only placeholder is the resource name itself, so the
    /// path equals that name.
    /// </summary>
    private string activityPath = "{0}";

    /// <summary>
    /// Names of the tab template objects fetched in Awake. Their order must follow rows 1 and up of
    /// m_activityString, because SetBtnTab picks a template with GetBtnNum(type) - 1.
    /// </summary>
    private string[] str_btn =
                                    {
                                       "Btn_train",
                                       "Btn_Eat",
                                       "Btn_Deposit",
                                       "Btn_Dragon",
                                       "Btn_Fb",
                                       "Btn_month",
                                       "Btn_Gift",
                                       "Btn_GiftNew",
                                       "Btn_VIP"
                                    };

    //子UI
    private Dictionary<eActivityType, SubUIBase> m_subUI = new Dictionary<eActivityType, SubUIBase>();

    //頁籤=宣告Btn項目
    private GameObject[] m_btnObj;

    //頁籤-宣告Btn_Press項目
    private GameObject[] m_btnpPressObj;

    //主畫面左上角-返回鍵
    private GameObject m_btnreturn;

    //頁籤-生成綁定的Content位置
    private GameObject m_activityBtn_content;

    //頁籤Btn List
    private List<eActivityType> m_btnTablist = new List<eActivityType>();

    /// <summary>
    /// Fixed display order of the tabs. Start copies only the types it found open, so this list
    /// sets the tab order but not which tabs appear.
    /// </summary>
    private List<eActivityType> m_btnTablist_Order = new List<eActivityType>() {
        eActivityType.None,
        eActivityType.GiftPackage,
        eActivityType.NewIAP,
        eActivityType.EveryDayDeposit,
        eActivityType.EveryDayConsume,
        eActivityType.AccumulateDeposit,
        eActivityType.AccumulateConsume,
        eActivityType.GrownUp,
        eActivityType.Eat,
        eActivityType.MonthCard,
        eActivityType.Training,
        eActivityType.DragonTreasure,
        eActivityType.FbShare
    };

    //StoneNew_time
    GameObject m_NewIap_TimeText = null;

    /// <summary>
    /// Stays true until the first sub-UI finishes loading. SetSubUI uses it to run UIInitEnd and
    /// build the tabs exactly once.
    /// </summary>
    private bool isFirstOpenUIInit = true;

    #region Get Attribute

    /// <summary>
    /// Lazily looks up the container that every sub-UI is parented under.
    /// </summary>
    public GameObject ActivityParents
    {
        get
        {
            if (null == m_activityParents)
            {
                m_activityParents = GetGO("Activity_parents");
            }

            return m_activityParents;
        }
    }

    public eActivityType ActivityType
    {
        get
        {
            return m_activityType;
        }
        // Setting the same value does nothing. Otherwise the sub-UI cached for the old type is
        // hidden before the field changes. The lookup still uses the old value, because
        // ActivityType is read before the assignment. Setting None only hides the old sub-UI and
        // opens nothing.
        set
        {
            // 狀態相同時,則跳出
            if (m_activityType == value)
            {
                return;
            }

            // 判斷子UI是否存在,存在則為Detach反之為無動作
            SubUIBase _detachSubUI;
            if (m_subUI.TryGetValue(ActivityType, out _detachSubUI))
            {
                _detachSubUI.gameObject.SetActive(false);
            }

            m_activityType = value;

            //沒轉態
            if(m_activityType != eActivityType.None)
            {
                SwitchActivityType();
            }      
        }
    }    

    #endregion

    /// <summary>
    /// The first creation argument, if present, is the activity to open. With no arguments the type
    /// stays None, and Start later falls back to the first available tab.
    /// </summary>
    public override void OnCreateUISend(params object[] iObjects)
    {
        if (0 < iObjects.Length)
        {
            ActivityType = (eActivityType)iObjects[0];
        }
        else
        {
            ActivityType = eActivityType.None;
            Debug.LogWarning("請設定預設開啟的活動系統:eActivityType");
        }
    }

    /// <summary>
    /// Immediate close: it clears the deposit data and destroys the view without the dismiss step
    /// that OnEscKeyCalled uses.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

        EixtActivityReSet();

        Destroy(gameObject);
    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    /// <summary>
    /// Refreshes only the sub-UI that is showing, then reapplies the global currency bar and hides
    /// the home info objects. The type must already be in m_subUI, because the dictionary is
    /// indexed directly.
    /// </summary>
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        if (ActivityType != eActivityType.None)
        {
            m_subUI[ActivityType].GetComponent<IActivitySubUI>().UpdateUI();
            //否則Global現示會發生錯誤
            OnGlobalSetting_forInitialSubUI();
        }
    }

    /// <summary>
    /// Back-button path: it clears the deposit data, then destroys the view only after OnUIDismiss
    /// finishes.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");

        EixtActivityReSet();

        OnUIDismiss(delegate ()
        {
            DesrtoyUIView_MySelf();
        });
    }

    /// <summary>
    /// GetGOs resolves the str_btn names in order, so m_btnObj[k] is the template for str_btn[k].
    /// The return button is wired to OnEscKeyCalled, the same path as the escape key.
    /// </summary>
    private void Awake()
    {
        // 取得宣告重的Btn
        m_btnObj = GetGOs(str_btn);

        // 取得活動Btn綁定的Content
        m_activityBtn_content = GetGO("content");

        //建立返回 / 主畫面按鈕
        // 主畫面左上角-返回鍵 
        m_btnreturn = CreateReturnButton_AndAutoAddParent();
        m_btnreturn.AddComponent<ReturnBtnScript>();
        m_btnreturn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "15_04");
     
        CreateHomeButton_AndAutoAddParent();
    }

    /// <summary>
    /// Builds the set of available tabs. Server activities come from red-dot rows 1 onward, and row
    /// 0 is skipped. Purchase-based tabs come from their own modules.
    /// </summary>
    private void Start()
    {
        var m_ActivityModule = Singleton<ActivityModule>.Ins;

        //將Server message內容過虛化，大項只顯示一個項目，若有多個才以多個出現
        List<SystemActivitiesClass> m_NoDistinctSystemActivitiesClass = m_ActivityModule.m_systemActivitiesList.Distinct().ToList();

        List<eActivityType> eActivityType_List = new List<eActivityType>();
        //確認server message內有哪些有關活動的資料
        for (int i = 1; i < m_ActivityModule.GetActivityRedDotListCount(); i++)
        {
            for (int j = 0; j < m_NoDistinctSystemActivitiesClass.Count; j++)
            {
                // Both the open check and the row's type are read again for every server entry. A
                // row counts only when its type matches an open server activity ID.
                bool isOpen = m_ActivityModule.getActivityOpenOrClose(m_NoDistinctSystemActivitiesClass[j].activityID);
                eActivityType eActivityType = (eActivityType)m_ActivityModule.GetActivityRedDotValue(i, 0);
                // Training and DragonTreasure are never taken from the server data. The Contains
                // check keeps each type once, but it runs before the deposit types are merged.
                if ((int)eActivityType == m_NoDistinctSystemActivitiesClass[j].activityID
                    && eActivityType != eActivityType.Training
                    && eActivityType != eActivityType.DragonTreasure
                    && !eActivityType_List.Contains(eActivityType)
                    && isOpen)
                {
                    //整理存款input
                    if (eActivityType >= eActivityType.EveryDayDeposit && eActivityType <= eActivityType.AccumulateConsume)
                    {
                        // All deposit and consume types from EveryDayDeposit to AccumulateConsume
                        // share one tab, so each is stored as EveryDayDeposit. This can add
                        // EveryDayDeposit more than once, which SetBtnTab later removes with
                        // Distinct.
                        eActivityType = eActivityType.EveryDayDeposit;
                    }

                    eActivityType_List.Add(eActivityType);
                }
            }
        }
        if (Singleton<NewIAPModule>.Ins.Get_NewPlayerDepositState())
        {
            eActivityType_List.Add(eActivityType.NewIAP);
        }
        if (Singleton<GiftPackageNetModule>.Ins.Get_GiftPackageState)
        {
            eActivityType_List.Add(eActivityType.GiftPackage);
        }
        //台幣購買的月卡
        if (Singleton<MonthCardModule>.Ins.GetMonthInfoClassList().Count > 0)
        {
            eActivityType_List.Add(eActivityType.MonthCard);
        }

        // The growth activity needs its state flag set, and it is listed while not yet bought or
        // while some reward is still unclaimed.
        if (Singleton<GrownUpModule>.Ins.Get_GrownUpState)
        {
            if (!Singleton<GrownUpModule>.Ins.IsAlreadyBuy || !Singleton<GrownUpModule>.Ins.IsAllReceived())
            {
                eActivityType_List.Add(eActivityType.GrownUp);
            }
        }

        //整理要顯示的項目
        for (int i = 0; i < m_btnTablist_Order.Count; i++)
        {
            if (eActivityType_List.Contains(m_btnTablist_Order[i]))
            {
                m_btnTablist.Add(m_btnTablist_Order[i]);
            }
        }

        // The first ordered tab becomes the default only when nothing was requested. If no tab is
        // available, nothing opens and the tabs are never built.
        if (ActivityType == eActivityType.None && m_btnTablist.Count > 0)
        {
            ActivityType = m_btnTablist[0];
        }
    }

    /// <summary>
    /// Each frame while the new-player tab's timer text is visible, it shows the remaining time. It
    /// hides the text once the module reports zero, and after that the check stops.
    /// </summary>
    private void Update()
    {
        if (m_NewIap_TimeText != null && m_NewIap_TimeText.activeSelf)
        {
            System.TimeSpan _countdownTime = Singleton<NewIAPModule>.Ins.GetTime_NewIAPOver();
            m_NewIap_TimeText.SetText(Singleton<NewIAPModule>.Ins.GetStr_CountdownTime(_countdownTime));
            if (_countdownTime == System.TimeSpan.Zero)
            {
                m_NewIap_TimeText.SetActive(false);
            }
        }
    }

    //頁籤控制器
    private void SetBtnTab()
    {
        //將顯示的項目去除重複
        m_btnTablist = m_btnTablist.Distinct().ToList();

        // Tabs are instantiated in list order, so child i of the content object matches
        // m_btnTablist[i]. The red-dot and checkmark methods depend on this order.
        for (int i = 0; i < m_btnTablist.Count; i++)
        {
            GameObject _tab = null;
            // The template index is GetBtnNum - 1, because str_btn has no entry for the empty row
            // 0 of m_activityString.
            _tab = Instantiate(m_btnObj[GetBtnNum(m_btnTablist[i]) - 1]);
            _tab.AddChild(m_activityBtn_content);
            _tab.SetActive(true);

            // Only the NewIAP tab stores its countdown text, which Update drives.
            if(m_btnTablist[i] == eActivityType.NewIAP)
            {
                m_NewIap_TimeText = GetGO(_tab.transform, "Time_Text");
                m_NewIap_TimeText.SetActive(true);
            }

            SetActivityBtn(_tab, m_btnTablist[i]);
        }
        // Runs after every tab is created, so the child count now matches m_btnTablist and both
        // guards below pass.
        SetBtnTabRedDot();
        SetBtnTabLight();
    }
    /// <summary>
    /// 頁籤的紅點控制
    /// </summary>
    public void SetBtnTabRedDot()
    {
        // Does nothing until the tabs exist and their count matches the list. This can be called
        // from outside before the tabs are built.
        if (m_activityBtn_content.transform.childCount == m_btnTablist.Count)
        {
            var m_ActivityModule = Singleton<ActivityModule>.Ins;
            for (int i = 0; i < m_activityBtn_content.transform.childCount; i++)
            {
                GameObject _tab = m_activityBtn_content.transform.GetChild(i).gameObject;
                GameObject _redPoint = GetGO(_tab.transform, "redPoint");
                // Red-dot rows start at 1, as in Start. Column 0 is the activity type and column 1
                // is the flag, where any value other than zero shows the dot. If several rows
                // match, the last one decides.
                for (int j = 1; j < m_ActivityModule.GetActivityRedDotListCount(); j++)
                {
                    if (m_ActivityModule.GetActivityRedDotValue(j, 0) == (int)m_btnTablist[i])
                    {
                        bool _tabOn = (m_ActivityModule.GetActivityRedDotValue(j, 1) == 0 ? false : true);
                        _redPoint.SetActive(_tabOn);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 頁籤的光點控制
    /// </summary>
    public void SetBtnTabLight()
    {
        // Same count guard as the red dots. Only the tab whose type equals the current
        // ActivityType shows its checkmark.
        if (m_activityBtn_content.transform.childCount == m_btnTablist.Count)
        {
            for (int i = 0; i < m_activityBtn_content.transform.childCount; i++)
            {
                GameObject _tab = m_activityBtn_content.transform.GetChild(i).gameObject;
                GameObject _checkMark = GetGO(_tab.transform, "Checkmark");
                bool _light = (ActivityType == m_btnTablist[i] ? true : false);
                _checkMark.SetActive(_light);
            }
        }
    }

    private void EixtActivityReSet()
    {
        //離開活動的時候重置(8/13修改，只有離開存款的時候呼叫重置)
        Singleton<DepositModule>.Ins.SetDepositDataListClear();
    }

    /// <summary>
    /// Opens the sub-UI for the current type. A cached instance is shown again, and otherwise a
    /// loading screen starts while the data is requested and the prefab is created.
    /// </summary>
    void SwitchActivityType()
    {
        SubUIBase _subUIObj = null;
        // 依據ActivityType載入不同的ResourcePath
        if ((ActivityType >= eActivityType.EveryDayDeposit) && (ActivityType <= eActivityType.AccumulateConsume))
        {
            // Writes the field directly instead of using the setter, so no sub-UI is hidden and
            // SwitchActivityType does not run again. Every deposit variant then uses the
            // EveryDayDeposit cache key, title and prefab.
            m_activityType = eActivityType.EveryDayDeposit;
        }

        // The return button title comes from the display-name column for this type.
        m_btnreturn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(m_activityString[GetBtnNum(ActivityType), (int)eStringType.ActivityName]);

        // 檢查是否己存在ActivityType實例
        if (!m_subUI.TryGetValue(ActivityType, out _subUIObj) || null == _subUIObj)
        {
            // 建立實體
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            switch (ActivityType)
            {
                case eActivityType.Eat:
                    // The interval data is stored in the activity module before the sub-UI is
                    // created, so the sub-UI can read it when it is created.
                    Singleton<ActivityModule>.Ins.RequestGetActivityIntervalDataPacket
                                                                    (Singleton<ActivityModule>.Ins.GetSettingTypeID("BBQData"),
                                                                     delegate (RootPacket iRes)
                                                                     {
                                                                         Singleton<ActivityModule>.Ins.SetBBQActivityDataList
                                                                                               (iRes.GetActivityIntervalDataRes.activityIntervalDataList);
                                                                         CreateSubUI<BBQSystemMain_UIView>
                                                                                               (GetResourcePath(), FirstOpenSubUI);
                                                                     });
                    break;
                case eActivityType.EveryDayDeposit:
                    // Deposit and share both check the server open state first. If the activity is
                    // closed, the callback never runs and the close dialog appears instead.
                    checkActivityOpenOrClose((int)eActivityType.EveryDayDeposit,delegate() {

                        StartCoroutine(Singleton<DepositModule>.Ins.GetDepositDataList(delegate ()
                        {
                            CreateSubUI<DepositMain_UIView>(GetResourcePath(), FirstOpenSubUI);
                        }));

                    });
                    break;
                case eActivityType.FbShare:
                    checkActivityOpenOrClose((int)eActivityType.FbShare, delegate () {

                        CreateSubUI<FBShareMain_UIView>(GetResourcePath(), FirstOpenSubUI);

                    });
                    break;
                case eActivityType.MonthCard:
                    // The month card list is reset before it is requested again, so the sub-UI is
                    // built only from the fresh response.
                    Singleton<MonthCardModule>.Ins.RestMonthInfoClassList();
                    Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoListPacket(delegate()
                    {
                        CreateSubUI<MonthCardMain_UIView>(GetResourcePath(), FirstOpenSubUI);
                    }, true);
                    break;
                case eActivityType.GiftPackage:
                    // The gift package sub-UI first loads its server data for the selected package
                    // type, then passes FirstOpenSubUI on as its completion callback.
                    CreateSubUI<Activity_SubUI_GiftPackage>(GetResourcePath(),
                          delegate (Activity_SubUI_GiftPackage iGiftPackage_SubUI)
                          {
                              iGiftPackage_SubUI.OnServerDataFromServerToSet(FirstOpenSubUI,
                                                                            Singleton<LoginReWardModule>.Ins.m_SelectGiftPackageTypeId);
                          });
                    break;
                case eActivityType.NewIAP:
                    Singleton<NewIAPModule>.Ins.SetNewIAPDepositDataListClear();
                    StartCoroutine(Singleton<NewIAPModule>.Ins.GetNewIAPDepositDataList(delegate ()
                    {
                        CreateSubUI<NewIAP_UIView>(GetResourcePath(), FirstOpenSubUI);
                    }));
                    break;
                case eActivityType.GrownUp:
                    Singleton<GrownUpModule>.Ins.SyncGrownUpPacket(() =>
                    {
                        CreateSubUI<VIPGrownUp_UIView>(GetResourcePath(), FirstOpenSubUI);
                    });
                    break;
                // Types with no case stop the loading screen and reset ActivityType to None
                // through the setter, so no sub-UI stays selected.
                default:
                    // 關閉讀取
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                    Debug.Log(" 施工中==>" + ActivityType);
                    ActivityType = eActivityType.None;
                    break;
            }
        }
        else
        {
            OpenSubUI(ActivityType);
            SetSubUI(m_subUI[ActivityType], false);
        }
    }

    /// <summary>
    /// For Eat, MonthCard, GiftPackage and GrownUp it returns at once, and neither the callback nor
    /// the close dialog runs.
    /// </summary>
    public void checkActivityOpenOrClose(int iActivityType, System.Action iCallBack)
    {
        //過濾伙食補助
        if (iActivityType == (int)eActivityType.Eat
            //過濾月卡
            || iActivityType == (int)eActivityType.MonthCard
            //過濾禮包
            || iActivityType == (int)eActivityType.GiftPackage
            //過濾成長活動
            || iActivityType == (int)eActivityType.GrownUp)
        {
            return;
        }

        bool isOpen = false;
        //再次轉換存款狀態
        if (iActivityType == (int)eActivityType.EveryDayDeposit)
        {
            for (int i = (int)eActivityType.EveryDayDeposit; i <= (int)eActivityType.AccumulateConsume; i++)
            {
                if (Singleton<ActivityModule>.Ins.getActivityOpenOrClose(i))
                {
                    isOpen = true;
                    break;
                }
            }
        }
        else
        {
            isOpen = Singleton<ActivityModule>.Ins.getActivityOpenOrClose(iActivityType);
        }

        if (!isOpen)
        {
            // A closed activity clears the selection, stops both loading indicators and shows a
            // one-button dialog whose OK closes the whole screen through OnEscKeyCalled.
            ActivityType = eActivityType.None;
            // 關閉讀取
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
            //關閉進度條
            Singleton<LoadingViewModule>.Ins.AlphaLoading(false);

            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_activity_close_backhome),
                delegate () { OnEscKeyCalled(); });
        }
        else
        {
            iCallBack();
        }
    }

    /// <summary>
    /// 取得SubUI Prefab路徑
    /// </summary>
    /// <returns></returns>
    string GetResourcePath()
    {
        // The resource-name column is read with the same GetBtnNum row used for the title and the
        // tab template.
        return string.Format(activityPath, m_activityString[GetBtnNum(ActivityType), (int)eStringType.ResourcePath]);
    }

    void FirstOpenSubUI(SubUIBase iCreateSubUIGObj)
    {
        // Dictionary.Add throws if the key already exists. This runs only when SwitchActivityType
        // found no entry for the type, or found one holding null.
        m_subUI.Add(ActivityType, iCreateSubUIGObj);

        SetSubUI(iCreateSubUIGObj, true);
    }

    /// <summary>
    /// When first opened, the new sub-UI builds itself against ActivityParents and is parented
    /// there. Otherwise the visible sub-UIs are switched and this one is reset. The first call of
    /// either kind ends the screen's init and builds the tabs, and later calls only stop the
    /// loading screen.
    /// </summary>
    void SetSubUI(SubUIBase iCreateSubUIGObj, bool _isFirstOpen)
    {
        if(_isFirstOpen)
        {
            m_subUI[ActivityType].GetComponent<IActivitySubUI>().CreatUI(ActivityParents);
            iCreateSubUIGObj.transform.SetParent(ActivityParents.transform, false);
        }
        else
        {
            OpenSubUI(ActivityType);
            m_subUI[ActivityType].GetComponent<IActivitySubUI>().ReSetUI();
        }
        if (isFirstOpenUIInit)
        {
            UIInitEnd();
            SetBtnTab();
            isFirstOpenUIInit = false;
        }
        else
        {
            // 關閉讀取
            Singleton<LoadingViewModule>.Ins.Loading(false, false);
        }
    }

    /// <summary>
    /// Sets the global currency bar to diamonds, energy and coins and hides the home screen's info
    /// objects. OnUpdateUI calls this again after each refresh.
    /// </summary>
    public void OnGlobalSetting_forInitialSubUI()
    {
    //否則Global現示會發生錯誤
        Singleton<Global_NoneStackUI_All_UIView>.Ins
                    .SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                                        eCurrencyType.Diamond, eCurrencyType.Energy, eCurrencyType.Coin);
        Singleton<Home_UIView>.Ins
            .OnUIMessage(Home_UIView.eHomeUIMessage.CloseHomeInfoObjs);
    }

    /// <summary>
    /// 設定活動UI開關
    /// </summary>
    /// <param name="iActivityType"></param>
    void OpenSubUI(eActivityType iActivityType)
    {
        // An unknown non-None type logs an error and returns before any visibility changes, so the
        // current sub-UI stays as it was.
        SubUIBase _tempGo = null;
        if (eActivityType.None != iActivityType)
        {
            if (!m_subUI.TryGetValue(iActivityType, out _tempGo))
            {
                Debug.LogError("沒有指定UI:" + iActivityType);
                return;
            }
        }

        // 只顯示指定的子UI
        foreach (var _subUi in m_subUI.Values)
        {
            // None hides every cached sub-UI. Otherwise only the sub-UI cached for the given type
            // stays active.
            if (eActivityType.None == iActivityType)
            {
                _subUi.gameObject.SetActive(false);
            }
            else
            {
                _subUi.gameObject.SetActive(_subUi == m_subUI[iActivityType]);
            }
        }
    }

    #region 活動Btn

    /// <summary>
    ///轉換4開始的index
    /// </summary>
    /// <param name="iActivityType"></param>
    /// <returns></returns>
    int GetBtnNum(eActivityType iActivityType)
    {
        // Types at or after DragonTreasure are shifted down by three, so each type maps to its row
        // in m_activityString. The row minus one is its index in str_btn.
        int _num = (int)iActivityType;
        if (_num >= (int)eActivityType.DragonTreasure)
        {
            _num = _num - 3;
        }
        return _num;
    }

    /// <param name="iGo"></param>
    /// <param name="iActivityType"></param>
    void SetActivityBtn(GameObject iGo, eActivityType iActivityType)
    {
        // The tab is named after its prefab resource name. Its red dot starts hidden until
        // SetBtnTabRedDot runs.
        iGo.name = m_activityString[GetBtnNum(iActivityType), (int)eStringType.ResourcePath];
        
        GameObject _redPoint = GetGO(iGo.transform, "redPoint");
        _redPoint.SetActive(false);

        GameObject _goText = GetGO(iGo.transform, "Button");
        GetGO(_goText.transform, "Text").GetComponent<Text>().text = m_activityString[GetBtnNum(iActivityType), (int)eStringType.ActivityName];

        BtnClickEvent btnEvent = _goText.GetComponent<BtnClickEvent>();
        if (null == btnEvent)
        {
            btnEvent = _goText.AddComponent<BtnClickEvent>();
        }

        // The tab's type is passed back to BtnClick_ActiveType when the tab is clicked. The Eat
        // tab also gets its own input ID.
        btnEvent.SetBtnClick_CallWithCustomObj(iActivityType, BtnClick_ActiveType);
        if (iActivityType == eActivityType.Eat)
        {
            btnEvent.InputID = "15_02";//餐廳
        }

        //依據目前狀態初始化Btn
        Toggle btn = iGo.GetComponent<Toggle>();
        // The tab toggle starts on only for the currently selected activity.
        btn.isOn = (iActivityType == ActivityType);
    }

    /// <summary>
    /// The toggle state is not used. Choosing the current tab again changes nothing in the setter,
    /// but the checkmarks are still refreshed and the switch sound still plays.
    /// </summary>
    void BtnClick_ActiveType(bool iBtnStatus, eActivityType iActivityType)
    {
        ActivityType = iActivityType;
        SetBtnTabLight();
        Singleton<SoundModule>.Ins.PlaySE("03_SwitchPage");
    }
    #endregion

}

/*
 * Drives the daily special-stage screen: it shows one daily area per page with its sections,
 * rewards, time window and remaining attempts, and lets the player move between areas with arrow
 * buttons or day buttons. Awake finds the UI children by enum names and Start wires the buttons.
 * Start then asks StageModule for all daily data and draws the area whose weekDay matches the
 * currently open special area. mSectionIndex holds the shown page, and MovePage, DailyClick and
 * OnUpdateUI all end in SetSectionInfo, which redraws everything from StageModule's lists. The
 * loading view is raised before each fetch or section open and cleared by SetAreaContent or
 * SetSectionInfo, or left to UIInitEnd on the first draw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyMissionArea_OB : MainUIBase
{
    /// <summary>
    /// Names match child objects under Main_Level; None and Max are dropped by EnumToStringArray,
    /// and the code indexes mSectionInfo with these values, so the lookup order must match this
    /// declaration order.
    /// </summary>
    private enum eInfo
    {
        None = -1,
        Condition_Text,
        Item_Root,
        Content,
        ItemGetDesc,
        ItemName,
        LeastCount,
        DailyTime,
        Tip_Btn,
        Max,
    }

    /// <summary>
    /// Children of each section slot; Star_1 to Star_3 must stay consecutive because the star loop
    /// reaches them as Star_1 + j.
    /// </summary>
    private enum eSectionInfo
    {
        None = -1,
        Level,
        Level_Text,
        Lock,
        StarRoot,
        Star_1,
        Star_2,
        Star_3,
        Lock_Text,
        Lv_Lock,
        Max,
    }

    /// <summary>
    /// Max is 5, which sets the number of section slots built in Awake and drawn in SetSectionInfo.
    /// </summary>
    private enum eSectionLv
    {
        None = -1,
        Level_01,
        Level_02,
        Level_03,
        Level_04,
        Level_05,
        Max,
    }

    /// <summary>
    /// Seven day buttons; a button's position is passed to DailyClick and used directly as the page
    /// index.
    /// </summary>
    private enum eDailyNumBottom
    {
        None = -1,
        select_on_1,
        select_on_2,
        select_on_3,
        select_on_4,
        select_on_5,
        select_on_6,
        select_on_7,
        Max,
    }
    /// <summary>
    /// One section slot: its root object plus its children, indexed by eSectionInfo.
    /// </summary>
    public class SectionMember
    {
        public GameObject SectionGo;
        public GameObject[] SectionInfo;
    }

    /// <summary>
    /// One-shot flag read and cleared by SetSectionInfo to reopen a section ready UI after the
    /// screen redraws.
    /// </summary>
    public static bool IsNeedAutoOpenSection = false;
    private Text mTitleText;
    private GameObject mLeftBtn;
    private GameObject mRightBtn;

    private SectionMember[] mSectionMember = new SectionMember[(int)eSectionLv.Max];
    private GameObject[] mSectionInfo;
    /// <summary>
    /// Reward icons reused across pages; the list grows when an area has more rewards than any
    /// shown before.
    /// </summary>
    private List<ItemIcon> mItemIconList = new List<ItemIcon>();
    private GameObject[] mDailayNum;

    private GameObject mReturn_Btn;
    /// <summary>
    /// -1 until the first draw; OnUpdateUI uses it to decide whether there is a page to redraw.
    /// </summary>
    private int mSectionIndex = -1;
    private StageModule mStageModule;

    #region SpecialStageData
    /// <summary>
    /// Sections of the shown area; index i matches section slot i and the iNum given to
    /// SectionClick.
    /// </summary>
    List<SpecialSectionData> mSections = new List<SpecialSectionData>();
    private SpecialAreaData mAreaData;
    private const int FullStarCount = 3;
    private Animator mPageChangeAnima;
    /// <summary>
    /// Mask shown when the shown area is not the one open today.
    /// </summary>
    private GameObject mCanNotPlayGo;

    #endregion

    public override void OnCreateUISend(params object[] iObject)
    {

    }

    /// <summary>
    /// When StageModule marks the daily data stale, it refetches and returns early, leaving the
    /// loading view to the redraw; otherwise it redraws the current page, or only clears loading if
    /// nothing has been shown yet.
    /// </summary>
    public override void OnUpdateUI(System.Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, new object[] { });
        Singleton<LoadingViewModule>.Ins.Loading(true);
       if(Singleton<StageModule>.Ins.IsNeedUpdateDaily)
       {
            SyncAreaByDifficulty(mStageModule.nowDailyArea.regionID.regionID);
            return;
       }
        if (mSectionIndex >= 0)
            SetSectionInfo(mSectionIndex);
        else
            Singleton<LoadingViewModule>.Ins.Loading(false);
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {

    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Returns the enum's names in declaration order without None and Max, which are compared
    /// case-insensitively; for eSectionLv this gives five names, Level_01 to Level_05.
    /// </summary>
    private string[] EnumToStringArray<T>()// 因為會檢查Null 檢察Excel 會被影響 
    {
        List<string> _List = new List<string>();
        string[] strs = System.Enum.GetNames(typeof(T));
        for (int i = 0; i < strs.Length; ++i)
        {
            string Inv = ("" + strs[i]);
            if (Inv == null)
            {
                continue;
            }
            // Lowercased only for the comparison; the name added below keeps its original casing.
            string _str = Inv.ToString().ToLower();
            if (_str != "none" && _str != "max")
            {
                _List.Add("" + strs[i]);
            }
        }
        return _List.ToArray();
    }

    /// <summary>
    /// Must run before Start, because InitBtn reads mSectionMember and mDailayNum, which are filled
    /// here.
    /// </summary>
    private void Awake()
    {
        mStageModule = Singleton<StageModule>.Ins;

        mReturn_Btn = CreateReturnButton_AndAutoAddParent();
        mReturn_Btn.AddComponent<ReturnBtnScript>();
        mReturn_Btn.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.SpecialDaily);
        mReturn_Btn.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        CreateHomeButton_AndAutoAddParent();// Home Btn 回首頁按鈕 <-* 如果還有上一頁的按鈕
        mTitleText = GetGO(transform, "ScenesName_Text").GetComponent<Text>();
        mLeftBtn = GetGO(transform, "Left");
        mRightBtn = GetGO(transform, "Right");

        mLeftBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            MovePage(-1);
        };

        mRightBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
        {
            MovePage(1);
        };

        GameObject Inv = GetGO(transform, "Main_Level");
        if (Inv != null)
        {
            mSectionMember = new SectionMember[(int)eSectionLv.Max];
            GameObject[] Tinvs = GetGOs(Inv.transform, EnumToStringArray<eSectionLv>());
            for (int i = 0; i < mSectionMember.Length; i++)
            {
                mSectionMember[i] = new SectionMember();
                // Tinvs[i] becomes slot i, so slot order follows eSectionLv order.
                mSectionMember[i].SectionGo = Tinvs[i];
                mSectionMember[i].SectionInfo = GetGOs(mSectionMember[i].SectionGo.transform, EnumToStringArray<eSectionInfo>());
            }

            mSectionInfo = GetGOs(Inv.transform, EnumToStringArray<eInfo>());
            mCanNotPlayGo = GetGO(Inv.transform, "Mask");
        }

        // Lowercase "mask" is looked up from the screen root and is a different object from the
        // "Mask" under Main_Level.
        GameObject _daily = GetGO(transform, "mask");
        if (_daily != null)
        {
            mDailayNum = GetGOs(_daily.transform, EnumToStringArray<eDailyNumBottom>());
        }
        mPageChangeAnima = GetGO("Level_return_Anima").GetComponent<Animator>();
    }

    /// <summary>
    /// The sign of iPos picks the direction and 0 redraws the same page; the result is clamped to
    /// the daily area range. For example, with 7 areas and mSectionIndex 6, MovePage(1) gives 7,
    /// which is clamped back to 6.
    /// </summary>
    private void MovePage(int iPos = 0)//用以做動畫表現<這是目前想出最簡便的方式
    {
        int _index = 0;

        if (iPos > 0) // 靠右移動(往下一頁)
        {
            _index = mSectionIndex + 1;
        }
        else if (iPos < 0) // 靠左移動(往上一頁)
        {
            _index = mSectionIndex - 1;
        }
        else
        {
            _index = mSectionIndex;
        }
        _index = Mathf.Clamp(_index, 0, mStageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily).Count - 1);
        PageCheck(_index);
        // Started by method name, so renaming the coroutine requires changing this string.
        StartCoroutine("DelayPlayPageChange");
        SetSectionInfo(_index);
    }

    /// <summary>
    /// Hides the left arrow on the first page and the right arrow on the last page; every page in
    /// between shows both arrows.
    /// </summary>
    private void PageCheck(int iNowPage)
    {
        if (iNowPage == 0) // 第一頁就不要左移
        {
            mLeftBtn.SetActive(false);
            mRightBtn.SetActive(true);
        }
        else if (iNowPage == (mStageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily).Count - 1))// 最後一頁就不要右移
        {
            mLeftBtn.SetActive(true);
            mRightBtn.SetActive(false);
        }
        else // 中間皆可以移動
        {
            mLeftBtn.SetActive(true);
            mRightBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Sets Switch to false, waits one frame, then sets it to true, so the Animator sees a change
    /// on every page move even when the bool was already true.
    /// </summary>
    IEnumerator DelayPlayPageChange()
    {

        if (mPageChangeAnima != null)
        {
            mPageChangeAnima.SetBool("Switch", false);
            yield return null;
            mPageChangeAnima.SetBool("Switch", true);
        }
    }

    /// <summary>
    /// Sets the difficulty to Daily before any fetch. The first draw passes iNeedInit true so that
    /// it ends with UIInitEnd; it runs at once if the last section is already known, otherwise
    /// after the sync callback.
    /// </summary>
    private void Start()
    {
        Singleton<StageModule>.Ins.nowStageDifficulty = eStageDifficulty.Daily;
        InitBtn();
        System.Action _DoInitUI = () =>
        {
            SyncAreaByDifficulty(mStageModule.nowDailyArea.regionID.regionID,true);
        };
        if(mStageModule.IsGetLastSection)
        {
            _DoInitUI.Invoke();
        }
        else
        {
            mStageModule.SyncGetLastSection(_DoInitUI);
        }
    }

    /// <summary>
    /// Fetches all daily data and draws the area in the completion callback.
    /// </summary>
    void SyncAreaByDifficulty(int iRegionID,bool iNeedInit = false)
    {
        System.Action _action = () =>
        {
            SetAreaContent(iNeedInit);
        };
        mStageModule.GetAllDailyData(_action);
    }

    /// <summary>
    /// Each handler is added only when the object has no BtnClickEvent yet, so calling this again
    /// does not bind a second one; slot index i is bound as the argument for SectionClick.
    /// </summary>
    private void InitBtn()
    {
        #region Section Btn
        for (int i = 0; i < mSectionMember.Length; i++)
        {
            if (mSectionMember[i].SectionInfo[(int)eSectionInfo.Level].GetComponent<BtnClickEvent>() == null)
            {
                mSectionMember[i].SectionInfo[(int)eSectionInfo.Level].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, SectionClick);
            }

            #region 彩虹計畫中，第一關請跳轉彩虹任務頁

            if (i == 0)
            {
                mSectionMember[i].SectionInfo[(int)eSectionInfo.Level].GetComponent<BtnClickEvent>().InputID = "34_01";
            }
            #endregion
        }
        #endregion
        // Day buttons without a "Btn" child get no handler.
        for (int i = 0; i < mDailayNum.Length; i++)
        {
            GameObject Inv = GetGO(mDailayNum[i].transform, "Btn");
            if (Inv != null && Inv.GetComponent<BtnClickEvent>() == null)
            {
                Inv.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, DailyClick);
            }
        }
    }

    // 點擊關卡 入口 && 每章節的關卡condition
    private void SectionClick(bool iStatus, int iNum)
    {
        // iNum is the slot index; slots beyond mSections.Count are hidden in SetSectionInfo, so
        // every visible slot maps to an entry.
        SpecialSectionData _sectionData = mSections[iNum];
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<StageModule>.Ins.OpenSectionReadyUI(new StageSectionData(_sectionData));
        Debug.Log("Section : " + iNum);
    }

    // 點擊日期按鈕
    private void DailyClick(bool iStatus, int iNum)
    {
        // Sets the page and then calls MovePage(0), so the chosen day goes through the same clamp,
        // arrow and redraw steps as the arrows; clicking the fourth button selects page 3.
        mSectionIndex = iNum;
        MovePage(0);
    }

    /// <summary>
    /// Turns on only the matching button's "Select" child and then updates the arrows for that
    /// page.
    /// </summary>
    private void SetDaialyNumSelect(int iNum)
    {
        for (int i = 0; i < mDailayNum.Length; ++i)
        {
            GameObject Inv = GetGO(mDailayNum[i].transform, "Select");
            if (Inv != null)
            {
                Inv.SetActive(i == iNum);
            }
        }
        PageCheck(iNum);
    }

    /// <summary>
    /// Chooses the first daily area whose weekDay equals the open special area. If none matches, it
    /// only clears loading, and the page and mSectionIndex stay unchanged.
    /// </summary>
    private void SetAreaContent(bool iNeedInit = false)
    {
        int Index = -1;
        List<SpecialAreaData> _List = mStageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily);

        for (int i = 0; i < _List.Count; i++)
        {
            if (_List[i].weekDay == mStageModule.GetNowOpenSpecialArea)
            {
                Index = i;
                break;
            }
        }
        if (Index >= 0)
        {
            SetSectionInfo(Index, iNeedInit);
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(false);
        }
    }

    private void SetSectionInfo(int iIndex ,bool iNeedInit = false)
    {
        // Only the upper bound is checked here; every caller passes a clamped index, a found index
        // or the stored mSectionIndex.
        if (iIndex >= mStageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily).Count)
        {
            Debug.LogError("關卡數量錯誤~請阿德 檢察~!!");
            return;
        }
        mSectionIndex = iIndex;
        mAreaData = mStageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily)[mSectionIndex];
        SetDaialyNumSelect(mSectionIndex);
        if (mAreaData != null)
        {
            // The first draw ends initialisation through UIInitEnd; later draws clear the loading
            // view here.
            if (iNeedInit)
            {
                UIInitEnd();
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
            if (mCanNotPlayGo != null)
            {
                // Areas for other days can be browsed but are covered by the mask.
                mCanNotPlayGo.SetActive((mAreaData.weekDay != mStageModule.GetNowOpenSpecialArea));
            }
            //找出隸屬於這個特殊關卡的segments
            mSections = mStageModule.GetSpecialSectionListByAreaID(mAreaData.areaID);
            mTitleText.text = mAreaData.areaName;
            string _ConditionText = mAreaData.areaDescribe;
            string _DailyTimeText = string.Empty;
            // The deadline record is looked up by the enum's hash code, which for an enum is its
            // underlying value. Times are "HH:MM" strings, so "09:30" splits into "09" and "30"
            // for the format.
            ActivityDeadlineData _activityDeadlineData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ActivityDeadlineData>(ExcelEnum.ActivityDeadlineData.groupID, eActivityType.DailyStage.GetHashCode());
            string[] _sTimes = _activityDeadlineData.startTime.Split(':');
            string startTime = string.Format(GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat), _sTimes[0], _sTimes[1]);
            string[] _eTimes = _activityDeadlineData.endTime.Split(':');
            string endTime = string.Format(GetGameText(eGameText.UIPhrase.Global.BattleTimeFormat), _eTimes[0], _eTimes[1]);
            _DailyTimeText = string.Format(GetGameText(eGameText.UIPhrase.Stage.daily_time_condition), mAreaData.WeekString(), startTime, endTime);
            // A description of "-1" means none, so the text is cleared.
            if (_ConditionText.Equals("-1"))
                ExtendFunction.SetText(mSectionInfo[(int)eInfo.Condition_Text], string.Empty);
            else
                ExtendFunction.SetText(mSectionInfo[(int)eInfo.Condition_Text], _ConditionText);

            ExtendFunction.SetText(mSectionInfo[(int)eInfo.DailyTime], _DailyTimeText);

            ExtendFunction.SetText(mSectionInfo[(int)eInfo.ItemGetDesc], GetGameText(eGameText.UIPhrase.Stage.special_title));
            // The template is turned on before cloning so that copies start active; the item name
            // is hidden.
            mSectionInfo[(int)eInfo.Item_Root].SetActive(true);
            mSectionInfo[(int)eInfo.ItemName].SetActive(false);

            // Hides every icon first, so icons left from an area with more rewards stay hidden.
            foreach (ItemIcon item in mItemIconList)
            {
                if (item != null)
                {
                    item.gameObject.SetActive(false);
                }
            }

            // Reuses the icon at index i when there is one; otherwise it clones Item_Root under
            // Content and requests an icon, which is added to the list and parented in the
            // callback. Each reward is shown with a count of 1.
            for (int i = 0; i < mAreaData.rewardObj.Length; i++)
            {
                Item _Item = new Item(mAreaData.rewardObj[i], 1);
                if (mItemIconList.Count <= i)
                {
                    GameObject _ItemCopy = Instantiate(mSectionInfo[(int)eInfo.Item_Root]);
                    Utility.AddChild(_ItemCopy, mSectionInfo[(int)eInfo.Content]);
                    _ItemCopy.transform.localScale = mSectionInfo[(int)eInfo.Item_Root].transform.localScale;
                    Singleton<GlobalIconModule>.Ins.GetItemIcon(_Item, (Item iItem, ItemIcon iItemIcon) =>
                    {
                        if (iItemIcon != null)
                        {
                            mItemIconList.Add(iItemIcon);
                            Utility.AddChild(iItemIcon.gameObject, _ItemCopy);
                            iItemIcon.gameObject.SetActive(true);
                        }
                    });
                }
                else
                {
                    mItemIconList[i].InitItemIcon(_Item, null);
                    mItemIconList[i].gameObject.SetActive(true);
                }
            }


            // 隐藏挑戰倒數幾次
            if (mAreaData.areaState < 0)
            {
                mSectionInfo[(int)eInfo.LeastCount].SetActive(false);
            }
            else
            {
                mSectionInfo[(int)eInfo.LeastCount].SetActive(true);
                ExtendFunction.SetText(mSectionInfo[(int)eInfo.LeastCount], System.String.Format(GetGameText(eGameText.UIPhrase.Stage.today_total), Singleton<StageModule>.Ins.DailyCount, Singleton<StageModule>.Ins.nowDailyArea.arealimit));
            }

            GameObject _TipGo = mSectionInfo[(int)eInfo.Tip_Btn];
            ExtendFunction.SetText(GetGO(_TipGo.transform, "Text"), GetGameText(eGameText.UIPhrase.Stage.tip_guide));
            // A url of "-1" hides the tip button; otherwise the handler is rebound on each draw
            // with the current area's url, which it opens in the web board.
            if (mAreaData.url == "-1")
            {
                _TipGo.SetActive(false);
            }
            else
            {
                _TipGo.SetActive(true);
                BtnClickEvent _TipEvent = _TipGo.GetComponent<BtnClickEvent>();
                if (_TipEvent == null)
                {
                    _TipEvent = _TipGo.AddComponent<BtnClickEvent>();
                }
                _TipEvent.SetBtnClick_CallWithCustomObj<string>(mAreaData.url, (bool iStatus, string iUrl) =>
                {
                    Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(iUrl, (MainUIBase iWebPlacard) =>
                    {
                    });
                });
            }

            // Shows a slot for each section up to five and hides the rest.
            for (int i = 0; i < mSectionMember.Length; i++)
            {
                if (i < mSections.Count)
                {
                    SpecialSectionData _sectionData = mSections[i];
                    mSectionMember[i].SectionGo.SetActive(true);
                    mSectionMember[i].SectionInfo[(int)eSectionInfo.Level_Text].GetComponent<Text>().text = _sectionData.sectionName;
                    bool _isOpen = _sectionData.IsOpen;
                    if (_isOpen)
                    {
                        // 未挑戰 過 就一定不會是滿星
                        mSectionMember[i].SectionInfo[(int)eSectionInfo.Lock].SetActive(_sectionData.sectionState <= 0);
                        mSectionMember[i].SectionInfo[(int)eSectionInfo.Lv_Lock].SetActive(false);
                        mSectionMember[i].SectionInfo[(int)eSectionInfo.StarRoot].SetActive(true);
                        for (int j = 0; j < FullStarCount; j++)
                        {
                            // Pads starCount with zeros up to three entries so starCount[j] stays
                            // in range; this changes the list held by the section data itself.
                            if (_sectionData.starCount.Count <= j)
                            {
                                _sectionData.starCount.Add(0);// 0 星的問題
                            }
                            GameObject _Star = GetGO(mSectionMember[i].SectionInfo[(int)eSectionInfo.Star_1 + j].transform, "Light");
                            if (_Star != null)
                            {
                                _Star.SetActive(_sectionData.starCount[j] > 0);
                            }
                        }

                    }
                    else
                    {


                        mSectionMember[i].SectionInfo[(int)eSectionInfo.Lock].SetActive(true);
                        mSectionMember[i].SectionInfo[(int)eSectionInfo.StarRoot].SetActive(false);
                        // A locked section shows the required level only when the player is below
                        // it; otherwise the lock has no text.
                        if (Singleton<PlayerModule>.Ins.lv < _sectionData.LVRequire)
                        {
                            mSectionMember[i].SectionInfo[(int)eSectionInfo.Lv_Lock].SetActive(true);
                            ExtendFunction.SetText(mSectionMember[i].SectionInfo[(int)eSectionInfo.Lock_Text], string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), _sectionData.LVRequire));
                        }
                        else
                        {
                            mSectionMember[i].SectionInfo[(int)eSectionInfo.Lv_Lock].SetActive(false);
                            ExtendFunction.SetText(mSectionMember[i].SectionInfo[(int)eSectionInfo.Lock_Text], string.Empty);
                        }
                    }
                }
                else
                {
                    mSectionMember[i].SectionGo.SetActive(false);
                }
            }
            // The flag is cleared before opening, so later redraws do not reopen a section.
            if (IsNeedAutoOpenSection)// 如果是從HPSectionResult 回來的話
            {
                IsNeedAutoOpenSection = false;
                #region 彩虹計畫
                
                // Reopens the daily section if it is the last section; otherwise it opens the
                // section whose ID follows nowSection's ID (105 leads to 106), falling back to
                // nowSection when that ID is not found.
                if ( mStageModule.nowDailySection.sectionID == mStageModule.lastSection.sectionID)
                {
                    mStageModule.OpenSectionReadyUI(new StageSectionData(mStageModule.nowDailySection));
                }
                else
                {
                    SpecialSectionData _sectionData = mStageModule.GetSpecialSectionBySectionID(mStageModule.nowSection.sectionID + 1);
                    if (_sectionData == null)
                    {
                        mStageModule.OpenSectionReadyUI(mStageModule.nowSection);
                    }
                    else
                    {
                        mStageModule.OpenSectionReadyUI(new StageSectionData(_sectionData));
                    }
                }
                #endregion
            }
        }
    }
}

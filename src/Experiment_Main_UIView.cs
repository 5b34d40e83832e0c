/*
 * Shows a horizontally scrolling list of experiment sections. For the selected section it fills a
 * right-hand panel with level, stars, HP and energy bars, job badge, buff text, enemy icons and
 * rewards, plus the main enemy's 3D model drawn by a render-texture camera. Awake finds child
 * objects, wires buttons, requests the camera, builds mAllExperimentSectionData and calls
 * InitSectionList, which selects the current section before sizing the loop scroll and scheduling
 * SetListPosition. The scroll calls OnScreenUpdate for each visible cell, and SetSectionInfo wires
 * each cell to OnExperimentInfoBtnClickEvent, which updates NowSelectID and NowShowID, the Ready
 * and Tip buttons, the panel and the highlight on visible cells. Start shows the background scene
 * before UIInitEnd, OnUpdateUI rebuilds the list or refreshes the panel according to
 * ExperimentModule flags, and both close paths remove the model and camera before the view is
 * destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SkillEnum;
using ExcelEnum;
using com.teldatia.game.protobuf;

/// <summary>
/// All section data and progress come from the ExperimentModule singleton; this view keeps only the
/// list it shows, the selected and shown section IDs, and the objects it creates for the panel.
/// </summary>
public class Experiment_Main_UIView : MainUIBase
{
    #region 展開的參數設定

    /// <summary>
    /// Cast to int and compared with the sectionGroup of section data, so Elite (1) doubles as the
    /// elite group number used by GetFinallyOpenSection and GetSectionProgress.
    /// </summary>
    private enum eEnemyType
    {
        None = -1,
        Normal = 0,
        Elite,
        MAX,
    }

    /// <summary>
    /// Indexes the arrays GetGOs returns for ExperimentDetailText, so its order must match that
    /// array: Normal picks the "Normal" child and Hard the "Hard" child of a section cell.
    /// </summary>
    private enum eExperimentDetailType
    {
        None = -1,
        Normal = 0,
        Hard,
        MAX,
    }

    /// <summary>
    /// Indexes the children found by ExperimentRoomInfoText inside a Normal or Hard cell variant;
    /// the enum and the name array must stay in the same order.
    /// </summary>
    private enum eExperimentRoomInfoType
    {
        None = -1,
        Select = 0,
        TilteText,
        Pass,
        Item_Root,
        MAX,
    }

    /// <summary>
    /// Compared with the main enemy's InfoSetting.bodySize in Set3DModel to choose where the render
    /// camera sits; any size other than Small or Large, including 0, uses the medium mount.
    /// </summary>
    private enum eMonsterBodySizeType
    {
        Small = 1,
        Normal = 2,
        Large = 3,
    }

    private enum eMonsterIconType
    {
        None = -1,
        MonsterIcon01 = 0,
        MonsterIcon02,
        MonsterIcon03,
        MonsterIcon04,
        MAX,
    }

    /// <summary>
    /// Indexes MonsterInfoListGO, whose entries follow MonsterInfoListText, so adding a value means
    /// adding a name at the same position in that array.
    /// </summary>
    private enum eMonsterInfoListType
    {
        None = -1,
        Monster_JobIcon = 0,
        Monster_HpBar,
        MonsterLVText,
        DetailText,
        Monster_EnergyBar,
        Monster_EnergyBarNum,
        MAX,
    }

    private enum eMonsterStarType
    {
        None = -1,
        BigStar01 = 0,
        BigStar02,
        BigStar03,
        BigStar04,
        BigStar05,
        BigStar06,
        MAX,
    }

    private GameObject m_ReturnBtnGO;
    private GameObject TitleText;
    private GameObject ReSetBtn;
    private GameObject ReadyBtn;
    private GameObject TipBtn;
    private GameObject ExperimentListGO;
    /// <summary>
    /// One object per MonsterInfoListText name under the "Experiment_Class" panel, looked up once
    /// in Awake and indexed by eMonsterInfoListType.
    /// </summary>
    private GameObject[] MonsterInfoListGO;
    /// <summary>
    /// Slots for the non-main enemy icons; InitMonsterIconList puts the i-th enemy in the i-th
    /// slot, so at most four non-main enemies can be placed.
    /// </summary>
    private GameObject[] MonsterIconGO;
    /// <summary>
    /// Star objects; SetMonsterStar turns on the first enemyStar of them, so star counts run from 0
    /// to 6.
    /// </summary>
    private GameObject[] MonsterStarGO;
    private GameObject RewardIconContent;
    private GameObject m_3DCamera;
    private GameObject m_3DModleRoot;
    private GameObject m_dragPad;

    /// <summary>
    /// ID of the section highlighted in the list and used by OnUpdateUI for a panel refresh; set to
    /// the current progress section on open and whenever progress is rebuilt.
    /// </summary>
    private int NowSelectID = 0;
    /// <summary>
    /// ID of the section whose details are on the panel; when a click matches it,
    /// OnExperimentInfoBtnClickEvent skips the redraw unless everything is cleared.
    /// </summary>
    private int NowShowID = 0;
    private string[] MonsterInfoListText = {
        "attribute_Icon",
        "HP_Exp",
        "Lv_text",
        "InfoText",
        "AllSP_Exp",
        "SpText",
    };

    private string[] MonsterIconText = {
        "Icon1_root",
        "Icon2_root",
        "Icon3_root",
        "Icon4_root",
    };

    private string[] MonsterStarText = {
        "Star1",
        "Star2",
        "Star3",
        "Star4",
        "Star5",
        "Star6",
    };

    private string[] ExperimentDetailText =
        {
        "Normal",
        "Hard",
    };

    private string[] ExperimentRoomInfoText =
        {
        "SelectAnima",
        "TilteText",
        "Pass",
        "Item_Root",
    };

    /// <summary>
    /// Enemy icon objects created for the current panel; icons join this list from asynchronous
    /// callbacks, and InitMonsterIconList destroys and clears them before placing a new set.
    /// </summary>
    private List<GameObject> MonsterIconList = new List<GameObject>();

    /// <summary>
    /// For example, an enemy team energy of 7500 fills the bar to 1.5 bars and its label is built
    /// from 7500 / 1000 = 7.5.
    /// </summary>
    private const int OneEnergyNumber = 5000;  //-- 一格能量槽 = 5000點能量
    private const int PreFabWidth = 140;

    private GameObject ItemRoot;
    private GameObject EffectTextGO;

    /// <summary>
    /// Data for every cell of the loop scroll, in cell order; a cell's dataIndex indexes this list
    /// and its displayed section number is that index plus one.
    /// </summary>
    private List<ExperimentSectionData> mAllExperimentSectionData = new List<ExperimentSectionData>() { };

    public int tempPosition = 1;
    /// <summary>
    /// Set3DModel polls for the model root every 0.1 seconds and stops waiting after this many
    /// polls, about one second.
    /// </summary>
    private const int DelayTime = 10;

    private UnityEngine.UI.LoopHorizontalScrollRect mLoopScroll;

    /// <summary>
    /// Target texture of the render camera, shown on the drag pad's RawImage once the camera
    /// exists.
    /// </summary>
    private Texture mRenderTexture;

    #endregion

    #region 跟UnityEngine綁定接口

    /// <summary>
    /// Runs once on creation: looks up UI parts, builds the section list and selects the current
    /// section, which already draws the detail panel during Awake.
    /// </summary>
    private void Awake()
    {
        // Clears the module's refresh flag so OnUpdateUI reacts only to changes that set it after
        // this view opened.
        Singleton<ExperimentModule>.Ins.ResetNeedUpdataUI();
        m_ReturnBtnGO = this.CreateReturnButton_AndAutoAddParent();
        m_ReturnBtnGO.AddComponent<ReturnBtnScript>();
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Experiment);
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "31_01");
        // The info button shows a loading indicator, opens the rule view on the UI stack and hides
        // the indicator in the creation callback once the rule texts are set.
        m_ReturnBtnGO.GetComponent<ReturnBtnScript>().AddInfoBtnEvent(
            () => {
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_Rule",
                    iUIView => {
                        iUIView.ShowRuleView(
                            GetGameText(eGameText.UIPhrase.PvPUI.rule_introduction),
                            GetGameText(eGameText.GuideSentence.rule_Experiment)
                            );
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    });
            }
            , "-1"
            );

        this.CreateHomeButton_AndAutoAddParent();

        TitleText = GetGO("SectionTilteText");
        ReadyBtn = GetGO("Ready_Btn");
        GetGO(ReadyBtn.transform, "Text").SetText(eGameText.UIPhrase.Experiment.READY);

        // The loop scroll clones ExperimentListGO for its cells and calls OnScreenUpdate with each
        // cell and its data index.
        mLoopScroll = GetGO("Level").GetorAddComponent<UnityEngine.UI.LoopHorizontalScrollRect>();
        ExperimentListGO = GetGO("Level_Button");
        mLoopScroll.InitLoopScrollRect(ExperimentListGO, OnScreenUpdate);

        TipBtn = GetGO("Tip_Btn");
        GetGO(TipBtn.transform, "Text").SetText(eGameText.UIPhrase.Stage.tip_guide);

        RewardIconContent = GetGO("RewardItemContent");
        GetGO(GetGO("ItemData_mask").transform, "Title_Text").SetText(eGameText.UIPhrase.Experiment.REWARD);
        ItemRoot = GetGO("Item");
        EffectTextGO = GetGO("EffectText");
        // The drag pad shows the render texture and carries the rotate component; it stays hidden
        // until the camera callback has a texture to give it.
        m_dragPad = GetGO("3D_plane_Monster");
        m_dragPad.AddComponent<ModelRotateComponent>();
        m_dragPad.SetActive(false);

        GameObject _rightSide = GetGO("Experiment_Class");
        MonsterInfoListGO = GetGOs(_rightSide.transform, MonsterInfoListText);
        MonsterStarGO = GetGOs(_rightSide.transform, MonsterStarText);
        MonsterIconGO = GetGOs(_rightSide.transform, MonsterIconText);

        GetGO(GetGO("AllSP_Bar_bg").transform, "Text").SetText(eGameText.UIPhrase.Experiment.SP);

        // Camera creation completes in a callback, possibly after Awake returns; it stores
        // m_3DModleRoot, which Set3DModel waits for before placing a model.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Level",
            new Action<GameObject>(
                (GameObject _camera) => {
                    m_3DCamera = _camera;
                    m_3DModleRoot = GetGO(_camera.transform, "root");
                    var _cameraObj = GetGO(_camera.transform, "RTCamera");
                    if (_cameraObj != null && _cameraObj.GetComponent<Camera>() != null)
                    {
                        mRenderTexture = _cameraObj.GetComponent<Camera>().targetTexture;
                        if (m_dragPad != null && m_dragPad.GetComponent<RawImage>() != null)
                        {
                            m_dragPad.GetComponent<RawImage>().texture = mRenderTexture;
                            m_dragPad.SetActive(true);
                        }
                    }
                }
                ));

        // The list holds the sections of group 2, followed by the elite sections up to the current
        // one when the current section is of the EX type; OnUpdateUI builds it the same way.
        mAllExperimentSectionData = new List<ExperimentSectionData>();
        mAllExperimentSectionData.AddRange(GetExperimentOpenSection());
        if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(Singleton<ExperimentModule>.Ins.GetNowExperimentSection()))
        {
            mAllExperimentSectionData.AddRange(
                   GetFinallyOpenSection()
                );
        }
        // Must be set before InitSectionList, because SetSectionInfo highlights the cell whose
        // section matches NowSelectID.
        NowSelectID = Singleton<ExperimentModule>.Ins.GetNowExperimentSection();
        InitSectionList(mAllExperimentSectionData);

        SetResetBtnText(
            GetGameText(
                eGameText.UIPhrase.Experiment.ALL_RESET,
                new object[] {
                    Singleton<ExperimentModule>.Ins.GetAllReset().ToString(),
                    Singleton<ExperimentModule>.Ins.GetMaxRestCount().ToString() }));
    }
    private float GetSectionPosition(int TotalSectionCount)
    {
        int _baseSize = 450;
        float _pos = 0.0f;

        int _sectionPos = Singleton<ExperimentModule>.Ins.GetSectionIsNumber(Singleton<ExperimentModule>.Ins.GetNowExperimentSection()) - 1;

        int _sectionWidth = (_sectionPos * PreFabWidth) + (int)Mathf.Floor(70f);
        int _bgWidth = (TotalSectionCount * PreFabWidth);

        if (_sectionWidth <= _baseSize)
            return _pos;

        if (_sectionWidth >= (_bgWidth - _baseSize))
        {
            _pos = 1.0f;
            return _pos;
        }
        _pos = (float)(_sectionWidth - _baseSize) / (float)(_bgWidth - (_baseSize * 2));
        return _pos;
    }
    /// <summary>
    /// Scrolls the list so the current section appears near the start of the view, after yielding
    /// five frames first.
    /// </summary>
    private IEnumerator SetListPosition()
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        var _totalCount = mLoopScroll.totalCount;
        var _minCount = 3;
        int _maxCount = 4;
        int _realmaxCount = 6;
        // Zero-based index of the current section. With 20 cells: index 2 or 3 gives start 0;
        // index 9 gives 9 - 3 = 6, so the current section is the fourth visible cell; index 17 is
        // at least 20 - 4 and gives 20 - 6 = 14, the last six cells.
        var _tempPos = Singleton<ExperimentModule>.Ins.GetSectionIsNumber(Singleton<ExperimentModule>.Ins.GetNowExperimentSection()) - 1;
        if (_tempPos <= 0)
        {
            _tempPos = 0;
        }
        else if ((_tempPos - _minCount) <= 0)
        {
            _tempPos = 0;
        }
        else if (_tempPos >= (_totalCount - _maxCount))
        {
            _tempPos = _totalCount - _realmaxCount;
        }
        else
        {
            _tempPos -= _minCount;
        }
        if (mLoopScroll != null)
        {
            // Refilling from the computed start index rebuilds the visible cells, which calls
            // OnScreenUpdate for each of them.
            mLoopScroll.RefillCells(_tempPos);
        }
        yield break;
    }

    private void SetEffectText(string iEffectText)
    {
        EffectTextGO.GetComponent<Text>().text = iEffectText;
    }

    private List<ExperimentSectionData> GetExperimentOpenSection()
    {
        return Singleton<ExperimentModule>.Ins.GetAllExperimentSectionDataByGroup(2);
    }
    /// <summary>
    /// Returns the elite-group sections, in the order the module gives them, up to and including
    /// the current section, and an empty list when the current section is not in that group.
    /// Example: elite IDs 101, 102, 103 with current 102 return 101 and 102.
    /// </summary>
    private List<ExperimentSectionData> GetFinallyOpenSection()
    {
        int _nowsectionprogress = Singleton<ExperimentModule>.Ins.GetNowExperimentSection();
        List<ExperimentSectionData> _sectiondatalist = new List<ExperimentSectionData>();
        _sectiondatalist.AddRange(Singleton<ExperimentModule>.Ins.GetAllExperimentSectionDataByGroup((int)eEnemyType.Elite));

        // 判斷開啟關卡是否為_nowsectionprogress 的限關
        bool _datacheck = false;
        int _sectionCheckNum = 0;
        // The loop does not stop at a match, so if the current ID occurred twice the later
        // position would be kept.
        for (int i = 0; i < _sectiondatalist.Count; ++i)
        {
            var _temp = _sectiondatalist[i].experimentSectionID;
            if (_temp == _nowsectionprogress)
            {
                _datacheck = true;
                _sectionCheckNum = i;
            }
        }

        List<ExperimentSectionData> _returndata = new List<ExperimentSectionData>();
        if (_datacheck)
        {
            for (int i = 0; i <= _sectionCheckNum; ++i)
            {
                _returndata.Add(_sectiondatalist[i]);
            }
        }

        return _returndata;
    }

    /// <summary>
    /// Only the current progress section can be started: its Ready button gets the click handler,
    /// added once and then reused, and any other section removes it.
    /// </summary>
    private void SetReadyBtnStatic(int iSectionID)
    {
        if (iSectionID == Singleton<ExperimentModule>.Ins.GetNowExperimentSection())
        {
            if ((ReadyBtn.GetComponent<BtnClickEvent>()) == null)
            {
                ReadyBtn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnReadyBtnClickEvent;
            }

            ReadyBtn.GetComponent<BtnClickEvent>().InputID = "31_02";
        }
        else
        {
            if ((ReadyBtn.GetComponent<BtnClickEvent>()) != null)
            {
                // Destroy on a component takes effect after the current frame's update, so the
                // handler is gone before the next click can reach it.
                Destroy(ReadyBtn.GetComponent<BtnClickEvent>());
            }
        }
    }

    /// <summary>
    /// Finds the ExperimentData row whose section group matches the selected section; the Tip
    /// button is hidden when there is no row or its url is "-1", otherwise clicking it opens the
    /// web board with that url.
    /// </summary>
    private void SetTipBtn(ExperimentSectionData iSectionData)
    {
        var readData = Singleton<SettingsModule>.Ins.GetSettingsData<ExperimentData>().FirstOrDefault(x => x.sectionGroup.sectionGroup == iSectionData.sectionGroup);
        if (readData == null)
        {
            TipBtn.SetActive(false);
        }
        else if (readData.url == "-1")
        {
            TipBtn.SetActive(false);
        }
        else
        {
            TipBtn.SetActive(true);
            // Reuses the existing click component so repeated selections do not add a second one
            // to the button.
            var btn = TipBtn.GetComponent<BtnClickEvent>();
            if (btn == null)
            {
                btn = TipBtn.AddComponent<BtnClickEvent>();
            }
            btn.SetBtnClick_CallWithCustomObj(readData.url, (iStatus, iUrl) =>
            {
                Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(iUrl, iWebPlacard =>
                {
                });
            }, "-1");
        }
    }

    /// <summary>
    /// Fill is the energy divided by OneEnergyNumber and stays 0 for zero or negative energy; the
    /// label shows the energy in thousands.
    /// </summary>
    private void SetTeamEnergyStatic(int iEnergyValue, GameObject iGO, GameObject iGO_Num)
    {
        float _fillmentvalue = 0;

        if (iEnergyValue > 0)
        {
            _fillmentvalue = (float)iEnergyValue / (float)OneEnergyNumber;
        }

        iGO_Num.GetComponent<Text>().text = BattleFormula.FloatToInt((float)iEnergyValue / 1000f).ToString();

        SetImageFillment(iGO.GetComponent<Image>(), _fillmentvalue, false);
    }
    private void SetEnemyHpStatic(int Pos, int iSectionID, GameObject iGO)
    {
        var _enemyRoleMain = GetRoleMainForEnemy(Pos, iSectionID);
        float _enemyhpCal = _enemyRoleMain.RoleDataSetting.radarHP * (Singleton<ExperimentModule>.Ins.GetOneEnemyTeamHpRate(Pos + 1) / 100.0f);
        SetImageFillment(iGO.GetComponent<Image>(), _enemyhpCal / _enemyRoleMain.RoleDataSetting.radarHP, false);
    }

    /// <summary>
    /// iPos is zero-based here while the module's lookup takes a one-based position, hence the plus
    /// one.
    /// </summary>
    public RoleMain GetRoleMainForEnemy(int iPos, int iSectionID)
    {
        return Singleton<RoleMainModule>.Ins.GetRoleByMainID(Singleton<ExperimentModule>.Ins.GetEnemyIDByPos(iPos + 1, iSectionID));
    }

    private void OnResetBtnClickEvent()
    {
        Singleton<ExperimentModule>.Ins.OpenResetUI((iState) =>
        {
            if (iState)
            {
                SetResetBtnText(string.Format(GetGameText(eGameText.UIPhrase.Experiment.ALL_RESET), Singleton<ExperimentModule>.Ins.GetAllReset(), Singleton<ExperimentModule>.Ins.GetMaxRestCount()));
            }
        });
    }

    /// <summary>
    /// Stops with a dialog when the selected section is of the EX type and the module's final count
    /// is zero; otherwise opens team editing, through the Team system when the build is co-battle
    /// only, or by stacking the experiment team editor behind a loading indicator.
    /// </summary>
    private void OnReadyBtnClickEvent()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(NowSelectID) && Singleton<ExperimentModule>.Ins.GetFinallyCount() == 0)
        {
            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.UIPhrase.Experiment.NOT_EXPERIMENT_COUNT),
                null);
            return;
        }
        if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
        {
            Singleton<GlobalMainUIModule>.Ins.CallSystem(
            eSystemIDData.Team, (iMainUI) =>
            {
            }, eEditTeamType.Experiment);
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Experiment_Editor_UIView>("Experiment_EditorTeam",
                eew =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
        }
    }

    /// <summary>
    /// Replaces the enemy icon row: destroys the icons from the previous call, waits until they are
    /// gone, then places one icon per role with its HP. NowHP must hold an entry for each role, in
    /// the same order.
    /// </summary>
    private IEnumerator InitMonsterIconList(List<RoleMain> iRoleMainList, List<float> NowHP)
    {
        if (MonsterIconList.Count > 0)
        {
            foreach (var addd in MonsterIconList)
            {
                Destroy(addd);
            }
            //  等物件Destroy消失
            int NullCount = 0;
            // Destroyed objects compare equal to null only after Unity has removed them, so the
            // loop polls every 0.1 seconds until every tracked reference reads null.
            while (NullCount != MonsterIconList.Count)
            {
                NullCount = 0;
                yield return new WaitForSeconds(0.1f);
                for (int i = 0; i < MonsterIconList.Count; ++i)
                {
                    if (MonsterIconList[i] == null)
                    {
                        NullCount += 1;
                    }
                }
            }

            MonsterIconList.Clear();
        }

        for (int i = 0; i < iRoleMainList.Count; ++i)
        {
            // Once all sections are cleared every icon shows an empty HP bar whatever NowHP holds.
            if (Singleton<ExperimentModule>.Ins.IsAllClear)
            {
                SetMonsterIcon(iRoleMainList[i], MonsterIconGO[i], 0.0f);
            }
            else
            {
                SetMonsterIcon(iRoleMainList[i], MonsterIconGO[i], NowHP[i]);
            }
        }

        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// The icon arrives in a callback; it is parented under the slot and added to MonsterIconList
    /// there, so the next InitMonsterIconList can find and destroy it.
    /// </summary>
    private void SetMonsterIcon(RoleMain iRoleMain, GameObject iGORoot, float NowHP)
    {
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRoleMain,
            (iData, iRoleMainIcon) =>
            {
                iRoleMainIcon.SetIconType_Role(false);
                iRoleMainIcon.SetCheckStatus(false);
                iRoleMainIcon.SetInTeamStatus(false);
                iRoleMainIcon.SetRoleProgressBar_Green(NowHP);
                Utility.AddChild(iRoleMainIcon.gameObject, iGORoot, false);
                MonsterIconList.Add(iRoleMainIcon.gameObject);
            });
    }

    private void SetResetBtnText(string iResetName)
    {
    }

    /// <summary>
    /// Rebuilds the reward row: clears the old icons, creates an ItemRoot clone for each reward
    /// entry and waits until all of them have been parented under RewardIconContent.
    /// </summary>
    private IEnumerator InitItemIcon(GetObjClass iObjClass, int iRewardCount)
    {
        if (RewardIconContent.transform.childCount > 0)
        {
            // Destroy is deferred, so childCount stays the same during this loop and every child
            // is reached.
            for (int i = 0; i < RewardIconContent.transform.childCount; ++i)
            {
                Destroy(RewardIconContent.transform.GetChild(i).gameObject);
            }

            // Waits for the deferred destruction so the count checked at the end sees only new
            // icons.
            while (RewardIconContent.transform.childCount > 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        if (iObjClass.itemList.Count > 0)
        {
            for (int i = 0; i < iObjClass.itemList.Count; ++i)
            {
                // The clone starts without a parent; the icon setter moves it under
                // RewardIconContent inside its callback.
                GameObject NewIcon = Instantiate(ItemRoot);
                if (NewIcon != null)
                {
                    NewIcon.SetActive(true);
                }
                SetItemIcon(new Item(iObjClass.itemList[i].itemID, iObjClass.itemList[i].itemAmount), NewIcon, true);
            }
        }
        if (iObjClass.equipList.Count > 0)
        {
            for (int i = 0; i < iObjClass.equipList.Count; ++i)
            {
                GameObject NewIcon = Instantiate(ItemRoot);
                if (NewIcon != null)
                {
                    NewIcon.SetActive(true);
                }
                SetEquipIcon(new Equip(iObjClass.equipList[i].equipID, 1), NewIcon, true);
            }
        }
        if (iObjClass.gemList.Count > 0)
        {
            for (int i = 0; i < iObjClass.gemList.Count; ++i)
            {
                GameObject NewIcon = Instantiate(ItemRoot);
                if (NewIcon != null)
                {
                    NewIcon.SetActive(true);
                }
                SetGemIcon(iObjClass.gemList[i], NewIcon, true);
            }
        }
        if (iObjClass.roleList.Count > 0)
        {
            for (int i = 0; i < iObjClass.roleList.Count; ++i)
            {
                GameObject NewIcon = Instantiate(ItemRoot);
                if (NewIcon != null)
                {
                    NewIcon.SetActive(true);
                }
                SetRoleMainIcon(new RoleMain(iObjClass.roleList[i].roleID), NewIcon, true);
            }
        }
        if (iObjClass.costumeList.Count > 0)
        {
            for (int i = 0; i < iObjClass.costumeList.Count; ++i)
            {
                GameObject NewIcon = Instantiate(ItemRoot);
                if (NewIcon != null)
                {
                    NewIcon.SetActive(true);
                }
                SetCostumeIcon(new Costume(iObjClass.costumeList[i].costumeID, 0, eCostumeState.have), NewIcon, true);
            }
        }

        // iRewardCount must equal the total entries across the five reward lists, because the
        // coroutine keeps polling until exactly that many clones sit under RewardIconContent.
        while (iRewardCount != RewardIconContent.transform.childCount)
        {
            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Fills the right panel for one section. The enemy whose serialID equals the lineup's
    /// mainEnemy plus one is the main enemy: it supplies the 3D model, body size, HP bar and job
    /// badge, and every other non-null enemy goes to the icon row.
    /// </summary>
    private void SetRightSideDetail(ExperimentSectionData iExperimentSectionData)
    {
        MonsterInfoListGO[(int)eMonsterInfoListType.MonsterLVText].GetComponent<Text>()
            .text = string.Format(GetGameText(eGameText.UIPhrase.Global.lv_text), iExperimentSectionData.enemyLV.ToString());

        var _lineUp = Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(iExperimentSectionData.experimentSectionID);

        ExperimentLineupData mOneExperimentLineupData = Singleton<ExperimentModule>.Ins.GetExperimentLineupData(_lineUp.ExPerimentLineUpID);
        ExperimentBuffData mOneExperimentBuffData = Singleton<ExperimentModule>.Ins.GetExperimentBuffData(_lineUp.ExPerimentBuffID);

        // Default energy for the enemy team, read from a settings row; the current-section and
        // cleared-section cases below replace it.
        int _enemyTeamEnergy = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, 125).value;

        string _mod = string.Empty;
        int _bodysize = 0;
        int mMonsterLoopNumber = 0;

        List<RoleMain> _mainEnemyList = new List<RoleMain>();

        _mainEnemyList.AddRange(BattleValueInterFace.GetExperimentSectionMonsterInfoList(iExperimentSectionData.experimentSectionID));
        // Current progress section: HP comes from the module's per-enemy HP rates, with the main
        // bar empty once all sections are cleared, and energy from the module's enemy team state.
        if (iExperimentSectionData.experimentSectionID == Singleton<ExperimentModule>.Ins.GetNowExperimentSection())
        {
            List<RoleMain> _IconList = new List<RoleMain>();
            List<float> _IconHPList = new List<float>();
            foreach (var _oneenemy in _mainEnemyList)
            {
                if (_oneenemy != null)
                {
                    int _enemymainid = mOneExperimentLineupData.enemyLineupID.mainEnemy;
                    if (_oneenemy.serialID == _enemymainid + 1)
                    {
                        _mod = _oneenemy.RoleModelID;
                        _bodysize = _oneenemy.InfoSetting.bodySize;
                        if (Singleton<ExperimentModule>.Ins.IsAllClear)
                        {
                            SetImageFillment(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_HpBar].GetComponent<Image>(), 0.0f, false);
                        }
                        else
                        {
                            SetImageFillment(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_HpBar].GetComponent<Image>()
                                , Singleton<ExperimentModule>.Ins.GetOneEnemyTeamHpRate(_oneenemy.serialID), false);
                        }
                        _enemyTeamEnergy = Singleton<ExperimentModule>.Ins.GetEnemyTeamHpRate().TeamEnergy;
                        var _jobIconName = Utility.GetJobBadgeAssetID(_oneenemy);
                        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_jobIconName,
                            iJobicon =>
                            {
                                // Removes any badge from a previous selection before adding the
                                // new one; since Destroy is deferred, iterating by childCount
                                // reaches every old child.
                                for (int i = 0; i < MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.childCount; ++i)
                                {
                                    if (MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.GetChild(i) != null)
                                    {
                                        Destroy(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.GetChild(i).gameObject);
                                    }
                                }
                                Utility.AddChild(iJobicon, MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon], false);
                            });
                    }
                    else
                    {
                        _IconList.Add(_oneenemy);
                        _IconHPList.Add(Singleton<ExperimentModule>.Ins.GetOneEnemyTeamHpRate(_oneenemy.serialID));
                    }
                }
            }

            StartCoroutine(InitMonsterIconList(_IconList, _IconHPList));
        }
        else
        {
            // Other sections: a cleared one (GetSectionProgress true) shows every enemy at zero HP
            // and zero energy, while an uncleared one shows full HP and the default energy.
            List<RoleMain> _IconList = new List<RoleMain>();
            List<float> _IconHPList = new List<float>();
            if (GetSectionProgress(iExperimentSectionData))
            {
                _enemyTeamEnergy = 0;
                foreach (var _oneenemy in _mainEnemyList)
                {
                    if (_oneenemy != null)
                    {
                        int _enemymainid = mOneExperimentLineupData.enemyLineupID.mainEnemy;
                        if (_oneenemy.serialID == _enemymainid + 1)
                        {
                            _mod = _oneenemy.RoleModelID;
                            _bodysize = _oneenemy.InfoSetting.bodySize;
                            SetImageFillment(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_HpBar].GetComponent<Image>(), 0.0f, false);
                            var _jobIconName = Utility.GetJobBadgeAssetID(_oneenemy);
                            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_jobIconName,
                                iJobicon =>
                                {
                                    for (int i = 0; i < MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.childCount; ++i)
                                    {
                                        if (MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.GetChild(i) != null)
                                        {
                                            Destroy(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.GetChild(i).gameObject);
                                        }
                                    }
                                    Utility.AddChild(iJobicon, MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon], false);
                                });
                        }
                        else
                        {
                            _IconList.Add(_oneenemy);
                            _IconHPList.Add(0.0f);
                        }
                    }
                }
            }
            else
            {
                foreach (var _oneenemy in _mainEnemyList)
                {
                    if (_oneenemy != null)
                    {
                        int _enemymainid = mOneExperimentLineupData.enemyLineupID.mainEnemy;
                        if (_oneenemy.serialID == _enemymainid + 1)
                        {
                            _mod = _oneenemy.RoleModelID;
                            _bodysize = _oneenemy.InfoSetting.bodySize;
                            SetImageFillment(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_HpBar].GetComponent<Image>(), 1.0f, false);
                            var _jobIconName = Utility.GetJobBadgeAssetID(_oneenemy);
                            Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(_jobIconName,
                                iJobicon =>
                                {
                                    for (int i = 0; i < MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.childCount; ++i)
                                    {
                                        if (MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.GetChild(i) != null)
                                        {
                                            Destroy(MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon].transform.GetChild(i).gameObject);
                                        }
                                    }
                                    Utility.AddChild(iJobicon, MonsterInfoListGO[(int)eMonsterInfoListType.Monster_JobIcon], false);
                                });
                        }
                        else
                        {
                            _IconList.Add(_oneenemy);
                            _IconHPList.Add(1.0f);
                        }
                    }
                }
            }
            StartCoroutine(InitMonsterIconList(_IconList, _IconHPList));
        }

        SetTeamEnergyStatic(_enemyTeamEnergy
          , MonsterInfoListGO[(int)eMonsterInfoListType.Monster_EnergyBar]
          , MonsterInfoListGO[(int)eMonsterInfoListType.Monster_EnergyBarNum]);

        string _sectionName = iExperimentSectionData.sectionName;
        SetTitleName(_sectionName);

        //  挑戰怪物顯示項目 TEXT
        SetEffectText(mOneExperimentLineupData.lineupType.enemyLineupTypeName);

        // Model loading has to wait for the camera root, so it runs as a coroutine.
        StartCoroutine(Set3DModel(_mod, _bodysize));
        if (mOneExperimentBuffData != null)
        {
            if (mOneExperimentBuffData.buff != null)
            {
                // The buff is wrapped in a level-1 active Skill only to produce its description
                // text.
                Skill _skillstr = new Skill(mOneExperimentBuffData.buff, 1, 0, eSkillType.active);
                MonsterInfoListGO[(int)eMonsterInfoListType.DetailText].GetComponent<Text>().text = _skillstr.SkillData.N_Get_SkillDes(_skillstr);
            }
            else
            {
                Debug.LogError("Experiment BuffData.buff == NULL~!!");
                MonsterInfoListGO[(int)eMonsterInfoListType.DetailText].GetComponent<Text>().text = string.Empty;
            }
        }
        else
        {
            MonsterInfoListGO[(int)eMonsterInfoListType.DetailText].GetComponent<Text>().text = string.Empty;
        }

        // The reward count passed here must match the entries ToGetObjClass produces, or
        // InitItemIcon keeps waiting.
        StartCoroutine(InitItemIcon(RPSUtility.Convert.ToGetObjClass(iExperimentSectionData.rewardID), iExperimentSectionData.rewardID.Count));

        SetMonsterStar(iExperimentSectionData.enemyStar);
    }

    /// <summary>
    /// Hides all six stars, then shows the first iStarcount; values above six would index past
    /// MonsterStarGO.
    /// </summary>
    private void SetMonsterStar(int iStarcount)
    {
        foreach (var _oneStar in MonsterStarGO)
        {
            _oneStar.SetActive(false);
        }

        for (int i = 0; i < iStarcount; ++i)
        {
            MonsterStarGO[i].SetActive(true);
        }
    }

    /// <summary>
    /// Returns true when the section counts as cleared, judged against the current progress
    /// section. With elite progress, any normal section is cleared and an elite one is cleared when
    /// everything is cleared or its ID is below the current ID. With normal progress, elite
    /// sections are not cleared and normal ones are cleared when their ID is below the current ID.
    /// Example: current normal 105 and selected normal 103 give true. This relies on section IDs
    /// rising in play order.
    /// </summary>
    private bool GetSectionProgress(ExperimentSectionData iExSection)
    {
        ExperimentSectionData _nowprogress = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(Singleton<ExperimentModule>.Ins.GetNowExperimentSection());
        var _selectsection = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(iExSection.experimentSectionID);

        bool _isExOpen = false;
        if (_nowprogress.sectionGroup == (int)eEnemyType.Elite)
        {
            if (_selectsection.sectionGroup == (int)eEnemyType.Elite)
            {
                if (Singleton<ExperimentModule>.Ins.IsAllClear)
                {
                    _isExOpen = true;
                }
                else
                {
                    _isExOpen = _nowprogress.experimentSectionID > _selectsection.experimentSectionID ? true : false;
                }
            }
            else
            {
                _isExOpen = true;
            }
        }
        else
        {
            if (_selectsection.sectionGroup == (int)eEnemyType.Elite)
            {
                _isExOpen = false;
            }
            else
            {
                _isExOpen = _nowprogress.experimentSectionID > _selectsection.experimentSectionID ? true : false;
            }
        }

        return _isExOpen;
    }

    /// <summary>
    /// Renders one list cell: shows the Hard or Normal variant by the section's EX type, sets the
    /// section number, the Pass mark for cleared sections, the first reward item icon and the click
    /// handler, and marks the cell if it is selected.
    /// </summary>
    private void SetSectionInfo(GameObject iGO, ExperimentSectionData iExSection, int iSectionNumer)
    {
        GameObject[] SelectBtn = GetGOs(iGO.transform, ExperimentDetailText);
        GameObject[] GODetail = null;
        GameObject TouchBtn = null;

        bool _isExOpen = GetSectionProgress(iExSection);

        if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(iExSection.experimentSectionID))
        {
            SelectBtn[(int)eExperimentDetailType.Hard].SetActive(true);
            SelectBtn[(int)eExperimentDetailType.Normal].SetActive(false);
            GODetail = GetGOs(SelectBtn[(int)eExperimentDetailType.Hard].transform, ExperimentRoomInfoText);
            TouchBtn = SelectBtn[(int)eExperimentDetailType.Hard];
        }
        else
        {
            SelectBtn[(int)eExperimentDetailType.Hard].SetActive(false);
            SelectBtn[(int)eExperimentDetailType.Normal].SetActive(true);
            GODetail = GetGOs(SelectBtn[(int)eExperimentDetailType.Normal].transform, ExperimentRoomInfoText);
            TouchBtn = SelectBtn[(int)eExperimentDetailType.Normal];
        }

        GODetail[(int)eExperimentRoomInfoType.TilteText].GetComponent<Text>().text
            = string.Format(GetGameText(eGameText.UIPhrase.Experiment.EXPERIMENT_SECTION), iSectionNumer);

        GODetail[(int)eExperimentRoomInfoType.Pass].SetActive(_isExOpen);

        GetObjClass NewMailItem = RPSUtility.Convert.ToGetObjClass(iExSection.rewardID);
        // Uses the first entry of itemList, so every section's rewards must include at least one
        // item.
        Singleton<GlobalIconModule>.Ins.GetItemIcon(new Item(NewMailItem.itemList[0].itemID, 1),
        (iNewItemData, iNewItemIcon) =>
        {
            if (iNewItemIcon != null)
            {
                Utility.AddChild(iNewItemIcon.gameObject, GODetail[(int)eExperimentRoomInfoType.Item_Root], false);
            }
        });

        TouchBtn.GetorAddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(iExSection, OnExperimentInfoBtnClickEvent, "-1");

        if (NowSelectID == iExSection.experimentSectionID)
        {
            GODetail[(int)eExperimentRoomInfoType.Select].SetActive(true);
            // Invoking the click handler here draws the panel for the selected cell; the early
            // return in that handler keeps repeated cell refreshes from redrawing it.
            OnExperimentInfoBtnClickEvent(true, iExSection);
        }
        else
        {
            GODetail[(int)eExperimentRoomInfoType.Select].SetActive(false);
        }
    }
    /// <summary>
    /// Selects a section: records it, updates the Ready and Tip buttons and the detail panel, then
    /// sets the Select mark on every visible cell so only the matching one stays highlighted.
    /// </summary>
    private void OnExperimentInfoBtnClickEvent(bool ibool, ExperimentSectionData iExperimentSectionData)
    {
        NowSelectID = iExperimentSectionData.experimentSectionID;

        // SetSectionInfo calls this whenever the selected cell is redrawn while scrolling, so an
        // already-shown section returns here without sound or redraw; once all sections are
        // cleared the panel is rebuilt each time.
        if (NowSelectID == NowShowID && !Singleton<ExperimentModule>.Ins.IsAllClear)
        {
            return;
        }
        else
        {
            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        }

        SetReadyBtnStatic(iExperimentSectionData.experimentSectionID);
        SetReadyBtnActive(iExperimentSectionData.experimentSectionID == Singleton<ExperimentModule>.Ins.GetNowExperimentSection() ? true : false);
        SetTipBtn(iExperimentSectionData);
        // Recorded before the panel is drawn, so the next call for the same section returns early.
        NowShowID = NowSelectID;

        SetRightSideDetail(iExperimentSectionData);

        var _showingInfo = mLoopScroll.GetScrollObjectsOnScreen();

        if (_showingInfo != null)
        {
            for (int i = 0; i < _showingInfo.Count; ++i)
            {
                bool _isSelect = false;
                int _showindex = _showingInfo[i].dataIndex;

                // Data indexes past the end of the list have no section, so those cells are
                // skipped.
                if (_showindex >= mAllExperimentSectionData.Count)
                {
                    continue;
                }

                var _tempgcseciton = mAllExperimentSectionData[_showindex];
                if (_tempgcseciton != null)
                {
                    if (_tempgcseciton.experimentSectionID == NowSelectID)
                    {
                        _isSelect = true;
                    }

                    var _temp = _showingInfo[i];
                    if (_temp != null && _temp.IsExistOnScreen() && _temp.objectTransform != null)
                    {
                        GameObject[] SelectBtn = GetGOs(_temp.objectTransform.transform, ExperimentDetailText);
                        GameObject[] GODetail = null;

                        // Same variant choice as SetSectionInfo, so the mark is set on whichever
                        // variant the cell shows.
                        if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(_tempgcseciton.experimentSectionID))
                        {
                            SelectBtn[(int)eExperimentDetailType.Hard].SetActive(true);
                            SelectBtn[(int)eExperimentDetailType.Normal].SetActive(false);
                            GODetail = GetGOs(SelectBtn[(int)eExperimentDetailType.Hard].transform, ExperimentRoomInfoText);
                        }
                        else
                        {
                            SelectBtn[(int)eExperimentDetailType.Hard].SetActive(false);
                            SelectBtn[(int)eExperimentDetailType.Normal].SetActive(true);
                            GODetail = GetGOs(SelectBtn[(int)eExperimentDetailType.Normal].transform, ExperimentRoomInfoText);
                        }

                        GODetail[(int)eExperimentRoomInfoType.Select].SetActive(_isSelect);
                    }
                }
            }
        }
    }

    private void SetReadyBtnActive(bool iActive)
    {
        ReadyBtn.SetActive(iActive);
    }

    /// <summary>
    /// Selects the current progress section, if the list contains it, before setting totalCount,
    /// then schedules the scroll to it. The search reads mAllExperimentSectionData while the count
    /// comes from the parameter; both callers pass that same list.
    /// </summary>
    private void InitSectionList(List<ExperimentSectionData> iExperimentSectionID)
    {
        if (mLoopScroll != null)
        {
            if (mAllExperimentSectionData != null)
            {
                foreach (var _iii in mAllExperimentSectionData)
                {
                    if (_iii != null && _iii.experimentSectionID == Singleton<ExperimentModule>.Ins.GetNowExperimentSection())
                    {
                        OnExperimentInfoBtnClickEvent(true, _iii);
                        break;
                    }
                }

            }
            mLoopScroll.totalCount = iExperimentSectionID.Count;
        }
        StartCoroutine(SetListPosition());
    }

    /// <summary>
    /// iNum is the data index; the number shown to the player is iNum + 1, so the first cell reads
    /// as section 1.
    /// </summary>
    private void OnScreenUpdate(Transform iTrans, int iNum)
    {
        if (iNum >= mAllExperimentSectionData.Count)
        {
            return;
        }
        var _view = iTrans.gameObject;
        SetSectionInfo(_view, mAllExperimentSectionData[iNum], iNum + 1);
        _view.SetActive(true);
    }

    /// <summary>
    /// Waits up to DelayTime polls for the camera root, removes any previous model and waits until
    /// it is gone, then loads the new model and moves the render camera to the mount for its body
    /// size.
    /// </summary>
    private IEnumerator Set3DModel(string iModelAssetID, int iModelBodySize)
    {
        int m_Time = 0;
        while (m_3DModleRoot == null)
        {
            m_Time++;
            yield return new WaitForSeconds(0.1f);

            if (m_Time == DelayTime)
            {
                break;
            }
        }

        if (m_3DModleRoot.transform.childCount > 0)
        {
            for (int i = 0; i < m_3DModleRoot.transform.childCount; ++i)
            {
                Destroy(m_3DModleRoot.transform.GetChild(i).gameObject);
            }

            while (m_3DModleRoot.transform.childCount > 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        Singleton<RolePrefabCreatorModule>.Ins.Create3DModel(iModelAssetID,
                iNewModel =>
                {
                    Utility.AddChild(iNewModel, m_3DModleRoot, false);
                    var RTCameraObj = GetGO(m_3DCamera.transform, "RTCamera");
                    // bodySize 1 uses STransform, 3 uses BTransform, and any other value
                    // MTransform.
                    if (iModelBodySize == (int)eMonsterBodySizeType.Small)
                    {
                        Utility.AddChild(RTCameraObj, GetGO(m_3DCamera.transform, "STransform"), false);
                    }
                    else if (iModelBodySize == (int)eMonsterBodySizeType.Large)
                    {
                        Utility.AddChild(RTCameraObj, GetGO(m_3DCamera.transform, "BTransform"), false);
                    }
                    else
                    {
                        Utility.AddChild(RTCameraObj, GetGO(m_3DCamera.transform, "MTransform"), false);
                    }

                    m_dragPad.GetComponent<ModelRotateComponent>().SetRotateModel(iNewModel, 10.0f);
                }, false);

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Tears down in order: models under the root, then the render camera, waiting for each
    /// destruction to finish, and only then runs iCallBack, which both close paths use to destroy
    /// the view.
    /// </summary>
    private IEnumerator RemoveAllModel(Action iCallBack = null)
    {
        if (m_3DModleRoot.transform.childCount > 0)
        {
            for (int i = 0; i < m_3DModleRoot.transform.childCount; ++i)
            {
                Destroy(m_3DModleRoot.transform.GetChild(i).gameObject);
            }

            while (m_3DModleRoot.transform.childCount > 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        if (m_3DCamera != null)
        {
            Destroy(m_3DCamera);
            // A destroyed Unity object compares equal to null, so this waits until the camera is
            // actually gone.
            while (m_3DCamera != null)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        if (iCallBack != null)
        {
            iCallBack();
        }

        yield return new WaitForEndOfFrame();
    }
    private void SetTitleName(string iInfoName)
    {
        TitleText.GetComponent<Text>().text = iInfoName;
    }

    /// <summary>
    /// Reward icon setters share one pattern: the icon goes under the clone's "Icon_root", and with
    /// iAddToContent the clone is moved under RewardIconContent, which is what InitItemIcon counts.
    /// </summary>
    private void SetItemIcon(Item iItem, GameObject iIconRootGO, bool iAddToContent)
    {
        Singleton<GlobalIconModule>.Ins.GetItemIcon(iItem, (iNewItemData, iNewItemIcon) =>
        {
            var _targetReward = GetGO(iIconRootGO.transform, "Icon_root");
            Utility.AddChild(iNewItemIcon.gameObject,
                            _targetReward,
                            false);
            if (iAddToContent)
            {
                Utility.AddChild(iIconRootGO, RewardIconContent, false);
            }
            // Item icons show the reward amount; the other reward setters do not set a number.
            iNewItemIcon.SetNum(iNewItemData.amount);
        });
    }
    private void SetEquipIcon(Equip iEquip, GameObject iIconRootGO, bool iAddToContent)
    {
        Singleton<GlobalIconModule>.Ins.GetEquipIcon(iEquip, (iNewEqupData, iNewEqupIcon) =>
        {
            var _targetReward = GetGO(iIconRootGO.transform, "Icon_root");
            Utility.AddChild(iNewEqupIcon.gameObject,
                            _targetReward,
                            false);
            if (iAddToContent)
            {
                Utility.AddChild(iIconRootGO, RewardIconContent, false);
            }
        });
    }
    private void SetGemIcon(GemClass iGemClass, GameObject iIconRootGO, bool iAddToContent)
    {
        this.CreateSimplePrefab_withCustomObj<GemClass>("ItemDataIcon_new", iGemClass, (iNewGO, iNewGemClass) =>
        {
            var _targetReward = GetGO(iIconRootGO.transform, "Icon_root");
            Utility.AddChild(iNewGO, _targetReward, false);
            if (iAddToContent)
            {
                Utility.AddChild(iIconRootGO, RewardIconContent, false);
            }
            // Gem icons come from a plain prefab and get their data through GemstoneDataIcon, with
            // the GemClass cast to Gem.
            iNewGO.GetorAddComponent<GemstoneDataIcon>().SetGemData((Gem)iNewGemClass, null, null, true);
        });
    }
    private void SetRoleMainIcon(RoleMain iRoleMain, GameObject iIconRootGO, bool iAddToContent)
    {
        Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iRoleMain,
            (iNewRoleMainData, iNewRoleMainIcon) =>
            {
                iNewRoleMainIcon.SetIconType_Role(false);
                var _targetReward = GetGO(iIconRootGO.transform, "Icon_root");
                Utility.AddChild(iNewRoleMainIcon.gameObject,
                                _targetReward,
                                false);
                if (iAddToContent)
                {
                    Utility.AddChild(iIconRootGO, RewardIconContent, false);
                }
            });
    }
    private void SetCostumeIcon(Costume iCostume, GameObject iIconRootGO, bool iAddToContent)
    {
        Singleton<GlobalIconModule>.Ins.GetCostumeIcon(iCostume, (iNewCostume, iNewCostumeIcon) =>
        {
            var _targetReward = GetGO(iIconRootGO.transform, "Icon_root");
            Utility.AddChild(iNewCostumeIcon.gameObject, _targetReward, false);
            if (iAddToContent)
            {
                Utility.AddChild(iIconRootGO, RewardIconContent, false);
            }
        });
    }

    private const string ExperimentSceneName = "s011_01";
    /// <summary>
    /// Assigned only once the background scene is ready, which can be after Start returns when the
    /// scene has to be loaded; both close paths deactivate it.
    /// </summary>
    private GameObject EditorSceneGO = null;
    /// <summary>
    /// Shows the experiment background scene before UIInitEnd: reuses the current home background
    /// if it already is that scene, otherwise loads it, deletes the previous scene and registers
    /// the new one as current.
    /// </summary>
    private void Start()
    {
    
       if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name.Equals(ExperimentSceneName))
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
            EditorSceneGO = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "challenge_main");
            EditorSceneGO.SetActive(true);
            UIInitEnd();
        }
        else
        {
            Singleton<SceneModule>.Ins.LoadLevel(
                ExperimentSceneName,
                iEXScene =>
                {
                    //  移除上一個場景
                    Singleton<SceneModule>.Ins.DeleteSceneObj(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
                    // Stored as the current home background so OnUpdateUI and the next comparison
                    // in Start find it.
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iEXScene;
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    EditorSceneGO = GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "challenge_main");
                    EditorSceneGO.SetActive(true);
                    UIInitEnd();
                });
        }
    }

    #endregion

    #region 實作介面
    public override void OnCreateUISend(params object[] iObject)
    {
    }

    /// <summary>
    /// Hides the drag pad and background object at once, then destroys the GameObject after
    /// RemoveAllModel has removed the model and camera.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        if (m_dragPad != null)
        {
            m_dragPad.SetActive(false);
        }
        EditorSceneGO.SetActive(false);
        TeldatiaThread.Start(RemoveAllModel(
            () =>
            {
                GameObject.Destroy(gameObject);
            }
            ));
    }

    /// <summary>
    /// Same teardown as a direct close, but the view leaves through OnUIDismiss before destroying
    /// itself.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
        if (m_dragPad != null)
        {
            m_dragPad.SetActive(false);
        }
        EditorSceneGO.SetActive(false);
        TeldatiaThread.Start(RemoveAllModel(
             () =>
             {
                 this.OnUIDismiss(
                     () =>
                     {
                         DesrtoyUIView_MySelf();
                     });
             }
             ));
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    /// <summary>
    /// Closes straight away when the module asks to go back; otherwise re-applies global settings,
    /// shows the challenge background without the team hero object, and redraws whatever the module
    /// has flagged.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        if (Singleton<ExperimentModule>.Ins.GoBackMainUI)
        {
            OnEscKeyCalled();
            return;
        }

        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        SetResetBtnText(string.Format(GetGameText(eGameText.UIPhrase.Experiment.ALL_RESET),
            Singleton<ExperimentModule>.Ins.GetAllReset(),
            Singleton<ExperimentModule>.Ins.GetMaxRestCount()));

        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
            GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "challenge_main").SetActive(true);
            GetGO(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform, "team_hero").SetActive(false);
        }

        if (Singleton<ExperimentModule>.Ins.NeedUpdataUI)
        {
            // A progress change rebuilds the section list exactly as Awake does and repositions
            // the scroll; otherwise only the selected section's panel is redrawn with fresh data.
            if (Singleton<ExperimentModule>.Ins.UpdateSectionprogress)
            {
                mAllExperimentSectionData = new List<ExperimentSectionData>();
                mAllExperimentSectionData.AddRange(GetExperimentOpenSection());
                if (Singleton<ExperimentModule>.Ins.GetNowEXSectionType(
                    Singleton<ExperimentModule>.Ins.GetNowExperimentSection()))
                {
                    mAllExperimentSectionData.AddRange(
                           GetFinallyOpenSection()
                        );
                }
                NowSelectID = Singleton<ExperimentModule>.Ins.GetNowExperimentSection();
                InitSectionList(mAllExperimentSectionData);
                Singleton<ExperimentModule>.Ins.UpdateSectionprogress = false;
            }
            else
            {
                ExperimentSectionData TargetExperimentSectionData = Singleton<ExperimentModule>.Ins.GetExperimentSectionData(NowSelectID);
                SetRightSideDetail(TargetExperimentSectionData);
            }
        }

        // Clearing the flag here means each flagged change is applied only once.
        Singleton<ExperimentModule>.Ins.ResetNeedUpdataUI();
    }

    #endregion
}

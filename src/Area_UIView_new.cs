/*
 * Drives the stage area map screen: the region, difficulty and daily-mode buttons choose which set
 * of areas the stage module syncs, and each sync ends by rebuilding the scrollable map held on a
 * separately created render camera. Start waits for that camera and for the last played section
 * before picking the starting region and difficulty. Most methods therefore rely on m_AreaList and
 * m_stageModule being set. The map manager reports index changes and clicks back into
 * SetAreaDescribe and SetMapClick, which fill the info panels or open the section-ready view. Two
 * static flags let other code skip the resync that OnUpdateUI would otherwise run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Area_UIView_new : MainUIBase
{
    /// <summary>
    /// Each value indexes m_gameObjectList, so this order must match the name order passed to
    /// GetGOs in Awake, e.g. Btn_Forest is the Wind object and Obj_MapInfo is bottom; InitBtn and
    /// SetDifficulty also depend on the region buttons being 0–6 and the difficulty buttons 7–9.
    /// </summary>
    private enum eStage_Area_ObjGroup
    {
        None = -1,

        Btn_Forest,
        Btn_Earth,
        Btn_Water,
        Btn_Fire,
        Btn_Machine,
        Btn_Light,
        Btn_Dark,

        Btn_Normal,
        Btn_Elite,
        Btn_Hard,

        Btn_StoryBook,
        Btn_Daily,
        Btn_Stage,

        Btn_Left,
        Btn_Right,

        Obj_Areachest,
        Txt_AreaName,
        Obj_AreaNameBG,
        Text_AreaStory,

        Obj_Region,

        //  每日的描述
        Obj_DailyInfo,

        //  關卡的難度
        Obj_Difficulty,

        //  掛在關卡地圖上的描述
        Obj_MapInfo,

        MAX
    }

    /// <summary>
    /// One-shot flag: when false, the next OnUpdateUI only resets it to true and re-enables
    /// dragging instead of resyncing the map.
    /// </summary>
    public static bool isNeedUpDate = true;

    private GameObject[] m_gameObjectList;

    private StageModule m_stageModule;

    private int m_allAreaOpenCount;
    
    /// <summary>
    /// False until the first map load completes; that first completion calls UIInitEnd, and later
    /// ones only hide the loading view.
    /// </summary>
    private bool m_isInitEnd;

    /// <summary>
    /// Region button last selected; its BtnRegion ID is reread after difficulty changes or daily
    /// mode is left, so the same slot picks the matching region of the new list.
    /// </summary>
    private GameObject m_nowRegionBtn;
    /// <summary>
    /// Object returned by CreateRTCamera; it carries the MapPathMoveManager that every map call
    /// goes through.
    /// </summary>
    private GameObject m_AreaList;

    /// <summary>
    /// Set when a chest reward is confirmed; the next OnUpdateUI clears it and returns without
    /// refreshing or touching drag.
    /// </summary>
    public static bool isWaittingGetReward;

    /// <summary>
    /// Difficulty in use before entering daily mode, restored by the Stage button.
    /// </summary>
    private eStageDifficulty tampStageDifficulty;

    private GameObject m_ReturnGO;

    private void Awake()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        // Start later overwrites this from the last played section's region.
        Singleton<StageModule>.Ins.nowStageDifficulty = eStageDifficulty.Normal;

        m_isInitEnd = false;

        // Both static flags outlive any instance, so they are reset here for each new view.
        isWaittingGetReward = false;

        isNeedUpDate = true;

        m_gameObjectList = this.GetGOs(
            "Wind",
            "Rock",
            "Water",
            "Fire",
            "Machine",
            "Light",
            "Dark",

            "Bottom_Easy",
            "Bottom_Normal",
            "Bottom_Hard",

            "StoryBook_Btn",
            "Day_Btn",
            "Story_Btn",

            "Left",
            "Right",

            "B_bottom",
            "ScenesName_Text",
            "BG",
            "Detail_Text",

            "mask",

            "Day_info",
            "Difficulty",
            "bottom"
        );

        InitBtn();

        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest].AddComponent<AreaChestBar>();

        // The Daily button stays hidden until SetStageInfoActive(true) shows it.
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_StoryBook].SetActive(false);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Daily].SetActive(false);
        
        m_ReturnGO = CreateReturnButton_AndAutoAddParent();
        m_ReturnGO.AddComponent<ReturnBtnScript>();
        m_ReturnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(
            OnEscKeyCalled,
            "10_08"
        );

        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Difficulty].SetActive(false);

        GameObject homeBtn = CreateHomeButton_AndAutoAddParent();
        // Home runs the normal close path first, so the map camera object is destroyed before
        // going home.
        homeBtn.GetorAddComponent<BtnClickEvent>().OnBtnClickCall = () => {
            OnEscKeyCalled();
            OnDirectlyGoHome();
        };
    }

    private void Start()
    {
        m_stageModule = Singleton<StageModule>.Ins;

        // Runs once the last played section is known: that section's region and the region's
        // difficulty type become the starting state, the region buttons are labelled, and the
        // matching button is toggled on.
        Action tampAction = () =>
        {
            m_stageModule.nowRegion = m_stageModule.StageSection.areaID.regionID;

            m_stageModule.stageDifficulty =
                (eStageDifficulty)m_stageModule.nowRegion.difficultyType;

            m_stageModule.nowStageDifficulty = m_stageModule.stageDifficulty;

            SetDifficulty();
            SetRegionBtnRegionID();

            List<StageRegionData> tampRegionList = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);
            // Only the first tampRegionList.Count buttons are checked, which assumes at most seven
            // regions per difficulty because only indexes 0–6 carry BtnRegion.
            for (int i = 0; i < tampRegionList.Count; i++)
            {
                var tampBtnRegion = m_gameObjectList[i].GetComponent<BtnRegion>();
                if (tampBtnRegion.m_regionID == m_stageModule.nowRegion.regionID)
                {
                    m_gameObjectList[i].GetComponent<Toggle>().isOn = true;
                    m_nowRegionBtn = tampBtnRegion.gameObject;
                }
            }

            // Default iGoToNew is true, so the map opens on the last open area rather than on
            // nowArea.
            SyncAreaByDifficulty(m_stageModule.nowRegion.regionID);
        };

        // The camera arrives through a callback; tampAction must wait for it because it ends in
        // SetAreaContent, which needs m_AreaList.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera(
            "RTCamera_Stage",
            (GameObject _camera) =>
            {
                m_AreaList = _camera;
                m_AreaList.AddComponent<MapPathMoveManager>();

                // Uses the cached last section when available, otherwise fetches it and runs
                // tampAction on completion.
                if (m_stageModule.IsGetLastSection)
                {
                    tampAction();
                }
                else
                {
                    m_stageModule.SyncGetLastSection(tampAction);
                }
            }
        );


        // Called outside the camera callback, so it may run before tampAction updates the
        // difficulty.
        SetReturnStatic(); 
    }

    public override void OnCreateUISend(params object[] iObject)
    {
    }

    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        if (isWaittingGetReward)
        {
            isWaittingGetReward = false;
            return;
        }

        if (!isNeedUpDate)
        {
            isNeedUpDate = true;
            SetEnableDrage(true);
            return;
        }

        Singleton<LoadingViewModule>.Ins.Loading(true);

        // iGoToNew false keeps the map on nowArea instead of jumping to the last open area.
        SyncAreaByDifficulty(m_stageModule.nowRegion.regionID, false);

        SetEnableDrage(true);

        SetReturnStatic();
    }

    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack");
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
        // The map camera object is destroyed separately from this view.
        Destroy(m_AreaList);
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
    }

    public override void OnDirectlyCloseThisUI()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// The difficulty always comes from the module; only the region is chosen by the caller, and
    /// SetAreaContent runs after the module reports the sync done.
    /// </summary>
    private void SyncAreaByDifficulty(int iRegionID, bool iGoToNew = true)
    {
        Action tampAction = () =>
            {
                SetAreaContent(iGoToNew);
            };

        m_stageModule.SyncAreaByDifficulty(m_stageModule.nowStageDifficulty, iRegionID, tampAction);
    }

    private void InitBtn()
    {
        // Every index from 0 through Btn_Right gets a click event that passes its own enum value
        // to OnBtnClick.
        for (int i = 0; i <= (int)eStage_Area_ObjGroup.Btn_Right; i++)
        {
            m_gameObjectList[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<eStage_Area_ObjGroup>((eStage_Area_ObjGroup)i, OnBtnClick);
        }

        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Normal].AddComponent<BtnDifficulty>().m_stageDifficulty = eStageDifficulty.Normal;
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Elite].AddComponent<BtnDifficulty>().m_stageDifficulty = eStageDifficulty.Elite;
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Hard].AddComponent<BtnDifficulty>().m_stageDifficulty = eStageDifficulty.Hard;

        for (int i = 0; i <= (int)eStage_Area_ObjGroup.Btn_Dark; i++)
        {
            m_gameObjectList[i].AddComponent<BtnRegion>();
        }
    }

    private void SetRegionBtnRegionID()
    {
        // Maps the i-th region of the current difficulty to button i; buttons past the list keep
        // their previous ID.
        var tampData = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);

        for (int i = 0; i < tampData.Count; i++)
        {
            var tampBtnRegion = m_gameObjectList[i].GetComponent<BtnRegion>();
            tampBtnRegion.m_regionID = tampData[i].regionID;
        }
    }

    private void SetReturnStatic()
    {
        if (m_stageModule.nowStageDifficulty == eStageDifficulty.Daily)
        {
            m_ReturnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.SpecialDaily);
        }
        else
        {
            m_ReturnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Adventure);
        }
    }

    private void SetAreaContent(bool iGoToNew)
    {
        List<string> tampSpriteNameList = new List<string>();
        List<bool> tampIsAreaLockList = new List<bool>();
        int tampGoAreaIndex = 0;

        if (m_stageModule.nowStageDifficulty == eStageDifficulty.Daily)
        {
            var tampList = m_stageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.None);
            for (int i = 0; i < tampList.Count; i++)
            {
                tampSpriteNameList.Add(tampList[i].mapAssetID);
                if (TeldatiaDefineStatic.StageArtTool)
                {
                    tampIsAreaLockList.Add(false);
                }
                else
                {
                    tampIsAreaLockList.Add(tampList[i].areaState < 0);
                }

                // Ends as one past the last area with areaState >= 0, e.g. states 0, 0, -1 give 2.
                tampGoAreaIndex = tampList[i].areaState >= 0 ? i + 1 : tampGoAreaIndex;
            }
        }
        else
        {
            var tampList = m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID);
            for (int i = 0; i < tampList.Count; i++)
            {
                tampSpriteNameList.Add(tampList[i].mapAssetID);
                if (TeldatiaDefineStatic.StageArtTool)
                {
                    tampIsAreaLockList.Add(false);
                }
                else
                {
                    tampIsAreaLockList.Add(tampList[i].areaState < 0);
                }

                // One-based position of nowArea in this region, or 0 if it is not found.
                tampGoAreaIndex = tampList[i].areaID == m_stageModule.nowArea.areaID ? i + 1 : tampGoAreaIndex;
            }

            if (iGoToNew)
            {
                // The count of open areas is used as a one-based index, e.g. three open areas
                // select map index 2.
                tampGoAreaIndex = m_stageModule.GetOpenAreaListByRegionID(m_stageModule.nowRegion.regionID).Count;
            }
        }

        // The first completion finishes view setup; later ones hide the loading view the caller
        // showed.
        Action<GameObject> tampAction = (_GO) =>
            {
                if (m_isInitEnd)
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                }
                else
                {
                    m_isInitEnd = true;
                    UIInitEnd();
                }
            };

        var tampMapPathMoveManager = m_AreaList.GetComponent<MapPathMoveManager>();
        // Converts the one-based index to zero-based, keeping 0 when nothing matched.
        tampMapPathMoveManager.LoadSixMapAndLoadBG(
            tampGoAreaIndex > 0 ? tampGoAreaIndex - 1 : tampGoAreaIndex,
            m_stageModule.nowRegion.bgAssetID,
            tampSpriteNameList, tampIsAreaLockList, tampAction
        );
        // Both callbacks are registered again on every load.
        tampMapPathMoveManager.SetMapIndexCallBack(SetAreaDescribe);
        tampMapPathMoveManager.SetMapClick_IndexCallBack(SetMapClick);
    }

    public void GoDailySystem()
    {
        // Lets other code enter daily mode as if the Daily button were pressed.
        OnBtnClick(true, eStage_Area_ObjGroup.Btn_Daily);
    }

    private void OnBtnClick(bool iBtnStatus, eStage_Area_ObjGroup iEnumOnBtnClick)
    {
        switch (iEnumOnBtnClick)
        {
            //  區域切換
            case eStage_Area_ObjGroup.Btn_Forest:
            case eStage_Area_ObjGroup.Btn_Earth:
            case eStage_Area_ObjGroup.Btn_Water:
            case eStage_Area_ObjGroup.Btn_Fire:
            case eStage_Area_ObjGroup.Btn_Machine:
            case eStage_Area_ObjGroup.Btn_Light:
            case eStage_Area_ObjGroup.Btn_Dark:
                Singleton<SoundModule>.Ins.PlaySE("08_ChapterSwitch");
                RegionBtnClick(m_gameObjectList[(int)iEnumOnBtnClick]);
                break;

            case eStage_Area_ObjGroup.Btn_Normal:
            case eStage_Area_ObjGroup.Btn_Elite:
            case eStage_Area_ObjGroup.Btn_Hard:
                Singleton<SoundModule>.Ins.PlaySE("08_ChapterSwitch");
                DifficultyBtnClick(m_gameObjectList[(int)iEnumOnBtnClick]);
                break;

            case eStage_Area_ObjGroup.Btn_StoryBook:
                //  劇情書
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<StoryBook_UIView>(
                    "Level_Story_close",
                    (StoryBook_UIView storyBook) =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    }
                );
                break;

            //  每日系統
            case eStage_Area_ObjGroup.Btn_Daily:
                // Saves the difficulty for Btn_Stage to restore; the daily region list must hold
                // at least one entry.
                tampStageDifficulty = m_stageModule.nowStageDifficulty;
                m_stageModule.nowStageDifficulty = eStageDifficulty.Daily;
                SetReturnStatic();

                SetDailyInfoActive(true);
                SetStageInfoActive(false);

                Singleton<LoadingViewModule>.Ins.Loading(true);
                SyncAreaByDifficulty(
                    m_stageModule.GetRegionListByDifficulty(eStageDifficulty.Daily)[0].regionID
                );

                break;

            case eStage_Area_ObjGroup.Btn_Stage:
                // Returns to the saved difficulty and to m_nowRegionBtn's region, with iGoToNew
                // left at true.
                m_stageModule.nowStageDifficulty = tampStageDifficulty;
                SetReturnStatic();
                SetDailyInfoActive(false);
                SetStageInfoActive(true);

                Singleton<LoadingViewModule>.Ins.Loading(true);
                SyncAreaByDifficulty(m_nowRegionBtn.GetComponent<BtnRegion>().m_regionID);

                break;

            //  方向箭頭
            case eStage_Area_ObjGroup.Btn_Left:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                m_AreaList.GetComponent<MapPathMoveManager>().ClickLeftBtnEvent();
                break;
            case eStage_Area_ObjGroup.Btn_Right:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto");
                m_AreaList.GetComponent<MapPathMoveManager>().OnClickRightBtnEvent();
                break;

            default:
                break;
        }
    }

    private void DifficultyBtnClick(GameObject iObj)
    {
        Singleton<LoadingViewModule>.Ins.Loading(true);

        // Cycles rather than selects: SetDifficulty leaves only the current difficulty's button
        // visible, so a click moves to the next value, e.g. a button holding value 2 sets value 3,
        // while Hard wraps to value 1. GetHashCode on the enum gives its underlying integer.
        m_stageModule.nowStageDifficulty = (eStageDifficulty)(
            iObj.GetComponent<BtnDifficulty>().m_stageDifficulty == eStageDifficulty.Hard ?
            1 : iObj.GetComponent<BtnDifficulty>().m_stageDifficulty.GetHashCode() + 1
        );
        SetDifficulty();
        // Region buttons are relabelled for the new difficulty before m_nowRegionBtn's ID is read,
        // so the same slot's region in the new list is synced.
        SetRegionBtnRegionID();

        SyncAreaByDifficulty(m_nowRegionBtn.GetComponent<BtnRegion>().m_regionID);
    }

    private void RegionBtnClick(GameObject iObj)
    {
        // Clicking the region already shown does nothing, and no loading view appears.
        if (iObj.GetComponent<BtnRegion>().m_regionID == m_stageModule.nowRegion.regionID)
        {
            return;
        }

        Singleton<LoadingViewModule>.Ins.Loading(true);

        m_nowRegionBtn = iObj;
        SyncAreaByDifficulty(iObj.GetComponent<BtnRegion>().m_regionID);
    }

    /// <summary>
    /// Called by MapPathMoveManager whenever the shown map index changes.
    /// </summary>
    private void SetAreaDescribe(int iIndex)
    {
        if (m_stageModule.nowStageDifficulty == eStageDifficulty.Daily)
        {
            SetDailyInfo(iIndex);
        }
        else
        {
            SetAreaChestBar(iIndex);
        }
    }

    private void SetDailyInfo(int iIndex)
    {
        // Arrows hide at the ends, e.g. with 3 areas index 0 hides Left and index 2 hides Right.
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Left].SetActive(iIndex > 0);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Right].SetActive(
            iIndex < m_stageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.None).Count - 1
        );

        var tampAreaData = m_stageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.None)[iIndex];

        GetGO(m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_DailyInfo].transform, "Name_Text").GetComponent<Text>().text = tampAreaData.areaName;
        GetGO(m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_MapInfo].transform, "DetailImage1").SetActive(false);

        string tampAreaDescribe = tampAreaData.areaDescribe;
        string tampTimeDescribe = string.Empty;
        // The deadline row is looked up by groupID equal to the DailyStage activity's integer
        // value.
        var tampDailyDeadLine = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ActivityDeadlineData>(
            ExcelEnum.ActivityDeadlineData.groupID,
            eActivityType.DailyStage.GetHashCode()
        );

        // The format text receives the week string, the start time and the end time as arguments 0
        // to 2.
        tampTimeDescribe = string.Format(
            GetGameText(eGameText.UIPhrase.Stage.daily_time_condition),
            tampAreaData.WeekString(),
            tampDailyDeadLine.startTime,
            tampDailyDeadLine.endTime
        );

        GetGO(m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_DailyInfo].transform, "Text").GetComponent<Text>().text = tampAreaDescribe;
        GetGO(m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_DailyInfo].transform, "Time_Text").GetComponent<Text>().text = tampTimeDescribe;
    }

    private void SetAreaChestBar(int iIndex)
    {
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Left].SetActive(iIndex > 0);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Right].SetActive(iIndex < m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID).Count - 1);

        var tampAreaData = m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID)[iIndex];

        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_MapInfo].SetActive(true);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Txt_AreaName].GetComponent<Text>().text = tampAreaData.areaName;

        // Adds the bar only if it is missing; either way it gets this area and SetEnableDrage as
        // its drag callback.
        if (m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest].GetComponent<AreaChestBar>() == null)
        {
            m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest]
                .AddComponent<AreaChestBar>()
                .SetData(tampAreaData, SetEnableDrage);
        }
        else
        {
            m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest]
                .GetComponent<AreaChestBar>()
                .SetData(tampAreaData, SetEnableDrage);
        }

        m_gameObjectList[(int)eStage_Area_ObjGroup.Text_AreaStory]
            .GetComponent<Text>()
            .text = tampAreaData.areaDescribe;
        //  如果是鎖住 改區域遮罩文案
        if (!TeldatiaDefineStatic.StageArtTool && tampAreaData.areaState < 0)
        {
            // For a locked area the chest bar hides and the story text is replaced by an unlock
            // hint.
            m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest].SetActive(false);

            // Finds the first section listed for this area and takes the section ID just before
            // it, e.g. a first section of 201 gives 200; the area is expected to have at least one
            // section in that list.
            int tampPrevAreaIndex =
                    m_stageModule
                    .GetAllSectionList()
                    .FirstOrDefault(section => section.areaID.areaID == tampAreaData.areaID)
                    .sectionID - 1;
            var tampPrevSection = m_stageModule.GetSectionBySectionID(tampPrevAreaIndex);
            string tampScenesNameText = tampPrevSection.areaID.areaName;
            string tampAreaNameText = tampPrevSection.sectionName;

            // The hint joins the previous section's area name and section name, then adds the
            // area's unlock level.
            string tampWhyLockAreaText =
                string.Format(
                    GetGameText(eGameText.UIPhrase.Stage.level_lock_detail),
                    tampScenesNameText + tampAreaNameText,
                    tampAreaData.unlockLV
                );

            m_gameObjectList[(int)eStage_Area_ObjGroup.Text_AreaStory]
                .GetComponent<Text>()
                .text = tampWhyLockAreaText;
        }
        else
        {
            m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest].SetActive(true);
        }
    }

    /// <summary>
    /// Called by MapPathMoveManager when a map entry is clicked.
    /// </summary>
    public void SetMapClick(int iIndex)
    {
        if (m_stageModule.nowStageDifficulty == eStageDifficulty.Daily)
        {
            SetDailyMapClick(iIndex);
        }
        else
        {
            SetStageMapClick(iIndex);
        }
    }

    public void SetDailyMapClick(int iIndex)
    {
        var tampAreaData = m_stageModule.GetAllSpecialAreaList(StageModule.eSpAreaType.None)[iIndex];

        // Dragging stays off after a successful click until OnUpdateUI turns it back on; a locked
        // area restores it at once.
        SetEnableDrage(false);
        if (!TeldatiaDefineStatic.StageArtTool && tampAreaData.areaState < 0)
        {
            SetEnableDrage(true);
            return;
        }

        Singleton<LoadingViewModule>.Ins.Loading(true);

        // The chosen daily area is stored on the module before the section-ready view is created.
        m_stageModule.nowDailyArea = tampAreaData;

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<SectionReady_UIView>(
            "Level_LevelClass_close",
            (SectionReady_UIView _sectionReady) =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        );
    }

    public void SetStageMapClick(int iIndex)
    {
        var tampAreaData = m_stageModule.GetAreaListByRegionID(
            m_stageModule.nowRegion.regionID
        )[iIndex];

        var tampAreaSettingData = Singleton<SettingsModule>.Ins.GetSettingsData<StageAreaData>();

        // The first configured area asks the teaching module about input 10_01, and every other
        // area asks about -1. A false result stops the click before dragging is changed.
        if (tampAreaData.areaID == tampAreaSettingData[0].areaID)
        {
            if (!TeachingModule.InputID_Occur_GetTeachingInputResult_static("10_01"))
            {
                return;
            }
        }
        else
        {
            if (!TeachingModule.InputID_Occur_GetTeachingInputResult_static("-1"))
            {
                return;
            }
        }

        SetEnableDrage(false);
        if (!TeldatiaDefineStatic.StageArtTool && tampAreaData.areaState < 0)
        {
            SetEnableDrage(true);
            return;
        }

        Singleton<LoadingViewModule>.Ins.Loading(true);

        m_stageModule.nowArea = tampAreaData;

        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<SectionReady_UIView>(
            "Level_LevelClass_close",
            (SectionReady_UIView _sectionReady) =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
        );
    }

    public void SetEnableDrage(bool iBool)
    {
        // Requires m_AreaList, which is only set by the camera callback in Start.
        m_AreaList.GetComponent<MapPathMoveManager>().enableDrage = iBool;
    }

    private void SetDifficulty()
    {
        // Indexes 7–9 are Btn_Normal to Btn_Hard; only the button for the current difficulty stays
        // visible, so in daily mode none is.
        for (int i = 0; i < 3; i++)
        {
            var tampBtnDifficulty = m_gameObjectList[7 + i].GetComponent<BtnDifficulty>();
            if (tampBtnDifficulty.m_stageDifficulty == m_stageModule.nowStageDifficulty)
            {
                m_gameObjectList[7 + i].SetActive(true);
            }
            else
            {
                m_gameObjectList[7 + i].SetActive(false);
            }
        }
    }

    private void SetDailyInfoActive(bool iActive)
    {
        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_DailyInfo].SetActive(iActive);
    }

    private void SetStageInfoActive(bool iActive)
    {
        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Region].SetActive(iActive);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Btn_Daily].SetActive(iActive);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Areachest].SetActive(iActive);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Txt_AreaName].SetActive(iActive);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_AreaNameBG].SetActive(iActive);
        // The difficulty panel is hidden whether the stage info is shown or hidden.
        m_gameObjectList[(int)eStage_Area_ObjGroup.Obj_Difficulty].SetActive(false);
        m_gameObjectList[(int)eStage_Area_ObjGroup.Text_AreaStory].SetActive(iActive);
    }
}

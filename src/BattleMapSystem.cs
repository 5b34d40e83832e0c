/*
 * Holds the map configuration of the current battle and resolves the waypoints the battle walks
 * along. SetMapData, or SetMapDataForMapDemoTool, must run first. It looks up the settings row for
 * the battle type and fills a new MapData with the prefab asset ID, the path number and the BGM.
 * MapInit then takes the instantiated map, finds the path container that matches BattleCenter's
 * battle type, and reads the waypoints and an optional NPC display path from the child named by
 * the path number. It then calls BattleCenter.MapInitComplete. The wave getters use BattleCenter's
 * current wave as an index into those waypoints, and the name and camera getters read whichever
 * settings row matches the stored battle type.
 */
using UnityEngine;

//整個場景(下稱BattleMap，或直接稱Map)管理系統
//包含場景初始化(載入初始化設定、事件、等等..)
//或是動態更換場景狀態(每一個WAVE就會換路徑點、更換場景中的某些效果或NPC連線顯示)
public class BattleMapSystem : DataModuleBase{
    /// <summary>
    /// Replaced by a new MapData in each branch of SetMapData and in SetMapDataForMapDemoTool.
    /// MapInit and GetMapAssetID dereference it, so one of those setters must run before them.
    /// </summary>
    private MapData CurrentMap;
    /// <summary>
    /// Four waypoint slots, indexed by wave number and filled by MapInit. A single slot is null
    /// when its named child is missing, and the whole array is null when no path container or path
    /// child is found.
    /// </summary>
    private PathObj[] mNowUsePath;
    private PathObjForDisplayNpc mDisplayNpcPos;
    private BattleCenter BC;
    /// <summary>
    /// The per-type settings rows. SetMapData only assigns the row for the type it is given, and
    /// the getters read just the row that matches m_BattleType.
    /// </summary>
    private StageSectionData m_thisBattleSection = null;
    private PVPScenesData m_thisPVPData = null;
    private WorldBossData m_thisWorldBossData = null;
    private ExperimentSectionData m_thisExperimentData = null;
    private YimoPartData m_thisYimoPartData = null;
    /// <summary>
    /// Format pattern for the path child name, so a usePathNum of 2 gives "Path_2".
    /// </summary>
    private string pathName = "Path_{0}";    
    private CoBattleBossData m_thisCobattleBossData = null;
    /// <summary>
    /// Chooses which settings row the name and camera getters read. It starts as Stage until
    /// SetMapData runs.
    /// </summary>
    private eBattleType m_BattleType = eBattleType.Stage;
    #region< 背景處理 >
    /// <summary>
    /// Toggled only by SetStartBattle. Each object is skipped when it is null.
    /// </summary>
    private GameObject mViewScene;
    private GameObject mBattleScene;
    #endregion
    public override void OnDataModuleMessage(params object[] iObjects){
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack){
    }


    public StageSectionData thisBattleSection {
        get{return m_thisBattleSection;}
    }
    void Start () {
        // Cached for GetWaveForward and GetWavePosition, which read the current wave through it.
        // MapInit fetches the singleton itself instead.
        BC = Singleton<BattleCenter>.Ins;
    }

    /// <summary>
    /// 設定相關地圖準備Prefab
    /// </summary>
    public void SetMapData(int iId , eBattleType iType)
    { 
        // Stored before any lookup, so the getters branch on the new type even when the row lookup
        // below returns null.
        m_BattleType = iType;
        if (iType == eBattleType.Stage)//eBattleType.Stage 
        {
            // Stage IDs above 129000000 come from the SpecialSectionData table and are wrapped
            // through the StageSectionData constructor with the flag true. Lower IDs go on to the
            // difficulty check.
            if(iId > 129000000)
            {
                m_thisBattleSection = new StageSectionData(
                Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(
                    ExcelEnum.SpecialSectionData.sectionID, iId), true);
            }else{
                // Daily and Activity difficulties also read the special table. Every other
                // difficulty reads the StageSectionData row directly by sectionID.
                if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
                {
                    m_thisBattleSection = new StageSectionData(
                    Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(
                        ExcelEnum.SpecialSectionData.sectionID, iId), true);
                }
                else
                {
                    m_thisBattleSection = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(
                    ExcelEnum.StageSectionData.sectionID, iId);
                }
            }

            // The Stage branch copies the asset ID, the path number and the BGM straight from the
            // section row.
            CurrentMap = new MapData();
            CurrentMap.mapAssetID = m_thisBattleSection.mapAssetID;
            CurrentMap.usePathNum = m_thisBattleSection.useMapPath;
            CurrentMap.bgm = m_thisBattleSection.bgm;
        }
        else if(iType == eBattleType.PVP || iType == eBattleType.WuDouPVP)
        {
            // PVP and WuDouPVP share one scenes table, keyed by scenesID.
            m_thisPVPData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<PVPScenesData>
                (ExcelEnum.PVPScenesData.scenesID, iId);

            CurrentMap = new MapData();
            if (m_thisPVPData != null)
            {
                CurrentMap.mapAssetID = m_thisPVPData.mapAssetID;
            }
            else
            {
                // A fixed fallback asset ID lets the map still load when the scenes row is
                // missing, and the requested ID is logged.
                CurrentMap.mapAssetID = "s009_01";
                Debug.LogError("PVPScenesData == NULL~!! 請檢察 " + iId + "不存在~!!");
            }
            // PVP always uses path 1 and a fixed BGM name, whatever the row says.
            CurrentMap.usePathNum = 1;
            CurrentMap.bgm = "F-Fight2";
        }
        else if(iType == eBattleType.Global_Attack || iType == eBattleType.Global_Defense)
        {
            // World boss battles start the row's BGM immediately through SoundModule instead of
            // storing it, so CurrentMap.bgm stays null here.
            m_thisWorldBossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<WorldBossData>(
                ExcelEnum.WorldBossData.bossID, iId);

            CurrentMap = new MapData();
            if (m_thisWorldBossData != null)
            {
                Singleton<SoundModule>.Ins.PlayBGM(m_thisWorldBossData.bgm);
                CurrentMap.mapAssetID = m_thisWorldBossData.battleStage;
            }
            else
            {
                CurrentMap.mapAssetID = "s010_01";
                Debug.LogError("PVPScenesData == NULL~!! 請檢察 " + iId + "不存在~!!");
            }
            // Attack and defense both use path 1. MapInit tells them apart by the name of the path
            // container.
            CurrentMap.usePathNum = 1;
        }
        else if(iType == eBattleType.Experiment)
        {
            m_thisExperimentData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentSectionData>(
                ExcelEnum.ExperimentSectionData.experimentSectionID, iId);
            CurrentMap = new MapData();
            // Set before the null check, so path 1 also applies when the fallback asset is used.
            CurrentMap.usePathNum = 1;
            if (m_thisExperimentData != null)
            {
                CurrentMap.bgm = m_thisExperimentData.bgm;
                CurrentMap.mapAssetID = m_thisExperimentData.mapAssetID;
            }
            else
            {
                // On a missing row, only the fallback asset ID is set and bgm stays null.
                Debug.LogError("試鍊關卡ID為空 ID為 : " + iId);
                CurrentMap.mapAssetID = "s009_01";
            }

        }
        else if(iType == eBattleType.YiMoBattle)
        {
			// Found by a linear search of the whole YimoPartData list rather than by primary key.
			// When nothing matches, usePathNum stays 0, so MapInit looks for "Path_0".
			m_thisYimoPartData = Singleton<SettingsModule>.Ins.GetSettingsData<YimoPartData>().Find(x=> x.partID == iId);
            CurrentMap = new MapData();
            if (m_thisYimoPartData != null)
            {
			    CurrentMap.usePathNum = m_thisYimoPartData.battlePath;
                CurrentMap.bgm = m_thisYimoPartData.bgm;
                CurrentMap.mapAssetID = m_thisYimoPartData.battleStage;
            }
            else
            {
                Debug.LogError("試鍊關卡ID為空 ID為 : " + iId);
                CurrentMap.mapAssetID = "s009_01";
            }
        }else if(iType == eBattleType.NewCoBattle){
            // Co-battle mirrors the world boss branch: the BGM plays now, a fallback asset ID is
            // used on a missing row, and path 1 is used.
            m_thisCobattleBossData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CoBattleBossData>(
                ExcelEnum.CoBattleBossData.bossID, iId);

            CurrentMap = new MapData();
            if (m_thisCobattleBossData != null)
            {
                Singleton<SoundModule>.Ins.PlayBGM(m_thisCobattleBossData.bgm);
                CurrentMap.mapAssetID = m_thisCobattleBossData.battleStage;
            }
            else
            {
                CurrentMap.mapAssetID = "s013_01";
                Debug.LogError("CoBattleBossData.BattleStage == NULL~!! 請檢察 " + iId + "不存在~!!");
            }
            CurrentMap.usePathNum = 1;
        }
    }
    /// <summary>
    /// 在MapDemoTool中使用
    /// </summary>
    public void SetMapDataForMapDemoTool(string MapName, int path, int sectionID)
    {
        // The demo tool picks the section table by difficulty alone, without the ID threshold used
        // in SetMapData. The asset name and path number come from the caller, and bgm is left
        // null.
        if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
        {
            m_thisBattleSection = new StageSectionData(
            Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(
                ExcelEnum.SpecialSectionData.sectionID, sectionID), true);
        }
        else
        {
            m_thisBattleSection = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(
            ExcelEnum.StageSectionData.sectionID, sectionID);
        }

        CurrentMap = new MapData();
        CurrentMap.mapAssetID = MapName;
        CurrentMap.usePathNum = path;
    }

    /// <summary>
    /// 地圖初始化~!!!
    /// </summary>
    public void MapInit(GameObject map)
    {
        // Cleared first, so the early return for a missing path child leaves no waypoints from an
        // earlier map.
        mNowUsePath = null;
        // The map root is moved to the world origin before any waypoint is read, so later waypoint
        // positions are measured with the root at zero.
        map.transform.position = Vector3.zero;
        //找尋這張地圖內，所有跟路徑有關係的設定

        Transform pathTrans = null;
        BattleCenter BCins = Singleton<BattleCenter>.Ins;
        // The container is chosen from BattleCenter's battle type, not m_BattleType. Global_Attack
        // uses BattlePaths_ATK, Global_Defense and NewCoBattle share BattlePaths_Def, and all
        // other types use BattlePaths.
        switch (BCins.thisBattleType)
        {
            case eBattleType.Global_Attack:
            {
                pathTrans = map.transform.Find("BattlePaths_ATK");
                break;
            }
            case eBattleType.Global_Defense:
            {
                pathTrans = map.transform.Find("BattlePaths_Def");
                break;
            }
            case eBattleType.NewCoBattle:
            {
                pathTrans = map.transform.Find("BattlePaths_Def");
                break;
            }
            default:
            {
                pathTrans = map.transform.Find("BattlePaths");
                break;
            }
        }

        // Without a container, both path fields end up null but MapInitComplete is still called,
        // so consumers must handle null paths.
        if (pathTrans != null)
        {
            //找尋路線號碼
            Transform path = pathTrans.transform.Find(string.Format(pathName, CurrentMap.usePathNum));
            if(path == null)
            {
                Debug.LogError("地圖上找不到" + path + " 路徑請檢察~!!");
                // Still tells BattleCenter the map finished initializing, with no waypoints set.
                mDisplayNpcPos = null;
                BCins.MapInitComplete();
                return;
            }
            //路徑點0~3
            PathObj[] nowPath = new PathObj[4];
            for (int i = 0; i < nowPath.Length; i++)
            {
                // Slot i is looked up by the name of the MapPathPoint value cast from i. A missing
                // child, or a child without a PathObj component, leaves that slot null.
                string getpathname = ((MapPathPoint)i).ToString();

                Transform p = path.transform.Find(getpathname);
                if (p != null)
                {
                    nowPath[i] = p.GetComponent<PathObj>();
                }
                else
                {
                    nowPath[i] = null;
                }
            }
            mNowUsePath = nowPath;

            //NPC路徑
            Transform displayNpcPath = path.transform.Find("NPCPos");
            // The NPC display path is an optional child named NPCPos under the chosen path.
            if (displayNpcPath != null)
            {
                mDisplayNpcPos = displayNpcPath.GetComponent<PathObjForDisplayNpc>();
            }
        }
        else
        {
            mDisplayNpcPos = null;
            mNowUsePath = null;
        }

        //通知Battle Center初始化完成~!!
        BCins.MapInitComplete();
    }

    /// <summary>
    /// Reads from CurrentMap, so a setter must have run first.
    /// </summary>
    public string GetMapAssetID()
    {
        return CurrentMap.mapAssetID;
    }

    public MapData GetMapData()
    {
        return CurrentMap;
    }

    public PathObj[] GetNowUsePath()
    {
        return mNowUsePath;
    }

    public PathObjForDisplayNpc GetNowDisplayNpcPath()
    {
        return mDisplayNpcPos;
    }

    /// <summary>
    /// Returns the unnormalized direction from the previous wave's waypoint to the current one. For
    /// example, wave 2 gives slot 2 minus slot 1. Wave 0, wave 4 or higher, or a null path all give
    /// Vector3.zero.
    /// </summary>
    public Vector3 GetWaveForward()
    {
        if(mNowUsePath != null)
        {
            int nowWave = BC.GetCurrentWave();
            if (nowWave > 0 && nowWave < mNowUsePath.Length)
            {
                return (mNowUsePath[nowWave].transform.position - mNowUsePath[nowWave-1].transform.position);
            }
            else
            {
                return Vector3.zero;
            }
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Returns the waypoint of the current wave. Wave 0 returns Vector3.zero rather than slot 0's
    /// position, and so does any wave of 4 or more.
    /// </summary>
    public Vector3 GetWavePosition()
    {
        if (mNowUsePath == null)
            return Vector3.zero;

        int nowWave = BC.GetCurrentWave();
        if (nowWave > 0 && nowWave < mNowUsePath.Length)
        {                
            return mNowUsePath[nowWave].transform.position ;
        }
        else
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// For Stage, the region name is reached through areaID and then regionID, with each link
    /// null-checked. The other types return the first descriptive text column of their row. Unknown
    /// types, or a missing row, return an empty string.
    /// </summary>
    public string GetRegionName()
    {
        if (m_BattleType == eBattleType.Stage)
        {
            if (m_thisBattleSection != null)
            {
                if (m_thisBattleSection.areaID != null && m_thisBattleSection.areaID.regionID != null)
                    return m_thisBattleSection.areaID.regionID.regionName;
                return string.Empty;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.PVP || m_BattleType == eBattleType.WuDouPVP)
        {
            if (m_thisPVPData != null)
            {
                return m_thisPVPData.scenesName1;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.Global_Attack || m_BattleType == eBattleType.Global_Defense)
        {
            if (m_thisWorldBossData != null)
            {
                return m_thisWorldBossData.bossDesc1;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.Experiment)
        {
            if (m_thisExperimentData != null)
            {
                return m_thisExperimentData.sectionName;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.YiMoBattle)
        {
            if(m_thisYimoPartData != null)
            {
                return m_thisYimoPartData.battleOpenDesc_1;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.NewCoBattle)
        {
            if (m_thisCobattleBossData != null)
            {
                return m_thisCobattleBossData.bossbaDesc1;
            }
            return string.Empty;
        }

        return string.Empty;
    }

    /// <summary>
    /// The Stage case joins the area name and the section name with one space.
    /// </summary>
    public string GetAreaAndSectionName()
    {
        if (m_BattleType == eBattleType.Stage)
        {
            if (m_thisBattleSection != null)
            {
                return m_thisBattleSection.areaID.areaName + " " + m_thisBattleSection.sectionName;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.PVP || m_BattleType == eBattleType.WuDouPVP)
        {
            if (m_thisPVPData != null)
            {
                return m_thisPVPData.scenesName2;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.Global_Attack || m_BattleType == eBattleType.Global_Defense)
        {
            if (m_thisWorldBossData != null)
            {
                return m_thisWorldBossData.bossDesc2;
            }
            return string.Empty;
        }
        else if (m_BattleType == eBattleType.Experiment)
        {
            // For Experiment, the name goes through ExperimentModule in steps: section ID to
            // all-section data, to lineup, to lineup type name. It stays empty when the lineup or
            // its type is null.
            string name = string.Empty;
            if (m_thisExperimentData != null)
            {
                ExperimentAllSectionData allsectionData = Singleton<ExperimentModule>.Ins.GetOneExperimentAllSectionData(m_thisExperimentData.experimentSectionID);
                ExperimentLineupData lineupData = Singleton<ExperimentModule>.Ins.GetExperimentLineupData(allsectionData.ExPerimentLineUpID);
                if (lineupData != null)
                {
					if(lineupData.lineupType != null)
						name = lineupData.lineupType.enemyLineupTypeName;
                }
            }
            return name;
        }
        else if (m_BattleType == eBattleType.YiMoBattle)
        {
            if (m_thisYimoPartData != null)
            {
                return m_thisYimoPartData.battleOpenDesc_2;
            }
            return string.Empty;
        } else if (m_BattleType == eBattleType.NewCoBattle)
        {
            if (m_thisCobattleBossData != null)
            {
                return m_thisCobattleBossData.bossbaDesc2;
            }
            return string.Empty;
        }

        return string.Empty;
    }
	

    /// <summary>
    /// Only Stage, PVP/WuDouPVP and Experiment carry a camera column. World boss, YiMo and
    /// co-battle fall through to the empty string.
    /// </summary>
    public string GetCameraSetting()
    {
        string thiscamera = string.Empty;
        if (m_BattleType == eBattleType.Stage)
        {
            if (m_thisBattleSection != null)
            {
                return m_thisBattleSection.camera;
            }
        }
        else if (m_BattleType == eBattleType.PVP || m_BattleType == eBattleType.WuDouPVP)
        {
            if (m_thisPVPData != null)
            {
                return m_thisPVPData.camera;
            }
        }
        else if (m_BattleType == eBattleType.Experiment)
        {
            if (m_thisExperimentData != null)
            {
                return m_thisExperimentData.camera;
            }
        }

        return thiscamera;
    }

    /// <summary>
    /// Returns 0 when no stage section row is set.
    /// </summary>
    public int GetSectionID()
    {
        if (m_thisBattleSection != null)
            return m_thisBattleSection.sectionID;
        return 0;
    }

    /// <summary>
    /// Switches from the view scene to the battle scene.
    /// </summary>
    public void SetStartBattle()
    {
        if (mViewScene != null)
            mViewScene.SetActive(false);
        if (mBattleScene != null)
            mBattleScene.SetActive(true);
    }


}

/*
 * Loads scenes additively on demand and caches each scene's root objects by name, so a repeat
 * request reactivates the cached root instead of loading the scene again. LoadLevel stores the
 * caller's callback in one shared field. For bundle scenes it first waits for AssetCreatorModule,
 * then LoadLevelExcute picks a coroutine: the new-scene path or the cached path. Both paths make
 * the scene active and pass its root object to that callback. DeleteSceneObj destroys the recorded
 * roots, merges the scene into Login and drops its cache entry. The isDelete helpers compare map
 * asset strings so callers can keep a scene that the next screen reuses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneModule : DataModuleBase
{
    /// <summary>
    /// Login is loaded before this module runs; it is pre-registered in the cache, and
    /// LoadLevelExcute refuses to load it.
    /// </summary>
    public const string const_FirstSceneName = "Login";
    /// <summary>
    /// Holds only the latest LoadLevel callback, so a second LoadLevel call before a load finishes
    /// replaces the callback that the running coroutine will call.
    /// </summary>
    Action<GameObject> m_CallBack = null;
    /// <summary>
    /// SceneManager.sceneCount recorded just before an additive load; the new-scene coroutine waits
    /// until the live count differs from it.
    /// </summary>
    int m_CurrentSceneCount = 0;
    /// <summary>
    /// Key presence means the scene is loaded and decides between the new-load and the cached path.
    /// </summary>
    Dictionary<string, SceneInfo> m_CurrentAllScenes = new Dictionary<string, SceneInfo>();

    public SceneModule()
    {

    }

    #region - Init -
    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    void Awake()
    {
        // Registers Login with an empty object list, so ContainsKey is true for it from the start.
        m_CurrentAllScenes.Add(const_FirstSceneName, new SceneInfo());
    }
    #endregion

    #region - Load Level -
    void LoadLevelExcute(string iSceneName)
    {
        if (iSceneName == const_FirstSceneName)
        {
            Debug.LogError("不需要過場(Load Level) 到第一個場景：" + const_FirstSceneName);
            return;
        }

        // For example, the first request for a scene finds no key and loads it; a later request
        // finds the key and reuses the cached root.
        if (m_CurrentAllScenes.ContainsKey(iSceneName) == false)//New Scene
        {
            Debug.Log("Load Scene (New)：" + iSceneName);
            StartCoroutine(LoadNewSceneCoroutine(iSceneName));
        }
        else//Use Cache Scene
        {
            Debug.Log("Load Scene (cache)：" + iSceneName);
            StartCoroutine(SetActive_AndDoCallBack(iSceneName));
        }
    }

    IEnumerator LoadNewSceneCoroutine(string iSceneName)
    {
        m_CurrentSceneCount = SceneManager.sceneCount;
        // An additive LoadScene does not finish in the same frame, so the loop below polls each
        // frame until the count changes, for example from 1 to 2.
        SceneManager.LoadScene(iSceneName, LoadSceneMode.Additive);

        while (SceneManager.sceneCount == m_CurrentSceneCount)
            yield return null;

        yield return null;

        GameObject _returnGO = null;
        Scene _currentScene = new Scene();

        // The cache entry is created only after the new scene has shown up in SceneManager.
        m_CurrentAllScenes.Add(iSceneName, new SceneInfo());
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            _currentScene = SceneManager.GetSceneAt(i);
            if (_currentScene.name == iSceneName)
            {
                var rootObjects = _currentScene.GetRootGameObjects();
                // Every root is recorded, so DeleteSceneObj can later destroy them all.
                m_CurrentAllScenes[iSceneName].containtObjects.AddRange(rootObjects);
                if (rootObjects.Length > 1)
                {
                    Debug.LogError("場景：" + iSceneName + "內 不可以有多個gameobject");
                }

                // The callback target is the root whose name equals the scene's name; a scene is
                // expected to hold exactly that one root.
                _returnGO = null;
                for (int j = 0; j < rootObjects.Length; j++)
                {
                    if (rootObjects[j].name == _currentScene.name)
                    {
                        _returnGO = rootObjects[j];
                        break;
                    }
                }

                if (_returnGO == null)
                {
                    Debug.LogError("場景：" + iSceneName + "內 gameobject必須與場景同名");
                }
            }
        }

        SceneManager.SetActiveScene(_currentScene);
        yield return null;

        // DontDestroyRoot and Utility.ShaderMissing_ReInsert are applied to the root before the
        // callback gets it; with no callback, neither step runs.
        if (m_CallBack != null)
        {
            if (_returnGO == null)
            {
                Debug.LogError("AssetBundle Level null : " + iSceneName);
            }
            _returnGO.AddComponent<DontDestroyRoot>();
            Utility.ShaderMissing_ReInsert(_returnGO);
            m_CallBack(_returnGO);
        }
    }

    IEnumerator SetActive_AndDoCallBack(string iSceneName)
    {
        yield return null;
        // Reactivates the first root recorded at load time and hands that same object to the
        // callback.
        m_CurrentAllScenes[iSceneName].containtObjects[0].SetActive(true);
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(iSceneName));

        if (m_CallBack != null)
        {
            m_CallBack(m_CurrentAllScenes[iSceneName].containtObjects[0]);
        }

    }

    /// <summary>
    /// If no scene named Login is loaded, the default Scene from new Scene() is returned.
    /// </summary>
    Scene GetLoginSceneObj()
    {
        Scene _login = new Scene();
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene _scene = SceneManager.GetSceneAt(i);
            if (_scene.name == const_FirstSceneName)
            {
                _login = _scene;
            }
        }

        return _login;
    }
    #endregion

    #region - HomeToBattle -
    public enum eBattleSectionType
    {
        Stage,
        Experiment,
    }

    string GetFightSceneAssetString(int iSectionID)
    {
        // Daily and Activity difficulties read the map asset from SpecialSectionData; every other
        // difficulty reads StageSectionData, both looked up by section ID.
        if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily ||
            Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
        {
            SpecialSectionData _Data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(ExcelEnum.SpecialSectionData.sectionID, iSectionID);
            return _Data.mapAssetID;
        }
        else
        {
            StageSectionData _Data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(ExcelEnum.StageSectionData.sectionID, iSectionID);
            return _Data.mapAssetID;
        }
    }

    string GetExperimentFightSceneAssetString(int iSectionID)
    {
        ExperimentSectionData _Data = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentSectionData>(ExcelEnum.ExperimentSectionData.experimentSectionID, iSectionID);
        return _Data.mapAssetID;
    }

    /// <summary>
    /// Returns false when the fight map equals the home asset, so the caller can keep the home
    /// scene. For example, a Stage section whose mapAssetID equals iHomeAssetString gives false.
    /// Experiment sections use ExperimentSectionData instead.
    /// </summary>
    public bool isDeleteHomeSceneAsset_HomeToBattle(eBattleSectionType iBattleSectionType, int iSectionID, string iHomeAssetString)
    {
        if (iBattleSectionType == eBattleSectionType.Stage)
        {
            if (GetFightSceneAssetString(iSectionID) == iHomeAssetString)
                return false;
            return true;
        }
        else
        {
            if (GetExperimentFightSceneAssetString(iSectionID) == iHomeAssetString)
                return false;
            return true;
        }
    }

    public void DeleteSceneObj(string iSceneName)
    {
        // Unknown names are ignored.
        if (m_CurrentAllScenes.ContainsKey(iSceneName) == false)
            return;

        foreach (var item in m_CurrentAllScenes[iSceneName].containtObjects)
        {
            if (item != null) Destroy(item);
        }

        Scene login = GetLoginSceneObj();
        for (int i = 0; i < SceneManager.sceneCount; i++)
        {
            Scene _scene = SceneManager.GetSceneAt(i);
            if (_scene.name == iSceneName)
            {
                // MergeScenes moves whatever is left of the scene into Login and unloads the
                // source scene. After the entry is removed, the next load of this name takes the
                // new-scene path.
                SceneManager.MergeScenes(_scene, login);
            }
        }
        m_CurrentAllScenes.Remove(iSceneName);
    }

    #endregion

    #region - DrawCard -
    public void LoadLevel_DrawCard(string iSceneName, Action<GameObject> iCallBack = null)
    {
        LoadLevel(iSceneName, iCallBack);
    }
    #endregion

    #region - LoadLevel -
    //LoadLevel 拆分出來以便另外呼叫 BGM
    public void LoadLevel(string iSceneName, Action<GameObject> iCallBack)
    {
        // Stored before any loading starts, so the coroutines launched below read this call's
        // callback.
        m_CallBack = iCallBack;

        // Bundle scenes run LoadLevelExcute only from the AssetCreatorModule load callback; local
        // scenes run it immediately.
        if (Singleton<AssetRowModule>.Ins.isAssetBundleScene(iSceneName) == true)
        {
            //user bundle scene
            Singleton<AssetCreatorModule>.Ins.Load(iSceneName, (UnityEngine.Object obj) => { LoadLevelExcute(iSceneName); }, false);
        }
        else
        {
            //local scene
            LoadLevelExcute(iSceneName);
        }
    }

    public void LoadLevel_AndPlayBGM(MapData iMapData, Action<GameObject> iCallBack)
    {
        LoadLevel(iMapData.mapAssetID, (iObj) =>
        {
            // A bgm of null or "-1" means no music; otherwise the BGM starts before the caller's
            // callback runs.
            if (iMapData.bgm != null && iMapData.bgm != "-1")
            {
                Singleton<SoundModule>.Ins.PlayBGM(iMapData.bgm);
            }

            iCallBack(iObj);
        });
    }

    public void ChangeLighttingSettings(string iSceneName)
    {
        if (!m_CurrentAllScenes.ContainsKey(iSceneName))
        {
            Debug.LogError("ChangeLighttingSettings，場景不存在：" + iSceneName);
            return;
        }
        // Making the scene active switches Unity to that scene's lighting settings.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(iSceneName));
    }    
    #endregion

    #region - RearStoryToHome -
    public bool isDeleteRearStorySceneAsset_RearStoryToHome(string iRearStoryAssetString)
    {
        // The section comes from UIPreferecneModule.StageToFight_SectionID; false means its fight
        // map is the same asset and can be reused.
        int _SectionID = Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID;
        if (GetFightSceneAssetString(_SectionID) == iRearStoryAssetString)
        {
            return false;
        }
        else
        {
            return true;
        }
    }
    #endregion

    #region - FontStoryToFight -
    public bool isDeleteFontStorySceneAsset_FontStoryToFight(string iFontStoryAssetString)
    {
        // Same test as the RearStory check, applied to the asset named iFontStoryAssetString.
        int _SectionID = Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID;
        if (GetFightSceneAssetString(_SectionID) == iFontStoryAssetString)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    #endregion

    #region - SingleStoryToHome -
    //SingleStory進入Home時，如果Scene跟Home的Scene是相同的話，建議不要砍掉，還省的再重讀
    public bool isDeleteSingleStorySceneAsset_SingleStoryToHome(string iSingleStoryAssetString)
    {
        if (GetHomeSceneAssetString() == iSingleStoryAssetString)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    string GetHomeSceneAssetString()
    {
        // Stays empty when no home background scene is set, so any non-empty asset string compares
        // unequal and gives true.
        string _Name = string.Empty;
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
        {
            _Name = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name;
        }
        return _Name;
    }
    #endregion


    #region - SubClass -
    /// <summary>
    /// One record per cached scene: its root objects captured at load, with index 0 reused by the
    /// cached path.
    /// </summary>
    class SceneInfo
    {
        public List<GameObject> containtObjects = new List<GameObject>();
    }
    #endregion
}

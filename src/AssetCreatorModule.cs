/*
 * Resolves asset IDs to loaded Unity objects, and reads settings text from disk with a fallback to
 * Resources. Each ID load first asks AssetRowModule whether the ID lives in an AssetBundle or
 * under Resources. For a bundle, it opens the manifest bundle, then the dependencies, then the
 * target bundle from disk; otherwise it calls Resources.Load. The coroutine paths check
 * AssetCacheModule and wait a delay first, while the battle methods load synchronously and
 * PreLoadForBattle feeds them in batches across frames. Opened bundles stay in m_bundleCollection,
 * shared by all bundle loads until UnLoad_Bundle releases them.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 【MonoBehaviour資料模組】角色模型Asset生成模組
/// 
/// 依據資源存放的來源不同，有不用的Asset生成規則,(＊:內部以讀取
/// 的話副檔名有可能不一樣*
/// 1.150710目前：爭對Service不規則性，supplement安排的表格欄位做的設計
/// 原則上，Service要 Resources底下的Directory出儲存的規則要很明確的ID
/// 命名規則，再照設計的資料表欄位，做出Load的行為(命名規則`reosurces底下
/// 要他們自行加入 Resources.Load的使用範圍*
/// 2.若Service要Asset讀取的工具不是 Resources.Load，則要先行知會，看能
/// 不能配合做修改
/// 
/// *補充來源 - Service (2015/09/01
/// 1. UI資源使用AssetBundle，用AssetBundle的功能來讀取
/// 2. UI及Spine都會配合Service設計的規則，透過IO路徑讀取資源
/// 3. 就我前端這邊的角度來看，UI的 sprites資源，文件是允許不要掛
/// 在 UI底下，原設計是用一個AssetError的check，故UI相關的 Loader
/// 都要轉移到 UILoader 才不會被check到~
/// </summary>
public sealed class AssetCreatorModule : DataModuleBase
{
    /// <summary>
    /// The new modifier hides an inherited Ins, so callers reaching the module through this type
    /// get the singleton of this class.
    /// </summary>
    public static new AssetCreatorModule Ins => Singleton<AssetCreatorModule>.Ins;
    /// <summary>
    /// Holds open AssetBundles keyed by bundle name, by dependency path, or by the fixed key
    /// "AssetBundleManifest". The Hashtable indexer returns null for a missing key, and the
    /// lookup-or-open methods rely on that; UnLoad_Bundle replaces the whole table.
    /// </summary>
    private Hashtable m_bundleCollection = new Hashtable();

    private const int const_sizeLimit = 5;


    /// <summary>
    /// Reports initialization as finished as soon as Unity starts this component, since nothing
    /// else is prepared here.
    /// </summary>
    private void Start()
    {
        if (null != InitComplete_OutCallBack)
            InitComplete_OutCallBack();
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    #region TextAsset
    /// <summary>
    /// Returns the decrypted text when the file exists under the settings root on disk. Otherwise
    /// it returns the plain text of the same-named TextAsset from Resources, or an empty string if
    /// neither exists.
    /// </summary>
    public string LoadSettingsTextFile(string iTextFileName_WithFileExtension)
    {
        var _location = Utility.TeldatiaBundle.SettingsTextFile_RootFullPath + "/" + iTextFileName_WithFileExtension;

        if (File.Exists(_location))
        {
            var _textContent = Utility.Text.DecryptString(File.ReadAllText(_location));
            return _textContent;
        }
        else
        {
            // Text from Resources is returned as stored, without the decryption applied to the
            // disk file.
            return LoadResoucesSettingsText(iTextFileName_WithFileExtension);
        }
    }

    string LoadResoucesSettingsText(string iTextFileName_WithFileExtension)
    {
        // Resources.Load paths take no extension, so "Foo.txt" becomes "Foo" before being joined
        // to the settings source folder.
        var _fileNameWithoutExtension = Path.GetFileNameWithoutExtension(iTextFileName_WithFileExtension);
        var _path = string.Format("{0}/{1}", Utility.TeldatiaBundle.AssetBundle_SettingsSourceRoot_FolderName, _fileNameWithoutExtension);
        var _textAsset = Resources.Load(_path) as TextAsset;
        if (_textAsset == null)
        {
            Debug.LogErrorFormat("Settings檔案{0}不存在", _fileNameWithoutExtension);
            // A missing asset yields an empty string rather than null, so callers cannot tell it
            // apart from an empty file.
            return string.Empty;
        }

        return _textAsset.text;
    }


    /// <summary>
    /// The result is null when the loaded object is not a TextAsset. The null-callback flag is
    /// false, so an ID with no known source never reaches iCompleteCallback.
    /// </summary>
    public void LoadTextAsset(string iAssetID, Action<TextAsset> iCompleteCallback)
    {
        Load(
            iAssetID
            , (UnityEngine.Object iObj) =>
            {
                iCompleteCallback(iObj as TextAsset);
            }
            , false
            );
    }
    #endregion

    #region Prefab Create

    /// <summary>
    /// Adapts a GameObject-only callback to the overload that also reports the asset ID.
    /// </summary>
    public void LoadAndCreatePrefab(string iAssetID, Action<GameObject> iCompleteCallback, bool iIsNullObjExcuteCallBack = false)
    {
        Action<string, GameObject> iDelegate = (string iStr, GameObject iObj) =>
        {
            iCompleteCallback(iObj);
        };
        LoadAndCreatePrefab(iAssetID, iDelegate, iIsNullObjExcuteCallBack);
    }

    public void LoadAndCreatePrefab(
        string iAssetID
        , Action<string, GameObject> iCompleteCallback
        , bool iIsNullObjExcuteCallBack = false
        )
    {
        // Hands the caller a fresh clone, never the loaded asset itself, so each call yields a
        // separate object. A loaded asset that is not a GameObject becomes null through the as
        // cast. A failed load still reaches the callback with null; iIsNullObjExcuteCallBack
        // decides this only for IDs with no known source.
        Load(
            iAssetID
            , (UnityEngine.Object iObj) =>
            {
                //@ AssetBundle讀進來的時候是Asset，必須要先執行Instance轉化成GameObject才可以被使用
                if (iObj == null)
                {
                    iCompleteCallback(iAssetID, null);
                    return;
                }
                iCompleteCallback(iAssetID, (UnityEngine.Object.Instantiate(iObj)) as GameObject);
            }
            , iIsNullObjExcuteCallBack
            );
    }

    #endregion

    #region Load

    /// <summary>
    /// Unlike Load, this uses no delay before loading, and an ID with no known source never calls
    /// back.
    /// </summary>
    public void LoadSound(string iAssetID, Action<UnityEngine.Object> iCompleteCallBack)
    {
        Action<string, UnityEngine.Object> iDelegate =
            (string iStr, UnityEngine.Object iObj) =>
            {
                iCompleteCallBack(iObj);
            };

        Load_interal_core(iAssetID, iDelegate);
    }

    /// <summary>
    /// Waits TeldatiaDefineStatic.delaySecLoadAsset seconds before loading, unless AssetCacheModule
    /// already holds the object.
    /// </summary>
    public void Load(string iAssetID, Action<UnityEngine.Object> iCompleteCallBack, bool iIsNullObjExcuteCallBack = false)
    {
        Action<string, UnityEngine.Object> iDelegate =
            (string iStr, UnityEngine.Object iObj) =>
            {
                iCompleteCallBack(iObj);
            };

        Load_interal_core(iAssetID, iDelegate, iIsNullObjExcuteCallBack, TeldatiaDefineStatic.delaySecLoadAsset);
    }

    /// <summary>
    /// Passes the asset ID along with the object, so one callback can serve several IDs.
    /// </summary>
    public void Load(string iAssetID, Action<string, UnityEngine.Object> iCompleteCallBack, bool iIsNullObjExcuteCallBack = false)
    {
        Load_interal_core(iAssetID, iCompleteCallBack, iIsNullObjExcuteCallBack, TeldatiaDefineStatic.delaySecLoadAsset);
    }

    /// <summary>
    /// (150827目前的Asset製作規範，在Resource的Directory和AssetBundle底下會各打包一份
    /// 所以先以iAssetType去指示讀取的位置，需要注意的是UI目前只能AssetBundle讀，因為一些spineSkeletonData在playrunning時的Resource讀取，會出問題
    /// 底下Check是否有此資源，被認為是Error的資源，會以指定GameResource的方式去讀，讀取的是ErrorAsset)
    /// 
    /// iIsNullObjExcuteCallBack - 找不到此資源時，是否仍要執行CallBack，讓呼叫端知道有沒有Load到
    /// </summary>
    private void Load_interal_core(
        string iAssetID
        , Action<string, UnityEngine.Object> iCompleteCallBack
        , bool iIsNullObjExcuteCallBack = false
        , float iDelaySec = 0.0f
        )
    {
        AssetRowModule.eAssetType _ResultAssetType = AssetRowModule.eAssetType.None;
        // The lookup sets the source type; None, or any type not matched below, falls to the
        // default branch as an unknown asset.
        string _DirectoryPath = Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(iAssetID, out _ResultAssetType, false); //裡面已經先塞空字串了

        // Before the caller sees a GameObject, both wrappers check it for missing scripts and
        // translate its text to the current language when LanguageModule exists. Only this bundle
        // wrapper also reinserts missing shaders.
        Action<UnityEngine.Object> _CallBack = (UnityEngine.Object iObj) =>
        {
            if (iObj is UnityEngine.GameObject)
            {
                RPSUtility.UI.Check_MissingScript(iObj as UnityEngine.GameObject);
                Utility.ShaderMissing_ReInsert(iObj as UnityEngine.GameObject);

                if (Singleton<LanguageModule>.isSingletonExist())
                {
                    RPSUtility.UI.TextTranslate(iObj as UnityEngine.GameObject,
                        LanguageModule.CurrentLanguageDictionaryHash);
                }
            }

            iCompleteCallBack(iAssetID, iObj);
        };

        // Resources results skip the shader reinsertion that the bundle wrapper performs.
        Action<UnityEngine.Object> _CallBack_ResourceDirecrory = (UnityEngine.Object iObj) =>
        {
            if (iObj is UnityEngine.GameObject)
            {
                RPSUtility.UI.Check_MissingScript(iObj as UnityEngine.GameObject);

                if (Singleton<LanguageModule>.isSingletonExist())
                {
                    RPSUtility.UI.TextTranslate(iObj as UnityEngine.GameObject,
                        LanguageModule.CurrentLanguageDictionaryHash);
                }
            }

            iCompleteCallBack(iAssetID, iObj);
        };

        switch (_ResultAssetType)
        {
            case AssetRowModule.eAssetType.AssetBundle:
                StartCoroutine(DelayUnityObjCallBack_AssetBundle_StartCoroutine(_DirectoryPath, iAssetID, _CallBack, iDelaySec));
                break;
            case AssetRowModule.eAssetType.ResourcesLoad:
                StartCoroutine(DelayUnityObjCallBack_ResourcesLoad_StartCoroutine(_DirectoryPath, iAssetID, _CallBack_ResourceDirecrory, iDelaySec));
                break;
            // Unknown IDs log an error and call back with null only when the caller asked for it;
            // otherwise the callback never runs.
            default:
                Debug.LogError("資源不存在：" + iAssetID);
                if (iIsNullObjExcuteCallBack)
                    iCompleteCallBack(iAssetID, null);
                break;
        }
    }

    /// <summary>
    /// The wait ends only when the load callback runs. Load is called with the null-callback
    /// flag, so an ID with no source still ends the wait with a null result.
    /// </summary>
    private IEnumerator LoadRoutine(string iAssetID, Action<UnityEngine.Object> iCompleteCallBack)
    {
        bool _isLoadEnd = false;

        Load(iAssetID
            , (UnityEngine.Object iObj) =>
            {
                iCompleteCallBack(iObj);
                _isLoadEnd = true;
            }
            , true
            );

        // Polls once per frame until the load callback has run, which may be several frames later
        // because of the load delay.
        while (_isLoadEnd == false)
            yield return null;
    }

    /// <summary>
    /// Starts one LoadRoutine per ID at once and finishes when the result count equals the ID
    /// count. Results are appended as each load completes, so their order need not match iAssetIDs,
    /// and duplicate IDs each add an entry. An empty array calls back on the first step without
    /// waiting a frame.
    /// </summary>
    public IEnumerator LoadManyRoutine(string[] iAssetIDs, Action<List<UnityEngine.Object>> iCompleteCallBack)
    {
        List<UnityEngine.Object> _unityEngineObjectList = new List<UnityEngine.Object>();
        foreach (string _ID in iAssetIDs)
        {
            StartCoroutine(LoadRoutine(_ID, (iObj) => { _unityEngineObjectList.Add(iObj); }));
        }

        while (iAssetIDs.Length != _unityEngineObjectList.Count)
            yield return null;

        iCompleteCallBack(_unityEngineObjectList);
    }

    #region  Load Pre Load For Battle Only , Create Life time by battle
    /// <summary>
    /// The batch loader works on iAssetIDs itself, so the caller's list is emptied as batches
    /// finish.
    /// </summary>
    public void PreLoadForBattle(List<string> iAssetIDs, Action iCompleteCallback)
    {
        List<string> _oldAssetIDs = new List<string>();

        foreach (string _ID in iAssetIDs)
        {
            if (!_oldAssetIDs.Contains(_ID))
                _oldAssetIDs.Add(_ID);
        }

        StartCoroutine(PreLoadForBattleByStep(iAssetIDs, iCompleteCallback));
    }

    /// <summary>
    /// Loads up to 35 IDs per batch, at most one batch per frame. Each batch goes through
    /// LoadForBattle on a copy that finishes synchronously, so its callback trims the front of
    /// iAssetIDs and reopens the gate before the next frame. Example: 80 IDs load as 35, 35 and 10
    /// over three frames.
    /// </summary>
    private IEnumerator PreLoadForBattleByStep(List<string> iAssetIDs, Action iCallBack)
    {
        bool _IsLoadFinish = true;
        int _batchNum = 35;
        while (iAssetIDs.Count > 0)
        {
            // Yields before each batch, so even the first batch waits one frame.
            yield return null;

            if (_IsLoadFinish == false)
                continue;

            if (iAssetIDs.Count > 0)
            {
                List<string> _DataUIDList = new List<string>();
                // Takes the first 35 IDs, or all that remain when fewer are left.
                for (int i = 0; i < _batchNum; i++)
                {
                    if (i < iAssetIDs.Count)
                    {
                        _DataUIDList.Add(iAssetIDs[i]);
                    }
                    else
                        break;
                }
                // Closes the gate until the batch callback reopens it.
                _IsLoadFinish = false;

                LoadForBattle(_DataUIDList, (List<UnityEngine.Object> _Obj) =>
                {
                    if (_Obj == null)
                    {
                        // A null result list clears the remaining IDs, which ends the loop and
                        // still runs iCallBack.
                        iAssetIDs.Clear();
                    }

                    if (iAssetIDs.Count > 0 && _Obj != null)
                    {
                        // Removes as many IDs as results came back. LoadForBattle adds one entry
                        // per ID, null included, so this equals the batch size.
                        iAssetIDs.RemoveRange(0, _Obj.Count);
                        _IsLoadFinish = true;
                    }
                }
                );
            }

        }

        if (null != iCallBack)
            iCallBack();

        StopCoroutine("PreLoadForBattleByStep");
    }

    /// <summary>
    /// Loads one ID at once, with no delay and no read from AssetCacheModule. It returns the object
    /// and also passes it to the optional callback. An unknown ID logs an error, calls back with
    /// null and returns null.
    /// </summary>
    public UnityEngine.Object LoadForBattle(string iAssetID, Action<UnityEngine.Object> iCallBack = null)
    {
        AssetRowModule.eAssetType _ResultAssetType = AssetRowModule.eAssetType.None;
        string _DirectoryPath = Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(iAssetID, out _ResultAssetType, false); //裡面已經先塞空字串了

        Action<UnityEngine.Object> _CallBack = iCallBack;

        switch (_ResultAssetType)
        {
            case AssetRowModule.eAssetType.AssetBundle:
                // The wrapper lambda is never null, so the bundle loader does its work even when
                // iCallBack is null.
                return DelayUnityObjCallBack_AssetBundle(_DirectoryPath, iAssetID, iObj =>
                {
                    if (_CallBack != null)
                        _CallBack(iObj);
                }
                );
            case AssetRowModule.eAssetType.ResourcesLoad:
                return DelayUnityObjCallBack_ResourcesLoad(_DirectoryPath, iAssetID, iObj =>
                {
                    if (_CallBack != null)
                        _CallBack(iObj);
                }
                );
            default:
                Debug.LogError("資源不存在：" + iAssetID);
                if (_CallBack != null)
                    _CallBack(null);
                return null;
        }
    }

    /// <summary>
    /// A null list calls back with null, which PreLoadForBattleByStep treats as the signal to stop.
    /// </summary>
    public void LoadForBattle(List<string> iAssetIDList, Action<List<UnityEngine.Object>> iCallBack = null)
    {
        if (iAssetIDList == null)
        {
            if (iCallBack != null)
                iCallBack(null);
            return;
        }
        LoadForBattle(iAssetIDList, new List<UnityEngine.Object>(), iCallBack);
    }

    /// <summary>
    /// (Maybe future. the load order change to the second Resource dictionary,because the load asset some time also including AssetBundle. AssetBundle load process need Resource besure
    /// </summary>
    public void LoadForBattle(List<string> iAssetIDList, List<UnityEngine.Object> iObjs, Action<List<UnityEngine.Object>> iCallBack = null)
    {
        // Loads the first ID, appends its result, removes it from iAssetIDList and recurses on the
        // rest, so the caller's list is consumed. iObjs gets exactly one entry per ID, in input
        // order. Both loaders call back synchronously, so the whole list loads within this call,
        // and the recursion depth grows with the list length.
        if (iAssetIDList.Count == 0)
        {
            if (iCallBack != null)
                iCallBack(iObjs);
            return;
        }

        string _ID = string.Empty;

        _ID = iAssetIDList[0];

        AssetRowModule.eAssetType _ResultAssetType = AssetRowModule.eAssetType.None;

        string _DirectoryPath = Singleton<AssetRowModule>.Ins.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName(_ID, out _ResultAssetType, false); //裡面已經先塞空字串了
        switch (_ResultAssetType)
        {
            case AssetRowModule.eAssetType.AssetBundle:
                DelayUnityObjCallBack_AssetBundle(_DirectoryPath, _ID, (UnityEngine.Object iObj) =>
                {
                    iObjs.Add(iObj);

                    if (iAssetIDList != null && iAssetIDList.Count > 0)
                        iAssetIDList.RemoveAt(0);

                    LoadForBattle(iAssetIDList, iObjs, iCallBack);
                }
                );

                break;
            case AssetRowModule.eAssetType.ResourcesLoad:
                DelayUnityObjCallBack_ResourcesLoad(_DirectoryPath, _ID, (UnityEngine.Object iObj) =>
                {
                    iObjs.Add(iObj);

                    if (iAssetIDList != null && iAssetIDList.Count > 0)
                        iAssetIDList.RemoveAt(0);

                    LoadForBattle(iAssetIDList, iObjs, iCallBack);
                }
                );
                break;
            default:
                Debug.LogError("資源不存在：" + _ID);
                // A null placeholder keeps iObjs aligned with the input order when an ID has no
                // known source.
                iObjs.Add(null);
                if (iAssetIDList != null && iAssetIDList.Count > 0)
                    iAssetIDList.RemoveAt(0);
                LoadForBattle(iAssetIDList, iObjs, iCallBack);
                break;
        }
    }

    #endregion

    #region DelayUnityObjCallBack_AssetBundle
    /// <summary>
    ///  之前的意思 AssetService 並不單純是AssetBundle的存在，尚須配合一些Spine或特殊Asset 們放置規範，
    ///  其中利用 AssetBundle讀取，就是以IO的方式讀取，而因為Service會打 Resources.Load路徑下的資源一份[不
    ///  知效果，讀取的方式和原本一樣回傳 Object，再Instantiate回傳GameObject)，所以大部分的資源應該都
    ///  可以Resource.Load讀取。
    /// 
    /// 到底有哪些Asset是golbal Resource ，沒有被包進 Directory裡被AssetBundle讀取呢(簡而言之lobby場景、
    /// UI的資源是需要用AssetBundle讀取的
    /// ex.1_lobby,2_main,3_login,5_main
    /// 
    /// 配合Service要求的Asset Prefab規範、SupplementMasterModule資料模組，詳細操作文件，放置於 GameSourceDocument/操作
    /// 
    /// 1. Attention AssetBundle的屬性第三個可選項 - LZ4是 Unity 5# only的功能 ref:
    /// http://docs.unity3d.com/Manual/ScriptingAPIChange5x.html
    /// 2.150403 目前UI內的讀取資訊會是全測下來的都是AssetBundle讀出來的
    /// </summary>
    private IEnumerator DelayUnityObjCallBack_AssetBundle_StartCoroutine(
        string iUnityResourceDirectoryPath
        , string iAssetID
        , Action<UnityEngine.Object> iCompleteCallback
        , float iDelaySec
        )
    {
        // Cache keys are lower-case. A cache hit calls back at once, without the delay and without
        // opening any bundle.
        UnityEngine.Object _cacheObj = null;
        if (Singleton<AssetCacheModule>.isSingletonExist())
        {
            _cacheObj = Singleton<AssetCacheModule>.Ins.GetFromCache(iAssetID.ToLower());
        }

        if (_cacheObj != null)
        {
            iCompleteCallback(_cacheObj);
            yield break;
        }

        yield return new WaitForSeconds(iDelaySec);

        DelayUnityObjCallBack_AssetBundle(iUnityResourceDirectoryPath
            , iAssetID
            , iCompleteCallback
            );
    }

    /// <summary>
    /// Unloads every open bundle except UI sprite, language texture and font bundles, which are
    /// kept unless iIsForcedUnLoad is true. The same flag is passed to Unload, so a forced call
    /// also destroys objects already loaded from those bundles. The manifest bundle is released too
    /// and is reopened on the next bundle load.
    /// </summary>
    public void UnLoad_Bundle(string ss = "", bool iIsForcedUnLoad = false)
    {
        // Kept entries are gathered here and the table is rebuilt afterwards, because a Hashtable
        // cannot change while it is being enumerated.
        Hashtable collector = new Hashtable();
        foreach (DictionaryEntry e in m_bundleCollection)
        {
            if ((e.Key.ToString().ToLower().Contains("texture/uisprites") ||
                e.Key.ToString().ToLower().Contains("texture/language") ||
                e.Key.ToString().ToLower().Contains("fonts_auerasset")))
            {
                if (!iIsForcedUnLoad)
                {
                    collector.Add(e.Key, e.Value);
                    continue;
                }
            }

            if (m_bundleCollection[e.Key] != null)
                (m_bundleCollection[e.Key] as AssetBundle).Unload(iIsForcedUnLoad);
        }

        m_bundleCollection = new Hashtable();
        foreach (DictionaryEntry e in collector)
        {
            m_bundleCollection.Add(e.Key, e.Value);
        }

        // Frees assets no longer referenced once the bundles are gone, then asks BannerModule to
        // drop its cache if that module exists.
        Resources.UnloadUnusedAssets();

        if (Singleton<BannerModule>.isSingletonExist())
            Singleton<BannerModule>.Ins.ClearCache_ByList();
    }

    /// <returns>(禁止使用修要是讓呼叫者知道舊的寫法，因為有些Asset是Resource，但也有些根本不是，建議整個Migration成別支function</returns>
    private UnityEngine.Object DelayUnityObjCallBack_AssetBundle(
        string iUnityResourceDirectoryPath
        , string iAssetID
        , Action<UnityEngine.Object> iCompleteCallback
        )
    {
        // Does nothing and returns null when iCompleteCallback is null. Otherwise it opens the
        // dependencies before the target bundle, loads the lower-cased ID as a GameObject with a
        // fallback to any Object type, and passes the result, possibly null, to the callback
        // synchronously.
        string _bundleDirPath = iUnityResourceDirectoryPath;
        iAssetID = iAssetID.ToLower();

        UnityEngine.Object _completeObj = null;


        if (null != iCompleteCallback)
        {
            // The manifest bundle is opened only once, but the manifest asset is read from it on
            // every call to find this bundle's dependencies.
            AssetBundleManifest _Manifest = (AssetBundleManifest)GetManifestBundle()
                .LoadAsset("AssetBundleManifest");

            LoadAllAllDependenciesAB(iAssetID
                , _bundleDirPath
                , _Manifest
                );

            // A bundle file that fails to open gives null, and the callback receives null.
            var _bundle = GetTargetBundle(_bundleDirPath);
            if (_bundle == null)
            {
                iCompleteCallback(null);
                return null;
            }

            if (_bundle.isStreamedSceneAssetBundle) // 150827開始，場景無法用iAssetID讀取物件，必須指定型態是null凹掉，但也會噴：
            //AssetBundle.LoadAsset(GameObject) is a meaningless method for StreamedScene bundles. 
            {
                iCompleteCallback(null);
                return null;
            }
            _completeObj = _bundle.LoadAsset<GameObject>(iAssetID); //asset
            if (_completeObj == null)
                _completeObj = _bundle.LoadAsset<UnityEngine.Object>(iAssetID);

            // Stores the object in AssetCacheModule only if its ID is on the cache list and not
            // already cached.
            Check_ObjectSetToAssetCacheModule(iAssetID.ToLower(), _completeObj);

            iCompleteCallback(_completeObj);
        }

        return _completeObj;
    }

    /// <summary>
    /// Opens the manifest bundle, named after the platform folder, on first use and keeps it under
    /// a fixed key.
    /// </summary>
    private AssetBundle GetManifestBundle()
    {
        if (m_bundleCollection["AssetBundleManifest"] == null)
        {
            var _path = Utility.TeldatiaBundle.AssetBundle_FullPath + "/" + Utility.TeldatiaBundle.assetBundlePlatFormFolderName();
            m_bundleCollection["AssetBundleManifest"] = AssetBundle.LoadFromFile(_path);
        }

        return (AssetBundle)m_bundleCollection["AssetBundleManifest"];
    }

    /// <summary>
    /// Opens every dependency the manifest lists for this bundle that is not already in the table,
    /// so shared dependencies load only once.
    /// </summary>
    private void LoadAllAllDependenciesAB(string iAssetID, string iUnityResourceDirectoryPath, AssetBundleManifest iAssetBundleManifest)
    {
        string[] _depens = iAssetBundleManifest.GetAllDependencies(iUnityResourceDirectoryPath);
        foreach (var _depenFilePath in _depens)
        {
            var _path = Utility.TeldatiaBundle.AssetBundle_FullPath + "/" + _depenFilePath;
            // Already-open dependencies are reused.
            if (m_bundleCollection[_depenFilePath] == null)
            {
                var _depen = AssetBundle.LoadFromFile(_path);
                m_bundleCollection[_depenFilePath] = _depen;
            }
        }
    }

    /// <summary>
    /// Opens the bundle from disk on first request and returns the stored one afterwards. A failed
    /// open stores null, so the next call tries the file again.
    /// </summary>
    AssetBundle GetTargetBundle(string iBundleName)
    {
        if (m_bundleCollection[iBundleName] == null)
        {
            var _path = Utility.TeldatiaBundle.AssetBundle_FullPath + "/" + iBundleName;
            m_bundleCollection[iBundleName] = AssetBundle.LoadFromFile(_path);
        }

        return (AssetBundle)m_bundleCollection[iBundleName];
    }

    #endregion

    #region DelayUnityObjCallBack_ResourcesLoad
    private IEnumerator DelayUnityObjCallBack_ResourcesLoad_StartCoroutine(
        string iUnityResourceDirectoryPath
        , string iAssetID
        , Action<UnityEngine.Object> iCompleteCallback
        , float iDelaySec
        )
    {
        // Mirrors the bundle coroutine: a lower-case cache hit returns at once, and otherwise the
        // load waits iDelaySec.
        UnityEngine.Object _cacheObj = null;
        if (Singleton<AssetCacheModule>.isSingletonExist())
        {
            _cacheObj = Singleton<AssetCacheModule>.Ins.GetFromCache(iAssetID.ToLower());
        }

        if (_cacheObj != null)
        {
            iCompleteCallback(_cacheObj);
            yield break;
        }

        yield return new WaitForSeconds(iDelaySec);

        DelayUnityObjCallBack_ResourcesLoad(iUnityResourceDirectoryPath
            , iAssetID
            , iCompleteCallback
            );
    }


    private UnityEngine.Object DelayUnityObjCallBack_ResourcesLoad(
        string iUnityResourceDirectoryPath
        , string iAssetID
        , Action<UnityEngine.Object> iCompleteCallback
        )
    {
        // An empty directory loads the ID from the Resources root. Example: directory "a/b" and ID
        // "Hero" load "a/b/hero".
        iAssetID = iAssetID.ToLower();

        UnityEngine.Object _completeObj = Resources.Load(iUnityResourceDirectoryPath +
            (iUnityResourceDirectoryPath == string.Empty ? string.Empty : "/") + iAssetID);

        Check_ObjectSetToAssetCacheModule(iAssetID.ToLower(), _completeObj);


        // The callback is optional here; the loaded object, null when missing, is also returned.
        if (null != iCompleteCallback)
            iCompleteCallback(_completeObj);

        return _completeObj;
    }

    #endregion

    #endregion


    /// <summary>
    /// Stores an object only the first time a listed ID loads, so later loads never replace it. The
    /// object is passed to SetObjectToBeCached even when it is null.
    /// </summary>
    private void Check_ObjectSetToAssetCacheModule(string iAssetID, UnityEngine.Object iObj)
    {
        if (!Singleton<AssetCacheModule>.isSingletonExist())
            return;
        if ((Singleton<AssetCacheModule>.Ins.isInCachedNameList(iAssetID)) &&
         (!Singleton<AssetCacheModule>.Ins.isExistInCache(iAssetID)))
        {
            Singleton<AssetCacheModule>.Ins.SetObjectToBeCached(iAssetID.ToLower(), iObj);
        }
    }

}//	AssetCreatorModule

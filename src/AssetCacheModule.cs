/*
 * Keeps a cache of prefab copies keyed by lower-cased asset id, and accepts only ids registered in
 * one of two name lists: a clone list and a pool list. Awake resets both lists and builds a Clone
 * root and a Pool root under this object. SetObjectToBeCached then parents each accepted copy
 * beneath one of those roots, and isExistInCache, GetFromCache and GetCacheType read that stored
 * state. PreLoad_UI_CacheList runs one loading coroutine per list through AssetCreatorModule and
 * reports back once both finish. Every lookup lower-cases the id first, so ids match regardless of
 * letter case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public sealed class AssetCacheModule : DataModuleBase
{
    /// <summary>
    /// Reported by GetCacheType: CloneType for ids in the clone list, PoolType for ids in the pool
    /// list, none for ids in neither.
    /// </summary>
    public enum enum_CacheType
    {
        CloneType,    // clone
        PoolType,        // reuse
        none
    }

    /// <summary>
    /// Parent for cached copies whose id is in the clone list; each copy sits under its own holder
    /// object named after the lower-cased id.
    /// </summary>
    private GameObject m_CloneRoot;
    /// <summary>
    /// Parent for cached copies whose id is in the pool list, laid out the same way as the Clone
    /// root.
    /// </summary>
    private GameObject m_PoolRoot;

    // dic
    private Hashtable m_Cached_GameObjects = new Hashtable();

    /// <summary>
    /// Clone name list: keys are lower-cased asset ids and values a placeholder 0, which only
    /// serves to make the indexer return non-null for a present key.
    /// </summary>
    private Hashtable m_FastLoadByClone_AssetIdList = new Hashtable();          // key : asset name, clone obj
    /// <summary>
    /// Pool name list with the same layout; CheckListRePeated reports any id that is in both lists.
    /// </summary>
    private Hashtable m_FastLoadByPool_AssetIdList = new Hashtable();           // key : asset name, hide obj

    // ======================================

    private void Start()
    {
        // Runs after Awake has created both roots, so whatever listens on the init callback can
        // already use the cache.
        if (InitComplete_OutCallBack != null)
            InitComplete_OutCallBack();
    }

    #region DataModuleBase implement
    /// <summary>
    /// Both overrides are empty: this module reacts to no messages and does nothing before a
    /// restart.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    #endregion

    private void Awake() 
    {
        // Both name lists are replaced with empty tables here, so any ids must be registered after
        // Awake.
        m_FastLoadByClone_AssetIdList = new Hashtable();
        m_FastLoadByPool_AssetIdList = new Hashtable();
        CheckListRePeated();

        // Two plain holder objects are created as children of this module, Clone first and then
        // Pool; the same local variable is reused for the second one.
        GameObject _CloneRoot = new GameObject("Clone");
        Utility.AddChild(_CloneRoot, this.gameObject);
        m_CloneRoot = _CloneRoot;

        _CloneRoot = new GameObject("Pool");
        Utility.AddChild(_CloneRoot, this.gameObject);
        m_PoolRoot = _CloneRoot;
    }


    /// <summary>
    /// 檢查素材名單是否重複
    /// </summary>
    private void CheckListRePeated()
    {
        // Each clone-list key is looked up in the pool list, and a non-null hit means the id is in
        // both. GetCacheType and SetObjectToBeCached would then treat that id as clone type only,
        // because they test the clone list first.
        foreach (DictionaryEntry _key in m_FastLoadByClone_AssetIdList)
        {
            if (m_FastLoadByPool_AssetIdList[_key.Key] != null)
                Debug.LogErrorFormat("素材快取名單重複，Asset id = {0}", _key.Key);
        }
    }

    /// <summary>
    /// [快速讀取] 要存在快取裡的清單 : Hero Icon Prefab
    /// </summary>
    /// <param name="iIdList_Hash"></param>
    private void AddKey_HeroIcon(Hashtable iIdList_Hash)
    {
        // id 強制 lower。
        // 檔名也強制 lower。 => 去Create Map處處理
        List<string> _keyList = new List<string>(){
"a001_01_Icon",
"a001_02_Icon",
"a001_03_Icon",
"e001_01_Icon",
"e001_02_Icon",
"e001_03_Icon",
"b001_01_Icon",
"b001_02_Icon",
"b001_03_Icon",
"a002_01_Icon",
"a002_02_Icon",
"a002_03_Icon",
"b002_01_Icon",
"b002_02_Icon",
"b002_03_Icon",
"c001_01_Icon",
"c001_02_Icon",
"c001_03_Icon",
"c002_01_Icon",
"c002_02_Icon",
"c002_03_Icon",
"d001_01_Icon",
"d001_02_Icon",
"d001_03_Icon",
"d002_01_Icon",
"d002_02_Icon",
"d002_03_Icon",
"f001_01_Icon",
"f001_02_Icon",
"f001_03_Icon",
"f002_01_Icon",
"f002_02_Icon",
"f002_03_Icon",
"e002_01_Icon",
"e002_02_Icon",
"e002_03_Icon",
"a003_01_Icon",
"a003_02_Icon",
"a003_03_Icon",
"a007_01_Icon",
"a007_02_Icon",
"a007_03_Icon",
"a008_01_Icon",
"a008_02_Icon",
"a008_03_Icon",
"b003_01_Icon",
"b003_02_Icon",
"b003_03_Icon",
"b006_01_Icon",
"b006_02_Icon",
"b006_03_Icon",
"b007_01_Icon",
"b007_02_Icon",
"b007_03_Icon",
"b008_01_Icon",
"b008_02_Icon",
"b008_03_Icon",
"c004_01_Icon",
"c004_02_Icon",
"c004_03_Icon",
"d007_01_Icon",
"d007_02_Icon",
"d007_03_Icon",
"e003_01_Icon",
"e003_02_Icon",
"e003_03_Icon",
"e004_01_Icon",
"e004_02_Icon",
"e004_03_Icon",
"e007_01_Icon",
"e007_02_Icon",
"e007_03_Icon",
"f003_01_Icon",
"f003_02_Icon",
"f003_03_Icon",
"f005_01_Icon",
"f005_02_Icon",
"f005_03_Icon",
"f006_01_Icon",
"f006_02_Icon",
"f006_03_Icon",
"f007_01_Icon",
"f007_02_Icon",
"f007_03_Icon",
"c007_01_Icon",
"c007_02_Icon",
"c007_03_Icon",
"mb013_1_Icon",
"mb014_1_Icon",
"mb015_1_Icon",
"mb016_1_Icon",
"mb017_1_Icon",
"mb018_1_Icon",
"mb019_1_Icon",
"mb020_1_Icon",
"mb021_1_Icon",
"mb022_1_Icon",
"mb023_1_Icon",
"mb024_1_Icon",
"mb026_1_Icon",
"mb027_1_Icon",
"mb028_1_Icon",
"mb029_1_Icon",
"mb030_1_Icon",
"mb031_1_Icon",
"mb032_1_Icon",
"mb033_1_Icon",
"mb034_1_Icon",
"mb035_1_Icon",
"mb036_1_Icon",
"mb037_1_Icon",
"mb038_1_Icon",
"mb039_1_Icon",
"mb040_1_Icon",
"mb041_1_Icon",
"mb042_1_Icon",
"mb043_1_Icon",
"mb044_1_Icon",
"mb045_1_Icon",
"mb046_1_Icon",
"mb047_1_Icon",
"mb025_1_Icon",
};
        // The hard-coded names are passed in mixed case; AddKeys_toCacheList lower-cases each one
        // before it becomes a key.
        AddKeys_toCacheList(_keyList, iIdList_Hash);
    }

    /// <summary>
    /// [快速讀取] 要存在快取裡的清單 : UI Prefab
    /// </summary>
    /// <param name="iIdList_Hash"></param>
    private void AddKey_UiPrefab(Hashtable iIdList_Hash)
    {
        // id 強制 lower。
        // 檔名也強制 lower。 => 去Create Map處處理
        List<string> _keyList = new List<string>()
        {
            "RoleMainIcon",
            "SkillIcon",
            "RoleInfoIcon",
            "PlayerIcon",
            "ItemIcon",
            "EquipIcon",
            "CostumeIcon",
            "AttackType",
        };
        // The names are lower-cased and registered by AddKeys_toCacheList, like the hero icon
        // list.
        AddKeys_toCacheList(_keyList, iIdList_Hash);
    }

    /// <summary>
    /// [快速讀取] 要存在快取裡的清單 : UI 簡易Image 樣式
    /// </summary>
    /// <param name="iIdList_Hash"></param>
    private void AddKey_UI_simple_ImageIcon(Hashtable iIdList_Hash)
    {
        // id 強制 lower。
        // 檔名也強制 lower。 => 去Create Map處處理
        List<string> _keyList = new List<string>()
        {       
            "Qualitybox_00",
            "Qualitybox_01_Gold",
            "Qualitybox_02_purple",
            "Qualitybox_03_Blue",
            "Qualitybox_03_Blue_1",
            "Qualitybox_04_green",
            "Qualitybox_04_green_1",
            "Qualitybox_05_White",
            "Qualitybox_default",
            "fighters_0",
            "fighters_1",
            "fighters_2",
            "fighters_3",
            "fighters_4",
            "fighters_5",
            "fighters_6",
            "guard_0",
            "guard_1",
            "guard_2",
            "guard_3",
            "guard_4",
            "guard_5",
            "guard_6",
            "master_0",
            "master_1",
            "master_2",
            "master_3",
            "master_4",
            "master_5",
            "master_6",
            "priest_0",
            "priest_1",
            "priest_2",
            "priest_3",
            "priest_4",
            "priest_5",
            "priest_6",
            "archer_0",
            "archer_1",
            "archer_2",
            "archer_3",
            "archer_4",
            "archer_5",
            "archer_6",
            "Skill_type_A",
            "Skill_type_L",
            "Skill_type_P",
            "Skill_type_Ex",
            "chase_0",
            "chase_1",
            "chase_2",
            "chase_3",
            "chase_4",
            "chase_5",
            "chase_6",
            "counter_0",
            "interruption_0",
            "starter_0",
            "starter_1",
            "starter_2",
            "starter_3",
            "starter_4",
            "starter_5",
            "starter_6",
            "starterchase_0",
            "starterchase_1",
            "starterchase_2",
            "starterchase_3",
            "starterchase_4",
            "starterchase_5",
            "starterchase_6",
            "Sex_male",
            "Sex_female",
            "Sex_none",
            "Attributes_pAtk",
            "Attributes_mAtk",
            "Attributes_No"
        };
        AddKeys_toCacheList(_keyList, iIdList_Hash);
    }

    /// <summary>
    /// [快速讀取] 要存在快取裡的清單 : 技能ICON
    /// </summary>
    /// <param name="iIdList_Hash"></param>
    private void AddKey_Skillicon(Hashtable iIdList_Hash)
    {
        // id 強制 lower。
        // 檔名也強制 lower。 => 去Create Map處處理


        List<string> _keyList = new List<string>()
        {
        };
        // An empty list adds nothing, so iIdList_Hash is left unchanged.
        AddKeys_toCacheList(_keyList, iIdList_Hash);
    }

    /// <summary>
    /// [快速讀取] 要存在快取裡的清單 : 道具ICON
    /// </summary>
    /// <param name="iIdList_Hash"></param>
    private void AddKey_ItemIcon(Hashtable iIdList_Hash)
    {
        // id 強制 lower。
        // 檔名也強制 lower。 => 去Create Map處處理
        List<string> _keyList = new List<string>()
        {
            "Item_076_Icon",
            "Item_077_Icon",
            "Item_078_Icon",
            "Item_079_Icon",
            "Item_080_Icon",
            "Item_081_Icon",
            "Item_082_Icon",
            "Item_083_Icon",
            "Item_104_Icon",
            "Item_105_Icon",
            "Item_106_Icon",
            "Item_107_Icon",
            "Item_009_Icon",
            "Item_010_Icon",
            "Item_011_Icon",
            "Item_012_Icon",
            "Item_013_Icon",
            "Item_014_Icon",
            "Item_015_Icon",
            "Item_016_Icon",
            "Item_039_Icon",
            "Item_040_Icon",
            "Item_041_Icon",
            "Item_042_Icon",
            "Item_043_Icon",
            "Item_044_Icon",
            "Item_045_Icon",
            "Item_046_Icon",
            "Item_047_Icon",
            "Item_048_Icon",
            "Item_049_Icon",
            "Item_018_Icon",
            "Item_019_Icon",
            "Item_020_Icon",
            "Item_001_Icon",
            "Item_002_Icon",
            "Item_003_Icon",
        };
        AddKeys_toCacheList(_keyList, iIdList_Hash);
    }

    /// <summary>
    /// [快速讀取] 要存在快取裡的清單 : 裝備ICON
    /// </summary>
    /// <param name="iIdList_Hash"></param>
    private void AddKey_EquipIcon(Hashtable iIdList_Hash)
    {
        // id 強制 lower。
        // 檔名也強制 lower。 => 去Create Map處處理


        List<string> _keyList = new List<string>()
        {
        };
        // An empty list adds nothing, so iIdList_Hash is left unchanged.
        AddKeys_toCacheList(_keyList, iIdList_Hash);
    }


    /// <summary>
    /// Registers each name as a lower-cased key with value 0 in the given table. For example,
    /// "RoleMainIcon" becomes "rolemainicon"; a later "roleMainIcon" lower-cases to the same key,
    /// finds it non-null and only logs an error, leaving the table as it was. Checking for null
    /// before Add avoids the ArgumentException that Hashtable.Add throws for a duplicate key.
    /// </summary>
    private void AddKeys_toCacheList(List<string> iIdList, Hashtable iIdList_Hash)
    {
        foreach (var _id in iIdList)
        {
            string _idLower = _id.ToLower();
            if (iIdList_Hash[_idLower] == null)
                iIdList_Hash.Add(_idLower, 0);
            else
                Debug.LogError("UI Cache 素材名稱重複加入，AssetName：" + _id);
        }
    }


    /// <summary>
    /// Starts both list loaders at once, polls each frame until both have signalled, and then
    /// invokes iCallBack if it is set. It must be run with StartCoroutine. If either loader never
    /// calls back, the loop never ends and iCallBack is never invoked.
    /// </summary>
    public IEnumerator PreLoad_UI_CacheList(System.Action iCallBack)
    {
        yield return null;
        
        bool _isCompletePrefab = false;
        System.Action _prefabCallback = () =>
        {
            _isCompletePrefab = true;
        };

        bool _isSimpleImage = false;
        System.Action _simpleImageCallback = () =>
        {
            _isSimpleImage = true;
        };

        StartCoroutine(PreLoad_UI_PrefabCacheList(_prefabCallback));
        StartCoroutine(PreLoad_UI_SimpleImageCacheList(_simpleImageCallback));

        // The flags are checked only after a yield, so completion is noticed one frame after the
        // later loader finishes at the earliest.
        while (true)
        {
            yield return null;
            if (_isCompletePrefab && _isSimpleImage)
                break;
        }

        if (iCallBack != null)
            iCallBack();
    }

    /// <summary>
    /// 讀取UI需要的素材，存入快取。
    /// </summary>
    /// <param name="iCallBack"></param>
    /// <returns></returns>
    private IEnumerator PreLoad_UI_PrefabCacheList(System.Action iCallBack)
    {
        yield return null;
        var _count = 0;
        var _recvCount = 0;

        // One load request goes out per clone-list id. _count grows as requests are issued and
        // _recvCount as results arrive, and iCallBack fires when the two match. With 3 ids, the
        // third result to arrive makes _recvCount 3 and triggers the callback.
        foreach (DictionaryEntry _d in m_FastLoadByClone_AssetIdList)
        {
            _count++;
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(
                ((string)_d.Key).ToLower(),
                (iStr, iGo) => {
                    _recvCount++;
                    // The instance handed back is destroyed right away; the preload keeps no
                    // reference to it.
                    GameObject.Destroy(iGo);

                    if (_recvCount == _count)
                        iCallBack();
                },
                true);
        }

        // An empty list issues no request, so no result callback could ever fire; calling
        // iCallBack here lets PreLoad_UI_CacheList finish.
        if (_count == 0)
            iCallBack();
    }

    /// <summary>
    /// 讀取UI需要的素材igo，存入快取。
    /// </summary>
    private IEnumerator PreLoad_UI_SimpleImageCacheList(System.Action iCallBack)
    {
        yield return null;
        var _count = 0;
        var _recvCount = 0;

        // Uses the same counting scheme as PreLoad_UI_PrefabCacheList, but runs over the pool
        // list.
        foreach (DictionaryEntry _d in m_FastLoadByPool_AssetIdList)
        {
            _count++;
            Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(
                ((string)_d.Key).ToLower(),
                (iStr, iGo) => {
                        _recvCount++;
                        // The created instance is destroyed at once here as well.
                        GameObject.Destroy(iGo);

                        if (_recvCount == _count)
                            iCallBack();
                },
                true);
        }

        if (_count == 0)
            iCallBack();
    }

    /// <summary>
    /// Returns true only when SetObjectToBeCached has stored a copy for the lower-cased id; being
    /// in a name list alone is not enough.
    /// </summary>
    public bool isExistInCache(string iAssetID) 
    {
        iAssetID = iAssetID.ToLower();
        if (m_Cached_GameObjects[iAssetID] == null)
            return false;

        return true;
    }

    /// <summary>
    /// Returns the stored instantiated copy, not the original object passed to SetObjectToBeCached,
    /// or null when nothing is stored under the lower-cased id.
    /// </summary>
    public Object GetFromCache(string iAssetID) 
    { 
        iAssetID = iAssetID.ToLower();
        if (m_Cached_GameObjects[iAssetID] == null)
            return null; 

        return (Object)m_Cached_GameObjects[iAssetID]; 
    }

    /// <summary>
    /// 判斷該Asset Id 是否在 快取名單裡
    /// </summary>
    /// <param name="iAssetID"></param>
    /// <returns></returns>
    public bool isInCachedNameList(string iAssetID)
    {
        // Returns true when the lower-cased id is in either name list, whether or not a copy has
        // been stored yet.
        iAssetID = iAssetID.ToLower();
        if (m_FastLoadByClone_AssetIdList[iAssetID] != null ||
            m_FastLoadByPool_AssetIdList[iAssetID] != null)
            return true;

        return false;
    }

    /// <summary>
    /// 快取放Prefab, Key是 Asset ID
    /// </summary>
    /// <param name="iAssetID"></param>
    /// <param name="iObj"></param>
    public void SetObjectToBeCached(string iAssetID, Object iObj)
    {
        // Ids outside both name lists are refused with a log message, and nothing is stored.
        if (!isInCachedNameList(iAssetID))
        {
            Debug.Log("該Asset id 不在Cache清單中，無法放入Cache，Asset id = " + iAssetID);
            return;
        }

        // A second call for an id that is already stored is refused, so the first stored copy
        // stays and Hashtable.Add below never meets a duplicate key.
        if (m_Cached_GameObjects[iAssetID.ToLower()] != null)
        {
            Debug.Log("該Asset id 不在Cache清單中，無法放入Cache，Asset id = " + iAssetID);
            return;
        }

        // Only GameObjects are stored; any other Object type passes the checks above and is
        // ignored without a message.
        if (iObj is GameObject)
        {
            GameObject _CacheRoot = null;
            // The clone list is tested first, so an id in both lists is placed under the Clone
            // root.
            if (m_FastLoadByClone_AssetIdList[iAssetID.ToLower()] != null)
            {
                _CacheRoot = m_CloneRoot;
            }
            else if (m_FastLoadByPool_AssetIdList[iAssetID.ToLower()] != null)
            {
                _CacheRoot = m_PoolRoot;
            }
            else 
            {
                Debug.LogError("Cache List 判斷錯誤, Asset id = " + iAssetID);
            }

            // The cache keeps an instantiated copy of iObj. For an id "ItemIcon" in the clone
            // list, the hierarchy becomes module/Clone/itemicon/copy, and the key "itemicon"
            // points at the copy.
            GameObject _go = Instantiate(iObj) as GameObject;
            GameObject _p = new GameObject(iAssetID.ToLower());
            Utility.AddChild(_p, _CacheRoot);
            Utility.AddChild(_go, _p);
            m_Cached_GameObjects.Add(iAssetID.ToLower(), _go);
        }
    }

    /// <summary>
    /// 查詢一個素材的快取型態
    /// </summary>
    /// <param name="iAssetID"></param>
    /// <returns></returns>
    public enum_CacheType GetCacheType(string iAssetID)
    {
        // An id in neither list returns none; an id in both lists returns CloneType, because the
        // clone list is checked first.
        iAssetID = iAssetID.ToLower();
        if (m_FastLoadByClone_AssetIdList[iAssetID] != null)
            return enum_CacheType.CloneType;
        else if (m_FastLoadByPool_AssetIdList[iAssetID] != null)
            return enum_CacheType.PoolType;

        return enum_CacheType.none;
    }
}

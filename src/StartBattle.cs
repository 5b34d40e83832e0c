/*
 * Sets up a battle scene object. On Start it may load a navigation mesh prefab by name, parent it
 * here, and destroy it along with this object. SceneStartBattle begins a battle: it shows a
 * tutorial child if one exists and registers this object with BattleCenter. It then looks up child
 * objects according to the battle type (global, co-battle or normal), hides them, and re-shows the
 * battle path that fits. Finally it has ActorController and BattleMapSystem build roles and the
 * map.
 */
using UnityEngine;
using System.Collections;

public class StartBattle : MonoBehaviour
{
    private GameObject mNavMeshPrefab;
    /// <summary>
    /// Empty or "-1" means no prefab is loaded.
    /// </summary>
    public string NavMeshPrefabStr = "-1";

    public GameObject[] SpecialObjNeedStop;

    GameObject mBattlePath_Def;
    GameObject mBattlePath_Atk; 
    GameObject mWorldFightCamera; 
    GameObject mhome_hero;      
    GameObject mteam_hero;     
    GameObject mshare_hero_ATK;
    GameObject mshare_hero_Def;
    GameObject mgoddess_hero; 

    public Color SceneForUIColor = Color.white;

    void Start()
    {
        if ((string.IsNullOrEmpty(NavMeshPrefabStr)) || NavMeshPrefabStr == "-1")
        {
            return;
        }
        // The load callback can run after this component is destroyed. Unity's overloaded null
        // check detects that case, and the loaded instance is destroyed instead of being left
        // without a parent.
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab(NavMeshPrefabStr, (iGo) =>
        {
            if (iGo != null)
            {

                mNavMeshPrefab = iGo;
                if (this == null)
                {
                    GameObject.Destroy(mNavMeshPrefab);
                    return;
                }
                iGo.transform.SetParent(transform);
            }
                
        }, false);
    }

    private void OnDestroy()
    {
        if (mNavMeshPrefab != null)
        {
            GameObject.Destroy(mNavMeshPrefab);
        }
    }

    /// <summary>
    /// Each name is looked up under this transform and the first returned object is kept.
    /// Everything is hidden afterwards so SceneStartBattle can show just one path.
    /// </summary>
    void FindGlobalFightGo()
    {
        Hashtable iHashtable = new Hashtable();

        mBattlePath_Def = Utility.GetGOs(iHashtable, this.transform, new string[] { "BattlePaths_Def" })[0];
        mBattlePath_Atk = Utility.GetGOs(iHashtable, this.transform, new string[] { "BattlePaths_ATK" })[0];
        mWorldFightCamera = Utility.GetGOs(iHashtable, this.transform, new string[] { "WorldFightCamera" })[0];
        mhome_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "home_hero" })[0];
        mteam_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "team_hero" })[0];
        mshare_hero_ATK = Utility.GetGOs(iHashtable, this.transform, new string[] { "share_hero_ATK" })[0];
        mshare_hero_Def = Utility.GetGOs(iHashtable, this.transform, new string[] { "share_hero_Def" })[0];
        mgoddess_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "goddess_hero" })[0];
        CloseAllGlobalObj();

    }

    /// <summary>
    /// Returns the share_hero object that matches the battle type. It returns null for other types,
    /// or before FindGlobalFightGo has filled the fields.
    /// </summary>
    public GameObject GetShareCamera()
    {
        if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack)
        {
            return mshare_hero_ATK;
        }
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Defense)
        {
            return mshare_hero_Def;
        }
        return null;
    }

    /// <summary>
    /// Only home_hero and team_hero are looked up for normal battles.
    /// </summary>
    void FindNormalFightGo()
    {
        Hashtable iHashtable = new Hashtable();
        mhome_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "home_hero" })[0];
        mteam_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "team_hero" })[0];
        CloseAllGlobalObj();
    }

    /// <summary>
    /// Every field is null-checked because the normal and co-battle lookups fill only some of them.
    /// </summary>
    public void CloseAllGlobalObj()
    {
        if (mBattlePath_Def != null)
        {
            mBattlePath_Def.SetActive(false);
        }
        if (mBattlePath_Atk != null)
        {
            mBattlePath_Atk.SetActive(false);
        }
        if (mWorldFightCamera != null)
        {
            mWorldFightCamera.SetActive(false);
        }
        if (mhome_hero != null)
        {
            mhome_hero.SetActive(false);
        }
        if (mteam_hero != null)
        {
            mteam_hero.SetActive(false);
        }
        if (mshare_hero_ATK != null)
        {
            mshare_hero_ATK.SetActive(false);
        }
        if (mshare_hero_Def != null)
        {
            mshare_hero_Def.SetActive(false);
        }
        if (mgoddess_hero != null)
        {
            mgoddess_hero.SetActive(false);
        }
    }

    void FindCoBattleFightGo()
    {
        Hashtable iHashtable = new Hashtable();

        mBattlePath_Def = Utility.GetGOs(iHashtable, this.transform, new string[] { "BattlePaths_Def" })[0];
        mWorldFightCamera = Utility.GetGOs(iHashtable, this.transform, new string[] { "WorldFightCamera" })[0];
        mhome_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "home_hero" })[0];
        mteam_hero = Utility.GetGOs(iHashtable, this.transform, new string[] { "team_hero" })[0];

        CloseAllGlobalObj();

        // Co-battle always shows the defense path after the general hide.
        if (mBattlePath_Def != null)
        {
            mBattlePath_Def.SetActive(true);
        }
    }

    public void SceneStartBattle()
    {

        // Only the first direct child named "Turorial_intro" is activated.
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            if (this.gameObject.transform.GetChild(i).name == "Turorial_intro")
            {
                this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
                break;
            }
        }

        // The object is registered with BattleCenter before any child lookups or hiding.
        Singleton<BattleCenter>.Ins.CreatBattleResRoot(this.gameObject);
        if (Singleton<BattleCenter>.Ins.IsGlobalFight)
        {
            FindGlobalFightGo();
            // Any global type other than Global_Attack shows the defense path.
            if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.Global_Attack)
            {
                if (mBattlePath_Atk != null)
                {
                    mBattlePath_Atk.SetActive(true);
                }
            }
            else
            {
                if (mBattlePath_Def != null)
                {
                    mBattlePath_Def.SetActive(true);
                }
            }
        }
        else if (Singleton<BattleCenter>.Ins.thisBattleType == eBattleType.NewCoBattle)
        {
            FindCoBattleFightGo();
        }
        else
        {
            FindNormalFightGo();
        }
        // Roles and the map are built only after the scene objects have been set up.
        Singleton<ActorController>.Ins.CreatRoleRoot();
        Singleton<BattleMapSystem>.Ins.MapInit(this.gameObject);
    }

}

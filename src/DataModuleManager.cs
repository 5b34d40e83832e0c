/*
 * Builds and registers the game's module tree. Half a second after Start it applies the saved
 * screen settings, then creates each module as a singleton component under one of four category
 * roots and registers it with DataModuleMessage. Creation is chained through completion callbacks:
 * a module's InitComplete_OutCallBack is set to the next creation step, which runs only when that
 * module invokes it. Asset rows come first, then language, then the native UI systems, then
 * settings-independent game and battle logic with the edition-specific login UI. The group that
 * needs settings is built by FinalModule once CreateSettingsModule_and_LoadSettings reports
 * progress 1.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using UnityEngine.UI;
public sealed class DataModuleManager : DataModuleBase
{
    /// <summary>
    /// Chooses which category root a new module is parented under; None has no root, so
    /// GetClassifyRoot returns null and the module lands at the scene root.
    /// </summary>
    private enum eModuleType
    {
        None,
        System,
        GameLogic,
        BattleLogic,
        Message,
    }
    /// <summary>
    /// Numbers the created modules for their GameObject names and goes up by one only after a
    /// creation succeeds. The first module, DataModuleMessage, becomes
    /// "0(singleton)_DataModuleMessage".
    /// </summary>
    int m_NextCreateSysObjectWithID = 0;

    #region 螢幕尺寸 參數
    /// <summary>
    /// -1 means not yet captured. These are static, so once read from the current resolution the
    /// original size is kept even if this component is recreated, and quality is always applied
    /// relative to it.
    /// </summary>
    public static int Org_ScreenW = -1;
    public static int Org_ScreenH = -1;
    #endregion

    #region 節點List
    /// <summary>
    /// Filled by InitFindModuleClassifyRoot from direct children with fixed names; if a child is
    /// missing, modules of that category are parented to null.
    /// </summary>
    Transform m_SystemModulesClassifyRoot;
    Transform m_GameLogicModulesClassifyRoot;
    Transform m_MessageModulesClassifyRoot;
    Transform m_BattleModulesClassifyRoot;
    #endregion

    void Start()
    {
        // Invoked by method name as a string, so renaming InitProgress stops startup without a
        // compile error.
        Invoke("InitProgress", .5f);
    }

    void InitProgress()
    {
        SetScreenQuality();
        SetScreenFPS();
        Input.multiTouchEnabled = false;//Android 防止觸控時被攔截
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//螢幕睡眠
        Application.runInBackground = true;//程式在後台運作中
        // Resets the time scale to normal speed before any module starts.
        Time.timeScale = 1f;

        TordaRixUpdates.CreateInstance(Utility_SDK.GetAppPackageName());
        TeldatiaThread.InitTeldatiaThread();
        // The roots must be found before the first Create call, because CreateSingletonModule
        // parents every new module under them.
        InitFindModuleClassifyRoot();
        // DataModuleMessage must be created first: every creation ends in AddDataModule, which
        // goes through Singleton<DataModuleMessage>.Ins, so this module registers itself and all
        // later ones have a registry.
        CreateMessageModule<DataModuleMessage>();
        CreateMessageModule<UIViewMessage>();
        // Registers this manager itself; CreateSingletonModule renames this object instead of
        // making a new one, so this call gets ID 2.
        CreateSystemModule<DataModuleManager>();
        CreateSystemModule<SoftUpdateModule>();
        // LanguageModule is created only when AssetRowModule invokes its completion callback, and
        // the native UI chain starts only when LanguageModule invokes its own.
        CreateSystemModule<AssetRowModule>(() => { CreateSystemModule<LanguageModule>(() => { CreateProcess_ForNativeUI(); }); });
    }

    /// <summary>
    /// 辨識設定存檔
    /// </summary>
    void SetScreenQuality()
    {
        // The original size is read once; later calls reuse it so a lowered resolution is never
        // taken as the new base.
        if (Org_ScreenW == -1)
        {
            Org_ScreenW = Screen.currentResolution.width;
        }
        if (Org_ScreenH == -1)
        {
            Org_ScreenH = Screen.currentResolution.height;
        }
        // The stored quality index defaults to 0 when the key has never been saved.
        int ScreenQuality = PlayerPrefs.GetInt("ScreenQuality_PlayerPrefsKeyss", 0);
        Utility.SetScreenQuality(Org_ScreenW, Org_ScreenH, ScreenQuality);
    }

    /// <summary>
    /// 辨識設定存檔
    /// </summary>
    void SetScreenFPS()
    {
        // The stored energy-saving setting defaults to 0 when never saved and is passed on as the
        // frame-rate limit choice.
        int ScreenSaveEnergy = PlayerPrefs.GetInt("ScreenSaveEnergy_PlayerPrefsKeyeew", 0);
        Utility.SetScreenFPSLimit(ScreenSaveEnergy);
    }

    /// <summary>
    /// Creates the system modules in a fixed order; only the SoundModule and LoadingViewModule
    /// steps wait for a completion callback, and the rest are created back to back in the same
    /// call.
    /// </summary>
    void CreateProcess_ForNativeUI()
    {
        CreateSystemModule<TrackingModule>();
        CreateSystemModule<NetWorkUdpModule>();
        CreateSystemModule<GameProgressModule>();
        CreateSystemModule<CameraModule>();
        CreateSystemModule<UIPreferecneModule>();
        CreateSystemModule<BroadcastResNetWorkModule>();
        CreateSystemModule<NetWorkModule>();
        CreateSystemModule<UIViewStackModule>();
        CreateSystemModule<UIViewNoneStackModule>();
        CreateSystemModule<UIViewRTCameraModule>();
        CreateSystemModule<PlayerPrefsModule>();
        // BrabevelModule exists only in the AsiaOnlyA edition.
        if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
        {
            CreateSystemModule<BrabevelModule>();
        }
        CreateSystemModule<LogModule>();
        CreateSystemModule<AssetCreatorModule>();
        CreateSystemModule<AssetCacheModule>();
        CreateSystemModule<RolePrefabCreatorModule>();
        CreateSystemModule<UIPrefabCreatorModule>();
        CreateSystemModule<SceneModule>();
        CreateSystemModule<NotificationModule>();
        // The hint, dialog, account and login modules are created only after SoundModule reports
        // completion.
        CreateSystemModule<SoundModule>(() =>
        {
            CreateSystemModule<HintViewModule>();
            CreateSystemModule<HintForceViewModule>();
            CreateSystemModule<GlobalUIModule>();
            CreateSystemModule<GlobalIconModule>();
            CreateSystemModule<GlobalMainUIModule>();
            CreateSystemModule<SystemDialogModule>();
            CreateSystemModule<TimeModule>();
            CreateSystemModule<AccountModule>();
            CreateSystemModule<LoginModule>();
            CreateSystemModule<Login_Contract_PageModule>();

            // The next stage calls Singleton<LoadingViewModule>.Ins right away, so it is chained
            // behind LoadingViewModule and TouchEffectViewModule completing.
            CreateSystemModule<LoadingViewModule>(() =>
            {
                CreateSystemModule<TouchEffectViewModule>(CreateProcess_notDependOn_Setting_WhenInit);
            });
        });
    }

    /// <summary>
    /// Creates the game and battle logic that does not need loaded settings, then shows the login
    /// UI chosen by edition. Each branch shows the loading overlay while prefabs load and ends in
    /// ChooseLanguageEnd.
    /// </summary>
    void CreateProcess_notDependOn_Setting_WhenInit()
    {
        CreateGameLogicModule<ItemModule>();
        CreateGameLogicModule<ActivityModule>();
        CreateGameLogicModule<EquipModule>();
        CreateGameLogicModule<RoleMainModule>();
        CreateGameLogicModule<TeamModule>();
        CreateGameLogicModule<StageModule>();
        CreateGameLogicModule<GlobalSettingModule>();
        CreateGameLogicModule<MailModule>();
        CreateGameLogicModule<MailNetWorkModule>();
        CreateGameLogicModule<AstrolabeModule>();
        CreateGameLogicModule<AstrolabeNetModule>();
        CreateGameLogicModule<GoddessNetWorkModule>();
        CreateGameLogicModule<AllianceModule>();
        CreateGameLogicModule<AllianceNetWorkModule>();
        CreateGameLogicModule<CoBattleNetWorkModule>();
        CreateGameLogicModule<AccountNetworkModule>();
        CreateGameLogicModule<CostumeNetworkModule>();
        CreateGameLogicModule<StoreModule>();
        CreateGameLogicModule<StoreNetWorkModule>();
        CreateGameLogicModule<ChatroomModule>();
        CreateGameLogicModule<DragonModule>();
        CreateGameLogicModule<DragonNetWorkModule>();
        CreateGameLogicModule<DepositModule>();
        CreateGameLogicModule<VipModule>();
        CreateGameLogicModule<VipNetWorkModule>();
        CreateGameLogicModule<WorldBossModule>();
        CreateGameLogicModule<PvPNetWorkModule>();
        CreateGameLogicModule<IAPModule>();
        CreateGameLogicModule<IAPStoreNetWorkModule>();
        CreateGameLogicModule<ParseTakeModule>();
        CreateGameLogicModule<StoryPlayModule>();
        CreateGameLogicModule<SocialShareModule>();

        // These go under the battle root; RedDotModule is filed there too.
        CreateBattleLogicModule<RankingModule>();
        CreateBattleLogicModule<Battle>();
        CreateBattleLogicModule<ActorController>();
        CreateBattleLogicModule<SkillTargetSelectManager>();

        CreateBattleLogicModule<RedDotModule>();

        CreateGameLogicModule<LoginReWardModule>();
        CreateGameLogicModule<ExperimentModule>();

        CreateGameLogicModule<CeremonyNetWorkModule>();
        CreateGameLogicModule<DrawCardModule>();
        CreateGameLogicModule<MaterialGetInfoModule>();
        CreateGameLogicModule<MonthCardModule>();
        CreateGameLogicModule<MonthCardNetWorkModule>();
        CreateGameLogicModule<GiftPackageNetModule>();
        CreateGameLogicModule<DailyMis_AchieveNetWorkModule>();
        CreateGameLogicModule<NewIAPModule>();
        CreateGameLogicModule<BannerModule>();
        CreateGameLogicModule<HomeModule>();
        CreateGameLogicModule<WuDouPvPNetWorkModule>();
        CreateGameLogicModule<RecommendModule>();
        CreateGameLogicModule<ComposeModule>();
        CreateGameLogicModule<HamiPassModule>();

        // The JpOnlyJ edition waits for VseControllerModule, shows the underage warning, and only
        // after its next-step callback opens the Japanese background. It skips the language
        // chooser and calls ChooseLanguageEnd directly.
        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            CreateGameLogicModule<VseControllerModule>(() =>
            {
                Singleton<LoadingViewModule>.Ins.Loading(true, true);

                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_Warning>("Underage_Window", (Login_Main_Warning lmw) =>
                {
                    lmw.onNextStepCallback = () =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(true, true);

                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_BG_UIView>("Login_Main_BG_jp", (Login_Main_BG_UIView obj) =>
                        {
                            // The first child of the background is turned off before the overlay
                            // is hidden.
                            obj.transform.GetChild(0).gameObject.SetActive(false);
                            Singleton<LoadingViewModule>.Ins.Loading(false, true);

                            // Kept in the static field so other code can reach this background
                            // later.
                            login_Main_BG_UIView = obj;
                            ChooseLanguageEnd();
                        });
                    };

                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });
            });
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, true);

            // The AsiaOnlyA edition builds its own background and language chooser without
            // creating AdModule.
            if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA)
            {
                //新星學院AsiaOnlyA
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_BG_UIView>("Login_Main_BG_Asia", (Login_Main_BG_UIView obj) =>
                {
                    // ChooseLanguageEnd is handed to the language view's creation call; the
                    // overlay is hidden once that view has been created.
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_LanguageChoose_UIView>("Login_Main_LanguageChoose", (Login_Main_LanguageChoose_UIView cw0) =>
                    {
                        Singleton<LoadingViewModule>.Ins.Loading(false, true);
                    }, new Action(ChooseLanguageEnd));
                });
            }
            else
            {
                // The other editions create AdModule first and build the login background only in
                // its completion callback.
                CreateGameLogicModule<AdModule>(() =>
                {
                    Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_BG_UIView>("Login_Main_BG", (Login_Main_BG_UIView obj) =>
                    {
                        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_LanguageChoose_UIView>("Login_Main_LanguageChoose", (Login_Main_LanguageChoose_UIView cw0) =>
                        {
                            Singleton<LoadingViewModule>.Ins.Loading(false, true);
                        }, new Action(ChooseLanguageEnd));
                    });
                });
            }
        }
    }
    /// <summary>
    /// In this file it is assigned only in the JpOnlyJ branch.
    /// </summary>
    public static Login_Main_BG_UIView login_Main_BG_UIView;
    /// <summary>
    /// Shows the loading overlay and opens the "Login_Main" prefab, with a different view type for
    /// JpOnlyJ; both completion callbacks are empty.
    /// </summary>
    void ChooseLanguageEnd()
    {
        Singleton<LoadingViewModule>.Ins.Loading(true, true);

        if (RPS_ProjectSettings.isVersion_JpOnlyJ)
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_UIView_JpOnlyJ>("Login_Main", (Login_Main_UIView_JpOnlyJ cw0) =>
            {
            });
        }
        else
        {
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_UIView>("Login_Main", (Login_Main_UIView cw0) =>
            {
            });
        }
    }

    /// <summary>
    /// Creates the modules that depend on loaded settings. In this file it runs only from
    /// CreateSettingsModule_and_LoadSettings once progress reaches exactly 1; a second call would
    /// log an error for each existing singleton and skip it.
    /// </summary>
    void FinalModule()
    {
        CreateGameLogicModule<GemModule>();
        CreateGameLogicModule<PlayerModule>();
        CreateGameLogicModule<PreviewModule>();
        CreateGameLogicModule<WordStringCheckModule>();
        CreateGameLogicModule<NickNameModule>();
        CreateGameLogicModule<TrainingModule>();

        CreateBattleLogicModule<SkillEffectManager>();

        CreateGameLogicModule<AutoRecoverModule>();
        CreateSystemModule<SystemOpenModule>();
        CreateGameLogicModule<RoleGrowthNetWorkModule>();
        CreateGameLogicModule<FriendNetWorkModule>();
        CreateGameLogicModule<BattleResultModule>();
        CreateGameLogicModule<GoddessModule>();

        CreateGameLogicModule<CostumeModule>();

        CreateGameLogicModule<GemstoneNetWorkModule>();

        CreateGameLogicModule<TrainingNetWorkModule>();

        CreateBattleLogicModule<BattleMapSystem>();
        CreateBattleLogicModule<BattleCenter>();
        CreateBattleLogicModule<YimoBattleModule>();

        //FTE教學系統
        CreateSystemModule<TeachingModule>();
        CreateSystemModule<TeachingNetWorkModule>();

        CreateGameLogicModule<Role_NewDestinyModule>();
        CreateGameLogicModule<RoleLibraryNetWorkModule>();
        CreateGameLogicModule<GrownUpModule>();

        CreateGameLogicModule<GoddessWishPoolModule>();

        CreateBattleLogicModule<CoBattleModule>();
    }

    #region 模組工廠
    void AddDataModule(DataModuleBase iDataModuleBase)
    {
        Singleton<DataModuleMessage>.Ins.AddDataModuleBase(iDataModuleBase);
    }

    /// <summary>
    /// Gives the name prefix for the next module, e.g. "5(singleton)_" when five modules exist.
    /// </summary>
    string GetPrefixStr()
    {
        return m_NextCreateSysObjectWithID + "(singleton)_";
    }

    /// <summary>
    /// The four wrappers differ only in the category root; the callback becomes the module's
    /// InitComplete_OutCallBack.
    /// </summary>
    void CreateSystemModule<Q>(Action iComplestCallBack = null) where Q : DataModuleBase
    {
        CreateSingletonModule<Q>(eModuleType.System, iComplestCallBack);
    }

    void CreateMessageModule<S>(Action iComplestCallBack = null) where S : DataModuleBase
    {
        CreateSingletonModule<S>(eModuleType.Message, iComplestCallBack);
    }

    public void CreateBattleLogicModule<R>(Action iComplestCallBack = null) where R : DataModuleBase
    {
        CreateSingletonModule<R>(eModuleType.BattleLogic, iComplestCallBack);
    }

    public void CreateGameLogicModule<R>(Action iComplestCallBack = null) where R : DataModuleBase
    {
        CreateSingletonModule<R>(eModuleType.GameLogic, iComplestCallBack);
    }

    /// <summary>
    /// Transform.Find with a plain name searches only direct children of this object.
    /// </summary>
    void InitFindModuleClassifyRoot()
    {
        m_SystemModulesClassifyRoot = transform.Find("SystemModules");
        m_GameLogicModulesClassifyRoot = transform.Find("GameLogicModules");
        m_MessageModulesClassifyRoot = transform.Find("MessageModules");
        m_BattleModulesClassifyRoot = transform.Find("BattleModules");
    }

    /// <summary>
    /// Destroys every module under the four roots. The manager is not under any root, so it
    /// survives; Destroy takes effect at the end of the frame, so the objects are still present
    /// until then.
    /// </summary>
    void DeleteModuleAll()
    {
        DeleteChildModule(m_SystemModulesClassifyRoot);
        DeleteChildModule(m_GameLogicModulesClassifyRoot);
        DeleteChildModule(m_MessageModulesClassifyRoot);
        DeleteChildModule(m_BattleModulesClassifyRoot);
    }

    void DeleteChildModule(Transform iTransform)
    {
        foreach (Transform child in iTransform) { UnityEngine.Object.Destroy(child.gameObject); }
    }
    #endregion

    /// <summary>
    /// Runs the asset-row reload and then the language reload as coroutines on this manager, and
    /// calls iOutCallBack, if given, only after both finish.
    /// </summary>
    public void LoadAssetRowAfterSoftUpdate(Action iOutCallBack)
    {
        StartCoroutine(Singleton<AssetRowModule>.Ins.StartLoadAssetRow_AfterSoftUpdate(() =>
        {
            StartCoroutine(Singleton<LanguageModule>.Ins.StartLoadLanguageFile_AfterSoftUpdate(() =>
            {
                if (iOutCallBack != null)
                {
                    iOutCallBack();
                }
            }));
        }));
    }

    /// <summary>
    /// Creates SettingsModule, and once it completes, loads the settings and relays progress. Any
    /// value other than exactly 1 is passed on and returns early; at 1, FinalModule builds the
    /// remaining modules, the settings check runs, and the caller gets 1. For example, reports of
    /// 0.5 and then 1 give callback(0.5), then FinalModule, then callback(1).
    /// </summary>
    public void CreateSettingsModule_and_LoadSettings(Action<float> iComplete_OutCallBack)
    {
        CreateSystemModule<SettingsModule>(() =>
        {
            StartCoroutine(Singleton<SettingsModule>.Ins.StartLoadSettings((progerss) =>
            {
                if (progerss != 1)
                {
                    if (iComplete_OutCallBack != null)
                    {
                        iComplete_OutCallBack(progerss);
                    }
                    return;
                } 

                FinalModule();
                Singleton<SettingsModule>.Ins.Settings_DataLogicCheck();

                if (iComplete_OutCallBack != null)
                {
                    iComplete_OutCallBack(1);
                }
            }));
        });
    }

    #region 找到Module Classify Root

    /// <summary>
    /// Any type without a case, such as None, gives null.
    /// </summary>
    Transform GetClassifyRoot(eModuleType iModuleType)
    {
        Transform tModuleClassifyRoot = null;
        switch (iModuleType)
        {
            case eModuleType.System: tModuleClassifyRoot = m_SystemModulesClassifyRoot; break;
            case eModuleType.GameLogic: tModuleClassifyRoot = m_GameLogicModulesClassifyRoot; break;
            case eModuleType.Message: tModuleClassifyRoot = m_MessageModulesClassifyRoot; break;
            case eModuleType.BattleLogic: tModuleClassifyRoot = m_BattleModulesClassifyRoot; break;
        }
        return tModuleClassifyRoot;
    }
    #endregion

    /// <summary>
    /// Creates one module of type T, or logs and does nothing if one exists. Types are compared by
    /// their full name string.
    /// </summary>
    void CreateSingletonModule<T>(eModuleType iModuleType, Action iComplestCallBack = null) where T : DataModuleBase
    {
        // A second creation of the same type is refused, and its callback is dropped.
        if (Singleton<T>.isSingletonExist())
        {
            Debug.LogError(typeof(T).ToString() + " is already exist, can't create");
            return;
        }
        // Rejects any T already placed in the scene; the manager is exempt because it is always
        // present as this object.
        if (UnityEngine.Object.FindObjectsOfType(typeof(T)).Length >= 1 && typeof(T).ToString() != typeof(DataModuleManager).ToString())
        {
            Debug.LogError(typeof(T).ToString() + "[Singleton error] 場景上原先就已經存在的實體 >= 1 ");
            return;
        }
        Component tComponent = null;
        if (typeof(T).ToString() == typeof(DataModuleManager).ToString())
        {
            // The manager reuses this object, which is renamed, e.g.
            // "Name_2(singleton)_DataModuleManager".
            name = name + "_" + m_NextCreateSysObjectWithID.ToString() + "(singleton)_" + typeof(DataModuleManager).ToString();
            tComponent = this;
        }
        else
        {
            GameObject tModuleObject = new GameObject(GetPrefixStr() + typeof(T).ToString());
            tModuleObject.transform.parent = GetClassifyRoot(iModuleType);
            // AddComponent runs Awake immediately but Start only later, so the callback set just
            // below is visible from Start, as DataModuleMessage uses it, but not from Awake.
            tComponent = tModuleObject.AddComponent<T>();
        }
        Singleton<T>.InsertSingletonFromHierarchy<T>();
        Singleton<T>.Ins.InitComplete_OutCallBack = iComplestCallBack;
        // The early returns skip this, so IDs count only modules that were actually created.
        m_NextCreateSysObjectWithID++;
        AddDataModule(tComponent as DataModuleBase);
    }

    /// <summary>
    /// The manager ignores messages and has nothing to prepare before a restart.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
}

/*
 * Applies the shared scene state each main UI screen needs when it starts, refreshes or closes.
 * That state covers which render-texture camera is active, whether the home background scene is
 * shown, which lighting preset is loaded, and which currencies and top-bar parts the global
 * non-stack UI shows. SetAllGlobalSetting picks a branch from the runtime type of the screen
 * passed in and reads branch-specific arguments from iObjects, usually an eSettingState first and
 * sometimes a Type or a view second. The branches act on other singletons such as
 * UIPreferecneModule's CurrentHomeBGScene, Home_UIView, SceneModule, UIViewRTCameraModule and
 * Global_NoneStackUI_All_UIView. CloseHomeBaseInfoAndIsActiveBackground bundles the common step of
 * hiding home info and toggling the background.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds no fields of its own; every setting it applies lives in other singleton modules, so each
/// call simply pushes the chosen branch's settings onto them again.
/// </summary>
public class GlobalSettingModule : DataModuleBase
{
    /// <summary>
    /// Both lifecycle overrides are empty: there is no module state to clear, and the restart
    /// callback passed in is not invoked here.
    /// </summary>
    public override void OnDataModuleMessage(params object[] iObjects) { }
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack) { }
    public GlobalSettingModule() { }

    /// <summary>
    /// Dispatches on the runtime type of iUIType, and the first matching branch wins. Branches that
    /// compare GetType().ToString() with a type name match only that exact class, while `is`
    /// branches also match subclasses, so a screen derived from a listed view falls into its
    /// parent's branch unless a branch for it comes earlier. Branches that read iObjects[0] or
    /// iObjects[1] without a length check throw on a shorter array, so callers must pass what each
    /// branch reads.
    /// </summary>
    public void SetAllGlobalSetting(MainUIBase iUIType, params object[] iObjects)
    {
        // Full type name including namespace, used by the exact-type string comparisons below.
        string _UIName = iUIType.GetType().ToString();

        if (iUIType is SectionReady_OB)
        {
            // With any argument, iObjects[0] must be a SectionReady_OB.eStage_OpenFrom. Only a
            // MainLevel origin restores lighting, the home scene, the home camera and currencies,
            // and every origin returns before the stage RT camera and Login lighting below are
            // applied.
            if (iObjects.Length > 0)
            {
                if ((SectionReady_OB.eStage_OpenFrom)iObjects[0] == SectionReady_OB.eStage_OpenFrom.MainLevel) 
                {
                    Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    Singleton<Home_UIView>.Ins.OpenHomeCamera();
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                                    , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                }
                return;
            }
            // With no arguments: select the stage RT camera, show the home scene only for Daily
            // difficulty, then always load the Login lighting preset whatever the difficulty.
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("RTCamera_Stage");

            // Null-guarded, unlike the MainLevel path above, so a missing home scene just skips
            // this step.
            if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene!= null &&
                Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily)
                {
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                Singleton<Home_UIView>.Ins.OpenHomeCamera();
                }

            Singleton<SceneModule>.Ins.ChangeLighttingSettings("Login");
        }
        else if (_UIName == typeof(Area_UIView_new).ToString() || _UIName == typeof(Area_UIView_OB).ToString())
        {
            // Area screens hide the home background, close the whole upper bar and show Energy as
            // the only currency.
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("RTCamera_Stage");
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetUpperAllClose);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency, eCurrencyType.Energy);
        }
        else if (iUIType is RoleGrowth_Team)
        {
            // The && short-circuit keeps the int cast from running on an empty array, and
            // iObjects[0] must be a boxed int. Example: 200000001 gives Coin, Diamond, Energy; 123
            // gives Diamond, Energy, Coin_Activity; 0 or no argument falls to the default Coin,
            // Diamond, Energy.
            if (iObjects.Length > 0 && (int)iObjects[0] > 0)
            {
                int _itemID = (int)iObjects[0];
                // Only the three listed IDs keep the standard bar; any other positive ID swaps
                // Coin for the activity coin.
                if (_itemID == 200000050 || _itemID == 200000001 || _itemID == 200000002)
                {
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                                                                                            eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                }
                else
                {
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                                                                                            eCurrencyType.Diamond, eCurrencyType.Energy,eCurrencyType.Coin_Activity);
                }
            }
            else
            {
                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                                                                                            eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
            }

        }
        else if (_UIName == typeof(CharacterGrowth_Steam_UIView).ToString())
        {
            // Only OnStart and OnUpdate are handled; any other state value does nothing in this
            // branch.
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                case eSettingState.OnUpdate:
                    Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
                    // activityCoinItemID is a field on PlayerModule that the WuDouPvP branch below
                    // also writes; its 200000042 passes this check because it is positive and not
                    // one of the three IDs, so Coin_Activity is shown. Zero, a negative value or
                    // one of the three IDs keeps the default bar.
                    int activityCoinItemID = Singleton< PlayerModule>.Ins.activityCoinItemID;
                    if (activityCoinItemID >0 &&activityCoinItemID != 200000002 && activityCoinItemID != 200000050 && activityCoinItemID != 200000001)
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                        eCurrencyType.Diamond, eCurrencyType.Energy, eCurrencyType.Coin_Activity);
                    }
                    else
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency,
                         eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    }

                    // Static RT camera helper on the edit-team base view, the same call the
                    // edit-team branch below makes.
                    EditTeamUIView_Base.OpenRTCamera();
                    break;
            }
        }
        else if (iUIType is Coliseum_UIView)
        {
            // OnStart hides home info but keeps the background visible, then jumps via goto to the
            // OnUpdate steps, so both states share the lighting and currency refresh.
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:

                    // iObjects[1], when present, must be a Type. Only Yimo_MainUI, PvP_MainUI or
                    // WuDouPvP_MainUI as target reactivates the home background and camera;
                    // without a second argument the background is left as it is.
                    if (iObjects.Length > 1)
                    {
                        Type _targetUI = (Type)iObjects[1];
                        if (_targetUI.Equals(typeof(Yimo_MainUI)) || _targetUI.Equals(typeof(PvP_MainUI)) || _targetUI.Equals(typeof(WuDouPvP_MainUI)))
                        {
                            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                            Singleton<Home_UIView>.Ins.OpenHomeCamera();
                        }
                    }

                    // Lighting follows the home scene's name on both states, after any background
                    // change above.
                    Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                                    , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    break;
            }
        }
        else if (_UIName == typeof(Home_UIView).ToString())
        {
            // Returning home points the RT camera at the home hero root, hides three child groups
            // by name, then shows the scene and applies its lighting.
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("home_hero_root");
            if(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            {
                // A plain-name Transform.Find looks only at direct children and returns null when
                // none matches, so a background scene lacking any of these children is still
                // handled.
                Transform _tran = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform.Find("team_hero");
                if(_tran != null)
                {
                    _tran.gameObject.SetActive(false);
                }

                _tran = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform.Find("goddess_hero");
                if (_tran != null)
                {
                    _tran.gameObject.SetActive(false);
                }

                _tran = Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.transform.Find("challenge_main");
                if (_tran != null)
                {
                    _tran.gameObject.SetActive(false);
                }

                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
            }

            // The full upper bar, standard currencies, player info and marquee are restored after
            // the scene work above.
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetUpperAllOpen);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                            , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.ResetPlayerInfo);
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(Global_Marquee_UIView.eMarqueeType.Open);
            Singleton<EquipModule>.Ins.CheckAndUpdate_forEqCollection();

            Singleton<RecommendModule>.Ins.OnPlayerLvCheck();
            // iObjects[0] is cast to Type without a test, so this branch throws when called with
            // no arguments or with a first argument that is not a Type.
            Singleton<RecommendModule>.Ins.OnReturnHomeCheck((Type)iObjects[0]);
        }
        else if (_UIName == typeof(AccountInfo_UIView).ToString())
        {
            // Account info only closes the upper bar; background and camera are left unchanged.
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetUpperAllClose);
        }
        else if (_UIName == typeof(Experiment_Main_UIView).ToString())
        {
            // The three experiment screens run identical steps: the level RT camera plus
            // home-scene lighting, without changing whether the scene is shown.
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("RTCamera_Level");
            Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
        }
        else if (_UIName == typeof(Experiment_Team_UIView).ToString())
        {
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("RTCamera_Level");
            Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
        }
        else if (_UIName == typeof(Experiment_Editor_UIView).ToString())
        {
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("RTCamera_Level");
            Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
        }
        else if (iUIType is PvP_MainUI)
        {
            // Both OnStart and OnUpdate hide the home background, switch to the PvP currency set,
            // then activate the view's own RT camera through the cast instance.
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                case eSettingState.OnUpdate:
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                         , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Coin_PVP);
                    (iUIType as PvP_MainUI).OnActivityRTCamera();
                    break;
                // OnDestroy is listed but does nothing, the same as any unlisted state.
                case eSettingState.OnDestroy:
                    break;
            }
        }
        else if (iUIType is DailyMission_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                // OnStart closes the upper bar, hides home info and background, then opens the
                // view's NPC camera.
                case eSettingState.OnStart:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetUpperAllClose);
                    CloseHomeBaseInfoAndIsActiveBackground(false);
                    (iUIType as DailyMission_UIView).OpenNpcCamera();
                    break;
                // Reversed fall-through: OnUpdate first shows any pending VIP level-up, then jumps
                // to OnStart so the same layout is applied again.
                case eSettingState.OnUpdate:
                    Singleton<VipModule>.Ins.ShowVipLevelUp();
                    goto case eSettingState.OnStart;
                case eSettingState.OnDestroy:
                    // Closing brings back the home info objects and the background that OnStart
                    // hid.
                    Singleton<Home_UIView>.Ins.OpenHomeInfoObjs();
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    break;

            }
        }

        else if (iUIType is DrawCard_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                // OnStart hides home info and background, then goes to OnUpdate for the draw-card
                // currency set.
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(false);
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                                    , eCurrencyType.Coin_drawCard, eCurrencyType.Diamond, eCurrencyType.Coin);
                    break;
                case eSettingState.OnDestroy:
                    // iObjects[1] is tested as a view instance, not a Type, so a Type passed here
                    // never matches. Returning to Home_UIView restores both info and background;
                    // otherwise the background comes back only while a RoleGrowth_UIView is still
                    // on the UI stack.
                    if (iObjects[1] is Home_UIView)
                    {
                        Singleton<Home_UIView>.Ins.OpenHomeInfoObjs();
                        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    }
                    else if(Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(RoleGrowth_UIView)))
                    {
                        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    }
                    break;
            }
        }
        else if (iUIType is DrawCard_New2UIView)
        {
            // Same per-state handling as DrawCard_UIView, with the steps repeated for this view.
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(false);
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                              , eCurrencyType.Coin_drawCard, eCurrencyType.Diamond, eCurrencyType.Coin);
                    break;
                case eSettingState.OnDestroy:
                    if (iObjects[1] is Home_UIView)
                    {
                        Singleton<Home_UIView>.Ins.OpenHomeInfoObjs();
                        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    }
                    else if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(RoleGrowth_UIView)))
                    {
                        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    }
                    break;
            }
        }

        else if (iUIType is RoleGrowth_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    // Unlike most screens, OnStart keeps the background visible and reopens the
                    // home camera before the shared OnUpdate steps.
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    Singleton<Home_UIView>.Ins.OpenHomeCamera();
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:
                    // In iPhone X mode only Coin is shown; otherwise Energy, Coin and Diamond, in
                    // that order.
                    if (TeldatiaDefineStatic.IsiPhoneXMode)
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                             , eCurrencyType.Coin);
                    }
                    else
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                             , eCurrencyType.Energy, eCurrencyType.Coin, eCurrencyType.Diamond);
                    }
                    break;
                case eSettingState.OnDestroy:
                    // The skill point notification is refreshed first. Home info is then opened or
                    // closed depending on whether iObjects[1], an instance, is Home_UIView, and
                    // the background is not touched.
                    Singleton<PlayerModule>.Ins.OnSettingSkillPointNotification();
                    if (iObjects[1] is Home_UIView)
                    {
                        Singleton<Home_UIView>.Ins.OpenHomeInfoObjs();
                    }
                    else
                    {
                        Singleton<Home_UIView>.Ins.CloseHomeInfoObjs();
                    }
                    break;
            }
        }
        else if (iUIType is TrainingMain_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                // OnStart opens the training camera through the cast instance before the shared
                // OnUpdate steps.
                case eSettingState.OnStart:
                    (iUIType as TrainingMain_UIView).OpenTrainingCamera();
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                         , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    // activeSelf is the scene object's own active flag. Home info and background
                    // are hidden only while that flag is set, so an already hidden background also
                    // leaves home info untouched.
                    if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.activeSelf)
                    {
                        CloseHomeBaseInfoAndIsActiveBackground(false);
                    }
                    break;
                case eSettingState.OnDestroy:
                    // Closing restores home info and shows the background again.
                    Singleton<Home_UIView>.Ins.OpenHomeInfoObjs();
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    break;
            }
        }

        else if (iUIType is TeamUIView_Base || iUIType is Experiment_Team_UIView)
        {
            // Team screens only refresh the standard currency set.
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                          , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
        }
        else if (iUIType is EditTeamUIView_Base || iUIType is WorldBoss_EditTeamUIView_CBT2 || iUIType is Experiment_Editor_UIView)
        {
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                     , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
            // The shared static RT camera is opened after the currency message for every type this
            // branch matches.
            EditTeamUIView_Base.OpenRTCamera();
        }
        else if (iUIType is WorldBoss_UIView_CBT2)
        {

            // The boss BGM is requested on every call for this screen; no state argument is read.
            Singleton<SoundModule>.Ins.PlayBGM("Boss-Fight1");
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                          , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
        }
        else if (iUIType is Global_MainUI_GetMaterial)
        {
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetUpperAllClose);
            // iObjects[0].ToString() matches whether the caller passes a Type or a string holding
            // the full type name, since Type.ToString returns that name. Only a stage-ready or
            // draw-card screen restores lighting, background and home camera; the upper bar is
            // closed in every case.
            if (iObjects[0].ToString() == typeof(SectionReady_UIView).ToString()
                || iObjects[0].ToString() == typeof(DrawCard_UIView).ToString()
                || iObjects[0].ToString() == typeof(DrawCard_New2UIView).ToString())
            {
                Singleton<SceneModule>.Ins.ChangeLighttingSettings(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                Singleton<Home_UIView>.Ins.OpenHomeCamera();
            }
        }
        else if (iUIType is DailyMissionArea_OB)
        {
            // Uses the stage RT camera and standard currencies, and shows the home scene with its
            // camera only if one exists.
            Singleton<UIViewRTCameraModule>.Ins.SetRTCameraByName("RTCamera_Stage");
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                            , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
            if(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
            {
                Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                Singleton<Home_UIView>.Ins.OpenHomeCamera();
            }

        }
        else if (iUIType is Ceremony_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                case eSettingState.OnUpdate:
                    // Shows the background but closes the home 3D function objects and opens the
                    // currency info panel, sending no SetCurrency message.
                    Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);
                    Singleton<Home_UIView>.Ins.CloseHome3D_FunObjs();
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OpenCurrencyInfo);
                    break;
                case eSettingState.OnDestroy:
                    break;
            }
        }

        else if (iUIType is AdventureSystem_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                case eSettingState.OnUpdate:
                    // Both states hide home info and background and set the standard currencies.
                    CloseHomeBaseInfoAndIsActiveBackground(false);
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                  , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    break;
            }
        }
        else if (iUIType is ActivityArea_UIVIew_New)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                case eSettingState.OnUpdate:
                    // Null-guarded hide of the background, then home info is closed. The currency
                    // choice repeats the activityCoinItemID rule used for
                    // CharacterGrowth_Steam_UIView.
                    if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null)
                    {
                        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                    }
                    Singleton<Home_UIView>.Ins.CloseHomeInfoObjs();
                    int activityCoinItemID = Singleton< PlayerModule>.Ins.activityCoinItemID;
                    if (activityCoinItemID >0 && activityCoinItemID != 200000002 && activityCoinItemID != 200000050 && activityCoinItemID != 200000001)
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                  , eCurrencyType.Diamond, eCurrencyType.Energy,eCurrencyType.Coin_Activity);
                    }
                    else
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                 , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    }
                    break;
            }
        }
        else if (iUIType is RoleLibrary_Main)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                case eSettingState.OnUpdate:
                    // The background stays visible on both states; OnDestroy only reopens home
                    // info.
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                                     , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    break;
                case eSettingState.OnDestroy:
                    Singleton<Home_UIView>.Ins.OpenHomeInfoObjs();
                    break;

            }
        }
        else if (iUIType is WuDouPvP_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    (iUIType as WuDouPvP_MainUI).OnActiveCamera();
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:
                    // Writes 200000042 into the activityCoinItemID field on PlayerModule before
                    // the SetCurrency message that includes Coin_Activity; the
                    // CharacterGrowth_Steam and ActivityArea branches read this same field.
                    Singleton<PlayerModule>.Ins.activityCoinItemID = 200000042;
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                                     , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Coin_Activity);
                    // The background is hidden after the currency message, on OnStart and OnUpdate
                    // alike.
                    Singleton <UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
                    break;
                case eSettingState.OnDestroy:
                    break;
            }
        }
        else if(iUIType is Alliance_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    // Owning an alliance hides the background and activates the view's RT camera;
                    // otherwise the background stays visible. Both paths then run the OnUpdate
                    // steps.
                    if ((iUIType as Alliance_MainUI).IsOwendAlliance())
                    {
                        CloseHomeBaseInfoAndIsActiveBackground(false);

                        (iUIType as Alliance_MainUI).OnActiveRTCamera();
                    }
                    else
                    {
                        CloseHomeBaseInfoAndIsActiveBackground(true);
                    }
                    goto case eSettingState.OnUpdate;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                                     , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Coin_Alliance);
                    // Chat bounce is turned on only for players in an alliance; this branch sends
                    // nothing to turn it off.
                    if (Singleton<AllianceModule>.Ins.IsJoinAlliance)
                    {
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceTrue);
                    }
                    break;
                case eSettingState.OnDestroy:
                    break;
            }
        }
        else if (iUIType is Backpack_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                // Backpack, compose, ranking, achievement and friend screens act only on OnStart;
                // true keeps the background, and false, used by ranking, hides it.
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    break;
            }
        }
        else if (iUIType is Compose_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    break;
            }
        }
        else if (iUIType is Ranking_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(false);
                    break;
            }
        }
        else if (iUIType is Achievment_UIView)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    break;
            }
        }
        else if (iUIType is Friend_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    break;
            }
        }
        else if (iUIType is Yimo_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                // OnStart keeps the background, OnUpdate sets standard currencies, and OnDestroy
                // only reopens the home camera.
                case eSettingState.OnStart:
                    CloseHomeBaseInfoAndIsActiveBackground(true);
                    break;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                         ,eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    break;
                case eSettingState.OnDestroy:
                    Singleton<Home_UIView>.Ins.OpenHomeCamera();
                    break;
            }
        }
        else if (iUIType is LoginReWardNewPlayer_Main_UIview)
        {
            // Reads no arguments. Every call hides home info and background, closes the shared RT
            // camera and the info and chat panels, and stops the chat bounce.
            CloseHomeBaseInfoAndIsActiveBackground(false);
            EditTeamUIView_Base.CloseRTCamera();
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.CloseInfoAndChat);
            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetChatBounceFalse);
        }
        else if (iUIType is Global_MainUI_FirstIAP_Banner) { }
        else if (iUIType is Vip_UIView) { }
        else if (iUIType is IAPStore_UIView) { }
        else if (iUIType is Goddess_UIView) { }
        else if (iUIType is Store_UIView) { }
        else if (iUIType is ActivityMain_UIView) { }
        else if (iUIType is AstrolabeList_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                // The two astrolabe screens hide home info except the model on OnStart and refresh
                // standard currencies on OnUpdate.
                case eSettingState.OnStart:
                    Singleton<Home_UIView>.Ins.CloseInfo_ExceptModel();
                    break;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                      , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    break;
                case eSettingState.OnDestroy:
                    break;
            }
        }
        else if (iUIType is AstrolabeAssemble_MainUI)
        {
            switch ((eSettingState)iObjects[0])
            {
                case eSettingState.OnStart:
                    Singleton<Home_UIView>.Ins.CloseInfo_ExceptModel();
                    break;
                case eSettingState.OnUpdate:
                    Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetCurrency
                                                                      , eCurrencyType.Coin, eCurrencyType.Diamond, eCurrencyType.Energy);
                    break;
                case eSettingState.OnDestroy:
                    break;
            }
        }
        else if (iUIType is WebPlacard_MainUI) { }
        else if (iUIType is GemCompose_MainUI) { }
        else
        {
            // Reached only by types with no branch above; the empty branches keep their listed
            // screens from changing anything and from reaching this log.
            UnityEngine.Debug.LogError(_UIName + ",找不到對應的 typeofClass");
        }
    }

    /// <summary>
    /// Always closes home info objects first, then sets the background scene's active flag to
    /// iIsOpen, so true shows it and false hides it. CurrentHomeBGScene is used without a null
    /// check, so a home scene must already be loaded.
    /// </summary>
    void CloseHomeBaseInfoAndIsActiveBackground(bool iIsOpen)
    {
        Singleton<Home_UIView>.Ins.CloseHomeInfoObjs();
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(iIsOpen);
    }
}

/*
 * Sets up and finishes battles of several kinds: PVP, WuDouPVP, cross-server world boss,
 * co-battle, YiMo, PVE, tutorial and experiment. Most modes follow one path. The method shows the
 * loading screen, stores the caller's callback in a field, unloads bundles, closes the UI, hides
 * the home background and hands the teams to BattleValueInterFace with an end handler. That
 * handler reopens the UI, invokes the stored callback and unloads bundles. PVE and experiment
 * battles first stage their inputs in fields through SetMemberValue, because an optional story may
 * play before StartPVEBattle or StartExperimentBattle reads them. BattleAddVfxObj spawns
 * configured effect prefabs at target objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.teldatia.game.protobuf;
/// <summary>
/// 戰鬥模組
/// </summary>
public class Battle : DataModuleBase
{
    #region 全域變數
    //戰鬥參數
    //是  觀看新手戰鬥
    private bool mIsTorturial;
    //關卡SECTIONID
    private int m_stageSectionId;
    //token
    private int m_token;
    //獎勵票數
    private int m_rewardAmount;
    //自己隊伍的資料
    private RoleMain[] m_playerTeamData;

    // 暫存前一次進入  EP2的初始戰鬥參數
    private int mPreSectionId;
    /// <summary>
    /// Together with mPreSectionId, these fields hold the entry PVE inputs while a teaching
    /// pre-battle runs in their place. ClearPreBattleData resets them to -1 and null at the start
    /// of every PVE call.
    /// </summary>
    private int mPreToken;
    private List<GetObjClass> mPreRewardList;
    private RoleMain[] mPrePlayerTeamData;
    /// <summary>
    /// This is the caller's original PVE callback. BackToNormalBattle wraps it when it replays the
    /// saved battle.
    /// </summary>
    private Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> mPrePVE_complete_CallBack;

    //戰鬥結束 CallBack
    private Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> mPVE_CallBack;
    /// <summary>
    /// PVP and WuDouPVP share this field, so starting one while the other is pending replaces the
    /// earlier caller's callback.
    /// </summary>
    private Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> mPVP_CallBack;
    /// <summary>
    /// GlobalFight sets this field. GlobalFightCallBack and NewCoBattleCallBack both read it.
    /// </summary>
    private Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> mGlobalFight_CallBack;
    /// <summary>
    /// NewCoBattleFight sets this field and Co_BattleCallBack invokes it.
    /// </summary>
    private Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> mCo_Battle_CallBack;
    /// <summary>
    /// YiMoFight sets this field and YiMoFightCallBack invokes it.
    /// </summary>
    private Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> mYiMoBattle_CallBack;
    #endregion

    #region Override
    /// <summary>
    /// 處理資料模組之間的傳遞訊息
    /// </summary>
    /// <param name="iObjects"></param>
    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    /// <summary>
    /// 準備重啟動遊戲
    /// </summary>
    /// <param name="iPrepareForDestroyEndCallBack"> 準備完畢CallBack</param>
    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
    #endregion
    #region 功能

    /// <summary>
    /// Stages every PVE input that later asynchronous steps read. StartPVEBattle reads the section,
    /// token, reward amount, team and tutorial flag, and PVECompleteCallBack reads mPVE_CallBack.
    /// It must therefore run before BeforeStartBattle.
    /// </summary>
    private void SetMemberValue(int iStageSectionId, int iToken
        , List<GetObjClass> iRewardList, RoleMain[] iPlayerTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVE_complete_CallBack,bool iIsTorturial=false)
    {
        //  戰鬥有關的數據
        mIsTorturial = iIsTorturial;
        m_stageSectionId = iStageSectionId;
        m_token = iToken;
        // The reward list is reduced to a single count here, so StartPVEBattle receives only a
        // number, not the list.
        m_rewardAmount = GetRewardAmout(iRewardList);
        m_playerTeamData = iPlayerTeamData;
        //  Call Back
        mPVE_CallBack = iPVE_complete_CallBack;
    }

    /// <summary>
    /// Resets the saved entry battle so data from an earlier teaching pre-battle cannot be replayed
    /// by BackToNormalBattle. Section and token use -1, and the references use null.
    /// </summary>
    private void ClearPreBattleData()
    {
        mPreSectionId = -1;
        mPreToken = -1;
        mPreRewardList = null;
        mPrePlayerTeamData = null;
        mPrePVE_complete_CallBack = null;

    }
    /// <summary>
    /// Stores references to the caller's list and array, not copies. Any later change the caller
    /// makes to them shows up when BackToNormalBattle replays the battle.
    /// </summary>
    private void CopyPreBattleData(int iStageSectionId, int iToken
    , List<GetObjClass> iRewardList, RoleMain[] iPlayerTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVE_complete_CallBack, bool iIsTorturial = false)
    {
        mPreSectionId = iStageSectionId;
        mPreToken = iToken;
        mPreRewardList = iRewardList;
        mPrePlayerTeamData = iPlayerTeamData;
        mPrePVE_complete_CallBack = iPVE_complete_CallBack;
    }

    /// <summary>
    /// This experiment overload sets only the section, token, team and mPVE_CallBack.
    /// StartExperimentBattle reads nothing else, so mIsTorturial and m_rewardAmount keep their
    /// earlier values.
    /// </summary>
    private void SetMemberValue(int iStageSectionId, int iToken, RoleMain[] iPlayerTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iExperimentBattleCallBack)
    {
        //  戰鬥有關的數據
        m_stageSectionId = iStageSectionId;
        m_token = iToken;
        m_playerTeamData = iPlayerTeamData;
        //  Call Back
        mPVE_CallBack = iExperimentBattleCallBack;
    }

    #region 算獎勵角色
    /// <summary>
    /// 獎勵個數
    /// </summary>
    /// <param name="iRewardList"></param>
    /// <returns></returns>
    private int GetRewardAmout(List<GetObjClass> iRewardList)
    {
        int mAmount = 0;
        // Merges every entry in the list into one object, so the counts below cover the whole
        // list.
        GetObjClass mObj=RPSUtility.Convert.GetObjClassMany_to_One(iRewardList);
        // The total is the sum of five list sizes. For example, 1 costume, 0 equips, 2 gems, 3
        // items and 0 roles give 6.
        mAmount += mObj.costumeList.Count;
        mAmount += mObj.equipList.Count;
        mAmount += mObj.gemList.Count;
        mAmount += mObj.itemList.Count;
        mAmount += mObj.roleList.Count;
        return mAmount;
    }
    #endregion

    #region PVP 開始戰鬥
    /// <summary>
    /// 執行對戰
    /// </summary>
    /// <param name="iToken">Token值</param>
    /// <param name="PlayerTeamData">PlayerTeamData</param>
    /// <param name="EnemyTeamData">EnemyTeamData</param>
    /// <param name="iPVP_complete_CallBack">戰鬥完的結果 CallBack</param>
    public void PVP(int iToken, RoleMain[] PlayerTeamData, RoleMain[] EnemyTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVP_complete_CallBack)
    {
        //  顯示讀取畫面
        Singleton<LoadingViewModule>.Ins.TipLoading(true);

        //  CallBack
        mPVP_CallBack = iPVP_complete_CallBack;

        //  卸載上個場景
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        //隱藏當前BG場景
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        //  初始化TeamInfoData
        BattleValueInterFace.InitBattleValueForPVP(iToken, PlayerTeamData, EnemyTeamData, (iBattleSceneGObj, iIsWinOrLose, iType) =>
        {

            //開UI
            Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();
            //更新當前場景
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iBattleSceneGObj;
            //  顯示場景
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);

            //  Call Back
            if (mPVP_CallBack != null)
            {
                // By this point the scene object returned by the battle has become the shown home
                // background. The caller's callback runs before the battle bundles are unloaded.
                mPVP_CallBack(iBattleSceneGObj, iIsWinOrLose, iType);
            }

            //  卸載戰鬥場景
            Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);


        });

        //  設定進行的模式
        Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.PvP_battle);
    }



    /// <summary>
    /// Does the same as PVP, but initialises through InitBattleValueForWuDouPVP and records
    /// eGameProgress.WuDouPVP. It shares mPVP_CallBack with PVP.
    /// </summary>
    public void WuDouPVP(int iToken, RoleMain[] PlayerTeamData, RoleMain[] EnemyTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVP_complete_CallBack)
    {
        //  顯示讀取畫面
        Singleton<LoadingViewModule>.Ins.TipLoading(true);

        //  CallBack
        mPVP_CallBack = iPVP_complete_CallBack;

        //  卸載上個場景
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        //隱藏當前BG場景
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        //  初始化TeamInfoData
        BattleValueInterFace.InitBattleValueForWuDouPVP(iToken, PlayerTeamData, EnemyTeamData, (iBattleSceneGObj, iIsWinOrLose, iType) =>
        {

            //開UI
            Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();
            //更新當前場景
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = iBattleSceneGObj;
            //  顯示場景
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(true);

            //  Call Back
            if (mPVP_CallBack != null)
            {
                // A null callback is allowed. The UI is still restored and the bundles are still
                // unloaded.
                mPVP_CallBack(iBattleSceneGObj, iIsWinOrLose, iType);
            }

            //  卸載戰鬥場景
            Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);


        });

        //  設定進行的模式
        Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.WuDouPVP);
    }
    #endregion


    #region 世界王 招呼大亂鬥 的戰鬥;
    /// <summary>
    /// 戰鬥結束呼叫原先呼叫端的CallBack (測試用Function)
    /// </summary>
    /// <param name="iO"></param>
    /// <param name="iWinorLost"></param>
    private void Co_BattleCallBack(GameObject iO, bool iWinorLost, BattleResult_UIView.eBattleResultBackType iCallBackType)
    {
        //開UI
        Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();

        // NewCoBattleFight passes this method as its end handler. The handler reads the callback
        // from mCo_Battle_CallBack rather than receiving it.
        if (mCo_Battle_CallBack != null)
        {
            mCo_Battle_CallBack(iO, iWinorLost, iCallBackType);
        }
        // Unloading comes after the caller's callback, so the callback runs while the battle
        // assets are still loaded.
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
    }
    #endregion
   
    #region 世界王 跨服

    /// <summary>
    /// Follows the shared start path. The end handler is a method, not a lambda, so the caller's
    /// callback must sit in mGlobalFight_CallBack before the battle starts.
    /// </summary>
    public void GlobalFight(int iTopScore, WorldBossGroupData iBattleGroup, int iBattleID, int iToken, RoleMain[] PlayerTeamData, RoleMain[] EnemyTeamData, RoleMain[] NPCTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallBack)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        // Stored before the battle is initialised, because GlobalFightCallBack can only reach the
        // caller's callback through this field.
        mGlobalFight_CallBack = iCallBack;
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        //隱藏當前BG場景
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        // All inputs pass straight through. GlobalFightCallBack is what runs when the fight ends.
        BattleValueInterFace.InitBattleValueForGlobalBattle(iTopScore, iBattleGroup, iBattleID, iToken, PlayerTeamData, EnemyTeamData, NPCTeamData, GlobalFightCallBack);
    }
    /// <summary>
    /// Unlike the PVP lambdas, this handler does not replace or reactivate CurrentHomeBGScene. It
    /// only reopens the UI, notifies the caller and unloads bundles.
    /// </summary>
    private void GlobalFightCallBack(GameObject iO, bool iWinorLost, BattleResult_UIView.eBattleResultBackType iCallBackType)
    {
        //開UI
        Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();

        if (mGlobalFight_CallBack != null)
        {
            mGlobalFight_CallBack(iO, iWinorLost, iCallBackType);
        }
        // Runs after the caller's callback, as in the other end handlers.
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
    }
    #endregion

    #region YiMo 吞噬
    /// <summary>
    /// Uses the same start path as GlobalFight. It adds iLeastPart, which is handed to
    /// InitBattleValueForYiMoBattle unchanged.
    /// </summary>
    public void YiMoFight(int iBattleID, int iToken, RoleMain[] PlayerTeamData, RoleMain[] EnemyTeamData, RoleMain[] NPCTeamData, List<int> iLeastPart, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallBack)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        mYiMoBattle_CallBack = iCallBack;
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        //隱藏當前BG場景
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        BattleValueInterFace.InitBattleValueForYiMoBattle(iBattleID, iToken, PlayerTeamData, EnemyTeamData, NPCTeamData,iLeastPart, YiMoFightCallBack);
    }

    /// <summary>
    /// End handler for YiMoFight. It reopens the UI, invokes the stored callback only when it is
    /// set, then unloads bundles.
    /// </summary>
    private void YiMoFightCallBack(GameObject iO, bool iWinorLost, BattleResult_UIView.eBattleResultBackType iCallBackType)
    {
        //開UI
        Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();

        if (mYiMoBattle_CallBack != null)
        {
             mYiMoBattle_CallBack(iO, iWinorLost, iCallBackType);
        }
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
    }

    #endregion




    #region 世界王 招呼大亂鬥 的戰鬥

    /// <summary>
    /// Co-battle start. It stores the caller's callback in mCo_Battle_CallBack and routes the
    /// fight's end through Co_BattleCallBack.
    /// </summary>
    public void NewCoBattleFight(int iTopScore, WorldBossGroupData iBattleGroup, int iBattleID, int iToken, RoleMain[] PlayerTeamData, RoleMain[] EnemyTeamData, RoleMain[] NPCTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iCallBack)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        mCo_Battle_CallBack = iCallBack;
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        //隱藏當前BG場景
        Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.SetActive(false);
        // The end handler passed here is Co_BattleCallBack, which reads the mCo_Battle_CallBack
        // set just above.
        BattleValueInterFace.InitBattleValueForNewCoBattle(iTopScore, iBattleGroup, iBattleID, iToken, PlayerTeamData, EnemyTeamData, NPCTeamData, Co_BattleCallBack);
    }
    private void NewCoBattleCallBack(GameObject iO, bool iWinorLost, BattleResult_UIView.eBattleResultBackType iCallBackType)
    {
        //開UI
        Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();

        if (mGlobalFight_CallBack != null)
        {
            mGlobalFight_CallBack(iO, iWinorLost, iCallBackType);
        }
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
    }
    #endregion


    #region PVE 開始戰鬥 
    /// <summary>
    /// 執行幫教學狂
    /// </summary>
    /// <param name="iPVE_complete_CallBack">戰鬥完的結果 CallBack</param>
    public void PVE_ForTutorial(Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVE_complete_CallBack)
    {
        // Tutorial path. It plays the "BeforeBattleTutorial" story, then loads the "OPScenes_00"
        // scene. When that scene's control reports its end, it re-enables the 2D camera and starts
        // the real tutorial PVE through CallRealTurtorise.
        Singleton<StoryPlayModule>.Ins.PlayStoryBattleTutorial("BeforeBattleTutorial", () =>
        {
            Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
            string mMapName = "OPScenes_00";
            //  讀取戰鬥場景
            Singleton<SceneModule>.Ins.LoadLevel(mMapName , (iGo) =>
            {
                // The loading screen is hidden as soon as the opening scene arrives, because that
                // scene plays before the battle.
                Singleton<LoadingViewModule>.Ins.TipLoading(false, -1);
                if (iGo != null)
                {
                    if (iGo.GetComponent<BattleTurtoise_SceneControl>() != null)
                    {
                        iGo.GetComponent<BattleTurtoise_SceneControl>().SetEndCallBack(() =>
                        {
                            Debug.LogError("設定2D Camera為true");
                            // Re-enabled before the real battle starts, since CallRealTurtorise
                            // goes straight into PVE.
                            Singleton<CameraModule>.Ins.Camera2D.enabled = true;
                            CallRealTurtorise(iPVE_complete_CallBack);

                        },mMapName);
                    }
                }
                else
                {
                    // If no scene object came back, the opening scene is skipped and the tutorial
                    // battle still starts.
                    CallRealTurtorise(iPVE_complete_CallBack);
                }
            });


        });
    }
    /// <summary>
    /// Builds the tutorial PVE. The section comes from battle settings, the team is fixed, the
    /// token is -1 and the reward list is empty. It passes iIsTorturial as true.
    /// </summary>
    private void CallRealTurtorise(Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVE_complete_CallBack)
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        int mSection = Singleton<BattleCenter>.Ins.GetBattleSettingValue((eBattleSettingsData.TorturialSectionID));
        List<RoleMain> mTemp = new List<RoleMain>();

        // The team order is the order these roles are added, and the array passed to PVE keeps it.
        mTemp.Add(new RoleMain(130000001));
        mTemp.Add(new RoleMain(130000003));
        mTemp.Add(new RoleMain(130000002));
        PVE(mSection, -1, new List<GetObjClass>(), mTemp.ToArray(), iPVE_complete_CallBack,true);
        //埋點
        Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_START_TUTORIAL, null);
    }


    /// <summary>
    /// 執行對戰
    /// </summary>
    /// <param name="iStageSectionId">關卡編號</param>
    /// <param name="iToken">Token</param>
    /// <param name="iRewardList">獎勵清單</param>
    /// <param name="iPlayerTeamData">選隊伍 DATA</param>
    /// <param name="iPVE_complete_CallBack">戰鬥完 CallBack</param>
    public void PVE(int iStageSectionId, int iToken
      , List<GetObjClass> iRewardList, RoleMain[] iPlayerTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iPVE_complete_CallBack, bool iIsTorturial = false)
    {
        //顯示讀取畫面
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        //清空找前置戰鬥暫存
        ClearPreBattleData();
        //卸載上個場景
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        // The TeachingModule is consulted only in teaching mode. Otherwise the requested battle
        // starts as given.
        if (TeldatiaDefineStatic.RunInTeachingMode)
        {
            // A non-null result means a teaching pre-battle replaces the requested one. The
            // requested inputs are saved so that BackToNormalBattle can run them afterwards.
            TeachingPreBattleData mTeachingPreBattleData = Singleton<TeachingModule>.Ins.IsNeedTriggerPreBattle(iStageSectionId);
            if (mTeachingPreBattleData != null)
            {
                //先把入口的戰鬥資訊記錄著，進來功課戰鬥,重新設定一組人馬
                CopyPreBattleData(iStageSectionId, iToken, iRewardList, iPlayerTeamData, iPVE_complete_CallBack, false);
                // The pre-battle always runs as a tutorial, whatever the caller passed.
                iIsTorturial = true;
                // Only this teaching ID swaps in a fixed four-role team. For every other teaching
                // ID the caller's team fights the pre-battle.
                if (mTeachingPreBattleData.checkTeachingID == 890000109)
                {  //打魔女的人馬湊兩隻
                    RoleMain mZit = new RoleMain(130000012);
                    RoleMain mQin = new RoleMain(130000014);
                    RoleMain mMia = new RoleMain(130000015);
                    //無名英雄
                    RoleMain mNobody = new RoleMain(130000200);

                    List<RoleMain> mTempList = new List<RoleMain>();
                    mTempList.Add(mZit);
                    mTempList.Add(mQin);
                    mTempList.Add(mMia);
                    mTempList.Add(mNobody);

                    // GetSortPosForTeam sets the final order, so the add order above does not
                    // decide positions.
                    mTempList = Singleton<RoleMainModule>.Ins.GetSortPosForTeam(mTempList);
                    iPlayerTeamData = mTempList.ToArray();
                }
                //設定戰鬥參數
                SetMemberValue(iStageSectionId, iToken, iRewardList, iPlayerTeamData, iPVE_complete_CallBack,iIsTorturial);
                //播放前  AP動畫  決定 是 切ＲＰＧ BATTLE 還是洗畫面 切 自動戰鬥Scene
                BeforeStartBattle();
            }
            else
            {
                //設定戰鬥參數
                SetMemberValue(iStageSectionId, iToken, iRewardList, iPlayerTeamData, iPVE_complete_CallBack, iIsTorturial);
                //播放前  AP動畫  決定 是 切ＲＰＧ BATTLE 還是洗畫面 切 自動戰鬥Scene
                BeforeStartBattle();
            }
        }
        else
        {
            //設定戰鬥參數
            SetMemberValue(iStageSectionId, iToken, iRewardList, iPlayerTeamData, iPVE_complete_CallBack, iIsTorturial);
            //播放前  AP動畫  決定 是 切ＲＰＧ BATTLE 還是洗畫面 切 自動戰鬥Scene
            BeforeStartBattle();
        }

    }
    /// <summary>
    /// Replays the battle saved by CopyPreBattleData. The iIsTorturial parameter is left at its
    /// default, so the replay is not a tutorial. The wrapper callback runs the saved callback only
    /// when it is set, then unloads bundles, and BeforeStartBattle restarts the story-and-fight
    /// path.
    /// </summary>
    private void BackToNormalBattle()
    {
        SetMemberValue(mPreSectionId, mPreToken
      , mPreRewardList, mPrePlayerTeamData, (iGo, iStatus, iType) =>
      {

          // The saved callback may be null, so it is checked before the call.
          if (mPrePVE_complete_CallBack != null)
          {
              mPrePVE_complete_CallBack(iGo, iStatus, iType);
          }
          //  卸載戰鬥場景
          Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);

      });
        //播放前  AP動畫  決定 是 切ＲＰＧ BATTLE 還是洗畫面 切 自動戰鬥Scene
        BeforeStartBattle();
    }
    #region 開始戰鬥
    /// <summary>
    /// Decides whether a pre-battle story plays before StartPVEBattle. In Activity difficulty, auto
    /// fight suppresses the story. In every other difficulty mPlay stays true. For example,
    /// Activity with IsNeedAutoFight true gives mPlay false, so the fight starts with no story.
    /// </summary>
    private void BeforeStartBattle()
    {
        string mResultName;
        bool mPlay = true;
        if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
        {
            mPlay = !Singleton<StageModule>.Ins.IsNeedAutoFight;
        }

        // The lookup runs before mPlay is checked. A story plays only when the section names a
        // movie that exists and mPlay is true.
        if (IsPlayStoryBeforeBattle(m_stageSectionId, out mResultName) && mPlay)
        {
            // StartPVEBattle is the story's completion action, so the fight starts only after the
            // story ends.
            Singleton<StoryPlayModule>.Ins.PlayStoryBeforeBattle(mResultName, StartPVEBattle);


            //  記錄當前遊戲進程
            Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.Story_beforeBattle);
        }
        else
        {
            StartPVEBattle();
        }
    }

    /// <summary>
    /// Reads only the fields staged by SetMemberValue. Those must be set before this runs, directly
    /// or after the story.
    /// </summary>
    private void StartPVEBattle()
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        //  初始化TeamInfoData
        BattleValueInterFace.InitBattleValueForPVE(m_stageSectionId, m_token, m_rewardAmount, m_playerTeamData, FightEndForPVE_CallBack, mIsTorturial);

        //  記錄當前遊戲進程
        Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.PvE_battle);

    }


    #endregion

    #region 戰鬥結果
    /// <summary>
    /// The after-battle story is considered only on a win, and the &amp;&amp; skips the lookup on a
    /// loss. The Activity auto-fight rule from BeforeStartBattle applies here too. Every branch
    /// ends in PVECompleteCallBack, directly or after the story.
    /// </summary>
    private void FightEndForPVE_CallBack(UnityEngine.GameObject iBattleSceneGObj, bool iWinOrLose, BattleResult_UIView.eBattleResultBackType iType)
    {
        string mResultName;
        if (iWinOrLose && IsPlayStoryAfterBattle(m_stageSectionId, out mResultName))
        {
            bool mPlay = true;
            if (Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity)
            {
                mPlay = !Singleton<StageModule>.Ins.IsNeedAutoFight;
            }
            if (mPlay)
            {
                //  播放戰鬥結束後的AP
                Singleton<StoryPlayModule>.Ins.PlayStoryAfterBattle(mResultName, () =>
                {
                    PVECompleteCallBack(iBattleSceneGObj, iWinOrLose, iType);
                });

                //  記錄當前遊戲進程
                Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.Story_afterBattle);
            }
            else
            {
                PVECompleteCallBack(iBattleSceneGObj, iWinOrLose, iType);
            }
        }
        else
        {
            PVECompleteCallBack(iBattleSceneGObj, iWinOrLose, iType);
        }
    }

    /// <summary>
    /// Same shape as the PVE end handler, but it looks up ExperimentSectionData and has no Activity
    /// or auto-fight check. A win with an existing after-movie plays the story first.
    /// </summary>
    private void FightEndForExperiment_CallBack(UnityEngine.GameObject iBattleSceneGObj, bool iWinOrLose, BattleResult_UIView.eBattleResultBackType iType)
    {
        string mResultName;
        if (iWinOrLose && IsPlayExperimentAfterBattle(m_stageSectionId, out mResultName))
        {
            //  播放戰鬥結束後的AP
            Singleton<StoryPlayModule>.Ins.PlayStoryAfterBattle(mResultName, () =>
            {

                PVECompleteCallBack(iBattleSceneGObj, iWinOrLose, iType);

            });
            //  記錄當前遊戲進程
            Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.Experiment_AFbattle);

        }
        else
        {
            PVECompleteCallBack(iBattleSceneGObj, iWinOrLose, iType);
        }
    }

    #endregion
    #endregion
    #region 實驗室
    /// <summary>
    /// 初始化模塊柏戶
    /// </summary>
    /// <param name="iSectionID"></param>
    /// <param name="iToken"></param>
    /// <param name="iPlayerTeamData"></param>
    /// <param name="iExperimentBattleCallBack"></param>
    public void InitExperimentBattle(int iSectionID, int iToken, RoleMain[] iPlayerTeamData, Action<UnityEngine.GameObject, bool, BattleResult_UIView.eBattleResultBackType> iExperimentBattleCallBack)
    {
        //顯示讀取畫面
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        //卸載上個場景
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
        //閉UI
        Singleton<GameProgressModule>.Ins.CloseUISystem();
        //schema 中 SectionData、MonsterGroupPokerData 關聯不存在，所以需要替換做掉在戰鬥就會找不到資料會錯。
        SetMemberValue(iSectionID, iToken, iPlayerTeamData, iExperimentBattleCallBack);


        string mResultName;
        // The lookup also fills mResultName, which holds the default value when the section has no
        // row.
        if (IsPlayExperimentBeforeBattle(m_stageSectionId, out mResultName))
        {
            //  播放戰鬥開始前的AP
            Singleton<StoryPlayModule>.Ins.PlayStoryBeforeBattle(mResultName, StartExperimentBattle);

            //  記錄當前遊戲進程
            Singleton<GameProgressModule>.Ins.SetCurrentGameProgress(eGameProgress.Experiment_BFbattle);

        }
        else
        {
            StartExperimentBattle();
        }

    }
    /// <summary>
    /// Records no game progress. Experiment_BFbattle is recorded only when the pre-battle story
    /// plays.
    /// </summary>
    private void StartExperimentBattle()
    {
        Singleton<LoadingViewModule>.Ins.TipLoading(true, -1);
        //  初始化TeamInfoData
        BattleValueInterFace.InitBattleValueForExperiment(m_stageSectionId, m_token, m_playerTeamData,
            FightEndForExperiment_CallBack);
    }

    #endregion

    #region 結束戰鬥
    /// <summary>
    /// Shared finish for PVE and experiment battles. It invokes mPVE_CallBack without a null check,
    /// so callers of PVE and InitExperimentBattle must pass a callback.
    /// </summary>
    private void PVECompleteCallBack(UnityEngine.GameObject iBattleSceneGObj, bool iWinOrLose, BattleResult_UIView.eBattleResultBackType iType)
    {
        //開UI
        Singleton<GameProgressModule>.Ins.PlotOrFight_ToUISystem();

        // Runs after the UI is reopened and before the battle bundles are unloaded.
        mPVE_CallBack(iBattleSceneGObj, iWinOrLose, iType);
        //  卸載戰鬥場景
        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle(string.Empty);
    }
    #endregion

    #region 數據處理

    /// <summary>
    /// Chooses the table by ID and difficulty. An ID of 129000000 or above always reads
    /// SpecialSectionData, wrapped as StageSectionData. Below that, Daily and Activity read
    /// SpecialSectionData and other difficulties read StageSectionData. For example, 129000005 in
    /// any difficulty uses the special table.
    /// </summary>
    private bool IsPlayStoryBeforeBattle(int iId, out string iResource_TakeName)
    {

        StageSectionData mData = null;
        if (iId >= 129000000)
        {
            mData = new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(
        ExcelEnum.SpecialSectionData.sectionID, iId));
        }
        else
        {
            mData = Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity ?
         new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(
         ExcelEnum.SpecialSectionData.sectionID, iId))
         : Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(
         ExcelEnum.StageSectionData.sectionID, iId);

        }
        // The out value gets a default before any return, so callers always receive a defined
        // string even when the row is missing.
        iResource_TakeName = RPS_Const.NullDataOnSetting.ToString();


        if (mData == null)
        {
            return false;
        }

        iResource_TakeName = mData.beforeMovieID;

        // Returns true only when the StoryPlayModule has the named story. A row with a missing
        // movie therefore plays nothing.
        return IsResourceExistInProject(iResource_TakeName);

    }

    /// <summary>
    /// Unlike the before-battle lookup, only difficulty picks the table here. There is no ID
    /// threshold.
    /// </summary>
    private bool IsPlayStoryAfterBattle(int iId, out string iResource_TakeName)
    {
        StageSectionData mData = Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Daily || Singleton<StageModule>.Ins.nowStageDifficulty == eStageDifficulty.Activity ?
         new StageSectionData(Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<SpecialSectionData>(
         ExcelEnum.SpecialSectionData.sectionID, iId))
         : Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<StageSectionData>(
         ExcelEnum.StageSectionData.sectionID, iId);
        iResource_TakeName = RPS_Const.NullDataOnSetting.ToString();

        if (mData == null)
        {
            return false;
        }

        iResource_TakeName = mData.afterMovieID;
        return IsResourceExistInProject(iResource_TakeName);
    }

    /// <summary>
    /// Experiment sections are keyed by experimentSectionID and read from ExperimentSectionData,
    /// with no difficulty rule.
    /// </summary>
    private bool IsPlayExperimentBeforeBattle(int iId, out string iResource_TakeName)
    {
        ExperimentSectionData mData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentSectionData>(
            ExcelEnum.ExperimentSectionData.experimentSectionID, iId);

        iResource_TakeName = RPS_Const.NullDataOnSetting.ToString();

        if (mData == null)
        {
            return false;
        }

        iResource_TakeName = mData.beforeMovieID;
        return IsResourceExistInProject(iResource_TakeName);
    }


    private bool IsPlayExperimentAfterBattle(int iId, out string iResource_TakeName)
    {
        ExperimentSectionData mData = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExperimentSectionData>(
            ExcelEnum.ExperimentSectionData.experimentSectionID, iId);

        iResource_TakeName = RPS_Const.NullDataOnSetting.ToString();

        if (mData == null)
        {
            return false;
        }

        iResource_TakeName = mData.afterMovieID;
        return IsResourceExistInProject(iResource_TakeName);
    }

    /// <summary>
    /// All four story lookups end here, so story existence is decided only by
    /// StoryPlayModule.IsExistStory.
    /// </summary>
    private bool IsResourceExistInProject(string iResource_TakeName)
    {
        return Singleton<StoryPlayModule>.Ins.IsExistStory(iResource_TakeName);
    }

    #endregion
    #endregion
}

//戰鬥場景要顯示的VFX
//請把顯示Vfx  Prefab Item 放在 下面清單裡面
//把 顯示目標 放 下面說明
public class BattleAddVfxObj : MonoBehaviour
{
    /// <summary>
    /// Inspector-filled entries. The iNum passed to the methods below is an index into this array.
    /// </summary>
    public AddVfxMember[] AddVfxs;


    /// <summary>
    /// 根據你的有設定的 NeedAddPrefab, TargetGo 的挑一個渲染參數的號碼 把prefab 顯示到Go的 Root 
    /// </summary>
    /// <param name="iNum">渲染參數</param>
    public void AddPrefabToGoRoot(int iNum)
    {
        // Returns early when AddPrefab has already logged a bad index or an unset entry.
        GameObject mPrefabGo = AddPrefab(iNum);
        if (mPrefabGo == null)
        {
            return;
        }

        // SetParent with one argument keeps the world pose. The effect stays where it spawned but
        // now moves with the target.
        mPrefabGo.transform.SetParent(AddVfxs[iNum].TargetGo.transform);

    }
    /// <summary>
    /// Spawns at the target's pose without parenting, so the effect does not follow the target. The
    /// created object is not returned.
    /// </summary>
    public void AddPrefabToGo(int iNum)
    {
        AddPrefab(iNum);
    }
    private GameObject AddPrefab(int iNum)
    {
        // Rejects a missing array or an out-of-range index. For example, with 3 entries, iNum 3 or
        // -1 logs and returns null.
        if (AddVfxs == null || iNum < 0 || iNum >= AddVfxs.Length)
        {
            Debug.LogError("使用特殊呼叫物件但是  沒有設定路徑 請找 BattleAddVfxObj");
            return null;
        }
        // Unity's == on objects also treats destroyed objects as null, so a destroyed target is
        // rejected here as well.
        if (AddVfxs[iNum].NeedAddPrefab == null || AddVfxs[iNum].TargetGo == null)
        {
            Debug.LogError("NeedAddPrefab == NULL OR TargetGo == NULL  請找 BattleAddVfxObj");
            return null;
        }
        // The instance takes the target's world position and rotation at this moment only.
        GameObject mTargetGo = Instantiate(AddVfxs[iNum].NeedAddPrefab, AddVfxs[iNum].TargetGo.transform.position, AddVfxs[iNum].TargetGo.transform.rotation);

        return mTargetGo;

    }

    /// <summary>
    /// Serializable so these entries show and save as array elements in the Inspector.
    /// </summary>
    [System.Serializable]
    public class AddVfxMember
    {
        //要顯示的特效Prefab
        public GameObject NeedAddPrefab;

        //要顯示的目標
        public GameObject TargetGo;


    }
}

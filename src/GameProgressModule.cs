/*
 * Tracks the current game phase, switches the UI layer off and back on around plot or fight
 * phases, and tears down persistent objects to return to the Login scene. Start fires the
 * init-complete callback when the component starts. The phase lives in the public field
 * m_GameProgress, which SetCurrentGameProgress writes. PlotOrFight_ToUISystem reads it to decide
 * whether to replay the battle-area BGM. IsLogin is static and combines play time, a live network
 * module and a non-empty login token.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public sealed class GameProgressModule : DataModuleBase
{
  private void Start()
    {
        if (this.InitComplete_OutCallBack != null)
        {
            this.InitComplete_OutCallBack();
        }
    }

    public override void OnDataModuleMessage(params System.Object[] iObjects)
    {
      
    }

    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
      
    }

    public void CloseUISystem()
    {
        Singleton<UIViewStackModule>.Ins.SwitchUISytem(false);
        Singleton<UIViewRTCameraModule>.Ins.SetRootActive(false);

        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.SetUpperAllClose);
    }

    public void PlotOrFight_ToUISystem()
    {

        // Reads the phase through the singleton instance, not through this object.
        if (Singleton<GameProgressModule>.Ins.m_GameProgress == eGameProgress.PvE_battle)
        {
            Singleton<SoundModule>.Ins.PlayBGM(Area_UIView_OB.lastPVE_MapPlayBGM);
        }

        Singleton<UIViewStackModule>.Ins.SwitchUISytem(true);
        Singleton<UIViewRTCameraModule>.Ins.SetRootActive(true);

        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.OpenCurrencyInfo);

        if (Singleton<CameraModule>.Ins.Camera3D != null)
        {
            Singleton<CameraModule>.Ins.Camera3D.enabled = true;
        }
    }

    public void ReStartGame()
    {
        // Set first, so the UI stack is already interrupted before the socket closes and root
        // objects are destroyed.
        Singleton<UIViewStackModule>.Ins.InterruptStatus = true;
        Singleton<NetWorkModule>.Ins.CloseSocket();

        DontDestroyRoot[] objs = FindObjectsOfType<DontDestroyRoot>();
        foreach (DontDestroyRoot obj in objs)
        {
            // A root carrying Camera3D_BgScript is only renamed, not destroyed, so it survives
            // this pass.
            if (obj.GetComponent<Camera3D_BgScript>() != null)
            {
                obj.name = "Camera3D_DelayDestroy";
            }
            else
            {
                Destroy(obj.gameObject);
            }
        }

        Singleton<AssetCreatorModule>.Ins.UnLoad_Bundle("gameProgerss", true);

        StartBattle[] battles = FindObjectsOfType<StartBattle>();
        foreach (StartBattle battle in battles)
        {
            Destroy(battle.gameObject);
        }

        SceneManager.LoadScene("Login");
    }


    public static eAccountType Last_ReLoginKind = eAccountType.None;

    public static bool IsLogin()
    {
        // Returns false during the first three seconds of play; at Time.time 2.5 the result is
        // false.
        if (!Application.isPlaying || Time.time < 3f) return false;
        // Checks that a NetWorkModule exists in the scene before Login_Token is read through the
        // singleton.
        if (FindObjectOfType<NetWorkModule>() == null) return false;
        if (Singleton<NetWorkModule>.Ins.Login_Token == string.Empty) return false;

        return true;
    }

    public void ReturnToLobbyHome()
    {
        if (!IsLogin()) return;
    }

    public void SetCurrentGameProgress(eGameProgress iGameProgress)
    {
        m_GameProgress = iGameProgress;
    }

    public eGameProgress m_GameProgress;

    public int LastLoginGameServerID = -1;   //最後一次登入的 GameServerID 初始化=-1 用來判別連後面的流程有沒有接續順利執行
}

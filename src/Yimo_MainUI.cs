/*
 * Runs the main screen of the Yimo battle system. On Start it requests the system state, this
 * week's rank list and the activity data in sequence, then builds the boss-info and other-info
 * sub-UIs and signals UIInitEnd. If the state request fails, a dialog is shown and the screen
 * closes. OnUpdateUI refreshes both sub-UIs, first re-requesting state and activity when
 * YimoBattleModule flags it. Clicking a boss part opens team editing while challenges remain. Both
 * close paths run OnCloseSetting, which sends the leave packet and hides the 3D boss camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.UI;

public class Yimo_MainUI : MainUIBase
{
    #region 參數設定
    /// <summary>
    /// Both sub-UIs are assigned only in GetYimoStateCallBack, and GetYimoStateUpdate and
    /// OnClickAtkPart rely on that having run.
    /// </summary>
    YimoBossInfo_SubUI mBossInfo_SubUI;
    YimoOtherInfo_SubUI mOther_SubUI;
    /// <summary>
    /// Guards UIInitEnd so that repeated activity callbacks signal initialization only once.
    /// </summary>
    bool IsInitFinished = false;

    #endregion

    #region FunctionOverride
    public override void OnCreateUISend(params object[] iObject)
    {
        
    }
    /// <summary>
    /// A direct close destroys the object itself, while the Esc path goes through
    /// DesrtoyUIView_MySelf. Both run OnCloseSetting first.
    /// </summary>
    public override void OnDirectlyCloseThisUI()
    {
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        OnCloseSetting();
        Destroy(gameObject);
    }
    public override void OnEscKeyCalled()
    {  
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }

    private void OnCloseSetting()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy);

        Singleton<YimoBattleModule>.Ins.Send_LeaveSystemPacket();

        // The sub-UI is still null if the close happens before GetYimoStateCallBack ran, for
        // example after a failed state request.
        if(mBossInfo_SubUI != null)
        {
            if(mBossInfo_SubUI.ThreeDSceneCamera != null)
            {
                mBossInfo_SubUI.ThreeDSceneCamera.SetActive(false);
            }
        }
    }

    public override void OnUIMessage(params object[] iObject)
    {
        
    }
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        if (Singleton<YimoBattleModule>.Ins.isNeedUpdateStatePacket)
        {
            // Each LoadingCount_Add here is matched by one LoadingCount_Sub: in the activity
            // callback on success, or in DelayGoBack on failure.
            Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
            Singleton<YimoBattleModule>.Ins.Send_GetYimoState(result =>
            {
                if (result)
                {
                    Singleton<YimoBattleModule>.Ins.Send_GetYimoActivityPacket(()=>
                    {
                        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
                        GetYimoStateUpdate();
                    });
                    
                }
                else
                {
                    // On failure, a dialog is shown one frame later, and confirming it closes the
                    // screen through the Esc path.
                    this.StartCoroutine(DelayGoBack());
                }
                   
            });
        }
        else
        {
            GetYimoStateUpdate();
            
        }
     
    }

    IEnumerator DelayGoBack()
    {
        yield return null;
        Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog
        (GetGameText(eGameText.DialogSentence.title_system),
            GetGameText(eGameText.DialogSentence.message_yimo_date_error),
            () =>
            {
                OnEscKeyCalled();
            });

        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    }

    #endregion


    #region Function

    /// <summary>
    /// Returns the enum names in value order, leaving out None and Max regardless of case.
    /// </summary>
    private string[] EnumToStringArray<T>()
    {
        List<string> resultList = new List<string>();
        foreach (string eName in Enum.GetNames(typeof(T)))
        {
            if(eName == null)
                continue;

            string tempWord = eName.ToString().ToLower();

            if (tempWord == "none" || tempWord == "max")
                continue;

            resultList.Add(eName.ToString());
        }
        return resultList.ToArray();
    }

    private void Start()
    {
        // Only the failure branch in this method turns this loading view off again.
        Singleton<LoadingViewModule>.Ins.Loading(true);
        Singleton<YimoBattleModule>.Ins.Send_GetYimoState((result =>
        {
            if (result)
            {
              
                // The requests run strictly in sequence: state, then this week's rank list, then
                // activity. Only after that are the sub-UIs built.
                Singleton<YimoBattleModule>.Ins.Send_GetYimoRankListPacket(YimoBattleModule.eRankDate.ThisWeek, () =>
                {
                    Singleton<YimoBattleModule>.Ins.Send_GetYimoActivityPacket(GetYimoStateCallBack);
                });
            }
            else
            {
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                GetGameText(eGameText.DialogSentence.title_system),
                GetGameText(eGameText.DialogSentence.message_yimo_date_error),
                () =>
                {
                    OnDirectlyCloseThisUI();
                });
                Singleton<LoadingViewModule>.Ins.Loading(false, false);
            }
        }));

        GameObject tempGo = CreateReturnButton_AndAutoAddParent();
        // The component is added once, then fetched with GetComponent for each setup call.
        tempGo.AddComponent<ReturnBtnScript>();
        tempGo.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.YimoBattle);
        tempGo.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled);
        tempGo.GetComponent<ReturnBtnScript>().AddInfoBtnEvent(() =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(true, false);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>(
                "Global_MainUI_Rule", (Global_MainUI_Rule iUIView) =>
                {
                    iUIView.ShowRuleView(
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PvPUI.rule_introduction),
                        Singleton<SettingsModule>.Ins.GetGameText(eGameText.GuideSentence.rule_Yimo));
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                });
        }, "-1");

        CreateHomeButton_AndAutoAddParent();
    }
    
    /// <summary>
    /// Runs after the activity packet arrives. GetorAddComponent reuses existing sub-UI components
    /// if this runs again.
    /// </summary>
    private void GetYimoStateCallBack()
    {
        GameObject tempBossInfoUI = GetGO(transform, "Root_BossInfoUI");
        GameObject tempOtherUI = GetGO(transform, "Root_OtherUI");

        mBossInfo_SubUI = tempBossInfoUI.GetorAddComponent<YimoBossInfo_SubUI>();
        mOther_SubUI = tempOtherUI.GetorAddComponent<YimoOtherInfo_SubUI>();

        mBossInfo_SubUI.InitBossInfo(OnClickAtkPart);
        mOther_SubUI.InitOtherUI();

        if(!IsInitFinished)
        {
            IsInitFinished = true;
            UIInitEnd();
        }
    }

    private void GetYimoStateUpdate()
    {
        mBossInfo_SubUI.UpdateBossInfo();
        mOther_SubUI.UpdateOtherUI();

    }

    private void OnClickAtkPart(YimoBossPartMember iPart)
    {
        if (iPart == null)
            return;

        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);


        // A challenge requires RemainCount above zero; otherwise only a hint appears.
        if (Singleton<YimoBattleModule>.Ins.RemainCount > 0)
        {

            // The chosen part is stored in YimoBattleModule before team editing opens, and the 3D
            // boss view is hidden.
            Singleton<YimoBattleModule>.Ins.SetNowPartData(iPart.PartData.partID);
            //隱藏模型
            mBossInfo_SubUI.ThreeDSceneCamera.SetActive(false);
            // When isVersion_OnlyCoBattle is set, the shared team system opens in Yimo mode.
            // Otherwise the Yimo team-edit UI is created on the stack.
            if (RPS_ProjectSettings.isVersion_OnlyCoBattle)
            {
                Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Team, (iMainUI) =>
                {
                }, eEditTeamType.Yimo);
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.Loading(true, false);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Yimo_EditTeam_MainUI>("Role0_team_Yimo", (Yimo_EditTeam_MainUI iUIView) =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(false, false);
                }, eEditTeamType.Yimo);
            }

        }
        else
        {
            HintViewMessge(eGameText.UIPhrase.PvPUI.tip_challeng_count_full);
        }
    }
    #endregion
}

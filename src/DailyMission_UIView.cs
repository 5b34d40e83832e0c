/*
 * Runs the mission screen with three tabs (daily, main and time-limited), showing the active tab's
 * missions in a looping vertical scroll list and letting the player claim rewards one at a time or
 * all at once. The mission lists are shared with the DailyMis_AchieveNetWorkModule singleton. The
 * nested Mission class wraps each server record together with its settings row and keeps static
 * per-type counters of claimable missions and activity points, and those counters drive the tab
 * red dots and the claim-all button. Awake wires up objects and counts, Start opens the daily tab
 * and loads the NPC model before calling UIInitEnd, and Update drives the time-limited countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using Unity_UI = UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

//-----------------------------------------------------------------------
// DailyMission_UIView
//-----------------------------------------------------------------------
public class DailyMission_UIView : MainUIBase
{
    #region - Field Property Indexer -

    /// <summary>
    /// Claim-all button; its "Globle_tip" and "Btn_Allreceiveoff" children are toggled as a pair by
    /// OnSetActive_OneKeyReceiveBtn.
    /// </summary>
    private GameObject m_oneKeyReceiveBtnGO;
    private GameObject m_redDot_DailyLable;
    private GameObject m_redDot_MainLable;
    private GameObject m_redDot_RestrictLable;
    private GameObject m_npcDialogue;
    private GameObject m_restrictLable;
    /// <summary>
    /// Countdown text inside the shared "Time" block, written each frame by Update only while the
    /// time-limited tab is open.
    /// </summary>
    private Text       m_txt_Restrict;
    /// <summary>
    /// Short remaining-time tip on the time-limited tab button, rounded up by
    /// OnUpdateLableTxt_Restrict.
    /// </summary>
    private Text       m_txt_RestrictLable;
    private LoopVerticalScrollRect m_scroll_Mission;


    /// <summary>
    /// These three fields hold the same list objects the network module exposes, so changes made
    /// there show up here without reassignment.
    /// </summary>
    private List<Mission> m_list_DailyMission;
    private List<Mission> m_list_MainMission;
    private List<Mission> m_list_RestrictMission;

    private DailyMis_AchieveNetWorkModule m_missionNetModule;
    /// <summary>
    /// Points at whichever of the three lists belongs to the open tab; the scroll cell callback
    /// indexes into it.
    /// </summary>
    private List<Mission> m_list_NowReviewPageMission;

    /// <summary>
    /// True while the time-limited tab should show a red dot for having newly opened; cleared on
    /// the first visit to that tab.
    /// </summary>
    private bool m_isRedDot_ByRestrictOpen = false;

    #region - Npc -
    /// <summary>
    /// Dialogue rows for this screen's NPC, loaded in CreateAutoSpeakNpcModle; the first row also
    /// names the model prefab.
    /// </summary>
    private List<NPCDialogData> m_list_NpcDialogueData;
    private Animator m_npcAnimator;
    /// <summary>
    /// Render-texture camera object that draws the NPC model into the "Model_Plane" RawImage; it is
    /// destroyed in OnCloseSetting.
    /// </summary>
    private GameObject m_camera_forNpc;
    #endregion

    #endregion

    #region - Type -

    /// <summary>
    /// Tab kinds; Restrict is implicitly 2, and these same integers come back from
    /// Mission.ToTreatyValue.
    /// </summary>
    public enum eType
    {   None   = -1,
        Daily  =  0,
        Main   =  1,
        Restrict
    }

    #endregion

    #region - Function -

    #region - Override -

    /// <summary>
    /// Runs before Start; builds references and static counts, but leaves choosing a page to Start.
    /// </summary>
    void Awake()
    {
        //get obj
        m_oneKeyReceiveBtnGO = GetGO("Btn_Allreceive");
        // The NPC speech text is the "Text" child of "Talk_frame"; PlayNpcDialogue writes into it.
        m_npcDialogue        = GetGO(GetGO("Talk_frame").transform, "Text");
        m_txt_Restrict       = GetGO(GetGO_DailyMissionTime().transform, "TimeTexT").GetComponent<Text>();

        //mission scroll view setting
        GameObject missionElmt = GetGO("Frame_dailymission");
        // Each cell is bound in OnScrollElementUpdate, which indexes m_list_NowReviewPageMission.
        // So that list must be set before totalCount and RefillCells are used.
        m_scroll_Mission = GetGO("SteamStart_Mask").AddComponent<LoopVerticalScrollRect>().
                                                     InitLoopScrollRect(missionElmt, OnScrollElementUpdate);
        // The template cell is hidden and given a MissionElement, so the cells the scroll rect
        // builds from it carry that component for OnScrollElementUpdate.
        missionElmt.SetActive(false);
        missionElmt.AddComponent<MissionElement>();
        // Claim and go-to handlers are registered as static callbacks on MissionElement, not on
        // each cell.
        MissionElement.SetRequestRewardEvent(OnClick_ReceiveMissionReward);
        MissionElement.SetClickEvent_GoToOtherSys(OnClickEvent_GoToOtherSys);

        //page lable
        GameObject[] pageLable = GetGOs("Btn_Day", "Btn_Main", "Btn_Limmit");
        // Each tab button has a "Global_RedPoint" child that the red-dot methods switch on and
        // off.
        m_redDot_DailyLable = pageLable[0].transform.Find("Global_RedPoint").gameObject;
        m_redDot_MainLable  = pageLable[1].transform.Find("Global_RedPoint").gameObject;
        ExtendFunction.SetText(GetGO(pageLable[0].transform, "Cm_Text"), eGameText.UIPhrase.SpecialWord.mis_daily );
        ExtendFunction.SetText(GetGO(pageLable[1].transform, "Cm_Text"), eGameText.UIPhrase.SpecialWord.mis_ch    );

        //Restrict Lable
        m_restrictLable     = pageLable[2];
        ExtendFunction.SetText(GetGO(m_restrictLable.transform, "Cm_Text"), eGameText.UIPhrase.SpecialWord.mis_restrict);
        m_redDot_RestrictLable = m_restrictLable.transform.Find("Global_RedPoint").gameObject;
        m_txt_RestrictLable    = GetGO(m_restrictLable.transform, "Txt_Tip").GetComponent<Text>();

        //event
        SetClickComponent<eType>(pageLable[0], OnClick_PageLable, eType.Daily   , "-1");
        SetClickComponent<eType>(pageLable[1], OnClick_PageLable, eType.Main    , "-1");
        SetClickComponent<eType>(pageLable[2], OnClick_PageLable, eType.Restrict, "-1");

        //one key request reward
        ExtendFunction.SetText(GetGO(m_oneKeyReceiveBtnGO.transform, "Text"), eGameText.UIPhrase.DragonTreasure.all_receive);
        SetClickComponent(m_oneKeyReceiveBtnGO, OnClick_OneKeyReceiveReward, "03_04");

        //setting Btn
        Utility.CloseBestFit(m_npcDialogue.GetComponent<Text>());
        ReturnBtnScript _ReturnBtn =
        CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        _ReturnBtn.SetReturnBtnTitleName(eSystemIDData.DailyMission);
        _ReturnBtn.AddReturnBtnCloseEvent(OnClick_LeaveDailyMission, "03_02");
        GameObject _homeBtn = CreateHomeButton_AndAutoAddParent();
        _homeBtn.GetComponent<BtnClickEvent>().InputID = "03_03";

        //values
        m_missionNetModule = Singleton<DailyMis_AchieveNetWorkModule>.Ins;
        // The lists must be captured before OnInitialCanReceiveCount, which walks all three.
        m_list_DailyMission = m_missionNetModule.List_DailyMission;
        m_list_MainMission = m_missionNetModule.List_MainMission;
        m_list_RestrictMission = m_missionNetModule.List_RestrictMission;
        //UIInitEnd有方法會發請求，所以在這裡，在 UIInitEnd 前
        m_missionNetModule.StopCount();

        // Fills the static claimable counters from the current mission data, so the red-dot checks
        // in Start have numbers to read.
        OnInitialCanReceiveCount();
    }

    void Start()  //必須要在UIList被搬到OrgUIMap上執行OnCreateUISend()完成後的下一個frame
    {
        //restrict
        OnCheckLable_Restrict();

        //red dot
        OnCheckAndSetRedDot_forPageLable();

        //first mission info
        SetMissionInfo(eType.Daily);

        // UIInitEnd is passed in as the callback, so it runs only after the render camera and NPC
        // model have both loaded asynchronously.
        CreateAutoSpeakNpcModle(UIInitEnd);
    }

    /// <summary>
    /// Runs only while the time-limited tab button is visible; the remaining time is fetched once
    /// per frame and shared by both branches.
    /// </summary>
    void Update()
    {
        if (m_restrictLable.activeSelf)
        {
            TimeSpan _remineTime = GetTimeSpan_Restrict();
            OnUpdateLableTxt_Restrict(_remineTime);

            if (IsCurrentPage(eType.Restrict))
            {
                //下面那個時間
                if (_remineTime.Ticks > 0L)
                {
                    // Fills the dayTime phrase with the TimeSpan fields, e.g. 1 day 2:03:04 left
                    // gives "1", "2", "3", "4".
                    m_txt_Restrict.text      = GetGameText(eGameText.UIPhrase.Global.dayTime,
                                                           _remineTime.Days   .ToString(),
                                                           _remineTime.Hours  .ToString(),
                                                           _remineTime.Minutes.ToString(),
                                                           _remineTime.Seconds.ToString());
                }
                else
                {
                    // Time ran out while the tab was open: the recheck hides the tab button
                    // because the ticks are no longer positive, and the view falls back to the
                    // daily page.
                    OnCheckLable_Restrict();
                    m_restrictLable.GetComponent<Toggle>().isOn = true;
                    SetMissionInfo(eType.Daily);
                }
            }
            else if (_remineTime.Ticks <= 0L)
            {
                // Time ran out on another tab: only the tab button needs to be hidden.
                OnCheckLable_Restrict();
            }
        }
    }
    #endregion

    #region - Utility -
    /// <summary>
    /// The same "Time" object serves as the daily reset tip and as the time-limited countdown; the
    /// OnState methods switch its children between the two uses.
    /// </summary>
    private GameObject GetGO_DailyMissionTime()
    {
        return GetGO("Time");
    }

    private GameObject GetGO_TimeIcon()
    {
        return GetGO("TimeImage");
    }

    #endregion

    #region - Event -

    /// <summary>
    /// The three lists are joined into a temporary list only so that all of them are walked in one
    /// loop. OnUpdateCanReceiveCount only adds to the static counters, and clearing them is left to
    /// Mission.StcValueRevert.
    /// </summary>
    private void OnInitialCanReceiveCount()
    {
        List<Mission> _list_NowReviewPageMission = new List<Mission>(m_list_MainMission);
        _list_NowReviewPageMission.AddRange(m_list_DailyMission);
        _list_NowReviewPageMission.AddRange(m_list_RestrictMission);
        foreach (Mission _mission in _list_NowReviewPageMission)
        {
            _mission.OnUpdateCanReceiveCount();
        }
    }

    /// <summary>
    /// Called by the scroll rect for each visible cell, with iIdx from 0 to totalCount - 1 of the
    /// current page list.
    /// </summary>
    private void OnScrollElementUpdate(Transform iElmtTrans, int iIdx)
    {
        MissionElement _missionElmt = iElmtTrans.GetComponent<MissionElement>();
        _missionElmt.SetMission(m_list_NowReviewPageMission[iIdx]);
        _missionElmt.OnSettingLayout();
    }

    /// <summary>
    /// Runs in the server's success callback for a claim. For a claim-all, every mission on the
    /// current page that is claimable and not VIP-limited is marked received and the visible cells
    /// are rebuilt. A single claim only updates that cell's mission.
    /// </summary>
    private void OnDMRewardRes(MissionElement iMissionElmt)
    {
        if (iMissionElmt.IsOneKeyReceiveReward())
        {
            foreach (Mission mission in m_list_NowReviewPageMission)
            {
                if (mission.IsCanReceive() && !mission.IsLimitByVIP())
                {
                    mission.OnSuccessReceiveReward();
                }
            }
            m_scroll_Mission.RefillCells(0);
        }
        else
        {
            iMissionElmt.OnSuccessReceiveReward();
        }

        // Buttons, red dots and the NPC reaction are refreshed after the mission flags change,
        // because they read the counters that those changes lower.
        OnSetActive_OneKeyReceiveBtn();

        OnCheckAndSetRedDot_forPageLable();

        OnNpcAction_ReceiveMissionReward();
    }

    /// <summary>
    /// Daily page look: the tip text is shown, while the clock icon and time background stay
    /// hidden.
    /// </summary>
    private void OnState_ResetTime()
    {//只有 DailyMission 正常操作會用到

        GetGO_DailyMissionTime().SetActive(true);
        GetGO_TimeIcon()        .SetActive(false);
        GetGO(GetGO_DailyMissionTime().transform, "TimeBg").SetActive(false);
        ExtendFunction.SetText(GetGO(GetGO_DailyMissionTime().transform, "Text"), eGameText.UIPhrase.DailyMissionUI.TIP_RESET);
    }

    /// <summary>
    /// Time-limited page look: the icon and background are shown around the countdown that Update
    /// writes.
    /// </summary>
    private void OnState_CountDownTime()
    {//只有 Restrict 正常操作會用到

        GetGO_DailyMissionTime().SetActive(true);
        GetGO_TimeIcon()        .SetActive(true);
        GetGO(GetGO_DailyMissionTime().transform, "TimeBg").SetActive(true);
        ExtendFunction.SetText(GetGO(GetGO_DailyMissionTime().transform, "Text"), eGameText.UIPhrase.DailyMissionUI.ACTIVITY_COUNT_DOWN);
    }

    private void OffState_ResetTime()
    {
        GetGO_DailyMissionTime().SetActive(false );
    }
    #endregion

    #region - Set View -
    /// <summary>
    /// Switches the page. MissionElement.SetOneKeyType receives the new type first, and
    /// IsCurrentPage reads the current page back from Mission.ReceiveAllReward rather than from a
    /// field of this view.
    /// </summary>
    private void SetMissionInfo(eType ieType)
    {
        MissionElement.SetOneKeyType(ieType);

        if (ieType == eType.Daily)
        {
            m_list_NowReviewPageMission = m_list_DailyMission;
            OnState_ResetTime();
        }
        else if (ieType == eType.Restrict)
        {
            m_list_NowReviewPageMission = m_list_RestrictMission;
            OnState_CountDownTime();

            // The first visit to the time-limited tab after it opens clears the open red dot, and
            // the network module records the visit time.
            if (m_isRedDot_ByRestrictOpen)
            {
                m_isRedDot_ByRestrictOpen = false;
                m_missionNetModule.OnRecordRestrictOpenTime();
                OnCheckAndSetRedDot_Restrickt();
            }
        }
        else
        {
            m_list_NowReviewPageMission = m_list_MainMission;
            OffState_ResetTime();
        }

        // totalCount has to match the new list before RefillCells, because OnScrollElementUpdate
        // indexes that list.
        m_scroll_Mission.totalCount = m_list_NowReviewPageMission.Count;
        m_scroll_Mission.RefillCells(0);

        // Recomputed on every page change because the claim-all state depends on the type of the
        // open page.
        OnSetActive_OneKeyReceiveBtn();
    }

    /// <summary>
    /// Opens the mission's linked system, passing only the first go-to parameter. When a UI comes
    /// back, the NPC camera is closed so it stops rendering under the new screen.
    /// </summary>
    private void OnClickEvent_GoToOtherSys(MissionElement iMissionElmt)
    {
        Mission _mission = iMissionElmt.ToMission();
        Singleton<GlobalMainUIModule>.Ins.
             CallSystem(_mission.GoToOtherSys,
                        (MainUIBase iMainUI) =>
                        {
                            if (iMainUI != null)
                            {
                                CloseNpcCamera();
                            }
                        },
                        _mission.GetArr_GoToParameter()[0]);
    }
    #endregion

    #region - Receive Reward -
    /// <summary>
    /// Sends the claim request; all view updates wait for the success callback in OnDMRewardRes.
    /// </summary>
    private void OnClick_ReceiveMissionReward(MissionElement iMissionElmt)
    {
        PlaySE("01_ClickInto");
        m_missionNetModule.RequestDailyReward
             (iMissionElmt.ToMission(),
              () => { OnDMRewardRes(iMissionElmt); });
    }

    private void OnClick_LeaveDailyMission()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    /// <summary>
    /// The claim-all path reuses the single-claim request with the shared MissionElement.OneKey
    /// element, which OnDMRewardRes recognises through IsOneKeyReceiveReward.
    /// </summary>
    private void OnClick_OneKeyReceiveReward()
    {
        if (Mission.ReceiveAllReward.IsExistCanReceiveReward())
        {
            OnClick_ReceiveMissionReward(MissionElement.OneKey);
        }
    }

    /// <summary>
    /// The sound plays on every click, but clicking the page that is already open does not rebuild
    /// the list.
    /// </summary>
    private void OnClick_PageLable(eType ieType)
    {
        PlaySE("03_SwitchPage");

        if (!IsCurrentPage(ieType))
        {
            SetMissionInfo(ieType);
        }
    }

    /// <summary>
    /// The active tip and the greyed-out "off" image are always set to opposite states.
    /// </summary>
    private void OnSetActive_OneKeyReceiveBtn()
    {
        bool _ReceiveAll = Mission.ReceiveAllReward.IsExistCanReceiveReward();
        GetGO(m_oneKeyReceiveBtnGO.transform, "Globle_tip"   ).SetActive( _ReceiveAll);
        GetGO(m_oneKeyReceiveBtnGO.transform, "Btn_Allreceiveoff").SetActive(!_ReceiveAll);
    }
    #endregion

    #region - Red Dot -
    /// <summary>
    /// The home page red dot for this system is removed only when all three tab dots are off;
    /// nothing here turns it back on.
    /// </summary>
    private void OnCheckAndSetRedDot_forHomePage()
    {
        if (!(m_redDot_DailyLable.activeSelf || m_redDot_MainLable.activeSelf || m_redDot_RestrictLable.activeSelf))
        {
            Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.DailyMission);
        }
    }

    private void OnCheckAndSetRedDot_forPageLable()
    {
        m_redDot_DailyLable.SetActive(IsExistCanReceiveReward(eType.Daily));
        OnCheckAndSetRedDot_Main();
        OnCheckAndSetRedDot_Restrickt();
    }

    private void OnCheckAndSetRedDot_Main()
    {
        m_redDot_MainLable .SetActive(IsExistCanReceiveReward(eType.Main));
    }

    /// <summary>
    /// The dot is on while there is a claimable time-limited mission or while the tab is flagged as
    /// newly opened.
    /// </summary>
    private void OnCheckAndSetRedDot_Restrickt()
    {
        m_redDot_RestrictLable.SetActive(IsExistCanReceiveReward(eType.Restrict) || m_isRedDot_ByRestrictOpen);
    }

    #endregion

    #region - Restrict -
    /// <summary>
    /// Shows the tab button only while the remaining time is positive. The newly-opened flag is
    /// refreshed only when the button is visible, so a hidden tab keeps its old flag.
    /// </summary>
    private void OnCheckLable_Restrict()
    {
        GetGO("Btn_Limmit").SetActive(0L < GetTimeSpan_Restrict().Ticks);

        if (GetGO("Btn_Limmit").activeSelf)
        {
            m_isRedDot_ByRestrictOpen = m_missionNetModule.IsRedDot_RestrictOpen();
        }
    }

    /// <summary>
    /// Rounds the remaining time up to the largest non-zero unit. For example, 2 days 5 hours shows
    /// as 3 days, 0 days 3 hours 20 minutes shows as 4 hours, and 45 minutes shows as 46 minutes.
    /// </summary>
    private void OnUpdateLableTxt_Restrict(TimeSpan iRemineTime)
    {
        if (0 < iRemineTime.Days)
        {
            m_txt_RestrictLable.text = GetGameText(eGameText.UIPhrase.DailyMissionUI.FORMAT_COUNT_DOWN_DAY, iRemineTime.Days + 1);
        }
        else if (0 < iRemineTime.Hours)
        {
            m_txt_RestrictLable.text = GetGameText(eGameText.UIPhrase.DailyMissionUI.FORMAT_COUNT_DOWN_HOUR, iRemineTime.Hours + 1);
        }
        else
        {
            m_txt_RestrictLable.text = GetGameText(eGameText.UIPhrase.DailyMissionUI.FORMAT_COUNT_DOWN_MINUTE, iRemineTime.Minutes + 1);
        }
    }
    #endregion

    #region - Npc -

    /// <summary>
    /// Idle chatter loop: after each wait it plays a standby line and takes the next wait from
    /// PlayNpcDialogue's return. The check on this ends the loop once the component has been
    /// destroyed.
    /// </summary>
    private IEnumerator WaitNpcChangeDialogueContent(float iWaitTime)
    {
        while ( true )
        {
            yield return new WaitForSeconds(iWaitTime);

            if (this)
            {
                iWaitTime = PlayNpcDialogue(eNPCStatesType.standby);
            }
            else
            {
                yield break;
            }
        }
    }

    /// <summary>
    /// Stopping by name first keeps a single chatter loop running; the new loop starts by waiting
    /// out the checkout line's duration.
    /// </summary>
    private void PlayReceiveNpcDialogueAndAction()
    {
        StopCoroutine("WaitNpcChangeDialogueContent");
        StartCoroutine("WaitNpcChangeDialogueContent", 
                       PlayNpcDialogue(eNPCStatesType.checkout));
    }

    private void CloseNpcCamera()
    {
        m_camera_forNpc.SetActive(false);
    }

    /// <summary>
    /// Public entry that shows the NPC and starts the chatter with a greeting; it starts a loop
    /// without stopping one that may already be running.
    /// </summary>
    public void OpenNpcCamera()
    {
        m_camera_forNpc.SetActive(true);
        StartCoroutine("WaitNpcChangeDialogueContent",
                       PlayNpcDialogue(eNPCStatesType.hello));
    }

    /// <summary>
    /// Chain of two asynchronous loads: the render camera is created and wired to the RawImage, the
    /// dialogue rows are read, and then the model prefab named in the first row is loaded under
    /// "hero_root". The callback runs only after the Animator has been captured.
    /// </summary>
    private void CreateAutoSpeakNpcModle(Action iCreateOverAction)
    {
        Singleton<UIPrefabCreatorModule>.Ins.
        CreateRTCamera("RTCamera_Mission_hero_root", delegate(GameObject iRTCameraGObj) 
        {
            m_camera_forNpc = iRTCameraGObj;
            GetGO("Model_Plane").GetComponent<RawImage>().texture = GetGO(m_camera_forNpc.transform, "main_Camera").GetComponent<Camera>().targetTexture;
            GameObject _root_Npc = GetGO(m_camera_forNpc.transform, "hero_root");

            m_list_NpcDialogueData = Singleton<SettingsModule>
                                   .Ins.GetSettingsList_ByKey<List<NPCDialogData>> (ExcelEnum.NPCDialogData.systemNPCDialogId, 397000007, true);

            // The camera stays off after creation, so the NPC is not shown until OpenNpcCamera is
            // called.
            CloseNpcCamera();

            Singleton<UIPrefabCreatorModule>.Ins.
            CreateSimplePrefab(m_list_NpcDialogueData[0].systemNPCModel, 
                               delegate(GameObject i3DModelObj) 
                               {
                                    Utility.AddChild(i3DModelObj, _root_Npc, false);
                                    m_npcAnimator = i3DModelObj.GetComponent<Animator>();
                                    iCreateOverAction();
                               });
        });
    }

    /// <summary>
    /// Lazily built cache from NPC state to its candidate dialogue rows.
    /// </summary>
    private Dictionary<eNPCStatesType, List<NPCDialogData>> m_dic_NeedToPlay;
    /// <summary>
    /// Returns a random row for the state. On a cache miss it filters the rows by dialogType, falls
    /// back to every row with an error log when none match, stores the result, and then calls
    /// itself once more so that the cache-hit branch does the random pick.
    /// </summary>
    private NPCDialogData GetNpcDialogSetting(eNPCStatesType ieNPCStatesType)
    {
        if (m_dic_NeedToPlay == null)
        {
            m_dic_NeedToPlay = new Dictionary<eNPCStatesType, List<NPCDialogData>>();
        }

        List<NPCDialogData> _list_Target;
        if (m_dic_NeedToPlay.TryGetValue(ieNPCStatesType, out _list_Target))
        {
            return _list_Target[UnityEngine.Random.Range(0, _list_Target.Count)];
        }

        _list_Target = m_list_NpcDialogueData.FindAll((NPCDialogData iSetting) => { return iSetting.dialogType == (int)ieNPCStatesType; });

        if (0 < _list_Target.Count)
        {
            m_dic_NeedToPlay.Add(ieNPCStatesType, _list_Target);
        }
        else
        {
            Debug.LogError("NPCDialogData 表中，找不到對應ID : " + 397000007 + " 的dialogType : " + (int)ieNPCStatesType);
            m_dic_NeedToPlay.Add(ieNPCStatesType, m_list_NpcDialogueData);
        }

        return GetNpcDialogSetting(ieNPCStatesType);
    }


    /// <summary>
    /// Shows the chosen line and plays its animation when the Animator has that state on layer 0;
    /// otherwise it only logs. It always returns 3 seconds, which becomes the wait before the next
    /// chatter line.
    /// </summary>
    private float PlayNpcDialogue(eNPCStatesType ieNPCStatesType)
    {
        NPCDialogData _setting = GetNpcDialogSetting(ieNPCStatesType);

        ExtendFunction.SetText(m_npcDialogue, _setting.dialogText);
        if (m_npcAnimator.HasState(0, Animator.StringToHash(_setting.npcAction)))
        {
            m_npcAnimator.Play(_setting.npcAction);
        }
        else
        {
            Debug.LogError(m_npcAnimator.name + "的animator not found state : " + _setting.npcAction + ", 請確認 NPCDialogData 表的NPC動作名稱是正確的");
        }
        return 3F;
    }

    private void OnNpcAction_ReceiveMissionReward()
    {
        PlayReceiveNpcDialogueAndAction();
    }
    #endregion

    #region - Type Process -

    /// <summary>
    /// Reads the static per-type claimable counters rather than scanning the mission lists.
    /// </summary>
    private bool IsExistCanReceiveReward(eType ieType)
    {
        return Mission.IsExistCanReceiveReward(ieType);
    }

    private bool IsCurrentPage(eType ieType)
    {
        return Mission.ReceiveAllReward.IsSameType(ieType);
    }

    private eType Get_CurrentPageType()
    {
        return Mission.ReceiveAllReward.To_eType();
    }

    #endregion

    #region - Network -

    private TimeSpan GetTimeSpan_Restrict()
    {
        return m_missionNetModule.GetTimeSpan_RestrictEnd();
    }
    #endregion

    #endregion

    #region - IOInterface Method -

    /// <summary>
    /// Both close paths run OnCloseSetting first, so the camera is destroyed and the network
    /// counting restarts whichever way the view closes.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        GameObject.Destroy(this.gameObject);
    }

    private void OnCloseSetting()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy);
        Destroy(m_camera_forNpc);
        OnCheckAndSetRedDot_forHomePage();
        // Resumes the counting that Awake stopped.
        m_missionNetModule.StartCount();
    }

    /// <summary>
    /// iObject[0] must be an int mission ID. Each matching main mission is forced to completed and
    /// adds to the main claimable count. The list is then re-sorted so the mission moves up, and
    /// the main red dot is only switched on, never off, here.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {//只會被執行一次
        bool _isChange = false;
        int _iMissionID = (int)iObject[0];
        foreach (Mission _mis in m_list_MainMission)
        {
            if (_mis.ID.Equals(_iMissionID))
            {
                _mis.OnReceiveBroadcast_MainMission();
                if (!_isChange) { _isChange = true; }
            }
        }
        if (_isChange)
        {
            m_list_MainMission.Sort();
            if (!m_redDot_MainLable.activeSelf)
            {
                OnCheckAndSetRedDot_Main();
            }
        }
    }

    /// <summary>
    /// Shows the loading view, asks the server for fresh data, and in the callback recomputes
    /// counts, the time-limited tab, red dots and the current page in that order.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {//只有再次觸發 DailyMission_UIView 才會被呼叫
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
        Singleton<LoadingViewModule >.Ins.Loading( true);

        Singleton<DailyMis_AchieveNetWorkModule>
               .Ins.RequestDailyDataFormServer(
                    () => {
                           Singleton<LoadingViewModule>.Ins.Loading(false);
                           OnInitialCanReceiveCount();//在 RequestDailyDataFormServer 之後，因為裡面會把 Mission 資料全部初始化，這裡是在更新，所以需要在 Replace 後做
                           OnCheckLable_Restrict();
                           OnCheckAndSetRedDot_forPageLable();
                           SetMissionInfo(Get_CurrentPageType());
                          }
               );
    }

    public override void OnCreateUISend(params object[] iObjects)
    {}
    #endregion

    #region - Mission -

    /// <summary>
    /// Wraps a server mission record with its UnifyMission settings row. Its static members track
    /// claimable counts per type and activity points for Daily and Restrict.
    /// </summary>
    public class Mission : IComparable<Mission>
    {
        #region - Static -

        /// <summary>
        /// Sentinel instance of type None with empty settings; the view reads the current page type
        /// from it.
        /// </summary>
        public static Mission ReceiveAllReward = new Mission();

        #region - Count Manager -
        /// <summary>
        /// Shared counters: the lively fields hold activity points added by completed missions at
        /// construction, and the CanReceive fields count claimable missions that are not
        /// VIP-limited.
        /// </summary>
        private class CountManager
        {
            public int Daily_lively;
            public int Daily_CanReceive;
            public int Restrict_lively;
            public int Restrict_CanReceive;
            public int Main_CanReceive;

            public CountManager()
            {
            }

            public void ToClean()
            {
                Daily_lively = Daily_CanReceive =
                Restrict_lively = Restrict_CanReceive = Main_CanReceive = 0;
            }
        }

        private static CountManager m_stc_CountManager = new CountManager();
        #endregion

        #region - Method -

        /// <summary>
        /// Zeroes every counter, including the lively points.
        /// </summary>
        public static void StcValueRevert()
        {
            m_stc_CountManager.ToClean();
        }

        //Change Type
        public static Mission ToDaily(com.teldatia.game.protobuf.DailyMissionListClass iMission)
        {
            return new Mission(eType.Daily, iMission);
        }

        public static Mission ToMain(com.teldatia.game.protobuf.DailyMissionListClass iMission)
        {
            return new Mission(eType.Main, iMission);
        }

        public static Mission ToRestrickt(com.teldatia.game.protobuf.ActivityMissionListClass iMission)
        {
            return new Mission(eType.Restrict, iMission);
        }

        #endregion

        #endregion

        #region - Field -

        /// <summary>
        /// Settings row looked up by mission ID; the sentinel instance uses UnifyMission.Empty.
        /// </summary>
        private UnifyMission m_setting_UnifyMission;

        /// <summary>
        /// Server completion count; it is -1 for lively missions, whose progress comes from the
        /// shared lively points instead.
        /// </summary>
        private int m_completedTimes;

        private bool m_isReceiveReward;
        private bool m_isLimitByVIP;

        private eType m_eType;

        private DateTime m_dateTime_End;

        /// <summary>
        /// Completion percent rounded down, cached by RoundRate; -1 means not yet computed.
        /// </summary>
        private int m_cache_RoundRate = -1;

        private float m_cache_Rate = -1.0F;

        #endregion

        #region - Constructor -

        private Mission()
        {
            m_setting_UnifyMission = UnifyMission.Empty;
            m_eType = eType.None;
        }

        /// <summary>
        /// Daily and main records are converted to the activity record shape and go through the
        /// same constructor.
        /// </summary>
        private Mission(eType ieType, com.teldatia.game.protobuf.DailyMissionListClass iServerClz) : this(ieType, ToActivityMissionListClass(iServerClz))
        {
        }

        /// <summary>
        /// The type is set first because GetUnifyMission chooses the settings table by m_eType.
        /// </summary>
        private Mission(eType ieType, com.teldatia.game.protobuf.ActivityMissionListClass iServerClz)
        {
            Set_eType(ieType);

            #region - Convert -

            m_setting_UnifyMission = GetUnifyMission(iServerClz.misID);

            m_completedTimes = m_setting_UnifyMission.IsLively ? -1 : iServerClz.completedTimes;

            m_isReceiveReward = iServerClz.isGotReward == 1;
            // VIP-limited when the record's level limit is above the player's current VIP level.
            m_isLimitByVIP    = iServerClz.levelLimit > Singleton<PlayerModule>.Ins.vip;

            // -1 is the marker for having no end date, so the end date then stays at the default
            // DateTime.
            if (iServerClz.endDate != -1L)
            {
                m_dateTime_End = Utility.ServerLongToDateTime(iServerClz.endDate);
            }
            #endregion

            //Add Lively
            if (IsCompleted())
            {
                switch (m_eType)
                {
                    case eType.Daily    : m_stc_CountManager.Daily_lively    += m_setting_UnifyMission.AddPoint; break;
                    case eType.Restrict : m_stc_CountManager.Restrict_lively += m_setting_UnifyMission.AddPoint; break;
                }
            }
        }
        #endregion

        #region - IComparable Interface -

        /// <summary>
        /// Sort order: claimable missions first, then unfinished ones, then completed ones that
        /// were already claimed. Ties fall through to GetCompareValue.
        /// </summary>
        public int CompareTo(Mission iOtherMis)
        {
            if (this.IsCanReceive() && !iOtherMis.IsCanReceive())
            {
                return -1;
            }

            if (!this.IsCanReceive() && iOtherMis.IsCanReceive())
            {
                return 1;
            }

            if (!this.IsCompleted() && iOtherMis.IsCompleted())
            {
                return -1;
            }

            if (this.IsCompleted() && !iOtherMis.IsCompleted())
            {
                return 1;
            }

            return GetCompareValue(iOtherMis);
        }

        #region - CompareTo() Utility -

        /// <summary>
        /// When both missions are unfinished with different rounded progress, the higher percent
        /// comes first, e.g. 80 before 50; otherwise the settings Sort value decides in ascending
        /// order. Both RoundRate calls in the condition fill the caches that RateCompare reads
        /// directly.
        /// </summary>
        private int GetCompareValue(Mission iMission)
        {
            if (!IsCompleted() && !iMission.IsCompleted() &&
                 RoundRate() != iMission.RoundRate())
            {
                return iMission.RateCompare(this);
            }

            return SettingSortValue().CompareTo(iMission.SettingSortValue());
        }

        /// <summary>
        /// For example, 2 of 3 done gives 100 * 0.666..., which rounds down to 66. The value is
        /// cached until OnReceiveBroadcast_MainMission resets it.
        /// </summary>
        private int RoundRate()
        {
            if (m_cache_RoundRate < 0)
            {
                m_cache_RoundRate = RPSUtility.Convert.RoundDownToInt(100F * GetRate_Completed());
            }
            return m_cache_RoundRate;
        }

        private int RateCompare(Mission iMission)
        {
            return m_cache_RoundRate.CompareTo(iMission.m_cache_RoundRate);
        }

        private int SettingSortValue()
        {
            return m_setting_UnifyMission.Sort;
        }
        #endregion

        #endregion

        #region - Method -
        /// <summary>
        /// Only the ID, completion, reward flag and level limit are copied; endDate becomes 0
        /// rather than -1, so the constructor converts an end date for these missions too.
        /// </summary>
        private static com.teldatia.game.protobuf.ActivityMissionListClass ToActivityMissionListClass(com.teldatia.game.protobuf.DailyMissionListClass iServerClz)
        {
            return new com.teldatia.game.protobuf.ActivityMissionListClass()
            {
                misID         = iServerClz.misID,
                completedTimes = iServerClz.completedTimes,
                isGotReward   = iServerClz.isGotReward,
                levelLimit    = iServerClz.levelLimit,

                startDate  = 0L,
                endDate    = 0L
            };
        }

        /// <summary>
        /// Each type reads its own settings table by primary key; type None gets
        /// UnifyMission.Empty.
        /// </summary>
        private UnifyMission GetUnifyMission(int iPrimaryKeyID)
        {
            switch (m_eType)
            {
                case eType.Daily   : return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<DailyMissionData >(ExcelEnum.DailyMissionData. dmID,  iPrimaryKeyID).UnifyMission;
                case eType.Main    : return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<MainMissionData  >(ExcelEnum.MainMissionData. mainMisID, iPrimaryKeyID).UnifyMission;
                case eType.Restrict: return Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ActiveMissionData>(ExcelEnum.ActiveMissionData.dmID,  iPrimaryKeyID).UnifyMission;
            }
            return UnifyMission.Empty;
        }

        private void IncreaseMainCanReceiveCount()
        {
            ++m_stc_CountManager.Main_CanReceive;
        }

        /// <summary>
        /// Main has no lively total, so it returns -1.
        /// </summary>
        private int GetLivelyCount()
        {
            switch (m_eType)
            {
                case eType.Daily    : return m_stc_CountManager.Daily_lively;
                case eType.Restrict : return m_stc_CountManager.Restrict_lively;
            }
            return -1;
        }
        #endregion

        #region - Function -

        /// <summary>
        /// Ratio of completed to required counts, e.g. 3 of 5 gives 0.6. A required count of 0
        /// returns 0 before any division.
        /// </summary>
        public float GetRate_Completed()
        {
            if (GetCount_Convention() == 0) return 0.0F;
            if (m_cache_Rate < 0.0F)
            {
                m_cache_Rate = (float)GetCount_CompletedTimes() / (float)GetCount_Convention();
            }
            return m_cache_Rate;
        }

        #endregion

        #region - Get Function - 

        public int ID
        {
            get
            {
                return m_setting_UnifyMission.ID;
            }
        }

        public int GetCount_CompletedTimes()
        {
            // A lively mission caps the shared points at the required count, e.g. 120 points
            // against 100 reports 100.
            return m_setting_UnifyMission.IsLively ? Mathf.Min(GetLivelyCount(), GetCount_Convention()) : m_completedTimes;
        }

        public int GetCount_Convention()
        {
            return m_setting_UnifyMission.Count;
        }

        public List<OtherRewardData> GetList_RewardSetting()
        {
            return m_setting_UnifyMission.List_RewardSetting;
        }

        public string GetTxt_MisName()
        {
            return m_setting_UnifyMission.Name;
        }

        public string GetTxt_MisDescription()
        {
            return m_setting_UnifyMission.Description;
        }

        public bool IsReceive()
        {
            return m_isReceiveReward;
        }

        public bool IsCompleted()
        {
            return GetCount_CompletedTimes() >= GetCount_Convention();
        }

        public bool IsLimitByVIP()
        {
            return m_isLimitByVIP;
        }

        /// <summary>
        /// Claimable means completed but not yet claimed; the VIP limit is checked separately by
        /// callers.
        /// </summary>
        public bool IsCanReceive()
        {
            return IsCompleted() && !IsReceive();
        }

        public bool IsGoToOtherSys()
        {
            return m_setting_UnifyMission.GoToOtherSys != null;
        }

        public SystemIDData GoToOtherSys
        {
            get
            {
                return m_setting_UnifyMission.GoToOtherSys;
            }
        }

        public int ToTreatyValue()
        {
            return (int)m_eType;
        }

        public int GetVipReq()
        {
            return m_setting_UnifyMission.VipReq;
        }

        public int[] GetArr_GoToParameter()
        {
            return m_setting_UnifyMission.GoToParameter;
        }

        public DateTime ToEndTime()
        {
            return m_dateTime_End;
        }

        public bool IsSameType(eType ieType)
        {
            return this.To_eType() == ieType;
        }

        public eType To_eType()
        {
            return m_eType;
        }

        public bool IsExistCanReceiveReward()
        {
            return IsExistCanReceiveReward(m_eType);
        }

        #endregion

        #region - Set Function -

        /// <summary>
        /// Marks the mission claimed and lowers its type's counter. The counter is not checked
        /// against zero first, so callers must only call this for missions that were counted.
        /// </summary>
        public void OnSuccessReceiveReward()
        {
            m_isReceiveReward = true;

            switch (m_eType)
            {
                case eType.Daily   : --m_stc_CountManager.Daily_CanReceive;    break;
                case eType.Main    : --m_stc_CountManager.Main_CanReceive;     break;
                case eType.Restrict: --m_stc_CountManager.Restrict_CanReceive; break;
            }
        }

        /// <summary>
        /// Counts the mission once if it is claimable and not VIP-limited; calling it twice on one
        /// mission counts it twice.
        /// </summary>
        public void OnUpdateCanReceiveCount()
        {
            if (IsCanReceive() && !IsLimitByVIP())
            {
                switch (m_eType)
                {
                    case eType.Daily   : ++m_stc_CountManager.Daily_CanReceive;    break;
                    case eType.Main    : IncreaseMainCanReceiveCount();            break;
                    case eType.Restrict: ++m_stc_CountManager.Restrict_CanReceive; break;
                }
            }
        }

        /// <summary>
        /// Clears both rate caches so sorting sees the new progress, sets completion to the
        /// required count, and adds one to the main claimable counter.
        /// </summary>
        public void OnReceiveBroadcast_MainMission()
        {
            m_cache_Rate     = -1.0F;
            m_cache_RoundRate = -1;
            m_completedTimes = GetCount_Convention();
            IncreaseMainCanReceiveCount();
        }

        public void Set_eType(eType ieType)
        {
            m_eType = ieType;
        }

        /// <summary>
        /// Type None and any other value return false.
        /// </summary>
        public static bool IsExistCanReceiveReward(eType ieType)
        {
            switch (ieType)
            {
                case eType.Daily    : return 0 < m_stc_CountManager.Daily_CanReceive;
                case eType.Main     : return 0 < m_stc_CountManager.Main_CanReceive;
                case eType.Restrict : return 0 < m_stc_CountManager.Restrict_CanReceive;
            }
            return false;
        }
        #endregion
    }
    #endregion
}

/*
 * Runs the training screen. Start labels the buttons, creates the three training-type buttons and
 * asks for a render-texture camera; once it arrives the server's puppet list comes back through
 * InitialFromServer, which builds a sorted TrainingRoom list and one cloned row per room. The row
 * in m_lastRoom_BeSelected decides which buttons, 3D models and animators are shown, and
 * LateUpdate ticks the countdowns of training rooms. Asynchronous loads share m_load_counter, and
 * loading closes when it returns to zero. Experience collection and repeat training send one
 * server request at a time, each started from the previous reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingMain_UIView : MainUIBase
{
    /// <summary>
    /// Order must match the object names given to GetGOs in Awake, since Layout casts the enum to
    /// an array index; several names differ, such as Click_Add for Btn_Add.
    /// </summary>
    private enum eMain
    {
        Text_Plz_Select,
        Sub_Text,
        mask,
        List,
        Click_Add,
        Click_WoodUpdate,
        Click_CantUpdate,
        Group_Project,
        Click_Shortcut,
        Click_GainExp,
        Click_changeman,
        Train_JumpFrame,
        Group_PuppetNameAndLv,
        Txt_PuppetNameAndLv,
        Txt_PuppetGainExp_PerMinute,
        Click_OneKeyReceive,
        Window_ReviewTrainingResult,
        Txt_PuppetGainExp_NextLv,
        Click_AutoTraining,
    }
    //--------------------
    private GameObject[] m_ary_rootGameObjs;
    private TrainingNetWorkModule m_trainingNetModule;
    private TrainingModule m_trainingModule;
    private LoadingViewModule m_loadingModule;
    /// <summary>
    /// Sorted room data; entry i is bound to the i-th row under the scroll content.
    /// </summary>
    private List<TrainingRoom> m_list_trainingRoom;
    private TrainingGainExpReview m_window_TrainingReview;

    //Camera
    private Loading3DModel m_3DModel_Puppet;
    /// <summary>
    /// Both model holders are created once the render-texture camera arrives and stay null before
    /// that.
    /// </summary>
    private Loading3DModel m_3DModel_Role;
    private GameObject m_RTCameraRootObj;

    private Global_MainUI_SelectRole m_global_SelectRole;
    private Global_TextDialog_UIView m_dialogUIView;

    #region Execute change by Manual setting
    /// <summary>
    /// Created on the first collection and drained by OnRequestGainExp as each room's claim request
    /// is sent.
    /// </summary>
    Queue<TrainingRoom_SubUI> m_que_TrainingOverRoom;
    /// <summary>
    /// Copy of the last collection's results, kept so auto training can restart the same rooms with
    /// the same training types.
    /// </summary>
    Queue<CacheTrainOverInfo> m_que_CacheTrainOverRole;
    /// <summary>
    /// Current selection; ResetTrainingRoomData clears it before selecting the first row, and most
    /// getters below dereference it without a null check.
    /// </summary>
    TrainingRoom_SubUI m_lastRoom_BeSelected;
    UISpace.AnimatorController m_puppetAnimator;
    UISpace.AnimatorController m_roleAnimator;
    /// <summary>
    /// Count of pending model and row loads; loading is closed only when it drops back to zero.
    /// </summary>
    int m_load_counter;
    GameObject m_partical_HurtEffect;
    List<RoleMain> m_list_Role_UnTraining;
    bool m_IsStart_Countdown;
    /// <summary>
    /// Number of puppets the server returned; LateUpdate scans only this many entries from the
    /// start of the sorted list.
    /// </summary>
    int m_amount_UnsealRoom;
    Text[] m_ary_AccelerateTxt;
    /// <summary>
    /// Last rounded-up remaining minutes seen by IsUpdateCeilTotalMinutes, shared by every room
    /// LateUpdate checks.
    /// </summary>
    int m_ceil_totalMinutes;
    /// <summary>
    /// Cached by GetCost_AccelerationCostDiamond and reused by LateUpdate to refresh open cost
    /// windows.
    /// </summary>
    int m_accelerationCost;
    #endregion

    #region interface(Do not add code)
    public override void OnCreateUISend(params object[] iObject)
    {

    }
    public override void OnUIMessage(params object[] iObject)
    {
    }
    public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject)
    {
        // Reapplies the shared global settings for this view on each update notification.
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnUpdate);
    }

    public override void OnEscKeyCalled()
    {
        // Both close paths run OnCloseSetting first, so global settings and the local notification
        // schedule are handled before destruction.
        OnCloseSetting();
        DesrtoyUIView_MySelf();
    }

    public override void OnDirectlyCloseThisUI()
    {
        OnCloseSetting();
        UnityEngine.Object.Destroy(this.gameObject);
    }

    private void OnCloseSetting()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this, eSettingState.OnDestroy);
        TeldatiaLocalNotification.Schdule();
    }

    private GameObject Layout(eMain ieMain)
    {
        return m_ary_rootGameObjs[(int)ieMain];
    }

    #endregion

    void Awake()
    {
        // The names must stay in eMain order; a name inserted out of place shifts every later
        // Layout lookup.
        m_ary_rootGameObjs = GetGOs("Text_Plz_Select", "Sub_Text", "mask", "List", "Btn_Add", "Btn_WoodUpdate", "Btn_CantUpdate", "Club_Project", "Btn_Shortcut", "Btn_Confirm", "Btn_changeman", "Train_JumpFrame", "Name", "Name_Text", "Txt_GainExpPerMinute_3D", "Btn_Receive", "Train_Window", "Txt_GainInfoPerMinute_3D", "Btn_AutoTraining");
        m_trainingNetModule = Singleton<TrainingNetWorkModule>.Ins;
        m_trainingModule = Singleton<TrainingModule>.Ins;
        m_loadingModule = Singleton<LoadingViewModule>.Ins;
        m_list_trainingRoom = new List<TrainingRoom>();

        // The component is added to the template row before InstantiateTrainingRoom clones it, so
        // every clone carries its own TrainingRoom_SubUI.
        Layout(eMain.List).AddComponent<TrainingRoom_SubUI>();
        // The upgrade frame's button calls OnRequestServerToUpgradePuppet; the review window's
        // confirm calls OnClick_RequestTraining.
        Layout(eMain.Train_JumpFrame).AddComponent<Activity_SubUI_UpgradePuppet>().RegisterUpgradeClickEvent(OnRequestServerToUpgradePuppet);
        m_window_TrainingReview = Layout(eMain.Window_ReviewTrainingResult).AddComponent<TrainingGainExpReview>();
        m_window_TrainingReview.SetOnClickConfirmTraining(OnClick_RequestTraining);

        var iReturnBtn = CreateReturnButton_AndAutoAddParent().AddComponent<ReturnBtnScript>();
        iReturnBtn.SetReturnBtnTitleName(Singleton<SystemOpenModule>.Ins.GetSystemIDName(eSystemIDData.Traning));
        iReturnBtn.AddReturnBtnCloseEvent(OnClick_Close, "15_17");
        var iBtnClickHome = CreateHomeButton_AndAutoAddParent().GetComponent<BtnClickEvent>();
        iBtnClickHome.InputID = "15_18";

        // Click handlers; the string is an input ID, defaulting to "-1" where none is given.
        SetClickComponent(eMain.Click_Add, OnClick_SelectedTrainingRole, "15_07");
        SetClickComponent(eMain.Click_GainExp, OnClick_GainExp, "15_14");
        SetClickComponent(eMain.Click_Shortcut, OnClick_AccelerationTraining, "15_13");
        SetClickComponent(eMain.Click_changeman, OnClick_SelectRoleAgain);
        SetClickComponent(eMain.Click_WoodUpdate, OnClick_UpgradePuppet);
        SetClickComponent(eMain.Click_CantUpdate, OnClick_CantUpgradePuppet);
        SetClickComponent(eMain.Click_OneKeyReceive, OnClick_OneKeyGainExp);
        SetClickComponent(eMain.Click_AutoTraining, OnClick_AutoTraining);
    }

    void OnDestroy()
    {
        // The camera rig arrives through a callback in Start and is destroyed together with this
        // view.
        UnityEngine.Object.Destroy(m_RTCameraRootObj);
    }

    private void OffTraningCamera()
    {
        m_RTCameraRootObj.SetActive(false);
    }

    private bool IsCameraActivity()
    {
        return m_RTCameraRootObj.activeInHierarchy;
    }
    /// <summary>
    /// Needs a selected room; the role animation is started only if that room has a registered
    /// role.
    /// </summary>
    public void OpenTrainingCamera()
    {
        m_RTCameraRootObj.SetActive(true);
        Layout(eMain.Group_PuppetNameAndLv).SetActive(true);

        if (m_lastRoom_BeSelected.IsRoleTraining())
        {
            PlayRoleAnimator();
        }
    }

    void Start()
    {
        ExtendFunction.SetText(GetGO(Layout(eMain.Click_WoodUpdate).transform, "Text"), eGameText.UIPhrase.TrainingUI.puppe_up);
        ExtendFunction.SetText(GetGO(Layout(eMain.Click_CantUpdate).transform, "Text"), eGameText.UIPhrase.TrainingUI.puppe_up);
        ExtendFunction.SetText(GetGO(Layout(eMain.Click_GainExp).transform, "Text"), eGameText.UIPhrase.SpecialWord.train_exp);
        ExtendFunction.SetText(GetGO(Layout(eMain.Click_OneKeyReceive).transform, "Text"), eGameText.UIPhrase.TrainingUI.one_key_gain_exp);
        ExtendFunction.SetText(GetGO(Layout(eMain.Click_AutoTraining).transform, "Text"), eGameText.UIPhrase.TrainingUI.training_repeated);

        var _btnTransform = Layout(eMain.Click_Shortcut).transform;
        // The label text depends on whether IsExistVipTrainingAccelerate reports the speed-up as
        // available.
        ExtendFunction.SetText(GetGO(_btnTransform, "Text_CantAccelerate"), m_trainingModule.IsExistVipTrainingAccelerate() ? eGameText.UIPhrase.TrainingUI.remain_to_canUse : eGameText.UIPhrase.TrainingUI.vip_3_can_use);
        ExtendFunction.SetText(GetGO(_btnTransform, "Text_Immediately"), eGameText.UIPhrase.TrainingUI.complete_immediately);

        ExtendFunction.SetText(Layout(eMain.Text_Plz_Select), eGameText.DialogSentence.train_message_02);
        ExtendFunction.SetText(Layout(eMain.Sub_Text), eGameText.UIPhrase.SpecialWord.train_list);

        OnSettingTrainginTypeBtn("Btn_elementary", m_trainingModule.GetTraining_Elementary());
        OnSettingTrainginTypeBtn("Btn_junior", m_trainingModule.GetTraining_Junior());
        OnSettingTrainginTypeBtn("Btn_senior", m_trainingModule.GetTraining_Senior());

        // Loading is opened here and closed later by the load counter, not in this method.
        OpenLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Train", (iRTCameraGObj) =>
        {
            // Unity's overloaded null check skips the setup if this view was destroyed before the
            // camera arrived.
            if (this)
            {
                m_RTCameraRootObj = iRTCameraGObj;
                var iTrans = m_RTCameraRootObj.transform;
                m_3DModel_Puppet = new Loading3DModel(GetGO(iTrans, "WoodMan_root"));
                m_3DModel_Role = new Loading3DModel(GetGO(iTrans, "Character_root"));

                // Registered on the TrainingRoom_SubUI type itself, so every row shares the two
                // model holders and these callbacks.
                TrainingRoom_SubUI.SetLoadingModuleData(m_3DModel_Puppet, m_3DModel_Role);
                TrainingRoom_SubUI.SetRoomRoleMainChangeOverEvent(OnTrainingRoomIconChangeOver);
                TrainingRoom_SubUI.RegisterRoomClickEvent(OnClick_TrainingRoom);
                TrainingRoom_SubUI.RegisterRoomIconClickEvent(OnClick_TrainingRoomIcon);

                // The camera stays hidden until OpenTrainingCamera; the server is asked for rooms
                // only now because selecting a room needs the model roots.
                OffTraningCamera();
                OnRTCameraPrepareOver();
            }
        });
    }

    private void SetClickComponent(eMain ieMain, Action iClickAction, string iInputId = "-1")
    {
        SetClickComponent(Layout(ieMain), iClickAction, iInputId);
    }

    private void LoopTrainingRoom(Action<TrainingRoom_SubUI> iExecuteAction)
    {
        // Visits children of the scroll content in hierarchy order, the same order in which rows
        // were added.
        var _content = Layout(eMain.mask).GetComponent<ScrollRect>().content;
        foreach (Transform child in _content)
        {
            iExecuteAction(child.GetComponent<TrainingRoom_SubUI>());
        }
    }

    private void OnSettingTrainginTypeBtn(string iBtnUIName, TrainingData iTrainingData)
    {
        var _trainingTypeBtn = GetGO(Layout(eMain.Group_Project).transform, iBtnUIName).AddComponent<TrainingTypeBtn>();
        _trainingTypeBtn.SetTrainingType(iTrainingData);
        _trainingTypeBtn.RegisterClickEvent(OnClick_TrainingType);
    }

    #region TrainingMain_UIView event method
    private void OnTrainingRoomIconChangeOver()
    {
        // Decrements the counter on each call and closes loading only on the call that brings it
        // to zero.
        if (IsCounterMinusToZero())
        {
            CloseLoading();
        }
    }

    private void OnRequestServerToUpgradePuppet()
    {
        // Checks the balance locally first, then shows the diamond confirmation, then sends the
        // upgrade request; after the celebration frame it rebuilds the puppet model and refreshes
        // room info and buttons.
        if (IsEnough_UpgradePuppet())
        {
            Singleton<VipModule>.Ins.CheckUseDiamondWindow(GetPuppetSetting_NowLv().coinType.itemID, GetPuppetSetting_NowLv().amount, () =>
            {
                m_trainingNetModule.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.StakeUpgrade, GetNowRoom_RoomID(), (iCostDiamond, iCloseLoadingAction) =>
                {
                    iCloseLoadingAction();
                    Singleton<GlobalUIModule>.Ins.Congradulate_123PuppetLevelUp_Frame(GetNowRoom_PuppetLv(), () =>
                    {
                        OnCreatePuppet3DModel_forTrainingRoom();
                        UpdateRoom_PuppetInfo();
                        TranslateUpgradePuppetBtnState();
                        Layout(eMain.Train_JumpFrame).GetComponent<Activity_SubUI_UpgradePuppet>().OnCloseSubUI();
                    });
                });
            });
        }
        else
        {
            // The hint names diamonds or coins according to the currency of the current level's
            // upgrade.
            HintViewMessge((GetPuppetSetting_NowLv().coinType.IsDiamond() ? eGameText.UIPhrase.HintTip.tip_diamond_failure : eGameText.UIPhrase.HintTip.tip_coin_failure));
        }
    }

    private void OnClick_TrainingType(TrainingTypeBtn iClickTrainingBtn)
    {
        PlaySE("01_ClickInto");
        CheckTrainingCostCoin(iClickTrainingBtn);
    }

    private void CheckTrainingCostCoin(TrainingTypeBtn iTrainingBtn)
    {
        // Only previews the outcome: computes the puppet's experience for this type, predicts the
        // standby role after gaining it and opens the review window; nothing is charged here.
        var _gainExp = GetExp_PuppetProvideTraining(iTrainingBtn.GetTrainingData());
        var _presumeRole = m_lastRoom_BeSelected.GetPresumeRole_TrainingOver(_gainExp);
        Layout(eMain.Window_ReviewTrainingResult).SetActive(true);
        m_window_TrainingReview.ReviewTrainingResult(GetRole_StandbyTraining(), _presumeRole, _gainExp, iTrainingBtn);
    }

    private void OnClick_RequestTraining(TrainingTypeBtn iTrainingBtn)
    {
        TrainingData _setting = iTrainingBtn.GetTrainingData();
        // The charge check uses this type's item and amount before the training request is sent.
        CheckUseDiamond(_setting.useItemID.itemID, _setting.itemAmount, () =>
        {
            Require_Training(_setting);
        });
    }

    private void CheckUseDiamond(int iUseItem, int iAmount, Action iEvent_Ok)
    {
        Singleton<VipModule>.Ins.CheckUseDiamondWindow(iUseItem, iAmount, iEvent_Ok);
    }

    private void Require_Training(TrainingData iTrainingSetting)
    {
        // Starts training for the selected room's standby role; only a successful reply turns the
        // countdown on, starts the role animation and swaps the buttons and panels.
        OpenLoading();
        Require_Training(GetNowRoom_StandbyRoleSID(), iTrainingSetting.trainingID, GetNowRoom_RoomID(), (iIsSuccess) =>
        {
            if (iIsSuccess)
            {
                OnSettingCountdownSwtich(true);
                CreateAndPlayRoleAnimator();
                OpenRoom_TrainingState();
                OpenBtn_GainAcceleration();
                CloseTrainingTypeMain();
                CloseLoading();
            }
        });
    }

    private void Require_Training(int iRoleSID, int iTrainingID, int iRoomID, Action<bool> iEvent_Success)
    {
        m_trainingNetModule.RequestRoleTrainingPacket(iRoleSID, iTrainingID, iRoomID, iEvent_Success);
    }

    private void OnClick_Close()
    {
        PlaySE("02_ClickBack");
        OnEscKeyCalled();
    }

    private void OnClick_SelectedTrainingRole()
    {
        PlaySE("01_ClickInto");
        OpenSelectedTrainingUI(m_list_Role_UnTraining);
    }

    #region OU_OpenSelectedTrainingUI
    private void OpenSelectedTrainingUI(List<RoleMain> iList_ShowTrainingRole, TrainingRoom_SubUI iTrainingRoom, Action iCloseUIViewEvent)
    {
        // Opens the role picker on the UI stack. With an empty list a hint is shown; otherwise
        // picking a role first reverts any other room holding it, stores it as this room's standby
        // role and then runs the close callback.
        OpenLoading();
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_SelectRole>("Global_MainUI_SelectBadge", (iMainUI) =>
        {
            m_global_SelectRole = iMainUI;
            if (iList_ShowTrainingRole.Count == 0)
            {
                this.HintViewMessge(eGameText.UIPhrase.TrainingUI.tip_no_role_can_training);
            }
            else
            {
                m_global_SelectRole.OnSettingSelectRole(iList_ShowTrainingRole, (iBeSelectedRole) =>
                {
                    CheckThisRoleNotStandbyTrainingAtOtherRoom(iBeSelectedRole, iTrainingRoom);
                    iTrainingRoom.SetRoleStandbyTraining(iBeSelectedRole);
                    iCloseUIViewEvent();
                });
            }
            CloseLoading();
        }
        , this);
    }

    private void OpenSelectedTrainingUI(List<RoleMain> iList_ShowTrainingRole)
    {
        OpenSelectedTrainingUI(iList_ShowTrainingRole, m_lastRoom_BeSelected, OnCloseEvent_NowRoomSelectedRoleUIView);
    }

    private void OnCloseEvent_NowRoomSelectedRoleUIView()
    {
        // Loads the standby role model first; in the load callback the row is updated with the
        // close action, the type panel opens and the picker is closed.
        Create3DModelInstantiate(m_lastRoom_BeSelected.GetStandyByToTrainRoleModelData(), (iCloseLoadingAction) =>
          {
              m_lastRoom_BeSelected.UpdateInfo_RoleStandby(iCloseLoadingAction);
              OpenTrainingTypeMain();

              CloseBtn_SelectRole_UpgradePuppet();
              m_global_SelectRole.OnEscKeyCalled();
          });
    }

    private void CheckThisRoleNotStandbyTrainingAtOtherRoom(RoleMain iRole_BeSelected, TrainingRoom_SubUI iNowCheckRoom)
    {
        TrainingRoom_SubUI _standbyTrainingRoom;
        // Only a different unsealed room holding this role is reverted to its unsealed state, and
        // the load counter is raised before that revert.
        if (IsRoleStandbyAtOtherTrainingRoom(iRole_BeSelected, out _standbyTrainingRoom))
        {
            if (_standbyTrainingRoom != iNowCheckRoom)
            {
                IncreaseCounter();
                _standbyTrainingRoom.ReverRoomInfoToUnsealState();
            }
        }
    }

    private bool IsRoleStandbyAtOtherTrainingRoom(RoleMain iRole_BeSelected, out TrainingRoom_SubUI iOut_OriginalTrainingRoom)
    {
        TrainingRoom_SubUI _originalTrainingRoom = null;
        bool _isRoleStandbyAtOtherTrainingRoom = false;
        // Scans every row including the current one; with several matches the last row visited
        // wins.
        LoopTrainingRoom((iTrainingRoom_SubUI) =>
        {
            if (iTrainingRoom_SubUI.IsUnsealRoom() && iTrainingRoom_SubUI.IsThisRoomExistThisRole(iRole_BeSelected))
            {
                _isRoleStandbyAtOtherTrainingRoom = true;
                _originalTrainingRoom = iTrainingRoom_SubUI;
            }
        });

        iOut_OriginalTrainingRoom = _originalTrainingRoom;
        return _isRoleStandbyAtOtherTrainingRoom;
    }
    #endregion OU_OpenSelectedTrainingUI

    private void OnClick_AutoTraining()
    {
        PlaySE("05_ClickToUse2");
        #region CacheRole
        // Collects all finished rooms first, then adds up the diamond cost of their training
        // types, confirms it, and re-trains each room with its role as it stood after collection.
        // For example a diamond type costing 20 and a coin type costing 500 give a charge of 20.
        OnCheckAndRequire_TrainOverRoom(() =>
        {
            OnSettingUI_GainExp();
            int _diamondCost = 0;
            foreach (var iTrainRole in m_que_CacheTrainOverRole)
            {
                if (iTrainRole.TrainingType.useItemID.IsDiamond())
                    _diamondCost += iTrainRole.TrainingType.itemAmount;
            }

            // The item ID passed here is the same one used for the acceleration charge.
            CheckUseDiamond(200000001, _diamondCost, () =>
            {
                OpenLoading();
                Require_SerialTraining(() =>
                {
                    CloseLoading();
                    OnSettingCountdownSwtich(true);
                    OnSettingUI_GainExp();
                });
            });
        });
        #endregion
    }

    private void Require_SerialTraining(Action iEvent_SerialReqOver)
    {
        // Sends one request per reply by recursion. A failed reply clears the queue so the next
        // call ends the chain; the final callback runs either way, so with three queued and the
        // second failing, the third is never sent.
        if (m_que_CacheTrainOverRole.Count > 0)
        {
            var _role = m_que_CacheTrainOverRole.Dequeue();
            // Role_Later is the role after collection, so it is the one sent back into training.
            Require_Training(_role.Role_Later.serialID, _role.TrainingType.trainingID, _role.RoomID, (iIsSuccess) =>
            {
                if (!iIsSuccess)
                {
                    m_que_CacheTrainOverRole.Clear();
                }
                Require_SerialTraining(iEvent_SerialReqOver);
            });
        }
        else
        {
            iEvent_SerialReqOver();
        }
    }

    private void OnClick_SelectRoleAgain()
    {
        PlaySE("03_SwitchPage");
        // The role already standing by in this room is left out of the picker.
        var iList_ShowTrainingRole = m_list_Role_UnTraining.Where(iRole => !m_lastRoom_BeSelected.IsThisRoomExistThisRole(iRole)).ToList();
        OpenSelectedTrainingUI(iList_ShowTrainingRole);
    }

    private void OnClick_UpgradePuppet()
    {
        PlaySE("04_ClickToUse1");
        var _upgradeTrainPuppet = Layout(eMain.Train_JumpFrame).GetComponent<Activity_SubUI_UpgradePuppet>();
        _upgradeTrainPuppet.OnSettingUpgradePuppetInfo(GetPuppetSetting_NowLv(), GetPuppetSetting_NextLv());
    }

    private void OnClick_CantUpgradePuppet()
    {
        PlaySE("02_ClickBack");
        // The hint appends the player level required by the current puppet level's setting.
        string txt_hint = GetGameText(eGameText.UIPhrase.TrainingUI.tip_puppet_request_player_Lv) + GetGameText(eGameText.UIPhrase.Global.lv_text, GetPuppetSetting_NowLv().nextunlockPlayerLV.ToString());
        this.HintViewMessge(txt_hint);
    }

    private void OnClick_AccelerationTraining()
    {
        PlaySE("01_ClickInto");
        // Three gates in turn: the VIP feature, remaining acceleration uses, then a confirm dialog
        // with the current cost. The dialog is kept in m_dialogUIView so LateUpdate can update its
        // cost or close it when time runs out.
        if (m_trainingModule.IsExistVipTrainingAccelerate())
        {
            if (m_trainingNetModule.IsCanAccelerateTraining())
            {
                var _title = GetGameText(eGameText.DialogSentence.title_acceleration);

                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_MessageWithDiamond_TextDialog(_title, GetAccelerationDialogTxt(), GetCost_AccelerationCostDiamond(),
                 () =>
                 {
                     // The amount is read again at confirm time, so it reflects minutes that
                     // passed while the dialog was open.
                     Singleton<VipModule>.Ins.CheckUseDiamondWindow(200000001, GetCost_AccelerationCostDiamond(), () =>
                    {
                        m_trainingNetModule.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.GainAcceleration, GetNowRoom_RoomID(), (iCostDiamond, iCloseLoadingAction) =>
                        {
                            iCloseLoadingAction();
                            var _content = GetGameText(eGameText.DialogSentence.message_training_done, iCostDiamond.ToString());
                            Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(_title, _content, OnSettingUI_GainExp);
                        });
                    });
                 }
                 , null
                 , (iUIView) =>
                 {
                     m_dialogUIView = iUIView;
                 }
                );
            }
            else
            {
                this.HintViewMessge(eGameText.UIPhrase.TrainingUI.tip_accelerate_times);
            }
        }
        else
        {
            this.HintViewMessge(GetGameText(eGameText.DialogSentence.message_training_vip_warning));
        }
    }

    private void OnClick_GainExp()
    {
        PlaySE("01_ClickInto");
        // Cloned before the request because the reply's TrainingOverRole holds the role after
        // collection, and the frame shows both.
        var _role_BeforeGainExp = GetNowRoom_TrainingRole().Clone();
        m_trainingNetModule.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.GainExp, GetNowRoom_RoomID(), (iCostDiamond, iCloseLoadingAction) =>
        {
            iCloseLoadingAction();
            Singleton<GlobalUIModule>.Ins.Congradulate_TrainingOver_GetExp_Frame(m_trainingModule.TrainingOverRole, _role_BeforeGainExp, OnSettingUI_GainExp);
        });
    }

    private void OnClick_OneKeyGainExp()
    {
        PlaySE("01_ClickInto");
        OnCheckAndRequire_TrainOverRoom(OnSettingUI_GainExp);
    }

    private void OnCheckAndRequire_TrainOverRoom(Action iDisplayOverAction)
    {
        // Queues every row whose training is over, sends one claim per reply, then shows one
        // result frame per claim before calling iDisplayOverAction. With no finished rooms the
        // queue is empty and it goes straight to closing loading and the final action.
        OpenLoading();
        if (m_que_TrainingOverRoom == null)
        {
            m_que_TrainingOverRoom = new Queue<TrainingRoom_SubUI>();
        }
        LoopTrainingRoom((iTrainingRoom) =>
        {
            if (iTrainingRoom.IsTrainOver())
            {
                m_que_TrainingOverRoom.Enqueue(iTrainingRoom);
            }
        });
        var _que_CacheTrainOverRole = new Queue<CacheTrainOverInfo>();
        CheckQueue_TrainOverRoom(_que_CacheTrainOverRole, () =>
        {
            // A copy is kept because ShowTrainOverGlobalUI dequeues the original while showing it.
            m_que_CacheTrainOverRole = new Queue<CacheTrainOverInfo>(_que_CacheTrainOverRole);
            CloseLoading();
            ShowTrainOverGlobalUI(_que_CacheTrainOverRole, iDisplayOverAction);
        });
    }

    private void CheckQueue_TrainOverRoom(Queue<CacheTrainOverInfo> iQue_TrainOverRole, Action iPackOverAction)
    {
        if (m_que_TrainingOverRoom.Count > 0)
        {
            // Each entry is queued as soon as its request is sent; its Role_Later is filled in
            // when the reply arrives, before the next request starts.
            iQue_TrainOverRole.Enqueue(OnRequestGainExp(() =>
                                        {
                                            CheckQueue_TrainOverRoom(iQue_TrainOverRole, iPackOverAction);
                                        }));
        }
        else if (iPackOverAction != null)
        {
            iPackOverAction();
        }
    }

    private CacheTrainOverInfo OnRequestGainExp(Action iSuccessAction)
    {
        var _trainOverRoom = m_que_TrainingOverRoom.Dequeue();
        var _cacheRole = new CacheTrainOverInfo();
        _cacheRole.Role_Prior = _trainOverRoom.GetRole_Training().Clone();
        _cacheRole.TrainingType = _trainOverRoom.GetTrainingTypeSetting();
        _cacheRole.RoomID = _trainOverRoom.RoomID;
        // Loading is closed by OnCheckAndRequire_TrainOverRoom after the last reply rather than
        // per request.
        m_trainingNetModule.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.GainExp, _trainOverRoom.RoomID, (iCostDiamond, iCloseLoadingAction) =>
        {
            _cacheRole.Role_Later = m_trainingModule.TrainingOverRole;
            iSuccessAction();
        });
        return _cacheRole;
    }

    private void ShowTrainOverGlobalUI(Queue<CacheTrainOverInfo> iQue_CacheTrainOverRole, Action iEvent_DisplayOver)
    {
        // Shows frames one after another; each frame's close starts the next, and the final action
        // runs after the last.
        if (iQue_CacheTrainOverRole.Count > 0)
        {
            var _curTrainOverRole = iQue_CacheTrainOverRole.Dequeue();
            Singleton<GlobalUIModule>.Ins.Congradulate_TrainingOver_GetExp_Frame(_curTrainOverRole.Role_Later, _curTrainOverRole.Role_Prior, () =>
                                                                                        {
                                                                                            ShowTrainOverGlobalUI(iQue_CacheTrainOverRole, iEvent_DisplayOver);
                                                                                        });
        }
        else if (iEvent_DisplayOver != null)
        {
            iEvent_DisplayOver();
        }
    }

    private void OnSettingUI_GainExp()
    {
        UpdateState_AccelerateBtn();
        // Re-sorts the room data after server changes, then rebinds every row to its new position.
        m_list_trainingRoom.Sort();
        ResetTrainingRoomData();
    }

    private void UpdateState_AccelerateBtn()
    {
        // Only switches the button to its closed look; nothing here switches it back.
        if (!m_trainingNetModule.IsCanAccelerateTraining())
        {
            GetGO(Layout(eMain.Click_Shortcut).transform, "Open").SetActive(false);
            GetGO(Layout(eMain.Click_Shortcut).transform, "Close").SetActive(true);
        }
    }

    private void ResetTrainingRoomData()
    {
        OpenLoading();

        // Clearing the selection makes IsRoomChangedSetting treat the first row as a new choice,
        // so its models and buttons are rebuilt.
        m_lastRoom_BeSelected = null;

        // The byte index matches the list and the countdown-text array by position. This assumes
        // the content children and m_list_trainingRoom have the same count.
        byte _idx = 0;
        LoopTrainingRoom((iTrainingRoom_SubUI) =>
        {
            // Each row raises the counter before being rebound, matching the per-row count in
            // InstantiateTrainingRoom.
            IncreaseCounter();
            iTrainingRoom_SubUI.SetTrainingRoomData(m_list_trainingRoom[_idx]);
            iTrainingRoom_SubUI.OnActive();
            m_ary_AccelerateTxt[_idx] = iTrainingRoom_SubUI.GetTxt_TimeCountdown();
            if (_idx == 0)
            {
                OnClick_TrainingRoom(iTrainingRoom_SubUI);
            }
            _idx++;
        });
    }

    private void OnClick_TrainingRoomIcon(TrainingRoom_SubUI iRoom_BeSelected)
    {
        // Sealed rooms only show their unlock condition. An idle unsealed room opens the picker
        // without roles already in it; a training room is simply selected.
        if (iRoom_BeSelected.IsUnsealRoom())
        {
            if (!iRoom_BeSelected.IsRoleTraining())
            {
                var iList_ShowTrainingRole = m_list_Role_UnTraining.Where(iRole => !iRoom_BeSelected.IsThisRoomExistThisRole(iRole)).ToList();
                OpenSelectedTrainingUI(iList_ShowTrainingRole, iRoom_BeSelected, () =>
                {
                    OpenLoading();
                    // For another room, the row shows its standby role and then becomes the
                    // selection; for the current room it follows the same path as the Add button.
                    if (iRoom_BeSelected != m_lastRoom_BeSelected)
                    {
                        iRoom_BeSelected.UpdateInfo_RoleStandby(() =>
                        {
                            OnClick_TrainingRoom(iRoom_BeSelected);
                        });
                        m_global_SelectRole.OnEscKeyCalled();
                    }
                    else
                    {
                        OnCloseEvent_NowRoomSelectedRoleUIView();
                    }
                });
            }
            else
            {
                OnClick_TrainingRoom(iRoom_BeSelected);
            }
        }
        else
        {
            this.HintViewMessge(iRoom_BeSelected.GetTxt_UnsealCondition());
        }
    }

    private void OnClick_TrainingRoom(TrainingRoom_SubUI iRoom_BeSelected)
    {
        PlaySE("03_SwitchPage");
        // Does nothing when IsRoomChangedSetting reports no change. Otherwise the puppet is
        // rebuilt and the view takes one of three states: training role, standby role waiting for
        // a type, or empty room.
        if (IsRoomChangedSetting(iRoom_BeSelected))
        {
            OnCreatePuppet3DModel_forTrainingRoom();
            if (iRoom_BeSelected.IsRoleTraining())
            {
                Create3DModelInstantiate(iRoom_BeSelected.GetTrainingRoleModelData(), (iCloseAction) =>
                {
                    CreateAndPlayRoleAnimator();
                    iCloseAction();
                });

                CloseBtn_SelectRole_UpgradePuppet();
                CloseTrainingTypeMain();

                // A running countdown offers acceleration; an expired one offers collection.
                if (iRoom_BeSelected.IsTraining())
                {
                    OpenBtn_GainAcceleration();
                }
                else
                {
                    OpenBtn_GainExp();
                }
            }
            else
            {
                if (iRoom_BeSelected.IsExistRole_StandbyTraining())
                {
                    Create3DModelInstantiate(iRoom_BeSelected.GetStandyByToTrainRoleModelData(), null);
                    CloseBtn_SelectRole_UpgradePuppet();
                    CloseBtn_GainExp_General_Acceleration_AutoTraining();
                    OpenTrainingTypeMain();
                }
                else
                {
                    OpenBtn_SelectRole_UpgradePuppet();
                    CloseBtn_GainExp_General_Acceleration_AutoTraining();
                    CloseTrainingTypeMain();
                    ClearAnimatorControl();
                    DestroyRoleModelAtRTCamera();
                }
            }
        }
    }

    private bool IsRoomChangedSetting(TrainingRoom_SubUI iRoom_BeSelected)
    {
        // Has side effects: the row is marked selected before the checks, a sealed row is unmarked
        // again with a hint, and the old selection is unmarked when a different row is chosen.
        iRoom_BeSelected.OnSelectState();
        if (!iRoom_BeSelected.IsUnsealRoom())
        {
            iRoom_BeSelected.OnNoneSelectedState();
            this.HintViewMessge(iRoom_BeSelected.GetTxt_UnsealCondition());
            return false;
        }

        if (m_lastRoom_BeSelected != null)
        {
            if (iRoom_BeSelected != m_lastRoom_BeSelected)
            {
                m_lastRoom_BeSelected.OnNoneSelectedState();
            }
            else
                return false;
        }
        m_lastRoom_BeSelected = iRoom_BeSelected;
        return true;
    }

    private void DestroyRoleModelAtRTCamera()
    {
        var _iRoleRoot = GetGO(m_RTCameraRootObj.transform, "Character_root");
        // Removes only the first child of the role root.
        if (_iRoleRoot.transform.childCount > 0)
        {
            UnityEngine.Object.Destroy(GetGO(m_RTCameraRootObj.transform, "Character_root").transform.GetChild(0).gameObject);
        }
    }
    #endregion TrainingMain_UIView event method

    #region OnCreateCharacter3D_forTrainingRoom
    private UISpace.AnimatorController CreateController(GameObject iModel, string[] iAryAnimations)
    {
        return new UISpace.AnimatorController(iModel.GetComponent<Animator>(), iAryAnimations);
    }

    private void CreatePuppetAnimator()
    {
        // Index 0 is idle and 1 is the hurt clip played when the role's attack lands.
        string[] _ary_AnimationName = { "Standby_1", "Hurt_Normal" };
        m_puppetAnimator = CreateController(GetNowRoom_PuppetModelData().GetInstantiateObj(), _ary_AnimationName);
    }

    private void CreateAndPlayRoleAnimator()
    {
        // Clip list is 0 fight idle, 1 training attack, 2 normal idle. While the room trains the
        // role loops 0 then 1; the timed callback during clip 1 shows the hurt effect and plays
        // the puppet's hurt clip; once training ends it cross-fades to 2. Old end handlers are
        // cleared first so they stop firing.
        ClearRoleDoOverAction();

        m_roleAnimator = CreateController(m_3DModel_Role.GetInstantiateObj(), new string[] { "StandbyFight",
            GetName_TrainingAttack(), "StandbyNormal"});
        m_roleAnimator.SetTiming_DoTargetAction(0.4f, (iState, iIdx) =>
        {
            // The activeInHierarchy check keeps the callbacks from acting on a hidden or destroyed
            // view.
            if (this && this.gameObject.activeInHierarchy && iIdx == 1)
            {
                if (m_partical_HurtEffect)
                {
                    m_partical_HurtEffect.SetActive(true);
                }
                m_puppetAnimator.PlayListOf(1);
            }
        });
        m_roleAnimator.DoOverAction += (iStateName, iIdx) =>
                                        {
                                            if (this && this.gameObject.activeInHierarchy)
                                            {
                                                if (iIdx == 1)
                                                {
                                                    m_partical_HurtEffect.SetActive(false);
                                                    m_roleAnimator.PlayListOf(0);
                                                }
                                                else if (IsNowRoomTraining())
                                                {
                                                    m_roleAnimator.PlayListOf(1);
                                                }
                                                else
                                                {
                                                    m_roleAnimator.PlayCrossFade(2, 0.2f);
                                                }
                                            }
                                        };
        PlayRoleAnimator();
    }

    private void PlayRoleAnimator()
    {
        if (IsCameraActivity())
        {
            // Training rooms start on the fight idle clip so the attack loop follows; others go to
            // normal idle.
            int _toPlayStateIdx = m_lastRoom_BeSelected.IsTraining() ? 0 : 2;
            m_roleAnimator.PlayListOf(_toPlayStateIdx);
        }
    }

    private void ClearRoleDoOverAction()
    {
        if (m_roleAnimator != null)
        {
            m_roleAnimator.ClearOverAction();
        }
    }

    private void IncreaseCounter()
    {
        m_load_counter++;
    }

    private int DecreaseCounter()
    {
        return m_load_counter -= 1;
    }

    private bool IsCounterMinusToZero()
    {
        // Decrements as a side effect; with the counter at 2, the first call returns false and the
        // second true.
        return DecreaseCounter() == 0;
    }

    private void CloseLoadModuleLoading()
    {
        // Model loads have already lowered the counter themselves, so this only checks it.
        if (m_load_counter == 0)
        {
            CloseLoading();
        }
    }

    private void Create3DModelInstantiate(Loading3DModel iLoadingData, Action<Action> iCreateOverCallBack = null)
    {
        // Raises the counter, asks for the asset with the holder's current instance and root as
        // arguments, then lowers it. With a callback the caller decides when to run
        // CloseLoadModuleLoading; without one it runs at once. Two loads started together leave
        // the counter at 1 after the first finishes, so loading stays open.
        OpenLoading();
        IncreaseCounter();
        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab(iLoadingData.AssetID, (i3DModelObj) =>
                        {
                            iLoadingData.SetInstantiateObj(i3DModelObj);
                            DecreaseCounter();
                            if (iCreateOverCallBack != null)
                            {
                                iCreateOverCallBack(CloseLoadModuleLoading);
                            }
                            else
                            {
                                CloseLoadModuleLoading();
                            }
                        }, iLoadingData.GetInstantiateObj(), iLoadingData.GetRootObj()
                        , false, false);
    }

    private void OnCreatePuppet3DModel_forTrainingRoom()
    {
        var _puppet = GetNowRoom_PuppetModelData();
        // The close action is held back until the hurt particle is attached under the puppet's
        // Target_Root, so loading covers both loads; the name and level texts are set right after
        // the particle request is made.
        Create3DModelInstantiate(_puppet, (iCloseAction) =>
           {
               CreatePuppetAnimator();
               Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Debuff_Hurt", (iParticaleGobj) =>
               {
                   m_partical_HurtEffect = iParticaleGobj;
                   iParticaleGobj.SetActive(false);
                   Utility.AddChild_OnlyMe(iParticaleGobj, GetGO(_puppet.GetInstantiateObj().transform, "Target_Root"));
                   iCloseAction();
               }, false);
               OnUpdatePuppetNameAndLvAtHead();
           });
    }

    private void OnUpdatePuppetNameAndLvAtHead()
    {
        ExtendFunction.SetText(Layout(eMain.Txt_PuppetNameAndLv), m_lastRoom_BeSelected.PuppetNameWithLv);
        ExtendFunction.SetText(Layout(eMain.Txt_PuppetGainExp_PerMinute), m_lastRoom_BeSelected.GainExp_PerMinute_3D);
        ExtendFunction.SetText(Layout(eMain.Txt_PuppetGainExp_NextLv), m_lastRoom_BeSelected.GainExp_PerMinute_NextLv);
    }
    #endregion OnCreateCharacter3D_forTrainingRoom

    private void OnRTCameraPrepareOver()
    {
        m_trainingNetModule.RequestOpenTrainingPacket(InitialFromServer);
    }

    private void InitialFromServer(TrainingModule.TrainingPuppet[] iAryTrainingPuppet)
    {
        // Builds one TrainingRoom per configured room. The first entries take the server's puppets
        // and the rest get TrainingPuppet.None as sealed rooms: with 5 rooms and 3 puppets,
        // indices 3 and 4 are sealed. Any training room turns the countdown on, and the list is
        // sorted before rows are made so rows follow sort order.
        int _totalAmount = m_trainingModule.GetAmount_TrainingRoom();
        m_amount_UnsealRoom = iAryTrainingPuppet.Length;

        m_list_Role_UnTraining = m_trainingModule.GetNoneTrainingRole();
        byte _totalRoomIdx = 0;

        for (; _totalRoomIdx < _totalAmount; _totalRoomIdx++)
        {
            var _roomData = new TrainingRoom();
            if (_totalRoomIdx < m_amount_UnsealRoom)
            {
                _roomData.SetPuppet(iAryTrainingPuppet[_totalRoomIdx]);
                if (_roomData.IsTraining())
                {
                    OnSettingCountdownSwtich(true);
                }
            }
            else
            {
                _roomData.SetPuppet(TrainingModule.TrainingPuppet.None);
            }
            m_list_trainingRoom.Add(_roomData);
        }
        m_list_trainingRoom.Sort();

        UpdateState_AccelerateBtn();
        InstantiateTrainingRoom(_totalAmount);
        UIInitEnd();
    }

    private void InstantiateTrainingRoom(int iAmount_TotalRoom)
    {
        // The countdown texts are indexed the same way as m_list_trainingRoom, so LateUpdate can
        // write each room's time by position.
        m_ary_AccelerateTxt = new Text[iAmount_TotalRoom];
        var _iContent = Layout(eMain.mask).GetComponent<ScrollRect>().content.gameObject;
        for (byte iIdx = 0; iIdx < iAmount_TotalRoom; iIdx++)
        {
            // Each clone of the template row raises the counter, is bound to the list entry at its
            // index and, for index 0, becomes the selection.
            IncreaseCounter();
            var _tempRoom = UnityEngine.Object.Instantiate(Layout(eMain.List));
            Utility.AddChild(_tempRoom, _iContent, false);

            var _tempRoom_SubUI = _tempRoom.GetComponent<TrainingRoom_SubUI>();
            _tempRoom_SubUI.SetTrainingRoomData(m_list_trainingRoom[iIdx]);
            _tempRoom_SubUI.OnActive();
            if (iIdx == 0)
            {
                OnClick_TrainingRoom(_tempRoom_SubUI);
            }

            m_ary_AccelerateTxt[iIdx] = _tempRoom_SubUI.GetTxt_TimeCountdown();
        }
    }

    #region TrainingRoomReply
    void LateUpdate()
    {
        // For each counted room it updates the countdown text; when the rounded-up minutes change
        // and the room is selected, it refreshes the acceleration cost; when time runs out, it
        // handles the end. For the selected room it also refreshes or closes an open acceleration
        // dialog and refreshes an open item-use window. The flag turns off once no scanned room
        // has both a role and a time.
        if (m_IsStart_Countdown)
        {
            bool _isStart_CountDown = false;
            for (byte _idx = 0; _idx < m_amount_UnsealRoom; _idx++)
            {
                TrainingRoom _trainingRoom = m_list_trainingRoom[_idx];
                // Rooms whose NextTime was reset by OnTrainingCountDownEventOver fail this check,
                // so each end is handled once.
                bool _isStatCount = _trainingRoom.IsRoleTraining() && _trainingRoom.IsExistTrainingTime();
                if (_isStatCount)
                {
                    var _remainTime = _trainingRoom.GetTimeSpan_RemainTime();

                    if (_remainTime.Ticks > 0)
                    {
                        m_ary_AccelerateTxt[_idx].text = GetCountDownText(_remainTime);

                        if (IsUpdateCeilTotalMinutes(_remainTime))
                        {
                            if (IsUpdateUIBy(_trainingRoom))
                            {
                                UpdateAccelerationCostDiamond();
                            }
                        }
                    }
                    else
                    {
                        OnTrainingCountDownEventOver(_trainingRoom);
                    }

                    if (IsUpdateUIBy(_trainingRoom))
                    {
                        if (m_dialogUIView)
                        {
                            if (_remainTime.Ticks > 0)
                            {
                                m_dialogUIView.ResetContentDiamond(GetAccelerationDialogTxt(), m_accelerationCost);
                            }
                            else
                            {
                                m_dialogUIView.OnDirectlyCloseThisUI();
                            }
                        }
                        if (UnityEngine.Object.FindObjectOfType<Global_UseItemAsk_UIView>() != null)
                        {
                            var _settingItem = UnityEngine.Object.FindObjectOfType<Global_UseItemAsk_UIView>();
                            if (_remainTime.Ticks > 0)
                            {
                                _settingItem.SetItemCountUI(m_accelerationCost);
                            }
                        }
                    }
                }

                _isStart_CountDown |= _isStatCount;
            }
            OnSettingCountdownSwtich(_isStart_CountDown);
        }
    }

    private void OnSettingCountdownSwtich(bool iIsStartCountDown)
    {
        m_IsStart_Countdown = iIsStartCountDown;
    }

    private string GetAccelerationDialogTxt()
    {
        // Combines the selected room's remaining time with the remaining acceleration count and
        // the VIP limit.
        var _countyDownText = GetCountDownText(m_lastRoom_BeSelected.GetTimeSpan_RemainTime());
        string _dialogTxt = GetGameText(eGameText.DialogSentence.message_countdown_time) + _countyDownText + GetGameText(eGameText.UIPhrase.TrainingUI.remain_accelerate_times,
                                                m_trainingNetModule.GetRemainCount_AccelerateTraining().ToString(), Singleton<VipModule>.Ins.GetVipLimitData(eVipLimitType.Training).ToString());
        return _dialogTxt;
    }

    private string GetCountDownText(TimeSpan iRemainTime)
    {
        return GetGameText(eGameText.UIPhrase.Global.formt_countdown_time, iRemainTime.Hours, iRemainTime.Minutes, iRemainTime.Seconds);
    }

    private void OnTrainingCountDownEventOver(TrainingRoom iTrainingOverRoom)
    {
        // Resets the room's time first so LateUpdate stops counting it, offers collection if it is
        // the selected room, and tells the matching row.
        iTrainingOverRoom.TimeCountdownOverSetting();
        if (IsUpdateUIBy(iTrainingOverRoom))
        {
            OpenBtn_GainExp();
        }

        LoopTrainingRoom((iTrainingRoom_SubUI) =>
        {
            if (iTrainingRoom_SubUI.IsTargetRoom(iTrainingOverRoom))
            {
                iTrainingRoom_SubUI.OnTrainingOver();
            }
        });
    }

    private void UpdateAccelerationCostDiamond()
    {
        // The cost label updates only while accelerations remain.
        if (m_trainingNetModule.IsCanAccelerateTraining())
        {
            ExtendFunction.SetText(GetGO(Layout(eMain.Click_Shortcut).transform, "Text_Number"), GetCost_AccelerationCostDiamond().ToString());
        }
    }
    #endregion TrainingRoomReply

    #region Update3DModelAfterUpgradePuppetLv
    private void UpdateRoom_PuppetInfo()
    {
        m_lastRoom_BeSelected.UpdateInfo_Puppet();
    }
    #endregion Update3DModelAfterUpgradePuppetLv

    #region Getter
    public int GetNowRoom_RoleLv()
    {
        return m_lastRoom_BeSelected.GetRoleLv_StandbyTraining();
    }

    private int GetNowRoom_StandbyRoleSID()
    {
        return m_lastRoom_BeSelected.StandbyTrainingRoleSID;
    }

    private bool IsStandbyTrainingRoleExpOverflow(TrainingData iSelectTrainingType, out int iOut_OverflowExp)
    {
        // Predicts the standby role after this type's experience; the overflow is reported only
        // when experience would be full, otherwise 0.
        iOut_OverflowExp = 0;
        var _presumeRole = m_lastRoom_BeSelected.GetPresumeRole_TrainingOver(GetExp_PuppetProvideTraining(iSelectTrainingType));
        bool _isExpFull = _presumeRole.IsExpFull();
        if (_isExpFull)
        {
            iOut_OverflowExp = _presumeRole.OverflowExp;
        }
        return _isExpFull;
    }

    private int GetNowRoom_RoomID()
    {
        return m_lastRoom_BeSelected.RoomID;
    }

    private Loading3DModel GetNowRoom_PuppetModelData()
    {
        return m_lastRoom_BeSelected.GetPuppetModelData();
    }

    private TrainingData GetNowRoom_TrainingData()
    {
        return m_lastRoom_BeSelected.GetTrainingTypeSetting();
    }

    private int GetNowRoom_PuppetLv()
    {
        return m_lastRoom_BeSelected.PuppetLv;
    }

    private RoleMain GetNowRoom_TrainingRole()
    {
        return m_lastRoom_BeSelected.GetRole_Training();
    }

    private RoleMain GetRole_StandbyTraining()
    {
        return m_lastRoom_BeSelected.GetRole_Standby();
    }

    private int GetNowRoom_UpgradePuppetCost()
    {
        return m_lastRoom_BeSelected.Cost_UpgradePuppetLv;
    }

    private string GetName_TrainingAttack()
    {
        // Requires a registered training role; the clip name comes from its settings.
        return GetNowRoom_TrainingRole().InfoSetting.trainingAction;
    }
    #endregion Getter
    #region OpenBtnMethod
    private void OpenRoom_TrainingState()
    {
        m_lastRoom_BeSelected.OnStartTraining();
    }

    private void OpenBtn_GainExp()
    {
        Layout(eMain.Click_AutoTraining).SetActive(true);
        Layout(eMain.Click_OneKeyReceive).SetActive(true);
        Layout(eMain.Click_GainExp).SetActive(true);
        Layout(eMain.Click_Shortcut).SetActive(false);
    }

    private void OpenBtn_GainAcceleration()
    {
        // Refreshes the price before showing the acceleration button; collection and auto-training
        // buttons hide.
        UpdateAccelerationCostDiamond();
        Layout(eMain.Click_AutoTraining).SetActive(false);
        Layout(eMain.Click_OneKeyReceive).SetActive(false);
        Layout(eMain.Click_GainExp).SetActive(false);
        Layout(eMain.Click_Shortcut).SetActive(true);
    }
    #endregion OpenBtnMethod
    #region CloseBtnMethod
    private void CloseBtn_GainExp_General_Acceleration_AutoTraining()
    {
        Layout(eMain.Click_AutoTraining).SetActive(false);
        Layout(eMain.Click_OneKeyReceive).SetActive(false);
        Layout(eMain.Click_GainExp).SetActive(false);
        Layout(eMain.Click_Shortcut).SetActive(false);
    }

    private void OpenBtn_ChangeSelectRole()
    {
        Layout(eMain.Click_changeman).SetActive(true);
    }

    private void CloseBtn_ChangeSelectRole()
    {
        Layout(eMain.Click_changeman).SetActive(false);
    }

    private void OpenBtn_SelectRole_UpgradePuppet()
    {
        Layout(eMain.Click_Add).SetActive(true);
        TranslateUpgradePuppetBtnState();
    }

    private void TranslateUpgradePuppetBtnState()
    {
        // Three states: no upgrade cost hides both buttons; enough player level shows the active
        // button with price and currency icon; otherwise the disabled one with the same details.
        if (IsNowRoomPuppetCanUpgrade())
        {
            if (IsEnoughLv_UpgradePuppet())
            {
                ExtendFunction.SetText(GetGO(Layout(eMain.Click_WoodUpdate).transform, "Text_Number"), GetNowRoom_UpgradePuppetCost().ToString());
                ExtendFunction.GetorAddComponent<SimpleIcon>(GetGO(Layout(eMain.Click_WoodUpdate).transform, "Root_Img")).SetIcon(GetPuppetSetting_NowLv().coinType.uiAssetID);
                Layout(eMain.Click_WoodUpdate).SetActive(true);
                Layout(eMain.Click_CantUpdate).SetActive(false);
            }
            else
            {
                ExtendFunction.SetText(GetGO(Layout(eMain.Click_CantUpdate).transform, "Text_Number"), GetNowRoom_UpgradePuppetCost().ToString());
                ExtendFunction.GetorAddComponent<SimpleIcon>(GetGO(Layout(eMain.Click_CantUpdate).transform, "Root_Img")).SetIcon(GetPuppetSetting_NowLv().coinType.uiAssetID);
                Layout(eMain.Click_CantUpdate).SetActive(true);
                Layout(eMain.Click_WoodUpdate).SetActive(false);
            }
        }
        else
        {
            Layout(eMain.Click_WoodUpdate).SetActive(false);
            Layout(eMain.Click_CantUpdate).SetActive(false);
        }
    }

    private void CloseBtn_SelectRole_UpgradePuppet()
    {
        Layout(eMain.Click_Add).SetActive(false);
        Layout(eMain.Click_WoodUpdate).SetActive(false);
        Layout(eMain.Click_CantUpdate).SetActive(false);
    }
    #endregion CloseBtnMethod
    #region OpenorCloseGOMethod
    private void RefreshTrainingRoleCostCoin()
    {
        GetGO(Layout(eMain.Group_Project).transform, "Btn_elementary").GetComponent<TrainingTypeBtn>().RefreshTrainingCoin();
        GetGO(Layout(eMain.Group_Project).transform, "Btn_junior").GetComponent<TrainingTypeBtn>().RefreshTrainingCoin();
        GetGO(Layout(eMain.Group_Project).transform, "Btn_senior").GetComponent<TrainingTypeBtn>().RefreshTrainingCoin();
    }

    private void OpenTrainingTypeMain()
    {
        // Opening the type panel refreshes each button's cost and shows the change-role button;
        // closing hides both.
        Layout(eMain.Group_Project).SetActive(true);
        RefreshTrainingRoleCostCoin();
        OpenBtn_ChangeSelectRole();
    }

    private void CloseTrainingTypeMain()
    {
        CloseBtn_ChangeSelectRole();
        Layout(eMain.Group_Project).SetActive(false);
    }

    private bool IsOnLoading()
    {
        return m_loadingModule.isLoading;
    }

    private void OpenLoading()
    {
        // Skips if loading is already shown; CloseLoading has no such check and closes it at once.
        if (!IsOnLoading())
        {
            m_loadingModule.Loading(true, false);
        }
    }

    private void CloseLoading()
    {
        m_loadingModule.Loading(false, false);
    }
    #endregion OpenorCloseGOMethod

    private void ClearAnimatorControl()
    {
        m_puppetAnimator = null;
        m_roleAnimator = null;
    }

    private bool IsUpdateUIBy(TrainingRoom iTargetRoom)
    {
        // True when the given room is the selected row's room, used to limit UI updates to the
        // visible room.
        return m_lastRoom_BeSelected.IsTargetRoom(iTargetRoom);
    }
    private bool IsNowRoomTraining()
    {
        return m_lastRoom_BeSelected.IsTraining();
    }

    private bool IsNowRoomPuppetCanUpgrade()
    {
        // A cost of zero or less at the current level means no upgrade is offered.
        return GetPuppetSetting_NowLv().amount > 0;
    }

    private bool IsEnough_UpgradePuppet()
    {
        var _puppetNowlvSetting = GetPuppetSetting_NowLv();
        // Checks the balance in the currency of the current level's upgrade.
        if (_puppetNowlvSetting.coinType.IsDiamond())
        {
            return !Singleton<PlayerModule>.Ins.IsDiamondNotEnoughToPay(_puppetNowlvSetting.amount);
        }
        return !Singleton<PlayerModule>.Ins.IsCoinNotEnoughToPay(_puppetNowlvSetting.amount);
    }

    private bool IsEnoughLv_UpgradePuppet()
    {
        return Singleton<PlayerModule>.Ins.lv >= GetPuppetSetting_NowLv().nextunlockPlayerLV;
    }

    private bool IsEnoughDiamond_AccelerationTraining()
    {
        return !Singleton<PlayerModule>.Ins.IsDiamondNotEnoughToPay(GetCost_AccelerationCostDiamond());
    }

    private bool IsUpdateCeilTotalMinutes(TimeSpan iCountdownTime)
    {
        // Rounds up, so 90.2 minutes becomes 91; returns true only when that differs from the
        // stored value, which is then replaced.
        var _ceiCurTotalMinutes = Mathf.CeilToInt((float)iCountdownTime.TotalMinutes);
        var _isUpdateTotalMinutes = m_ceil_totalMinutes != _ceiCurTotalMinutes;
        m_ceil_totalMinutes = _ceiCurTotalMinutes;

        return _isUpdateTotalMinutes;
    }

    public int GetCost_AccelerationCostDiamond()
    {
        var _selectTrainingType = GetNowRoom_TrainingData();

        // Cost is ratio times remaining minutes rounded up, capped at maxToll, and also stored in
        // m_accelerationCost: ratio 2 with 10 minutes 30 seconds left gives 2 times 11 = 22, or 20
        // if maxToll is 20.
        var _maxAccelerationCost = _selectTrainingType.ratio * Mathf.CeilToInt((float)m_lastRoom_BeSelected.GetTimeSpan_RemainTime().TotalMinutes);

        m_accelerationCost = (_maxAccelerationCost > _selectTrainingType.maxToll) ? _selectTrainingType.maxToll : _maxAccelerationCost;
        return m_accelerationCost;
    }

    private int GetExp_PuppetProvideTraining()
    {
        return GetExp_PuppetProvideTraining(GetNowRoom_TrainingData());
    }

    private int GetExp_PuppetProvideTraining(TrainingData iSelectTrainingType)
    {
        TrainingBaseData _puppetLvSetting = GetPuppetSetting_NowLv();
        // Experience is coolDown times trainingExp times trainingExpMultiple divided by 100,
        // rounded: 60 times 5 times 150 / 100 = 450.
        var _gainExp = Mathf.RoundToInt(iSelectTrainingType.coolDown * _puppetLvSetting.trainingExp * iSelectTrainingType.trainingExpMultiple / 100.0f);
        return _gainExp;
    }

    private TrainingBaseData GetPuppetSetting_NowLv()
    {
        return m_trainingModule.GetTrainingBaseSetting(GetNowRoom_PuppetLv());
    }

    private TrainingBaseData GetPuppetSetting_NextLv()
    {
        // Reads the setting one level above the current puppet, shown beside the current one in
        // the upgrade frame.
        return m_trainingModule.GetTrainingBaseSetting(GetNowRoom_PuppetLv() + 1);
    }
}

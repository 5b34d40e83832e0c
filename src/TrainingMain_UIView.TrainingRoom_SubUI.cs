/*
 * Draws one room tile in the scrolling list. The main view binds the tile to a TrainingRoom with
 * SetTrainingRoomData and then calls OnActive, which redraws the tile as locked, empty, standby,
 * training or finished. Most getters only forward to the bound TrainingRoom, so they need that
 * binding first. Static fields hold two 3D model loaders and three callbacks that the main view
 * sets once for all tiles. The model getters point the shared loaders at this room's asset before
 * returning them, and the state methods switch the three Club_ panels and the small markers.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class TrainingMain_UIView : MainUIBase
{
    /// <summary>
    /// This is the widget for a single room. The model data and click events are static and shared
    /// across every room instance, and they are set once from the main view.
    /// </summary>
    private class TrainingRoom_SubUI : SubUIBase
    {
        /// <summary>
        /// Bg is the click area, Select the highlight and Icon_root the parent of the role icon.
        /// The lock, empty and role state methods each show one Club_ panel and hide the other two,
        /// and the finished state hides all three.
        /// </summary>
        private enum eMain
        {
            Bg,
            Select,
            Icon_root,
            Text_Finished,
            Club_Character,
            Club_WoodMan,
            Club_Lock,
            UI_AddRole,
            UI_LockImg,
            UI_RetDot,
        }
        //================
        private GameObject[] m_ary_rootGameObjs;
        #region Execute change by Manual setting
        /// <summary>
        /// This icon is created by the first CreateRoleIcon and reused afterwards. The Unity bool
        /// test on it chooses between the two paths.
        /// </summary>
        RoleMainIcon m_roleIcon;

        /// <summary>
        /// This is the room this tile draws. It is set by SetTrainingRoomData and read by nearly
        /// every getter below.
        /// </summary>
        TrainingRoom m_trainingRoom;
        /// <summary>
        /// One loader serves the puppet root and one serves the role root for every tile; both are
        /// set by SetLoadingModuleData.
        /// </summary>
        static Loading3DModel m_stc_puppet;
        static Loading3DModel m_stc_Role;
        /// <summary>
        /// This runs each time a tile's icon finishes building. The main view uses it to lower its
        /// loading counter.
        /// </summary>
        static Action m_stc_ExecuteIconCreateOverAction;
        static Action<TrainingRoom_SubUI> m_stc_RoomClickEvent;

        /// <summary>
        /// This is raised by a click on the role icon itself, separately from the background click.
        /// </summary>
        static Action<TrainingRoom_SubUI> m_stc_RoomIconClickEvent;
        #endregion
        //-------------
        private GameObject Layout(eMain ieMain)
        {
            return m_ary_rootGameObjs[(int)ieMain];
        }

        private GameObject ChildGO(eMain ieMain, string iChildName)
        {
            return GetGO(Layout(ieMain).transform, iChildName);
        }

        /// <summary>
        /// This looks up a child of the character panel. The puppet panel has children with the
        /// same names, so the helper used decides which panel is written.
        /// </summary>
        private GameObject RoleInfoGO(string iUIName)
        {
            return GetGO(Layout(eMain.Club_Character).transform, iUIName);
        }

        private GameObject WoodGO(string iUIName)
        {
            return GetGO(Layout(eMain.Club_WoodMan).transform, iUIName);
        }

        //================

        void Awake()
        {
            // The names must stay in the same order as this class's eMain.
            m_ary_rootGameObjs = GetGOs("bg", "Select", "icon_root", "Text_Finished", "Club_Character", "Club_WoodMan", "Club_Lock", "IconAdd", "LockImg", "RedDot");

            #region Initial
            // The lock image and the add-role marker start hidden until OnInitialSetting chooses a
            // state.
            OffLock();
            OffUIState_AddRole();
            #endregion

            // The background click goes to the static handler registered by the main view, and
            // passes this room.
            Layout(eMain.Bg).AddComponent<BtnClickEvent>().OnBtnClickCall = () =>
            {
                m_stc_RoomClickEvent(this);
            };

        }

        /// <summary>
        /// Text_TimeTitle exists in both panels with different phrases. UpdateInfo_Puppet later
        /// overwrites the puppet panel's copy with train_message_01.
        /// </summary>
        void Start()
        {
            ExtendFunction.SetText(Layout(eMain.Text_Finished), eGameText.DialogSentence.train_message_03);
            ExtendFunction.SetText(RoleInfoGO("Text_TimeTitle"), eGameText.UIPhrase.TrainingUI.remain_coundown_time);
            ExtendFunction.SetText(RoleInfoGO("Text_Inactive"), eGameText.UIPhrase.TrainingUI.not_start_training);
            ExtendFunction.SetText(WoodGO("Text_TimeTitle"), eGameText.UIPhrase.TrainingUI.plz_choice_role);
        }

        /// <summary>
        /// This chooses the panel from the room's state. Every branch builds an icon that raises
        /// the shared icon-ready event, which is what the main view's load counter waits for.
        /// </summary>
        private void OnInitialSetting()
        {
            // The red dot and the highlight are cleared on every redraw. The empty-room branch
            // turns the red dot back on through ReverRoomInfoToUnsealState.
            OffRedDot();
            NoneSelectState();
            if (m_trainingRoom.IsUnsealRoom())
            {
                // The puppet texts are filled for every unlocked room, whatever its role state,
                // before the state is chosen.
                UpdateInfo_Puppet();
                if (m_trainingRoom.IsRoleTraining())
                {
                    // The icon is built from the registered training role, and the branch below
                    // then picks between the countdown and the finished label.
                    OnSettingRoleInfo(m_trainingRoom.TrainingRole, m_stc_ExecuteIconCreateOverAction);

                    if (IsTraining())
                        OnTrainingState();
                    else
                        OnTrainingOverState();
                }
                else
                {
                    if (IsExistRole_StandbyTraining())
                    {
                        UpdateInfo_RoleStandby(m_stc_ExecuteIconCreateOverAction);
                    }
                    else
                    {
                        ReverRoomInfoToUnsealState();
                    }
                }
            }
            else
            {
                OnLockState();
                // The lock texts are written after OnLockState has made the lock panel visible.
                ExtendFunction.SetText(ChildGO(eMain.Club_Lock, "Text_TimeTitle"), GetTxt_UnsealCondition());
                ExtendFunction.SetText(ChildGO(eMain.Club_Lock, "Text_Name"), eGameText.UIPhrase.TrainingUI.locked);
            }
        }

        #region UserInterface
        private void NoneSelectState()
        {
            Layout(eMain.Select).SetActive(false);
        }

        private void SelectState()
        {
            Layout(eMain.Select).SetActive(true);
        }

        private void OpenIcon()
        {
            Layout(eMain.Icon_root).SetActive(true);
        }

        private void OnRedDot()
        {
            Layout(eMain.UI_RetDot).SetActive(true);
        }

        private void OffRedDot()
        {
            Layout(eMain.UI_RetDot).SetActive(false);
        }

        private void OnLock()
        {
            Layout(eMain.UI_LockImg).SetActive(true);
        }

        private void OffLock()
        {
            Layout(eMain.UI_LockImg).SetActive(false);
        }

        private void OnUIState_AddRole()
        {
            Layout(eMain.UI_AddRole).SetActive(true);
        }

        private void OffUIState_AddRole()
        {
            Layout(eMain.UI_AddRole).SetActive(false);
        }

        /// <summary>
        /// Even a locked tile builds an empty icon, so it still raises the icon-ready callback.
        /// </summary>
        private void OnLockState()
        {
            OnLock();
            OffUIState_AddRole();

            Layout(eMain.Club_Lock).SetActive(true);
            Layout(eMain.Club_Character).SetActive(false);
            Layout(eMain.Club_WoodMan).SetActive(false);
            Layout(eMain.Text_Finished).SetActive(false);

            OnSettingLockState();
        }

        /// <summary>
        /// An empty unlocked room shows the puppet panel and the add-role marker over an empty
        /// icon.
        /// </summary>
        private void OnUnsealState()
        {
            OffLock();
            OnUIState_AddRole();

            Layout(eMain.Club_WoodMan).SetActive(true);
            Layout(eMain.Club_Lock).SetActive(false);
            Layout(eMain.Club_Character).SetActive(false);
            Layout(eMain.Text_Finished).SetActive(false);

            OnSettingNullRole();
        }

        private void OnTrainingOverState()
        {

            // The finished label replaces all the other panels, and the icon stays visible.
            Layout(eMain.Text_Finished).SetActive(true);
            Layout(eMain.Club_Character).SetActive(false);
            Layout(eMain.Club_WoodMan).SetActive(false);
            Layout(eMain.Club_Lock).SetActive(false);

            OpenIcon();
        }

        /// <summary>
        /// The standby and training states both use this. They differ only in which time texts they
        /// show.
        /// </summary>
        private void OnExistRoleState()
        {
            Layout(eMain.Club_Character).SetActive(true);
            Layout(eMain.Club_WoodMan).SetActive(false);
            Layout(eMain.Club_Lock).SetActive(false);

            OpenIcon();
        }

        /// <summary>
        /// A standby role shows the not-started caption in place of the countdown title and time.
        /// </summary>
        private void OnStandbyTraingState()
        {
            OnExistRoleState();
            Layout(eMain.Text_Finished).SetActive(false);
            RoleInfoGO("Text_TimeTitle").SetActive(false);
            RoleInfoGO("Text_Time").SetActive(false);
            RoleInfoGO("Text_Inactive").SetActive(true);
        }

        private void OnTrainingState()
        {
            OnExistRoleState();
            Layout(eMain.Text_Finished).SetActive(false);
            RoleInfoGO("Text_TimeTitle").SetActive(true);
            RoleInfoGO("Text_Time").SetActive(true);
            RoleInfoGO("Text_Inactive").SetActive(false);

            // A room that starts training clears the red dot set when its standby role was taken
            // away.
            OffRedDot();
        }

        /// <summary>
        /// The name uses Name_byQuality. The add-role marker is hidden because the room now holds a
        /// role.
        /// </summary>
        private void OnSettingRoleInfo(RoleMain iTargetRole, Action iCloseLoadingAction)
        {
            CreateRoleIcon(iTargetRole, iCloseLoadingAction);

            ExtendFunction.SetText(RoleInfoGO("Text_Name"), iTargetRole.Name_byQuality);
            ExtendFunction.SetText(RoleInfoGO("Text_Lv"), eGameText.UIPhrase.Global.lv_text, iTargetRole.Level);
            OffUIState_AddRole();
        }

        /// <summary>
        /// An empty icon is built with the shared icon-ready callback, and the add-role marker
        /// invites the player to pick a role.
        /// </summary>
        private void OnSettingNullRole()
        {
            RoleMain _node = null;
            CreateRoleIcon(_node, m_stc_ExecuteIconCreateOverAction);
            OnUIState_AddRole();
        }

        private void OnSettingLockState()
        {
            RoleMain _node = null;
            CreateRoleIcon(_node, m_stc_ExecuteIconCreateOverAction);
        }

        /// <summary>
        /// The first call creates the icon asynchronously and wires its click. Later calls
        /// reinitialise the same icon. A null role gives an empty icon. iCreateCallback must not be
        /// null, because both paths call it.
        /// </summary>
        private void CreateRoleIcon(RoleMain iTargetRole, Action iCreateCallback)
        {
            // This is Unity's object test, so an icon that has been destroyed also takes the
            // creation path.
            if (m_roleIcon)
            {
                m_roleIcon.InitRoleMainIcon(iTargetRole, (iRole, iRoleIcon) =>
                    {
                        // On reuse, only a real role gets the role icon type; an empty icon is
                        // left as initialised.
                        if (iTargetRole != null)
                        {
                            iRoleIcon.SetIconType_Role(false);
                        }
                        iCreateCallback();
                    }, false);
            }
            else
            {
                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(iTargetRole, (iRole, iRoleIcon) =>
                    {
                        m_roleIcon = iRoleIcon;
                        // On creation, the icon is parented under Icon_root and set to the role
                        // icon type even when the role is null. Its click is wired once, and that
                        // wiring stays in place for every later reuse.
                        Utility.AddChild(iRoleIcon.gameObject, Layout(eMain.Icon_root), true);
                        iRoleIcon.SetIconType_Role(false);
                        ExtendFunction.GetorAddComponent<BtnClickEvent>(iRoleIcon.gameObject).OnBtnClickCall = () =>
                            {
                                m_stc_RoomIconClickEvent(this);
                            };
                        iCreateCallback();
                    }, false, true);
            }
        }
        private RoleMain Role_StandbyTrain
        {
            get { return m_trainingRoom.TrainRole_Standy; }
        }

        #endregion UserInterface
        #region Setter
        public void SetTrainingRoomData(TrainingRoom iTrainingRoom)
        {
            m_trainingRoom = iTrainingRoom;
        }

        /// <summary>
        /// The tile is reactivated if it was hidden and then fully redrawn. Each call leads to one
        /// CreateRoleIcon and so to one icon-ready callback.
        /// </summary>
        public void OnActive()
        {
            if (!this.gameObject.activeSelf)
            {
                this.gameObject.SetActive(true);
            }
            OnInitialSetting();
        }

        public void OnNoneSelectedState()
        {
            NoneSelectState();
        }

        public void OnSelectState()
        {
            SelectState();
        }

        public void OnTrainingOver()
        {
            OnTrainingOverState();
        }

        /// <summary>
        /// Once the role is training, the standby slot is cleared so the role is no longer counted
        /// as waiting here.
        /// </summary>
        public void OnStartTraining()
        {
            // The panel switches to the countdown before the standby record is dropped.
            OnTrainingState();
            m_trainingRoom.CancelStandyTraining();
        }

        public void SetRoleStandbyTraining(RoleMain iStandbyTrainingRole)
        {
            m_trainingRoom.SetRoleStandbyTraining(iStandbyTrainingRole);
        }

        /// <summary>
        /// This is used when the standby role moves to another room. The red dot marks this room as
        /// having lost its role.
        /// </summary>
        public void ReverRoomInfoToUnsealState()
        {
            // The standby record is cleared before the redraw, so the data and the tile agree that
            // the room is empty.
            m_trainingRoom.CancelStandyTraining();
            OnUnsealState();
            OnRedDot();
        }

        /// <summary>
        /// The panel switches first. The icon follows, and iChangeOverAction runs once that icon is
        /// ready.
        /// </summary>
        public void UpdateInfo_RoleStandby(Action iChangeOverAction)
        {
            OnStandbyTraingState();
            OnSettingRoleInfo(Role_StandbyTrain, iChangeOverAction);
        }

        public void UpdateInfo_Puppet()
        {
            // The level and the per-minute gain come from the room's current puppet level, which
            // is why this is called again after an upgrade.
            ExtendFunction.SetText(WoodGO("Text_Lv"), eGameText.UIPhrase.Global.lv_text, PuppetLv);
            ExtendFunction.SetText(WoodGO("Text_Name"), m_trainingRoom.PuppetName);
            ExtendFunction.SetText(WoodGO("Text_TimeTitle"), eGameText.DialogSentence.train_message_01);
            ExtendFunction.SetText(WoodGO("Text_GainExpPerMinute"), GainExp_PerMinute_UI);
        }

        /// <summary>
        /// This checks the standby role only, not the role in training.
        /// </summary>
        public bool IsThisRoomExistThisRole(RoleMain iTargetRole)
        {
            // This compares references, so a null target also matches a room that has no standby
            // role.
            return iTargetRole == Role_StandbyTrain;
        }

        /// <summary>
        /// These standby accessors require a standby role to be present.
        /// </summary>
        public int GetRoleLv_StandbyTraining()
        {
            return Role_StandbyTrain.Level;
        }

        public bool IsExistRole_StandbyTraining()
        {
            return Role_StandbyTrain != null;
        }

        public string GetModelID_StandByTraingRole()
        {
            return Role_StandbyTrain.RoleModelID;
        }

        public bool IsTargetRoom(TrainingRoom iRoomData)
        {
            return m_trainingRoom == iRoomData;
        }

        public bool IsUnsealRoom()
        {
            return m_trainingRoom.IsUnsealRoom();
        }

        public bool IsRoleTraining()
        {
            return m_trainingRoom.IsRoleTraining();
        }

        public bool IsTraining()
        {
            return m_trainingRoom.IsTraining();
        }

        public bool IsTrainOver()
        {
            return m_trainingRoom.IsTrainOver();
        }

        public int PuppetLv
        {
            get { return m_trainingRoom.PuppetLv; }
        }

        public string TrainingRole3DModelID
        {
            get { return m_trainingRoom.TrainingRole3DModelID; }
        }

        public string Puppet3DModelID
        {
            get { return m_trainingRoom.Puppet3DModelID; }
        }

        /// <summary>
        /// The level text and puppet name are joined with the money_format pattern.
        /// </summary>
        public string PuppetNameWithLv
        {
            get {
                return GetGameText(eGameText.UIPhrase.Global.money_format
                                   , GetGameText(eGameText.UIPhrase.Global.lv_text, PuppetLv.ToString())
                                   , m_trainingRoom.PuppetName);
            }
        }

        private string GainExp_PerMinute_UI
        {
            get
            {
                // The UI and 3D texts show the same per-minute value with different text patterns.
                return GetGameText(eGameText.UIPhrase.TrainingUI.format_gain_exp_UI, m_trainingRoom.GetPuppetGainExp_perMinute());
            }
        }

        public string GainExp_PerMinute_3D
        {
            get
            {
                return GetGameText(eGameText.UIPhrase.TrainingUI.format_gain_exp_3D, m_trainingRoom.GetPuppetGainExp_perMinute());
            }
        }

        public string GainExp_PerMinute_NextLv
        {
            get
            {
                // When the puppet cannot level up, the result is an empty string, so the
                // next-level line shows nothing.
                if (m_trainingRoom.CanLevelUp())
                {
                    return GetGameText(eGameText.UIPhrase.TrainingUI.format_gain_exp_nextLv, m_trainingRoom.GetPuppetGainExp_perMinute_NextLv());
                }
                return string.Empty;
            }
        }

        public int StandbyTrainingRoleSID
        {
            get { return Role_StandbyTrain.serialID; }
        }

        /// <summary>
        /// The prediction is made from the standby role and the given experience gain.
        /// </summary>
        public RoleMain GetPresumeRole_TrainingOver(int iGainExp)
        {
            return Role_StandbyTrain.PresumeRoleByExp(iGainExp);
        }

        public int RoomID
        {
            get { return m_trainingRoom.RoomID; }
        }

        public int Cost_UpgradePuppetLv
        {
            get { return m_trainingRoom.UpgradePuppetLvCost; }
        }
        #endregion Setter
        #region OtherMethod
        public Text GetTxt_TimeCountdown()
        {
            // This is the countdown text in the character panel. The main view caches it by list
            // position and writes the remaining time while the room counts down.
            return RoleInfoGO("Text_Time").GetComponent<Text>();
        }

        public RoleMain GetRole_Training()
        {
            return m_trainingRoom.TrainingRole;
        }

        public RoleMain GetRole_Standby()
        {
            return Role_StandbyTrain;
        }

        public TrainingData GetTrainingTypeSetting()
        {
            return m_trainingRoom.GetTrainingTypeSetting();
        }

        public System.TimeSpan GetTimeSpan_RemainTime()
        {
            return m_trainingRoom.GetTimeSpan_RemainTime();
        }

        /// <summary>
        /// The VIP requirement is added only when the room needs VIP above 0 and the project's VIP
        /// setting is on.
        /// </summary>
        public string GetTxt_UnsealCondition()
        {
            // The player-level part is always present: the phrase followed by the level in the
            // lv_text pattern.
            var _playerLv_CNTxt = GetGameText(eGameText.UIPhrase.TrainingUI.player_Lv) + GetGameText(eGameText.UIPhrase.Global.lv_text, m_trainingRoom.UnsealPlayerLv.ToString());
            if (m_trainingRoom.UnsealVIP > 0 && RPS_ProjectSettings.Get_VipState)
            {
                var _vipTxt = GetGameText(eGameText.UIPhrase.Global.vip_text, m_trainingRoom.UnsealVIP.ToString());
                return GetGameText(eGameText.UIPhrase.TrainingUI.form_unlock_Lv_Hv, _playerLv_CNTxt, _vipTxt) + GetGameText(eGameText.UIPhrase.TrainingUI.unlock);
            }
            return _playerLv_CNTxt + GetGameText(eGameText.UIPhrase.TrainingUI.unlock);
        }

        /// <summary>
        /// The shared Loading3DModel is retargeted to this room's asset. Because every room shares
        /// it, the last caller decides which model is loaded next.
        /// </summary>
        public Loading3DModel GetPuppetModelData()
        {
            m_stc_puppet.AssetID = this.Puppet3DModelID;
            return m_stc_puppet;
        }

        public Loading3DModel GetStandyByToTrainRoleModelData()
        {
            // This overwrites the shared role model data, like the training-role getter below.
            m_stc_Role.AssetID = GetModelID_StandByTraingRole();
            return m_stc_Role;
        }

        public Loading3DModel GetTrainingRoleModelData()
        {
            // This takes the model of the role registered in training, whereas the standby getter
            // above uses the standby role.
            m_stc_Role.AssetID = this.TrainingRole3DModelID;
            return m_stc_Role;
        }

        /// <summary>
        /// This must run before any tile asks for model data, because the getters write into these
        /// shared loaders.
        /// </summary>
        public static void SetLoadingModuleData(Loading3DModel iPuppet, Loading3DModel iRole)
        {
            m_stc_puppet = iPuppet;
            m_stc_Role = iRole;
        }

        /// <summary>
        /// Each of these static setters replaces the earlier handler for all tiles at once.
        /// </summary>
        public static void SetRoomRoleMainChangeOverEvent(Action iIconCreateOverAction)
        {
            m_stc_ExecuteIconCreateOverAction = iIconCreateOverAction;
        }

        public static void RegisterRoomClickEvent(Action<TrainingRoom_SubUI> iRoomClickEvent)
        {
            m_stc_RoomClickEvent = iRoomClickEvent;
        }

        public static void RegisterRoomIconClickEvent(Action<TrainingRoom_SubUI> iRoomClickEvent)
        {
            m_stc_RoomIconClickEvent = iRoomClickEvent;
        }
        #endregion

    }
}

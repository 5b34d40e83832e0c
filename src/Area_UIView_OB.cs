/*
 * Shows a stage map screen where the player picks a region, pages through its areas and opens the
 * sections of the current area, including star chests and per-section reward chests. Awake looks
 * up child objects by enum name into index arrays for the view, for StepChestMember (area star bar
 * and three step chests) and for SectionInfoMember (up to nine section slots). Start waits for the
 * map holder object from CreateRTCamera and for the last-section sync, then SyncAreaByDifficulty
 * chains StageModule syncs into SetAreaContent. SetAreaContent loads the area maps, and each map
 * change refreshes the chest bar and the section slots. Most shared state sits on the StageModule
 * singleton (nowRegion, nowArea, lastSection, IsShowOpenAreaAnima), plus the two static flags,
 * which both close paths reset.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class Area_UIView_OB : MainUIBase
{
    #region const.
    /// <summary>
    /// Bottom-row and side buttons of the view. Awake turns these names, minus None and Max, into
    /// child lookups, so each value is also the index into mFunctionBtn and the click index passed
    /// to FunctionBtnClick. The names are the lookup strings and must match the child object names.
    /// </summary>
    private enum eAreaBtn
    {
        None = -1,
        Bottom_Easy = 0,
        Bottom_Normal = 1,
        Bottom_Hard = 2,
        Botton_NewsSection = 3,
        Tip_Btn = 4,
        PreArea_btn = 5,
        NextArea_btn = 6,
        Button_StageRule = 7,
        Max = 8,
    }

    /// <summary>
    /// Region buttons. Index i addresses both mEleAreaBtn[i] and entry i of
    /// StageModule.GetRegionListByDifficulty for the current difficulty, so button order has to
    /// follow that list.
    /// </summary>
    private enum eRegionEleBtn
    {
        None = -1,
        Btn_Wind = 0,
        Btn_Stone = 1,
        Btn_Water = 2,
        Btn_Fire = 3,
        Btn_Mech = 4,
        Btn_Light = 5,
        Btn_Dark = 6,
        Max = 7
    }

    /// <summary>
    /// Area-level star progress bar with three step chests. It reads star totals and claim states
    /// from a StageAreaData and sends claims through StageModule; it only needs thisUI and the
    /// object arrays that Awake fills.
    /// </summary>
    public class StepChestMember
    {
        /// <summary>
        /// Indexes ChestInfoGos; values 1..3 are the chest roots, which Awake splits further into
        /// eStepChest children.
        /// </summary>
        public enum eProgressBar
        {
            None = -1,
            DatabaseBar = 0,
            Step1_Chest = 1,
            Setp2_Chest = 2,
            Setp3_Chest = 3,
            ScenesName_Text = 4,
            Lock_Text = 5,
            Detail_Text =6,
            Max = 7
        }

        /// <summary>
        /// Indexes one chest's child array in ChestStatusInfoGo; each chest shows exactly one of
        /// the three state objects plus its star threshold text.
        /// </summary>
        public enum eStepChest
        {
            None = -1,
            Chest_lock = 0,
            Chest_open_all = 1,
            Chest_empty = 2,
            Step_Chest_Text =3,
            Max = 4,
        }

        /// <summary>
        /// Root object of the owning view. SetChestStatus and AreaChestClick return early while it
        /// is null, and the new-role reward flow hides and reshows it.
        /// </summary>
        public GameObject thisUI;
        public GameObject ChestGo;
        public GameObject[] ChestInfoGos;
        /// <summary>
        /// One array per step chest. Entry i pairs with receiveStarReward[i] and with
        /// starCount1/2/3 for i = 0/1/2 and later.
        /// </summary>
        public List<GameObject[]> ChestStatusInfoGo = new List<GameObject[]>();

        /// <summary>
        /// Fills the bar for one area: name and description texts, a lock message for locked areas,
        /// the fill ratio, and each chest's state and threshold. It is called again after a claim,
        /// so click handlers are only added when missing.
        /// </summary>
        public void SetChestStatus(StageAreaData iAreaData)
        {
            if (iAreaData == null)
            {
                return;
            }

            if (thisUI == null)
            {
                return;
            }

            // Length checks let a layout with fewer info children skip the texts instead of
            // indexing past the array.
            if ((ChestInfoGos.Length > 4)&&(ChestInfoGos[4] != null))
            {
                ChestInfoGos[4].GetComponent<Text>().text = iAreaData.areaName;
            }

            if ((ChestInfoGos.Length > 6) && (ChestInfoGos[6] != null))
            {
                ChestInfoGos[6].GetComponent<Text>().text = iAreaData.areaDescribe;
            }

            if (ChestInfoGos.Length > 5)
            {
                // A negative areaState counts as locked. The lock text names the section just
                // before this area's first section; for example, if that first section has ID 500,
                // the text is built from section 499's area name and section name and from
                // unlockLV.
                if (iAreaData.areaState < 0)
                {
                    int _lastSectionID = -1;
                    _lastSectionID = Singleton<StageModule>.Ins.GetAllSectionList().Where(section => (section.areaID != null) && (section.areaID.areaID == iAreaData.areaID)).FirstOrDefault().sectionID - 1;
                    StageSectionData _preSection = Singleton<StageModule>.Ins.GetSectionBySectionID(_lastSectionID);

                    // Stays empty when no section has the preceding ID, so the lock label is shown
                    // blank.
                    string _LockText = string.Empty;
                    if (_preSection != null)
                    {
                        string _lastAreaName = Singleton<StageModule>.Ins.GetSectionBySectionID(_lastSectionID).areaID.areaName;
                        string _lastSectionName = Singleton<StageModule>.Ins.GetSectionBySectionID(_lastSectionID).sectionName;
                        _LockText = string.Format(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Stage.level_lock_detail), _lastAreaName + _lastSectionName, iAreaData.unlockLV);
                    }

                    // Locked areas show the lock label and hide the description; open areas do the
                    // reverse.
                    if (ChestInfoGos[5] != null)
                    {
                        ChestInfoGos[5].GetComponent<Text>().text = _LockText;
                    }

                    if (ChestInfoGos[5] != null)
                    {
                        ChestInfoGos[5].SetActive(true);
                    }

                    if (ChestInfoGos[6] != null)
                    {
                        ChestInfoGos[6].SetActive(false);
                    }
                }
                else
                {
                    if (ChestInfoGos[5] != null)
                    {
                        ChestInfoGos[5].SetActive(false);
                    }

                    if (ChestInfoGos[6] != null)
                    {
                        ChestInfoGos[6].SetActive(true);
                    }
                }
            }

            // Fill is collected stars over the third threshold. For example, allStar 12 with
            // starCount3 30 fills the image to 0.4.
            float f_Percentage = (float)iAreaData.allStar / (float)iAreaData.starCount3;
            RPSUtility.UI.SetImageFillment(ChestInfoGos[(int)eProgressBar.DatabaseBar].GetComponent<Image>(), f_Percentage);

            // The number of chests drawn comes from ChestStatusInfoGo (three from Awake) and
            // indexes receiveStarReward by the same i. A value of -1 shows the locked chest, and
            // the CanReceive and EndReceive values show the open and empty chests.
            for (int i = 0; i < ChestStatusInfoGo.Count; ++i)
            {
                ChestStatusInfoGo[i][(int)eStepChest.Chest_lock].SetActive(iAreaData.receiveStarReward[i] == -1);
                ChestStatusInfoGo[i][(int)eStepChest.Chest_open_all].SetActive(iAreaData.receiveStarReward[i] == (int)StageModule.eMapRewardType.CanReceive);
                ChestStatusInfoGo[i][(int)eStepChest.Chest_empty].SetActive(iAreaData.receiveStarReward[i] == (int)StageModule.eMapRewardType.EndReceive);

                // Handlers are attached only on first use and capture i at that time. Later calls
                // leave them as they are, and the click reads the current state from nowArea
                // instead.
                if (ChestStatusInfoGo[i][(int)(eStepChest.Chest_lock)].GetComponent<BtnClickEvent>() == null)
                {
                    ChestStatusInfoGo[i][(int)(eStepChest.Chest_lock)].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, AreaChestClick, "-1");
                }

                if (ChestStatusInfoGo[i][(int)(eStepChest.Chest_open_all)].GetComponent<BtnClickEvent>() == null)
                {
                    if (i == 0)
                    {
                        // Only the first chest's open-state handler gets a different ID string;
                        // all other handlers here get "-1".
                        ChestStatusInfoGo[i][(int)(eStepChest.Chest_open_all)].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, AreaChestClick, "10_14");
                    }
                    else
                    {
                        ChestStatusInfoGo[i][(int)(eStepChest.Chest_open_all)].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, AreaChestClick, "-1");
                    }
                }

                // Threshold text: chest 0 shows starCount1, chest 1 shows starCount2, and any
                // later chest shows starCount3.
                int iCount = 0;
                if (i == 0)
                {
                    iCount = iAreaData.starCount1;
                }
                else if(i == 1)
                {
                    iCount = iAreaData.starCount2;
                }
                else
                {
                    iCount = iAreaData.starCount3;
                }

                ChestStatusInfoGo[i][(int)(eStepChest.Step_Chest_Text)].GetComponent<Text>().text = iCount.ToString();
            }
        }

        /// <summary>
        /// Click on step chest iNum. It works on StageModule.nowArea, which SetAreaChestBar sets to
        /// the same area it passes to SetChestStatus, so the clicked chest and the data agree.
        /// </summary>
        public void AreaChestClick(bool iStatus, int iNum)
        {
            // Clicks are ignored while the area-unlock animation runs. The same guard appears on
            // every click path in this view.
            if (Singleton<StageModule>.Ins.IsShowOpenAreaAnima)
            {
                return;
            }

            if(thisUI == null)
            {
                return;
            }

            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

            StageAreaData _area = Singleton<StageModule>.Ins.nowArea;
            // An index past the area's reward-state list does nothing, so a chest drawn without a
            // matching state cannot be claimed.
            if (iNum >= _area.receiveStarReward.Count)
            {
                return;
            }
            // Chest 0..2 map to rewardData1..3. Any other index keeps an empty list, which still
            // builds a valid icon list for the dialogs.
            List<StageRewardData> _datas = new List<StageRewardData>();
            if (iNum == 0)
            {
                _datas = _area.rewardData1;
            }
            else if (iNum == 1)
            {
                _datas = _area.rewardData2;
            }
            else if (iNum == 2)
            {
                _datas = _area.rewardData3;
            }

            com.teldatia.game.protobuf.GetObjClass _getObdClass = RPSUtility.Convert.ToGetObjClass(_datas);
            // A claimable chest asks for confirmation. On OK it shows loading, requests the claim,
            // and the callback below refreshes the view and turns loading off.
            if (_area.receiveStarReward[iNum] == (int)StageModule.eMapRewardType.CanReceive)
            {
                string _title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);
                string _body = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_open);

                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(_title, _body, _getObdClass, () =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(true);

                    Action<com.teldatia.game.protobuf.ReceiveStarRewardRes> _callBack = iRes =>
                    {
                        // Refresh order after a claim: notify the active view of this type
                        // (OnUIMessage redraws the red dots), redraw the bar from nowArea, then
                        // drop loading before any reward popup.
                        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Area_UIView_OB>();
                        SetChestStatus(Singleton<StageModule>.Ins.nowArea);
                        Singleton<LoadingViewModule>.Ins.Loading(false);

                        // Rewards are merged into one object. If any role came in (new or
                        // repeated), the broadcast is paused and this view is hidden for the
                        // new-role presentation. The view is shown again before the summary frame,
                        // and the broadcast resumes when that frame closes.
                        com.teldatia.game.protobuf.GetObjClass _mergeGetObjToOne = RPSUtility.Convert.GetObjClassMany_to_One(iRes.rewardList);
                        if (((_mergeGetObjToOne.roleList != null)&&(_mergeGetObjToOne.roleList.Count > 0)) || (iRes.repeatRoleID.Count > 0))
                        {
                            Singleton<BroadcastResNetWorkModule>.Ins.IsShowBroadcast = false;
                            if (thisUI != null)
                            {
                                thisUI.SetActive(false);
                            }

                            Singleton<GlobalUIModule>.Ins.Congradulate_GetNewRole(iRes.rewardList, iRes.repeatRoleID, (iList_ItemFrameHighlight) => {
                                if (thisUI != null)
                                {
                                    thisUI.SetActive(true);
                                }

                                Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame( _mergeGetObjToOne, false, () =>
                                {
                                    Singleton<BroadcastResNetWorkModule>.Ins.ShowBroadcast();
                                }, iList_ItemFrameHighlight, GlobalUIModule.eCongratutualType.StageBox);
                            });
                        }
                        else
                        {
                            // No roles: only the summary frame is shown, with the flag set to true
                            // and no close callback.
                            Singleton<GlobalUIModule>.Ins.CongratulationGetSomeThing_Frame(RPSUtility.Convert.GetObjClassMany_to_One(iRes.rewardList),
                                true, null, null, GlobalUIModule.eCongratutualType.StageBox);
                        }
                    };

                    Singleton<StageModule>.Ins.SyncReceiveStarReward(_area.areaID, iNum, false, _callBack);
                }, null);

            }
            else if (_area.receiveStarReward[iNum] == (int)StageModule.eMapRewardType.Lock)
            {
                string _title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_item);
                string _body = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_star_no_receive);

                Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(_title, _body, _getObdClass);
            }
            else
            {
                Debug.Log("已經領取了喔~!!");
            }
        }
    }

    /// <summary>
    /// Up to nine section slots of the current area. Each slot is a parallel entry in SectionGo,
    /// SectionInfoGos and SectionDropItemIDs. It also holds the area's clear-reward panel and a
    /// callback that runs before a section is opened.
    /// </summary>
    public class SectionInfoMember
    {
        public enum eLevelBtn
        {
            None = -1,
            Level_01 = 0,
            Level_02 = 1,
            Level_03 = 2,
            Level_04 = 3,
            Level_05 = 4,
            Level_06 = 5,
            Level_07 = 6,
            Level_08 = 7,
            Level_09 = 8,
            Max = 9,
        }

        public enum eLevelItemIcon
        {
            None = -1,
            Item_01 = 0,
            Item_02 = 1,
            Item_03 = 2,
            Item_04 = 3,
            Item_05 = 4,
            Item_06 = 5,
            Item_07 = 6,
            Item_08 = 7,
            Item_09 = 8,
            Max = 9,
        }

        /// <summary>
        /// Indexes a slot's child array in SectionInfoGos. Star_1..Star_3_Light must stay
        /// consecutive because SetStarStatus adds the star index to Star_1_Light.
        /// </summary>
        public enum eSectionInfo
        {
            None = -1,
            Level = 0,
            New = 1,
            TagArrow = 2,
            Lock = 3,
            Boss = 4,
            Story = 5,
            Star_1_Light = 6,
            Star_2_Light = 7,
            Star_3_Light = 8,
            ItemRoot = 9,
            Box = 10,
            Chest_lock = 11,
            Chest_open_all = 12,
            Chest_empty = 13,
            Touch = 14,
            Img_Ad = 15,
        }

        public GameObject[] SectionGo;
        public GameObject[] SectionItemGo;
        /// <summary>
        /// Clear-reward panel; SetCompleteGo finds its children by the names Icon_Root and
        /// Complete.
        /// </summary>
        public GameObject SectionCompleteItemGo;
        public List<GameObject[]> SectionInfoGos;
        /// <summary>
        /// Drop item ID last drawn per slot; it starts as zeros. SetDropItem compares against it to
        /// update counters in place instead of building a new icon.
        /// </summary>
        public int[] SectionDropItemIDs;

        /// <summary>
        /// One callback shared by all slots; every SetSectionClick call overwrites it with the
        /// value it is given.
        /// </summary>
        private Action sectionClickCallback;

        /// <summary>
        /// Draws all slots for an area from StageModule's section list. Slots past the list are
        /// hidden, and the others get lock/boss/story, NEW, arrow, chest, stars, drop item and
        /// click handler. iNewSection and iLastSection are section IDs, not slot indexes.
        /// </summary>
        public void SetUI_SectionStatus(StageAreaData iAreaData, int iNewSection = -1, int iLastSection= -1, Action iBtnClick = null)
        {
            if (iAreaData == null)
            {
                return;
            }

            List<StageSectionData> _sectionDatas = Singleton<StageModule>.Ins.GetSectionListByAreaID(iAreaData.areaID);
            int _lastDisplayIndex = -1;
            for (int i = 0; i < SectionGo.Length; ++i)
            {
                if (i >= _sectionDatas.Count)
                {
                    SectionGo[i].SetActive(false);
                    continue;
                }

                // States at or below Pass count as complete. SetSectionStatus uses this value for
                // the child named Lock.
                bool _isComplete = _sectionDatas[i].sectionState <= (int)StageModule.eSectionStateType.Pass;
                bool _isBoss = _sectionDatas[i].sectionIcon >= 1;
                // The story mark shows unless both movie IDs contain "-1". For example, before
                // "-1" with after "7" gives true.
                bool _isStory = !(_sectionDatas[i].beforeMovieID.Contains("-1") && _sectionDatas[i].afterMovieID.Contains("-1"));
                SetSectionStatus(i, _isComplete, _isBoss, _isStory);
                SetNewStatus(i, (iNewSection == _sectionDatas[i].sectionID));
                SetArrowStatus(i, (iLastSection == _sectionDatas[i].sectionID));
                SetBoxStatus(i, _sectionDatas[i]);
                SetStarStatus(i, _sectionDatas[i].starCount);
                SetDropItem(i, _sectionDatas[i].chgToObjID, _sectionDatas[i]);
                SetSectionClick(i, _sectionDatas[i].sectionID, iBtnClick);

                // The last slot with a positive sectionBubbleTip owns the clear-reward panel. With
                // none, -1 hides the panel.
                if (_sectionDatas[i].sectionBubbleTip > 0)
                {
                    _lastDisplayIndex = i;
                }

                SectionGo[i].SetActive(true);
            }

            if (_lastDisplayIndex >= 0)
            {
                SetCompleteGo(_lastDisplayIndex, _sectionDatas[_lastDisplayIndex]);
            }
            else
            {
                SetCompleteGo(_lastDisplayIndex, null);
            }
        }

        /// <summary>
        /// Redraws one slot of nowArea after a section chest claim. Its completion test compares
        /// against Open instead of Pass, and it passes no story flag, so the slot's Story child is
        /// turned off here. The clear panel is only touched when this section has a bubble tip.
        /// </summary>
        public void ResetTargetIndexSectionStatus(int iNum, int iNewSection = -1, int iLastSection = -1)
        {
            List<StageSectionData> _sectionDatas = Singleton<StageModule>.Ins.GetSectionListByAreaID(Singleton<StageModule>.Ins.nowArea.areaID);

            if (_sectionDatas == null)
            {
                return;
            }

            if (iNum > _sectionDatas.Count)
            {
                return;
            }

            SetSectionStatus(iNum, _sectionDatas[iNum].sectionState <= (int)StageModule.eSectionStateType.Open, _sectionDatas[iNum].sectionIcon >= 1);
            SetNewStatus(iNum, (iNewSection == _sectionDatas[iNum].sectionID));
            SetArrowStatus(iNum, (iLastSection == _sectionDatas[iNum].sectionID));
            SetBoxStatus(iNum, _sectionDatas[iNum]);
            SetStarStatus(iNum, _sectionDatas[iNum].starCount);
            SetDropItem(iNum, _sectionDatas[iNum].chgToObjID, _sectionDatas[iNum]);
            SectionGo[iNum].SetActive(true);

            if (_sectionDatas[iNum].sectionBubbleTip > 0)
            {
                SetCompleteGo(iNum, _sectionDatas[iNum]);
            }
        }

        /// <summary>
        /// Turns star k on when entry k is 1. For example, starCount [1, 1, 0] lights the first two
        /// stars and hides the third.
        /// </summary>
        public void SetStarStatus(int iSectionIndex, List<int> iStarStatus)
        {
            GameObject[] _thisSectionGo = GetSectionInfos(iSectionIndex);
            for (int i = 0; i < iStarStatus.Count; ++i)
            {
                _thisSectionGo[i + (int)(eSectionInfo.Star_1_Light)].SetActive(iStarStatus[i] == 1);
            }
        }

        /// <summary>
        /// Shows one of three chest objects for the section's mapBonusState; the None state hides
        /// all three and adds no handlers.
        /// </summary>
        private void SetBoxStatus(int iSectionIndex, StageSectionData iSectionData)
        {
            StageModule.eMapRewardType _status = (StageModule.eMapRewardType)iSectionData.mapBonusState;

            GameObject[] _thisSectionGo = GetSectionInfos(iSectionIndex);

            if (_status == StageModule.eMapRewardType.None)
            {
                _thisSectionGo[(int)eSectionInfo.Chest_open_all].SetActive(false);
                _thisSectionGo[(int)eSectionInfo.Chest_lock].SetActive(false);
                _thisSectionGo[(int)eSectionInfo.Chest_empty].SetActive(false);
                return;
            }

            _thisSectionGo[(int)eSectionInfo.Chest_open_all].SetActive((_status == StageModule.eMapRewardType.CanReceive));
            _thisSectionGo[(int)eSectionInfo.Chest_lock].SetActive((_status == StageModule.eMapRewardType.Lock));
            _thisSectionGo[(int)eSectionInfo.Chest_empty].SetActive((_status == StageModule.eMapRewardType.EndReceive));

            // Handlers are added once per object. The open chest's ID string is chosen from the
            // state on that first call, and a click on the empty chest opens the section instead
            // of the chest flow.
            if (_thisSectionGo[(int)eSectionInfo.Chest_open_all].GetComponent<BtnClickEvent>() == null)
            {
                if (_status == StageModule.eMapRewardType.CanReceive)
                {
                    _thisSectionGo[(int)eSectionInfo.Chest_open_all].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iSectionIndex, SectionChestClick, "10-13");
                }
                else
                {
                    _thisSectionGo[(int)eSectionInfo.Chest_open_all].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iSectionIndex, SectionChestClick, "-1");
                }
            }

            if (_thisSectionGo[(int)eSectionInfo.Chest_lock].GetComponent<BtnClickEvent>() == null)
            {
                _thisSectionGo[(int)eSectionInfo.Chest_lock].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iSectionIndex, SectionChestClick, "-1");
            }

            if (_thisSectionGo[(int)eSectionInfo.Chest_empty].GetComponent<BtnClickEvent>() == null)
            {
                _thisSectionGo[(int)eSectionInfo.Chest_empty].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(iSectionIndex, OnSectionClick, "-1");
            }
        }

        /// <summary>
        /// Handles a section chest click. iNum is the slot index, which is also the index into
        /// nowArea's section list.
        /// </summary>
        private void SectionChestClick(bool iStatus, int iNum)
        {
            if (Singleton<StageModule>.Ins.IsShowOpenAreaAnima)
            {
                return;
            }

            Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

            StageAreaData _area = Singleton<StageModule>.Ins.nowArea;
            StageSectionData _sectionData = Singleton<StageModule>.Ins.GetSectionListByAreaID(_area.areaID)[iNum];
            // Rewards for the dialogs come from the section's mapBonus.
            com.teldatia.game.protobuf.GetObjClass _getObdClass = RPSUtility.Convert.ToGetObjClass(_sectionData.mapBonus);

            // 可以送出打開寶箱
            if (_sectionData.mapBonusState == (int)(StageModule.eMapRewardType.CanReceive))
            {
                string _title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_box);
                string _body = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_open);

                Singleton<GlobalUIModule>.Ins.TwoBtnOKorNot_TextDialogWithIconList(_title, _body, _getObdClass, () =>
                {
                    Singleton<LoadingViewModule>.Ins.Loading(true);
                    // After the claim, only this slot is redrawn, using NeedShowNewID and
                    // lastSection for its NEW and arrow marks.
                    Action<com.teldatia.game.protobuf.ReceiveMapBonusRes> _callBck = iRes =>
                    {
                        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Area_UIView_OB>();
                        ResetTargetIndexSectionStatus(iNum, Singleton<StageModule>.Ins.NeedShowNewID, Singleton<StageModule>.Ins.lastSection.sectionID);
                        Singleton<LoadingViewModule>.Ins.Loading(false);
                    };

                    Singleton<StageModule>.Ins.SyncReceiveMapBonus(_sectionData.sectionID,true, _callBck);

                }, null);
            }
            else if (_sectionData.mapBonusState == (int)(StageModule.eMapRewardType.Lock))
            {
                string _title = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_box_item);
                string _body = Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_no_pass_no_receive);

                Singleton<GlobalUIModule>.Ins.OneBtnOK_TextDialogWithIconList(_title, _body, _getObdClass);
            }
            else
            {
                Debug.Log("已經領取過了喔~!!");
            }
        }

        /// <summary>
        /// Ad marks on drop items depend only on this project setting.
        /// </summary>
        private bool IsUseAdReward()
        {
            return RPS_ProjectSettings.isVersion_TwOnlyR;
        }

        /// <summary>
        /// Shows the drop item of a slot when iID is positive. The ad mark needs both IsUseAdReward
        /// and a remaining StageDrpos ad count.
        /// </summary>
        private void SetDropItem(int iSectionIndex, int iID, StageSectionData iSectionData)
        {
            GameObject _thisItemGo = GetSectionInfos(iSectionIndex)[(int)eSectionInfo.ItemRoot];
            GameObject _thisAdGo = GetSectionInfos(iSectionIndex)[(int)eSectionInfo.Img_Ad];

            _thisItemGo.SetActive(iID > 0);
            if (!_thisItemGo.activeSelf)
            {
                _thisAdGo.SetActive(false);
            }
            else
            {
                _thisAdGo.SetActive(IsUseAdReward() && Singleton<AdModule>.Ins.IsRemainCount(eAdReward.StageDrpos));
                int iLastID = -1;
                bool bFind = false;
                // Slots past the stored ID array always get a new icon.
                if (iSectionIndex >= SectionDropItemIDs.Length)
                {
                    bFind = true;
                }
                else
                {
                    iLastID = SectionDropItemIDs[iSectionIndex];

                    // If the ID is unchanged, the existing icons only get their limit counter
                    // refreshed, and the method returns before storing the ID. For example, 0 left
                    // of max 3 shows zero_Bg on an item icon (Dark on an equip icon) and writes 0
                    // and 3 through the fraction phrase.
                    if (iLastID == iID)
                    {
                        if (iSectionData.limitItemMax > 0 && _thisItemGo.transform.childCount > 0)
                        {
                            for (int i = 0; i < _thisItemGo.transform.childCount; ++i)
                            {
                                GameObject _lastGo = _thisItemGo.transform.GetChild(i).gameObject;

                                ItemIcon _itemIcon = null;
                                EquipIcon _equipIcon = null;

                                if ((_itemIcon = _lastGo.GetComponent<ItemIcon>()) != null)
                                {
                                    _itemIcon.transform.Find("zero_Bg").gameObject.SetActive(iSectionData.lastLimitItemCount == 0);
                                }
                                else if ((_equipIcon = _lastGo.GetComponent<EquipIcon>()) != null)
                                {
                                    _equipIcon.transform.Find("Dark").gameObject.SetActive(iSectionData.lastLimitItemCount == 0);
                                    _equipIcon.transform.Find("CustomStr").gameObject.SetActive(true);
                                }

                                ExtendFunction.SetText(_lastGo.transform.Find("CustomStr"), eGameText.UIPhrase.Global.fraction, iSectionData.lastLimitItemCount.ToString(), iSectionData.limitItemMax.ToString());
                            }
                        }
                        return;
                    }
                    else
                    {
                        // A changed ID builds a new icon. The icon arrives later through
                        // AddGlobalIcon's callback.
                        bFind = true;
                    }
                }

                if (bFind)
                {
                    AddGlobalIcon(iID, _thisItemGo, iSectionData, false, iSectionIndex);
                }
            }
            // The ID is stored even when it is not positive, so a later positive ID counts as a
            // change and builds an icon.
            SectionDropItemIDs[iSectionIndex] = iID;
        }

        /// <summary>
        /// Builds an icon by ID kind and attaches it under iRoot once GlobalIconModule returns it
        /// in a callback. Items are made with count 0, equips with count 1, and costumes as owned.
        /// Gem IDs do nothing, and unknown kinds only log a warning. iIsFinalItem marks the
        /// clear-reward panel, which gets no limit counter.
        /// </summary>
        private void AddGlobalIcon(int iID, GameObject iRoot, StageSectionData iSectionData, bool iIsFinalItem = false, int iSectionIndex = -1)
        {
            if (ExtendFunction.IsItem(iID))
            {
                Item _item = new Item(iID, 0);
                Action<Item, ItemIcon> _callBack = (iItem, iItemIcon) =>
                {
                    if (iIsFinalItem)
                    {
                        Debug.Log("最終獎勵~!!");
                    }
                    else
                    {
                        if (iSectionData.limitItemMax > 0)
                        {
                             iItemIcon.transform.Find("zero_Bg").gameObject.SetActive(iSectionData.lastLimitItemCount == 0);
                             ExtendFunction.SetText(iItemIcon.transform.Find("CustomStr"), eGameText.UIPhrase.Global.fraction, iSectionData.lastLimitItemCount.ToString(), iSectionData.limitItemMax.ToString());
                        }
                    }

                    // Item icons get a click handler once, bound to the iSectionIndex given by the
                    // caller, so tapping a drop item opens that section.
                    BtnClickEvent _btnClickEvent = iItemIcon.gameObject.GetComponent<BtnClickEvent>();

                    if (_btnClickEvent == null)
                    {
                        _btnClickEvent = iItemIcon.gameObject.AddComponent<BtnClickEvent>();

                        _btnClickEvent.SetBtnClick_CallWithCustomObj<int>(iSectionIndex, OnSectionClick, "-1");
                    }

                    Utility.AddChild_OnlyMe(iItemIcon.gameObject, iRoot);
                };

                Singleton<GlobalIconModule>.Ins.GetItemIcon(_item, _callBack);
            }
            else if (ExtendFunction.IsEquip(iID))
            {
                Equip _equip = new Equip(iID, 1);
                Action<Equip, EquipIcon> _callBack = (iEquip, iEquipIcon) =>
                {
                    if (iIsFinalItem)
                    {
                        Debug.Log("最終獎勵~!!");
                    }
                    else
                    {
                        if (iSectionData.limitItemMax > 0)
                        {
                            string _lastStr = Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.Global.fraction);

                            iEquipIcon.transform.Find("Dark").gameObject.SetActive(iSectionData.lastLimitItemCount == 0);
                            iEquipIcon.transform.Find("CustomStr").gameObject.SetActive(true);
                            ExtendFunction.SetText(iEquipIcon.transform.Find("CustomStr"), eGameText.UIPhrase.Global.fraction, iSectionData.lastLimitItemCount.ToString(), iSectionData.limitItemMax.ToString());
                        }
                    }

                    Utility.AddChild_OnlyMe(iEquipIcon.gameObject, iRoot);
                };

                Singleton<GlobalIconModule>.Ins.GetEquipIcon(_equip, _callBack);
            }
            else if (ExtendFunction.IsGem(iID))
            {
            }
            else if (ExtendFunction.IsRoleMain(iID))
            {
                RoleMain _roleMain = new RoleMain(iID);

                Action<RoleMain, RoleMainIcon> _callBack = (iRoleMain, iRoleMainIcon) =>
                {
                    // Role icons are switched with SetIconType_Role(false) before being attached.
                    iRoleMainIcon.SetIconType_Role(false);
                    Utility.AddChild_OnlyMe(iRoleMainIcon.gameObject, iRoot);
                };

                Singleton<GlobalIconModule>.Ins.GetRoleMainIcon(_roleMain, _callBack, false, true);
            }
            else if (ExtendFunction.IsCostumes(iID))
            {
                Action<Costume, CostumeIcon> _callBack = (iCostume, iCostumeIcon) =>
                {
                    Utility.AddChild_OnlyMe(iCostumeIcon.gameObject, iRoot);
                };
                Costume _costume = new Costume(iID, 0, eCostumeState.have);

                Singleton<GlobalIconModule>.Ins.GetCostumeIcon(_costume, _callBack);
            }
            else
            {
                Debug.LogWarning("It cant handle for setting id : " + iID);
            }
        }

        public void SetNewStatus(int iSectionIndex, bool iStatus)
        {
            GameObject[] _thisSectionGo = GetSectionInfos(iSectionIndex);
            _thisSectionGo[(int)eSectionInfo.New].SetActive(iStatus);
        }

        public void SetArrowStatus(int iSectionIndex, bool iStatus)
        {
            GameObject[] _thisSectionGo = GetSectionInfos(iSectionIndex);
            _thisSectionGo[(int)eSectionInfo.TagArrow].SetActive(iStatus);
        }

        /// <summary>
        /// iStatus drives the child named Lock; boss and story flags default to hidden.
        /// </summary>
        public void SetSectionStatus(int iSectionIndex, bool iStatus, bool iIsBoss = false, bool iIsStory = false)
        {
            GameObject[] _thisSectionGo = GetSectionInfos(iSectionIndex);
            _thisSectionGo[(int)eSectionInfo.Lock].SetActive(iStatus);
            _thisSectionGo[(int)eSectionInfo.Boss].SetActive(iIsBoss);
            _thisSectionGo[(int)eSectionInfo.Story].SetActive(iIsStory);
        }

        /// <summary>
        /// Shows the clear-reward panel when a slot index and section are given. Under Icon_Root it
        /// adds an icon for the first mapBonus entry only, and it shows Complete when the section's
        /// bonus is EndReceive. Any other input hides the whole panel.
        /// </summary>
        public void SetCompleteGo(int iNeedShowNum, StageSectionData _sectionDatas)
        {
            if (iNeedShowNum >= 0 && _sectionDatas != null)
            {
                StageModule.eMapRewardType _status = (StageModule.eMapRewardType)_sectionDatas.mapBonusState;
                
                for (int i = 0; i < SectionCompleteItemGo.transform.childCount; ++i)
                {
                    if(SectionCompleteItemGo.transform.GetChild(i).name == "Icon_Root")
                    {
                        GameObject _iconRoot = SectionCompleteItemGo.transform.GetChild(i).gameObject;

                        AddGlobalIcon(_sectionDatas.mapBonus[0].chgToObjID, _iconRoot, _sectionDatas,true);

                        SectionCompleteItemGo.SetActive(true);
                    }

                    if (SectionCompleteItemGo.transform.GetChild(i).name == "Complete")
                    {
                        SectionCompleteItemGo.transform.GetChild(i).gameObject.SetActive(_status == StageModule.eMapRewardType.EndReceive);
                    }
                }
            }
            else
            {
                SectionCompleteItemGo.SetActive(false);
            }
        }

        /// <summary>
        /// Rebinds the touch handler on every call, unlike the chest handlers, so the bound index
        /// always matches the slot.
        /// </summary>
        private void SetSectionClick(int iSectionIndex, int sectionID, Action iBtnClick)
        {
            sectionClickCallback = iBtnClick;
            GameObject[] _thisSectionGo = GetSectionInfos(iSectionIndex);

            BtnClickEvent _go = null;
            _go = _thisSectionGo[(int)eSectionInfo.Touch].GetComponent<BtnClickEvent>();

            if (_go == null)
            {
                _go = _thisSectionGo[(int)eSectionInfo.Touch].AddComponent<BtnClickEvent>();
            }
            _go.SetBtnClick_CallWithCustomObj<int>(iSectionIndex, OnSectionClick, "-1");

            // Five specific section IDs set a fixed InputID string on the touch handler. Other
            // sections keep whatever InputID the handler already had.
            if (sectionID == 102000001)
            {
                _go.GetComponent<BtnClickEvent>().InputID = "10_02";
            }
            else if (sectionID == 102000002)
            {
                _go.GetComponent<BtnClickEvent>().InputID = "10_10";
            }
            else if (sectionID == 102000003)
            {
                _go.GetComponent<BtnClickEvent>().InputID = "10_11";
            }
            else if (sectionID == 102000004)
            {
                _go.GetComponent<BtnClickEvent>().InputID = "10_12";
            }
            else if (sectionID == 102000013)
            {
                _go.GetComponent<BtnClickEvent>().InputID = "10_17";
            }
        }

        /// <summary>
        /// Opens a section by slot index in nowArea's list. If this is the NEW section, it clears
        /// StageModule's new ID and the NEW mark. It then runs the shared callback, which disables
        /// map dragging when set from SetAreaSectionDisplay, before opening the ready UI.
        /// </summary>
        private void OnSectionClick(bool iStatus, int iNum)
        {
            if (Singleton<StageModule>.Ins.IsShowOpenAreaAnima)
            {
                return;
            }
            Singleton<SoundModule>.Ins.PlaySE("54_EenterStage", string.Empty);

            List<StageSectionData> _section = Singleton<StageModule>.Ins.GetSectionListByAreaID(Singleton<StageModule>.Ins.nowArea.areaID);
            StageSectionData data = _section[iNum];
            if (data != null)
            {
                if (data.sectionID == Singleton<StageModule>.Ins.NeedShowNewID)
                {
                    Singleton<StageModule>.Ins.ResetNewSectionID();
                    SetNewStatus(iNum, false);
                }

                if (sectionClickCallback != null)
                {
                    sectionClickCallback();
                }

                Singleton<StageModule>.Ins.OpenSectionReadyUI(_section[iNum]);
            }
        }

        /// <summary>
        /// Logs an error and returns null for indexes at or past the slot count.
        /// </summary>
        private GameObject[] GetSectionInfos(int iSectionIndex)
        {
            if (iSectionIndex >= SectionInfoGos.Count)
            {
                Debug.LogError("超過索引範圍~!!");
                return null;
            }

            GameObject[] _thisSectionGos = SectionInfoGos[iSectionIndex];
            return _thisSectionGos;
        }
    }
    #endregion const

    #region var.
    /// <summary>
    /// Area ID from OnCreateUISend. When positive, Start uses it to pick the region and
    /// SetAreaContent uses it once to pick the area; afterwards it is reset to -1.
    /// </summary>
    private int mDefAreaID = -1;

    private GameObject[] mEleAreaBtn;
    private GameObject[] mFunctionBtn;

    /// <summary>
    /// These instances are replaced with new ones in Awake before use.
    /// </summary>
    StepChestMember mProgressBar = new StepChestMember();
    SectionInfoMember mSectionLevel = new SectionInfoMember();

    private StageModule m_stageModule;
    /// <summary>
    /// Assigned from m_AreaList in SetAreaContent; the prev/next buttons and the unlock animation
    /// act through it.
    /// </summary>
    private MapPathMoveManager mMapPathMoveManager;

    /// <summary>
    /// False until the first map load finishes. That first load calls UIInitEnd and plays the page
    /// animation, and until then SetAreaChangEvent ignores map changes.
    /// </summary>
    private bool m_isInitEnd;

    private GameObject m_nowRegionBtn;
    /// <summary>
    /// Map holder object returned by CreateRTCamera, which gets a MapPathMoveManager.
    /// SetEnableDrage and SetAreaContent need it, and both close paths destroy it.
    /// </summary>
    private GameObject m_AreaList;

    /// <summary>
    /// Track name last chosen by SyncAreaByDifficulty, kept static so it outlives this view.
    /// </summary>
    public static string lastPVE_MapPlayBGM = string.Empty;
    /// <summary>
    /// When set, or when StageModule reports a newly opened area, OnUpdateUI resyncs everything
    /// instead of redrawing the current area.
    /// </summary>
    public static bool IsNeedUpdate = false;
    /// <summary>
    /// Read once by CheckNeedOpenNextSection, which always clears it afterwards.
    /// </summary>
    public static bool IsNeedAutoOpenSection = false;

    private GameObject m_ReturnGO;
    private ScrollRect sectionScrollRect;
    private ScrollRect eleScrollRect;
    #endregion var.

    #region public method

    /// <summary>
    /// An int as the first argument becomes the default area to show.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        if (iObject.Length > 0 && iObject[0] is int)
        {
            mDefAreaID = (int)iObject[0];
        }
    }

    /// <summary>
    /// Runs when this view becomes active again. With no update flag and no new area, it redraws
    /// nowArea's slots and chest bar from local data and checks for an automatic section open.
    /// Otherwise it resyncs the last section and the region without jumping to the newest area.
    /// </summary>
    public override void OnUpdateUI(Type iDestroyUIClassType, params object[] iObject)
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        if(IsNeedUpdate == false && Singleton<StageModule>.Ins.IsOpenNewArea == false)
        {
            // If nowArea is not in the current region's list, neither the slots nor the bar are
            // redrawn.
            var areaList = m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID);
            for(int i=0; i<areaList.Count; i++)
            {
                if(areaList[i].areaID == m_stageModule.nowArea.areaID)
                {
                    SetAreaSectionDisplay(i);
                    mProgressBar.SetChestStatus(Singleton<StageModule>.Ins.nowArea);
                    break;
                }
            }

            CheckNeedOpenNextSection();
            SetEnableDrage(true);
        }
        else
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            m_stageModule.SyncGetLastSection(() =>
            {
                SyncAreaByDifficulty(m_stageModule.nowRegion.regionID, false);
                SetEnableDrage(true);
            });
        }
    }

    /// <summary>
    /// Back button and Esc path: restore the home music, reset both static flags, destroy the map
    /// holder, and destroy the view after its dismiss animation.
    /// </summary>
    public override void OnEscKeyCalled()
    {
        Singleton<SoundModule>.Ins.PlayBGM("HomeBGM");
        Singleton<SoundModule>.Ins.PlaySE("02_ClickBack", string.Empty);
        IsNeedUpdate = false;
        IsNeedAutoOpenSection = false;
        UnityEngine.Object.Destroy(m_AreaList);
        OnUIDismiss(() =>
        {
            DesrtoyUIView_MySelf();
        });
    }

    /// <summary>
    /// Any message to this view only recomputes the region red dots and lock sprites.
    /// </summary>
    public override void OnUIMessage(params object[] iObject)
    {
        CheckAreaBtnRedDot();
    }

    public override void OnDirectlyCloseThisUI()
    {
        IsNeedUpdate = false;
        IsNeedAutoOpenSection = false;
        UnityEngine.Object.Destroy(m_AreaList);
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Returns an enum's names without None and Max, compared case-insensitively, in ascending
    /// value order; Enum.GetNames orders by unsigned value, so -1 sorts last and is dropped anyway.
    /// For example, eStepChest gives Chest_lock, Chest_open_all, Chest_empty, Step_Chest_Text,
    /// which puts each name at the index equal to its enum value.
    /// </summary>
    private string[] EnumToStringArray<T>()
    {
        List<string> _StringList = new List<string>();

        foreach (string _Name in Enum.GetNames(typeof(T)))
        {
            if (_Name != null)
            {
                string _Str = _Name.ToString().ToLower();

                // 要過濾掉 none跟max可以依照需求修改
                if (_Str == "none" || _Str == "max")
                {
                    continue;
                }

                _StringList.Add(_Name.ToString());
            }
        }

        return _StringList.ToArray();
    }
    #endregion public method

    #region private method.
    /// <summary>
    /// All lookups must finish here before Start, because later code indexes these arrays by enum
    /// value. Resetting IsShowOpenAreaAnima re-enables clicks in case an earlier view ended during
    /// an animation.
    /// </summary>
    private void Awake()
    {
        Singleton<GlobalSettingModule>.Ins.SetAllGlobalSetting(this);

        m_isInitEnd = false;
        IsNeedUpdate = false;
        IsNeedAutoOpenSection = false;
        m_stageModule = Singleton<StageModule>.Ins;
        m_stageModule.IsShowOpenAreaAnima = false;

        GameObject _eleGo = GetGO("EleBtn");
        mEleAreaBtn = GetGOs(_eleGo.transform, EnumToStringArray<eRegionEleBtn>());
        eleScrollRect = GetGO(_eleGo.transform, "EleBtnView").GetComponent<ScrollRect>();

        mFunctionBtn = GetGOs(EnumToStringArray<eAreaBtn>());
        // Prev/next start visible, and the rule button stays hidden; SetAreaChestBar later sets
        // prev/next per area.
        mFunctionBtn[(int)eAreaBtn.PreArea_btn].SetActive(true);
        mFunctionBtn[(int)eAreaBtn.NextArea_btn].SetActive(true);
        mFunctionBtn[(int)eAreaBtn.Button_StageRule].SetActive(false);
        
        mProgressBar = new StepChestMember();
        GameObject _infoGo = GetGO("Info");
        mProgressBar.ChestGo = GetGO("progress");
        mProgressBar.thisUI = gameObject;
        mProgressBar.ChestInfoGos = GetGOs(_infoGo.transform, EnumToStringArray<StepChestMember.eProgressBar>());
        mProgressBar.ChestStatusInfoGo = new List<GameObject[]>();
        // Chests are the three ChestInfoGos entries after DatabaseBar, at indexes 1..3, each split
        // into its eStepChest children.
        for (int i = 0; i < 3; ++i)
        {
            var _goChest = mProgressBar.ChestInfoGos[i + 1];
            var _GO = GetGOs(_goChest.transform, EnumToStringArray<StepChestMember.eStepChest>());
            mProgressBar.ChestStatusInfoGo.Add(_GO);
        }

        mSectionLevel = new SectionInfoMember();
        GameObject _sectionGo = GetGO("Section");
        mSectionLevel.SectionGo = GetGOs(_sectionGo.transform, EnumToStringArray<SectionInfoMember.eLevelBtn>());
        mSectionLevel.SectionCompleteItemGo = GetGO(_sectionGo.transform, "ClearItem");
        mSectionLevel.SectionInfoGos = new List<GameObject[]>();
        sectionScrollRect = GetGO(_sectionGo.transform, "LevelView").GetComponent<ScrollRect>();

        // Each section slot gets its child array in eSectionInfo order and localized NEW labels.
        for (int i = 0; i < mSectionLevel.SectionGo.Length; ++i)
        {
            mSectionLevel.SectionInfoGos.Add(GetGOs(mSectionLevel.SectionGo[i].transform, EnumToStringArray<SectionInfoMember.eSectionInfo>()));
            ExtendFunction.SetText(GetGO(mSectionLevel.SectionGo[i].transform, "New_Text"), eGameText.UIPhrase.Stage.tip_new);
            ExtendFunction.SetText(GetGO(mSectionLevel.SectionGo[i].transform, "New_Text1"), eGameText.UIPhrase.Stage.tip_new);
        }

        // One stored drop ID per slot, all zero at first, so the first positive drop ID always
        // builds an icon.
        mSectionLevel.SectionDropItemIDs = new int[mSectionLevel.SectionGo.Length];

        // The return button closes through OnEscKeyCalled. Its info button opens the stage rule
        // view on the stack, with loading shown until that view is created.
        m_ReturnGO = CreateReturnButton_AndAutoAddParent();
        m_ReturnGO.AddComponent<ReturnBtnScript>();
        m_ReturnGO.GetComponent<ReturnBtnScript>().AddReturnBtnCloseEvent(OnEscKeyCalled, "10_08");
        m_ReturnGO.GetComponent<ReturnBtnScript>().SetReturnBtnTitleName(eSystemIDData.Adventure);
        m_ReturnGO.GetComponent<ReturnBtnScript>().AddInfoBtnEvent(() =>
        {
            Singleton<LoadingViewModule>.Ins.Loading(true);
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_Rule", (iUIView) =>
            {
                iUIView.ShowRuleView(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PvPUI.rule_introduction), Singleton<SettingsModule>.Ins.GetGameText(eGameText.GuideSentence.rule_stage));
                Singleton<LoadingViewModule>.Ins.Loading(false);
            });
        }, "-1");
        // InitBtn needs mFunctionBtn and mEleAreaBtn, so it runs after they are filled.
        InitBtn();

        ExtendFunction.SetText(GetGO("Title_Text"), eGameText.UIPhrase.Stage.reward_pass);

    }

    /// <summary>
    /// Setup that needs stage data is deferred until the map holder exists and the last section is
    /// known. It then picks the region (the default area's region, else the last section's), takes
    /// that region's difficulty, selects its button and syncs it.
    /// </summary>
    private void Start()
    {
        Action _ActionCode = delegate
        {
            if ((mDefAreaID > 0) && (m_stageModule.GetAllAreaList() != null))
            {
                foreach (var ele in m_stageModule.GetAllAreaList())
                {
                    if (ele != null && ele.areaID == mDefAreaID)
                    {
                        if (ele.regionID != null)
                        {
                            m_stageModule.nowRegion = ele.regionID;
                            break;
                        }
                    }
                }
            }

            // Without a matching default area, the region falls back to the last played section's
            // region.
            if (m_stageModule.nowRegion == null)
            {
                m_stageModule.nowRegion = m_stageModule.lastSection.areaID.regionID;
            }

            m_stageModule.stageDifficulty = (eStageDifficulty)m_stageModule.nowRegion.difficultyType;
            m_stageModule.nowStageDifficulty = m_stageModule.stageDifficulty;
            SetDifficulty();

            List<StageRegionData> _regionList = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);

            // The region's position in the list for its difficulty decides which toggle and
            // highlight turn on.
            for (int i = 0; i < _regionList.Count; ++i)
            {
                if (_regionList[i].regionID == m_stageModule.nowRegion.regionID)
                {
                    mEleAreaBtn[i].GetComponent<Toggle>().isOn = true;

                    SetAreBtnStatus(i);
                }
            }

            SyncAreaByDifficulty(m_stageModule.nowRegion.regionID);

        };

        // The MapPathMoveManager is added to the new holder before the deferred setup, which
        // reaches SetAreaContent and reads that component.
        Singleton<UIPrefabCreatorModule>.Ins.CreateRTCamera("RTCamera_Stage", (iGO) =>
        {
            m_AreaList = iGO;
            m_AreaList.AddComponent<MapPathMoveManager>();

            if (m_stageModule.IsGetLastSection == true)
            {
                _ActionCode.Invoke();
            }
            else
            {
                m_stageModule.SyncGetLastSection(_ActionCode);
            }
        });

        CreateHomeButton_AndAutoAddParent().GetComponent<BtnClickEvent>().InputID = "10_15";


        ExtendFunction.SetText(GetGO(mFunctionBtn[(int)eAreaBtn.Bottom_Easy].transform, "Text"), eGameText.UIPhrase.Stage.easy);
        ExtendFunction.SetText(GetGO(mFunctionBtn[(int)eAreaBtn.Bottom_Normal].transform, "Text"), eGameText.UIPhrase.Stage.normal);
        ExtendFunction.SetText(GetGO(mFunctionBtn[(int)eAreaBtn.Bottom_Hard].transform, "Text"), eGameText.UIPhrase.Stage.hard);
        ExtendFunction.SetText(GetGO(mFunctionBtn[(int)eAreaBtn.Botton_NewsSection].transform, "Text"), eGameText.UIPhrase.Stage.newSection);
        ExtendFunction.SetText(GetGO(mFunctionBtn[(int)eAreaBtn.Tip_Btn].transform, "Text"), eGameText.UIPhrase.Stage.tip_guide);
    }

    /// <summary>
    /// Shows loading and syncs the region's areas, then its sections. Only then does it draw the
    /// maps, red dots, scroll list and music. Loading is turned off later, in SetAreaContent's
    /// map-loaded callback. iGoToNew makes the view jump to the last open area.
    /// </summary>
    private void SyncAreaByDifficulty(int iRegionID, bool iGoToNew = true)
    {
        IsNeedUpdate = false;

        Singleton<LoadingViewModule>.Ins.Loading(true);

        Action _callBack = () =>
        {
            m_stageModule.SyncAllStageSectionByArea(iRegionID, () =>
            {
                SetAreaContent(iGoToNew);
                CheckAreaBtnRedDot();

                // 1 scrolls the region button list to the top.
                eleScrollRect.verticalNormalizedPosition = 1f;

                string AreaMusicName = string.Empty;
                // Seven region IDs each pick their own battle track; any other ID falls back to
                // A-Fight1.
                switch (iRegionID)
                {
                    case 100000001:
                        AreaMusicName = "A-Fight1";
                        break;
                    case 100000002:
                        AreaMusicName = "B-Fight1";
                        break;
                    case 100000003:
                        AreaMusicName = "C-Fight1";
                        break;
                    case 100000004:
                        AreaMusicName = "D-Fight1";
                        break;
                    case 100000005:
                        AreaMusicName = "E-Fight1";
                        break;
                    case 100000006:
                        AreaMusicName = "F-Fight1";
                        break;
                    case 100000007:
                        AreaMusicName = "G-Fight1";
                        break;
                    default:
                        AreaMusicName = "A-Fight1";
                        break;
                }

                lastPVE_MapPlayBGM = AreaMusicName;

                Singleton<SoundModule>.Ins.PlayBGM(lastPVE_MapPlayBGM);
            });

        };

        m_stageModule.SyncAreaByDifficulty(m_stageModule.nowStageDifficulty, iRegionID, _callBack);
    }

    /// <summary>
    /// Binds the function buttons by index, forces Normal difficulty, and limits the region
    /// buttons. The region of the last entry in the section settings marks the cutoff: if it is
    /// third in the Normal list, regions 0..2 get handlers and the parents of buttons 3..6 are
    /// hidden. If it is not in the list, the count equals the list length.
    /// </summary>
    private void InitBtn()
    {
        for (int i = 0; i < mFunctionBtn.Length; ++i)
        {
            mFunctionBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, FunctionBtnClick , "-1");
        }

        m_stageModule.nowStageDifficulty = eStageDifficulty.Normal;
        List<StageSectionData> _stageSectionDatas = Singleton<SettingsModule>.Ins.GetSettingsData<StageSectionData>();

        StageRegionData _FirstLockArea = _stageSectionDatas[_stageSectionDatas.Count - 1].GetAreaSetting();

        var _areaLists = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);
        int _count = 0;
        foreach (var data in _areaLists)
        {
            _count++;
            if (data == _FirstLockArea)
            {
                break;
            }
        }

        for (int i = 0; i < mEleAreaBtn.Length; ++i)
        {

            if (i < _count)
            {
                mEleAreaBtn[i].AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj<int>(i, AreaBtnClick, "-1");
            }
            else
            {
                mEleAreaBtn[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Dispatches a function button by its eAreaBtn index.
    /// </summary>
    private void FunctionBtnClick(bool iStatus, int iNum)
    {
        if (Singleton<StageModule>.Ins.IsShowOpenAreaAnima)
        {
            return;
        }
        switch ((eAreaBtn)iNum)
        {
            case eAreaBtn.Bottom_Easy:
            case eAreaBtn.Bottom_Normal:
            case eAreaBtn.Bottom_Hard:

                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                Singleton<LoadingViewModule>.Ins.Loading(true);
                // Difficulty steps 1→2→3 and wraps, so 3 becomes 4 and then 1.
                int _iSelect = (int)m_stageModule.nowStageDifficulty + 1;
                if (_iSelect > 3)
                {
                    _iSelect = 1;
                }
                m_stageModule.nowStageDifficulty = (eStageDifficulty)_iSelect;
                SetDifficulty();

                // Keeps the toggled region's position and loads the region at that position in the
                // new difficulty's list; if no toggle is on, position 0 is used.
                int _iCheckNum = 0;
                for (int i = 0; i < mEleAreaBtn.Length; ++i)
                {
                    if(mEleAreaBtn[i].GetComponent<Toggle>().isOn == true)
                    {
                        _iCheckNum = i;
                        break;
                    }
                }

                var _RegionDatas = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);
                SyncAreaByDifficulty(_RegionDatas[_iCheckNum].regionID);
                break;
            case eAreaBtn.PreArea_btn:
                Singleton<SoundModule>.Ins.PlaySE("08_ChapterSwitch", string.Empty);
                mMapPathMoveManager.ClickLeftBtnEvent();
                break;
            case eAreaBtn.NextArea_btn:
                Singleton<SoundModule>.Ins.PlaySE("08_ChapterSwitch", string.Empty);
                mMapPathMoveManager.OnClickRightBtnEvent();
                break;
            // Jumps to the last played section's region at its difficulty. Does nothing when there
            // is no last section.
            case eAreaBtn.Botton_NewsSection:
                if (m_stageModule.lastSection == null)
                {
                    return;
                }

                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

                StageRegionData _lastDatas = m_stageModule.lastSection.areaID.regionID;

                m_stageModule.nowStageDifficulty = (eStageDifficulty)_lastDatas.difficultyType;
                SetDifficulty();
                SyncAreaByDifficulty(_lastDatas.regionID);

                // The toggle that turns on is the one matching m_stageModule.nowRegion as it
                // stands when this loop runs.
                List<StageRegionData> _regionList = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);

                for (int i = 0; i < _regionList.Count; ++i)
                {
                    if (_regionList[i].regionID == m_stageModule.nowRegion.regionID)
                    {
                        mEleAreaBtn[i].GetComponent<Toggle>().isOn = true;

                        SetAreBtnStatus(i);
                    }
                }
                break;
            // Opens nowArea's web page; SetAreaChestBar only shows this button when the URL is not
            // "-1".
            case eAreaBtn.Tip_Btn:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Singleton<GlobalMainUIModule>.Ins.CallMainUI_WebBoard(m_stageModule.nowArea.url, (iWebPlacard) =>
                {

                });
                break;
            case eAreaBtn.Button_StageRule:
                Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);
                Singleton<LoadingViewModule>.Ins.Loading(true);
                Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Global_MainUI_Rule>("Global_MainUI_Rule", (iUIView) =>
                {
                    iUIView.ShowRuleView(Singleton<SettingsModule>.Ins.GetGameText(eGameText.UIPhrase.PvPUI.rule_introduction), Singleton<SettingsModule>.Ins.GetGameText(eGameText.GuideSentence.rule_stage));
                    Singleton<LoadingViewModule>.Ins.Loading(false);
                });
                break;
        }
    }

    /// <summary>
    /// iNum is the button's position in the current difficulty's region list. The highlight moves
    /// immediately, while the content follows the sync.
    /// </summary>
    private void AreaBtnClick(bool iStatus, int iNum)
    {
        if (Singleton<StageModule>.Ins.IsShowOpenAreaAnima)
        {
            return;
        }
        Debug.Log("Area : " + iNum);
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        Singleton<LoadingViewModule>.Ins.Loading(true);

        List<StageRegionData> _RegionDatas = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);
            
        SyncAreaByDifficulty(_RegionDatas[iNum].regionID);
        SetAreBtnStatus(iNum);
    }

    /// <summary>
    /// For each region button, the lock sprite hides when the region's ID is at or below the last
    /// played section's region ID, or shows for all buttons without a last section. The red tip is
    /// computed from synced areas only, and the result is saved in UIPreferecneModule. Regions with
    /// no synced area show the saved value instead.
    /// </summary>
    private void CheckAreaBtnRedDot()
    {
        List<StageRegionData> _RegionDatas = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);

        List<int> showRegionIDList = new List<int>();
        if(m_stageModule.lastSection != null)
        {
            int currentRegionID = m_stageModule.lastSection.areaID.regionID.regionID;

            List<StageRegionData> allRegionList = Singleton<StageModule>.Ins.GetAllRegionList();
            if(allRegionList != null)
            {
                foreach(var regionData in allRegionList)
                {
                    if(regionData != null && regionData.regionID <= currentRegionID)
                    {
                        showRegionIDList.Add(regionData.regionID);
                    }
                }
            }
        }

        for (int i = 0; i < _RegionDatas.Count; ++i)
        {
            if(i >= mEleAreaBtn.Length)
            {
                break;
            }

            var targetBtn = mEleAreaBtn[i];

            // 區域鎖定顯示
            var lockSpriteGO = GetGO(targetBtn.transform, "LockSprite");
            if(lockSpriteGO != null)
            {
                lockSpriteGO.SetActive(!showRegionIDList.Contains(_RegionDatas[i].regionID));
            }

            // RedTip 顯示
            var newTabSpriteGO = GetGO(targetBtn.transform, "NewTip");
            bool showRedTip = false;
            bool isSyncAreaList = false;
            List<StageAreaData> _AreaDatas = Singleton<StageModule>.Ins.GetAreaListByRegionID(_RegionDatas[i].regionID);
            for(int j=0; j<_AreaDatas.Count; j++)
            {
                // 若沒有Sync任何關卡則不顯示
                if(_AreaDatas[j].isSync == false)
                {
                    continue;
                }

                // 已Sync過代表有探索過
                isSyncAreaList = true;

                // Only NewOpen and Finish areas can raise the tip. One claimable star chest or
                // section chest is enough; for example, a second synced area with a CanReceive
                // star reward sets it and stops the search.
                if (_AreaDatas[j].areaState != (int)StageModule.eAreaStateType.NewOpen &&
                    _AreaDatas[j].areaState != (int)StageModule.eAreaStateType.Finish)
                {
                    continue;
                }

                // 星星宝箱獎勵判斷
                for (int k = 0; k < _AreaDatas[j].receiveStarReward.Count; k++)
                {
                    if (_AreaDatas[j].receiveStarReward[k] == (int)StageModule.eMapRewardType.CanReceive)
                    {
                        showRedTip = true;
                        break;
                    }
                }
                if(showRedTip == true)
                {
                    break;
                }

                // 關卡寶箱判斷
                List<StageSectionData> sectionListByAreaID = Singleton<StageModule>.Ins.GetSectionListByAreaID(_AreaDatas[j].areaID);
                for(int k=0; k<sectionListByAreaID.Count; k++)
                {
                    if (sectionListByAreaID[k].mapBonusState == (int)StageModule.eMapRewardType.CanReceive)
                    {
                        showRedTip = true;
                        break;
                    }
                }
                if(showRedTip == true)
                {
                    break;
                }
            }

            if(isSyncAreaList == true)
            {
                Singleton<UIPreferecneModule>.Ins.SetRegionRedDot(_RegionDatas[i].regionID.ToString(), showRedTip);
            }
            else
            {
                showRedTip = Singleton<UIPreferecneModule>.Ins.GetRegionRedDot(_RegionDatas[i].regionID.ToString());
            }

            if (newTabSpriteGO != null)
            {
                newTabSpriteGO.SetActive(showRedTip);
            }
        }
    }

    /// <summary>
    /// Shows BtnSelect only on button iNum; -1 clears all highlights.
    /// </summary>
    private void SetAreBtnStatus(int iNum)
    {
        for (int i = 0; i < mEleAreaBtn.Length; ++i)
        {
            if (mEleAreaBtn[i] != null)
            {
                GameObject _activeGo = GetGO(mEleAreaBtn[i].transform, "BtnSelect");
                _activeGo.SetActive(i == iNum);
            }
        }
    }

    /// <summary>
    /// Collects each area's map asset and lock flag, picks the area index to show and has
    /// MapPathMoveManager load the maps. The callback then draws the chest bar and slots, or plays
    /// the new-area sequence, and ends the initial loading.
    /// </summary>
    private void SetAreaContent(bool iGoToNew)
    {
        List<string> _assetNameList = new List<string>();
        List<bool> _isLock = new List<bool>();
        int _areaIndex = 0;

        List<StageAreaData> _area = m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID);

        // 拿取整個地圖區塊設定
        for (int i = 0; i < _area.Count; ++i)
        {
            _assetNameList.Add(_area[i].mapAssetID);

            // With the art tool flag every map loads unlocked; otherwise a negative areaState
            // locks it.
            if (TeldatiaDefineStatic.StageArtTool == true)
            {
                _isLock.Add(false);
            }
            else
                _isLock.Add(_area[i].areaState < 0);

            // Starts at nowArea's index, or 0 if nowArea is not in this region.
            _areaIndex = _area[i].areaID == m_stageModule.nowArea.areaID ? i : _areaIndex;
        }

        // The default area is searched in the open-area list, and its position there is used as
        // the map index.
        if (mDefAreaID > 0)
        {
            List<StageAreaData> _OpenAreaDatas = Singleton<StageModule>.Ins.GetOpenAreaListByRegionID(m_stageModule.nowRegion.regionID);

            for (int i = 0; i < _OpenAreaDatas.Count; ++i)
            {
                if (_OpenAreaDatas[i].areaID == mDefAreaID)
                {
                    _areaIndex = i;
                    break;
                }
            }

            mDefAreaID = -1;
        }
        else
        {
            // With iGoToNew the view jumps to the last open area. For example, 4 open areas give
            // index 3, and 0 open areas give -1, which the Max below turns into 0.
            if (iGoToNew)
            {
                _areaIndex = Singleton<StageModule>.Ins.GetOpenAreaListByRegionID(m_stageModule.nowRegion.regionID).Count - 1;
            }
        }

        _areaIndex = Mathf.Max(0, _areaIndex);

        // Runs once the maps are loaded. It reinstates the map-change callback, then either
        // refreshes the chosen area or starts the unlock sequence. The open-area tip is reset
        // either way.
        Action<GameObject> _callbackAc = delegate (GameObject _GO)
        {
            mMapPathMoveManager.SetMapIndexCallBack(SetAreaChangEvent);
            if (m_stageModule.IsOpenNewArea)
            {
                m_stageModule.IsShowOpenAreaAnima = true;

                List<StageRegionData> _RegionDatas = m_stageModule.GetRegionListByDifficulty(m_stageModule.nowStageDifficulty);
                for (int i = 0; i < _RegionDatas.Count; ++i)
                {
                    if (_RegionDatas[i].regionID == m_stageModule.nowRegion.regionID)
                    {
                        mEleAreaBtn[i].GetComponent<Toggle>().isOn = true;
                        SetAreBtnStatus(i);
                    }
                }
                // For a newly opened area, the previous area is shown first. For example, index 3
                // shows area 2, plays the clear effect and then moves right to 3. At index 0 it
                // goes straight to the unlock.
                int CheckArea = _areaIndex > 0 ? _areaIndex - 1 : _areaIndex;
                SetAreaChestBar(CheckArea);
                SetAreaSectionDisplay(CheckArea);

                if (CheckArea == _areaIndex)
                {
                    TeldatiaThread.Start(DelayPlayUnLock(null, _areaIndex));
                }
                else
                {
                    TeldatiaThread.Start(DelayPlayClear(_areaIndex));
                }
            }
            else
            {
                SetAreaChestBar(_areaIndex);
                SetAreaSectionDisplay(_areaIndex);

                CheckNeedOpenNextSection();
            }
            m_stageModule.ResetOpenNewAreaTip();

            if (m_isInitEnd)
            {
                Singleton<LoadingViewModule>.Ins.Loading(false);
            }
            else
            {
                m_isInitEnd = true;
                UIInitEnd();
                Animator _AreaPageAnimator = GetGO("Level_return").GetComponent<Animator>();
                if (_AreaPageAnimator != null)
                {
                    _AreaPageAnimator.Play("Level_return_PagePeel-In_OB2", 0, 0f);
                }
            }
        };

        // The map-change callback is cleared during loading so index changes made while loading do
        // not redraw with half-loaded data.
        mMapPathMoveManager = m_AreaList.GetComponent<MapPathMoveManager>();
        mMapPathMoveManager.SetMapIndexCallBack(null);
        // For a new area, loading starts one map earlier, matching the area shown before the
        // unlock moves right.
        if (m_stageModule.IsOpenNewArea)
        {
            Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

            int _minAreaIndex = _areaIndex - 1;
            mMapPathMoveManager.LoadSixMapAndLoadBG(_minAreaIndex < 0 ? 0 : _minAreaIndex, m_stageModule.nowRegion.bgAssetID, _assetNameList, _isLock, _callbackAc);
        }
        else
            mMapPathMoveManager.LoadSixMapAndLoadBG(_areaIndex, m_stageModule.nowRegion.bgAssetID, _assetNameList, _isLock, _callbackAc);

        mMapPathMoveManager.SetMapClick_IndexCallBack(null);

        SetEnableDrage(true);
    }

    /// <summary>
    /// Shows the clear effect. If the prefab fails to load, the alpha loading is turned off; either
    /// way the unlock runs with whatever object came back.
    /// </summary>
    private IEnumerator DelayPlayClear(int iIndex)
    {
        Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

        Singleton<UIPrefabCreatorModule>.Ins.CreateSimplePrefab("Level_Clear", (GameObject iGo) =>
        {
            if (iGo != null)
            {
                Singleton<SoundModule>.Ins.PlaySE("06_VanessaUpgrade", string.Empty);
                iGo.SetActive(true);
            }
            else
            {
                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            }
            TeldatiaThread.Start(DelayPlayUnLock(iGo, iIndex));
        }, false);
        yield return null;
    }

    /// <summary>
    /// Holds a loading count for the whole sequence. After 2 seconds it removes the clear effect
    /// and moves right to the new area (except for index 0), then plays the map's Level_unlock
    /// animation for its first clip's length plus 1 second. Finally it runs any pending automatic
    /// open and re-enables clicks.
    /// </summary>
    private IEnumerator DelayPlayUnLock(GameObject iGo, int iIndex)
    {
        Singleton<LoadingViewModule>.Ins.LoadingCount_Add();
        yield return new WaitForSeconds(2);

        if (iGo != null)
        {
            Destroy(iGo);
        }

        if (iIndex != 0)
        {
            mMapPathMoveManager.OnClickRightBtnEvent();
            SetAreaChestBar(iIndex);
            SetAreaSectionDisplay(iIndex);
        }

        GameObject _targetMap = mMapPathMoveManager.AreaMapGo[iIndex];
        Animator _lockAnima = GetGO(_targetMap.transform, "Level_unlock").GetComponent<Animator>();
        // The animator's parent is shown and hidden around the animation.
        GameObject _lockGo = _lockAnima.gameObject.transform.parent.gameObject;

        if (_lockGo != null)
        {
            _lockGo.SetActive(true);
        }

        Singleton<SoundModule>.Ins.PlaySE("13_EquipBreakDown", string.Empty);
        _lockAnima.Play("Level_unlock");
        yield return null;

        var _AC = _lockAnima.runtimeAnimatorController;
        
        yield return new WaitForSeconds(_AC.animationClips[0].length);

        yield return null;
        yield return new WaitForSeconds(1f);

        if (_lockGo != null)
        {
            _lockGo.SetActive(false);
        }

        CheckNeedOpenNextSection();
        m_stageModule.IsShowOpenAreaAnima = false;

        Singleton<LoadingViewModule>.Ins.LoadingCount_Sub();
    }

    /// <summary>
    /// Map-change callback from MapPathMoveManager; it redraws the bar and slots for the new index
    /// once setup has finished.
    /// </summary>
    private void SetAreaChangEvent(int iIndex)
    {
        if (!m_isInitEnd)
        {
            return;
        }
        SetAreaChestBar(iIndex);
        SetAreaSectionDisplay(iIndex);
    }

    /// <summary>
    /// Converts a map index, which is also an index into the current region's area list, into
    /// nowArea and draws its slots.
    /// </summary>
    private void SetAreaSectionDisplay(int iAreaIndex)
    {
        List<StageAreaData> _areas = m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID);
        StageAreaData _area = _areas[iAreaIndex];
        m_stageModule.nowArea = _area;

        SetAreaSectionDisplay(_area);
    }

    /// <summary>
    /// Draws the area's slots; tapping a section disables map dragging. Then it scrolls to the last
    /// played section: with 9 sections and that section at index 2, the position is (9-2)/9 ≈ 0.78,
    /// and index 0 gives 1, the top.
    /// </summary>
    private void SetAreaSectionDisplay(StageAreaData iAreaData)
    {
        m_stageModule.nowArea = iAreaData;

        int _lastSectionID = m_stageModule.lastSection != null ? m_stageModule.lastSection.sectionID : -1;
        mSectionLevel.SetUI_SectionStatus(iAreaData, m_stageModule.NeedShowNewID, _lastSectionID, () =>
        {
            SetEnableDrage(false);
        });

        List<StageSectionData> _secions = Singleton<StageModule>.Ins.GetSectionListByAreaID(iAreaData.areaID);
        
        if(_secions == null || _secions.Count <= 0)
        {
            return;
        }

        int _index = _secions.FindIndex(x => x.sectionID == _lastSectionID);
        float _count = (float)_secions.Count;

        if (_count > 0 && _index >= 0)
        {
            sectionScrollRect.verticalNormalizedPosition = (_count - _index) / _count;
        }
    }

    /// <summary>
    /// Sets nowArea from the map index, shows prev only after index 0 and next before the last
    /// index (for example, with 5 areas, index 4 hides next), then draws the chest bar.
    /// </summary>
    private void SetAreaChestBar(int iIndex)
    {
        List<StageAreaData> _areas = m_stageModule.GetAreaListByRegionID(m_stageModule.nowRegion.regionID);

        StageAreaData _area = _areas[iIndex];
        m_stageModule.nowArea = _area;

        mFunctionBtn[(int)eAreaBtn.PreArea_btn].SetActive(iIndex > 0);
        mFunctionBtn[(int)eAreaBtn.NextArea_btn].SetActive(iIndex < (Singleton<StageModule>.Ins.GetAreaListByRegionID(m_stageModule.nowRegion.regionID)).Count - 1);

        mProgressBar.SetChestStatus(_area);

        // The newest-section button hides while viewing the last played section's area if that
        // area is not locked. If that area is locked, it hides on the area whose ID is one lower
        // and shows elsewhere. It always hides when there is no last section.
        if (m_stageModule.lastSection != null)
        {
            if (_area.areaID == m_stageModule.lastSection.areaID.areaID && m_stageModule.lastSection.areaID.areaState != -1)
            {
                mFunctionBtn[(int)eAreaBtn.Botton_NewsSection].SetActive(false);
            }
            else
            {
                // 新區域尚未開啟
                if (m_stageModule.lastSection.areaID.areaState == -1)
                {
                    
                    if(_area.areaID == m_stageModule.lastSection.areaID.areaID - 1)
                    {
                        mFunctionBtn[(int)eAreaBtn.Botton_NewsSection].SetActive(false);
                    }
                    else
                    {
                        mFunctionBtn[(int)eAreaBtn.Botton_NewsSection].SetActive(true);
                    }
                }
                else
                {
                    mFunctionBtn[(int)eAreaBtn.Botton_NewsSection].SetActive(true);
                }
            }
        }
        else
        {
            mFunctionBtn[(int)eAreaBtn.Botton_NewsSection].SetActive(false);
        }

        mFunctionBtn[(int)eAreaBtn.Tip_Btn].SetActive(_area.url != "-1");
    }

    /// <summary>
    /// While the teaching flow is active, dragging stays off whatever is passed.
    /// </summary>
    public void SetEnableDrage(bool iBool)
    {
        if (Singleton<TeachingModule>.Ins.GetTeachingStatus() == true)
        {
            m_AreaList.GetComponent<MapPathMoveManager>().enableDrage = false;
        }
        else
        {
            m_AreaList.GetComponent<MapPathMoveManager>().enableDrage = iBool;
        }
    }

    /// <summary>
    /// All three difficulty buttons are hidden whichever difficulty is set.
    /// </summary>
    private void SetDifficulty()
    {
        mFunctionBtn[(int)eAreaBtn.Bottom_Easy].SetActive(false);
        mFunctionBtn[(int)eAreaBtn.Bottom_Normal].SetActive(false);
        mFunctionBtn[(int)eAreaBtn.Bottom_Hard].SetActive(false);
    }

    /// <summary>
    /// Redraws the chest bar and only nowSection's star row. If nowSection is not in nowArea's
    /// list, slot 0 is used.
    /// </summary>
    private void CheckNeedRefreshNowSectionStar()
    {
        mProgressBar.SetChestStatus(Singleton<StageModule>.Ins.nowArea);

        List<StageSectionData> _secions = Singleton<StageModule>.Ins.GetSectionListByAreaID(Singleton<StageModule>.Ins.nowArea.areaID);
        int _index = 0;
        for (int i = 0; i < _secions.Count; ++i)
        {
            if (_secions [i].sectionID == Singleton<StageModule>.Ins.nowSection.sectionID)
            {
                _index = i;
                break;
            }
        }

        mSectionLevel.SetStarStatus(_index, _secions [_index].starCount);
    }

    /// <summary>
    /// When the static flag is set, map dragging is turned off and a section opens: the last
    /// section if it is the current one, otherwise the current section's next section, or the
    /// current section when there is no next. The flag is cleared in every case, so this runs at
    /// most once per request.
    /// </summary>
    public void CheckNeedOpenNextSection()
    {
        if (IsNeedAutoOpenSection)
        {
            SetEnableDrage(false);
            if (m_stageModule.nowSection.sectionID == m_stageModule.lastSection.sectionID)
            {
                m_stageModule.OpenSectionReadyUI(m_stageModule.lastSection);
            }
            else
            {
                StageSectionData data = null;
                if (m_stageModule.nowSection.next != null)
                {
                    data = m_stageModule.GetSectionBySectionID(m_stageModule.nowSection.next.sectionID);
                }

                if (data == null)
                {
                    m_stageModule.OpenSectionReadyUI(m_stageModule.nowSection);
                }
                else
                {
                    m_stageModule.OpenSectionReadyUI(data);
                }
            }
        }
        IsNeedAutoOpenSection = false;
    }
    #endregion private method.
}

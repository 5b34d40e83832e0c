/*
 * Fetches the player's draw machines from the server, sends draw requests and turns their replies
 * into reward objects, and keeps the home-page draw red dot in step with free draws.
 * RequestDrawMachineData must run first because it creates both lists that the other methods read.
 * RequestDrawReward stores the chosen expense and sends the draw packet. A successful reply
 * refreshes every machine, builds the reward and then applies the new machine state through
 * SetAndTranslateDataFromServer, which also updates the free-draw countdowns. Update pops a
 * countdown once its time has passed and shows the red dot.
 */
using com.teldatia.game.protobuf;
using ExcelEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DrawCardModule : DataModuleBase
{
    /// <summary>
    /// Last draw request. The response handler, the negative-ID branch of GetDrawMachine and the
    /// IsCurrent/IsShow queries read it, and GetDrawMachine may rewrite its DrawMachineId when it
    /// swaps to a machine in the same group.
    /// </summary>
    private DrawExpense m_currentDrawExpense;

    /// <summary>
    /// Kept sorted ascending by over time, so index 0 is the earliest deadline. It holds only
    /// machines that still have free draws left while their cooldown is running.
    /// </summary>
    private List<Draw_CountdownRedDot> m_sortList_RedDotTime;
    /// <summary>
    /// Null until RequestDrawMachineData runs. It holds only machines with settings that are inside
    /// their activity time, and a teaching machine may be placed first.
    /// </summary>
    private List<DrawMachine> m_list_DrawMachine;

    public DrawCardModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    private void Closeloading()
    {
        Singleton<LoadingViewModule>.Ins.Loading(false, false);
    }

    #region 協助抽卡紅點計時
    private void Start()
    {
    }

    /// <summary>
    /// Only the head is checked; because the list is sorted, it is the countdown that will expire
    /// first. The null test covers calls made before RequestDrawMachineData has built the list.
    /// </summary>
    private bool IsExistCountdownTime()
    {
        return m_sortList_RedDotTime != null &&
            m_sortList_RedDotTime.Count > 0 &&
            m_sortList_RedDotTime[0].IsExistTime() &&
            m_sortList_RedDotTime[0].IsTimeLessThanServerTime();
    }

    /// <summary>
    /// Expects a non-empty list. Update calls it only after IsExistCountdownTime has confirmed
    /// that.
    /// </summary>
    private void RemoveTime_CountdownRedDot()
    {
        m_sortList_RedDotTime.RemoveAt(0);
        HomePageDrawIcon_ShowRedDot();
    }

    /// <summary>
    /// At most one entry is removed per call. If two deadlines pass together, the second is removed
    /// on the next call.
    /// </summary>
    private void Update()
    {
        if (IsExistCountdownTime())
        {
            RemoveTime_CountdownRedDot();
        }
    }
    #endregion

    /// <summary>
    /// Pairs a machine ID with that machine's next free-draw time. CompareTo orders entries by
    /// m_overTime, so List.Sort puts the earliest deadline first.
    /// </summary>
    private class Draw_CountdownRedDot : CountdownRedDot, IComparable<Draw_CountdownRedDot>
    {
        private int m_machineID;

        public Draw_CountdownRedDot(DrawMachine iDrawMachine) : base(iDrawMachine.GetNextFreeDrawTime())
        {
            m_machineID = iDrawMachine.MachineID;
        }

        int IComparable<Draw_CountdownRedDot>.CompareTo(Draw_CountdownRedDot other)
        {
            return m_overTime.CompareTo(other.m_overTime);
        }

        public int MachineID { get { return m_machineID; } }

        /// <summary>
        /// Only the over time changes; the entry keeps its current place in the list.
        /// </summary>
        public void OnSetNextFreeDrawTime(DrawMachine iDrawMachine)
        {
            OnSetOverTime(iDrawMachine.GetNextFreeDrawTime());
        }
    }

    private void HomePageDrawIcon_ShowRedDot()
    {
        Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.DrawCard);
    }

    private void HomePageDrawIcon_CloseRedDot()
    {
        Singleton<RedDotModule>.Ins.RemoveHomePageRedDot(eSystemIDData.DrawCard);
    }

    private string GetGameText(object ieGameEnum)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(ieGameEnum);
    }

    /// <summary>
    /// The DialogSentence overload is picked for those enum values; any other text enum goes
    /// through the object overload.
    /// </summary>
    private string GetGameText(eGameText.DialogSentence ieDialogSentence)
    {
        return Singleton<SettingsModule>.Ins.GetGameText(ieDialogSentence);
    }
    //---外部呼叫-----------------------------------------------
    public void RequestDrawReward(DrawExpense iDrawExpense, Action<GetObjClass> iSuccessResAction, Action iErrorResAction)
    {
        // Stored before the packet is sent so the response handler and GetDrawMachine can read the
        // request when the reply arrives.
        m_currentDrawExpense = iDrawExpense;
        SyncDrawPacket(iDrawExpense.DrawMachineId, m_currentDrawExpense.eDrawType, iSuccessResAction, iErrorResAction);
    }

    /// <summary>
    /// Sends a draw packet and branches on the reply's errorCode. Error dialogs receive
    /// iErrorResAction as their callback. Closeloading runs after the switch whichever case was
    /// taken.
    /// </summary>
    public void SyncDrawPacket(int iMachineID, eDrawPlane iType, Action<GetObjClass> iSuccessResAction, Action iErrorResAction)
    {
        DrawNewPacket _drawNewPacket = new DrawNewPacket()
        {
            drawMachineID = iMachineID,
            actionType = (int)iType
        };

        Singleton<NetWorkModule>.Ins.SendPacket(_drawNewPacket, delegate (RootPacket iRootPacket)
        {
            DrawNewRes _drawRes = iRootPacket.DrawNewRes;

            switch (_drawRes.errorCode)
            {
                case (int)eErrorCodeType.ActionType_Error:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        GetGameText(eGameText.DialogSentence.title_system),
                        GetGameText(eGameText.UIPhrase.DrawCardUI.actiontype_wrong_content), iErrorResAction);
                    break;
                case (int)eErrorCodeType.DrawType_Error:
                    Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(
                        GetGameText(eGameText.DialogSentence.title_system),
                        GetGameText(eGameText.UIPhrase.DrawCardUI.drawtype_wrong_content), iErrorResAction);
                    break;
                case (int)eErrorCodeType.MonsterSoulNotEnough:
                    // The cost item named in the message depends on the draw type: a single draw
                    // uses the once-draw cost and every other type uses the N-draw cost. If the
                    // machine or the cost item is null, no dialog is shown.
                    DrawMachine _drawMachine = GetDrawMachine(iMachineID);

                    if (_drawMachine != null)
                    {
                        if (iType == eDrawPlane.SingleDraw)
                        {
                            if (_drawMachine.GetCostItem_OnceDraw() != null)
                            {
                                string _str = string.Format(GetGameText(eGameText.DialogSentence.message_something_not_enought), _drawMachine.GetCostItem_OnceDraw().name);
                                // The same formatted string is used as both the dialog title and
                                // the body.
                                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(_str, _str, iErrorResAction);
                            }
                        }
                        else
                        {
                            if (_drawMachine.GetCostItem_N_Draw() != null)
                            {
                                string _str = string.Format(GetGameText(eGameText.DialogSentence.message_something_not_enought), _drawMachine.GetCostItem_N_Draw().name);
                                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog(_str, _str, iErrorResAction);
                            }
                        }
                    }
                    break;
                // The three success codes share one path; only DrawSuccess_RepeatToStarUp takes
                // the first branch below.
                case (int)eErrorCodeType.SUCCESS:
                case (int)eErrorCodeType.DrawSuccess_RepeatToStarUp:
                case (int)eErrorCodeType.DrawSuccess_RoleStarInLimit:
                    // Every machine's roll items are refreshed before the drawn machine is read.
                    foreach (DrawMachine tempMachine in m_list_DrawMachine)
                    {
                        tempMachine.OnUpdateDrawRollItem();
                    }

                    DrawMachine _currentDrawMachine = GetDrawMachine(iMachineID);
                    GetObjClass _drawObj = null;

                    // A repeat draw reuses the UnknowBox already held by m_currentDrawExpense
                    // instead of creating a new one, and it skips the RecommendModule
                    // notification.
                    if (_drawRes.errorCode == (int)eErrorCodeType.DrawSuccess_RepeatToStarUp)
                    {
                        //重複抽到角色轉換道具: 不會有角色功能,
                        _drawObj = RPSUtility.Logic.AddGetObjBeforeCostObj(_drawRes.getList, _drawRes.costList);

                        m_currentDrawExpense.UnknowBox.SetRoleToPromoteStar(_drawRes.repeatRoleID);

                        Singleton<TrackingModule>.Ins.JpTrackTeaching("10_mugen", 0);
                    }
                    else
                    {
                        // A loop machine merges getList into one object and ignores costList.
                        // Other machines combine the get and cost lists.
                        if (_currentDrawMachine.IsLoopDrawMachine)
                        {
                            _drawObj = RPSUtility.Convert.GetObjClassMany_to_One(_drawRes.getList);
                        }
                        else
                        {
                            _drawObj = RPSUtility.Logic.AddGetObjBeforeCostObj(_drawRes.getList, _drawRes.costList);
                        }

                        BonusSetting _bonusData = new BonusSetting();
                        // The bonus item depends on the draw type, so a single draw and a multi
                        // draw on the same machine can carry different bonuses.
                        _bonusData.ItemSetting = _currentDrawMachine.GetBonusItem(iType);


                        m_currentDrawExpense.UnknowBox = new UnknowBoxGetNewRole(
                            _drawObj, _drawRes.repeatRoleID, _bonusData);

                        if(_currentDrawMachine.IsLoopDrawMachine == false)
                        {
                            //週期性機台就不需要升星
                            m_currentDrawExpense.UnknowBox.SetRoleToPromoteStar(_drawRes.repeatRoleID);
                        }

                        Singleton<RecommendModule>.Ins.OnUseDrawMachine(iType, _currentDrawMachine, m_currentDrawExpense.UnknowBox.ToRole_Display());
                    }

                    // Server machine state is applied after the reward is built. It goes through
                    // GetDrawMachine, so a group substitute made earlier is the machine that gets
                    // updated.
                    SetAndTranslateDataFromServer(_drawRes.drawMachineDataClass);

                    if (iSuccessResAction != null)
                    {
                        iSuccessResAction.Invoke(_drawObj);
                    }
                    break;
                default:
                    // This reads DrawNewRes, like the cases above.
                    RPSUtility.Logic.UniversalErrorCode((eErrorCodeType)_drawRes.errorCode);
                    break;
            }

            Closeloading();
        }, false);
    }

    /// <summary>
    /// Null until RequestDrawMachineData has run.
    /// </summary>
    public List<DrawMachine> DrawMachineList { get { return m_list_DrawMachine; } }
    //前往召喚演亮面板
    public void RequestDrawMachineData(Action<List<DrawMachine>> iOverAction)
    {
        // Both lists are replaced before sending, so until the reply arrives, readers see empty
        // lists.
        m_sortList_RedDotTime = new List<Draw_CountdownRedDot>();
        m_list_DrawMachine = new List<DrawMachine>();

        GetDrawMachineDataNewPacket _drawMachinePacket = new GetDrawMachineDataNewPacket();

        Singleton<NetWorkModule>.Ins.SendPacket(_drawMachinePacket, delegate (RootPacket iRootRes)
        {
            GetDrawMachineDataNewRes _drawMachineRes = iRootRes.GetDrawMachineDataNewRes;

            bool _hasDrawMachine = false;

            foreach (DrawMachineNewDataClass tempMachineData in _drawMachineRes.drawMachineDataClass)
            {
                // Each server record is cast to a DrawMachine. Records without settings, or
                // outside their activity time, are dropped.
                DrawMachine tempDrawMachine = (DrawMachine)tempMachineData;

                if (tempDrawMachine.IsExistSetting() && tempDrawMachine.IsOnActivityTime())
                {
                    //在開啟時間內的卡池
                    tempDrawMachine.SetIsOpen(true);
                    tempDrawMachine.SetIsChange(false);

                    //將教學用的卡池放前面
                    if (Singleton<TeachingModule>.Ins.GetTeachingStatus() && tempDrawMachine.IsTeachingUse())
                    {
                        // Each teaching machine is inserted at index 0. If several qualify, the
                        // last one processed ends up first.
                        m_list_DrawMachine.Insert(0, tempDrawMachine);
                    }
                    else
                    {
                        m_list_DrawMachine.Add(tempDrawMachine);
                    }


                    // Once one machine reports a free or roll draw, the rest are no longer
                    // checked.
                    if (!_hasDrawMachine)
                    {
                        //至少有一台有免費體力
                        _hasDrawMachine = tempDrawMachine.IsCanFreeOrUseRollDraw();
                    }

                    if (tempDrawMachine.IsRemainFreeDrawCount() && !tempDrawMachine.IsOverFreeDrawCDTime())
                    {
                        //有免費抽卡 且 倒數時間沒結束
                        m_sortList_RedDotTime.Add(new Draw_CountdownRedDot(tempDrawMachine));
                    }
                }
            }
            // When any countdown exists, the list is only sorted and no red dot is shown here,
            // even if _hasDrawMachine is true. Update shows it later, when the head deadline
            // passes.
            if (m_sortList_RedDotTime.Count > 0)
            {
                //有倒數的時間
                m_sortList_RedDotTime.Sort();
            }
            else if (_hasDrawMachine)
            {
                //沒有任何倒數時間有體力
                HomePageDrawIcon_ShowRedDot();
            }

            iOverAction.Invoke(m_list_DrawMachine);

        }, false);
    }

    /// <summary>
    /// A negative ID means "the machine just drawn": every machine matching m_currentDrawExpense is
    /// closed, and the first match is returned. A non-negative ID is matched directly. If nothing
    /// matches, the settings row for that ID is read, and the first listed machine in the same
    /// group is reset with that row and returned.
    /// </summary>
    public DrawMachine GetDrawMachine(int iMachineId)
    {
        DrawMachine _searchMachine = null;

        if(iMachineId < 0)
        {
            for (int index = 0; index < m_list_DrawMachine.Count; index++)
            {
                if (m_list_DrawMachine[index] != null && m_list_DrawMachine[index].IsSameMachineID(m_currentDrawExpense.DrawMachineId))
                {
                    m_list_DrawMachine[index].SetIsOpen(false);
                }
            }

            //要查找剛剛抽的那一台
            _searchMachine = m_list_DrawMachine.Find(iMachine => { return iMachine.IsSameMachineID(m_currentDrawExpense.DrawMachineId); });
            return _searchMachine;
        }

        _searchMachine = m_list_DrawMachine.Find(iMachine => { return iMachine.IsSameMachineID(iMachineId); });

        if(_searchMachine == null)
        {
            // Only settings rows with a group allow a substitute. Without one, the method logs an
            // error and returns null.
            DrawMachineData _nothaveSettingMachine = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<DrawMachineData>(ExcelEnum.DrawMachineData.drawMachineID, iMachineId);

            if(_nothaveSettingMachine != null && _nothaveSettingMachine.drawMachineGroupID != null)
            {
                //此ID並沒有存在可以使用 就比對在同一群組的ID
                //找出此群組中的機台ID 替換為它 並強制使用 會更新資料送拍
                for(int index = 0; index < m_list_DrawMachine.Count; index++)
                {
                    if(m_list_DrawMachine[index] != null && m_list_DrawMachine[index].IsSameGroup(_nothaveSettingMachine.drawMachineGroupID.drawMachineGroupID))
                    {
                        m_list_DrawMachine[index].ResetMachineData(_nothaveSettingMachine);
                        m_list_DrawMachine[index].SetIsChange(true);

                        // MachineID is read after ResetMachineData, so the expense takes the ID
                        // the reset left on the machine.
                        m_currentDrawExpense.DrawMachineId = m_list_DrawMachine[index].MachineID;//重設實際ID
                        _searchMachine = m_list_DrawMachine[index];
                        break;
                    }
                }
            }
            else
            {
                Debug.LogError("該機台 並未出現在表單上 請檢察 : " + iMachineId);
            }

            return _searchMachine;
        }

        return _searchMachine;
    }

    public DrawMachine GetDrawMachineByNum(int iNum)
    {
        if (m_list_DrawMachine == null) { return null; }
        // Any index at or beyond Count returns null.
        if (iNum >= m_list_DrawMachine.Count) { return null; }

        return m_list_DrawMachine[iNum];
    }

    /// <summary>
    /// Returns the first machine in list order, so a teaching machine placed at the front wins
    /// within its group.
    /// </summary>
    public DrawMachine GetDrawMachineByGroup(int iGroupID)
    {
        if (m_list_DrawMachine == null) { return null; }

        for(int index = 0; index < m_list_DrawMachine.Count; index++)
        {
            if(m_list_DrawMachine[index] != null && m_list_DrawMachine[index].IsSameGroup(iGroupID))
            {
                return m_list_DrawMachine[index];
            }
        }

        Debug.LogError("找不到該群組的ID 請檢察 : " + iGroupID);
        return null;
    }

    /// <summary>
    /// An existing countdown entry is updated in place. A new entry is appended and the list
    /// re-sorted, so it lands in deadline order. For example, a new 30-second deadline added after
    /// a 60-second one moves to index 0.
    /// </summary>
    public DrawMachine SetAndTranslateDataFromServer(DrawMachineNewDataClass iDrawMachineDataClass)
    {
        DrawMachine _nowUseDrawMachine = GetDrawMachine(iDrawMachineDataClass.drawMachineID);

        _nowUseDrawMachine.SetDataFromServer(iDrawMachineDataClass);




        #region 更換抽獎台的免費紅點 (協助抽獎用)
        if (_nowUseDrawMachine.IsRemainFreeDrawCount() && !_nowUseDrawMachine.IsOverFreeDrawCDTime())
        {
            //還有次數 且 倒數未結束
            Draw_CountdownRedDot _searchRetDot = m_sortList_RedDotTime.Find(iDrawRetDot => { return iDrawRetDot.MachineID == _nowUseDrawMachine.MachineID; });

            if (_searchRetDot != null)
            {
                _searchRetDot.OnSetNextFreeDrawTime(_nowUseDrawMachine);
            }
            else
            {
                m_sortList_RedDotTime.Add(new Draw_CountdownRedDot(_nowUseDrawMachine));
                m_sortList_RedDotTime.Sort();
            }
        }
        #endregion
        return _nowUseDrawMachine;
    }

    /// <summary>
    /// Recomputes the red dot from all machines on every call, instead of relying on the countdown
    /// list.
    /// </summary>
    public void OnUpdateDrawRetDot()
    {
        if (IsRedDot())
        {
            HomePageDrawIcon_ShowRedDot();
        }
        else
        {
            HomePageDrawIcon_CloseRedDot();
        }
    }

    /// <summary>
    /// Returns at the first machine that can draw, so machines after it do not get
    /// OnUpdateDrawRollItem during that call.
    /// </summary>
    private bool IsRedDot()
    {
        foreach (DrawMachine tempMachine in m_list_DrawMachine)
        {
            tempMachine.OnUpdateDrawRollItem();

            if (tempMachine.IsCanFreeOrUseRollDraw())
            {
                return true;
            }
        }
        return false;
    }

    //----------------查找獎勵出現在哪些卡池上就列出卡池名稱----------------
    public List<string> GetDrawMachineName_ByRewardId(int iId)
    {
        List<string> _list_Returnb = new List<string>();

        List<DrawSingleData> _list_Data = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<DrawSingleData>>(ExcelEnum.DrawSingleData.objectID, iId, false);

        if (_list_Data != null)
        {
            List<int> _list_GetDrawID = new List<int>(_list_Data.Select(iDrawSetting => { return iDrawSetting.drawID; }));

            foreach (DrawMachine tempDrawMachine in m_list_DrawMachine)
            {
                foreach(int tempDrawID in _list_GetDrawID)
                {
                    if(tempDrawMachine.IsContainRewardPool(tempDrawID))
                    {
                        _list_Returnb.Add(tempDrawMachine.GetStr_MachineName());
                        break;
                    }
                }
            }
        }


        return _list_Returnb;
    }

    /// <summary>
    /// Returns true only when the stored draw was a single draw. The machine goes through
    /// GetDrawMachine, so it may be a group substitute.
    /// </summary>
    public bool IsCurrentHeroDrawByPlaneA(out DrawMachine iOut_DrawMachine)
    {
        //剛剛使用召喚劇情的的機台是否一單抽
        if(m_currentDrawExpense != null)
        {
            iOut_DrawMachine = GetDrawMachine(m_currentDrawExpense.DrawMachineId);
            return m_currentDrawExpense.eDrawType == eDrawPlane.SingleDraw;
        }
        else
        {
            iOut_DrawMachine = null;
            return false;
        }
    }

    public bool IsCurrentHeroDraw(out DrawMachine iOut_DrawMachine, out eDrawPlane iType)
    {
        // Set first because an out parameter must be assigned on the path with no stored expense.
        iType = eDrawPlane.SingleDraw;

        if (m_currentDrawExpense != null)
        {
            iOut_DrawMachine = GetDrawMachine(m_currentDrawExpense.DrawMachineId);
            iType = m_currentDrawExpense.eDrawType;
            return true;
        }
        else
        {
            iOut_DrawMachine = null;
            return false;
        }
    }

    /// <summary>
    /// The tip follows the stored draw type: the one-draw tip for a single draw, and the N-draw tip
    /// otherwise. Returns true only when the converted text is non-empty.
    /// </summary>
    public bool IsShowGachaTip(out DrawMachine iOut_DrawMachine, out string iOut_Tip)
    {
        iOut_Tip = string.Empty;
        if (m_currentDrawExpense != null)
        {
            iOut_DrawMachine = GetDrawMachine(m_currentDrawExpense.DrawMachineId);

            if (m_currentDrawExpense.eDrawType == eDrawPlane.SingleDraw)
            {
                iOut_Tip = Utility.GetTextByNewLineSymbol(iOut_DrawMachine.Str_OneDrawTip);

            }
            else
            {
                iOut_Tip = Utility.GetTextByNewLineSymbol(iOut_DrawMachine.Str_N_DrawTip);
            }

            return !string.IsNullOrEmpty(iOut_Tip);
        }
        else
        {
            iOut_DrawMachine = null;
            return false;
        }
    }
    /// <summary>
    /// Null and Max lie outside the 0 to 3 range of the real switch states.
    /// </summary>
    public enum eDrawCardSwitch
    {
        Null = -1,
        AllClose = 0,
        OpenPlanA = 1,
        OpenPlanB = 2,
        AllOpen = 3,
        Max = 4
    }
}

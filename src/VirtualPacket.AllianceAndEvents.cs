/*
 * Builds server-style replies on the client for alliance, alliance box and mine pit, astrolabe,
 * barbecue, ceremony and wheel requests. Each coroutine gets iObjs with the request source at
 * index 0 and the NetWorkModule at index 1. It builds a RootPacket through GetDefault_RootPacket,
 * whose request fields (DonatePacket, MemberEditPacket, CQReward and so on) it reads, and fills in
 * one response field. It then waits TeldatiaDefineStatic.delaySecNetWork seconds and passes the
 * packet to OnReceive_Virtual_RootPacket, as a network reply would arrive. Donation, barbecue cost
 * and ceremony reward entries report the player's resulting totals read from the singleton
 * modules, not deltas. The ceremony handlers share two sets on this instance, so claims last as
 * long as the component does.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using com.teldatia.game.protobuf;

public partial class VirtualPacket : MonoBehaviour
{
    #region 同盟玩法
    /// <summary>
    /// Looks up the donation settings row for the requested actionType and answers with the
    /// player's diamond, coin and feedback-item amounts. On success it adjusts those amounts and
    /// adds the alliance's new experience, level and donation count; on a shortfall it sends them
    /// unchanged.
    /// </summary>
    IEnumerator Get_DonateRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        DonateRes _donateRes = new DonateRes();
        _rootPacket.DonateRes = _donateRes;
        _donateRes.errorCode = 0;

        AllianceDonateData _donateData = Singleton<AllianceModule>.Ins.GetAllianceDonateDataBy(_rootPacket.DonatePacket.actionType);
        // The item list starts as a snapshot of current amounts and is only patched afterwards, so
        // an error reply still tells the client what the player holds.
        GetObjClass _getObj = new GetObjClass();
        _getObj.itemList.Add(new ItemClass()
        {
            itemID = 200000001,
            itemAmount = Singleton<PlayerModule>.Ins.diamond.amount,
            itemSid = Singleton<PlayerModule>.Ins.diamond.serialID,
        });
        _getObj.itemList.Add(new ItemClass()
        {
            itemID = 200000050,
            itemAmount = Singleton<PlayerModule>.Ins.coins.amount,
            itemSid = Singleton<PlayerModule>.Ins.coins.serialID,
        });
        Item _donate = Singleton<ItemModule>.Ins.GetItem(_donateData.feebackItemID1.itemID);
        _getObj.itemList.Add(new ItemClass()
        {
            itemID = _donate.itemID,
            itemAmount = _donate.amount,
            itemSid = _donate.serialID,
        });
        _donateRes.gotList.Add(_getObj);

        // The shortfall check uses the amount held of the row's cost item, whatever that item is,
        // not the diamond or coin entry.
        int _nowRequestResourceAmount = Singleton<ItemModule>.Ins.GetItem(_donateData.costItemID.itemID).amount;
        if (_donateData.costAmount > _nowRequestResourceAmount)
        {
            // Only the error code is set here; nowExp, nowLv and donateCount keep their defaults.
            _donateRes.errorCode = -2;
        }
        else
        {
            // For example, holding 500 of the cost item with a costAmount of 200 leaves 300, which
            // is written into the chosen currency entry.
            int _leftoverRequestResource = _nowRequestResourceAmount - _donateData.costAmount;
            if (_rootPacket.DonatePacket.actionType == 1)//少量捐贈 消耗金幣
            {
                _getObj.itemList.Find((ItemClass iItem) => { return iItem.itemID.Equals(200000050); }).itemAmount = _leftoverRequestResource;
            }
            else//大量捐贈 消耗鑽石
            {
                _getObj.itemList.Find((ItemClass iItem) => { return iItem.itemID.Equals(200000001); }).itemAmount = _leftoverRequestResource;
            }
            // The feedback item's snapshot amount gets feebackItemAmount1 added, so it becomes the
            // new total, not the gain; Find returns the first entry with that ID.
            _getObj.itemList.Find((ItemClass iItem) => { return iItem.itemID.Equals(_donate.itemID); }).itemAmount += _donateData.feebackItemAmount1;
            // The new experience is the alliance's current experience plus this donation's
            // creditAmount, and the level is looked up from that experience.
            _donateRes.nowExp = Singleton<AllianceNetWorkModule>.Ins.GetAllianceCurrentExp() + _donateData.creditAmount;
            _donateRes.nowLv = Singleton<AllianceModule>.Ins.GetAllianceLvBy(_donateRes.nowExp);
            // Counts this donation among those used: the allowed number minus the ones remaining,
            // plus one. With 5 allowed and 3 remaining, that gives 3.
            _donateRes.donateCount = (Singleton<AllianceModule>.Ins.Amount_ToDonate() - Singleton<AllianceNetWorkModule>.Ins.GetRemainCount_Donate()) + 1;
        }

        // All amounts above are read before the delay, so they reflect the state when the request
        // came in.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary>
    /// Acknowledges the settings change with error code 0 and no other data.
    /// </summary>
    IEnumerator Get_ApplySettingRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ApplySettingRes _applySettingRes = new ApplySettingRes();
        _rootPacket.ApplySettingRes = _applySettingRes;
        _applySettingRes.errorCode = 0;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary>
    /// Acknowledges the reject-all request with error code 0 and no other data.
    /// </summary>
    IEnumerator Get_AllRejectRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllRejectRes _allRejectRes = new AllRejectRes();
        _rootPacket.AllRejectRes = _allRejectRes;
        _allRejectRes.errorCode = 0;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary>
    /// Answers a position change by reporting the leader and the first deputy, chosen by the
    /// requested position value.
    /// </summary>
    IEnumerator Get_MemberEditRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        MemberEditRes _memberEditRes = new MemberEditRes();
        _rootPacket.MemberEditRes = _memberEditRes;
        _memberEditRes.errorCode = 0;
        // Position 2 makes the requested player the leader. Position 1 keeps the current leader
        // and makes the player secondLeader1. Any other value keeps the leader and sets
        // secondLeader1 to -1.
        if (_rootPacket.MemberEditPacket.position == 2)
        {
            _memberEditRes.leader = _rootPacket.MemberEditPacket.player_id;
        }
        else if (_rootPacket.MemberEditPacket.position == 1)
        {
            _memberEditRes.leader = Singleton<AllianceNetWorkModule>.Ins.GetAllianceLeaderID();
            _memberEditRes.secondLeader1 = _rootPacket.MemberEditPacket.player_id;
        }
        else//目前沒有第三名副團長
        {
            _memberEditRes.leader = Singleton<AllianceNetWorkModule>.Ins.GetAllianceLeaderID();
            _memberEditRes.secondLeader1 = -1;//少一個人做副團長
        }


        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #region RewardBox
    /// <summary>
    /// Answers with five boxes that share one box ID, take their sid from the loop index, and
    /// expire at slightly different random times.
    /// </summary>
    IEnumerator Get_AllianceBoxRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceBoxRes _res = new AllianceBoxRes();
        _rootPacket.AllianceBoxRes = _res;
        _res.boxTimes = 1;//0 沒有宝箱，只有箱子项里的 boxTimes 用來管field上的小綠點是否顯示
        // Room is reserved for ten entries, but the loop adds five.
        List<AllianceBoxClass> _list_RewardBox = new List<AllianceBoxClass>(10);
        for (int i = 0; i < 5; i++)
        {
            // Random.Range on ints excludes its upper bound, so each box ends 0 to 4 minutes and 0
            // to 58 seconds after the current server time.
            AllianceBoxClass _data = new AllianceBoxClass()
            {
                boxID = 695000001,
                boxSid = i,
                name = "送寶箱測試員" + i,
                endTime = (Singleton<TimeModule>.Ins.ServerTime + new TimeSpan(0, UnityEngine.Random.Range(0, 5), UnityEngine.Random.Range(0, 59))).DateTimeToServerLong(),
            };
            _list_RewardBox.Add(_data);
        }
        _res.boxList.AddRange(_list_RewardBox);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary> 領取同盟寶箱 </summary>
    IEnumerator Get_ReceiveBoxRes(object[] iObjs)
    {
        // Answers a box claim with a fixed 100 on the coin entry, not the player's coins plus 100
        // as the donation reply would give.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ReceiveBoxRes _res = new ReceiveBoxRes();
        _rootPacket.ReceiveBoxRes = _res;
        GetObjClass _getObj = new GetObjClass();
        _getObj.itemList.Add(new ItemClass()
        {
            itemID = 200000050,
            itemAmount = 100,
            itemSid = Singleton<PlayerModule>.Ins.coins.serialID,
        });
        _res.gotList.Add(_getObj);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary> 發送同盟寶箱 </summary>
    IEnumerator Get_SendBoxRes(object[] iObjs)
    {
        // Answers a box send with an empty SendBoxRes.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SendBoxRes _res = new SendBoxRes();
        _rootPacket.SendBoxRes = _res;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region 礦坑挑戰
    /// <summary>
    /// Reports the mine pit's state from whether the player has already entered it.
    /// </summary>
    IEnumerator Get_AlliancePitRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AlliancePitRes _res = new AlliancePitRes();
        _rootPacket.AlliancePitRes = _res;

        // After an entry, the reply holds pitTimes 2, pit sid 1, an end ten minutes from server
        // time and one pit entry with the player's icon. Otherwise it holds pitTimes 1, and sid
        // and endTime are both -1 to mean no pit.
        if (Singleton<AllianceNetWorkModule>.Ins.IsEnterMinePit())
        {
            //表示玩家已進過一次
            _res.pitTimes = 2;
            _res.pitSid = 1;
            _res.endTime = (Singleton<TimeModule>.Ins.ServerTime + new TimeSpan(0, 10, 0)).DateTimeToServerLong();
            _res.pitList.Add(new AlliancePitClass() { icon = Singleton<PlayerModule>.Ins.iconClass, });
        }
        else
        {
            _res.pitTimes = 1;
            _res.pitSid = -1;
            _res.endTime = -1;
        }

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary> 开启礦坑挑戰 </summary>
    IEnumerator Get_PitEditRes(object[] iObjs)
    {
        // Answers a pit action; only the EnterMinePit action gets an item list back.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        PitEditRes _res = new PitEditRes();
        _rootPacket.PitEditRes = _res;

        // Other action types return a PitEditRes with nothing filled in.
        if (_rootPacket.PitEditPacket.type == ActionType.EnterMinePit)
        {
            GetObjClass _getObj = new GetObjClass();
            _getObj.itemList.Add(new ItemClass()
            {
                itemID = 200000050,
                itemAmount = 100,//這是開啟礦坑挑戰需要的資源數量
                itemSid = Singleton<PlayerModule>.Ins.coins.serialID,
            });
            _res.gotList.Add(_getObj);
        }

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary> 邀请玩家参与礦坑挑戰 </summary>
    IEnumerator Get_PitInviteRes(object[] iObjs)
    {
        // Answers an invitation with an empty PitInviteRes.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        PitInviteRes _res = new PitInviteRes();
        _rootPacket.PitInviteRes = _res;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    } 
    #endregion
    #endregion

    #region 其他伺服器請求同盟進度
    /// <summary>
    /// Answers another system's query with one fixed alliance: sid 50001, a fixed name and a fixed
    /// icon ID.
    /// </summary>
    IEnumerator Get_AllianceDataToOtherSysRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceDataToOtherSysRes _allianceDataToOtherSysRes = new AllianceDataToOtherSysRes();
        _allianceDataToOtherSysRes.errorCode = 0;
        _allianceDataToOtherSysRes.sid = 50001;
        _allianceDataToOtherSysRes.name = "忍者無敵";
        _allianceDataToOtherSysRes.icon = 694000004;
        _rootPacket.AllianceDataToOtherSysRes = _allianceDataToOtherSysRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region 星盤
    /// <summary>
    /// Builds one astrolabe for each row of the astrolabe settings table, each open or closed at
    /// random and with its inlay holes filled in order.
    /// </summary>
    IEnumerator Get_AstrolabeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AstrolabeRes _res = new AstrolabeRes();
        List<AstrolabeListData> _list_Setting = Singleton<SettingsModule>.Ins.GetSettingsData<AstrolabeListData>();

        foreach (AstrolabeListData _data in _list_Setting)
        {
            // Random.Range(0, 2) on ints gives 0 or 1, so isOpen varies between requests.
            AstrolabeClass _ac = new AstrolabeClass() { id = _data.astrolabeID, isOpen = UnityEngine.Random.Range(0, 2) };
            // The hole count is read once into _i. Positions run from 1 to the count, and serials
            // are 100000 plus the position, so three holes give 100001, 100002 and 100003.
            for (int _i = _data.inlayHoleGroupID.Count, _position = 1 ; _position <= _i; _position++)
            {
                _ac.order.Add(new GemOrderClass() { position = _position, serialID = 100000 + _position });
            }
            _res.astrolabeList.Add(_ac);
        }

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        //說明：檢查虛擬伺服器回傳的內容…
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_res);
        // The reply is logged as JSON before it is attached to the root packet; attaching it later
        // is fine because nothing reads it during the wait.
        Debug.Log("AstrolabeRes(VirtualServer) = " + _receiveStr);

        _rootPacket.AstrolabeRes = _res;
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region BBQ
    /// <summary>
    /// Answers with ten made-up friends numbered 1 to 10, each with level, VIP level, power and
    /// login time equal to its number, and nothing sent or received yet.
    /// </summary>
    IEnumerator Get_BBQGetFriendListPacketRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BBQGetFriendListPacketRes m_BBQGetFriendListPacketRes = new BBQGetFriendListPacketRes();
        FriendClass[] m_FriendClass = new FriendClass[10];
        // Each friend leads with a role of the settings.
        List<RoleMainData> m_RoleSettings = Singleton<SettingsModule>.Ins.GetSettingsData<RoleMainData>();
        // The role index wraps by the table size, so a table shorter than ten repeats roles; with
        // 4 roles, friend 6 (index 5) gets role index 1.
        m_FriendClass[0] = new FriendClass() { playerID = 1, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[0 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友1", player_lv = 1, vip_lv = 1, fighting_force = 1, last_login_time = 1, send_state = 0, get_state = 0 };
        m_FriendClass[1] = new FriendClass() { playerID = 2, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[1 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友2", player_lv = 2, vip_lv = 2, fighting_force = 2, last_login_time = 2, send_state = 0, get_state = 0 };
        m_FriendClass[2] = new FriendClass() { playerID = 3, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[2 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友3", player_lv = 3, vip_lv = 3, fighting_force = 3, last_login_time = 3, send_state = 0, get_state = 0 };
        m_FriendClass[3] = new FriendClass() { playerID = 4, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[3 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友4", player_lv = 4, vip_lv = 4, fighting_force = 4, last_login_time = 4, send_state = 0, get_state = 0 };
        m_FriendClass[4] = new FriendClass() { playerID = 5, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[4 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友5", player_lv = 5, vip_lv = 5, fighting_force = 5, last_login_time = 5, send_state = 0, get_state = 0 };
        m_FriendClass[5] = new FriendClass() { playerID = 6, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[5 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友6", player_lv = 6, vip_lv = 6, fighting_force = 6, last_login_time = 6, send_state = 0, get_state = 0 };
        m_FriendClass[6] = new FriendClass() { playerID = 7, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[6 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友7", player_lv = 7, vip_lv = 7, fighting_force = 7, last_login_time = 7, send_state = 0, get_state = 0 };
        m_FriendClass[7] = new FriendClass() { playerID = 8, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[7 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友8", player_lv = 8, vip_lv = 8, fighting_force = 8, last_login_time = 8, send_state = 0, get_state = 0 };
        m_FriendClass[8] = new FriendClass() { playerID = 9, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[8 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友9", player_lv = 9, vip_lv = 9, fighting_force = 9, last_login_time = 9, send_state = 0, get_state = 0 };
        m_FriendClass[9] = new FriendClass() { playerID = 10, icon = new IconClass() { leaderRole = new RoleClass() { roleID = m_RoleSettings[9 % m_RoleSettings.Count].roleMainID, skillsLV = new SkillClass() } }, name = "好友10", player_lv = 10, vip_lv = 10, fighting_force = 10, last_login_time = 10, send_state = 0, get_state = 0 };

        // The array is filled completely before AddRange, so no null entries reach the list.
        m_BBQGetFriendListPacketRes.bbqFriendList.AddRange(m_FriendClass);
        _rootPacket.BBQGetFriendListPacketRes = m_BBQGetFriendListPacketRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        //說明：檢查虛擬伺服器回傳的內容
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(m_BBQGetFriendListPacketRes);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary>
    /// Answers a barbecue meal for the requested menu and invited friends with the energy gained
    /// and the new totals of energy and the menu's cost item.
    /// </summary>
    IEnumerator Get_BBQFriendsRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BBQFriendsRes m_BBQFriendsRes = new BBQFriendsRes() { errorCode = 0 };
        // The meal's energy from its menu: the player's own reward and a friend's reward for each
        // invited friend. The cost list carries the new totals: the energy, and the menu's item
        // less its price.
        ExtraEnergyData m_Menu = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<ExtraEnergyData>(ExcelEnum.ExtraEnergyData.menuID, _rootPacket.BBQFriendsPacket.menuID);
        // For example, a self reward of 20, a friend reward of 5 and 3 invited friends give 20 + 5
        // × 3 = 35 energy.
        int m_Energy = m_Menu.selfReward.maxAmount + m_Menu.friendReward.maxAmount * _rootPacket.BBQFriendsPacket.bbqFriendList.Count;
        ItemClass[] m_ItemClass = new ItemClass[1];
        // The gain entry carries a fixed itemSid of 1; the cost-list entries below carry no sid.
        m_ItemClass[0] = new ItemClass() { itemSid = 1, itemID = 200000002, itemAmount = m_Energy };
        GetObjClass m_GetObjClass = new GetObjClass();
        m_GetObjClass.itemList.AddRange(m_ItemClass);
        m_BBQFriendsRes.addList.Add(m_GetObjClass);
        GetObjClass m_CostObjClass = new GetObjClass();
        // The energy total is the current amount plus the gain, and the menu item's total is the
        // current amount less itemAmount. No check is made that the player holds enough of it.
        m_CostObjClass.itemList.Add(new ItemClass() { itemID = 200000002, itemAmount = Singleton<ItemModule>.Ins.GetItem(200000002).amount + m_Energy });
        m_CostObjClass.itemList.Add(new ItemClass() { itemID = m_Menu.useItemID.itemID, itemAmount = Singleton<ItemModule>.Ins.GetItem(m_Menu.useItemID.itemID).amount - m_Menu.itemAmount });
        m_BBQFriendsRes.costList.Add(m_CostObjClass);
        _rootPacket.BBQFriendsRes = m_BBQFriendsRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        //說明：檢查虛擬伺服器回傳的內容
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(m_BBQFriendsRes);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// 後端根據開服時間確定時間後在伺服器時間早上6點，中午12點,晚上18點的時候，推送此訊息
    /// </summary>
    IEnumerator Get_BBQGetEventListBC(object[] iObjs)
    {
        // Sends the three daily barbecue windows as a broadcast with eventDeadlineID 1.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        BBQGetEventListBC m_BBQGetEventListBC = new BBQGetEventListBC() { eventDeadlineID = 1 };

        // The windows are built from today's date on the local clock, not TimeModule's server time
        // used by the other handlers. Each ends at minute 59 of the hour before the next begins,
        // and the last ends at 23:59.
        DateTime _startTime1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 6, 0, 0);
        DateTime _endTime1 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 11, 59, 0);
        DateTime _startTime2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 12, 0, 0);
        DateTime _endTime2 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 59, 0);
        DateTime _startTime3 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 18, 0, 0);
        DateTime _endTime3 = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 0);
        // Group IDs are paired with the morning, noon and evening windows in that order.
        m_BBQGetEventListBC.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000001, startDateTime = _startTime1.DateTimeToServerLong(), endDateTime = _endTime1.DateTimeToServerLong() });
        m_BBQGetEventListBC.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000002, startDateTime = _startTime2.DateTimeToServerLong(), endDateTime = _endTime2.DateTimeToServerLong() });
        m_BBQGetEventListBC.activityIntervalDataList.Add(new ActivityIntervalDataClass() { groupID = 501000003, startDateTime = _startTime3.DateTimeToServerLong(), endDateTime = _endTime3.DateTimeToServerLong() });

        _rootPacket.BBQGetEventListBC = m_BBQGetEventListBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        //說明：檢查虛擬伺服器回傳的內容
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(m_BBQGetEventListBC);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region 活动 - 慶典 - 集盖章
    // The ceremony quests claimed (by questSid, which is the quest's ID) and the ceremonies whose final reward was
    // claimed, kept as a server keeps them.
    readonly HashSet<int> m_claimedCeremonyQuests = new HashSet<int>();
    readonly HashSet<int> m_claimedCeremonyBonus = new HashSet<int>();

    /// <summary>
    /// A questSid of 0 in a reward request chooses the first ID, and any negative questSid chooses
    /// the second.
    /// </summary>
    const int GeneralCeremonyID = 599000001, NewbieCeremonyID = 599000002;

    /// <summary>
    /// 前端申請慶典任務清單成功: the carnival 599000001, its first two days open, ending in five days and twenty hours.
    /// </summary>
    IEnumerator Get_CeremonyQuestRes(object[] iObjs)
    {
        // Lists the general ceremony with its quests, whether its final reward was claimed, and
        // how much of it has passed.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        CeremonyQuestRes _res = new CeremonyQuestRes();
        _rootPacket.CeremonyQuestRes = _res;

        _res.ceremonyID = GeneralCeremonyID;
        // Becomes 1 once Get_CQRewardRes has added this ceremony to m_claimedCeremonyBonus.
        _res.gotFinalReward = m_claimedCeremonyBonus.Contains(GeneralCeremonyID) ? 1 : 0;
        // The end time is computed anew from the local clock on each request, so it stays five
        // days and twenty hours away instead of counting down.
        _res.timeLeft = (DateTime.Now + new TimeSpan(5, 20, 0, 0)).DateTimeToServerLong();
        // The days open so far: the client unlocks the day buttons up to this one.
        _res.daysSinceStart = 2;
        // Quests are rebuilt from the tables and the claimed set each time, so claims made through
        // Get_CQRewardRes show up here.
        _res.quests.AddRange(CeremonyQuests(GeneralCeremonyID));
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_res);
        Debug.Log("CeremonyQuestRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    /// <summary>
    /// 前端申請新手慶典任務清單成功: the newbie ceremony 599000002, its first day open, its quests by day as the
    /// carnival's.
    /// </summary>
    IEnumerator Get_NewbieCeremonyQuestRes(object[] iObjs)
    {
        // The response is filled before the root packet exists; the order has no effect because
        // both exist before the delay.
        NewbieCeremonyQuestRes _res = new NewbieCeremonyQuestRes()
        {
            ceremonyID = NewbieCeremonyID,
            daysSinceStart = 1,
            gotFinalReward = m_claimedCeremonyBonus.Contains(NewbieCeremonyID) ? 1 : 0,
            timeLeft = (DateTime.Now + new TimeSpan(6, 0, 0, 0)).DateTimeToServerLong(),
        };
        _res.quests.AddRange(CeremonyQuests(NewbieCeremonyID));

        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        _rootPacket.NewbieCeremonyQuestRes = _res;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        ((NetWorkModule)iObjs[1]).OnReceive_Virtual_RootPacket(_rootPacket);
    }
    // A ceremony's quests (none for a ceremony not in the table), its five quest groups being its days 1 to 5 (a group
    // set to the empty marker adds none).
    List<CeremonyClass> CeremonyQuests(int iCeremonyID)
    {
        // Looks up the ceremony row; a missing row gives an empty list, so later lookups on it
        // find no quest.
        CeremonyData _setting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CeremonyData>(ExcelEnum.CeremonyData.ceremonyID, iCeremonyID);
        if (_setting == null) return new List<CeremonyClass>();
        int[] _groups = { _setting.questGroupID1, _setting.questGroupID2, _setting.questGroupID3, _setting.questGroupID4, _setting.questGroupID5 };
        List<CeremonyClass> _quests = new List<CeremonyClass>();
        // A group's position in the row sets the day, so questGroupID3's quests get day 3.
        for (int _day = 1; _day <= _groups.Length; _day++)
            _quests.AddRange(GetCeremonyMissionSetting(_groups[_day - 1], _day));
        return _quests;
    }
    // A day's quests in table order: the first done (gotReward 0), the second under way (-1, half its count done), the
    // third done and claimed (1), and so on; a quest claimed here is claimed (1).
    List<CeremonyClass> GetCeremonyMissionSetting(int iMissionGroupId, int iDay)
    {
        // Builds one day's quest list; a group ID equal to RPS_Const.NullDataOnSetting gives an
        // empty list without a table lookup.
        List<CeremonyClass> _list_Res = new List<CeremonyClass>();
        if (iMissionGroupId.Equals(RPS_Const.NullDataOnSetting) == false)
        {
            List<CeremonyQuestData> _setting_Quest = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<CeremonyQuestData>>(
                ExcelEnum.CeremonyQuestData.questGroupID,
                iMissionGroupId,
                true);
            for (int _i = 0; _i < _setting_Quest.Count; _i++)
            {
                CeremonyQuestData _quest = _setting_Quest[_i];
                // The state depends only on the index and the claimed set. Index 1 gives -1 even
                // if the quest was claimed, index 2 gives 1, and index 0 gives 1 once claimed and
                // 0 before.
                int _state = _i % 3 == 1 ? -1 : _i % 3 == 2 || m_claimedCeremonyQuests.Contains(_quest.ceremonyQuestID) ? 1 : 0;
                _list_Res.Add(new CeremonyClass()
                {
                    questSid = _quest.ceremonyQuestID,
                    questID = _quest.ceremonyQuestID,
                    completedTimes = _state == -1 ? _quest.count / 2 : _quest.count,
                    day = iDay,
                    gotReward = _state,
                });
            }
        }
        return _list_Res;
    }
    /// <summary>
    /// 前端申請獎勵結果成功: a quest (questSid its ID) gives its reward pack if done and not claimed; questSid 0 (the
    /// carnival) and -1 (the newbie ceremony) ask for the final reward, the ceremony's reward item by the phases of
    /// claimed quests, once at least one phase is claimed. Codes: -1 no such quest, -3 claimed already, -4 not done.
    /// </summary>
    IEnumerator Get_CQRewardRes(object[] iObjs)
    {
        // Handles a claim for either a single ceremony quest or a ceremony's final reward; any
        // error code leaves the reward list empty.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        CQRewardRes _res = new CQRewardRes();
        int _sid = _rootPacket.CQReward.questSid;
        _rootPacket.CQRewardRes = _res;

        GetObjClass _objs_reward = new GetObjClass();
        // A questSid of zero or less asks for a final reward. Zero chooses the general ceremony
        // and any negative value chooses the newbie ceremony.
        if (_sid <= 0)
        {
            int _ceremonyID = _sid == 0 ? GeneralCeremonyID : NewbieCeremonyID;
            CeremonyData _setting = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CeremonyData>(ExcelEnum.CeremonyData.ceremonyID, _ceremonyID);
            // This counts quests listed as claimed right now, including the index-2 quests that
            // always show as claimed, capped at 100.
            int _claimed = Math.Min(100, CeremonyQuests(_ceremonyID).Count(_q => _q.gotReward == 1));
            // The already-claimed check (-3) comes before the threshold check (-4), so a second
            // request gets -3 even if fewer quests show as claimed now.
            if (m_claimedCeremonyBonus.Contains(_ceremonyID)) _res.errorCode = -3;
            else if (_claimed < _setting.perPhasePercent) _res.errorCode = -4;
            else
            {
                // The ceremony is marked claimed before the reward is built, so later listings
                // report gotFinalReward 1.
                m_claimedCeremonyBonus.Add(_ceremonyID);
                Item _userItem = Singleton<ItemModule>.Ins.GetItem(_setting.rewardItem);
                // The reward total is the current amount plus perPhaseIncrease for each full
                // phase. With perPhasePercent 10, perPhaseIncrease 50 and 25 claimed quests, 25 /
                // 10 = 2 phases, so 100 is added.
                _objs_reward.itemList.Add(new ItemClass()
                {
                    itemSid = _userItem.serialID,
                    itemID = _setting.rewardItem,
                    itemAmount = _userItem.amount + _setting.perPhaseIncrease * (_claimed / _setting.perPhasePercent),
                });
            }
        }
        else
        {
            // Both ceremonies are searched because a quest's sid is its table ID, and the first
            // match wins.
            CeremonyClass _quest = CeremonyQuests(GeneralCeremonyID).Concat(CeremonyQuests(NewbieCeremonyID)).FirstOrDefault(_q => _q.questSid == _sid);
            // Because states come from table position, a quest at index 2 of its day always gets
            // -3, one at index 1 always gets -4, and only one at index 0 can be claimed, and only
            // once.
            if (_quest == null) _res.errorCode = -1;
            else if (_quest.gotReward == 1) _res.errorCode = -3;
            else if (_quest.gotReward < 0) _res.errorCode = -4;
            else
            {
                // Recording the claim makes the next listing report this quest as 1, and a repeat
                // claim gets -3.
                m_claimedCeremonyQuests.Add(_sid);
                CeremonyQuestData _setting_CQuest = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<CeremonyQuestData>(ExcelEnum.CeremonyQuestData.ceremonyQuestID, _quest.questID);
                // Each reward item is returned as the player's current amount plus the reward's
                // maxAmount, so the client receives new totals.
                for (int _i = 0, _max_i = _setting_CQuest.rewardPack.Count; _i < _max_i; _i++)
                {
                    OtherRewardData _rewardMission = _setting_CQuest.rewardPack[_i];
                    Item _userItem = Singleton<ItemModule>.Ins.GetItem(_rewardMission.chgToObjID);

                    _objs_reward.itemList.Add( new ItemClass() 
                    {
                        itemSid = _userItem.serialID,
                        itemID = _rewardMission.chgToObjID,
                        itemAmount = _userItem.amount + _rewardMission.maxAmount,
                    });
                }
            }
        }
        // The reward entry is attached only if no branch set an error code, so errors reach the
        // client with an empty rewardList.
        if (_res.errorCode == 0)
            _res.rewardList.Add(_objs_reward);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_res);
        Debug.Log("CQRewardRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region 大轉盤
    /// <summary>
    /// Answers the wheel's item request with an empty GetAllItemRes and logs it as JSON.
    /// </summary>
    IEnumerator Get_GetAllItemRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAllItemRes _GetAllItemRes = new GetAllItemRes();
        _rootPacket.GetAllItemRes = _GetAllItemRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_GetAllItemRes);
        Debug.Log("GetAllItemRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion


}

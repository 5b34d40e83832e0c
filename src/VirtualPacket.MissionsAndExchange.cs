/*
 * Fakes a game server's replies for missions, achievements, deposit activities, costumes and item
 * exchanges, so the client can run without a real connection. Each Get_ coroutine passes iObjs[0]
 * to GetDefault_RootPacket, builds one reply message, stores it on that root packet and hands the
 * packet to the NetWorkModule in iObjs[1] through OnReceive_Virtual_RootPacket. The three costume
 * and serial-number handlers deliver first and then wait one second; all the others wait
 * delaySecNetWork first, so their replies arrive late as from a network. State lives across calls:
 * FakeMissions reads the claims that Get_DMRewardRes records in m_claimedMissions, gift codes are
 * marked once used, and SetGetObjData and Get_ExchangeItemRes advance m_itemSid and
 * m_exchangeCount. Item amounts in rewards are sent as totals, computed from what PlayerModule or
 * ItemModule reports the player holds at that moment.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using com.teldatia.game.protobuf;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    // Virtual SnExchangeRes
    private IEnumerator Get_SnExchangeRes(object[] iObjs)
    {
        // One reward of 5000 of item 200000050, sent as the player's new total as replies give amounts. A gift
        // code (type 999) that this server holds is taken once: the first time with no error, then as already
        // exchanged. Any other request gets -6, the reward still attached.
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SnExchangeRes _UseCostumeRes = new SnExchangeRes();
        SnExchangePacket _request = _rootPacket.SnExchangePacket;
        // Both conditions must hold: a request of type 999 whose SnNumber is not in m_giftCodes
        // counts as an ordinary request and gets -6, as does a listed number sent with another
        // type.
        bool _isGiftCode = _request.type == 999 && m_giftCodes.Contains(_request.SnNumber);
        // The lookup in m_exchangedGiftCodes runs before the add below, so the first exchange of a
        // code sees it absent and gets NoError; the second sees it present and gets
        // YouAreMyPlayer. Putting the add first would make even the first exchange report the code
        // as already used.
        _UseCostumeRes.errorCode = !_isGiftCode ? -6
            : m_exchangedGiftCodes.Contains(_request.SnNumber) ? SnExchangeRes.YouAreMyPlayer : SnExchangeRes.NoError;
        // Only real gift codes are recorded, so an ordinary request never blocks itself or any
        // gift code later.
        if (_isGiftCode) m_exchangedGiftCodes.Add(_request.SnNumber);

        GetObjClass m_GetObjClass = new GetObjClass();
        // Example: with 1200 coins held the item is sent with itemAmount 6200. The reward is
        // attached whatever the error code, including -6 and the already-exchanged case.
        ItemClass[] m_ItemClass = new ItemClass[1] {
                new ItemClass()
                 {  itemSid = 1,  itemID = 200000050,  itemAmount = Singleton<PlayerModule>.Ins.coins.amount + 5000  }
            };
        m_GetObjClass.itemList.AddRange(m_ItemClass);

        _UseCostumeRes.addList.Add(m_GetObjClass);


        _rootPacket.SnExchangeRes = _UseCostumeRes;

        string _receiveStr = JsonConvert.SerializeObject(_UseCostumeRes);
        Debug.Log("_UseCostumeRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        // The reply is delivered before the one-second wait, so the wait only keeps the coroutine
        // alive afterwards and does not delay the client.
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(1);
    }


    // // Virtual GetWearCostumeRes(已穿服飾)
    private IEnumerator Get_GetWearCostumeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetWearCostumeRes _GetWearCostumeRes = new GetWearCostumeRes();
        // The reply carries whatever m_OwnCostumeClass holds at the moment of the call; the
        // request's content is not read.
        _GetWearCostumeRes.costumeClass.AddRange(m_OwnCostumeClass);

        _rootPacket.GetWearCostumeRes = _GetWearCostumeRes;

        string _receiveStr = JsonConvert.SerializeObject(_GetWearCostumeRes);
        Debug.Log("_GetWearCostumeRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(1);
    }

    // // Virtual GetCostumeShowRes(已拿取的服飾)
    private IEnumerator Get_GetCostumeShowRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetCostumeShowRes _GetCostumeShowRes = new GetCostumeShowRes();
        // Seven fixed costume IDs, the same on every call whatever was asked.
        int[] _tmpIDs = { 189000002, 189000004, 189000006, 189000008, 189000010, 189000012, 189000014 };
        _GetCostumeShowRes.costumeID.AddRange(_tmpIDs);

        _rootPacket.GetCostumeShowRes = _GetCostumeShowRes;

        string _receiveStr = JsonConvert.SerializeObject(_GetCostumeShowRes);
        Debug.Log("_GetCostumeShowRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(1);
    }



    // The missions whose rewards were claimed, kept as a server keeps them: the mission list reports them taken.
    private readonly HashSet<int> m_claimedMissions = new HashSet<int>();

    // The fake server's daily (type 0), main (1) and limited-time (2) missions, with the claimed ones marked taken.
    private void FakeMissions(out DailyMissionListClass[] m_DailyMissionListClass, out DailyMissionListClass[] m_MainMissionListClass,
        out ActivityMissionListClass[] _activityMissionListClass)
    {
        // The tables are rebuilt on every call, so no change to these objects survives; 249000007
        // is listed as already claimed here, before any claim is recorded.
        m_DailyMissionListClass = new DailyMissionListClass[5] {
                new DailyMissionListClass()
                { misID = 249000001, completedTimes = 1, isGotReward = 0 },
                new DailyMissionListClass()
                { misID = 249000002, completedTimes = 1, isGotReward = 0 },
                new DailyMissionListClass()
                { misID = 249000003, completedTimes = 3, isGotReward = 0 },
                new DailyMissionListClass()
                { misID = 249000007, completedTimes = 1, isGotReward = 1 },
                new DailyMissionListClass()
                { misID = 249000008, completedTimes = 2, isGotReward = 0 }
            };
        // Main missions reuse DailyMissionListClass, which lets the first loop below walk them
        // together with the daily ones.
        m_MainMissionListClass = new DailyMissionListClass[5] {
                new DailyMissionListClass()
                { misID = 243000001, completedTimes = 1, isGotReward = 0 },
                new DailyMissionListClass()
                { misID = 243000008, completedTimes = 0, isGotReward = 0 },
                new DailyMissionListClass()
                { misID = 243000010, completedTimes = 1, isGotReward = 1 },
                new DailyMissionListClass()
                { misID = 243000012, completedTimes = 1, isGotReward = 0 },
                new DailyMissionListClass()
                { misID = 243000014, completedTimes = 0, isGotReward = 0 },
            };
        // Each limited-time mission starts one hour before the current server time. The first ends
        // 30 seconds after it, so it expires soon after the list is fetched; the other two end one
        // day and 30 seconds after it.
        _activityMissionListClass = new ActivityMissionListClass[3] {
                new ActivityMissionListClass()
                { misID = 255000001, completedTimes = 0, isGotReward = 0,
                  startDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime-new System.TimeSpan(1, 0, 0)),
                  endDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime+new System.TimeSpan(0, 0, 0, 30))
                    },
                new ActivityMissionListClass()
                { misID = 255000002, completedTimes = 0, isGotReward = 0,
                  startDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime-new System.TimeSpan(1, 0, 0)),
                  endDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime+new System.TimeSpan(1, 0, 0, 30))
                },
                new ActivityMissionListClass()
                { misID = 255000007, completedTimes = 0, isGotReward = 0,
                  startDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime-new System.TimeSpan(1, 0, 0)),
                  endDate = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime+new System.TimeSpan(1, 0, 0, 30))
                    }
                };
        // Claims recorded by Get_DMRewardRes are laid over the rebuilt tables here, the only place
        // where a claim becomes visible in later lists. A claim only ever sets the flag, it never
        // clears one the table already set.
        foreach (DailyMissionListClass _mission in m_DailyMissionListClass.Concat(m_MainMissionListClass))
        {
            if (m_claimedMissions.Contains(_mission.misID)) _mission.isGotReward = 1;
        }
        // ActivityMissionListClass is a separate type, so it cannot be joined to the Concat above
        // and needs its own loop.
        foreach (ActivityMissionListClass _mission in _activityMissionListClass)
        {
            if (m_claimedMissions.Contains(_mission.misID)) _mission.isGotReward = 1;
        }
    }

    // How many times a mission of the type (0 daily, 1 main, 2 limited-time) must be done, from its table.
    private static int MissionCount(int iType, int iMissionID)
    {
        SettingsModule _settings = Singleton<SettingsModule>.Ins;
        // Type 2 and any other value fall through to the default case, so an unknown type reads
        // the active mission table.
        switch (iType)
        {
            // Each table is looked up by its own key column, so the ID must belong to the table
            // chosen by iType.
            case 0: return _settings.GetSettingsObj_ByPrimaryKey<DailyMissionData>(ExcelEnum.DailyMissionData.dmID, iMissionID).count;
            case 1: return _settings.GetSettingsObj_ByPrimaryKey<MainMissionData>(ExcelEnum.MainMissionData.mainMisID, iMissionID).count;
            default: return _settings.GetSettingsObj_ByPrimaryKey<ActiveMissionData>(ExcelEnum.ActiveMissionData.dmID, iMissionID).count;
        }
    }

    //　// Virtual DailyMissionRes(登入檢查，每日重置後登入)
    private IEnumerator Get_DailyMissionRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        DailyMissionRes m_DailyMissionRes = new DailyMissionRes();

        DailyMissionListClass[] m_DailyMissionListClass, m_MainMissionListClass;
        ActivityMissionListClass[] _activityMissionListClass;
        // The lists are built fresh for this reply, so they already show every mission claimed so
        // far as taken.
        FakeMissions(out m_DailyMissionListClass, out m_MainMissionListClass, out _activityMissionListClass);
        m_DailyMissionRes.dmInitList.AddRange(m_DailyMissionListClass);
        m_DailyMissionRes.mmInitList.AddRange(m_MainMissionListClass);
        m_DailyMissionRes.amInitList.AddRange(_activityMissionListClass);

        _rootPacket.DailyMissionRes = m_DailyMissionRes;

        // The wait comes before the log and delivery, so the client receives the list only after
        // the network delay.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_DailyMissionRes);
        Debug.Log("DailyMissionRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual DMActRewardRes(領取福利活動獎勵)
    private IEnumerator Get_DMActRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        DMActRewardRes m_DMActRewardRes = new DMActRewardRes();

        // A single reward of 5000 coins (item 200000050). Item amounts in a reply are the totals
        // held afterwards, so it is sent as the coins held plus 5000.
        List<GetObjClass> m_GetObjClassList = new List<GetObjClass>(); ;
        GetObjClass m_GetObjClass = new GetObjClass();
        ItemClass[] m_ItemClass = new ItemClass[1] {
                new ItemClass()
                 {  itemSid = 1,  itemID = 200000050,  itemAmount = Singleton<PlayerModule>.Ins.coins.amount + 5000  }
            };
        m_GetObjClass.itemList.AddRange(m_ItemClass);
        m_GetObjClassList.Add(m_GetObjClass);
        // No check is made and nothing is recorded, so every request succeeds and repeated
        // requests get the reward again.
        m_DMActRewardRes.errorCode = 0;
        m_DMActRewardRes.rewardList.AddRange(m_GetObjClassList);
        _rootPacket.DMActRewardRes = m_DMActRewardRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_DMActRewardRes);
        Debug.Log("DMActRewardRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual DMRewardRes(領取每日任務、成就獎勵)
    private IEnumerator Get_DMRewardRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        DMRewardRes m_DMRewardRes = new DMRewardRes();

        // The mission asked for, or with no such mission (the claim-all button) every done and unclaimed mission of the
        // page's type: a taken one is refused as taken, one not done as not complete.
        DMReward _request = _rootPacket.DMReward;
        DailyMissionListClass[] _daily, _main;
        ActivityMissionListClass[] _limited;
        FakeMissions(out _daily, out _main, out _limited);
        // Daily and limited-time entries are of different types, so both are reduced to the same
        // three-field tuple for the steps below. mistypeID 2 picks the limited-time list, 0 the
        // daily one and any other value the main one.
        List<(int misID, int completedTimes, int isGotReward)> _missions = _request.mistypeID == 2
            ? _limited.Select(m => (m.misID, m.completedTimes, m.isGotReward)).ToList()
            : (_request.mistypeID == 0 ? _daily : _main).Select(m => (m.misID, m.completedTimes, m.isGotReward)).ToList();
        // Empty when misID matches no mission of the chosen type; that case is treated as a claim
        // for all of them.
        var _asked = _missions.Where(m => m.misID == _request.misID).ToList();
        // A mission qualifies when it is unclaimed and done at least as often as MissionCount
        // reads from its table. Example: a single claim for 249000007, taken in the table, leaves
        // _claimable empty, because the filter rejects it.
        var _claimable = (_asked.Count > 0 ? _asked : _missions).Where(m => m.isGotReward == 0 && m.completedTimes >= MissionCount(_request.mistypeID, m.misID)).ToList();
        // The taken check applies only to a single named mission, and it is tested first. A
        // claim-all request where every mission is taken or unfinished gets notComplete instead.
        if (_asked.Count > 0 && _asked[0].isGotReward == 1) m_DMRewardRes.errorCode = eErrorCode.haveGet;
        else if (_claimable.Count == 0) m_DMRewardRes.errorCode = eErrorCode.notComplete;
        else m_DMRewardRes.errorCode = eErrorCode.complete;
        // Recorded before the reply is built, so the next FakeMissions call marks these missions
        // taken. On either error path _claimable is empty, so a refused claim records nothing.
        foreach (var _mission in _claimable) m_claimedMissions.Add(_mission.misID);

        // 5000 coins a mission, sent as the total held afterwards like the welfare reward above.
        List<GetObjClass> m_GetObjClassList = new List<GetObjClass>(); ;
        GetObjClass m_GetObjClass = new GetObjClass();
        // Example: three missions claimed with 1000 coins held give itemAmount 1000 + 5000 × 3 =
        // 16000.
        ItemClass[] m_ItemClass = new ItemClass[1] {
                new ItemClass()
                 {  itemSid = 1,  itemID = 200000050,  itemAmount = Singleton<PlayerModule>.Ins.coins.amount + 5000 * _claimable.Count  }
            };
        m_GetObjClass.itemList.AddRange(m_ItemClass);
        m_GetObjClassList.Add(m_GetObjClass);
        // Only a successful claim carries the reward; on haveGet or notComplete the reward list
        // stays empty, although the item was built.
        if (m_DMRewardRes.errorCode == eErrorCode.complete)
        {
            m_DMRewardRes.rewardList.AddRange(m_GetObjClassList);
        }
        _rootPacket.DMRewardRes = m_DMRewardRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_DMRewardRes);
        Debug.Log("DMRewardRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    // // Virtual DMActRewardRecordRes(是否領取過此筆五星獎勵)
    private IEnumerator Get_DMActRewardRecordRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        DMActRewardRecordRes m_DMActRewardRecordRes = new DMActRewardRecordRes();

        // Always 0, whatever the request, and nothing is stored.
        m_DMActRewardRecordRes.actRewardRecord = 0;

        _rootPacket.DMActRewardRecordRes = m_DMActRewardRecordRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_DMActRewardRecordRes);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }



    // // Virtual AchievementRes(成就列表): every achievement of the table, the first of each group done (its status is
    // the table's count), the others under way.
    private IEnumerator Get_AchievementRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AchievementRes _achievementRes = new AchievementRes();

        // HashSet.Add returns true only the first time a group is seen, so the first achievement
        // of each group, in the order GetSettingsData yields them, counts as done.
        HashSet<AchievementGroupData> _groupsSeen = new HashSet<AchievementGroupData>();
        foreach (AchievementData _achievement in Singleton<SettingsModule>.Ins.GetSettingsData<AchievementData>())
        {
            // Example: an achievement with count 10 gets status 10 if it is the first of its
            // group, otherwise 5; with count 1 a later member gets 0 through integer division.
            int _status = _groupsSeen.Add(_achievement.groupID) ? _achievement.count : _achievement.count / 2;
            _achievementRes.AchievementList.Add(new AchievementClass() { achiID = _achievement.subID, achiStatus = _status });
        }
        _rootPacket.AchievementRes = _achievementRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual AchievementSysDoneBC(任務觸發後)
    private IEnumerator Get_AchievementSysDoneBC(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AchievementSysDoneBC m_DMActRewardRecordRes = new AchievementSysDoneBC();
        // A fixed subID of 13 on every call, whatever triggered the broadcast.
        m_DMActRewardRecordRes.subID = 13;
        _rootPacket.AchievementSysDoneBC = m_DMActRewardRecordRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_DMActRewardRecordRes);
        Debug.Log("GetFriendListRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }



    // // Virtual GetReceiveStateRes(獲取剩餘免費抽卷次數)
    private IEnumerator Get_GetReceiveStateRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetReceiveStateRes m_ReceiveStateRes = new GetReceiveStateRes();
        // The request is never refused; only nowAmount depends on it.
        m_ReceiveStateRes.errorCode = 0;
        // The consumption activities report 10000 spent; the deposit ones what this server was paid: nothing.
        m_ReceiveStateRes.nowAmount = IsDepositAction(((GetReceiveStatePacket)iObjs[0]).actionType) ? 0 : 10000;
        _rootPacket.GetReceiveStateRes = m_ReceiveStateRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_ReceiveStateRes);
        Debug.Log("GetReceiveStateRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }



    // // Virtual ReceiveGiftRes(領取免費抽卷)
    private IEnumerator Get_ReceiveGiftRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ReceiveGiftRes m_ReceiveGiftRes = new ReceiveGiftRes();
        m_ReceiveGiftRes.errorCode = 0;

        GetObjClass _GetObjClass = new GetObjClass();
        // The tier's reward, 804040000 for every deposit mission (Get_GetListRes), as the amounts the player now holds.
        foreach (OtherRewardData _reward in Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<OtherRewardData>>(ExcelEnum.OtherRewardData.otherRewardID, 804040000))
        {
            // Each row adds its minAmount to the amount ItemModule reports for chgToObjID.
            // Example: 20 held and minAmount 5 give 25. Each row starts from the held amount
            // alone, so two rows for the same item each report held plus their own minAmount.
            _GetObjClass.itemList.Add(
                    new ItemClass()
                    { itemID = _reward.chgToObjID, itemAmount = Singleton<ItemModule>.Ins.GetItem(_reward.chgToObjID).amount + _reward.minAmount }
                );
        }
        // All rows of the reward go into one GetObjClass, the only entry in getList.
        m_ReceiveGiftRes.getList.Add(_GetObjClass);

        _rootPacket.ReceiveGiftRes = m_ReceiveGiftRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_ReceiveGiftRes);
        Debug.Log("ReceiveGiftRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }



    // // Virtual DepositDoneBC(DepositDoneBC 訊息處理)
    private IEnumerator Get_DepositDoneBC(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        // The broadcast is sent with no fields set.
        DepositDoneBC _getDepositDoneBC = new DepositDoneBC();

        _rootPacket.DepositDoneBC = _getDepositDoneBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }


    // // Virtual GetListRes(GetListRes 禮包收工)
    private IEnumerator Get_GetListRes(object[] iObjs)
    {
        // All the deposit missions share this one reward ID.
        int _rewardID = 804040000;
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetListRes m_GetListRes = new GetListRes();
        // All seven missions are built on every call and the filter below keeps only those of the
        // requested action type.
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 601000001, name = "累計儲值", action = 1, goalValue = 90, rewardID = _rewardID });
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 601000029, name = "累計消費", action = 2, goalValue = 2500, rewardID = _rewardID });
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 612000001, name = "每日儲值", action = 3, goalValue = 45, rewardID = _rewardID });
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 601000022, name = "每日消費", action = 4, goalValue = 300, rewardID = _rewardID });
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 611000001, name = "新手儲值活動", action = 5, goalValue = 230, rewardID = _rewardID });
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 611000005, name = "新手消耗活動", action = 6, goalValue = 2300, rewardID = _rewardID });
        m_GetListRes.missionList.Add(new DepositMissionClass { dc_id = 611000006, name = "新手消耗活動", action = 6, goalValue = 10, rewardID = _rewardID });
        // The list of the activity asked for.
        m_GetListRes.missionList.RemoveAll(_mission => _mission.action != ((GetListPacket)iObjs[0]).actionType);
        _rootPacket.GetListRes = m_GetListRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        string _receiveStr = JsonConvert.SerializeObject(m_GetListRes);
        Debug.Log("ReceiveGiftRes(VirtualServer) = " + _receiveStr);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual NewIAPGetReceiveStateRes(NewIAPGetReceiveStateRes 首儲好禮XXX)
    private IEnumerator Get_NewIAPGetReceiveStateRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        NewIAPGetReceiveStateRes m_NewIAPGetReceiveStateRes = new NewIAPGetReceiveStateRes();
        m_NewIAPGetReceiveStateRes.errorCode = 0;
        // Deposit activities report 0, the others 10.
        m_NewIAPGetReceiveStateRes.nowAmount = IsDepositAction(((NewIAPGetReceiveStatePacket)iObjs[0]).actionType) ? 0 : 10;
        // 7 × 10,000,000 ticks × 3600 × 24 is seven days, since a TimeSpan tick is 100
        // nanoseconds; the end time is measured from DateTime.Now.
        m_NewIAPGetReceiveStateRes.endTime = Utility.DateTimeToServerLong(System.DateTime.Now + new System.TimeSpan(7 * 10000000L * 3600 * 24));
        _rootPacket.NewIAPGetReceiveStateRes = m_NewIAPGetReceiveStateRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual NewPlayerDepositDoneBC(NewPlayerDepositDoneBC 訊息處理)
    private IEnumerator Get_NewPlayerDepositDoneBC(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        NewPlayerDepositDoneBC _getNewPlayerDepositDoneBC = new NewPlayerDepositDoneBC();

        _rootPacket.NewPlayerDepositDoneBC = _getNewPlayerDepositDoneBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual GetRefreshTimeRes(抽卷時間)
    private IEnumerator Get_GetRefreshTimeRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetRefreshTimeRes _getRefreshTimeRes = new GetRefreshTimeRes();
        // 600,000,000 ticks of 100 nanoseconds are 60 seconds, so the next refresh is one minute
        // after DateTime.Now.
        _getRefreshTimeRes.refreshTime = Utility.DateTimeToServerLong(System.DateTime.Now + new System.TimeSpan(600000000L));
        _rootPacket.GetRefreshTimeRes = _getRefreshTimeRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds one reward of 3 of item 200000050. Each call takes the current m_itemSid for itemSid
    /// and then increments it, so rewards built one after another get consecutive sids; callers
    /// that want a total must add the held amount themselves.
    /// </summary>
    private GetObjClass SetGetObjData()
    {
        GetObjClass _rewardList = new GetObjClass();
        List<ItemClass> _itemList = _rewardList.itemList;
        List<EquipClass> _dataRaw_EquipInfoList = _rewardList.equipList;

        ItemClass _itemData = new ItemClass();
        _itemData.itemSid = m_itemSid++;
        _itemData.itemID = 200000050;
        _itemData.itemAmount = 3;
        _itemList.Add(_itemData);

        return _rewardList;
    }

    // // Virtual RefreshExchangeListRes(每日兑换刷新)
    private IEnumerator Get_RefreshExchangeListRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        RefreshExchangeListRes _refreshExchangeListRes = new RefreshExchangeListRes();
        _refreshExchangeListRes.errorCode = 0;

        // The two lists pair up by index: entry i of the items has amount i of the amounts, giving
        // 3, 500 and 500 of item 200000050.
        List<int> _exchangeItemList = new List<int> { 200000050, 200000050, 200000050 };
        List<int> _exItemAmountList = new List<int> { 3, 500, 500 };
        ExchangeItemClass _exchangeItemClass1 = new ExchangeItemClass();
        // The refreshed offers use sIDs 4 to 6, apart from the 1 to 3 sent by
        // Get_GetExchangeListRes, and set the counts and isShow to -1.
        _exchangeItemClass1.sID = 4;
        _exchangeItemClass1.currencyID = 200000050;
        _exchangeItemClass1.currencyAmount = 100;
        _exchangeItemClass1.isExchanged = 0;
        _exchangeItemClass1.exchangeItemList.AddRange(_exchangeItemList);
        _exchangeItemClass1.exItemAmountList.AddRange(_exItemAmountList);
        _exchangeItemClass1.exchangeCount = -1;
        _exchangeItemClass1.maxExchangeCount = -1;
        _exchangeItemClass1.isShow = -1;
        ExchangeItemClass _exchangeItemClass2 = new ExchangeItemClass();
        _exchangeItemClass2.sID = 5;
        _exchangeItemClass2.currencyID = 200000050;
        _exchangeItemClass2.currencyAmount = 100;
        _exchangeItemClass2.isExchanged = 0;
        _exchangeItemClass2.exchangeItemList.AddRange(_exchangeItemList);
        _exchangeItemClass2.exItemAmountList.AddRange(_exItemAmountList);
        _exchangeItemClass2.exchangeCount = -1;
        _exchangeItemClass2.maxExchangeCount = -1;
        _exchangeItemClass2.isShow = -1;
        ExchangeItemClass _exchangeItemClass3 = new ExchangeItemClass();
        _exchangeItemClass3.sID = 6;
        _exchangeItemClass3.currencyID = 200000050;
        _exchangeItemClass3.currencyAmount = 100;
        _exchangeItemClass3.isExchanged = 0;
        _exchangeItemClass3.exchangeItemList.AddRange(_exchangeItemList);
        _exchangeItemClass3.exItemAmountList.AddRange(_exItemAmountList);
        _exchangeItemClass3.exchangeCount = -1;
        _exchangeItemClass3.maxExchangeCount = -1;
        _exchangeItemClass3.isShow = -1;

        _refreshExchangeListRes.exchangeItemClass.Add(_exchangeItemClass1);
        _refreshExchangeListRes.exchangeItemClass.Add(_exchangeItemClass2);
        _refreshExchangeListRes.exchangeItemClass.Add(_exchangeItemClass3);

        // The refresh fee's reward is the plain 3 from SetGetObjData, not added to the held
        // amount.
        _refreshExchangeListRes.addtList.Add(SetGetObjData());

        _refreshExchangeListRes.costList.Add(new GetObjClass());
        // Example: 450 held gives a cost entry of 350, the held amount minus the price of 100,
        // without the 3 of the reward.
        int _moneyAmount = Singleton<ItemModule>.Ins.GetItem(200000050).amount - 100;
        _refreshExchangeListRes.costList[0].itemList.Add(new ItemClass() { itemID = 200000050, itemAmount = _moneyAmount });

        _rootPacket.RefreshExchangeListRes = _refreshExchangeListRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);



    }

    // // Virtual GetExchangeListRes(兑换清唱)
    private IEnumerator Get_GetExchangeListRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetExchangeListRes _getExchangeListRes = new GetExchangeListRes();

        // Three offers with sIDs 1 to 3, each priced 100 of item 200000050, with 0 of 10 exchanges
        // made; the counts are fixed and do not follow m_exchangeCount.
        List<int> _exchangeItemList = new List<int> { 200000050, 200000050, 200000050 };
        List<int> _exItemAmountList = new List<int> { 3, 500, 500 };
        ExchangeItemClass _exchangeItemClass1 = new ExchangeItemClass();
        _exchangeItemClass1.sID = 1;
        _exchangeItemClass1.currencyID = 200000050;
        _exchangeItemClass1.currencyAmount = 100;
        _exchangeItemClass1.isExchanged = 0;
        _exchangeItemClass1.exchangeItemList.AddRange(_exchangeItemList);
        _exchangeItemClass1.exItemAmountList.AddRange(_exItemAmountList);
        _exchangeItemClass1.exchangeCount = 0;
        _exchangeItemClass1.maxExchangeCount = 10;
        _exchangeItemClass1.isShow = -1;
        ExchangeItemClass _exchangeItemClass2 = new ExchangeItemClass();
        _exchangeItemClass2.sID = 2;
        _exchangeItemClass2.currencyID = 200000050;
        _exchangeItemClass2.currencyAmount = 100;
        _exchangeItemClass2.isExchanged = 0;
        _exchangeItemClass2.exchangeItemList.AddRange(_exchangeItemList);
        _exchangeItemClass2.exItemAmountList.AddRange(_exItemAmountList);
        _exchangeItemClass2.exchangeCount = 0;
        _exchangeItemClass2.maxExchangeCount = 10;
        _exchangeItemClass2.isShow = -1;
        ExchangeItemClass _exchangeItemClass3 = new ExchangeItemClass();
        _exchangeItemClass3.sID = 3;
        _exchangeItemClass3.currencyID = 200000050;
        _exchangeItemClass3.currencyAmount = 100;
        _exchangeItemClass3.isExchanged = 0;
        _exchangeItemClass3.exchangeItemList.AddRange(_exchangeItemList);
        _exchangeItemClass3.exItemAmountList.AddRange(_exItemAmountList);
        _exchangeItemClass3.exchangeCount = 0;
        _exchangeItemClass3.maxExchangeCount = 10;
        _exchangeItemClass3.isShow = -1;

        _getExchangeListRes.exchangeItemClass.Add(_exchangeItemClass1);
        _getExchangeListRes.exchangeItemClass.Add(_exchangeItemClass2);
        _getExchangeListRes.exchangeItemClass.Add(_exchangeItemClass3);

        _rootPacket.GetExchangeListRes = _getExchangeListRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    // // Virtual ExchangeItemRes(兑换道具返回)
    private IEnumerator Get_ExchangeItemRes(object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ExchangeItemRes _exchangeItemRes = new ExchangeItemRes();

        // SetGetObjData gives one entry of 3, so after the next step its itemAmount is the held
        // amount plus 3.
        _exchangeItemRes.addList.Add(SetGetObjData());
        // The reward as the item's new total (the client shows the difference from what it holds).
        _exchangeItemRes.addList[0].itemList[0].itemAmount += Singleton<ItemModule>.Ins.GetItem(200000050).amount;

        _exchangeItemRes.costList.Add(new GetObjClass());
        // The balance after the reward and the price of 100.
        int _moneyAmount = _exchangeItemRes.addList[0].itemList[0].itemAmount - 100;
        _exchangeItemRes.costList[0].itemList.Add(new ItemClass() { itemID = 200000050, itemAmount = _moneyAmount });

        // The exchange is always accepted; neither the held amount nor the offer's limit is
        // checked.
        _exchangeItemRes.errorCode = 0;
        // Sends the current value of m_exchangeCount and then increments it, so the first exchange
        // reports its starting value and each later one is one higher, across all offers.
        _exchangeItemRes.exchangeCount = this.m_exchangeCount++;

        _rootPacket.ExchangeItemRes = _exchangeItemRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// The deposit activities' action types (the others count what was spent).
    /// </summary>
    static bool IsDepositAction(int iActionType)
    {
        // Any int may be cast to the enum; a value that is not one of these three members,
        // including one outside the enum, returns false and is treated as a spending activity.
        eDepositType _type = (eDepositType)iActionType;
        return _type == eDepositType.AccumulateDeposit || _type == eDepositType.EveryDayDeposit || _type == eDepositType.NewIAPAccumulateDeposit;
    }
}

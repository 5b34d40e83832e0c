/*
 * Builds canned server replies for the cash shop, subscriptions, diamonds, account login and the
 * game login, and delivers them through NetWorkModule.OnReceive_Virtual_RootPacket rather than
 * from a connection. Each coroutine takes the request packet in iObjs[0] and a NetWorkModule in
 * iObjs[1]. It builds a RootPacket from the request with GetDefault_RootPacket, fills one or more
 * response fields, waits TeldatiaDefineStatic.delaySecNetWork seconds, then hands the packet on.
 * Because every reply is built before the wait, each DateTime.Now stamp is that much older on
 * delivery. The login reply also replaces the field m_OwnEquipClass, which outlives the call, and
 * purchase and subscription replies take their result from ReceiptErrorCode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Replies with eight diamond packs, a month card, one month-card status and five timed refill
    /// windows; nothing here depends on the request's contents.
    /// </summary>
    IEnumerator Get_CashItemListRes(object[] iObjs) 
    {
        // iObjs[0] is the request; the root packet built from it carries the reply. Every
        // coroutine in this class starts this way.
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);

        // Every one of the nine shop entries below uses this itemId, the month card included.
        int idDiamond = 200000001;
        CashItemListRes getCashItemListRes = new CashItemListRes();
        // In every pack extra_amount is half of amount, e.g. 800 gives 400. isDouble and
        // first_amount are the same in all nine entries. refillActiveID cycles 1, 2, 3 down the
        // packs, so they share only the three shortest windows below.
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 1, sellType = 1, price = "800", price_nt = "800", itemId = idDiamond, amount = 800, extra_amount = 400, identifier = "pack.diamond_800", isDouble = 1, first_amount = 104, refillActiveID = 1, sequence = 1, iconbanner = "diamond_08_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 2, sellType = 1, price = "700", price_nt = "700", itemId = idDiamond, amount = 700, extra_amount = 350, identifier = "pack.diamond_700", isDouble = 1, first_amount = 104, refillActiveID = 2, sequence = 2, iconbanner = "diamond_07_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 3, sellType = 1, price = "600", price_nt = "600", itemId = idDiamond, amount = 600, extra_amount = 300, identifier = "pack.diamond_600", isDouble = 1, first_amount = 104, refillActiveID = 3, sequence = 3, iconbanner = "diamond_06_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 4, sellType = 1, price = "500", price_nt = "500", itemId = idDiamond, amount = 500, extra_amount = 250, identifier = "pack.diamond_500", isDouble = 1, first_amount = 104, refillActiveID = 1, sequence = 4, iconbanner = "diamond_05_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 5, sellType = 1, price = "400", price_nt = "400", itemId = idDiamond, amount = 400, extra_amount = 200, identifier = "pack.diamond_400", isDouble = 1, first_amount = 104, refillActiveID = 2, sequence = 5, iconbanner = "diamond_04_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 6, sellType = 1, price = "300", price_nt = "300", itemId = idDiamond, amount = 300, extra_amount = 150, identifier = "pack.diamond_300", isDouble = 1, first_amount = 104, refillActiveID = 3, sequence = 6, iconbanner = "diamond_03_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 7, sellType = 1, price = "200", price_nt = "200", itemId = idDiamond, amount = 200, extra_amount = 100, identifier = "pack.diamond_200", isDouble = 1, first_amount = 104, refillActiveID = 1, sequence = 7, iconbanner = "diamond_02_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 8, sellType = 1, price = "100", price_nt = "100", itemId = idDiamond, amount = 100, extra_amount = 50, identifier = "pack.diamond_100", isDouble = 1, first_amount = 104, refillActiveID = 2, sequence = 8, iconbanner = "diamond_01_Icon", refillActiveTime = 0 ,dailyDiamond = 0});
        // The month card differs from the packs: sellType 4, price "100" but price_nt "720", and
        // amount 667 plus extra_amount 53 gives 720. Only this entry has a nonzero dailyDiamond.
        getCashItemListRes.itemList.Add(new CashItemClass { serialID = 9, sellType = 4, price = "100", price_nt = "720", itemId = idDiamond, amount = 667, extra_amount = 53, identifier = "pack.monthcard", isDouble = 1, first_amount = 104, refillActiveID = 1, sequence = 9, iconbanner = "-1", refillActiveTime = 0 , dailyDiamond = 100 });
        getCashItemListRes.isReceiveFristGift = 0;
        // One status entry with days 0, while a successful Get_PurchaseRes reply sends days 30.
        getCashItemListRes.monthCard.Add (new MonthCardClass(){days = 0,status = 0});
        // Each window starts at build time. IDs 1 and 3 last 60 s, ID 2 lasts 120 s, and IDs 4 and
        // 5 last 3600 s. After the network delay a 60 s window has that much less left on arrival.
        // No shop entry names IDs 4 or 5; Get_CashIAPActivityRewardBC does.
        getCashItemListRes.refillActiveData.Add(new RefillActiveDataClass { refillActiveID = 1, startDate = Utility.DateTimeToServerLong(DateTime.Now), endDate = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(0, 0, 60)), rewardItemChangeID = 200400001, rewardItemAmount = 99 });
        getCashItemListRes.refillActiveData.Add(new RefillActiveDataClass { refillActiveID = 2, startDate = Utility.DateTimeToServerLong(DateTime.Now), endDate = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(0, 0, 120)), rewardItemChangeID = 200400002, rewardItemAmount = -1 });
        getCashItemListRes.refillActiveData.Add(new RefillActiveDataClass { refillActiveID = 3, startDate = Utility.DateTimeToServerLong(DateTime.Now), endDate = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(0, 0, 60)), rewardItemChangeID = 200400003, rewardItemAmount = 1 });
        getCashItemListRes.refillActiveData.Add(new RefillActiveDataClass { refillActiveID = 4, startDate = Utility.DateTimeToServerLong(DateTime.Now), endDate = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(0, 0, 3600)), rewardItemChangeID = 200400004, rewardItemAmount = 2 });
        getCashItemListRes.refillActiveData.Add(new RefillActiveDataClass { refillActiveID = 5, startDate = Utility.DateTimeToServerLong(DateTime.Now), endDate = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(0, 0, 3600)), rewardItemChangeID = 200400005, rewardItemAmount = -1 });
        rootPacket.CashItemListRes = getCashItemListRes;

        // The wait comes after the reply is built and before delivery, which mimics network
        // latency.
        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        // The cast runs only when the coroutine resumes after the wait, so a non-NetWorkModule in
        // iObjs[1] throws InvalidCastException then, not at start.
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
    /// <summary>
    /// Reports a successful purchase with one granted item and a 30-day month card, whatever was
    /// bought, when the packet carries a store receipt; else refuses it (failLog) and grants nothing.
    /// </summary>
    IEnumerator Get_PurchaseRes(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        PurchaseRes getPurchaseRes = new PurchaseRes();
        // iObjs[0] must be a PurchasePacket here, the same object GetDefault_RootPacket received,
        // or the cast throws.
        getPurchaseRes.errorCode = ReceiptErrorCode(((PurchasePacket)iObjs[0]).billingData);
        // Any nonzero code leaves itemList and monthCard empty, so a refused purchase carries only
        // its errorCode.
        if (getPurchaseRes.errorCode == 0)
        {
            getPurchaseRes.itemList.Add(SetGetObjItemData());
            getPurchaseRes.monthCard.Add (new MonthCardClass(){days = 30,status = 0});
        }
        rootPacket.PurchaseRes = getPurchaseRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
    /// <summary>
    /// Replies with two subscription offers whatever the request holds; both have state 0.
    /// </summary>
    IEnumerator Get_SubscriptionListRes(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        SubscriptionListRes getSubscriptionListRes = new SubscriptionListRes ();
        // Each identifier is "pack.subscribe_" followed by the entry's subscriptionID, e.g.
        // 745000005; keep the two in step when adding offers.
        getSubscriptionListRes.itemList.Add (new SubscriptionClass{ sid = 1, subscriptionID = 745000005, price = "800", price_nt = "800", identifier = "pack.subscribe_745000005", state = 0 });
        getSubscriptionListRes.itemList.Add (new SubscriptionClass{ sid = 2, subscriptionID = 745000004, price = "700", price_nt = "700", identifier = "pack.subscribe_745000004", state = 0 });
        rootPacket.SubscriptionListRes = getSubscriptionListRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);        
    }
    /// <summary>
    /// Reports success with no other data when the packet carries a store receipt; else refuses it (failLog).
    /// </summary>
    IEnumerator Get_SubscriptionRes(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        SubscriptionRes getSubscriptionRes = new SubscriptionRes ();
        // The reply carries only this code; no other field is set on success or failure.
        getSubscriptionRes.errorCode = ReceiptErrorCode(((SubscriptionPacket)iObjs[0]).billingData);
        rootPacket.SubscriptionRes = getSubscriptionRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);        
    }
    /// <summary>
    /// Sends a reward broadcast pairing shop serials with refill window IDs.
    /// </summary>
    IEnumerator Get_CashIAPActivityRewardBC(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        CashIAPActivityRewardBC getCashIAPActivityRewardBC = new CashIAPActivityRewardBC();
        // The two lists pair by index and must stay the same length: serial 1 goes with window 4,
        // serial 3 with window 5, and serial 50 with window 4.
        getCashIAPActivityRewardBC.serialID.AddRange (new int[] {1,3,50});
        getCashIAPActivityRewardBC.refillActiveID.AddRange (new int[] {4,5,4});
        rootPacket.CashIAPActivityRewardBC = getCashIAPActivityRewardBC;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);        
    }
    /// <summary>
    /// Reports a fixed diamond balance. Purchases through Get_PurchaseRes do not change it, because
    /// nothing here stores a balance.
    /// </summary>
    IEnumerator Get_GetDiamodAmountRes(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);

        GetDiamodAmountRes getGetDiamodAmountRes = new GetDiamodAmountRes();
        getGetDiamodAmountRes.errorCode = 0;
        // 100 in padDiamod and 500 in freeDiamod, for a total of 600.
        getGetDiamodAmountRes.padDiamod = 100;
        getGetDiamodAmountRes.freeDiamod = 500;
        rootPacket.GetDiamodAmountRes = getGetDiamodAmountRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
    /// <summary>
    /// Builds the whole starting account in one reply: player, leader icon, 200 random equipment
    /// pieces, one entry per usable item row, five roles and teams, activities, goddess and
    /// training slots.
    /// </summary>
    private IEnumerator Get_LoginRes(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        // The server time rides in the same root packet as LoginRes and CheckFunctionStateRes, so
        // the client receives all three together.
        rootPacket.ServerTimeRes = new ServerTimeRes(){ serverTime =  Utility.DateTimeToServerLong(DateTime.Now)};
        // Equipment and item rows come from this module's settings tables, so those tables must be
        // loaded before a login request is answered.
        SettingsModule m_SettingModule = Singleton<SettingsModule>.Ins;
        LoginRes _loginRes = new LoginRes ();

        _loginRes.errorCode = 10;
        // Guarantees playerInitClass is non-null whether or not the LoginRes constructor creates
        // one.
        if (_loginRes.playerInitClass == null) 
        {
            _loginRes.playerInitClass = new PlayerClass ();
        }
        _loginRes.playerInitClass.token = "asddd";
        _loginRes.playerInitClass.playerID = 11;
        _loginRes.playerInitClass.name = "玩家名稱@";
        _loginRes.playerInitClass.playerExp = 50;
        _loginRes.playerInitClass.icon =0;
        _loginRes.playerInitClass.vipExp = 1800;
        _loginRes.playerInitClass.fightingForce = 11111;
        _loginRes.playerInitClass.lastLoginTime = 0L;
        // Must equal roleInitClass[0].roleSid and myIconInfo.leaderRole.roleSid below (1222321);
        // change all three together.
        _loginRes.playerInitClass.roleRepresentativeSid = 1222321;

        // The leader is the representative role (the world boss's team starts with it).
        _loginRes.myIconInfo = new IconClass ()
        {
            leaderRole = new RoleClass()
            {
                roleSid  = 1222321,
                roleID   = 130000101,
                roleLV   = 14,
                skillsLV = new SkillClass()
            }
        };


        _loginRes.playerInitClass.loginDays = 1;
        _loginRes.playerInitClass.isTodayFristLogin = 0;

        // The notice board page; {0} takes the language code.
        _loginRes.homePageActivityWebURL = "https://notice.game.example/{0}/index.html";

        //設定初始的裝備
        EquipData[] _aryOfEquipSettingData = m_SettingModule.GetSettingsData<EquipData>().ToArray();
        int _lengthOfEquipSetting = _aryOfEquipSettingData.Length;
        // The array size and the loop bound are both 200 and must match.
        EquipClass[] _aryOfEquipClass = new EquipClass[200];
        // Sids run 1001 to 1200, one per piece.
        int _equipSid = 1001;

        for (int equipNum = 0; equipNum < 200; equipNum++)
        {
            // Unity's integer Random.Range excludes its maximum, so the index runs from 0 to
            // length minus 1. An empty equipment table gives Range(0, 0), which returns 0, and
            // indexing then throws. roleSid -1 leaves each piece unassigned.
            _aryOfEquipClass[equipNum] = new EquipClass
            {
                equipSid = _equipSid++,
                equipID  = _aryOfEquipSettingData[UnityEngine.Random.Range(0, _lengthOfEquipSetting)].equipID,
                equipLV  = 2,
                roleSid  = -1
            };
        }
        // Every entry takes the next sid, so sids are unique: the client finds a piece by its sid alone. The pieces
        // are kept for the equipment requests that follow.
        _loginRes.equipInitClass.AddRange(_aryOfEquipClass);
        // A new list replaces the old one on every login, so pieces from an earlier login reply
        // are dropped.
        m_OwnEquipClass = new List<EquipClass>(_aryOfEquipClass);

        //設定初始的道具
        ItemData[] _aryOfItemSettingData = m_SettingModule.GetSettingsData<ItemData>().ToArray();
        int _lengthOfItemSetting = _aryOfItemSettingData.Length;
        List<ItemClass> _list_ItemClass = new List<ItemClass>();

        // itemSid is the settings row index, so a skipped row leaves a gap. For example, if row 2
        // has useType 6, the sids run 0, 1, 3.
        for (int _itemNum  = 0; _itemNum < _aryOfItemSettingData.Length; _itemNum ++)
        {
            if (_aryOfItemSettingData[_itemNum].useType != 6) 
            { //保養券type #6 不塞
                _list_ItemClass.Add(new ItemClass
                    {
                        itemSid     = _itemNum,
                        itemID      = _aryOfItemSettingData[_itemNum].itemID,
                        itemAmount  = UnityEngine.Random.Range(999, 99999)
                    });            
            }
        }

        // The first two kept entries get fixed item IDs but keep their sids and random amounts.
        // This needs at least two rows whose useType is not 6, or indexing throws
        // ArgumentOutOfRangeException.
        _list_ItemClass[0].itemID    = 200000001;
        _list_ItemClass[1].itemID    = 200000050;
        // The player's exp goes with the items, where the client reads it (its row may be one of the two above).
        _list_ItemClass.Add(new ItemClass { itemSid = _aryOfItemSettingData.Length, itemID = 200000017, itemAmount = _loginRes.playerInitClass.playerExp });

        // The exp entry's sid equals the table length, one past every row index, so it cannot
        // clash. For example, with 40 rows the kept sids stay at or below 39 and the exp entry
        // takes 40.
        _loginRes.itemInitClass.AddRange(_list_ItemClass);

        //技能
        SkillClass[] _aryOfSkills     = new SkillClass[5];
        // Five skill level sets; the first, used by the leader, is highest.
        _aryOfSkills[0]               = new SkillClass{ activeLV = 5, loopLV = 4, passive1LV = 3, passive2LV = 1,  awakeningLV = 1 };
        _aryOfSkills[1]               = new SkillClass{ activeLV = 4, loopLV = 3, passive1LV = 2, passive2LV = 1,  awakeningLV = 1 };
        _aryOfSkills[2]               = new SkillClass{ activeLV = 4, loopLV = 3, passive1LV = 2, passive2LV = 1,  awakeningLV = 1 };
        _aryOfSkills[3]               = new SkillClass{ activeLV = 4, loopLV = 3, passive1LV = 2, passive2LV = 1,  awakeningLV = 1 };
        _aryOfSkills[4]               = new SkillClass{ activeLV = 4, loopLV = 3, passive1LV = 2, passive2LV = 1,  awakeningLV = 1 };

        RoleClass[] _aryOfRoleClass = new RoleClass[5];
        // Role 0 matches the leader in myIconInfo in sid, ID and level. Roles 2, 3 and 4 all
        // reference the same _aryOfSkills[2] object, so changing its levels changes all three.
        _aryOfRoleClass[0] = new RoleClass { roleSid = 1222321, roleID = 130000101, roleLV = 14, roleStar = 1, roleExp = 2840, skillsLV= _aryOfSkills[0] };
        _aryOfRoleClass[1] = new RoleClass { roleSid = 1222323, roleID = 130000901, roleLV = 4, roleStar = 2, roleExp = 80  , skillsLV= _aryOfSkills[1] };
        _aryOfRoleClass[2] = new RoleClass { roleSid = 1222325, roleID = 130001901, roleLV = 1, roleStar = 3, roleExp = 10  , skillsLV= _aryOfSkills[2] };
        _aryOfRoleClass[3] = new RoleClass { roleSid = 1222326, roleID = 130003701, roleLV = 1, roleStar = 3, roleExp = 10  , skillsLV= _aryOfSkills[2] };
        _aryOfRoleClass[4] = new RoleClass { roleSid = 1222327, roleID = 130003801, roleLV = 1, roleStar = 3, roleExp = 10  , skillsLV= _aryOfSkills[2] };
        _loginRes.roleInitClass.AddRange(_aryOfRoleClass);

        TeamClass[] _aryOfTeamClass       = new TeamClass[5];

        // Team 1 is the one in use (teamUse 1) and holds all five role sids, in roleInitClass
        // order.
        int[] _Team1RoleID = new int[] { 1222321, 1222323, 1222325, 1222326, 1222327};
        _aryOfTeamClass[0] = new TeamClass { teamID = 1, teamUse = 1};
        _aryOfTeamClass[0].rolesSid.AddRange(_Team1RoleID);

        // Every team has five slots; -1 fills the slots with no role, so teams 2 to 5 hold only
        // the first two roles.
        int[] _Team2RoleID = new int[]    { 1222321, 1222323, -1, -1, -1};
        _aryOfTeamClass[1] = new TeamClass { teamID = 2, teamUse = 0};
        _aryOfTeamClass[1].rolesSid.AddRange(_Team2RoleID);

        int[] _Team3RoleID = new int[]    { 1222321, 1222323, -1, -1, -1};
        _aryOfTeamClass[2] = new TeamClass { teamID = 3, teamUse = 0};
        _aryOfTeamClass[2].rolesSid.AddRange(_Team3RoleID);

        int[] _Team4RoleID = new int[]    { 1222321, 1222323, -1, -1, -1};
        _aryOfTeamClass[3] = new TeamClass { teamID = 4, teamUse = 0};
        _aryOfTeamClass[3].rolesSid.AddRange(_Team4RoleID);

        int[] _Team5RoleID = new int[]    { 1222321, 1222323, -1, -1, -1};
        _aryOfTeamClass[4] = new TeamClass { teamID = 5, teamUse = 0};
        _aryOfTeamClass[4].rolesSid.AddRange(_Team5RoleID);

        _loginRes.teamInitClass.AddRange(_aryOfTeamClass);

        _loginRes.eventDeadlineID = 0;

        #region 活動列表
        {
            // newPlayer, missionActivity and the share quests below use endDateTime -1, unlike the
            // timed entries.
            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.newPlayer,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = -1,
                number = 1
            });

            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.missionActivity,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = -1,
                number = 1
            });

            // The next four activities run 30 days from build time.
            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.noviceLeveling,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0)),
                number = 1
            });

            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.everydaySigned,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0)),
                number = 1
            });

            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.eventSign,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0)),
                number = 1
            });

            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.countdownGift,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0)),
                number = 1
            });

            // monthCard, firstPurchase and vipLevelUpFirstGift run only 3 days. Here number
            // carries a fixed ID instead of the usual 1.
            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.monthCard,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(3, 0, 0, 0)),
                number = 554000001
            });

            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.firstPurchase,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(3, 0, 0, 0)),
                number = 1
            });

            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.vipLevelUpFirstGift,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(3, 0, 0, 0)),
                number = 688000001
            });

            // The dragon treasure, the energy feast, the world boss (its WorldBossGroupData row 1), the two carnivals (the
            // ceremonies) and the deposit and consumption rewards (the activity hub's deposit tab) run for 30 days from now;
            // a carnival's number is its CeremonyData row (the home's carnival button takes its title from it).
            foreach (eActivityType _activityType in new eActivityType[] { eActivityType.DragonTreasure, eActivityType.Eat, eActivityType.WorldBoss, eActivityType.Carnival, eActivityType.NewCarnival,
                eActivityType.EveryDayDeposit, eActivityType.EveryDayConsume, eActivityType.AccumulateDeposit, eActivityType.AccumulateConsume })
            {
                // The conditional picks number: Carnival takes GeneralCeremonyID, NewCarnival
                // takes NewbieCeremonyID, and every other type, e.g. EveryDayDeposit, takes 1.
                _loginRes.sysActClass.Add(new SystemActivitiesClass
                {
                    activityID = (int)_activityType,
                    startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                    endDateTime = Utility.DateTimeToServerLong(DateTime.Now + new TimeSpan(30, 0, 0, 0)),
                    number = _activityType == eActivityType.Carnival ? GeneralCeremonyID : _activityType == eActivityType.NewCarnival ? NewbieCeremonyID : 1
                });
            }

            // The only activity with start and end both 0 rather than stamped from now.
            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)E_SystemActivitiesClassID.purchaseMidasGift,
                startDateTime = 0,
                endDateTime = 0,
                number = 252000002
            });

            // The share quests (the activity hub's share tab), open-ended.
            _loginRes.sysActClass.Add(new SystemActivitiesClass
            {
                activityID = (int)eActivityType.FbShare,
                startDateTime = Utility.DateTimeToServerLong(DateTime.Now),
                endDateTime = -1,
                number = 1
            });
        }
        #endregion

        // Two goddesses; sid 301 is the one with useState 1.
        List<GoddessStateClass> _tmpStateClass = new List<GoddessStateClass>();
        _tmpStateClass.Add(new GoddessStateClass { goddessSid = 301, goddessID = 190000001, useState = 1 });
        _tmpStateClass.Add(new GoddessStateClass { goddessSid = 302, goddessID = 190000002, useState = 0 });

        _loginRes.goddessInitClass = new GoddessClass{ goddessMoodID = 193000002, goddessLV = 1, goddessExp = 2, moodBuffCount = 0};
        _loginRes.goddessInitClass.goddessStateClass.AddRange(_tmpStateClass);

        //女神時裝 roleID 設定如下
        //1222321(130000101) => 189000001(女神婚紗)
        //1222323(130000901) => 無
        //1222325(130001901) => 無
        //-1              => 189000002(女神旗袍)
        //-1              => 189000003(女神原創)
        List<CostumeClass> _CosStateClass = new List<CostumeClass>();
        _CosStateClass.Add(new CostumeClass { costumeSid = 1890, costumeID = 189000001, roleSid = 1222321 });
        _CosStateClass.Add(new CostumeClass { costumeSid = 1891, costumeID = 189000002, roleSid = -1 });
        _CosStateClass.Add(new CostumeClass { costumeSid = 1892, costumeID = 189000003, roleSid = -1 });

        // Four training slots on roles 1222325, 1222323, 1222326 and 1222327, all sids from
        // roleInitClass and none the leader. Their next training falls 4 min, 4 h, 20 s and 3 h
        // after build time, so the 20 s one has less left once the network delay passes.
        _loginRes.stakeData.AddRange(new StakeClass[]
                                    { new StakeClass { stakeLV = 6 , roleSID = 1222325, nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now.Add(new TimeSpan(days: 0, hours:  0, minutes: 04, seconds: 00))), trainingType = (int)eSYSTEM_SETTING_TYPE.Stake    , trainingSetDataID = 112000001}
                                    , new StakeClass { stakeLV = 2 , roleSID = 1222323, nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now.Add(new TimeSpan(days: 0, hours:  4, minutes: 00, seconds: 00))), trainingType = (int)eSYSTEM_SETTING_TYPE.IceCream , trainingSetDataID = 112000002}
                                    , new StakeClass { stakeLV = 1 , roleSID = 1222326, nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now.Add(new TimeSpan(days: 0, hours:  0, minutes: 00, seconds: 20))), trainingType = (int)eSYSTEM_SETTING_TYPE.IceCream , trainingSetDataID = 112000003}
                                    , new StakeClass { stakeLV = 3 , roleSID = 1222327, nextTrainingTime = Utility.DateTimeToServerLong(DateTime.Now.Add(new TimeSpan(days: 0, hours:  3, minutes: 00, seconds: 00))), trainingType = (int)eSYSTEM_SETTING_TYPE.Peri      , trainingSetDataID = 112000004 }
                                    }
                                    );

        rootPacket.LoginRes = _loginRes;

        // Nine function flags, all set to 1.
        CheckFunctionStateRes _getCheckFunctionStateRes = new CheckFunctionStateRes();
        int[] _tmpIDs = new int[]{1,1,1,1,1,1,1,1,1};
        _getCheckFunctionStateRes.functionStateList.AddRange(_tmpIDs);
        rootPacket.CheckFunctionStateRes = _getCheckFunctionStateRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
    /// <summary>
    /// Replies to the account-level login with account 10, eight servers and a suggested server.
    /// </summary>
    private IEnumerator Get_AccountClientInfoLoginRes (object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        var getAccountClientInfoLoginRes = new AccountClientInfoLoginRes ();

        getAccountClientInfoLoginRes.errorCode = 0;
        getAccountClientInfoLoginRes.accountID = 10;
        // Server IDs run 1 to 8 and serverState takes every value from 0 to 4 at least once, so
        // each state can be seen in the list.
        getAccountClientInfoLoginRes.allServerList.AddRange (new List<ServerListClass>() 
            {
                new ServerListClass() 
                {
                    serverID = 1,
                    serverName = "Virtual-天",
                    serverState = 0,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 2,
                    serverName = "Virtual-地",
                    serverState = 1,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 3,
                    serverName = "Virtual-水",
                    serverState = 2,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 4,
                    serverName = "Virtual-火",
                    serverState = 3,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 5,
                    serverName = "Virtual-雷",
                    serverState = 4,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 6,
                    serverName = "Virtual-風",
                    serverState = 0,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 7,
                    serverName = "Virtual-山",
                    serverState = 3,
                    serverNote = "假資料"
                },
                new ServerListClass() 
                {
                    serverID = 8,
                    serverName = "Virtual-澤",
                    serverState = 4,
                    serverNote = "假資料"
                },
            }
        );
        // A separate object copying server 1's fields, not the list's instance; keep the two in
        // step when editing either.
        getAccountClientInfoLoginRes.suggestedServer = new ServerListClass() 
        {
            serverID = 1,
            serverName = "Virtual-天",
            serverState = 0,
            serverNote = "假資料"
        };
        rootPacket.AccountClientInfoLoginRes = getAccountClientInfoLoginRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
    /// <summary>
    /// Binds the visitor's game account to the social or web-login account the packet names; this fake server keeps
    /// one account, so the binding always takes.
    /// </summary>
    private IEnumerator Get_BindingAccountRes (object[] iObjs)
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        // No request field is read; errorCode is 0 for every binding.
        rootPacket.BindingAccountRes = new BindingAccountRes () { errorCode = 0 };

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
    private IEnumerator Get_GetLoginRewardRes(object[] iObjs) 
    {
        RootPacket rootPacket = GetDefault_RootPacket (iObjs [0]);
        var _getGetLoginRewardRes    = new GetLoginRewardRes ();
        // Reads the player's stored loginDays when the reply is built, before the wait, and adds
        // one; e.g. 1 gives 2.
        _getGetLoginRewardRes.days   = Singleton<PlayerModule>.Ins.loginDays + 1;
        rootPacket.GetLoginRewardRes = _getGetLoginRewardRes;

        yield return new WaitForSeconds (TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule =  (NetWorkModule)iObjs [1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);

    }
    /// <summary>
    /// Sends a login-reward broadcast with no fields set.
    /// </summary>
    private IEnumerator Get_LoginRewardBC(object[] iObjs)
    {
        RootPacket rootPacket = GetDefault_RootPacket(iObjs[0]);
        var _getLoginRewardBC = new LoginRewardBC();
        rootPacket.LoginRewardBC = _getLoginRewardBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule netWorkModule = (NetWorkModule)iObjs[1];
        netWorkModule.OnReceive_Virtual_RootPacket(rootPacket);
    }
}

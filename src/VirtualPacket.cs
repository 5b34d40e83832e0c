/*
 * Stands in for the game server: each Get_…Res coroutine takes the request in iObjs[0] and the
 * NetWorkModule in iObjs[1], builds a RootPacket from the request with GetDefault_RootPacket,
 * fills in the matching response and hands it to OnReceive_Virtual_RootPacket. Most answers are
 * fixed or random, but a few fields carry state from one call to the next.
 * Get_SetRepresentativeRes feeds Get_GetAccountDataRes, Get_CreateAllianceRes feeds
 * Get_AllianceHomeRes, and the home's member count feeds Get_MemberListRes. Get_AdsRewardRes and
 * Get_AdsRewardCountRes share the ad-view counts. The account, representative, nickname, question,
 * gift-code, settings and social-icon handlers deliver first and then wait delaySecNetWork, while
 * the ad and alliance handlers wait first, so only their replies arrive late.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using com.teldatia.game.protobuf;

public partial class VirtualPacket : MonoBehaviour
{
    /// <summary>
    /// Alliance size last reported by Get_AllianceHomeRes, which is 20. Once it is above 0,
    /// Get_MemberListRes uses it as the member count for the alliance's own list, so the list
    /// length matches the home view.
    /// </summary>
    int m_memberAmount;
    StakeClass[] m_openStake;
    List<CostumeClass> m_OwnCostumeClass = new List<CostumeClass>();
    int m_exchangeCount = 1;
    int invitedCount = 4;
    int sharedCount = 2;
    int a_Sid = 1000;
    int wishCount = 10;
    int m_rewardItemSid = 1;
    /// <summary>
    /// Next sid for items granted by Get_AdsRewardRes. Each grant there takes the current value and
    /// then advances it, so successive grants get increasing sids.
    /// </summary>
    int m_itemSid = 1;
    int b = 1;
    int m_storeResetCount = 1;
    int m_cfRewardClickCount = 1;
    int m_cfRewardItemSid = 1;
    // The views of each kind of rewarded ad left today, by AdsRewardPacket type (1 skill, 2 store, 3 stage).
    int[] m_adsRemain = { 0, 4, 4, 4 };
    // Other players' roles: the heroes RoleMainData ships.
    int[] m_ary_RoleMainID = new int[] { 130000101, 130000102, 130000200, 130000300, 130000901, 130001901, 130003701, 130003801 };
    int yimohp = 1500;
    int bossLv = 20;
    // The representative role the player set (the login's roleRepresentativeSid until then), the gift codes this server
    // holds and those already taken.
    int m_roleRepresentativeSid = 1222321;
    List<string> m_giftCodes = new List<string> { "WELCOME100" };
    List<string> m_exchangedGiftCodes = new List<string>();

    #region Get_GetAccountDataRes
    /// <summary>
    /// Builds the account summary. The alliance name and invitation code are fixed, and the
    /// representative role comes from m_roleRepresentativeSid as last set by
    /// Get_SetRepresentativeRes. Level, name, ID, VIP and fight power are read from PlayerModule at
    /// call time.
    /// </summary>
    IEnumerator Get_GetAccountDataRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAccountDataRes _GetAccountDataRes = new GetAccountDataRes();
        _GetAccountDataRes.allianceName = "@聯萌名稱";
        _GetAccountDataRes.fightingForce = Singleton<PlayerModule>.Ins.fightPower;
        _GetAccountDataRes.invitationCode = "EW92X6C";
        _GetAccountDataRes.nickname = Singleton<PlayerModule>.Ins.Name;
        _GetAccountDataRes.playerLV = Singleton<PlayerModule>.Ins.lv;
        _GetAccountDataRes.playerID = Singleton<PlayerModule>.Ins.playerID;
        _GetAccountDataRes.roleRepresentativeSid = m_roleRepresentativeSid;
        _GetAccountDataRes.vipLV = Singleton<PlayerModule>.Ins.vip;
        _rootPacket.GetAccountDataRes = _GetAccountDataRes;

        // The JSON string is built only for the log line below; the packet goes to the client as
        // the object itself.
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_GetAccountDataRes);
        Debug.Log("_GetAccountDataRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];

        // Delivered before the wait, so the client gets the reply at once. The WaitForSeconds only
        // keeps the coroutine running for delaySecNetWork afterwards.
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion
    #region Get_SetRepresentativeRes
    /// <summary>
    /// Always answers with errorCode 0 and remembers the requested role, so the next
    /// Get_GetAccountDataRes reports it as roleRepresentativeSid.
    /// </summary>
    IEnumerator Get_SetRepresentativeRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SetRepresentativeRes _SetRepresentativeRes = new SetRepresentativeRes();
        _SetRepresentativeRes.errorCode = 0;
        // Read from the request carried on the root packet and stored as sent, with no range
        // check.
        m_roleRepresentativeSid = _rootPacket.SetRepresentativePacket.roleRepresentativeSid;
        _rootPacket.SetRepresentativeRes = _SetRepresentativeRes;

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_SetRepresentativeRes);
        Debug.Log("_SetRepresentativeRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion

    #region Get_SetNicknameRes
    /// <summary>
    /// The nickname is only checked, never stored here. The reply holds just the error code,
    /// NoError or BadWords.
    /// </summary>
    IEnumerator Get_SetNicknameRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SetNicknameRes _SetNicknameRes = new SetNicknameRes();
        // A name with a banned word (SysBanWordData) or a character other than Chinese, letters and digits is refused.
        _SetNicknameRes.errorCode = Singleton<WordStringCheckModule>.Ins.isNamedLegal(_rootPacket.SetNicknamePacket.nickname) ? SetNicknameRes.NoError : SetNicknameRes.BadWords;
        _rootPacket.SetNicknameRes = _SetNicknameRes;

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_SetNicknameRes);
        Debug.Log("_SetNicknameRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion

    #region Get_GetQuestionRes
    /// <summary>
    /// Answers every query with the same four question and answer pairs. Each answerTime is later
    /// than its questionTime (653 to 655, 655 to 657, 659 to 662, 673 to 679), so the entries read
    /// as an ordered exchange.
    /// </summary>
    IEnumerator Get_GetQuestionRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetQuestionRes _GetQuestionRes = new GetQuestionRes();

        // The first entry has an empty answer, so the list includes the case of a question still
        // waiting for a reply.
        List<ServiceQuestionClass> _fakeQAList = new List<ServiceQuestionClass>()
        {
            new ServiceQuestionClass() { question = "玩家問題0，想辦法補滿十個字", questionTime = 653, answer =string.Empty, answerTime = 655 },
            new ServiceQuestionClass() { question = "玩家問題一，想辦法補滿十個字", questionTime = 655, answer = "客服回應，沒有字數限制", answerTime = 657 },
            new ServiceQuestionClass() { question = "玩家問題二 ，想辦法補滿十個字", questionTime = 659, answer = "客服回應，沒有字數限制", answerTime = 662 },
            new ServiceQuestionClass() { question = "玩家問題三 ，想辦法補滿十個字", questionTime = 673, answer = "客服回應，沒有字數限制", answerTime = 679 },
        };
        _GetQuestionRes.serviceQuestion.AddRange(_fakeQAList);

        _rootPacket.GetQuestionRes = _GetQuestionRes;

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_GetQuestionRes);
        Debug.Log("_GetQuestionRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion
    #region Get_PutQuestionRes
    /// <summary>
    /// Every submitted question gets errorCode 0 and nothing is kept, so Get_GetQuestionRes goes on
    /// returning the same four entries.
    /// </summary>
    IEnumerator Get_PutQuestionRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        PutQuestionRes _PutQuestionRes = new PutQuestionRes();
        _PutQuestionRes.errorCode = 0;

        _rootPacket.PutQuestionRes = _PutQuestionRes;

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_PutQuestionRes);
        Debug.Log("_PutQuestionRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion

    #region Get_GiftCodeRes
    /// <summary>
    /// Every gift code gets errorCode 0 whatever the request holds; no other field of the reply is
    /// filled.
    /// </summary>
    IEnumerator Get_GiftCodeRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        GiftCodeRes _GiftCodeRes = new GiftCodeRes();
        _GiftCodeRes.errorCode = 0;

        _rootPacket.GiftCodeRes = _GiftCodeRes;

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_GiftCodeRes);
        Debug.Log("_GiftCodeRes(VirtualServer) = " + _receiveStr);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion

    #region Get_SyncPlayerSettingsRes
    /// <summary>
    /// Answers a settings sync with result 0 and an empty settingsString. Unlike the handlers
    /// above, it writes nothing to the log.
    /// </summary>
    IEnumerator Get_SyncPlayerSettingsRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        SyncPlayerSettingsRes _res = new SyncPlayerSettingsRes();
        _res.result = 0;
        _res.settingsString = string.Empty;

        _rootPacket.SyncPlayerSettingsRes = _res;

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion

    #region Get_SwitchShowMySocialIconRes
    IEnumerator Get_SwitchShowMySocialIconRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        // The switch is taken as sent; the answer has no fields.
        _rootPacket.SwitchShowMySocialIconRes = new SwitchShowMySocialIconRes();

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }
    #endregion

    #region Get_AdsRewardRes
    IEnumerator Get_AdsRewardRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AdsRewardRes _AdsRewardRes = new AdsRewardRes();
        // The response is attached before it is filled in; it is the same object, so the fields
        // set below still reach the client.
        _rootPacket.AdsRewardRes = _AdsRewardRes;

        _AdsRewardRes.errorCode = 0;
        // A watched ad uses one of its kind's views (type 1 skill points, 2 the diamond store's free
        // pack, 3 stage drops) and, while views remain, grants its reward: the skill points' top
        // (OtherSettings 5), the free pack's diamonds (OtherSettings 218); stage drops are reset by
        // the client itself.
        int _type = ((AdsRewardPacket)iObjs[0]).type;
        // When the kind has no views left, the count is not touched, no reward is added and
        // errorCode stays 0; only remain, reporting 0, shows the refusal. _type indexes
        // m_adsRemain directly, so it must be 0 to 3, and slot 0 starts at 0, so a type 0 grants
        // nothing.
        if (m_adsRemain[_type] > 0)
        {
            m_adsRemain[_type]--;
            // Type 1 pays item 200000014 with the amount from OtherSettings row 5. Types 2 and 3
            // pick item 200000001 and row 218, though type 3 adds nothing below.
            int _itemID = _type == 1 ? 200000014 : 200000001;
            int _amount = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<OtherSettingsData>(ExcelEnum.OtherSettingsData.otherSettingsID, _type == 1 ? 5 : 218).value;
            // The amount sent is the new total, the held amount plus the reward, not the reward
            // alone. Holding 30 of the item with a reward of 50 sends itemAmount 80. Type 3 still
            // spends a view above but sends no item.
            if (_type != 3)
                _AdsRewardRes.addList.Add(new GetObjClass { itemList = { new ItemClass { itemSid = m_itemSid++, itemID = _itemID, itemAmount = Singleton<ItemModule>.Ins.GetItem(_itemID).amount + _amount } } });
        }
        // limitCount is fixed at 5 while every count starts at 4, the same pair
        // Get_AdsRewardCountRes reports for each kind.
        _AdsRewardRes.remain = new AdRewardCountClass { limitCount = 5, remainCount = m_adsRemain[_type] };

        // Here the delay comes before delivery, so the client sees the reply only after
        // delaySecNetWork.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_AdsRewardCountRes
    /// <summary>
    /// Reports the views left from the same m_adsRemain slots that Get_AdsRewardRes spends, so each
    /// watched ad shows here as one fewer. Slot 1 maps to skillRecover, 2 to iapStore and 3 to
    /// stageDrops.
    /// </summary>
    IEnumerator Get_AdsRewardCountRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AdsRewardCountRes _AdsRewardCountRes = new AdsRewardCountRes();
        _rootPacket.AdsRewardCountRes = _AdsRewardCountRes;

        // All three ad categories start with 4 of 5 views left; each watched ad uses one.
        _AdsRewardCountRes.skillRecover = new AdRewardCountClass { limitCount = 5, remainCount = m_adsRemain[1] };
        _AdsRewardCountRes.stageDrops = new AdRewardCountClass { limitCount = 5, remainCount = m_adsRemain[3] };
        _AdsRewardCountRes.iapStore = new AdRewardCountClass { limitCount = 5, remainCount = m_adsRemain[2] };

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion

    #region 聯盟boss
    #region Get_CheckAllianceBattleStateRes
    /// <summary>
    /// Always reports a single alliance boss, with bossState 0 and a start time three hours ahead.
    /// The counts are fixed: 5 openings, 5 player attacks and 5 attacking members.
    /// </summary>
    IEnumerator Get_CheckAllianceBattleStateRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        CheckAllianceBattleStateRes _getCheckAllianceBattleStateRes = new CheckAllianceBattleStateRes();
        _getCheckAllianceBattleStateRes.errorCode = 0;
        // TimeSpan(0, 3, 0, 0) is days, hours, minutes and seconds, so this is now plus 3 hours.
        // DateTime.Now is the device clock, not the TimeModule server time used by the alliance
        // log.
        long _startBattleTime = Utility.DateTimeToServerLong(System.DateTime.Now + new System.TimeSpan(0, 3, 0, 0));
        _getCheckAllianceBattleStateRes.allianceBattleStates.AddRange(new List<AllianceBattleState>
        {
            new AllianceBattleState
            {
                bossState = 0, startBattleTime = _startBattleTime, canOpenTimes = 5,
                isAutoStart = 0, showBattleTime = 19, bossGroupId = 611000001, bossRank = 1, bossId = 610000001,
                bossBlood =100, topKillRank = 1, atkMemberCount = 5, playerRemainTimes = 5
            }
        });

        _rootPacket.CheckAllianceBattleStateRes = _getCheckAllianceBattleStateRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_SetAllianceBattleParameterRes
    /// <summary>
    /// Accepts any battle parameters with errorCode 0 and stores nothing, so
    /// Get_CheckAllianceBattleStateRes still reports isAutoStart 0 afterwards.
    /// </summary>
    IEnumerator Get_SetAllianceBattleParameterRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        SetAllianceBattleParameterRes _getSetAllianceBattleParameterRes = new SetAllianceBattleParameterRes();
        _getSetAllianceBattleParameterRes.errorCode = 0;

        _rootPacket.SetAllianceBattleParameterRes = _getSetAllianceBattleParameterRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_OpenAllianceBattleRes
    /// <summary>
    /// Opens the boss battle with errorCode 0 and a cost list of one entry that holds a single
    /// diamond item.
    /// </summary>
    IEnumerator Get_OpenAllianceBattleRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        OpenAllianceBattleRes _getOpenAllianceBattleRes = new OpenAllianceBattleRes();
        _getOpenAllianceBattleRes.errorCode = 0;
        _getOpenAllianceBattleRes.costList.Add(new GetObjClass());
        // A flat 100 diamonds, sent as the balance after payment rather than the price: a player
        // holding 500 is sent itemAmount 400. No balance check is made, so a holding below 100
        // gives a negative amount.
        int _diamondAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount - 100;
        _getOpenAllianceBattleRes.costList[0].itemList.Add(new ItemClass { itemID = 200000001, itemAmount = _diamondAmount });

        _rootPacket.OpenAllianceBattleRes = _getOpenAllianceBattleRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_BuyAtkAllianceBossTimesRes
    /// <summary>
    /// Buying extra attack times is priced like opening a battle: a flat 100 diamonds, sent as the
    /// remaining balance in the same one-entry cost list.
    /// </summary>
    IEnumerator Get_BuyAtkAllianceBossTimesRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        BuyAtkAllianceBossTimesRes _getBuyAtkAllianceBossTimesRes = new BuyAtkAllianceBossTimesRes();
        _getBuyAtkAllianceBossTimesRes.errorCode = 0;
        _getBuyAtkAllianceBossTimesRes.costList.Add(new GetObjClass());
        int _diamondAmount = Singleton<ItemModule>.Ins.GetItem(200000001).amount-100;
        _getBuyAtkAllianceBossTimesRes.costList[0].itemList.Add(new ItemClass { itemID = 200000001, itemAmount = _diamondAmount });

        _rootPacket.BuyAtkAllianceBossTimesRes = _getBuyAtkAllianceBossTimesRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_JoinAllicanceRoomRes
    /// <summary>
    /// Joining the room, leaving it and changing heroes (this handler and the next two) all answer
    /// errorCode 0 and change no state here.
    /// </summary>
    IEnumerator Get_JoinAllicanceRoomRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        JoinAllicanceRoomRes _getJoinAllicanceRoomRes = new JoinAllicanceRoomRes();
        _getJoinAllicanceRoomRes.errorCode = 0;

        _rootPacket.JoinAllicanceRoomRes = _getJoinAllicanceRoomRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_ExitAllicanceRoomRes
    IEnumerator Get_ExitAllicanceRoomRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ExitAllicanceRoomRes _getExitAllicanceRoomRes = new ExitAllicanceRoomRes();
        _getExitAllicanceRoomRes.errorCode = 0;

        _rootPacket.ExitAllicanceRoomRes = _getExitAllicanceRoomRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_ChangeAllianceUseHerosRes
    IEnumerator Get_ChangeAllianceUseHerosRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        ChangeAllianceUseHerosRes _getChangeAllianceUseHerosRes = new ChangeAllianceUseHerosRes();
        _getChangeAllianceUseHerosRes.errorCode = 0;

        _rootPacket.ChangeAllianceUseHerosRes = _getChangeAllianceUseHerosRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_GetAllianceBattleRankRes
    /// <summary>
    /// The rank reply is filled with errorCode 0 only; no rank entries are added.
    /// </summary>
    IEnumerator Get_GetAllianceBattleRankRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        GetAllianceBattleRankRes _getGetAllianceBattleRankRes = new GetAllianceBattleRankRes();
        _getGetAllianceBattleRankRes.errorCode = 0;

        _rootPacket.GetAllianceBattleRankRes = _getGetAllianceBattleRankRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #endregion
    #region 聯盟
    // The player's alliance as the lobby reports it: a created alliance's name and badge replace these.
    string m_allianceName = "我的聯盟";
    int m_allianceIcon = 694000004;
    #region Get_CreateAllianceRes
    /// <summary>
    /// Spends the alliance creation cost from the diamonds PlayerModule holds. If the cost is
    /// larger, the reply has errorCode -2 and the stored name and icon stay as they were.
    /// </summary>
    IEnumerator Get_CreateAllianceRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        CreateAllianceRes _createAllianceRes = new CreateAllianceRes();
        _rootPacket.CreateAllianceRes = _createAllianceRes;

        _createAllianceRes.errorCode = 0;
        int _cost = Singleton<AllianceModule>.Ins.GetCost_CreateAlliance().amount;
        int _nowDiamond = Singleton<PlayerModule>.Ins.diamond.amount;
        // Equal amounts pass: with 300 diamonds and a cost of 300, the alliance is created and
        // nowDiamond reports 0.
        if (_cost > _nowDiamond) _createAllianceRes.errorCode = -2;
        else
        {
            GetObjClass _objClass = new GetObjClass();
            // The amount is the balance after payment, not the price: 1000 held and a cost of 300
            // sends 700.
            _objClass.itemList.Add(new ItemClass { itemID = 200000001, itemAmount = _nowDiamond-_cost,itemSid = 0});
            _createAllianceRes.nowDiamond.Add(_objClass);
            // Kept so that the next Get_AllianceHomeRes shows the new alliance's name and badge.
            m_allianceName = _rootPacket.CreateAlliancePacket.name;
            m_allianceIcon = _rootPacket.CreateAlliancePacket.icon;
        }

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_AllianceListRes
    /// <summary>
    /// Builds a fresh random list of 40 to 100 alliances on each call, because the int form of
    /// Random.Range excludes its upper bound. Up to ten of them are marked as already applied to.
    /// </summary>
    IEnumerator Get_AllianceListRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceListRes _allianceListRes = new AllianceListRes();
        _rootPacket.AllianceListRes = _allianceListRes;

        AllianceClass[] _ary_canJoinAlliance = new AllianceClass[Random.Range(40, 101)];

        // A byte index is enough, since the length never exceeds 100.
        for (byte i = 0; i < _ary_canJoinAlliance.Length; i++)
        {
            _ary_canJoinAlliance[i] = new AllianceClass
            {
                name = "聯盟" + i,
                icon = 694000004,
                leaderPlayerID = 100 + i,
                leaderName = "聯盟領導" + i,
                allianceSid = i,
                level = UnityEngine.Random.Range(1, 10),
                bulletin = "公會訊息" + i,
                memberAmount = UnityEngine.Random.Range(5, 30),
                apply_setting = UnityEngine.Random.Range(0, 2),
                lv_limit = Random.Range(10, 50)
            };
            // Overwrites the 5 to 29 member count set above, so the counts actually sent run from
            // 1 to 19.
            _ary_canJoinAlliance[i].memberAmount = Random.Range(1, 20);
        }

        // Ten index draws; the HashSet drops repeats, so applyList holds between one and ten
        // distinct values. Since allianceSid equals the index, each value is also the sid of a
        // listed alliance.
        HashSet<int> _hashSet = new HashSet<int>();
        for (int i = 0; i < 10; i++)
            _hashSet.Add(Random.Range(0, _ary_canJoinAlliance.Length));

        _allianceListRes.applyList.AddRange(_hashSet);
        _allianceListRes.allianceList.AddRange(_ary_canJoinAlliance);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_AllianceOperationBRes
    /// <summary>
    /// Every alliance operation request gets errorCode 0 and changes no state here.
    /// </summary>
    IEnumerator Get_AllianceOperationRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceOperationRes _allianceOperationRes = new AllianceOperationRes();
        _rootPacket.AllianceOperationRes = _allianceOperationRes;

        _allianceOperationRes.errorCode = 0;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_EnterAllianceRes
    /// <summary>
    /// Entering the alliance returns a fixed bulletin with isChange 1, whatever the request holds.
    /// </summary>
    IEnumerator Get_EnterAllianceRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        EnterAllianceRes _enterAllianceRes = new EnterAllianceRes();
        _rootPacket.EnterAllianceRes = _enterAllianceRes;

        _enterAllianceRes.bulletin = "這是公佈欄資訊~~只能填50個字吧!?";
        _enterAllianceRes.isChange = 1;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_AllianceHomeRes
    /// <summary>
    /// Builds the home view from the name and icon last set by Get_CreateAllianceRes, or their
    /// defaults. Level, exp, 20 members and 3 donations are fixed, while the sid is drawn anew each
    /// call, 1 to 999.
    /// </summary>
    IEnumerator Get_AllianceHomeRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceHomeRes _allianceHomeRes = new AllianceHomeRes();
        _rootPacket.AllianceHomeRes = _allianceHomeRes;

        _allianceHomeRes.myAlliance = new AllianceClass
        {
            name = m_allianceName,
            leaderName = "金正恩",
            icon = m_allianceIcon,
            leaderPlayerID = Singleton<PlayerModule>.Ins.playerID,
            allianceSid = UnityEngine.Random.Range(1, 1000),
            level = 5,
            exp = 55000,
            memberAmount = 20
        };
        _allianceHomeRes.donateCount = 3;
        // Stored so that the next member list for the alliance itself has exactly these 20 entries
        // instead of a random count.
        m_memberAmount = _allianceHomeRes.myAlliance.memberAmount;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_AllianceEditRes
    IEnumerator Get_AllianceEditRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceEditRes _allianceEditRes = new AllianceEditRes();
        _rootPacket.AllianceEditRes = _allianceEditRes;

        _allianceEditRes.errorCode = 0;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_MemberListRes
    /// <summary>
    /// Lists alliance members for actionType 1, or applicants for any other type, with random
    /// levels, roles, donations and times. Positions are set only in the member list.
    /// </summary>
    IEnumerator Get_MemberListRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        MemberListRes _memberListRes = new MemberListRes();
        _rootPacket.MemberListRes = _memberListRes;

        // 10 to 100 entries unless the member count from the alliance home applies.
        int _length_memberAmount = Random.Range(10, 101);
        bool _isAllianceMember = _rootPacket.MemberListPacket.actionType == 1;
        // If Get_AllianceHomeRes has not run yet, m_memberAmount is still 0, so the random count
        // is kept instead.
        if (_isAllianceMember && m_memberAmount > 0) _length_memberAmount = m_memberAmount;
        MemberClass[] _aryMembers = new MemberClass[_length_memberAmount];
        // Each entry's leader role is a random row of all RoleMainData settings, so that table
        // must not be empty.
        List<RoleMainData> _roleSettings = Singleton<SettingsModule>.Ins.GetSettingsData<RoleMainData>();
        // Times go back whole hours: 36000000000 ticks is one hour, so member i logged in and
        // joined between 0 and i hours ago, and member 0 always shows the current time. Names
        // count from 1 while playerID starts at 0.
        for (int i = 0; i < _length_memberAmount; i++)
            _aryMembers[i] = new MemberClass
            {
                playerID = i,
                icon = new IconClass { leaderRole = new RoleClass { roleID = _roleSettings[UnityEngine.Random.Range(0, _roleSettings.Count)].roleMainID } },
                name = (_isAllianceMember ? "聯盟成員" : "審核玩家") + (i + 1),
                level = Random.Range(10, 101),
                position = 0,//玩家=1/團長=2/幹部=3/一般=0......
                last_login_time = Utility.DateTimeToServerLong(new System.DateTime(System.DateTime.Now.Ticks - Random.Range(0,i+1) * 36000000000)),
                member_time = Utility.DateTimeToServerLong(new System.DateTime(System.DateTime.Now.Ticks - Random.Range(0, i + 1) * 36000000000)),
                donateAmount = Random.Range(100, 5000)
            };

        if (_isAllianceMember)
        {
            // Index 1 gets position 2, and the third-last and second-last entries get 1, so with
            // 20 members indices 1, 17 and 18 are set and the rest stay 0. This needs at least
            // three entries, which both the random count (10 or more) and the home's 20 give.
            _aryMembers[1].position = 2;
            _aryMembers[_aryMembers.Length - 2].position = 1;
            _aryMembers[_aryMembers.Length - 3].position = 1;
        }

        _memberListRes.memberList.AddRange(_aryMembers);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #region Get_AllianceLogRes
    /// <summary>
    /// Builds 50 to 99 log entries with types 692000001 to 692000007. Each is dated at or after
    /// TimeModule's server time, offset by 0 to 2 days plus random hours, minutes and seconds.
    /// </summary>
    IEnumerator Get_AllianceLogRes(params object[] iObjs)
    {
        RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        AllianceLogRes _allianceLogRes = new AllianceLogRes();
        _rootPacket.AllianceLogRes = _allianceLogRes;

        AllianceLogClass[] _ary_Logs = new AllianceLogClass[Random.Range(50, 100)];

        for (byte i = 0; i < _ary_Logs.Length; i++)
        {
            _ary_Logs[i] = new AllianceLogClass
            {
                name = "[玩家" + (i + 1) + "]",
                type = Random.Range(692000001,692000008),
                create_date = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime + new System.TimeSpan(Random.Range(0, 3), Random.Range(0, 24), Random.Range(0, 60), Random.Range(0, 60)))
            };
            // Which extra fields are filled depends on the type. Types 1/2 get an amount in
            // content, 4/5 a target name, 6 both, 7 content only, and type 3 gets neither. The client reads a type 6's
            // content and a type 7's as numbers.
            if (_ary_Logs[i].type == 692000001 || _ary_Logs[i].type == 692000002)
                _ary_Logs[i].content = Random.Range(100, 5000).ToString();
            else if (_ary_Logs[i].type == 692000004 || _ary_Logs[i].type == 692000005)
                _ary_Logs[i].targetName = "[指定玩家]";
            else if (_ary_Logs[i].type == 692000006)
            {
                _ary_Logs[i].targetName = "[指定玩家]";
                _ary_Logs[i].content = Random.Range(0, 2).ToString(); // the position given: 0 leader, else second leader
            }
            else if (_ary_Logs[i].type == 692000007) _ary_Logs[i].content = "695000001"; // the box sent (AllianceBoxData)
        }

        _allianceLogRes.allianceLogList.AddRange(_ary_Logs);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
    #endregion
    #endregion
}

/*
 * Simulates server replies for activity, mall, draw-machine, social-share, friend and gem
 * requests. Each handler is a coroutine that takes iObjs with the request at index 0 and a
 * NetWorkModule at index 1, builds a RootPacket through GetDefault_RootPacket and fills one reply
 * field. The data comes from fixed values, UnityEngine.Random, the settings tables or live client
 * modules. Every handler ends by passing the packet to NetWorkModule.OnReceive_Virtual_RootPacket,
 * usually after a wait, but the three draw handlers deliver first and wait afterwards. The social
 * handlers share the class's invitedCount, sharedCount and a_Sid counters, so later replies see
 * the changes earlier ones made.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public partial class VirtualPacket : MonoBehaviour
{
    #region Activity

    /// <summary>
    /// Builds a server-wide contribution reply: a total of 2000 against five exchange goals, none
    /// marked as exchanged.
    /// </summary>
    private IEnumerator Get_WholeServerCPListRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.WholeServerCPListRes _wholeServerCPListRes = new com.teldatia.game.protobuf.WholeServerCPListRes();

        // Against the goals below (1000 up to 5000 in steps of 1000), a total of 2000 reaches
        // goals 1 and 2 and leaves goals 3 to 5 unreached.
        _wholeServerCPListRes.wholeServerTotalCP = 2000;

        com.teldatia.game.protobuf.WholeServerCPExchangeClass[] _wholeServerCPExchangeClass = new com.teldatia.game.protobuf.WholeServerCPExchangeClass[] {
                new com.teldatia.game.protobuf.WholeServerCPExchangeClass{
                    exchangeID = 1,
                    targetContributePoint = 1000,
                    isExchanged = 0,
                },
                new com.teldatia.game.protobuf.WholeServerCPExchangeClass{
                    exchangeID = 2,
                    targetContributePoint = 2000,
                    isExchanged = 0,
                },
                new com.teldatia.game.protobuf.WholeServerCPExchangeClass{
                    exchangeID = 3,
                    targetContributePoint = 3000,
                    isExchanged = 0,
                },
                new com.teldatia.game.protobuf.WholeServerCPExchangeClass{
                    exchangeID = 4,
                    targetContributePoint = 4000,
                    isExchanged = 0,
                },
                new com.teldatia.game.protobuf.WholeServerCPExchangeClass{
                    exchangeID = 5,
                    targetContributePoint = 5000,
                    isExchanged = 0,
                }
            };

        // SetGetObjData is called twice per goal, so each goal's exchangeList ends up with two
        // reward objects built by separate calls.
        foreach (com.teldatia.game.protobuf.WholeServerCPExchangeClass _type in _wholeServerCPExchangeClass)
        {
            _type.exchangeList.Add(SetGetObjData());
            _type.exchangeList.Add(SetGetObjData());
        }

        // The goals are added in array order, so exchangeID and targetContributePoint rise
        // together through the list.
        _wholeServerCPListRes.exchangeList.AddRange(_wholeServerCPExchangeClass);
        _rootPacket.WholeServerCPListRes = _wholeServerCPListRes;

        // The wait comes before delivery, so the client only sees the reply once the simulated
        // network delay has passed.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds a five-entry ranking whose contributePoint falls as rank rises (99999 for rank 1 down
    /// to 9 for rank 5), so rank order and point order agree.
    /// </summary>
    private IEnumerator Get_GetCPRankListRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.GetCPRankListRes _getCPRankListRes = new com.teldatia.game.protobuf.GetCPRankListRes();

        com.teldatia.game.protobuf.CPRankClass[] _cPRankClass = new com.teldatia.game.protobuf.CPRankClass[] {
                new com.teldatia.game.protobuf.CPRankClass{
                    rank = 1,
                    contributePoint = 99999
                },
                new com.teldatia.game.protobuf.CPRankClass{
                    rank = 2,
                    contributePoint = 9999
                },
                new com.teldatia.game.protobuf.CPRankClass{
                    rank = 3,
                    contributePoint = 999
                },
                new com.teldatia.game.protobuf.CPRankClass{
                    rank = 4,
                    contributePoint = 99
                },
                new com.teldatia.game.protobuf.CPRankClass{
                    rank = 5,
                    contributePoint = 9
                }
            };

        foreach (com.teldatia.game.protobuf.CPRankClass _type in _cPRankClass)
        {
            // Each entry gets its own new IconClass with the same nickname and the same leader
            // role (130000101, star 1, empty SkillClass), so the five rows look alike apart from
            // rank and points.
            _type.iconData = new com.teldatia.game.protobuf.IconClass
            {
                accNickName = "我是玩家",
                leaderRole = new com.teldatia.game.protobuf.RoleClass
                {
                    roleID = 130000101,
                    roleStar = 1,
                    skillsLV = new com.teldatia.game.protobuf.SkillClass()
                }
            };
        }

        // _CPRankClass takes the entries in array order, so the list runs from rank 1 to rank 5.
        _getCPRankListRes._CPRankClass.AddRange(_cPRankClass);
        _rootPacket.GetCPRankListRes = _getCPRankListRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds the claim-all reward reply: one reward entry whose first item amount is rewritten
    /// from the player's current holding.
    /// </summary>
    private IEnumerator Get_GetAllWholeServerRewardRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.GetAllWholeServerRewardRes _getGetAllWholeServerRewardRes = new com.teldatia.game.protobuf.GetAllWholeServerRewardRes();

        // The entry must carry at least one item, because the next line indexes itemList[0]. For
        // example, if the player holds 5 of item 200000050, the reply says 5 + 2 * 2 * 3 = 17.
        _getGetAllWholeServerRewardRes.addList.Add(SetGetObjData());
        // The item's new total (the client shows the difference): the two goals the list reaches, two rewards of 3 each.
        _getGetAllWholeServerRewardRes.addList[0].itemList[0].itemAmount = Singleton<ItemModule>.Ins.GetItem(200000050).amount + 2 * 2 * 3;
        _rootPacket.GetAllWholeServerRewardRes = _getGetAllWholeServerRewardRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    #endregion

    #region Mall

    /// <summary>
    /// Builds the shop refresh reply. Its only field is the next refresh time.
    /// </summary>
    private IEnumerator Get_TreasuerRefreshList(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.TreasuerRefreshList _getTreasuerRefreshList = new com.teldatia.game.protobuf.TreasuerRefreshList();

        // TimeSpan(0, 2, 0) is hours, minutes and seconds, so a request handled at 10:00:00 local
        // time reports a refresh at 10:02:00. DateTime.Now is the device clock, not TimeModule's
        // server time.
        _getTreasuerRefreshList.nextRefrshTime = Utility.DateTimeToServerLong(global::System.DateTime.Now + new global::System.TimeSpan(0, 2, 0));
        _rootPacket.TreasuerRefreshList = _getTreasuerRefreshList;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    #endregion

    /// <summary>
    /// Builds a system activity broadcast with activity 7, start and end times of 0 and number 1.
    /// No request field is read.
    /// </summary>
    private IEnumerator Get_SystemActivitiesBC(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.SystemActivitiesBC _getSystemActivitiesBC = new com.teldatia.game.protobuf.SystemActivitiesBC();

        _getSystemActivitiesBC.sysActClass = new com.teldatia.game.protobuf.SystemActivitiesClass { activityID = 7, startDateTime = 0, endDateTime = 0, number = 1 };
        _rootPacket.SystemActivitiesBC = _getSystemActivitiesBC;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns one fixed machine ID each for roles, equipment and souls.
    /// </summary>
    private IEnumerator Get_GetDrawMachineRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.GetDrawMachineRes _GetDrawMachineRes = new com.teldatia.game.protobuf.GetDrawMachineRes();
        _GetDrawMachineRes.drawRoleMachine = 250000002;
        _GetDrawMachineRes.drawEquipMachine = 250000001;
        _GetDrawMachineRes.drawSoulMachine = 250000003;
        _rootPacket.GetDrawMachineRes = _GetDrawMachineRes;

        // Serializes only the reply object, not the whole RootPacket, and only for the log line.
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_GetDrawMachineRes);
        Debug.Log("_GetDrawMachineRes(VirtualServer) = " + _receiveStr);

        // Delivery happens before the wait, so this reply reaches the client at once. The trailing
        // wait only delays the end of the coroutine.
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }

    /// <summary>
    /// Answers a draw request using the machine settings row chosen by the request's drawMachineID.
    /// </summary>
    private IEnumerator Get_DrawNewRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.DrawNewRes _DrawRes = new com.teldatia.game.protobuf.DrawNewRes();

        // The roles come from the machine's pool (DrawSingleData): the single draw's first phase,
        // or the ten draw's reward. actionType 0 answers errorCode 0 with the pool's first role.
        // actionType 1 answers errorCode 0 with the same role plus a repeat of a role the player
        // owns. Any other value leaves errorCode unset and getList empty, but still fills in the
        // machine data below.
        DrawMachineData _machine = Singleton<SettingsModule>.Ins.GetSettingsObj_ByPrimaryKey<DrawMachineData>(ExcelEnum.DrawMachineData.drawMachineID, _rootPacket.DrawNewPacket.drawMachineID);
        // Only actionType 0 picks drawSinglePhase1. Every other value, including those that later
        // get no getList, reads drawTenReward, so the lookup below runs for them too.
        int _poolID = _rootPacket.DrawNewPacket.actionType == 0 ? _machine.drawSinglePhase1 : _machine.drawTenReward;
        // Takes the first pool entry that holds a role. The pool needs such an entry, because
        // objectID is read straight off the Find result.
        int _roleID = Singleton<SettingsModule>.Ins.GetSettingsData<DrawSingleData>().Find(d => d.drawID == _poolID && d.objectID.IsRoleMain()).objectID;
        // The drawn role gets the next serial after the player's roles.
        int _roleSid = Singleton<RoleMainModule>.Ins.GetAllRole().Max(r => r.serialID) + 1;
        // Both branches give a new level-1 role with 0 exp and 1 star and the default skills. They
        // differ only in the repeat entry and the cost entry that branch 1 adds.
        if (_rootPacket.DrawNewPacket.actionType == 0)
        {
            _DrawRes.errorCode = 0;
            com.teldatia.game.protobuf.GetObjClass _getObj = new com.teldatia.game.protobuf.GetObjClass();
            _getObj.roleList.Add(new com.teldatia.game.protobuf.RoleClass()
            {
                roleSid = _roleSid,
                roleID = _roleID,
                roleExp = 0,
                roleLV = 1,
                roleStar = 1,
                skillsLV = RPSUtility.Convert.ToDefaultSkillClz(),
            });

            _DrawRes.getList.Add(_getObj);
        }
        else if (_rootPacket.DrawNewPacket.actionType == 1)
        {
            _DrawRes.errorCode = 0;
            com.teldatia.game.protobuf.GetObjClass _getObj = new com.teldatia.game.protobuf.GetObjClass();
            _getObj.roleList.Add(new com.teldatia.game.protobuf.RoleClass()
            {
                roleSid = _roleSid,
                roleID = _roleID,
                roleExp = 0,
                roleLV = 1,
                roleStar = 1,
                skillsLV = RPSUtility.Convert.ToDefaultSkillClz(),
            });

            _DrawRes.getList.Add(_getObj);
            _DrawRes.repeatRoleID.Add(Singleton<RoleMainModule>.Ins.GetAllRole()[0].RoleMainID);
            // The ten draw's price: the cost entry carries the player's amount of the machine's
            // coin after paying.
            com.teldatia.game.protobuf.GetObjClass _costObj = new com.teldatia.game.protobuf.GetObjClass();
            // The amount is not clamped. For example, holding 500 of the coin with
            // drawRequirePlanB 100 gives 400, and holding 50 gives -50.
            _costObj.itemList.Add(new com.teldatia.game.protobuf.ItemClass() { itemID = _machine.drawCoinPlanB.itemID, itemAmount = Singleton<ItemModule>.Ins.GetItem(_machine.drawCoinPlanB.itemID).amount - _machine.drawRequirePlanB });
            _DrawRes.costList.Add(_costObj);
        }

        // The machine data is the same for both actions apart from lastDrawTime. It reports 3 of 8
        // draws, and the ID fields set to -1 and the empty strings are fixed values.
        _DrawRes.drawMachineDataClass = new com.teldatia.game.protobuf.DrawMachineNewDataClass()
        {
            drawMachineID = _rootPacket.DrawNewPacket.drawMachineID,
            drawCount = 3,
            lastDrawTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime),
            targetCount = 8,
            oneDrawDesc = string.Empty,
            oneDrawOtherGift = string.Empty,
            oneDrawOtherGiftID = -1,
            tenDrawDesc = string.Empty,
            tenDrawOtherGift = string.Empty,
            tenDrawOtherGiftID = -1,
            samllBanner = "Draw_Banner_075.png",
            bigBanner = "https://news.example/600R/Banner_Article.jsp?PK01=368&Languages=zhtw",
            closeTime = -1,
            activityTip = string.Empty,
            isForver = -1,
        };
        // The reply is attached before logging and delivery, so the logged JSON matches what the
        // client receives.
        _rootPacket.DrawNewRes = _DrawRes;

        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_DrawRes);
        Debug.Log("_DrawRes(VirtualServer) = " + _receiveStr);

        // As with the machine list, the reply is delivered before the delay, so the client gets
        // the draw result at once.
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }

    /// <summary>
    /// Lists draw machine data without reading any field of the request.
    /// </summary>
    private IEnumerator Get_GetDrawMachineDataNewRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.GetDrawMachineDataNewRes _res = new com.teldatia.game.protobuf.GetDrawMachineDataNewRes();

        // Two machines are listed. Their lastDrawTime of 0 differs from the draw reply, which
        // stamps the current server time.
        foreach (int _machineID in new int[] { 252000002, 252000003 })
        _res.drawMachineDataClass.Add(new com.teldatia.game.protobuf.DrawMachineNewDataClass()
        {
            drawMachineID = _machineID,
            drawCount = 2,
            lastDrawTime = 0,
            targetCount = 10,
            oneDrawDesc = string.Empty,
            oneDrawOtherGift = string.Empty,
            oneDrawOtherGiftID = -1,
            tenDrawDesc = string.Empty,
            tenDrawOtherGift = string.Empty,
            tenDrawOtherGiftID = -1,
            samllBanner = "Draw_Banner_075.png",
            bigBanner = "https://news.example/600R/Banner_Article.jsp?PK01=368&Languages=zhtw",
            closeTime = -1,
            activityTip = string.Empty,
            isForver = -1,
        });
        // Both listed machines report drawCount 2 against targetCount 10.
        _rootPacket.GetDrawMachineDataNewRes = _res;

        // Serializes only the machine-data reply, for the log line.
        string _receiveStr = Newtonsoft.Json.JsonConvert.SerializeObject(_res);
        Debug.Log("_GetDrawMachineRes(VirtualServer) = " + _receiveStr);

        // Delivered immediately. The wait afterwards only holds the coroutine open.
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
    }

    /// <summary>
    /// Reports the social quest state using the class counters as they stand, without changing
    /// them.
    /// </summary>
    private IEnumerator Get_SocialQuestStateRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        com.teldatia.game.protobuf.SocialQuestStateRes _socialQuestStateRes = new com.teldatia.game.protobuf.SocialQuestStateRes();

        // These counters are shared with the share handler. After one share, sharedCount here is 1
        // higher than the value the share reply carried.
        _socialQuestStateRes.invitedCount = invitedCount;
        _socialQuestStateRes.sharedCount = sharedCount;

        // Four quests with consecutive IDs 799000000 to 799000003 are listed, all with questState
        // 0, whatever the counters say.
        _socialQuestStateRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000000,
            questState = 0
        });
        _socialQuestStateRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000001,
            questState = 0
        });
        _socialQuestStateRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000002,
            questState = 0
        });
        _socialQuestStateRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000003,
            questState = 0
        });

        _rootPacket.SocialQuestStateRes = _socialQuestStateRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Records a share. It advances the shared counter and marks the first quest as done.
    /// </summary>
    private IEnumerator Get_SocialShareRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        com.teldatia.game.protobuf.SocialShareRes _socialShareRes = new com.teldatia.game.protobuf.SocialShareRes();

        // Post-increment puts the old value in the reply. With sharedCount 0, the reply says 0,
        // the field becomes 1, and a later state reply reports 1.
        _socialShareRes.sharedCount = sharedCount++;

        // Only quest 799000000 gets state 1. The other three stay at 0 whatever the count is.
        _socialShareRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000000,
            questState = 1
        });
        _socialShareRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000001,
            questState = 0
        });
        _socialShareRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000002,
            questState = 0
        });
        _socialShareRes.socialQuestList.Add(new com.teldatia.game.protobuf.SocialShareClass
        {
            shareQuestID = 799000003,
            questState = 0
        });

        _rootPacket.SocialShareRes = _socialShareRes;
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);

        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Grants a social quest reward: one entry holding a single item of amount 3.
    /// </summary>
    private IEnumerator Get_SocialRewardRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);

        com.teldatia.game.protobuf.SocialRewardRes _socialRewardRes = new com.teldatia.game.protobuf.SocialRewardRes();

        // errorCode is always 0. No check is made on whether the quest is finished or already
        // claimed.
        _socialRewardRes.errorCode = 0;

        // The item goes into a local list and is then copied into rewardList, so the reply holds
        // one GetObjClass with one ItemClass.
        System.Collections.Generic.List<com.teldatia.game.protobuf.GetObjClass> _getList = new System.Collections.Generic.List<com.teldatia.game.protobuf.GetObjClass>();

        com.teldatia.game.protobuf.GetObjClass _getObj = new com.teldatia.game.protobuf.GetObjClass();
        System.Collections.Generic.List<com.teldatia.game.protobuf.ItemClass> _itemList = new System.Collections.Generic.List<com.teldatia.game.protobuf.ItemClass>();
        // a_Sid++ gives this item the counter's current value and advances it, so successive
        // rewards get rising itemSid values. itemID is the chgToObjID of the first reward of the
        // requested quest, so that quest needs at least one reward.
        com.teldatia.game.protobuf.ItemClass _item = new com.teldatia.game.protobuf.ItemClass
        {
            itemSid = a_Sid++,
            itemID = Singleton<SocialShareModule>.Ins.GetSocialQuest(_rootPacket.SocialRewardPacket.socialQuestID).reward[0].chgToObjID,
            itemAmount = 3
        };
        _itemList.Add(_item);
        _getObj.itemList.AddRange(_itemList);
        _getList.Add(_getObj);

        _socialRewardRes.rewardList.AddRange(_getList);
        _rootPacket.SocialRewardRes = _socialRewardRes;

        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds a random friend list. actionType 0 gives the player's friends, and any other value
    /// gives 37 other players.
    /// </summary>
    private IEnumerator Get_GetFriendListRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.GetFriendListRes _getFriendListRes = new com.teldatia.game.protobuf.GetFriendListRes();
        _rootPacket.GetFriendListRes = _getFriendListRes;

        // Only 0 counts as a request for the player's own friends. Every other actionType takes
        // the 37-entry path.
        bool _isRequestMyFriend = _rootPacket.GetFriendListPacket.actionType == 0;
        // The array size sets both the loop count and the ID ranges: 100 entries give IDs 1 to
        // 100, and 37 entries give IDs 101 to 137.
        com.teldatia.game.protobuf.FriendClass[] _aryOfFriendClass = new com.teldatia.game.protobuf.FriendClass[_isRequestMyFriend ? 100 : 37];

        // The role table needs at least one entry. With none, Random.Range(0, 0) returns 0 and
        // indexing the empty list throws.
        System.Collections.Generic.List<RoleMainData> _roleSettings = Singleton<SettingsModule>.Ins.GetSettingsData<RoleMainData>();

        for (int i = 0; i < _aryOfFriendClass.Length; i++)
        {
            com.teldatia.game.protobuf.FriendClass _type = new com.teldatia.game.protobuf.FriendClass();
            // For example, i = 0 gives ID 1 on the friend path and ID 101 on the other. The friend
            // operation handler relies on these ranges.
            _type.playerID = _isRequestMyFriend ? i + 1 : i + 101;
            _type.icon = new com.teldatia.game.protobuf.IconClass()
            {
                leaderRole = new com.teldatia.game.protobuf.RoleClass
                {
                    roleID = _roleSettings[UnityEngine.Random.Range(0, _roleSettings.Count)].roleMainID,
                    skillsLV = new com.teldatia.game.protobuf.SkillClass(),
                }
            };
            _type.name = string.Format("我是第{0}個玩家", _type.playerID);
            // Because the maximum is excluded, levels run from 1 to 99, VIP levels from 1 to 19
            // and fighting force from 5000 to 49999.
            _type.player_lv = UnityEngine.Random.Range(1, 100);
            _type.vip_lv = UnityEngine.Random.Range(1, 20);
            _type.fighting_force = UnityEngine.Random.Range(5000, 50000);
            // 600000000 ticks of 100 ns are one minute, and i * 1440 minutes are i days. Entry 0
            // gets Range(0, 0) = 0, which means now, and entry 3 goes back up to 4319 minutes.
            _type.last_login_time = Utility.DateTimeToServerLong(new System.DateTime(System.DateTime.Now.Ticks - (600000000L * UnityEngine.Random.Range(0, i * 1440))));
            // Range(0, 2) gives 0 or 1 with equal chance. The non-friend entries get -1 for both
            // states.
            _type.send_state = _isRequestMyFriend ? UnityEngine.Random.Range(0, 2) : -1;
            _type.get_state = _isRequestMyFriend ? UnityEngine.Random.Range(0, 2) : -1;

            _aryOfFriendClass[i] = _type;
        }

        _getFriendListRes.friendClass.AddRange(_aryOfFriendClass);
        // The invite code is the same on every call, whichever list was requested.
        _getFriendListRes.inviteCode = "ABCDE";

        // Friend and gem handlers use a fixed half-second delay instead of
        // TeldatiaDefineStatic.delaySecNetWork.
        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds random details for a friend. The requested player is never read, so repeated calls
    /// for the same player give different answers.
    /// </summary>
    private IEnumerator Get_FriendDetailRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.FriendDetailRes _friendDetailRes = new com.teldatia.game.protobuf.FriendDetailRes();
        _rootPacket.FriendDetailRes = _friendDetailRes;

        // The guild number runs from 1 to 19, the ranking from 1 to 99 and wins from 100 to 999,
        // since the integer maximum is excluded.
        _friendDetailRes.groupName = string.Format("隨機公會{0}", UnityEngine.Random.Range(1, 20));
        _friendDetailRes.ranking = UnityEngine.Random.Range(1, 100);
        _friendDetailRes.wins = UnityEngine.Random.Range(100, 1000);

        System.Collections.Generic.List<RoleMainData> _roleSettings = Singleton<SettingsModule>.Ins.GetSettingsData<RoleMainData>();
        // The team has 1 to 5 members. The length is drawn once and then fixes the loop count.
        com.teldatia.game.protobuf.FriendTeamClass[] _ary_friendTeamClass = new com.teldatia.game.protobuf.FriendTeamClass[UnityEngine.Random.Range(1, 6)];

        int _teamMemberLength = _ary_friendTeamClass.Length;
        // A byte counter is enough here, because the length never goes above 5.
        for (byte i = 0; i < _teamMemberLength; i++)
        {
            com.teldatia.game.protobuf.FriendTeamClass _type = new com.teldatia.game.protobuf.FriendTeamClass()
            {
                roleID = _roleSettings[UnityEngine.Random.Range(0, _roleSettings.Count)].roleMainID,
                roleLV = UnityEngine.Random.Range(1, 52),
                starLV = UnityEngine.Random.Range(1, 11)
            };
            _ary_friendTeamClass[i] = _type;
        }

        _friendDetailRes.teamData.AddRange(_ary_friendTeamClass);

        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Builds a random search result: errorCode 0, 1 or 2 with equal chance, and players only when
    /// it is 0.
    /// </summary>
    private IEnumerator Get_SearchFriendRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.SearchFriendRes _searchFriendRes = new com.teldatia.game.protobuf.SearchFriendRes();
        _rootPacket.SearchFriendRes = _searchFriendRes;

        _searchFriendRes.errorCode = UnityEngine.Random.Range(0, 3);
        // applyCount is 20 whatever errorCode is drawn.
        _searchFriendRes.applyCount = 20;

        System.Collections.Generic.List<RoleMainData> _roleSettings = Singleton<SettingsModule>.Ins.GetSettingsData<RoleMainData>();

        if (_searchFriendRes.errorCode == 0)
        {
            // Between 1 and 60 players are returned, with IDs counting up from 200, so at most IDs
            // 200 to 259.
            com.teldatia.game.protobuf.FriendClass[] _aryOfFriendClass = new com.teldatia.game.protobuf.FriendClass[UnityEngine.Random.Range(1, 61)];

            for (int i = 0; i < _aryOfFriendClass.Length; i++)
            {
                com.teldatia.game.protobuf.FriendClass _type = new com.teldatia.game.protobuf.FriendClass();
                _type.playerID = i + 200;
                _type.icon = new com.teldatia.game.protobuf.IconClass()
                {
                    leaderRole = new com.teldatia.game.protobuf.RoleClass
                    {
                        roleID = _roleSettings[UnityEngine.Random.Range(0, _roleSettings.Count)].roleMainID,
                        skillsLV = new com.teldatia.game.protobuf.SkillClass(),
                    }
                };
                _type.name = string.Format("我是第{0}個玩家", _type.playerID);
                _type.player_lv = UnityEngine.Random.Range(1, 100);
                _type.vip_lv = UnityEngine.Random.Range(1, 20);
                _type.fighting_force = UnityEngine.Random.Range(5000, 50000);
                // Login times use the same spread as the friend list, up to i days back. Send and
                // get states are left unset.
                _type.last_login_time = Utility.DateTimeToServerLong(new System.DateTime(System.DateTime.Now.Ticks - (600000000L * UnityEngine.Random.Range(0, i * 1440))));

                _aryOfFriendClass[i] = _type;
            }

            _searchFriendRes.friendClass.AddRange(_aryOfFriendClass);
        }

        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Sends an InviteCodeRes with no fields set. No request data is read.
    /// </summary>
    private IEnumerator Get_InviteCodeRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.InviteCodeRes _inviteCodeRes = new com.teldatia.game.protobuf.InviteCodeRes();
        _rootPacket.InviteCodeRes = _inviteCodeRes;

        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers friend operations by actionType. errorCode starts at 0 and stays there for any
    /// action not matched below.
    /// </summary>
    private IEnumerator Get_FriendOperationRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.FriendOperationRes _friendOperationRes = new com.teldatia.game.protobuf.FriendOperationRes();
        _rootPacket.FriendOperationRes = _friendOperationRes;
        _friendOperationRes.errorCode = 0;

        if (_rootPacket.FriendOperationPacket.actionType == (int)FriendNetWorkModule.OperateFuncData.eFuntionType.GainAllGift)
        {
            // The gift claims fail half the time with code 5. Only a successful claim-all returns
            // a list.
            int[] errCodeArr = new int[2] { 0, 5 };
            _friendOperationRes.errorCode = errCodeArr[UnityEngine.Random.Range(0, 2)];

            if (_friendOperationRes.errorCode == 0)
            {
                // IDs 1 to 21 are the first 21 of the friend IDs 1 to 100 that the friend list
                // hands out.
                _friendOperationRes.friendList.AddRange(new int[21] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21 });
            }
        }
        else if (_rootPacket.FriendOperationPacket.actionType == (int)FriendNetWorkModule.OperateFuncData.eFuntionType.GainGift)
        {
            int[] errCodeArr = new int[2] { 0, 5 };
            _friendOperationRes.errorCode = errCodeArr[UnityEngine.Random.Range(0, 2)];
        }
        else if (_rootPacket.FriendOperationPacket.actionType == (int)FriendNetWorkModule.OperateFuncData.eFuntionType.AcceptAllPlayer)
        {
            // IDs 101 to 131 are the first 31 of the 37 IDs (101 to 137) in the non-friend list.
            // errorCode stays 0.
            _friendOperationRes.friendList.AddRange(new int[31] { 101, 102, 103, 104, 105, 106, 107, 108, 109, 110, 111, 112, 113, 114, 115, 116, 117, 118, 119, 120, 121, 122, 123, 124, 125, 126, 127, 128, 129, 130, 131 });
        }
        else if (_rootPacket.FriendOperationPacket.actionType == (int)FriendNetWorkModule.OperateFuncData.eFuntionType.AcceptPlayer)
        {
            // Each of 0, 3 and 4 comes up with chance one third.
            int[] errCodeArr = new int[3] { 0, 3, 4 };
            _friendOperationRes.errorCode = errCodeArr[UnityEngine.Random.Range(0, 3)];
        }
        else if (_rootPacket.FriendOperationPacket.actionType == (int)FriendNetWorkModule.OperateFuncData.eFuntionType.MakeFriend)
        {
            // Each of -4, 0, 3 and 4 comes up with chance one quarter.
            int[] errCodeArr = new int[4] { -4, 0, 3, 4 };
            _friendOperationRes.errorCode = errCodeArr[UnityEngine.Random.Range(0, 4)];
        }
        else if (_rootPacket.FriendOperationPacket.actionType == (int)FriendNetWorkModule.OperateFuncData.eFuntionType.IsMadeFriend)
        {
            // The player's friends are 1 to 100 (the friend list); anyone else is answered 6, not a friend.
            int _playerID = _rootPacket.FriendOperationPacket.playerID;
            _friendOperationRes.errorCode = _playerID >= 1 && _playerID <= 100 ? 0 : 6;
        }

        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Returns five gem plates, all with gemPlateID 404000001. The first is level 2 and the rest
    /// are level 1.
    /// </summary>
    private IEnumerator Get_OpenGemPlateRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.OpenGemPlateRes _openGemPlateRes = new com.teldatia.game.protobuf.OpenGemPlateRes();
        _rootPacket.OpenGemPlateRes = _openGemPlateRes;

        // Eight default GemOrderClass objects are made once here, before the plates.
        com.teldatia.game.protobuf.GemOrderClass[] _aryOfGemOrder = new com.teldatia.game.protobuf.GemOrderClass[8]
        {
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
            new com.teldatia.game.protobuf.GemOrderClass(),
        };

        com.teldatia.game.protobuf.GemPlateClass[] _gemPlateClass = new com.teldatia.game.protobuf.GemPlateClass[]{
            new com.teldatia.game.protobuf.GemPlateClass
            {
                partnerID= 130000001,
                gemPlateID= 404000001,
                gemPlateLV= 2,
            },
            new com.teldatia.game.protobuf.GemPlateClass
            {
                partnerID= 130000017,
                gemPlateID= 404000001,
                gemPlateLV= 1,
            },
            new com.teldatia.game.protobuf.GemPlateClass
            {
                partnerID= 130000013,
                gemPlateID= 404000001,
                gemPlateLV= 1,
            },
            new com.teldatia.game.protobuf.GemPlateClass
            {
                partnerID= 130000022,
                gemPlateID= 404000001,
                gemPlateLV= 1,
            },
            new com.teldatia.game.protobuf.GemPlateClass
            {
                partnerID= 130000023,
                gemPlateID= 404000001,
                gemPlateLV= 1,
            },
        };

        foreach (com.teldatia.game.protobuf.GemPlateClass _data in _gemPlateClass)
        {
            // The same eight GemOrderClass instances go into every plate's gemOrder, so each plate
            // shows eight orders with default values.
            _data.gemOrder.AddRange(_aryOfGemOrder);
        }

        _openGemPlateRes.gemPlateList.AddRange(_gemPlateClass);

        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Fills a gem bag with 100 random gems.
    /// </summary>
    private IEnumerator Get_GemBagRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.GemBagRes _gemBagRes = new com.teldatia.game.protobuf.GemBagRes();

        // The gem type table needs at least one entry. With none, index 0 of the empty array
        // throws.
        GemTypeData[] _aryOfGemstoneSettingData = Singleton<SettingsModule>.Ins.GetSettingsData<GemTypeData>().ToArray();
        int _settingDataLength = _aryOfGemstoneSettingData.Length;

        com.teldatia.game.protobuf.GemClass[] _aryOfGemClass = new com.teldatia.game.protobuf.GemClass[100];
        // The literal 100 matches the array size, so every slot is filled before AddRange.
        for (int i = 0; i < 100; i++)
        {
            GemTypeData _data = _aryOfGemstoneSettingData[UnityEngine.Random.Range(0, _settingDataLength)];
            // Every gem gets serialID 1, so the serial does not tell gems apart in this reply.
            com.teldatia.game.protobuf.GemClass _item = new com.teldatia.game.protobuf.GemClass()
            {
                gemID = _data.gemTypeID,
                serialID = 1,
            };

            // Each gem gets two properties: one with value 100 and one with value 200. Their IDs
            // are drawn separately from 1 to 10, so both can be the same.
            _item.property.Add(new com.teldatia.game.protobuf.GemaPropertyClass()
            {
                property_id = UnityEngine.Random.Range(1, 11),
                value = 100,
                skill_id = -1
            });

            _item.property.Add(new com.teldatia.game.protobuf.GemaPropertyClass()
            {
                property_id = UnityEngine.Random.Range(1, 11),
                value = 200,
                skill_id = -1
            });

            _aryOfGemClass[i] = _item;
        }

        _gemBagRes.gemList.AddRange(_aryOfGemClass);
        _rootPacket.GemBagRes = _gemBagRes;

        yield return new WaitForSeconds(0.5f);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }

    /// <summary>
    /// Answers gem use with errorCode 0. actionType 1 returns no unloaded gem, and any other value
    /// echoes the request's gem back as unLoadGemData.
    /// </summary>
    private IEnumerator Get_UseGemRes(object[] iObjs)
    {
        com.teldatia.game.protobuf.RootPacket _rootPacket = GetDefault_RootPacket(iObjs[0]);
        com.teldatia.game.protobuf.UseGemRes _useGemRes = new com.teldatia.game.protobuf.UseGemRes();

        _useGemRes.errorCode = 0;
        if (_rootPacket.UseGemPacket.actionType != 1)
        {
            _useGemRes.unLoadGemData = _rootPacket.UseGemPacket.useGemData;
            // The echoed gem gets a random serialID from 1 to 9, whatever serial the request held.
            _useGemRes.unLoadGemData.serialID = UnityEngine.Random.Range(1, 10);
        }

        _rootPacket.UseGemRes = _useGemRes;

        // Unlike the other gem handlers, this one waits TeldatiaDefineStatic.delaySecNetWork
        // instead of 0.5 seconds.
        yield return new WaitForSeconds(TeldatiaDefineStatic.delaySecNetWork);
        NetWorkModule _netWorkModule = (NetWorkModule)iObjs[1];
        _netWorkModule.OnReceive_Virtual_RootPacket(_rootPacket);
    }
}

/*
 * Routes each server broadcast packet by its packet ID to the matching game module, then updates
 * cached data, red dots, chat and any open UI view. When isEnableBroadcast is false, every
 * broadcast is dropped, not queued. Level-up, achievement and new-system popups appear at once if
 * IsShowBroadcast is true. Otherwise they are queued through AddAction, and ShowBroadcast later
 * runs the queue unless teaching is active, clears it and sets IsShowBroadcast so later popups
 * show directly. The level-up case also records the player's energy first, and
 * GetEnergy_BeforeBraodcast returns that value.
 */
using com.teldatia.game.protobuf;
using System.Collections.Generic;
using UnityEngine;

public class BroadcastResNetWorkModule : DataModuleBase
{
    /// <summary>
    /// Typed accessor for this module's singleton instance.
    /// </summary>
    public static new BroadcastResNetWorkModule Ins => Singleton<BroadcastResNetWorkModule>.Ins;
    /// <summary>
    /// Master switch read at the top of OnReceiveServerBroadcast; while it is false, incoming
    /// broadcasts are discarded without queuing.
    /// </summary>
    public bool isEnableBroadcast;

    /// <summary>
    /// False means popups are deferred into ActionList; ShowBroadcast sets it true.
    /// </summary>
    public bool IsShowBroadcast;

    /// <summary>
    /// Deferred popup calls, run in insertion order by ShowBroadcast and then cleared.
    /// </summary>
    private System.Collections.Generic.List<System.Action> ActionList = new System.Collections.Generic.List<System.Action>();
    /// <summary>
    /// Energy amount captured when a level-up broadcast arrives, before that broadcast's energy is
    /// applied.
    /// </summary>
    private int m_currentEnergy;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }
    /// <summary>
    /// 系統短時間內收到大量封包時執行，譬如登入、重新登入、登出、重置遊戲等資料選擇後執行這個
    /// </summary>
    public override void OnPrepareForGameRestart(System.Action iPrepareForDestroyEndCallBack)
    {
    }

    /// <summary>
    /// 收聽廣播封包
    /// </summary>
    public void OnReceiveServerBroadcast(RootPacket iRootPacket)
    {
        if (!isEnableBroadcast)
        {
            return;
        }

        // The raw packetID is cast to the enum, so an ID with no case below falls to default and
        // is logged as an error.
        ePacketFormat_RPS packet_ID = (ePacketFormat_RPS)iRootPacket.packetID;

        switch (packet_ID)
        {
            case ePacketFormat_RPS.Broadcast_MarqueesBC:      // 98002 跑馬燈

                List<string> glosses = new List<string>();

                // Each glossary term is translated separately, and the results become the format
                // arguments for the message.
                foreach (string glossaryElement in iRootPacket.MarqueesBC.glossary)
                {
                    glosses.Add(Singleton<LanguageModule>.Ins.ConvertToTargetLanguage(glossaryElement));
                }

                // Example: a translated message "{0} got {1}" with glosses ["A","B"] gives "A got
                // B". A placeholder index beyond the gloss count makes string.Format throw a
                // FormatException.
                string showContent = string.Format(Utility.JsonConvert2Language(iRootPacket.MarqueesBC.message), glosses.ToArray());

                // Priority 0 shows only the ticker, 1 shows the ticker and adds a system chat
                // entry, and 2 shows a world-boss ticker only during the global fight. Any other
                // value shows nothing.
                switch (iRootPacket.MarqueesBC.priority)
                {
                    case 0:

                        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(
                        Global_Marquee_UIView.eMarqueeType.ShowMsg, showContent, iRootPacket.MarqueesBC.times);

                        break;

                    case 1:
                        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(
                        Global_Marquee_UIView.eMarqueeType.ShowMsg, showContent, iRootPacket.MarqueesBC.times);

                        // Builds a system-channel chat entry stamped with the current server time,
                        // with playerID -1 and empty names.
                        ChatMessageClass msg = new ChatMessageClass();
                        // The chat line takes the same glossary-substituted text as the ticker.
                        msg.message = showContent;
                        msg.messageTime = Utility.DateTimeToServerLong(Singleton<TimeModule>.Ins.ServerTime);


                        IconClass iocnClass = new IconClass();
                        iocnClass.accLV = 9;
                        iocnClass.accName = string.Empty;
                        iocnClass.accNickName = string.Empty;
                        iocnClass.accType = 0;
                        iocnClass.accVip = 5;
                        msg.allianceName = string.Empty;
                        msg.playerID = -1;
                        msg.iconClass = iocnClass;

                        // If the chatroom view is on the UI stack, it is told a system message
                        // arrived. Otherwise, the chat red-mode flag and the private-chat red dot
                        // are raised instead.
                        if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(Chatroom_UIView)))
                        {
                            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Chatroom_UIView>(Chatroom_UIView.eChatroomUIMessage.SystemMsg);
                        }
                        else
                        {
                            Singleton<ChatroomModule>.Ins.SystemChat_RedMode_Status = true; 
                            Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.PrivateChat_RedDot);
                        }
                        // The message is stored in either branch, and the chat bounce is reset
                        // afterwards.
                        Singleton<ChatroomModule>.Ins.AddNewMessage(ChatroomModule.eChatChannelType.System, msg);
                        Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.ResetChatBounce);
                        break;

                    case 2:

                        // Unlike priorities 0 and 1, no repeat count is passed here.
                        if (Singleton<WorldBossModule>.Ins.IsOpenGlobalFight)
                            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Global_Marquee_UIView>(
                            Global_Marquee_UIView.eMarqueeType.ShowMsgWorldBoss, showContent);

                        break;

                }

                break;

            case ePacketFormat_RPS.Broadcast_StoreNewProductBC:    // 98004 商店搶購商品刷新

                // The broadcast store's cached list is cleared first, so the next store read
                // starts from an empty list.
                StoreModule storeM = Singleton<StoreModule>.Ins;
                storeM.ClearStoreList(iRootPacket.StoreNewProductBC.storeID);
                storeM.IsHomeRedDotTriggerTimes = 1;

                // Stays -1 unless the broadcast storeID is -1, in which case it takes the
                // currently selected store ID.
                int oldStore_RedDot_StoreID = -1;
                //icon和通知紅點顯示
                if (iRootPacket.StoreNewProductBC.storeID == -1)
                {
                    Singleton<StoreModule>.Ins.IsHomeRedDotExpireTimes = 1;
                    /// 透過廣播改變，要把廣告CD時間一起改成0
                    Singleton<PlayerPrefsModule>.Ins.SetString("isAdCdTime", "0");
                    // Because oldStore_RedDot_StoreID now equals IsStoreID, an open store view
                    // refreshes whichever store it shows. Example: IsStoreID 3 and broadcast -1
                    // make 3 == 3, so it refreshes; a broadcast of 5 refreshes only when IsStoreID
                    // is 5.
                    oldStore_RedDot_StoreID = storeM.IsStoreID;
                }

                if (GameObject.FindObjectOfType<Store_UIView>() != null)    // 商店顯示中
                {
                    /// 正在商店中買的商品被廣播改變了
                    if (iRootPacket.StoreNewProductBC.storeID == storeM.IsStoreID || oldStore_RedDot_StoreID == storeM.IsStoreID)
                        // 這個ifelse的判斷式是為了避免多個廣播可能造成系統端一直吃排程，導致UI就算不需改變也會一直刷新
                        if (!storeM.IsBCUpdateStore)
                        {
                            // Redraws with the settings of the store currently selected, not
                            // necessarily the broadcast one.
                            GameObject.FindObjectOfType<Store_UIView>().SetStoreTypeData(storeM.GetStoreSettingsData(storeM.IsStoreID));
                            // Once set, later store broadcasts skip the redraw while the flag
                            // stays true.
                            storeM.IsBCUpdateStore = true;
                        }
                }
                else
                {
                    // With no store view open, the home red dot uses the trigger count just set to
                    // 1. The expire count is also 1 when the broadcast storeID is -1.
                    Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Store, storeM.IsHomeRedDotTriggerTimes, storeM.IsHomeRedDotExpireTimes);
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.SetRedDot);
                }
                break;

            case ePacketFormat_RPS.Broadcast_ChatBC:                // 98006 世界頻偵聊天(廣播/系統)
                // The broadcast's chatChannel integer is cast directly to the channel enum.
                Singleton<ChatroomModule>.Ins.AddNewMessage((ChatroomModule.eChatChannelType)iRootPacket.ChatBC.chatChannel, iRootPacket.ChatBC.message);

                Singleton<Global_NoneStackUI_All_UIView>.Ins.SingletonUIMessage(Global_NoneStackUI_All_UIView.eRoleGlobalUIMessage.ResetChatBounce);
                break;

            case ePacketFormat_RPS.Broadcast_BBQGetEventListBC:     // 98008 BBQ活動廣播

                Debug.Log("==============聚餐廣播=============");

                // The deadline ID and interval list are stored before the red dot is computed,
                // because GetEatBBQStatic reads the updated state.
                Singleton<ActivityModule>.Ins.IsSetBBQStatic = iRootPacket.BBQGetEventListBC.eventDeadlineID;
                Singleton<ActivityModule>.Ins.SetBBQActivityDataList(iRootPacket.BBQGetEventListBC.activityIntervalDataList);
                Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.Eat, Singleton<ActivityModule>.Ins.GetEatBBQStatic() ? eRedDotState.On : eRedDotState.Off);
                if (GameObject.FindObjectOfType<BBQSystemMain_UIView>() != null)  // 聚餐系統UI
                {
                    GameObject.FindObjectOfType<BBQSystemMain_UIView>().ReSetUI();
                }
                break;

            case ePacketFormat_RPS.Broadcast_MailDelBC:             // 98010 信箱刪除通知

                // All cached mail is dropped. The open mail view reloads through
                // MailNetWorkModule; otherwise, a home red dot signals the change.
                Singleton<MailModule>.Ins.DeletAllMail();

                if (GameObject.FindObjectOfType<Mail_UIView>() != null)  // 判斷目前頁面是否在信箱中
                {
                    Singleton<MailNetWorkModule>.Ins.OpenMailUI();
                }
                else
                {
                    Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.Mail);
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.SetRedDot);
                }
                break;

            case ePacketFormat_RPS.Broadcast_TreasureRefreshBC:     // 98012 珍品刷新時間

                // The exchange list is re-requested only while the dragon view is open and its
                // icons are not loading, with the alpha loading overlay shown until the response
                // updates the view.
                if (GameObject.FindObjectOfType<DragonMain_UIView>() != null && !Singleton<DragonModule>.Ins.iconIsLoading)
                {
                    Singleton<LoadingViewModule>.Ins.AlphaLoading(true);
                    Singleton<DragonNetWorkModule>.Ins.RequestGetExchangeList(0, () =>
                    {
                        GameObject.FindObjectOfType<DragonMain_UIView>().UpdateExchangeContent();
                        Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
                    });
                }
                else
                {
                    // With no view to refresh, the cached normal exchange list is reset locally.
                    Singleton<DragonModule>.Ins.RestNormalExchangeItemList();
                }

                // The next refresh time is stored in every path of this case, converted from the
                // server's long format.
                Singleton<DragonModule>.Ins.SetRefreshTime(Utility.ServerLongToDateTime(iRootPacket.TreasuerRefreshList.nextRefrshTime));

                // The refresh tip is added only when the treasure system is open and no home red
                // dot is already required for it, so an existing red dot is not overlaid.
                if (Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Treasure, false) &&
                    !Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.Treasure))
                {
                    Singleton<RedDotModule>.Ins.AddHomePageShowRefreshTip(eSystemIDData.Treasure);
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.SetRedDot);
                }

                break;

            case ePacketFormat_RPS.Broadcast_SystemActivitiesBC:    // 98014 系統活動時間更改

                // The activity list is replaced before either open view is checked, so their
                // checks read the new times.
                Singleton<ActivityModule>.Ins.setBCSystemActivitiesList(iRootPacket.SystemActivitiesBC.sysActClass);

                ActivityMain_UIView ActivityMainView = GameObject.FindObjectOfType<ActivityMain_UIView>();

                if (ActivityMainView != null)
                {
                    // An open activity view re-checks its own activity type; the empty callback
                    // means nothing follows that check.
                    ActivityMainView.checkActivityOpenOrClose((int)ActivityMainView.ActivityType, () =>
                    {
                    });
                }

                DragonMain_UIView ExchangeMainView = GameObject.FindObjectOfType<DragonMain_UIView>();

                if(ExchangeMainView != null)
                {
                    // An open dragon view shows its time-up dialog when activity ID 7 reports
                    // closed.
                    if (!Singleton<ActivityModule>.Ins.getActivityOpenOrClose(7))
                    {
                        ExchangeMainView.TimeUpDialog();
                    }
                }

                break;

            case ePacketFormat_RPS.Broadcast_AchievementSysDoneBC:  // 98020 成就達成
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    int AchievementID = iRootPacket.AchievementSysDoneBC.subID;
                    // 增加事件回報機制

                    data.Add("fb_description", AchievementID.ToString());
                    // The tracking event fires before the teaching check, so it is sent even while
                    // teaching suppresses the popup.
                    Singleton<TrackingModule>.Ins.TrackNormalFbEvent(TrackingModule.EnumFacebookEvent.EVENT_NAME_UNLOCKED_ACHIEVEMENT, data);  //---->達成紀念章左上時

                    // Returning here leaves the whole method, and the achievement popup is neither
                    // shown nor queued during teaching.
                    if (Singleton<TeachingModule>.isSingletonExist() && Singleton<TeachingModule>.Ins.GetTeachingStatus())
                        return;

                    // The achievement settings row is looked up by subID, and the deferred popup
                    // captures that row.
                    AchievementData _achieveSettingData = Singleton<SettingsModule>.Ins.
                    GetSettingsObj_ByPrimaryKey<AchievementData>(ExcelEnum.AchievementData.subID, AchievementID);

                    if (IsShowBroadcast)
                    {
                        Singleton<PlayerModule>.Ins.ShowBroadcastAchievement(_achieveSettingData);
                    }
                    else
                    {
                        AddAction(() =>
                        {
                            Singleton<PlayerModule>.Ins.ShowBroadcastAchievement(_achieveSettingData);
                        });
                    }
                }
                break;

            case ePacketFormat_RPS.Broadcast_DailyMissionDoneBC:    // 98022 每日任務達成通知

                // Both daily and main mission completions raise the same DailyMission home red
                // dot.
                Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.DailyMission);

                // An open mission view is sent the completed mission's ID.
                if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(DailyMission_UIView)))    // 判斷目前頁面是否在每日任務中
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<DailyMission_UIView>(
                        iRootPacket.DailyMissionDoneBC.dmID);

                break;

            case ePacketFormat_RPS.Broadcast_MainMissionDoneBC:     // 98044 主線任務達成通知

                // Same handling as the daily case, except the main mission ID is forwarded.
                Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.DailyMission);

                if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(DailyMission_UIView)))    // 判斷目前頁面是否在每日任務中
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<DailyMission_UIView>(
                        iRootPacket.MainMissionDoneBC.mmID);

                break;

            case ePacketFormat_RPS.Broadcast_ActivityInfoBC:        // 98066 紅寶石活動有變更時的RootPacket編號

                Singleton<RedDotModule>.Ins.AddHomePageRedDot(eSystemIDData.DailyMission);
                break;

            case ePacketFormat_RPS.Broadcast_PVPRemainChallengeBC:   // 98018 PVP 挑戰次數 廣播

                // The trigger count is 1 when challenges remain and 0 otherwise, with an expire
                // count of 1. The count is read from PvPNetWorkModule, not from this packet.
                Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.PVP, Singleton<PvPNetWorkModule>.Ins.PvP_RemainChallengeCount > 0 ? 1 : 0, 1);

                // The Coliseum view is messaged even if it is not on the stack, unlike the
                // PvP-done case.
                Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Coliseum_UIView>(eSystemIDData.PVP);


                break;

            case ePacketFormat_RPS.Broadcast_LvUpReturnEnergyBC:    // 98024 冒險團升級

                // Records the energy before the broadcast's energy is applied below, so
                // GetEnergy_BeforeBraodcast returns the pre-level-up amount.
                SetEnergy(Singleton<PlayerModule>.Ins.energy.amount);
                // Example: current lv 12 and afterLevel 12 or 13 applies the data; afterLevel 11
                // only logs the error.
                if (iRootPacket.LvUpReturnEnergyBC.afterLevel >= Singleton<PlayerModule>.Ins.lv)   // 通知資訊與系統端判斷目前的等級是否相符
                {
                    Singleton<ItemModule>.Ins.SetItemAmmount(iRootPacket.LvUpReturnEnergyBC.energy);
                    // Clears both cached last-section flags so they are recomputed for the new
                    // level.
                    Singleton<StageModule>.Ins.ReSetIsGetLastSection();  // 任何功能判定現在是否為最後一個章節
                    Singleton<StageModule>.Ins.ReSetIsGetLastDialySection();
                }
                else
                {
                    Debug.LogError("冒險團等級只能增加，不可以被消耗"); // 系統廣播的冒險團資料小於目前冒險團資料
                }
                // Both tracking calls run whether or not the level check passed.
                Singleton<TrackingModule>.Ins.TapDBSetUpLevel();//更新玩家當下等級
                Singleton<TrackingModule>.Ins.JpTrackLv(); // 調查冒險團等級手機快照
                // This platform-specific tracking runs only when the version flag is set and the
                // level equals 10.
                if (RPS_ProjectSettings.isVersion_SE_AsiaOnlyA && Singleton<PlayerModule>.Ins.lv == 10)
                {
                    Singleton<BrabevelModule>.Ins.BrabevelLevelAchievedTracking(Singleton<PlayerModule>.Ins.lv.ToString());
                }

                // During teaching, the method returns after the data and tracking updates, so the
                // level-up popup is dropped rather than queued.
                if (Singleton<TeachingModule>.isSingletonExist() && Singleton<TeachingModule>.Ins.GetTeachingStatus())
                    return;

                if (IsShowBroadcast)
                {
                    Singleton<PlayerModule>.Ins.ShowBroadcastLvUP(iRootPacket.LvUpReturnEnergyBC);
                }
                else
                {
                    // The deferred popup gets a new object holding just the three copied fields,
                    // not a reference to the incoming packet.
                    LvUpReturnEnergyBC _LvUpReturnEnergyBC = new LvUpReturnEnergyBC();
                    _LvUpReturnEnergyBC.beforeLevel = iRootPacket.LvUpReturnEnergyBC.beforeLevel;
                    _LvUpReturnEnergyBC.afterLevel = iRootPacket.LvUpReturnEnergyBC.afterLevel;
                    _LvUpReturnEnergyBC.energy = iRootPacket.LvUpReturnEnergyBC.energy;

                    AddAction(() =>
                    {
                        Singleton<PlayerModule>.Ins.ShowBroadcastLvUP(_LvUpReturnEnergyBC);
                    });
                }

                break;

            case ePacketFormat_RPS.Broadcast_SystemOpenBC:          // 98026 新系統開啟

                System.Collections.Generic.List<int> _SystemIDList = iRootPacket.SystemOpenBC.SystemID;

                // The opened systems are registered before the teaching check, so the data update
                // happens even when the dialog is skipped.
                Singleton<SystemOpenModule>.Ins.AddOpenSystem(_SystemIDList);

                // Unlike the achievement and level-up cases, this case reads TeachingModule.Ins
                // without first checking that the singleton exists.
                if (Singleton<TeachingModule>.Ins.GetTeachingStatus())
                    return;

                // The same list instance from the packet is passed to the dialog now or captured
                // for later.
                if (IsShowBroadcast)
                {
                    Singleton<GlobalUIModule>.Ins.NewSystemOpen_Dialog(_SystemIDList, null);
                }
                else
                {
                    AddAction(() =>
                    {
                        Singleton<GlobalUIModule>.Ins.NewSystemOpen_Dialog(_SystemIDList, null);
                    });
                }
                break;
            case ePacketFormat_RPS.Broadcast_DailyResetBC:          // 98028 跨手

                // Only flags the new day; the login reward module acts on the flag later.
                Singleton<LoginReWardModule>.Ins.isNewDay = true;
                break;

            case ePacketFormat_RPS.Broadcast_WorldBossBuffNoticeBC: // 98032  廣播給其他玩家你出發BUFF申請囉
                // A null notice is ignored. Otherwise, the request is stored first and the buff
                // view opens only when the player is not in battle.
                if (iRootPacket.WorldBossBuffNoticeBC != null)
                {
                    Debug.LogWarning("" + iRootPacket.WorldBossBuffNoticeBC.battlePlayerID + " : " + iRootPacket.WorldBossBuffNoticeBC.battlePlayerName + " 對你發出了BUFF 申請~!!");
                    WorldBossBuffBroadcast buffBroadcast = new WorldBossBuffBroadcast();
                    buffBroadcast.battlePlayerID = iRootPacket.WorldBossBuffNoticeBC.battlePlayerID;
                    buffBroadcast.battlePlayerName = iRootPacket.WorldBossBuffNoticeBC.battlePlayerName;
                    buffBroadcast.buffGroup = iRootPacket.WorldBossBuffNoticeBC.buffGroup;
                    buffBroadcast.token = iRootPacket.WorldBossBuffNoticeBC.token;
                    Singleton<WorldBossModule>.Ins.AddWorldBossBuffBroadcast(buffBroadcast);
                    if (!Singleton<BattleCenter>.Ins.GetIsInBattle())
                    {
                        Singleton<WorldBossModule>.Ins.ShowBuffBroadcastView();
                    }
                }
                break;
            case ePacketFormat_RPS.Broadcast_GetWorldBossBuffBC:    // 98034 廣播給被贈送BUFF者收到


                Debug.LogWarning("收到好友給的BUFF~!!");
                Debug.Log("" + iRootPacket.GetWorldBossBuffBC.iconClass.accNickName + " 送來的" + iRootPacket.GetWorldBossBuffBC.buffID);
                // The friend's buff is applied only during the global fight; outside it, this
                // broadcast only logs.
                if (Singleton<BattleCenter>.Ins.IsGlobalFight)
                {

                    FriendsBuffMember buffMember = new FriendsBuffMember();
                    buffMember.FriendIcon = iRootPacket.GetWorldBossBuffBC.iconClass;

                    // Looks up the friend-buff rows for the current world boss group, then takes
                    // the first row whose skill ID matches the broadcast buffID.
                    List<WorldBossFriendBuffData> friendBuffDataList = Singleton<SettingsModule>.Ins.GetSettingsList_ByKey<List<WorldBossFriendBuffData>>(
                                                                    ExcelEnum.WorldBossFriendBuffData.friendBuffID,
                                                                    Singleton<WorldBossModule>.Ins.WorldBossGroupData.friendBuff.friendBuffID);
                    for (int i = 0; i < friendBuffDataList.Count; i++)
                    {
                        if (friendBuffDataList[i].buff.skillID == iRootPacket.GetWorldBossBuffBC.buffID)
                        {
                            buffMember.BuffSkill = friendBuffDataList[i].buff;
                            buffMember.BuffSkillVfx = friendBuffDataList[i].buffVfx;
                            break;
                        }
                    }
                    // If no row matches, the member is still added, with its buff fields left at
                    // their defaults.
                    Singleton<BattleCenter>.Ins.AddFriendBuff(buffMember);
                }
                break;
            case ePacketFormat_RPS.Broadcast_AllianceExpireBC:      // 98038 廣播公會申請過期

                break;


            case ePacketFormat_RPS.Broadcast_ServerCloseBC:         // 98040 伺服器將於xxx閉關斷線

                // This dialog closes the client. Its OK callback quits the application instead of
                // restarting the game.
                Singleton<GlobalUIModule>.Ins.OneBtnOK_Message_TextDialog_CloseClient(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.title_system),
                Utility.JsonConvert2Language(iRootPacket.ServerCloseBC.serverMsg), () =>
                {
                    // 因為是全遊戲通知的事件，所以不重製遊戲，直接退出應用
                    Application.Quit();
                });
                break;
            case ePacketFormat_RPS.Broadcast_CeremonyDoneBC:        // 98042 儀式達成通知ceremonyDoneBroadcast

                int ceremonyType = iRootPacket.CeremonyDoneBC.type;
                // Type 0 selects the PremiumHand red dot, and any other value selects
                // PremiumHand_SpecialAct.
                Singleton<RedDotModule>.Ins.AddHomePageRedDot(ceremonyType == 0 ? eSystemIDData.PremiumHand : eSystemIDData.PremiumHand_SpecialAct); // 高級點或限時特惠就行

                break;
            case ePacketFormat_RPS.Broadcast_DepositChangeBC:       // 98046 儲值數量異動

                // The cached deposit list is cleared, and the daily-deposit activity red dot is
                // turned on so the data is reloaded on its next use.
                Singleton<DepositModule>.Ins.SetDepositDataListClear();

                Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.EveryDayDeposit, eRedDotState.On);
                break;
            case ePacketFormat_RPS.Broadcast_MonCardRewardRefreshBC:// 98050 月卡領取狀態刷新

                // The month card info is reset in every case; an open month card view also resets
                // its data.
                Singleton<MonthCardModule>.Ins.RestMonthInfoClassList();

                if (GameObject.FindObjectOfType<MonthCardMain_UIView>() != null)
                {
                    GameObject.FindObjectOfType<MonthCardMain_UIView>().ResetData();
                }

                Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.MonthCard, eRedDotState.On);
                break;
            case ePacketFormat_RPS.Broadcast_VipBanchBC:            // 98052 VIP每日購買次數刷新

                // Clearing the cached gold purchase data resets the daily purchase counts as seen
                // by VipModule.
                Singleton<VipModule>.Ins.BuyPointGoldDataList.Clear();

                break;
            case ePacketFormat_RPS.Broadcast_FriendGiftStatusRefreshBC: // 98048 隔日領取紅點

                // 標示有無送過禮物的事件發出，並模擬登入後要重新獲取新的給紅點資訊的流程
                Singleton<RedDotModule>.Ins.SetRedDotDateToExpire(eSystemIDData.Friend, eHaveState.Yes);
                break;

            // Unlike the two gift cases, this marks the friend red dot as triggered rather than
            // expired.
            case ePacketFormat_RPS.Broadcast_FriendApplyLenChangeBC:// 98054 好友邀請訊息變化
                                                                    // 標示有無送過禮物的事件發出，並模擬登入後要重新獲取新的給紅點資訊的流程
                Singleton<RedDotModule>.Ins.SetRedDotDateToTrigger(eSystemIDData.Friend, eHaveState.Yes);
                break;
            case ePacketFormat_RPS.Broadcast_FriendGiftRefreshBC:   // 98056 好禮贈送，重新整理好友那邊禮物紅點
                                                                    // 標示有無送過禮物的事件發出，並模擬登入後要重新獲取新的給紅點資訊的流程
                Singleton<RedDotModule>.Ins.SetRedDotDateToExpire(eSystemIDData.Friend, eHaveState.Yes);
                break;

            case ePacketFormat_RPS.Broadcast_NewIapDepositRefreshBC:// 98058 通知 輪替式新手限時商品是否重新開啟
                                                                    // 判斷玩家是否有 "新手" 資格，如果有 開啟一共5檔的禮包給玩家
                if (Singleton<NewIAPModule>.Ins.Get_NewPlayerDepositState())
                {
                    // Only players whose new-player deposit state is true get their package list
                    // cleared and the NewIAP and home red dots raised.
                    Singleton<NewIAPModule>.Ins.SetNewIAPDepositDataListClear();
                    Singleton<ActivityModule>.Ins.SetActivityRedDot(eActivityType.NewIAP, eRedDotState.On);
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(Home_UIView.eHomeUIMessage.SetRedDot);
                    // 不做 Refresh 的動作，由clickFunction去做動作
                }
                break;
            case ePacketFormat_RPS.Broadcast_PvPDoneBC:             // 98060 PVP被打廣播

                Singleton<PvPNetWorkModule>.Ins.OnReceiveBroadcast();

                // The PvP red dot is added only if it is not already needed, so repeated attacks
                // do not stack it.
                if (!Singleton<RedDotModule>.Ins.GetIsNeedRedDot(eSystemIDData.PVP))
                    Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.PVP);

                if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(Coliseum_UIView)))
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Coliseum_UIView>(eSystemIDData.PVP);

                break;
            case ePacketFormat_RPS.Broadcast_WuDouPvPDoneBC:        // 98062 WuDouPVP被打廣播

                if (!Singleton<RedDotModule>.Ins.GetIsNeedRedDot(eSystemIDData.WuDouPVP))
                    Singleton<RedDotModule>.Ins.AddColiseumPageRedDot(eSystemIDData.WuDouPVP);

                // Same steps as the PvP case, but the red dot is checked before the module's
                // broadcast handler runs.
                Singleton<WuDouPvPNetWorkModule>.Ins.OnReceiveBroadcast();

                if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(Coliseum_UIView)))
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Coliseum_UIView>(eSystemIDData.WuDouPVP);

                break;
            case ePacketFormat_RPS.Broadcast_NewPlayerFirstIAPRefreshBC: // 98064 通知 新手福利"首儲"倒數結束

                // 不是正常倒數則請查詢
                if (!Singleton<RecommendModule>.Ins.IsNormalCountDownState())
                {
                    // 將 新手禮包 加入一筆至文件檔
                    Singleton<RecommendModule>.Ins.OnReceiveFirstIAPGiftCheck();
                }

                break;
            case ePacketFormat_RPS.Broadcast_AllianceBC:            // 98016 (Server端負責通知有公會相關事件發生，client端負責驗證並做回應)
                // AllianceNetWorkModule interprets the event type and returns the state that is
                // forwarded to an open alliance view.
                AllianceModule.eState _eState =
                Singleton<AllianceNetWorkModule>.Ins.OnReceiveAllianceBC(iRootPacket.AllianceBC.type);

                if (Singleton<UIViewStackModule>.Ins.isExistThisUiType(typeof(Alliance_MainUI)))    // 判斷目前頁面是否在公會中
                    Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Alliance_MainUI>(_eState);
                break;

            case ePacketFormat_RPS.Broadcast_CashIAPActivityRewardBC:    // 98070 充值大禮 (開啟追加式的商品給玩家)

                // The broadcast's serial and refill IDs are applied only while the IAP store view
                // is open.
                if (GameObject.FindObjectOfType<IAPStore_UIView>() != null)
                {
                    IAPModule IAPM = Singleton<IAPModule>.Ins;
                    IAPM.SetActivityList(iRootPacket.CashIAPActivityRewardBC.serialID, iRootPacket.CashIAPActivityRewardBC.refillActiveID);
                    if (IAPM.m_activityRewardSerialIDList.Count > 0)
                    {
                        // Pairs both lists by index, so m_activityRewardIDList needs at least as
                        // many entries as m_activityRewardSerialIDList.
                        for (int i = 0; i < IAPM.m_activityRewardSerialIDList.Count; i++)
                        {
                            IAPM.UpdateActivityValue(IAPM.m_activityRewardSerialIDList[i], IAPM.m_activityRewardIDList[i]);
                        }
                        GameObject.FindObjectOfType<IAPStore_UIView>().UpdateRewardUI();
                    }
                }




                break;
            // Cases with an empty body, such as 98038, still count as handled and are not logged
            // here.
            default:
                Debug.LogError("廣播封包  尚未處理!!，封包號：" + iRootPacket.packetID);
                break;
        }
    }





    /// <summary>
    /// Queued actions run only when ShowBroadcast is called.
    /// </summary>
    public void AddAction(System.Action iAction)
    {
        ActionList.Add(iAction);
    }
    /// <summary>
    /// LoadMainScene後呼叫，顯示廣播
    /// </summary>
    public void ShowBroadcast()
    {
        // During teaching, the queued actions are skipped but still cleared below, so those
        // deferred popups are discarded.
        if (!Singleton<TeachingModule>.Ins.GetTeachingStatus())
        {
            foreach (System.Action action in ActionList)
            {
                action();
            }
        }
        // The queue is cleared and IsShowBroadcast is set in both paths, so later popups show
        // immediately.
        ActionList.Clear();
        IsShowBroadcast = true;
    }

    private void SetEnergy(int iEnergy)
    {
        m_currentEnergy = iEnergy;
    }

    /// <summary>
    /// Returns the energy captured by the last level-up broadcast, or 0 if none has arrived.
    /// </summary>
    public int GetEnergy_BeforeBraodcast()
    {
        return m_currentEnergy;
    }
}

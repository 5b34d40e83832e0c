using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The Yimo boss battle from the coliseum; its state, open time and extra attempts, on the fake server.
[Collection("engine")]
public class YimoTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // A part's attack button: the Yimo team screen, its start button, the fight against the part (YimoPartData: its map,
    // the boss role at the part's level plus the boss's) in the frame loop to its end (the team breaks the part before
    // the time runs out), the part's HP loss and score sent, the result shown; back at Yimo.
    [Fact]
    public void A_parts_attack_fights_the_boss_part_to_the_end_and_shows_the_score_and_rank()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Player.Tap("bounce_Btn04");
        Player.Tap("Btn_Atk");
        Assert.Contains("Yimo_EditTeam_MainUI (Role0_team_Yimo(Clone))", Player.Screen());
        // The boss strikes back and now and then breaks the team first: a seed under which the team wins.
        UnityEngine.Random.InitState(0);
        Player.Tap("Experiment_Btn");
        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_YimoUIView>() != null && battle.GetBattleState() == BattleState.Fighting);
        Assert.Equal(eBattleType.YiMoBattle, battle.thisBattleType);
        Assert.Equal(663000001, battle.NowYiMoPart);
        Actor boss = Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them).Single();
        Assert.Equal(40, boss.memberData.Level);
        // The attack ticker shows the fake server's broadcast lines over the fight.
        Transform ticker = UnityEngine.Object.FindObjectOfType<Battle_YimoUIView>().GetComponentInChildren<Yimo_AutoSetTip>().transform;
        EngineHost.Run(StageFight.FrameLimit, () => ticker.childCount > 0);
        Assert.Contains(ticker.GetChild(0).GetComponentInChildren<UnityEngine.UI.Text>().text, Yimo.PopUpStrs);
        EngineHost.Run(StageFight.FrameLimit * 5, () => UnityEngine.Object.FindObjectOfType<BattleResult_Yimo>() != null);
        Player.RunUntilIdle();

        Assert.True(boss.IsDead && battle.GetBattleTime() < battle.battleLimitTime);
        YimoBattleResult sent = StageFight.Sent<YimoBattleResult>();
        Assert.Equal(999, sent.fightToken);
        Assert.True(sent.score > 0);
        Assert.Contains("BattleResult_Yimo (Battle_Yimo_Result_Main(Clone))\n  RewardItem_Text: Items won\n", Player.Screen());
        Assert.Contains("  NowScoreText: This fight\n  NumText: " + sent.score + "\n  TotalScoreText: Total score\n  NumText: 19999\n"
            + "  RankText: Rank on all servers\n  NumText: 8\n  detailed_Text: Back\n  buttons: Btn_Detail, Btn_Next\n", Player.Screen());

        Player.Tap("Btn_Next");
        Assert.Null(UnityEngine.Object.FindObjectOfType<BattleResult_Yimo>());
        Assert.Contains("YimoBossInfo_SubUI (Root_BossInfoUI)\n  Text_BossName: Lv.21 異魔\n", Player.Screen());
    }

    // A hero the player has outside the team, put in on the Yimo team screen: the members' models come back from the
    // pool at once, the new hero's model is made over the next frames, and the screen's touch lock (the alpha loading
    // view) stays on until it is placed.
    [Fact]
    public void A_hero_put_in_the_team_keeps_the_touch_lock_until_its_model_is_placed()
    {
        Scene.Home();
        int mainID = Singleton<SettingsModule>.Ins.GetSettingsData<RoleMainData>().First(d => !Singleton<RoleMainModule>.Ins.IsOwnedRolebyMainID(d.roleMainID)).roleMainID;
        Singleton<RoleMainModule>.Ins.SetServerRole(new RoleClass { roleSid = 77, roleID = mainID, roleLV = 1, roleStar = 1, skillsLV = RPSUtility.Convert.ToDefaultSkillClz() });
        Player.Tap("Fight_Btn");
        Player.Tap("bounce_Btn04");
        Player.Tap("Btn_Atk");
        Yimo_EditTeam_MainUI view = UnityEngine.Object.FindObjectOfType<Yimo_EditTeam_MainUI>();
        // The fifth member out (its model goes to the pool), then the new hero's cell in the list, scrolled to it.
        Player.Tap("ROLEHUD_4");
        UnityEngine.UI.LoopVerticalScrollRect list = Child(view, "FriendMask").GetComponent<UnityEngine.UI.LoopVerticalScrollRect>();
        EditTeamUIView_Base.MyHeroMember cell = null;
        for (int first = 0; cell == null; first++)
        {
            list.RefillCells(first);
            cell = view.GetComponentsInChildren<EditTeamUIView_Base.MyHeroMember>().FirstOrDefault(c => c.RoleMain.serialID == 77);
        }
        Click(cell, "Image_Btn");

        Assert.Contains(77, Singleton<TeamModule>.Ins.GetPVE_InUseTeam().GetAllMemberID());
        Assert.True(Singleton<LoadingViewModule>.Ins.isAlphaLoading);
        Player.RunUntilIdle();
        Assert.False(Singleton<LoadingViewModule>.Ins.isAlphaLoading);
        Assert.Contains("ROLEHUD_4", Player.Screen());
    }

    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        // The base items plus the extra attempt's price item.
        ["ItemData"] = "itemID┤\n200000017┤\n200000048┤\n200000050┤\n200000001┤\n200000002┤\n200000014┤\n200000008┤\n",
        ["YimoBossData"] = "bossID|bossName┤\n661000001|異魔┤\n",
        ["YimoPartData"] = "partID|partGroup┤\n663000001|1┤\n663000002|1┤\n",
        ["YimoDailyRewardData"] = "dailyRewardID|killCount┤\n662000001|1┤\n662000002|3┤\n",
        ["GameTextUIPhrase"] = FakeServerBoot.TextTable(eGameText.UIPhrase.Global.online, eGameText.UIPhrase.HintTip.tip_diamond_failure,
            eGameText.UIPhrase.Global.Cancel_text, eGameText.UIPhrase.SpecialWord.value) + "egametext.uiphrase.yimo.popup_tip1_format|{0}打掉了{1}%┤\n",
        ["GameTextDialogSentence"] = FakeServerBoot.TextTable(eGameText.DialogSentence.title_system, eGameText.DialogSentence.title_buy_failed),
        // As the base rows, plus the Yimo battle (51), open from level 0.
        ["SystemIDData"] = "systemID|systemName|uiName|openSystemLimit|systemUnlockPlayerLv|systemIcon|launchBarNumber|barSectionNumber|sequenceNumber|banner┤\n"
            + "1|角色|RoleMain|NULL|0|icon_role|1|1|1|-1┤\n2|背包|Backpack|NULL|5|icon_bag|1|2|1|-1┤\n51|異魔|Yimo_Main|NULL|0|icon_yimo|1|3|1|-1┤\n",
    };

    static YimoBattleModule Yimo { get { return Singleton<YimoBattleModule>.Ins; } }

    // The event window as GetColiseumCountRes gives it (the fake server has no answer for that request).
    static void OpenFor(double hoursBefore, double hoursAfter)
    {
        Yimo.YimoStartDayTime = Utility.DateTimeToServerLong(DateTime.Now.AddHours(-hoursBefore));
        Yimo.YimoEndDayTime = Utility.DateTimeToServerLong(DateTime.Now.AddHours(hoursAfter));
    }

    static bool? RequestState(GetYimoStateRes reply = null)
    {
        bool? answer = null;
        Yimo.Send_GetYimoState(ok => answer = ok);
        if (reply != null)
            Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.GetYimoStateRes, GetYimoStateRes = reply });
        EngineHost.Run(FrameLimit, () => answer != null);
        // The fake server's own reply still comes; let it pass before the next request.
        if (reply != null) EngineHost.Run(300);
        return answer;
    }

    // From the home screen (the server's json switches Yimo on; the fake server's coliseum count opens its week): the
    // coliseum's Yimo button, the boss at its level with its parts' HP (YimoBossData, YimoPartData), the kill chests, rank,
    // score and attacks left (OtherSettingsData 177); buying an attack while all are left gets the code's hint.
    [Fact]
    public void The_coliseums_Yimo_button_shows_the_boss_its_parts_and_the_attacks_left()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Player.Tap("bounce_Btn04");
        string screen = Player.Screen();
        Assert.Contains("YimoBossPartInfo_SubUI (Yimo_PartRoot(Clone))\n  Text_PartName: 左爪\n  Text_PartHp: 14%\n  Text: Attack\n"
            + "  Text_PartName: 右爪\n  Text_PartHp: 14%\n  Text: Attack\n  buttons: Btn_Atk, Btn_Atk\n"
            + "YimoBossInfo_SubUI (Root_BossInfoUI)\n  Text_BossName: Lv.20 異魔\n", screen);
        Assert.Contains("  Step_Chest_Text: 1\n  Step_Chest_Text: 3\n  Step_Chest_Text: 5\n", screen);
        Assert.Contains("  Text_RemainCount: 3/3\n", screen);
        Assert.Equal(3, Yimo.RemainCount);

        Player.Tap("Btn_AddCount");
        Assert.Equal("You have all your attacks for today.", Scene.LastHint());
    }

    // A state reply with another boss (the next week's), then the Yimo screen told to update, as when a screen over it
    // closes: the boss shown is the new one.
    [Fact]
    public void A_state_with_another_boss_shows_that_boss_on_the_Yimo_screen()
    {
        const string header = "bossID|bossName|type|model|partGroup|uiPartRootStr|sceneName|uiRTCamera|startDate|endDate|chance|hideBOSSID|url|dailyRewardGroup┤\n";
        const string row = "|1|enemy_blank|NULL|Yimo_PartRoot|Yimo_Scene|RTCamera_Yimo|NULL|NULL|3|0|-1|NULL┤\n";
        using (new RoleScreens(new Dictionary<string, string> { ["YimoBossData"] = header + "661000001|異魔" + row + "661000002|魔二" + row }))
        {
            Player.Tap("Fight_Btn");
            Player.Tap("bounce_Btn04");
            GetYimoStateRes reply = new GetYimoStateRes { remainCount = 3, nextDiamondCost = new ItemClass { itemID = 200000001, itemAmount = 50 },
                bossData = new YimoBossDataClass { bossID = 661000002, bossLv = 5 } };
            reply.bossData.bossPart.Add(new YimoBossPartDataClass { bossPartID = 663000001, bossPartHp = 4200 });
            Assert.True(RequestState(reply));
            UnityEngine.Object.FindObjectOfType<Yimo_MainUI>().OnUpdateUI(null);
            Player.RunUntilIdle();
            Assert.Contains("YimoBossInfo_SubUI (Root_BossInfoUI)\n  Text_BossName: Lv.5 魔二\n", Player.Screen());
        }
    }

    [Fact]
    public void A_state_with_a_boss_keeps_counts_parts_chests_and_broadcast_lines_and_lights_the_arena_dot_in_the_open_time()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        OpenFor(1, 1);
        GetYimoStateRes reply = new GetYimoStateRes
        {
            remainCount = 2, nowRank = 7, nowScore = 900, buyExtraCount = 1,
            nextDiamondCost = new ItemClass { itemID = 200000001, itemAmount = 50 },
            bossData = new YimoBossDataClass { bossID = 661000001, bossLv = 3 },
        };
        reply.bossData.bossPart.Add(new YimoBossPartDataClass { bossPartID = 663000002, bossPartHp = 4200 });
        reply.popUpInfo.Add("阿明;3000");
        reply.popUpInfo.Add("小華;1");
        reply.rewardData.Add(new YimoBossDailyRewardClass { rewardID = 662000002, rewardState = 1 });

        Assert.True(RequestState(reply));
        Assert.Equal(2, Yimo.RemainCount);
        Assert.Equal(7, Yimo.NowRank);
        Assert.Equal(3, Yimo.BossNowLv);
        Assert.Equal(50, Yimo.ExtraCountItem.amount);
        Assert.Equal("異魔", Yimo.NowBossData.BossData.bossName);
        Assert.Equal(663000002, Yimo.NowBossData.BossPartData.Single().PartData.partID);
        Assert.Equal(4200, Yimo.NowBossData.BossPartData.Single().DefYimoHpRate);
        Assert.Equal(3, Yimo.ChestData.Single().Reward.killCount);
        Assert.Equal((YimoChestMember.eStatus)1, Yimo.ChestData.Single().Status);
        // Rates are in ten-thousandths; a hit shows at least 1 percent.
        Assert.Equal(new[] { "阿明打掉了30%", "小華打掉了1%" }, Yimo.PopUpStrs);
        Assert.NotNull(Singleton<RedDotModule>.Ins.GetColiseumRedDotData(eSystemIDData.YimoBattle));

        // Outside the window (or with no attempts left) the dot goes; broadcast lines add up.
        OpenFor(3, -1);
        Assert.True(RequestState(reply));
        Assert.Null(Singleton<RedDotModule>.Ins.GetColiseumRedDotData(eSystemIDData.YimoBattle));
        Assert.Equal(4, Yimo.PopUpStrs.Count);
    }

    [Fact]
    public void The_battle_is_open_only_between_the_start_and_the_end_date()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        OpenFor(1, 1);
        Assert.True(Yimo.IsOpenTime());
        OpenFor(-1, 2);
        Assert.False(Yimo.IsOpenTime());
        OpenFor(2, -1);
        Assert.False(Yimo.IsOpenTime());
    }

    [Fact]
    public void A_refused_extra_attempt_keeps_the_counts_and_calls_back_false()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        GetYimoStateRes state = new GetYimoStateRes { remainCount = 0, buyExtraCount = 2, nextDiamondCost = new ItemClass { itemID = 200000001, itemAmount = 80 },
            bossData = new YimoBossDataClass { bossID = 661000001 } };
        Assert.True(RequestState(state));

        // The fake server refuses every purchase with -1 (not enough diamonds).
        bool? bought = null;
        Yimo.Send_BuyYimoCount(ok => bought = ok);
        EngineHost.Run(FrameLimit, () => bought != null);
        Assert.False(bought);
        Assert.Equal(0, Yimo.RemainCount);
        Assert.Equal(2, Yimo.BuyExtraCount);
        Assert.Equal(80, Yimo.ExtraCountItem.amount);
        // -1 offers the diamond shop.
        EngineHost.Run(FrameLimit, () => !string.IsNullOrEmpty(DialogText()));
        Assert.Equal(FakeServerBoot.Key(eGameText.UIPhrase.HintTip.tip_diamond_failure), DialogText());
    }
}

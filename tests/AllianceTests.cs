using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The alliance from the home's alliance button, through the taps the start takes, on the project's fake server
// VirtualPacket: the join page (the list, apply, search, quick join, create with its badge picker), the domain and its
// pages (lobby with members, applicants, log and recruit settings; donation; rank board; mine pit); then the alliance
// battle's state and a boss's joint-attack conditions that the battle rests on.
[Collection("engine")]
public class AllianceTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // The alliance opens at level 10 (SystemIDData row 8). The new player, 30 experience short of it (4500,
    // PlayerLevelData), wins the first section's fight (30 experience, StageRewardData 1): the fake server's level-up
    // notice (LvUpReturnEnergyBC) follows the result, whose frame shows over it the levels and the energy before and
    // after level 10's refund (48, PlayerLevelData energyFeedback), and so does the notice of the systems that level
    // opens (SystemOpenBC): back home its window names the alliance, and then the alliance button opens it.
    static void OpenTheAlliance()
    {
        Scene.Home();
        Singleton<ItemModule>.Ins.SetItemAmmount(new ItemClass { itemID = RPS_Const.PLAYER_EXP_ID, itemAmount = 4470 });
        Assert.False(Singleton<SystemOpenModule>.Ins.IsSystemOpen(eSystemIDData.Alliance));
        int energy = Singleton<PlayerModule>.Ins.energy.amount - Singleton<StageModule>.Ins.GetSectionBySectionID(102000001).energyCost;
        StageFight.Request(102000001);
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<BattleResult_UIView>() != null);
        Player.RunUntilIdle();
        Assert.Equal(10, Singleton<PlayerModule>.Ins.lv);
        Assert.Equal(energy + 48, Singleton<PlayerModule>.Ins.energy.amount);
        string screen = Player.Screen();
        foreach (string text in new[] { "Global_Congratulation_UIView (Global_Congratulation_Frame(Clone))\n  Text_content_title: 等級提升", "Text_content_origin_level: Lv.9", "Text_content_evolution_level: Lv.10", "Text_content_01: 體力上限：46", "Text_content_01_up: 體力上限：48", "Text_content_02: 原有體力：" + energy, "Text_content_02_up: 現有體力：" + (energy + 48) })
            Assert.Contains(text + "\n", screen);
        Player.Tap("LeaveBlackBG");
        Player.Tap("Btn_Leave");
        ClosePopUps();
        Assert.StartsWith("Global_NewSystemOpen_UIView (Global_NewSystemOpen_Dialog(Clone))\n  TitleText: New system open\n  Text: 公會\n", Player.Screen());
        Player.Tap("Btn_info");
        Player.Tap("Alliance_Btn");
    }

    // ... and joins one at once (quick join): the domain.
    internal static void JoinAnAlliance()
    {
        OpenTheAlliance();
        Player.Tap("Btn_fast");
        Assert.True(Singleton<AllianceModule>.Ins.IsJoinAlliance);
    }

    static int Count(string screen, string line)
    {
        return screen.Split('\n').Count(l => l.StartsWith("  " + line));
    }

    [Fact]
    public void A_player_with_no_alliance_sees_the_alliances_and_creates_one_with_a_name_a_badge_and_the_diamonds_it_costs()
    {
        OpenTheAlliance();
        string screen = Player.Screen();
        Assert.Contains("Alliance_SubUI_First (Alliance_SubUI_First(Clone))", screen);
        Assert.True(Count(screen, "Text_AllianceName: 聯盟") > 1);
        Assert.Contains("  Text_1: 聯盟排名\n  Text_2: 徽章\n", screen);

        // No name: the code's hint. Too few diamonds (300, AllianceData): the buy-diamonds dialog, nothing sent.
        Player.Tap("Btn_Create");
        Assert.Contains("Text_Money: 300", Player.Screen());
        Player.Tap("Btn_confirm");
        Assert.Equal("請輸入聯盟名稱", LastHint());
        Player.Type("InputField_Name", "狐狸");
        Singleton<ItemModule>.Ins.SetItemAmmount(new ItemClass { itemID = 200000001, itemAmount = 299 });
        Player.Tap("Btn_confirm");
        Assert.Equal("鑽石不足，要前往儲值嗎？", DialogText());
        Player.Tap("Btn_cancel");
        Assert.False(Singleton<AllianceModule>.Ins.IsJoinAlliance);
        Assert.Equal(299, Singleton<PlayerModule>.Ins.diamond.amount);

        // The badge picker lists AlliancebadgeData's badges; the one picked goes with the new alliance.
        Singleton<ItemModule>.Ins.SetItemAmmount(new ItemClass { itemID = 200000001, itemAmount = 500 });
        Player.Tap("Button_Browse");
        Assert.Equal(2, Count(Player.Screen(), "buttons: badge_root"));
        Player.Tap("badge_root");
        Player.Tap("Confirm_btn");
        Player.Tap("Btn_confirm");
        screen = Player.Screen();
        Assert.Contains("Alliance_SubUI_Domain (Alliance_SubUI(Clone))", screen);
        Assert.Contains("Text_Name: 狐狸", screen);
        Assert.Equal(200, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Equal(694000004, UnityEngine.Object.FindObjectOfType<Alliance_SubUI_Domain>().Badge.SettingID);
    }

    [Fact]
    public void An_application_turns_its_button_to_cancel_an_empty_search_is_refused_and_the_quick_join_opens_the_domain()
    {
        OpenTheAlliance();
        int applied = Count(Player.Screen(), "Text_Btn_cancel: 取消申請");
        Player.Tap("Btn_apply");
        Assert.Equal(applied + 1, Count(Player.Screen(), "Text_Btn_cancel: 取消申請"));

        Player.Tap("Btn_search");
        Player.Tap("Btn_Confirm");
        Assert.Equal("請輸入關鍵字", LastHint());
        Player.Type("Bg_text", "聯盟");
        Player.Tap("Btn_Confirm");
        Assert.True(Count(Player.Screen(), "Text_AllianceName: 聯盟") > 1);

        Player.Tap("Btn_join");
        Player.Tap("Btn_fast");
        string screen = Player.Screen();
        Assert.Contains("Text_Name: 我的聯盟", screen);
        Assert.Contains("Text_Num: 20/30", screen);
        Assert.True(Singleton<AllianceModule>.Ins.IsJoinAlliance);
    }

    [Fact]
    public void The_lobby_shows_the_members_a_members_detail_the_applicants_to_agree_the_log_and_the_recruit_settings()
    {
        JoinAnAlliance();
        Player.Tap("Btn_lobby");
        Assert.Contains("Text_alliancename: 我的聯盟", Player.Screen());
        // The player leads it; the other members stay, so it can't be dismissed.
        Player.Tap("Btn_Dismiss");
        Assert.Equal("聯盟還有其他成員，不能解散", DialogText());
        Player.Tap("Btn_confirm");

        Player.Tap("Btn_Member");
        Assert.True(Count(Player.Screen(), "Txt_Name: 聯盟成員") > 1);
        Player.Tap("box");
        string screen = Player.Screen();
        Assert.Contains("Text_position_Title: 職位", screen);
        Assert.Contains("buttons: Close_Btn, Btn_Promotion, Btn_out", screen);
        Player.Tap("Close_Btn");

        Player.Tap("Btn_Examine");
        Assert.True(Count(Player.Screen(), "Txt_Name: 審核玩家") > 1);
        Player.Tap("Agree_BTN");
        Assert.Contains("Tex_memberNum: 21", Player.Screen());

        // The log: each line a time and the AllianceLogData sentence filled in.
        Player.Tap("Btn_Log");
        string[] log = Player.Screen().Split('\n').Where(l => l.StartsWith("  Text_Log: ")).ToArray();
        Assert.True(log.Length > 1);
        Assert.All(log, l => Assert.Matches(@"^  Text_Log: \d\d:\d\d \[玩家\d+\]", l));

        // Recruit settings: the lowest level is the alliance's own (10); confirmed, the window closes.
        Player.Tap("Btn_BaseInfo");
        Player.Tap("Btn_setup");
        Player.Tap("plus_btn");
        Assert.Contains("Text_number: 10", Player.Screen());
        Player.Tap("Confirm_btn");
        Assert.DoesNotContain("Alliance_SubUI_Recruit", Player.Screen());
        Assert.Equal(10, UnityEngine.Object.FindObjectOfType<Alliance_SubUI_Domain>().RecruitReq.LimitLv);
    }

    [Fact]
    public void A_donation_pays_its_price_gives_alliance_coins_and_experience_until_the_days_donations_are_used()
    {
        JoinAnAlliance();
        Player.Tap("Btn_donate");
        string screen = Player.Screen();
        Assert.Equal(2, Count(screen, "buttons: Btn_contribution"));
        Assert.Contains("Txt_DonateCount: 今日捐獻次數 2/5", screen);
        Assert.Contains("Txt_Exp: 15000/40000", screen);

        // The large donation (AllianceDonateData 2): 100 diamonds for 1000 experience and 100 alliance coins.
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount, coins = Singleton<ItemModule>.Ins.GetItem(200000019).amount;
        Player.Tap("Btn_contribution");
        screen = Player.Screen();
        Assert.Contains("Global_CongratulationGet_UIView", screen);
        Assert.Contains("Txt_DonateCount: 今日捐獻次數 1/5", screen);
        Assert.Contains("Txt_Exp: 16000/40000", screen);
        Assert.Equal(diamonds - 100, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Equal(coins + 100, Singleton<ItemModule>.Ins.GetItem(200000019).amount);

        Player.Tap("black");
        Player.Tap("Btn_contribution");
        Player.Tap("black");
        Player.Tap("Btn_contribution");
        Assert.Equal("今日捐獻次數已用完", LastHint());
        Assert.Equal(diamonds - 200, Singleton<PlayerModule>.Ins.diamond.amount);
    }

    [Fact]
    public void The_rank_board_ranks_the_members_by_donation_and_the_alliances()
    {
        JoinAnAlliance();
        Player.Tap("Btn_rank");
        string screen = Player.Screen();
        Assert.Contains("Text_Value2: 累計貢獻", screen);
        Assert.True(Count(screen, "Text_PlayerName: 聯盟成員") > 1);

        Player.Tap("Btn_Toggle2");
        screen = Player.Screen();
        Assert.Contains("Text_Value2: 聯盟經驗", screen);
        Assert.True(Count(screen, "Text_PlayerName: Virtual-天 聯盟") > 1);
    }

    [Fact]
    public void The_mine_pit_takes_the_player_once_counts_the_digs_and_sends_an_invitation()
    {
        JoinAnAlliance();
        Player.Tap("Btn_pit");
        Assert.Contains("Text_Number: 剩餘挖礦次數 2/3", Player.Screen());

        Player.Tap("myself");
        string screen = Player.Screen();
        Assert.Contains("Text_Number: 剩餘挖礦次數 1/3", screen);
        Assert.Contains("Text: " + Singleton<PlayerModule>.Ins.Name, screen);
        Assert.Matches(@"Text_Time: 00:\d\d:\d\d", screen);
        Player.Tap("friend_1");
        Assert.Equal("你已經在挖礦了", LastHint());

        Player.Tap("Btn_invite");
        Assert.Equal("已在聯盟頻道發出邀請", LastHint());
    }

    [Fact]
    public void The_store_button_opens_the_store_on_the_alliance_store_page_and_its_return_goes_back_to_the_domain()
    {
        // The domain asks for the store's page by eStoreSettingsData.AllianceStore: StoreSettingsData's eighth row.
        JoinAnAlliance();
        Player.Tap("Btn_store");
        string screen = Player.Screen();
        Assert.Contains("Store_UIView (Store_Main(Clone))", screen);
        Assert.Contains("  Text: Alliance store", screen);
        Assert.True(Count(screen, "buttons: btn_on") > 1);
        Assert.Equal(200000019, Singleton<PlayerModule>.Ins.activityCoinItemID);

        Player.Tap("Return_Btn");
        screen = Player.Screen();
        Assert.DoesNotContain("Store_UIView", screen);
        Assert.Contains("Text_Name: 我的聯盟", screen);
    }

    [Fact]
    public void The_alliance_battle_state_is_kept_for_the_domain_view_and_a_battle_not_yet_started_is_not_running()
    {
        SettingsTables.LoadOnFakeServer();
        CoBattleModule coBattle = Singleton<CoBattleModule>.Ins;
        Scene.Await(checkedState => Singleton<CoBattleNetWorkModule>.Ins.RequestCheckAllianceBattleState(checkedState));
        AllianceBattleState state = Assert.Single(coBattle.m_AllianceBattleStateList);
        Assert.Equal(610000001, state.bossId);
        Assert.Equal(0, state.bossState);
        Assert.False(coBattle.GetAllianceCoBattleState());

        // Asked again: the list is replaced, not added to.
        Scene.Await(checkedState => Singleton<CoBattleNetWorkModule>.Ins.RequestCheckAllianceBattleState(checkedState));
        Assert.Single(coBattle.m_AllianceBattleStateList);
    }

    [Fact]
    public void A_bosses_joint_attack_conditions_are_the_rows_of_its_linked_group()
    {
        // Boss 610000001 links joint-attack row 1, whose group 5 has rows 1 and 2; row 3 is another group.
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: new Dictionary<string, string>
        {
            ["CoBattleBossData"] = "bossID|coBattleBossGroupID|allianceLvLimit|coinType|amount|timeLimit|bonusTimeLimit|jointAttackGroupID┤\n"
                + "610000001|611000001|1|NULL|0|0|0|1┤\n",
            ["CoBattleJointAttackData"] = "jointAttackID|jointAttackGroupID|typeLimit|type|effectGroup|value|triggerSkill|jointAttackType|jointAttackPoint|restrainDesc|finishDesc┤\n"
                + "1|5|2|7|NULL|3|NULL|0|0|r|破甲┤\n2|5|0|1|NULL|2|NULL|0|0|r|擊破┤\n3|6|0|1|NULL|9|NULL|0|0|r|x┤\n",
            ["DataRelative"] = "CoBattleBossData|jointAttackGroupID|CoBattleJointAttackData|jointAttackID\n1\n",
        }));
        CoBattleModule coBattle = Singleton<CoBattleModule>.Ins;

        List<CoBattleComboConditionMember> conditions = coBattle.GetCoComditionList(610000001);
        Assert.Equal(new[] { 3, 2 }, conditions.Select(c => c.NeedCheckAmount));
        Assert.Equal(new[] { "破甲", "擊破" }, conditions.Select(c => c.SuccessMessage));
        Assert.Equal(new[] { (eAttributes)2, (eAttributes)0 }, conditions.Select(c => c.FromEle));
        Assert.Equal(new[] { 7 }, conditions[0].NeedCheckTypes);
        // No row names a skill to cast; a boss without settings has no conditions.
        Assert.Empty(coBattle.GetComboSkillList(610000001));
        Assert.Empty(coBattle.GetCoComditionList(610000002));
    }
}

/*
 * Loads a fixed set of settings tables onto the fake server, asks the shared ceremony module for
 * every quest, and checks how quests are split into days and pages, how the completed percentage
 * follows received quests, and how claims and refusals behave. The tests from the home start from
 * the home screen instead and drive the screens by tapping named buttons and reading the screen
 * dump. All tests share the one ceremony singleton, so each reloads first: BootAndLoadTheMissions
 * must run before Missions or AllMissions are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Mission = CeremonyNetWorkModule.Mission;

// The ceremony (carnival) and the newbie ceremony from the home's buttons: a day's quests, claiming one, an undone
// quest and a locked day; the quest list grouped by day and page, the final reward and a claim the server refuses.
[Collection("engine")]
public class CeremonyTests
{
    // Ceremony 599000001: day 1 from quest group 1 (two pages), day 2 from group 2; days 3 to 5 empty (-1, the
    // tables' empty mark, OtherSettingsData row 86); a phase of the final reward is one claimed quest. Every quest
    // rewards 100 coins (reward 7).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n86|-1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["CeremonyData"] = "ceremonyID|ceremonyTitle|questGroupID1|questGroupID2|questGroupID3|questGroupID4|questGroupID5|rewardItem|perPhasePercent|perPhaseIncrease|ceremonyBanner┤\n"
            + "599000001|Carnival|1|2|-1|-1|-1|200000001|1|5|banner┤\n",
        ["CeremonyQuestData"] = "ceremonyQuestID|questGroupID|ceremonyPage|questOrder|questText|actionID|actionTarget|count|rewardPack|swichToSystem┤\n"
            + "598000001|1|NULL|2|Win {0}|a|t|3|NULL|NULL┤\n598000002|1|NULL|1|Buy {0}|a|t|1|NULL|NULL┤\n"
            + "598000003|1|NULL|1|Talk {0}|a|t|2|NULL|NULL┤\n598000004|2|NULL|1|Run {0}|a|t|5|NULL|NULL┤\n",
        ["CeremonyPageData"] = "ceremonyPageID|pageName┤\n1|Fight┤\n2|Shop┤\n",
        ["OtherRewardData"] = "otherRewardID|chgToObjID|minAmount|maxAmount┤\n7|200000050|100|100┤\n",
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.title_system|系統┤\negametext.dialogsentence.message_received_reward|已領取過┤\n"
            + "egametext.dialogsentence.message_data_error|資料錯誤┤\negametext.dialogsentence.message_no_this_gift|沒有此禮物┤\n"
            + "egametext.dialogsentence.message_cant_receive|無法領取┤\negametext.dialogsentence.message_item_bag_full|道具已滿┤\n"
            + "egametext.dialogsentence.message_equip_bag_full|裝備已滿┤\negametext.dialogsentence.message_gem_bag_full|寶珠已滿┤\n",
        ["DataRelative"] = "CeremonyQuestData|ceremonyPage|CeremonyPageData|ceremonyPageID\n1|1|2|1\n"
            + "CeremonyQuestData|rewardPack|OtherRewardData|otherRewardID\n7|7|7|7\n",
    };

    /// <summary>
    /// Reads the singleton on every access, so a test sees whatever state the previous load or
    /// claim left in it.
    /// </summary>
    static CeremonyNetWorkModule Ceremony { get { return Singleton<CeremonyNetWorkModule>.Ins; } }

    // The ceremony as CallSystem(Ceremony) asks for it, on the fake server.
    static void BootAndLoadTheMissions()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        // The callback only sets this flag; EngineHost.Run steps frames until the flag is true or
        // FrameLimit runs out, and the assert then fails a request that never answered.
        bool loaded = false;
        Ceremony.RequestAllCeremonyMission(() => loaded = true);
        EngineHost.Run(FrameLimit, () => loaded);
        Assert.True(loaded);
    }

    /// <summary>
    /// Days and pages are counted from 1 here. GetMissionDay returns null for an empty day (day 3
    /// below), so asking this for days 3 to 5 would throw a NullReferenceException.
    /// </summary>
    static List<Mission> Missions(int day, int page)
    {
        return Ceremony.GetMissionDay(day).GetMissionPage(page).GetList_Mission();
    }

    static List<Mission> AllMissions()
    {
        // Joins the three non-empty pages in a fixed order (day 1 page 1, day 1 page 2, day 2 page
        // 1); order inside a page is not fixed, which is why the ids below are sorted.
        return Missions(1, 1).Concat(Missions(1, 2)).Concat(Missions(2, 1)).ToList();
    }

    [Fact]
    public void The_missions_are_grouped_by_day_and_page_and_each_received_one_counts_a_percent()
    {
        BootAndLoadTheMissions();
        // Day 1's page 1 holds its two quests, page 2 the other; day 2 its one.
        Assert.Equal(new[] { 598000001, 598000002 }, Missions(1, 1).Select(m => m.CeremonyQuestId).OrderBy(id => id));
        Assert.Equal(new[] { 598000003 }, Missions(1, 2).Select(m => m.CeremonyQuestId));
        Assert.Equal("Shop", Ceremony.GetMissionDay(1).TitleByPage(2));
        Assert.Equal(new[] { 598000004 }, Missions(2, 1).Select(m => m.CeremonyQuestId));
        // Day 3's group is -1, so no day object exists for it.
        Assert.Null(Ceremony.GetMissionDay(3));
        // The percentage is the number of received quests, one percent each: two received quests
        // give 2.
        Assert.Equal(AllMissions().Count(m => m.IsBeReceived()), Ceremony.GetCompletedPercentage());
        // Index 0 is whichever quest heads day 1 page 1; any quest works, since every one has
        // reward 7 of exactly 100.
        Assert.Equal(100, AllMissions()[0].GetList_RewardItem().Single().amount);
    }

    [Fact]
    public void Claiming_the_bonus_marks_it_received_and_leaves_the_missions_alone()
    {
        BootAndLoadTheMissions();
        // Taken before the claim so the last assert can show the bonus claim leaves the quest
        // count untouched.
        int before = Ceremony.GetCompletedPercentage();
        Assert.False(Ceremony.IsReceivedBonusReward());

        bool claimed = false;
        Ceremony.RequestReceiveBonusReward(() => claimed = true);
        EngineHost.Run(FrameLimit, () => claimed);
        Assert.True(Ceremony.IsReceivedBonusReward());
        Assert.Equal(before, Ceremony.GetCompletedPercentage());
    }

    [Fact]
    public void A_claim_of_a_claimed_quest_is_refused_with_its_reason_and_changes_nothing()
    {
        BootAndLoadTheMissions();
        // A quest the fake server has claimed already (the screen shows it without a claim button).
        Mission mission = AllMissions().First(m => m.IsBeReceived());
        int before = Ceremony.GetCompletedPercentage();

        bool claimed = false;
        Ceremony.RequestReceiveMissReward(mission, () => claimed = true);
        // The success callback never fires on a refusal, so the wait ends on the dialog text
        // appearing instead.
        EngineHost.Run(FrameLimit, () => Paced(!string.IsNullOrEmpty(DialogText())));
        Assert.Equal("已領取過", DialogText());
        Assert.False(claimed);
        Assert.Equal(before, Ceremony.GetCompletedPercentage());
    }

    /// <summary>
    /// Item 200000050 is the one reward 7 turns into (chgToObjID), so quest rewards show up in this
    /// amount.
    /// </summary>
    static int Coins { get { return Singleton<ItemModule>.Ins.GetItem(200000050).amount; } }

    [Fact]
    public void The_carnival_button_shows_the_first_days_quests_and_a_claim_gives_the_reward_and_counts_a_percent()
    {
        using (FromTheHome.Start())
        {
            Ceremony_MainUI carnival = FromTheHome.Open<Ceremony_MainUI>("Carnival_Btn");
            string screen = Player.Screen();
            // A quest at its count (3 of 3) gets Btn_On; one short of it (0 of 1) gets Btn_Off.
            Assert.Contains("Text_titlemission: 贏得3場戰鬥\n  Num1: 3\n  Num2: /3\n  Strengthen_Text: 領取\n  buttons: Btn_On", screen);
            Assert.Contains("Text_titlemission: 購買1次\n  Num1: 0\n  Num2: /1\n  Strengthen_Text: 領取\n  buttons: Btn_Off", screen);
            // One quest of each open day is claimed.
            Assert.Contains("Text_Percentage: 2%", screen);

            int coins = Coins;
            Player.Tap("Btn_On");
            Assert.NotNull(FromTheHome.Find<Global_CongratulationGet_UIView>());
            // The claim must raise Coins by exactly 2000, and the percentage must go from 2% to 3%
            // with one more claimed quest.
            Assert.Equal(coins + 2000, Coins);
            Player.Tap("black");
            screen = Player.Screen();
            Assert.Contains("Text_titlemission: 贏得3場戰鬥\n  Num1: 3\n  Num2: /3\n", screen);
            // The claimed quest stays listed at 3/3 but loses its claim button.
            Assert.DoesNotContain("Btn_On", screen);
            Assert.Contains("Text_Percentage: 3%", screen);
        }
    }

    [Fact]
    public void An_undone_quest_and_a_day_not_open_yet_say_so()
    {
        using (FromTheHome.Start())
        {
            FromTheHome.Open<Ceremony_MainUI>("Carnival_Btn");
            // Tapping the undone quest's button gives only a notice, and no reward view opens.
            Player.Tap("Btn_Off");
            Assert.Contains("Text: 任務尚未完成", Player.Screen());
            Assert.Null(FromTheHome.Find<Global_CongratulationGet_UIView>());

            // The fake server's carnival has two days open.
            Player.Tap("Btn_Item02");
            Assert.Contains("Text_titlemission: 掃蕩5次", Player.Screen());
            Player.Wait(600);
            Player.Tap("Btn_Item03");
            // Tapping the locked third day raises the notice while day 2's quest stays on screen,
            // so the shown day does not change.
            Assert.Contains("Text: 第三天尚未開放", Player.Screen());
            Assert.Contains("Text_titlemission: 掃蕩5次", Player.Screen());
        }
    }

    [Fact]
    public void The_newbie_carnival_button_shows_the_newbie_ceremonys_first_day()
    {
        using (FromTheHome.Start())
        {
            FromTheHome.Open<Ceremony_MainUI>("NewbieCarnival_Btn");
            string screen = Player.Screen();
            // The newbie ceremony has its own quests, so the carnival's quest is absent and 1%
            // counts its one claimed quest.
            Assert.Contains("Text_titlemission: 通過1個關卡\n  Num1: 1\n  Num2: /1\n  Strengthen_Text: 領取\n  buttons: Btn_On", screen);
            Assert.DoesNotContain("贏得3場戰鬥", screen);
            Assert.Contains("Text_Percentage: 1%", screen);
        }
    }
}

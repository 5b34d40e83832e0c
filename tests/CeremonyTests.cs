using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Mission = CeremonyNetWorkModule.Mission;

// J46: the ceremony (carnival): the mission list the fake server sends, grouped by day and page, and claiming a
// mission's reward, with the error dialog when the claim is refused.
[Collection("engine")]
public class CeremonyTests
{
    // Ceremony 599000001: day 1 from quest group 1 (two pages), day 2 from group 2; days 3 to 5 empty (-1, the
    // tables' empty mark, OtherSettingsData row 86). Every quest rewards 100 coins (reward 7).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n86|-1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["CeremonyData"] = "ceremonyID|ceremonyTitle|questGroupID1|questGroupID2|questGroupID3|questGroupID4|questGroupID5|rewardItem|perPhasePercent|perPhaseIncrease|ceremonyBanner┤\n"
            + "599000001|Carnival|1|2|-1|-1|-1|200000001|10|5|banner┤\n",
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

    static CeremonyNetWorkModule Ceremony { get { return Singleton<CeremonyNetWorkModule>.Ins; } }

    // The ceremony as CallSystem(Ceremony) asks for it, on the fake server.
    static void BootAndLoadTheMissions()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        bool loaded = false;
        Ceremony.RequestAllCeremonyMission(() => loaded = true);
        EngineHost.Run(FrameLimit, () => loaded);
        Assert.True(loaded);
    }

    static List<Mission> Missions(int day, int page)
    {
        return Ceremony.GetMissionDay(day).GetMissionPage(page).GetLanrerel_Mission();
    }

    static List<Mission> AllMissions()
    {
        return Missions(1, 1).Concat(Missions(1, 2)).Concat(Missions(2, 1)).ToList();
    }

    // The fake server draws the claim's outcome from the engine's random numbers: seeds them so that its first draw
    // says success (1) or not, and the second picks the error code's index.
    static void SeedTheClaim(bool success, int errorIndex = 0)
    {
        for (int seed = 0; ; seed++)
        {
            UnityEngine.Random.InitState(seed);
            bool won = UnityEngine.Random.Range(0, 2) == 1;
            if (won == success && (success || UnityEngine.Random.Range(0, 7) == errorIndex))
            {
                UnityEngine.Random.InitState(seed);
                return;
            }
        }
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
        Assert.Null(Ceremony.GetMissionDay(3));
        Assert.Equal(AllMissions().Count(m => m.IsBeReceived()), Ceremony.GetCompletedPercentage());
        Assert.Equal(100, AllMissions()[0].GetLanrerel_RewardItem().Single().amount);
    }

    [Fact]
    public void A_claimed_mission_is_received_and_counts_one_more_percent()
    {
        BootAndLoadTheMissions();
        Mission mission = AllMissions().FirstOrDefault(m => !m.IsBeReceived());
        Assert.NotNull(mission);
        int before = Ceremony.GetCompletedPercentage();

        SeedTheClaim(true);
        bool claimed = false;
        Ceremony.RequestReceiveMissReward(mission, () => claimed = true);
        EngineHost.Run(FrameLimit, () => claimed);
        Assert.True(claimed);
        Assert.True(mission.IsBeReceived());
        Assert.Equal(before + 1, Ceremony.GetCompletedPercentage());
    }

    [Fact]
    public void Claiming_the_bonus_marks_it_received_and_leaves_the_missions_alone()
    {
        BootAndLoadTheMissions();
        int before = Ceremony.GetCompletedPercentage();
        Assert.False(Ceremony.IsReceivedBonusReward());

        SeedTheClaim(true);
        bool claimed = false;
        Ceremony.RequestReceiveBonusReward(() => claimed = true);
        EngineHost.Run(FrameLimit, () => claimed);
        Assert.True(Ceremony.IsReceivedBonusReward());
        Assert.Equal(before, Ceremony.GetCompletedPercentage());
    }

    [Fact]
    public void A_refused_claim_shows_its_reason_and_changes_nothing()
    {
        BootAndLoadTheMissions();
        Mission mission = AllMissions().FirstOrDefault(m => !m.IsBeReceived());
        int before = Ceremony.GetCompletedPercentage();

        SeedTheClaim(false, 2);   // -3: received already
        bool claimed = false;
        Ceremony.RequestReceiveMissReward(mission, () => claimed = true);
        Func<string> content = () =>
        {
            Global_TextDialog_UIView dialog = UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "Text_content").text;
        };
        EngineHost.Run(FrameLimit, () => !string.IsNullOrEmpty(content()));
        Assert.Equal("已領取過", content());
        Assert.False(claimed);
        Assert.False(mission.IsBeReceived());
        Assert.Equal(before, Ceremony.GetCompletedPercentage());
    }
}

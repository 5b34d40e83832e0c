using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The way the stages, experiment, training, tutorial, mission and ceremony tests reach their screens: the player's
// taps from the start to the home screen on the project's fake server (Scene.Home), then the home's own buttons.
static class FromTheHome
{
    sealed class Stopper : IDisposable
    {
        // The login sets the static story replay choice from the player's settings: back to its default for the tests after.
        public void Dispose() { Player.Stop(); StoryPlayModule.IsReplayStory = false; }
    }

    public static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    // Runs frames until the view exists and (ready) shows what it should; then until the game is idle.
    public static T Until<T>(Func<T, bool> ready = null) where T : Component
    {
        EngineHost.Run(Player.FrameLimit, () => Paced(Find<T>() != null && (ready == null || ready(Find<T>()))));
        Player.RunUntilIdle();
        return Find<T>();
    }

    // Starts the game and reaches the home screen (Scene.Home); dispose to stop the stand-ins.
    public static IDisposable Start()
    {
        Scene.Home();
        // The home backdrop scene is not shipped, so a bare stand-in holds its place: the stage map
        // hides it without a check.
        if (Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene == null)
        {
            GameObject backdrop = new GameObject("home_backdrop_stand_in");
            new GameObject("home_hero").transform.SetParent(backdrop.transform);
            Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene = backdrop;
        }
        return new Stopper();
    }

    // A home button by name, then the view it opens.
    public static T Open<T>(string homeButton) where T : Component
    {
        Player.Tap(homeButton);
        return Until<T>();
    }

    // The active texts of the view, as the screen shows them.
    public static List<string> Texts(Component view)
    {
        return view.GetComponentsInChildren<Text>(false).Select(t => t.text).Where(t => !string.IsNullOrEmpty(t)).ToList();
    }

    public static bool Shows(Component view, string name)
    {
        return view.GetComponentsInChildren<Transform>(false).Any(t => t.name == name);
    }
}

// The stages, from the home's adventure button: the hub, a region's areas and their map, a section's page and the
// fight request, the sweep, the star chests, the daily and the activity stages; on the project's fake server.
[Collection("engine")]
public class StageTests
{
    static StageModule Stage { get { return Singleton<StageModule>.Ins; } }

    // The hub's story stages: the region's last area shows first; its map turns back to the first area.
    static Area_UIView_OB ToTheFirstArea()
    {
        FromTheHome.Open<AdventureSystem_UIView>("Adventure_Btn");
        Player.Tap("Level");
        Area_UIView_OB area = FromTheHome.Until<Area_UIView_OB>();
        while (Stage.nowArea.areaID != 101000001)
            Player.Tap("PreArea_btn");
        return area;
    }

    // The first section's page.
    static SectionReady_OB ToTheFirstSection()
    {
        ToTheFirstArea();
        Player.Tap("Touch");
        return FromTheHome.Until<SectionReady_OB>();
    }

    [Fact]
    public void A_sections_page_shows_its_stars_rewards_and_cost_and_its_fight_request_is_answered_with_the_fight()
    {
        using (FromTheHome.Start())
        {
            SectionReady_OB page = ToTheFirstSection();
            List<string> texts = FromTheHome.Texts(page);
            // The star conditions, the energy cost of one and ten sweeps.
            Assert.Contains("All heroes survive", texts);
            Assert.Contains("Win within 60 seconds", texts);
            Assert.Contains("5", texts);
            Assert.Contains("50", texts);

            // Ready opens the team with the section chosen; the team's fight button asks the server.
            // (The team screen: its view is not on this branch, so no wait for it.)
            Player.Tap("Ready_Btn");
            Assert.Equal(102000001, Stage.nowSection.sectionID);
            Stage.SyncFightingRequest(Stage.nowSection.sectionID, code => { });
            EngineHost.Run(FrameLimit, () => Paced(Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID == 102000001));
            // The answer took the section to the fight (Battle.PVE, with its enemies and roles).
            Assert.Equal(102000001, Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID);
        }
    }

    [Fact]
    public void A_section_not_cleared_with_three_stars_is_not_swept_and_says_so()
    {
        using (FromTheHome.Start())
        {
            ToTheFirstSection();
            Player.Tap("OneSweep_Btn_Lock");
            Assert.Equal("三星通關後才能掃蕩", DialogText());
            Assert.Null(FromTheHome.Find<SweepReward_MainUI>());
        }
    }

    [Fact]
    public void A_three_star_section_without_the_energy_for_a_sweep_turns_to_the_energy_purchase()
    {
        using (FromTheHome.Start())
        {
            ToTheFirstSection();
            // As a won fight leaves it. (A sweep's rewards hold roles, which need the role settings.)
            Stage.GetSectionBySectionID(102000001).starCount = new List<int> { 1, 1, 1 };
            // Spent, as runs leave it. (Through ItemModule a full energy's first spending starts the global bar's
            // recovery timer, whose bar the home's player portrait, the role settings, keeps from starting.)
            Item energy = Singleton<PlayerModule>.Ins.energy;
            energy.AddAmount(energy.serialID, -energy.amount);
            Singleton<ItemModule>.Ins.SetItemAmmount(new ItemClass { itemID = 200000009, itemAmount = 0 });
            Player.Tap("OneSweep_Btn_Lock");
            // The purchase asks the server how many energy buys are left today, and offers the settings' energy for diamonds.
            Assert.StartsWith("Buy 100 energy?", DialogText());
            Assert.Null(FromTheHome.Find<SweepReward_MainUI>());
        }
    }

    [Fact]
    public void A_star_chest_is_claimed_where_the_area_has_the_stars_and_refused_where_it_has_not()
    {
        using (FromTheHome.Start())
        {
            Area_UIView_OB area = ToTheFirstArea();
            // The first area has no stars yet: its first chest is locked.
            Player.Tap("Chest_lock");
            Global_TextDialogWithIconList_UIView preview = FromTheHome.Until<Global_TextDialogWithIconList_UIView>();
            Assert.Contains("星星不足，無法領取", FromTheHome.Texts(preview));
            Player.Tap("Btn_confirm_Only");

            // The next area has the fake server's 20 stars: its chest opens.
            Player.Tap("NextArea_btn");
            Assert.Equal(0, Stage.nowArea.receiveStarReward[0]);
            Player.Tap("Chest_open_all");
            Player.Tap("Btn_confirm");
            EngineHost.Run(FrameLimit, () => Paced(Stage.nowArea.receiveStarReward[0] == 1));
            Assert.Equal(1, Stage.nowArea.receiveStarReward[0]);
            // Its new roles show one by one on their backdrop (Goddess_GetChar), each touch the next, then its rewards.
            RoleShow_UIView show = FromTheHome.Until<RoleShow_UIView>(v => FromTheHome.Texts(v).Count > 0);
            string shown = Child(show, "Text_Title").GetComponent<Text>().text;
            Assert.Contains(Singleton<SettingsModule>.Ins.GetSettingsData<RoleInfoData>(), r => r.name == shown);
            for (int roles = 0; FromTheHome.Find<Global_CongratulationGet_UIView>() == null && roles < 5; roles++)
            {
                FromTheHome.Until<RoleShow_UIView>(v => Child(v, "Screen").GetComponent<Image>().raycastTarget);
                Player.Tap("Screen");
            }
            Assert.NotNull(FromTheHome.Find<Global_CongratulationGet_UIView>());
        }
    }

    [Fact]
    public void The_daily_stages_show_todays_area_the_activity_stages_their_running_area_whose_first_win_opens_the_next()
    {
        using (FromTheHome.Start())
        {
            FromTheHome.Open<AdventureSystem_UIView>("Adventure_Btn");
            Player.Tap("Day");
            DailyMissionArea_OB daily = FromTheHome.Until<DailyMissionArea_OB>();
            int weekDay = (int)Singleton<TimeModule>.Ins.ServerTime.DayOfWeek;
            SpecialAreaData today = Stage.GetAllSpecialAreaList(StageModule.eSpAreaType.Daily).Single(a => a.weekDay == (weekDay == 0 ? 7 : weekDay));
            Assert.Contains(today.areaName, FromTheHome.Texts(daily));
            Assert.Contains(today.areaName + "初級", FromTheHome.Texts(daily));
            Player.Back();

            Player.Tap("Activity");
            ActivityArea_UIVIew_New activity = FromTheHome.Until<ActivityArea_UIVIew_New>();
            Assert.Contains("遺跡探索", FromTheHome.Texts(activity));
            Assert.Equal(0, Stage.GetSpecialSectionBySectionID(105000001).sectionState);

            // The first section is fought from its page to its result; its first win opens the next section, whose page
            // offers its fight.
            Player.Tap("Touch");
            FightFromTheSectionPage();
            Player.Tap("Btn_Leave");
            Assert.Equal((int)StageModule.eSectionStateType.Finish, Stage.GetSpecialSectionBySectionID(105000001).sectionState);
            Player.Tap("Touch", 2);
            SectionReady_OB next = FromTheHome.Until<SectionReady_OB>();
            Assert.Contains("遺跡探索 遺跡迴廊", FromTheHome.Texts(next));
            Assert.DoesNotContain("通關前一關後開啟", FromTheHome.Texts(next));
            Assert.True(FromTheHome.Shows(next, "Ready_Btn"));
        }
    }

    static int Held(int itemID) { return Singleton<ItemModule>.Ins.GetItem(itemID).amount; }

    // The open section page's fight, as the player starts it: Ready, the team screen with the team's roles, its start, the
    // fight to its result. The win brings the section's rewards, added to what the player holds, and takes its energy cost
    // (a level reached gives back its refund).
    static void FightFromTheSectionPage()
    {
        Player.Tap("Ready_Btn");
        CharacterGrowth_Steam_UIView team = FromTheHome.Until<CharacterGrowth_Steam_UIView>(v => FromTheHome.Texts(v).Contains("席拉"));
        Assert.Contains("席拉", FromTheHome.Texts(team));
        StageSectionData section = Stage.nowSection;
        Dictionary<int, int> held = section.rewardID.ToDictionary(r => r.chgToObjID, r => Held(r.chgToObjID));
        int energy = Held(200000002), lv = Singleton<PlayerModule>.Ins.lv;
        Player.Tap("PVE_Btn");
        EngineHost.Run(StageFight.FrameLimit, () => Paced(FromTheHome.Find<BattleResult_UIView>() != null));
        Player.RunUntilIdle();
        Assert.True(Singleton<BattleCenter>.Ins.WinTheBattle);
        int refund = Singleton<SettingsModule>.Ins.GetSettingsData<PlayerLevelData>().Where(l => l.playerLV > lv && l.playerLV <= Singleton<PlayerModule>.Ins.lv).Sum(l => l.energyFeedback);
        Assert.Equal(energy - section.energyCost + refund, Held(200000002));
        foreach (StageRewardData reward in section.rewardID)
            Assert.Equal(held[reward.chgToObjID] + reward.maxAmount, Held(reward.chgToObjID));
    }

    // A first win with three stars is kept and leaves for the map; the fake server names the next section, whose page
    // offers its fight; after a second win the section is swept.
    [Fact]
    public void A_section_won_twice_with_three_stars_is_swept_and_its_first_win_opens_the_next_section()
    {
        using (FromTheHome.Start())
        {
            ToTheFirstSection();
            FightFromTheSectionPage();
            Player.Tap("Btn_Leave");
            Assert.NotNull(FromTheHome.Find<Area_UIView_OB>());
            Assert.Null(FromTheHome.Find<CharacterGrowth_Steam_UIView>());
            StageSectionData first = Stage.GetSectionBySectionID(102000001);
            Assert.Equal((int)StageModule.eSectionStateType.Finish, first.sectionState);
            Assert.Equal(new List<int> { 1, 1, 1 }, first.starCount);
            Assert.Equal(102000002, Stage.lastSection.sectionID);

            Player.Tap("Level_02/Touch");
            Assert.Equal(102000002, Stage.nowSection.sectionID);
            Assert.True(FromTheHome.Shows(FromTheHome.Until<SectionReady_OB>(), "Ready_Btn"));
            Player.Tap("Close_btn");

            Player.Tap("Level_01/Touch");
            FightFromTheSectionPage();
            Player.Tap("LeaveBlackBG");
            Player.Tap("Btn_Leave");
            Assert.Equal(new List<int> { 1, 1, 1 }, first.starCount);
            Player.Tap("Level_01/Touch");
            Player.Tap("OneSweep_Btn_Lock");
            Assert.NotNull(FromTheHome.Find<SweepReward_MainUI>());
        }
    }

    // Today's first daily section (as the fake server gives it, open) is fought from its page to its result.
    [Fact]
    public void A_daily_section_is_fought_from_its_page_to_its_result()
    {
        using (FromTheHome.Start())
        {
            FromTheHome.Open<AdventureSystem_UIView>("Adventure_Btn");
            Player.Tap("Day");
            FromTheHome.Until<DailyMissionArea_OB>();
            Player.Tap("Level");
            FightFromTheSectionPage();
            Assert.Equal(eStageDifficulty.Daily, Stage.nowStageDifficulty);
            Assert.InRange(Singleton<UIPreferecneModule>.Ins.StageToFight_SectionID, 104000001, 104000014);
            // The result shows the rewards of its own table (SpecialSectionData): its 500 coins.
            Assert.Contains("500", FromTheHome.Texts(FromTheHome.Find<BattleResult_UIView>()));
            Player.Tap("Btn_Leave");
            Assert.NotNull(FromTheHome.Find<AdventureSystem_UIView>());
        }
    }

    [Fact]
    public void The_map_syncs_a_regions_areas_once_and_then_answers_from_its_cache()
    {
        using (FromTheHome.Start())
        {
            bool synced = false;
            Stage.SyncAreaByDifficulty(eStageDifficulty.Normal, 100000001, () => synced = true);
            Assert.False(synced);
            EngineHost.Run(FrameLimit, () => Paced(synced));
            Assert.Equal(20, Stage.GetStageAreaDataByAreaID(101000002).allStar);
            Assert.Equal(new[] { 0, 0, 0 }, Stage.GetStageAreaDataByAreaID(101000002).receiveStarReward);

            bool again = false;
            Stage.SyncAreaByDifficulty(eStageDifficulty.Normal, 100000001, () => again = true);
            Assert.True(again);
        }
    }

    [Fact]
    public void A_locked_section_says_it_opens_after_the_one_before()
    {
        using (FromTheHome.Start())
        {
            ToTheFirstArea();
            // The first area's third section: the new player has not won the one before it, so it is locked.
            Player.Tap("Level_03/Touch");
            SectionReady_OB page = FromTheHome.Until<SectionReady_OB>();
            Assert.Contains("通關前一關後開啟", FromTheHome.Texts(page));
            Assert.False(FromTheHome.Shows(page, "Ready_Btn"));
        }
    }

    // A new account's progress, an empty list: the section check still answers (not finished) and closes its loading.
    [Fact]
    public void With_no_progress_yet_the_section_check_answers_not_finished_and_closes_its_loading()
    {
        FakeServerBoot.Boot();
        try
        {
            bool? finished = null;
            Stage.SyncSectionIsFinish(102000001, f => finished = f);
            Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.GetLastSectionRes, GetLastSectionRes = new GetLastSectionRes() });
            EngineHost.Run(FrameLimit, () => finished != null);
            Assert.False(finished);
            Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
        }
        finally { Player.Stop(); }
    }
}

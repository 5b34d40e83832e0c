using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The role library (hero book) from the home screen, on the shipped tables and the project's fake server: the
// roles of the library met and not met, the star reward window and its claim; then the reward rules.
[Collection("engine")]
public class RoleLibraryTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    [Fact]
    public void The_library_shows_the_roles_met_and_not_and_the_reached_star_reward_is_claimed_from_its_window()
    {
        Scene.Home();
        Player.Tap("HeroBook_Btn");
        // The login's five roles hold 12 stars.
        Assert.Contains("NumberLText: 12", Player.Screen());
        // The fake server's four library groups: three roles the player owns and one not met.
        Assert.Equal(4, HomeScreens.Named("Text_Power").Count);
        Assert.Equal(new[] { false, true, true, true }, new[] { 120000100, 120000101, 120000901, 120001901 }
            .Select(info => Singleton<RoleMainModule>.Ins.IsOwnedRolebyInfoID(info)));

        Player.Tap("Btn_Star");
        Assert.Equal(new[] { "10/10", "12/100" }, HomeScreens.Named("Text_number").Select(t => t.GetComponent<Text>().text).OrderBy(n => n));
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("Btn_Allreceive");
        Assert.Equal(diamonds + 30, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Contains("Global_CongratulationGet_UIView", Player.Screen());
        Player.Tap("black");
        Assert.Single(HomeScreens.Named("Recieved"));
    }

    [Fact]
    public void A_roles_icon_opens_its_page_at_its_first_stage_talks_and_the_arrow_shows_the_next()
    {
        Scene.Home();
        Scene.ClosePopUps();
        Player.Tap("HeroBook_Btn");
        // 艾琳 (130000101) is the first stage of two; her page starts there, as the quality of the stage says.
        HomeScreens.Touch(UnityEngine.Object.FindObjectsOfType<RoleMainIcon>().Single(i => i.GetRoleMainData().RoleMainID == 130000101).gameObject);
        string page = Player.Screen();
        Assert.Contains("Global_MainUI_LongPress_Tip_Role (Role1_HeroTip(Clone))", page);
        Assert.Contains("CurrentQualityLv_Text: 1", page);

        // The role's line (RoleDialogData), shown for two seconds.
        Player.Tap("Talk_Btn");
        Assert.Equal("今天也一起努力吧！", Child(RoleScreens.Find<Global_MainUI_LongPress_Tip_Role>(), "Talk").transform.Find("Text").GetComponent<Text>().text);
        Player.Tap("Arrow_Right_Btn");
        Assert.Contains("CurrentQualityLv_Text: 2", Player.Screen());

        // Back in the library only the role not met carries the not-owned mark.
        Player.Tap("Close_Btn");
        Assert.Equal(new[] { 130000100 }, HomeScreens.Named("CheckStatus").Select(m => m.GetComponentInParent<RoleMainIcon>().GetRoleMainData().RoleMainID));
    }
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        // Star rewards (type 1) at 0, 10 and 20 stars, a power reward (type 2) at 1000; 5 has no reward row.
        ["RoleLibraryRewardData"] = "libraryID|libraryType|count|libraryText┤\n1|1|0|{0}星┤\n2|1|10|{0}星┤\n3|1|20|{0}星┤\n4|2|1000|{0}戰力┤\n5|1|0|{0}星┤\n",
        ["OtherRewardData"] = "otherRewardID|chgToObjID|minAmount|maxAmount┤\n9001|200000001|30|30┤\n9002|200000050|500|500┤\n",
        // Each reward row's OtherRewardData key.
        ["DataRelative"] = "RoleLibraryRewardData|libraryreward|OtherRewardData|otherRewardID\n9001|9002|9001|9002|0\n",
    };

    static RoleLibraryNetWorkModule Library { get { return Singleton<RoleLibraryNetWorkModule>.Ins; } }

    [Fact]
    public void A_claim_the_server_refuses_is_not_marked_and_takes_the_servers_totals()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        Library.SetLoginInitial(new List<int>());
        LibraryType power = Library.ToRecrodType_Power();
        power.SetCurrentValue(5000);   // the client thinks it has enough

        GetObjClass got = new GetObjClass();
        Library.Request_AccumulateReward(power.List_Record.Single(), g => got = g);
        EngineHost.Run(FrameLimit, () => got == null);

        Assert.Null(got);
        Assert.False(power.List_Record.Single().IsReceived());
        Assert.Equal(0, power.CurrentValue);
        Assert.Equal(0, Singleton<PlayerModule>.Ins.coins.amount);
    }

    [Fact]
    public void Rewards_received_before_the_login_sort_last_and_the_target_is_the_first_one_left()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        Library.SetLoginInitial(new List<int> { 1, 2, 4 });
        LibraryType stars = Library.ToRecrodType_Star();

        Assert.Equal(new[] { 3, 1, 2 }, stars.List_Record.Select(r => r.ToSetting().libraryID));
        Assert.Equal(20, stars.NextTargetValue);
        // With every power reward received no target is left.
        Assert.Equal(int.MaxValue, Library.ToRecrodType_Power().NextTargetValue);
        Assert.False(Library.IsRedDot());
    }
}

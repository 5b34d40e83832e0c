using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J51: the role library (hero book) rewards for the roles' star and fighting power totals, on the fake server.
[Collection("engine")]
public class RoleLibraryTests
{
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
    public void Claiming_all_reached_star_rewards_pays_them_marks_them_received_and_moves_the_target_on()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        Library.SetLoginInitial(new List<int>());
        LibraryType stars = Library.ToRecrodType_Star();
        // The row without a reward is left out.
        Assert.Equal(new[] { 1, 2, 3 }, stars.Lanrerel_Record.Select(r => r.ToSetting().libraryID));
        // No roles: 0 stars, which reaches the first reward.
        Assert.True(Library.IsRedDot());

        bool done = false;
        Library.Request_OneKeyToRecevieReward(stars, () => done = true);
        EngineHost.Run(FrameLimit, () => done);

        Assert.True(done);
        Assert.Equal(30, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.True(stars.Lanrerel_Record.Single(r => r.ToSetting().libraryID == 1).IsReceived());
        Assert.Equal(new[] { 2, 3, 1 }, stars.Lanrerel_Record.Select(r => r.ToSetting().libraryID));
        Assert.Equal(10, stars.NextTargetValue);
        Assert.False(Library.IsRedDot());
    }

    [Fact]
    public void A_claim_the_server_refuses_is_not_marked_and_takes_the_servers_totals()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        Library.SetLoginInitial(new List<int>());
        LibraryType power = Library.ToRecrodType_Power();
        power.SetCurrentValue(5000);   // the client thinks it has enough

        GetObjClass got = new GetObjClass();
        Library.Request_AccumulateReward(power.Lanrerel_Record.Single(), g => got = g);
        EngineHost.Run(FrameLimit, () => got == null);

        Assert.Null(got);
        Assert.False(power.Lanrerel_Record.Single().IsReceived());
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

        Assert.Equal(new[] { 3, 1, 2 }, stars.Lanrerel_Record.Select(r => r.ToSetting().libraryID));
        Assert.Equal(20, stars.NextTargetValue);
        // With every power reward received no target is left.
        Assert.Equal(int.MaxValue, Library.ToRecrodType_Power().NextTargetValue);
        Assert.False(Library.IsRedDot());
    }
}

using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J37: the stage PVE around the battle: the adventure map's area state by difficulty and region, and the sweep; on the
// project's fake server VirtualPacket.
[Collection("engine")]
public class StageTests
{
    // Region 1 (normal) with two areas: the fake server gives each 20 stars; chests open at 9/15/30 and 25/30/40 stars.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["StageRegionData"] = "regionID|difficultyType|regionName|bgAssetID|bgm┤\n1|1|第一章|bg|bgm┤\n",
        ["StageAreaData"] = "areaID|regionID|areaName|mapAssetID|unlockLV|starCount1|rewardData1|starCount2|rewardData2|starCount3|rewardData3|areaDescribe|url┤\n"
            + "101000001|1|森林|map1|1|9|NULL|15|NULL|30|NULL|說明|NULL┤\n"
            + "101000002|1|山谷|map2|1|25|NULL|30|NULL|40|NULL|說明|NULL┤\n",
        // The fake server's rewards draw from the equipment, role, gem, costume and item tables (items from the 11th row).
        ["ItemData"] = "itemID┤\n200000017┤\n200000048┤\n200000050┤\n200000001┤\n200000002┤\n200000014┤\n200000003┤\n200000004┤\n200000005┤\n200000006┤\n200000007┤\n",
        ["EquipData"] = "equipID┤\n110000001┤\n",
        ["RoleMainData"] = "roleMainID┤\n130000101┤\n",
        ["GemTypeData"] = "gemTypeID┤\n1┤\n",
        ["CostumesData"] = "costumesID┤\n1┤\n",
    };


    static StageModule BootOnFakeServer(IDictionary<string, string> tables)
    {
        SettingsTables.LoadOnFakeServer(tables);
        return Singleton<StageModule>.Ins;
    }

    [Fact]
    public void The_map_syncs_a_regions_areas_opens_star_chests_by_the_stars_and_then_answers_from_its_cache()
    {
        StageModule stage = BootOnFakeServer(s_Tables);
        bool synced = false;
        stage.SyncAreaByDifficulty(eStageDifficulty.Normal, 1, () => synced = true);
        Assert.False(synced);
        EngineHost.Run(FrameLimit, () => synced);
        Assert.True(synced);

        StageAreaData first = stage.GetStageAreaDataByAreaID(101000001), second = stage.GetStageAreaDataByAreaID(101000002);
        Assert.True(first.isSync);
        Assert.Equal(20, first.allStar);
        Assert.Equal(new[] { 0, 0, -1 }, first.receiveStarReward);
        Assert.Equal(new[] { -1, -1, -1 }, second.receiveStarReward);
        Assert.Equal(1, stage.nowRegion.regionID);
        Assert.Equal(eStageDifficulty.Normal, stage.nowStageDifficulty);

        // The same region and difficulty again: answered at once, without the server.
        bool again = false;
        stage.SyncAreaByDifficulty(eStageDifficulty.Normal, 1, () => again = true);
        Assert.True(again);
    }

    [Fact]
    public void A_claimed_star_chest_is_marked_received_and_the_others_keep_their_state()
    {
        StageModule stage = BootOnFakeServer(s_Tables);
        bool synced = false;
        stage.SyncAreaByDifficulty(eStageDifficulty.Normal, 1, () => synced = true);
        EngineHost.Run(FrameLimit, () => synced);

        com.teldatia.game.protobuf.ReceiveStarRewardRes reply = null;
        stage.SyncReceiveStarReward(101000001, 0, false, res => reply = res);
        EngineHost.Run(FrameLimit, () => reply != null);
        Assert.NotNull(reply);
        Assert.Equal(new[] { 1, 0, -1 }, stage.GetStageAreaDataByAreaID(101000001).receiveStarReward);
    }
}

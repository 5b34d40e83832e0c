using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J26: paid activities on the fake server: the gift packages and the growth fund.
[Collection("engine")]
public class GiftTests
{
    const int Diamond = 200000001;

    // Three growth-fund rewards, two at player level 1 and one at 30; the claim-refused texts; VIP tiers (rewards
    // credit VIP experience).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["VipData"] = VipTests.VipTable,
        // Gift tabs (types below 797010000) and the two lobby types; no recommendation rows.
        ["GiftPackageTypeData"] = "typeID|name┤\n" + string.Concat(new[] { 797000011, 797000012, 797000013, 797000014, 797000015, 797000016, 797010000, 797010001 }
            .Select(t => t + "|Type" + t + "┤\n")),
        ["RecommendData"] = "recommendID|enumName|condition|priority┤\n",
        ["GrowthCeremonyData"] = "growthID|count|titleText|growthText|growthreward┤\n"
            + "320000001|1|Lv1|NULL|NULL┤\n320000002|1|Lv1|NULL|NULL┤\n320000003|30|Lv30|NULL|NULL┤\n",
        ["GameTextUIPhrase"] = "enumName|text┤\negametext.uiphrase.global.online|在線上#現在┤\n"
            + "egametext.uiphrase.vipgrownthup.receive_error_title|Growth fund┤\n"
            + "egametext.uiphrase.vipgrownthup.receive_error_buy_yet|Buy the growth fund first┤\n",
    };

    // Settings loaded and on the fake server, the growth fund synced as its banner and view sync it.
    static GrownUpModule BootAndSync()
    {
        SettingsTables.LoadThroughTheGame(moreTables: s_Tables);
        SettingsTables.ConnectToFakeServer(throughEndpoint: true);
        GrownUpModule fund = Singleton<GrownUpModule>.Ins;
        fund.IsNeedUpdate = true;
        bool synced = false;
        fund.SyncGrownUpPacket(() => synced = true);
        EngineHost.Run(FrameLimit, () => synced);
        Assert.True(synced);
        return fund;
    }

    [Fact]
    public void The_growth_fund_claim_takes_only_the_reached_unclaimed_rewards_and_credits_them()
    {
        GrownUpModule fund = BootAndSync();
        // The server reports 320000002 claimed and the fund not bought.
        Assert.True(fund.GetGrowthData(320000002).IsReceived);
        Assert.False(fund.IsAlreadyBuy);
        Assert.False(fund.CanReceiveAll());
        Assert.False(fund.IsNeedUpdate);

        int diamonds = Singleton<ItemModule>.Ins.GetItem(Diamond).amount;
        int? answer = null;
        fund.GetRewardAll(code => answer = code);
        EngineHost.Run(FrameLimit, () => answer != null);
        Assert.Equal(0, answer);
        Assert.True(fund.GetGrowthData(320000001).IsReceived);
        Assert.False(fund.GetGrowthData(320000003).IsReceived);
        Assert.Equal(diamonds + 750, Singleton<ItemModule>.Ins.GetItem(Diamond).amount);
    }

    [Fact]
    public void A_refused_growth_fund_claim_marks_nothing_shows_why_and_resyncs_next_time()
    {
        GrownUpModule fund = BootAndSync();
        int? answer = null;
        fund.GetRewardAll(code => answer = code);
        // The server's answer: the fund is not bought (-2); it comes before the fake server's own.
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.ReceiveGrownUpRewardsRes,
            ReceiveGrownUpRewardsRes = new ReceiveGrownUpRewardsRes { errorCode = -2 },
        });
        EngineHost.Run(FrameLimit, () => answer != null && !string.IsNullOrEmpty(DialogText()));
        Assert.Equal(-2, answer);
        Assert.Equal("Buy the growth fund first", DialogText());
        Assert.False(fund.GetGrowthData(320000001).IsReceived);
        Assert.True(fund.IsNeedUpdate);
    }

    [Fact]
    public void The_gift_list_files_the_gifts_under_their_tabs_in_their_order()
    {
        BootAndSync();
        GiftPackageNetModule gifts = Singleton<GiftPackageNetModule>.Ins;
        bool listed = false;
        gifts.Request_GetGiftListPacket(() => listed = true);
        EngineHost.Run(FrameLimit, () => listed);
        Assert.True(listed);
        Assert.Equal(12, gifts.GetLanrerel_GiftPackage().Count);
        // The lobby types (797010000 and up) get no tab.
        Assert.Equal(6, gifts.GetLanrerel_GiftPackageType().Count);
        GiftPackageTypeData tab = gifts.GetLanrerel_GiftPackageType().Single(t => t.typeID == 797000011);
        Assert.Equal(new[] { 796000202, 796000055, 796000058 }, gifts.GetLanrerel_GiftPackageBy(tab).Select(g => g.GetID()));
        Assert.True(gifts.Get_GiftPackageState);
        Assert.Equal("1000", gifts.GetLanrerel_GiftPackageDataByGiftPackageID(796000199).GetPrice_NTD());
    }
}

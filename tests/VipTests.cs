using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J49: VIP, currency purchase and the month card on the fake server.
[Collection("engine")]
public class VipTests
{
    const int Diamond = 200000001, Energy = 200000002, VipExp = 200000048;

    // Three VIP tiers (the experience a tier ends at, its energy and coin buys a day); month cards 2, 1 and 3 of the
    // six the fake server lists, in list order 1, 2, 3.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["VipData"] = VipTable,
        ["MonthCardData"] = "monthCardID|requireUnluckCardID|name|monthCardPromote|monthCardDescribe|cardRewardID|daysExpired|waysExpired|coinRequired|coinAmount|requireRank|playerLvVisibleLower|vipVisibleLower|banner|listOrder┤\n"
            + "797000003|-1|Gold|NULL|NULL|NULL|30|0|NULL|0|NULL|0|0|NULL|3┤\n"
            + "797000002|-1|Silver|NULL|NULL|NULL|30|0|NULL|0|NULL|0|0|NULL|2┤\n"
            + "797000001|-1|Bronze|NULL|NULL|NULL|30|0|NULL|0|NULL|0|0|NULL|1┤\n",
    };

    // Columns by position: the experience a tier ends at is the 7th, energy, coin and skill buys a day the 14th to 16th.
    internal const string VipTable = "vipLV|vipName|depiction|vipGiftReward|price|sellPrice|vipExp|pvpChallengeTimes|storeRefreshLimit|trainingSpeedUpTimes|limitsItemResetTimes|speicialStageExtraTimes|speicialStageExtraDrops|staminaBuyTimes|coinBuyTimes|skillPointBuyTimes|wuDouBuyTimes┤\n"
        + "0|V0|NULL|NULL|0|0|100|0|0|0|0|0|0|3|5|2|0┤\n"
        + "1|V1|NULL|NULL|0|0|1000|0|0|0|0|0|0|6|10|4|0┤\n"
        + "2|V2|NULL|NULL|0|0|5000|0|0|0|0|0|0|9|20|6|0┤\n";

    // Settings loaded and on the fake server, as the game server login leaves the game; the player holds 500 diamonds
    // and the VIP experience given.
    static void BootWith(int vipExp)
    {
        SettingsTables.LoadThroughTheGame(moreTables: s_Tables);
        SettingsTables.ConnectToFakeServer(throughEndpoint: true);
        GetObjClass wallet = new GetObjClass();
        wallet.itemList.Add(new ItemClass { itemSid = 1, itemID = Diamond, itemAmount = 500 });
        wallet.itemList.Add(new ItemClass { itemSid = 2, itemID = VipExp, itemAmount = vipExp });
        RPSUtility.Logic.SetToDataModule_ReturnDiff(wallet);
    }

    static int Amount(int itemID)
    {
        return Singleton<ItemModule>.Ins.GetItem(itemID).amount;
    }

    [Fact]
    public void Buying_energy_credits_it_takes_the_diamonds_and_counts_down_the_buys_left()
    {
        BootWith(0);
        bool detail = false, closed = false;
        Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket(() => detail = true);
        EngineHost.Run(FrameLimit, () => detail);
        Assert.Equal(3, Singleton<VipModule>.Ins.BuyPointGoldDataList[0].buyEnergyCount);
        int energy = Amount(Energy);

        Singleton<VipNetWorkModule>.Ins.RequestBuyEnergyPacket(() => closed = true);
        EngineHost.Run(FrameLimit, () => closed);
        Assert.Equal(energy + 100, Amount(Energy));
        Assert.Equal(400, Amount(Diamond));
        Assert.Equal(2, Singleton<VipModule>.Ins.BuyPointGoldDataList[0].buyEnergyCount);
    }

    [Fact]
    public void The_vip_tier_follows_the_vip_experience_and_sets_the_buys_a_day()
    {
        BootWith(500);
        Assert.Equal(1, Singleton<PlayerModule>.Ins.vip);
        bool detail = false;
        Singleton<VipNetWorkModule>.Ins.RequestVIPDetailPacket(() => detail = true);
        EngineHost.Run(FrameLimit, () => detail);
        Assert.Equal(6, Singleton<VipModule>.Ins.BuyPointGoldDataList[0].buyEnergyCount);
        Assert.Equal(10, Singleton<VipModule>.Ins.BuyPointGoldDataList[0].pointGoldCount);

        // Past the second-to-last tier's experience the player is at the top tier.
        GetObjClass more = new GetObjClass();
        more.itemList.Add(new ItemClass { itemSid = 2, itemID = VipExp, itemAmount = 1000 });
        RPSUtility.Logic.SetToDataModule_ReturnDiff(more);
        Assert.Equal(2, Singleton<PlayerModule>.Ins.vip);
    }

    [Fact]
    public void A_vip_gift_is_bought_with_diamonds_and_marked_bought()
    {
        BootWith(0);
        bool info = false, closed = false;
        Singleton<VipNetWorkModule>.Ins.RequestGetVipGiftInfoPacket(() => info = true);
        EngineHost.Run(FrameLimit, () => info);
        List<Vip> tiers = Singleton<VipModule>.Ins.GetVipList();
        Assert.Equal(new[] { 0, 1, 2 }, tiers.Select(v => v.vipLV));
        Assert.True(tiers.All(v => v.buyState == 0));

        Singleton<VipNetWorkModule>.Ins.RequestBuyVipGiftPacket(1, () => { }, () => closed = true);
        EngineHost.Run(FrameLimit, () => closed);
        Assert.Equal(400, Amount(Diamond));
        Assert.Equal(1, tiers.Single(v => v.vipLV == 1).buyState);
        Assert.Equal(0, tiers.Single(v => v.vipLV == 2).buyState);
    }

    [Fact]
    public void Coins_cannot_be_bought_in_this_edition_and_nothing_is_asked_of_the_server()
    {
        BootWith(0);
        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
        EngineHost.Run(300);
        Assert.Empty(Singleton<VipModule>.Ins.BuyPointGoldDataList);
        Assert.Equal(500, Amount(Diamond));
    }

    [Fact]
    public void The_month_cards_follow_the_list_order_and_an_active_cards_daily_reward_is_claimed_once()
    {
        BootWith(0);
        MonthCardModule cards = Singleton<MonthCardModule>.Ins;
        bool listed = false, claimed = false;
        Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoListPacket(() => listed = true);
        EngineHost.Run(FrameLimit, () => listed);
        // Cards without a table row are dropped.
        Assert.Equal(new[] { 797000001, 797000002, 797000003 }, cards.GetMonthInfoClassList().Select(c => c.monthInfoID));
        Assert.Equal(eRedDotState.HaveNewFunc, cards.IsCanReceiveStauts());
        Assert.Equal(30, cards.GetCanReceiveMaxDay());

        Singleton<MonthCardNetWorkModule>.Ins.RequestGetMonthInfoReward(797000001, () => claimed = true);
        EngineHost.Run(FrameLimit, () => claimed);
        Assert.Equal(600, Amount(Diamond));
        Assert.Equal(eRedDotState.NoMessageReceive, cards.IsCanReceiveStauts());
    }
}

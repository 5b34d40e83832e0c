using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// J25: real-money purchases. The billing stand-in answers unpaid; only StandInStore.PayNextPurchase makes one paid.
[Collection("engine")]
public class IapTests
{
    const string Pack = "t12k.diamond_800", Monthly = "t12k.automonth";

    // Row 218: the diamonds of the store's ad pack, which the IAP list adds for this edition. VIP tiers: a purchase
    // credits VIP experience.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["VipData"] = VipTests.VipTable,
        ["SubscribeData"] = "subscribeID|subscribeLV|subscribeTitle┤\n745000005|1|Monthly┤\n745000004|2|Monthly plus┤\n",
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n218|30|NULL|NULL|NULL┤\n",
    };

    // Settings loaded, on the fake server as the login connects to a game server, the IAP list fetched as the store
    // view fetches it, then the store products set up as the home screen does. The fake server's packs carry no
    // store identifier; the first is given one, as a live server lists it.
    static IAPModule BootWithStore()
    {
        SettingsTables.LoadThroughTheGame(moreTables: s_Tables);
        SettingsTables.ConnectToFakeServer(throughEndpoint: true);

        // Logged in to game server 3 (the server's login answer carries the token): the device's saved purchase state
        // is kept per server and player.
        bool loggedIn = false;
        Singleton<NetWorkModule>.Ins.SendPacket(new LoginPacket(), root => loggedIn = true);
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.LoginRes,
            LoginRes = new LoginRes { playerInitClass = new PlayerClass { token = "t-11" } },
        });
        Singleton<GameProgressModule>.Ins.LastLoginGameServerID = 3;
        EngineHost.Run(FrameLimit, () => loggedIn && GameProgressModule.IsLogin());
        Assert.True(GameProgressModule.IsLogin());

        IAPModule iap = Singleton<IAPModule>.Ins;
        bool listed = false;
        Singleton<IAPStoreNetWorkModule>.Ins.RequestCashItemListPacket(1, RPS_ProjectSettings.ClientOS_Platform(),
            Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType(), RPS_ProjectSettings.PurchaseChannelType, () => listed = true);
        EngineHost.Run(FrameLimit, () => listed);
        Assert.True(listed);
        bool subscriptions = false;
        Singleton<IAPStoreNetWorkModule>.Ins.RequestSubscriptionListPacket(RPS_ProjectSettings.ClientOS_Platform(),
            Singleton<IAPStoreNetWorkModule>.Ins.IAP_CashType(), RPS_ProjectSettings.PurchaseChannelType, () => subscriptions = true);
        EngineHost.Run(FrameLimit, () => subscriptions);
        Assert.True(subscriptions);
        iap.m_cashItemClassList[0].identifier = Pack;
        iap.m_subscriptionClassList[0].identifier = Monthly;

        bool ready = false;
        iap.RequestAllIapProduct(() => ready = true);
        EngineHost.Run(FrameLimit, () => ready);
        Assert.True(ready);
        return iap;
    }

    static IapProductData Buy(IAPModule iap, CashItemClass pack)
    {
        Singleton<IAPModule>.Ins.SaveIapType(pack);
        IapProductData result = null;
        iap.BuyProduct(pack.identifier, int.Parse(pack.price_nt), pack.amount + pack.extra_amount, data => result = data);
        EngineHost.Run(FrameLimit, () => result != null);
        Assert.NotNull(result);
        return result;
    }

    [Fact]
    public void The_store_lists_the_servers_products_with_their_store_price()
    {
        IAPModule iap = BootWithStore();
        // 8 packs and the ad pack; the month card goes to its own list.
        Assert.Equal(9, iap.m_cashItemClassList.Count);
        Assert.Single(iap.m_cashMonthCardDataList);
        Assert.True(iap.HasProductData(Pack));
        Assert.True(iap.HasProductData(Monthly));
        Assert.True(iap.isSubscriptionOpenState());
        Assert.Equal("$0.01", iap.GetPriceToShow("800", Pack));
        Assert.Equal("700", iap.GetPriceToShow("700", ""));
    }

    [Fact]
    public void An_unpaid_purchase_fails_grants_nothing_and_frees_the_store_for_the_next()
    {
        IAPModule iap = BootWithStore();
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;

        IapProductData result = Buy(iap, iap.m_cashItemClassList[0]);
        Assert.False(result.IsSuccess);
        Assert.Equal(RPS_Const.NullSetting, result.OrderID);
        Assert.Contains(PurchaseFailureReason.PurchasingUnavailable.ToString(), result.Signature);
        Assert.Equal(diamonds, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.True(Singleton<NetWorkModule>.Ins.isConnect);

        // A product the store does not list fails too, and the busy flag was cleared: this purchase runs.
        iap.m_cashItemClassList[1].identifier = "t12k.not_listed";
        result = Buy(iap, iap.m_cashItemClassList[1]);
        Assert.False(result.IsSuccess);
        Assert.Contains(PurchaseFailureReason.ProductUnavailable.ToString(), result.Signature);
    }

    [Fact]
    public void A_paid_purchase_sends_its_receipt_and_the_servers_reward_is_credited_once_shown()
    {
        IAPModule iap = BootWithStore();
        CashItemClass pack = iap.m_cashItemClassList[0];
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;

        StandInStore.PayNextPurchase(Pack);
        IapProductData result = Buy(iap, pack);
        Assert.True(result.IsSuccess);
        Assert.Contains("\"productId\":\"" + Pack + "\"", result.OriginalJson);
        Assert.StartsWith("STAND-IN.", result.OrderID);

        // The receipt is kept until the server has it.
        IapProductData saved;
        Assert.True(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));
        Assert.Equal(result.OrderID, saved.OrderID);

        bool closed = false;
        Singleton<IAPStoreNetWorkModule>.Ins.RequestPurchasePacket(pack, result, () => { }, () => closed = true);
        EngineHost.Run(FrameLimit, () => closed);
        Assert.True(closed);
        Assert.False(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));

        // Away from the home page the reply waits; the home page replays it and the reward is credited then.
        Assert.Equal(diamonds, Singleton<PlayerModule>.Ins.diamond.amount);
        Singleton<IAPStoreNetWorkModule>.Ins.ExecuteIapCallback(null);
        Assert.Equal(diamonds + 750, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Equal(1, iap.isReceiveFristGift);
        Assert.False(iap.OnFirstBuyStates(pack.serialID));
    }

    [Fact]
    public void A_paid_receipt_the_server_never_got_is_resent_by_the_check_only_for_the_player_who_paid()
    {
        IAPModule iap = BootWithStore();
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Singleton<PlayerModule>.Ins.playerID = 11;
        StandInStore.PayNextPurchase(Pack);
        Assert.True(Buy(iap, iap.m_cashItemClassList[0]).IsSuccess);
        IapProductData saved;

        // Another player on this device: the check goes on and the receipt stays pending for its buyer.
        Singleton<PlayerModule>.Ins.playerID = 12;
        bool checkedOn = false;
        iap.CheckLastIapProductState(() => checkedOn = true);
        Assert.True(checkedOn);
        Singleton<PlayerModule>.Ins.playerID = 11;
        Assert.True(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));

        // The player who paid: the receipt goes to the server as the pack it was bought as.
        checkedOn = false;
        iap.CheckLastIapProductState(() => checkedOn = true);
        EngineHost.Run(FrameLimit, () => checkedOn);
        Assert.True(checkedOn);
        Assert.False(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));
        Singleton<IAPStoreNetWorkModule>.Ins.ExecuteIapCallback(null);
        Assert.Equal(diamonds + 750, Singleton<PlayerModule>.Ins.diamond.amount);
    }

    [Fact]
    public void A_paid_subscription_once_shown_is_the_players_only_subscription()
    {
        IAPModule iap = BootWithStore();
        SubscriptionClass monthly = iap.m_subscriptionClassList[0];
        iap.SaveIapType(monthly);
        StandInStore.PayNextPurchase(Monthly);
        IapProductData result = null;
        iap.BuyProduct(monthly.identifier, int.Parse(monthly.price_nt), 0, data => result = data);
        EngineHost.Run(FrameLimit, () => result != null);
        Assert.True(result.IsSuccess);

        bool closed = false, shown = false;
        Singleton<IAPStoreNetWorkModule>.Ins.RequestSubscriptionPacket(monthly, result, () => { }, () => closed = true);
        EngineHost.Run(FrameLimit, () => closed);
        Assert.Empty(iap.m_haveSubscriptionIDList);
        Singleton<IAPStoreNetWorkModule>.Ins.ExecuteIapCallback(() => shown = true);
        Assert.True(shown);
        Assert.Equal(new[] { 745000005 }, iap.m_haveSubscriptionIDList);
        Assert.Equal(1, monthly.state);
        Assert.Equal(0, iap.m_subscriptionClassList[1].state);
    }
}

using System;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Real-money purchases from the home screen. The billing stand-in answers unpaid, so a purchase fails and the fake
// server refuses its packet; only StandInStore.PayNextPurchase, a test's own call, makes one paid.
[Collection("engine")]
public class IapTests : ShopTest
{
    // The home's first-purchase button offers the first-purchase gift; its button opens the store.
    static void OpenStore(bool mailAccount = false)
    {
        if (mailAccount) ShopHome.ReachWithMailAccount();
        else ShopHome.Home();
        ShopHome.Tap("NewIAP_Btn");
        Assert.Equal("Your first purchase brings a gift", ShopHome.TextOf("Tip_Text"));
        ShopHome.Tap("Iap_Btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<IAPStore_UIView>());
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }

    [Fact]
    public void The_store_lists_the_packs_at_the_billing_price_and_an_unpaid_purchase_grants_nothing()
    {
        OpenStore();
        // Eight packs from the fake server, priced by the billing stand-in; the ad pack first.
        Assert.Equal(Enumerable.Repeat("USD $0.01", 8), Enumerable.Range(0, 8).Select(i => ShopHome.TextOf("Text_Buy", i)));
        Assert.Equal("1304 diamonds (first purchase bonus included)", ShopHome.TextOf("DiamondText", 1));
        int diamonds = ShopHome.Amount(ShopHome.Diamond);

        ShopHome.Tap("list_Copy(Clone)");
        Assert.Equal("800 diamonds and 400 bonus, +104 on the first purchase", ShopHome.TextOf("GoodsText"));
        ShopHome.Tap("Buy_btn");
        Assert.Equal("The purchase could not be confirmed. Nothing was charged or granted.", DialogText());
        Assert.Equal(diamonds, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(0, Singleton<IAPModule>.Ins.isReceiveFristGift);
        // The store is free for the next purchase, which fails the same way.
        ShopHome.Tap("Btn_confirm");
        Player.Tap("list_Copy(Clone)", 2);
        ShopHome.Tap("Buy_btn");
        Assert.Equal("The purchase could not be confirmed. Nothing was charged or granted.", DialogText());
    }

    [Fact]
    public void A_purchase_the_test_pays_for_credits_the_diamonds_and_ends_the_first_purchase_offer()
    {
        OpenStore();
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        StandInStore.PayNextPurchase("pack.diamond_800");
        ShopHome.Tap("list_Copy(Clone)");
        ShopHome.Tap("Buy_btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>());
        Assert.Equal(diamonds + 750, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(1, Singleton<IAPModule>.Ins.isReceiveFristGift);
        IapProductData saved;
        Assert.False(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));
    }

    [Fact]
    public void A_visitor_is_asked_to_bind_before_subscribing()
    {
        OpenStore();
        ShopHome.Tap("Subscribe_btn");
        ShopHome.Tap("Btn_Buy");
        ShopHome.Tap("Toggle_CheckBox");
        ShopHome.Tap("Toggle_agree");
        Assert.Equal("Bind your account to join.", DialogText());
    }

    [Fact]
    public void A_subscription_joins_only_when_paid()
    {
        OpenStore(mailAccount: true);
        ShopHome.Tap("Subscribe_btn");
        Assert.Equal("Monthly member", ShopHome.TextOf("Title_Text", 1));
        ShopHome.Tap("Btn_Buy");
        // The membership terms, then the purchase.
        Assert.Equal("訂閱帳號：buyer@mail.example", ShopHome.TextOf("Content_Text"));
        ShopHome.Tap("Toggle_CheckBox");
        ShopHome.Tap("Toggle_agree");
        Assert.Equal("The purchase could not be confirmed. Nothing was charged or granted.", DialogText());
        Assert.Empty(Singleton<IAPModule>.Ins.m_haveSubscriptionIDList);
        ShopHome.Tap("Btn_confirm");

        StandInStore.PayNextPurchase("pack.subscribe_745000005");
        ShopHome.Tap("Btn_Buy");
        ShopHome.Tap("Toggle_CheckBox");
        ShopHome.Tap("Toggle_agree");
        Assert.Equal(new[] { 745000005 }, Singleton<IAPModule>.Ins.m_haveSubscriptionIDList);
        Assert.Equal("Welcome, Monthly member! Daily diamonds, more energy", ShopHome.TextOf("Text_content_congrat02"));
    }

    [Fact]
    public void A_paid_receipt_the_server_never_got_is_resent_only_for_the_player_who_paid()
    {
        OpenStore();
        IAPModule iap = Singleton<IAPModule>.Ins;
        CashItemClass pack = iap.m_cashItemClassList.First(c => c.identifier == "pack.diamond_800");
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        // Paid, and the purchase packet never sent (as when the game stops right after the store's answer).
        StandInStore.PayNextPurchase(pack.identifier);
        iap.SaveIapType(pack);
        IapProductData paid = null;
        iap.BuyProduct(pack.identifier, 800, 1200, data => paid = data);
        ShopHome.Idle();
        Assert.True(paid.IsSuccess);
        IapProductData saved;

        // Another player on this device: the check goes on and the receipt stays pending for its buyer.
        int buyer = Singleton<PlayerModule>.Ins.playerID;
        Singleton<PlayerModule>.Ins.playerID = buyer + 1;
        bool checkedOn = false;
        iap.CheckLastIapProductState(() => checkedOn = true);
        Assert.True(checkedOn);
        Singleton<PlayerModule>.Ins.playerID = buyer;
        Assert.True(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));

        // The player who paid: the receipt goes to the server as the pack it was bought as, and is credited.
        checkedOn = false;
        iap.CheckLastIapProductState(() => checkedOn = true);
        ShopHome.Idle();
        Assert.True(checkedOn);
        Assert.False(UnityIapManager.Ins.IsLastIapNotSentToServer(out saved));
        Assert.Equal(diamonds + 750, ShopHome.Amount(ShopHome.Diamond));
    }

    [Fact]
    public void The_store_products_asked_again_after_the_billing_set_up_go_on_at_once()
    {
        ShopHome.Home();
        // The home's start asks for the products each time the game logs in; the billing was set up the first time.
        bool goneOn = false;
        Singleton<IAPModule>.Ins.RequestAllIapProduct(() => goneOn = true);
        ShopHome.Idle();
        Assert.True(goneOn);
    }
}

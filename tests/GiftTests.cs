using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The activities hub from the home screen with its paid activities: the gift packages,
// the new player's top-up, the deposit rewards, the growth fund and the month cards; the gift packages the login offers
// over the home and the recommendation on leaving the hub. What needs payment fails unpaid; what is claimable is claimed.
[Collection("engine")]
public class GiftTests : ShopTest
{
    const string Unconfirmed = "The purchase could not be confirmed. Nothing was charged or granted.";

    // Taps on to a purchase through billing: the code's failure dialog shows, nothing is granted; the dialog is closed.
    static void FailsUnpaid(int itemID, params string[] taps)
    {
        int amount = ShopHome.Amount(itemID);
        foreach (string tap in taps)
            ShopHome.Tap(tap);
        Assert.Equal(Unconfirmed, DialogText());
        Assert.Equal(amount, ShopHome.Amount(itemID));
        ShopHome.Tap("Btn_confirm");
    }

    // The hub opens on its first activity, the gift packages; the tabs follow (the gift packages, the growth fund, the
    // energy feast, the month cards, ...), each a Button of its own.
    [Fact]
    public void The_gift_packages_list_by_tab_and_an_unpaid_gift_grants_nothing()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        Assert.Equal("Daily", ShopHome.TextOf("ability_Text"));
        // The daily tab's three gifts, at the billing price.
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Activity_SubUI_GiftPackage.GiftPackageElement>().Count(e => e.gameObject.activeInHierarchy));
        Assert.Equal("$0.01", ShopHome.TextOf("Num_Text"));
        int coins = ShopHome.Amount(ShopHome.Coins);

        ShopHome.Tap("btn_on");
        Assert.Equal("Buy the gift", ShopHome.TextOf("Title_Text"));
        ShopHome.Tap("btn_on");
        Assert.Equal(Unconfirmed, DialogText());
        Assert.Equal(coins, ShopHome.Amount(ShopHome.Coins));
    }

    [Fact]
    public void The_growth_fund_unpaid_is_not_bought_and_once_bought_its_reached_rewards_are_claimed()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        Player.Tap("Button", 4);
        // Not bought yet: the fund's offer opens over its rewards.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_MainUI_GrownUp_Banner>());
        ShopHome.Tap("Iap_Btn");
        Assert.Equal(Unconfirmed, DialogText());
        Assert.False(Singleton<GrownUpModule>.Ins.IsAlreadyBuy);
        ShopHome.Tap("Btn_confirm");

        ShopHome.Tap("Close_Btn");

        // The rewards: the two of level 1 are reached, the fake server's 320000002 already claimed; level 30's is not.
        Assert.Equal(new[] { "Reward 1", "Reward 2", "Reward 3" }, Enumerable.Range(0, 3).Select(i => ShopHome.TextOf("Text_titlemission", i)));
        Assert.Equal("Buy the fund", Child(ShopHome.Active("Btn_Allreceive").transform, "Text").GetComponent<UnityEngine.UI.Text>().text);
        // Bought (the fund's paid purchase sets this, as a later sync would report it): the claim takes the reached,
        // unclaimed reward.
        Singleton<GrownUpModule>.Ins.IsAlreadyBuy = true;
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        ShopHome.Tap("Btn_Allreceive");
        Assert.True(Singleton<GrownUpModule>.Ins.GetGrowthData(320000001).IsReceived);
        Assert.False(Singleton<GrownUpModule>.Ins.GetGrowthData(320000003).IsReceived);
        Assert.Equal(diamonds + 750, ShopHome.Amount(ShopHome.Diamond));
    }

    [Fact]
    public void The_month_cards_list_an_active_cards_claim_pays_once_and_a_card_not_bought_goes_to_billing_and_fails_unpaid()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        Player.Tap("Button", 6);
        Assert.Equal(new[] { "Bronze card", "Silver card", "Gold card" }, Enumerable.Range(0, 3).Select(i => ShopHome.TextOf("Title_Text", i)));
        // Bronze: active, today's diamonds not yet claimed; silver: claimed today; gold: not bought.
        Assert.Equal("Claim", ShopHome.TextOf("btn_Text", 0));
        Assert.Equal("Claimed today", ShopHome.TextOf("btn_Text", 1));
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        ShopHome.Tap("btn_on_store");
        Assert.Equal(diamonds + 100, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(eRedDotState.NoMessageReceive, Singleton<MonthCardModule>.Ins.IsCanReceiveStauts());
        ShopHome.Tap("black");
        Assert.Equal("Claimed today", ShopHome.TextOf("btn_Text", 0));

        // The gold card is bought in the diamond store, through billing.
        ShopHome.Tap("btn_on_store");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<IAPStore_UIView>());
        ShopHome.Tap("MonCard_btn");
        ShopHome.Tap("Recover_btn");
        ShopHome.Tap("Buy_btn");
        Assert.Equal(Unconfirmed, DialogText());
        Assert.Equal(diamonds + 100, ShopHome.Amount(ShopHome.Diamond));
    }

    // The hub's tabs, after the gift packages: the new player's top-up (while its time runs), the deposit rewards.
    [Fact]
    public void The_new_players_top_up_sends_an_unreached_tier_to_the_store_and_a_reached_spending_tier_is_claimed()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        Player.Tap("Button", 2);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<NewIAP_UIView>());
        // Topped up: nothing (the billing was never paid); the tier of 230 offers the store.
        Assert.Equal("0", ShopHome.TextOf("TextValue"));
        Assert.Equal("230", ShopHome.TextOf("NumText"));
        Assert.Equal("儲值", ShopHome.TextOf("Strengthen_Text"));
        ShopHome.Tap("Btn_On");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<IAPStore_UIView>());
        FailsUnpaid(ShopHome.Diamond, "list_Copy(Clone)", "Buy_btn");
        ShopHome.Tap("Return_Btn");

        // Spent 10: the tier of 10 is claimed, the one of 2300 not reached.
        Player.Tap("Button(Clone)", 2);
        Assert.Equal(new[] { "2300", "10" }, Enumerable.Range(0, 2).Select(i => ShopHome.TextOf("NumText", i)));
        int coins = ShopHome.Amount(ShopHome.Coins), diamonds = ShopHome.Amount(ShopHome.Diamond);
        ShopHome.Tap("Btn_On");
        // The tier's reward as its icons show it (OtherRewardData 804040000).
        Assert.Equal(new[] { coins + 1000, diamonds + 20 }, new[] { ShopHome.Amount(ShopHome.Coins), ShopHome.Amount(ShopHome.Diamond) });
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>());
        Assert.Contains(611000006, Singleton<NewIAPModule>.Ins.GetNewIAPDepositDataByType(eDepositType.NewIAPAccumulateConsume).dcID);
        ShopHome.Tap("black");
        Assert.True(ShopHome.Shown("Recieved"));
        Assert.False(ShopHome.Shown("Btn_On"));
    }

    [Fact]
    public void The_deposit_rewards_list_each_open_activity_a_deposit_tier_waits_for_payment_and_a_spending_tier_is_claimed()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        Player.Tap("Button", 3);
        Assert.Equal(new[] { "每日累儲", "每日累花", "額外累儲", "額外累花" }, UnityEngine.Object.FindObjectOfType<DepositMain_UIView>().transform.Find("Sort_Mask/content")
            .Cast<Transform>().Select(tab => tab.Find("Text").GetComponent<UnityEngine.UI.Text>().text));
        Assert.Equal("今日儲值", ShopHome.TextOf("NowSpendText"));
        Assert.Equal("0", ShopHome.TextOf("TextValue"));
        Assert.Equal("儲值", ShopHome.TextOf("Strengthen_Text"));

        // Today's spending, 10000, passed the tier of 300.
        Player.Tap("Button(Clone)", 2);
        Assert.Equal("10000", ShopHome.TextOf("TextValue"));
        int coins = ShopHome.Amount(ShopHome.Coins);
        ShopHome.Tap("Btn_On");
        Assert.Equal(coins + 1000, ShopHome.Amount(ShopHome.Coins));
        Assert.Contains(601000022, Singleton<DepositModule>.Ins.GetDepositDataByType(eActivityType.EveryDayConsume).dcID);
        ShopHome.Tap("black");
        Assert.True(ShopHome.Shown("Recieved"));
    }

    // The login's last offers over the home: a gift package each, bought through billing.
    [Fact]
    public void The_logins_gift_package_offer_fails_unpaid_is_bought_when_paid_and_dont_show_today_moves_on_to_the_next()
    {
        Scene.Home();
        for (Player.Wait(90); UnityEngine.Object.FindObjectOfType<Global_MainUI_HomeGiftPackage>() == null; Player.Wait(90))
        {
            if (UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>() != null) Player.Tap("black");
            Player.Tap("Close_Btn");
        }
        Assert.Equal(new[] { "我是主標題", "10%OFF", "1/1 left" }, new[] { "MainTittle_Text", "Offer_Text", "BuyCounts_Tittle" }.Select(t => ShopHome.TextOf(t)));
        Assert.Equal(new[] { "x5000", "x10", "x30" }, Enumerable.Range(0, 3).Select(i => ShopHome.TextOf("NumText", i)));
        FailsUnpaid(ShopHome.Coins, "Iap_Btn");
        // Paid (the test's own call): the package is bought, none left.
        StandInStore.PayNextPurchase("pack.gift_796000601");
        ShopHome.Tap("Iap_Btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>());
        ShopHome.Tap("black");
        Assert.Equal("0/1 left", ShopHome.TextOf("BuyCounts_Tittle"));

        ShopHome.Tap("Display");
        Player.Wait(90);
        Assert.Equal(new[] { 1 }, Singleton<LoginReWardModule>.Ins.m_noShowHomeGiftPackageSidList);
        Assert.Equal("30%OFF", ShopHome.TextOf("Offer_Text"));
    }

    // Leaving the activities hub meets the shipped recommendation (RecommendData): its two packages with a half-hour
    // countdown, which then keeps the home's button to it.
    [Fact]
    public void Leaving_the_hub_recommends_two_packages_whose_purchase_fails_unpaid_and_the_homes_button_reopens_them()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        ShopHome.Tap("Return_Btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Recommend_UIView>());
        Assert.Equal("活動看完了？這兩份限時禮包別錯過！", ShopHome.TextOf("Text_Recommend"));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<GiftPackageLayout>().Count(e => e.gameObject.activeInHierarchy));
        Assert.StartsWith("剩餘時間：00:29:", ShopHome.TextOf("Text_Time"));

        // A package's look, then its buy.
        FailsUnpaid(ShopHome.Coins, "btn_on", "btn_on");
        ShopHome.Tap("Close_Btn");
        ShopHome.Tap("Btn_Close");

        Assert.Equal("限時禮包", Child(ShopHome.Active("GiftPackageNew_Btn").transform, "SysText").GetComponent<UnityEngine.UI.Text>().text);
        ShopHome.Tap("GiftPackageNew_Btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Recommend_UIView>());
    }

    // The recommendation closed by the Escape key takes its model's camera with it.
    [Fact]
    public void The_recommendation_closed_by_Escape_takes_its_model_camera_with_it()
    {
        ShopHome.Open<Activity_SubUI_GiftPackage>("Activity_Btn");
        ShopHome.Tap("Return_Btn");
        Assert.NotNull(GameObject.Find("RTCamera_Gift_new(Clone)"));
        EngineHost.PressKey(KeyCode.Escape);
        Player.RunUntilIdle();
        Assert.Null(UnityEngine.Object.FindObjectOfType<Recommend_UIView>());
        Assert.Null(GameObject.Find("RTCamera_Gift_new(Clone)"));
    }
}

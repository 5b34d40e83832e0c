using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// J26 and the month card of J49: the activities hub from the home screen with its paid activities: the gift packages,
// the growth fund and the month cards. What needs payment fails unpaid; what is claimable is claimed.
[Collection("engine")]
public class GiftTests : ShopTest
{
    const string Unconfirmed = "The purchase could not be confirmed. Nothing was charged or granted.";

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
        ShopHome.Tap("Button", 1);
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
        ShopHome.Tap("Button", 3);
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
}

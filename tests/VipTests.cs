using System;
using System.Linq;
using UnityEngine;
using Xunit;

// VIP, currency purchase and the month card, from the home screen.
[Collection("engine")]
public class VipTests : ShopTest
{
    // This edition hides the home's VIP button (RPS_ProjectSettings.Get_VipState); the screen opens with the button's call.
    static void OpenVip()
    {
        ShopHome.Home();
        Singleton<GlobalMainUIModule>.Ins.CallSystem(eSystemIDData.Vip, view => Singleton<LoadingViewModule>.Ins.Loading(false));
        ShopHome.Idle();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Vip_UIView>());
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }

    [Fact]
    public void The_vip_screen_lists_the_tiers_and_the_players_tier_gift_is_bought_with_diamonds()
    {
        OpenVip();
        // The fake server's player is at VIP 1 of the three tiers VipData lists.
        Assert.Equal("1", ShopHome.TextOf("VIPText"));
        Assert.Equal(new[] { "VIP 0", "VIP 1", "VIP 2" }, Enumerable.Range(0, 3).Select(i => ShopHome.TextOf("Title_Text", i)));
        // A page a tier: only the shown tier's page (the player's) is filled.
        Transform gift = ShopHome.Active("parent").transform.GetChild(1);
        Assert.Equal("VIP 1 gift", Child(gift, "vipGiftText").GetComponent<UnityEngine.UI.Text>().text);
        int diamonds = ShopHome.Amount(ShopHome.Diamond), coins = ShopHome.Amount(ShopHome.Coins), energy = ShopHome.Amount(ShopHome.Energy);

        ShopHome.Tap("SpecialMoney");
        // VIP 1's gift: 2000 coins and 50 energy for its sale price of 400 diamonds.
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>());
        Assert.Equal(diamonds - 400, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(coins + 2000, ShopHome.Amount(ShopHome.Coins));
        Assert.Equal(energy + 50, ShopHome.Amount(ShopHome.Energy));
        ShopHome.Tap("black");
        Assert.True(Child(gift, "havebuyGiftBtn").activeSelf);
        Assert.False(Child(gift, "SpecialMoney").activeSelf);
    }

    [Fact]
    public void A_gift_of_a_higher_tier_is_refused_with_the_codes_hint()
    {
        OpenVip();
        ShopHome.Tap("R_arrow");
        Assert.Equal("VIP 2 gift", Child(ShopHome.Active("parent").transform.GetChild(2), "vipGiftText").GetComponent<UnityEngine.UI.Text>().text);
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        ShopHome.Tap("nobuyGiftBtn");
        Assert.Equal("Your VIP level is too low.", ShopHome.Hint());
        Assert.Equal(diamonds, ShopHome.Amount(ShopHome.Diamond));
    }

    [Fact]
    public void Energy_is_bought_with_diamonds_as_many_times_as_the_tier_allows_and_coins_not_at_all()
    {
        ShopHome.Home();
        int diamonds = ShopHome.Amount(ShopHome.Diamond), energy = ShopHome.Amount(ShopHome.Energy);
        for (int left = 6; left > 0; left--)
        {
            // The global bar's energy button (the start's tap takes it as the topmost of the two EnergyAdd_Btn).
            Player.Tap("EnergyAdd_Btn");
            Assert.Equal("Buy 100 energy? " + left + " of 6 buys left today.", DialogText());
            ShopHome.Tap("Btn_diamond_Right");
            ShopHome.Tap("black");
        }
        Assert.Equal(diamonds - 600, ShopHome.Amount(ShopHome.Diamond));
        Assert.Equal(energy + 600, ShopHome.Amount(ShopHome.Energy));
        // None left: the dialog says so and offers no buy.
        Player.Tap("EnergyAdd_Btn");
        Assert.Equal("Buy 100 energy? 0 of 6 buys left today.", DialogText());
        Assert.False(ShopHome.Shown("Btn_diamond_Right"));
        ShopHome.Tap("Btn_back");

        // The global bar's coin button calls this where coins can be bought (Global_Currency_Coin).
        Singleton<VipModule>.Ins.OpenBuyCurrencyWindow(eCurrencyType.Coin);
        EngineHost.Run(10);
        Assert.Equal("金幣不足", ShopHome.Hint());
    }
}

using System;
using UnityEngine;
using Xunit;

// Rewarded ads. The ads stand-in's video plays nothing and reports it watched, so AdsRewardPacket grants the reward
// and the fake server's count of views left drops; at none left the code's own message shows.
[Collection("engine")]
public class AdTests : ShopTest
{
    [Fact]
    public void The_diamond_stores_free_pack_grants_its_diamonds_per_video_until_no_view_is_left()
    {
        ShopHome.Home();
        ShopHome.Tap("NewIAP_Btn");
        ShopHome.Tap("Iap_Btn");
        Assert.Equal("Today: 4/5", ShopHome.TextOf("NumText"));
        int diamonds = ShopHome.Amount(ShopHome.Diamond);
        for (int left = 3; left >= 0; left--)
        {
            ShopHome.Tap("Free_btn");
            Assert.Equal("x30", ShopHome.TextOf("chip_Text_NormalNum"));
            ShopHome.Tap("black");
            Assert.Equal("Today: " + left + "/5", ShopHome.TextOf("NumText"));
        }
        Assert.Equal(diamonds + 120, ShopHome.Amount(ShopHome.Diamond));
        ShopHome.Tap("Free_btn");
        Assert.Equal("No free packs left today", ShopHome.Hint());
        Assert.Equal(diamonds + 120, ShopHome.Amount(ShopHome.Diamond));
    }

    [Fact]
    public void The_stores_ad_entry_grants_its_coins_and_counts_the_view()
    {
        ShopHome.Home();
        ShopHome.Tap("Store_Btn");
        int coins = ShopHome.Amount(ShopHome.Coins);
        // The first product is the ad entry (shelfType 1): watch, then the store's reward.
        Assert.Equal("Watch an ad", ShopHome.TextOf("number_Text1"));
        ShopHome.Tap("btn_on");
        Assert.Equal(coins + 100, ShopHome.Amount(ShopHome.Coins));
        ShopHome.Tap("black");
        Assert.Equal("4/5", ShopHome.TextOf("number_Text2"));
    }

    [Fact]
    public void The_skill_point_video_refills_skill_points_and_uses_a_view()
    {
        ShopHome.Home();
        AdModule ads = Singleton<AdModule>.Ins;
        // The role screen's skill page asks this when skill points run out (RoleGrowth_Skill).
        Assert.True(ads.IsRemainCount(eAdReward.SkillRecover));
        int points = ShopHome.Amount(200000014);
        bool rewarded = false;
        ads.Request_SkillAdReward(() => rewarded = true);
        ShopHome.Idle();
        Assert.True(rewarded);
        Assert.Equal(points + 10, ShopHome.Amount(200000014));
        Assert.Equal("Today: 3/5", ads.GetStr_RemainAndLimit(eGameText.UIPhrase.Iap.format_ad_reward_count, eAdReward.SkillRecover));
    }
}

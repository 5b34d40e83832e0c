using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// J53: rewarded video ads. The counts come from the fake server; the ads stand-in fails every load ("not
// available"), so the game's handling of a video that never plays is what runs.
[Collection("engine")]
public class AdTests
{
    static AdModule Ads { get { return Singleton<AdModule>.Ins; } }

    static void BootWithCounts()
    {
        FakeServerBoot.Boot();
        bool counted = false;
        Ads.Request_AdsRewardCount(() => counted = true);
        EngineHost.Run(FrameLimit, () => counted);
        Assert.True(counted);
    }

    [Fact]
    public void The_home_screen_count_request_keeps_each_ad_kinds_remaining_views()
    {
        EngineHost.Reset();
        BootWithCounts();
        Assert.True(Ads.IsRemainCount(eAdReward.SkillRecover));
        Assert.True(Ads.IsRemainCount(eAdReward.StageDrpos));
        Assert.True(Ads.IsRemainCount(eAdReward.IapStore));
    }

    [Fact]
    public void A_video_that_fails_to_load_grants_nothing_asks_the_server_nothing_and_takes_the_loading_down()
    {
        EngineHost.Reset();
        BootWithCounts();
        bool rewarded = false;
        Ads.Request_SkillAdReward(() => rewarded = true);
        Assert.True(Singleton<LoadingViewModule>.Ins.isLoading);

        // A second after the failure the loading goes; the 10 s fallback passes too.
        EngineHost.Run(60);
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
        EngineHost.Run(400);

        Assert.False(rewarded);
        // No AdsRewardPacket went out: the fake server's answer would have used up the count.
        Assert.True(Ads.IsRemainCount(eAdReward.SkillRecover));
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }
}

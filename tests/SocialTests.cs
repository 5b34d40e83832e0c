using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The notice board (the home's FB_Btn) through the inline web view, and the share tab of the activity hub: the
// Facebook stand-in never opens a session, so a share records nothing; the share quests' reward from the fake server.
[Collection("engine")]
public class SocialTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // The share tab as the activity hub makes it (ActivityMain_UIView's FbShare page, "ActivityCommunity").
    static FBShareMain_UIView OpenShareTab()
    {
        Scene.Home();
        FBShareMain_UIView share = null;
        Singleton<UIPrefabCreatorModule>.Ins.CreateSubUI("ActivityCommunity", go =>
        {
            share = go.AddComponent<FBShareMain_UIView>();
            Utility.AddChild(go, UnityEngine.Object.FindObjectOfType<Home_UIView>().gameObject, false);
        });
        Player.RunUntilIdle();
        return share;
    }

    static string[] QuestTexts(FBShareMain_UIView share)
    {
        return share.GetComponentsInChildren<UnityEngine.UI.Text>(false).Where(t => t.name == "Text_light").Select(t => t.text).ToArray();
    }

    [Fact]
    public void The_notice_board_shows_the_login_s_page_in_the_inline_web_view_and_closes_it()
    {
        Scene.Home();
        Player.Tap("FB_Btn");
        Assert.Contains("WebPlacard_MainUI (Placard_MainUI(Clone))\n  Text_title: 公告", Player.Screen());
        Assert.Equal("https://notice.game.example/zhtw/index.html", AndroidDevice.WebViewUrl);

        Player.Tap("Btn_Close");
        Assert.Null(AndroidDevice.WebViewUrl);
        Assert.Null(UnityEngine.Object.FindObjectOfType<WebPlacard_MainUI>());
    }

    [Fact]
    public void A_share_without_a_Facebook_session_records_nothing_a_reward_not_earned_shows_a_hint_and_an_earned_one_is_given()
    {
        FBShareMain_UIView share = OpenShareTab();
        // The first three share quests the fake server reports, in the settings' words.
        Assert.Equal(new[] { "分享1次", "分享3次", "邀請1位好友" }, QuestTexts(share));

        Player.Tap("Btn_Share");
        Assert.False(TeldatiaFacebook_PORPG.instance.is_Login);
        Assert.Equal(new[] { "分享1次", "分享3次", "邀請1位好友" }, QuestTexts(share));
        Assert.All(Singleton<SocialShareModule>.Ins.GetAllSocialQuest, q => Assert.Equal(eRewardState.CannotReceive, q.State));

        Player.Tap("Btn_Step1");
        Assert.Equal("還不能領取", LastHint());

        // A share the server records makes the first quest claimable: its claim shows the fake server's reward.
        SocialShareModule social = Singleton<SocialShareModule>.Ins;
        bool shared = false;
        social.SocialShareRequest(1, () => shared = true);
        Player.RunUntilIdle();
        Assert.True(shared);

        Player.Tap("Btn_Step1");
        string screen = Player.Screen();
        Assert.Contains("Global_CongratulationGet_UIView (Global_CongratulationGet_Frame(Clone))", screen);
        Assert.Contains("chip_Text_NormalNum: x3", screen);
        Assert.Equal(eRewardState.HaveReceived, social.GetAllSocialQuest.Single(q => q.SocialQuest.socialQuestID == 799000000).State);
    }

    [Fact]
    public void With_the_share_activity_closed_a_claim_is_not_sent_and_the_closed_message_shows()
    {
        // No login: no activity is open.
        FakeServerBoot.Boot(new Dictionary<string, string>
        {
            ["GameTextDialogSentence"] = FakeServerBoot.TextTable(eGameText.DialogSentence.title_system, eGameText.DialogSentence.message_activity_close_backhome),
        });
        bool received = false, closed = false;
        Singleton<SocialShareModule>.Ins.GetReward(799000000, () => received = true, () => closed = true);
        EngineHost.Run(FrameLimit, () => !string.IsNullOrEmpty(DialogText()));

        Assert.Equal(FakeServerBoot.Key(eGameText.DialogSentence.message_activity_close_backhome), DialogText());
        Assert.False(received);
        Assert.False(closed);
    }
}

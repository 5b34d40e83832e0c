using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J54: the Facebook share quests. The Facebook stand-in has no session, so a share post fails; the quest states,
// share record and reward claim come from the fake server.
[Collection("engine")]
public class SocialTests
{
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["SocialQuestData"] = "socialQuestID|socialPlatform|socialConditionText|socialCondition┤\n799000000|0|分享1次|1┤\n799000001|0|分享3次|3┤\n799000009|1|推特|1┤\n",
        ["SocialShareData"] = "socialID|socialPlatform|assetID|msg|link|picture|name|description┤\n1|0|fb01|m|https://example.invalid/s|https://example.invalid/p.png|名稱|說明┤\n",
        ["OtherRewardData"] = "otherRewardID|chgToObjID|minAmount|maxAmount┤\n9001|200000001|3|3┤\n",
        ["DataRelative"] = "SocialQuestData|reward|OtherRewardData|otherRewardID\n9001|9001|9001\n",
        ["GameTextDialogSentence"] = FakeServerBoot.TextTable(eGameText.DialogSentence.title_system, eGameText.DialogSentence.message_activity_close_backhome),
    };

    static SocialShareModule Social { get { return Singleton<SocialShareModule>.Ins; } }

    // What the share page does: the Facebook quests from the settings, the activity from the login, the states from the server.
    static void OpenSharePage(bool activityOpen = true)
    {
        FakeServerBoot.Boot(s_Tables);
        Assert.Equal(2, Social.GetSocialQuests(eSocialPlatform.Facebook).Count);
        if (!activityOpen) return;
        Singleton<ActivityModule>.Ins.setSystemActivitiesList(new List<SystemActivitiesClass> {
            new SystemActivitiesClass { activityID = (int)eActivityType.FbShare, startDateTime = 1, endDateTime = 2 } });
        bool closed = false;
        Social.InitSocialQuest(() => { }, () => closed = true);
        EngineHost.Run(FrameLimit, () => closed);
    }

    static eRewardState StateOf(int questID)
    {
        return Social.GetAllSocialQuest.Single(q => q.SocialQuest.socialQuestID == questID).State;
    }

    [Fact]
    public void Without_a_Facebook_session_a_share_reports_back_once_and_records_nothing()
    {
        EngineHost.Reset();
        OpenSharePage();
        // The server's quests that are in the settings, all not yet claimable.
        Assert.Equal(new[] { 799000000, 799000001 }, Social.GetAllSocialQuest.Select(q => q.SocialQuest.socialQuestID));
        Assert.Equal(eRewardState.CannotReceive, StateOf(799000000));

        int reported = 0;
        Social.ShareToFacebook(eSocialPlatform.Facebook, () => reported++);
        EngineHost.Run(300);

        Assert.False(TeldatiaFacebook_PORPG.instance.is_Login);
        Assert.Equal(1, reported);
        // No share record went to the server (its answer would make the first quest claimable).
        Assert.Equal(eRewardState.CannotReceive, StateOf(799000000));
    }

    [Fact]
    public void A_recorded_share_makes_the_first_quest_claimable_and_claiming_it_marks_it_received()
    {
        EngineHost.Reset();
        OpenSharePage();
        bool shared = false;
        Social.SocialShareRequest(1, () => shared = true);
        EngineHost.Run(FrameLimit, () => shared);
        Assert.Equal(eRewardState.CouldReceive, StateOf(799000000));

        bool received = false, closed = false;
        Social.GetReward(799000000, () => received = true, () => closed = true);
        EngineHost.Run(FrameLimit, () => closed);

        Assert.True(received);
        Assert.Equal(eRewardState.HaveReceived, StateOf(799000000));
        Assert.Equal(eRewardState.CannotReceive, StateOf(799000001));
    }

    [Fact]
    public void With_the_share_activity_closed_a_claim_is_not_sent_and_the_closed_message_shows()
    {
        EngineHost.Reset();
        OpenSharePage(activityOpen: false);
        bool received = false, closed = false;
        Social.GetReward(799000000, () => received = true, () => closed = true);
        EngineHost.Run(FrameLimit, () => !string.IsNullOrEmpty(DialogText()));

        Assert.Equal(FakeServerBoot.Key(eGameText.DialogSentence.message_activity_close_backhome), DialogText());
        Assert.False(received);
        Assert.False(closed);
    }
}

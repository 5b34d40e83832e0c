using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J38: the PVP arena: from the home screen's coliseum to the arena's opponents; the challenge and its score; on the
// project's fake server VirtualPacket.
[Collection("engine")]
public class PvpTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // The alliance badges (the home shows the player's; 1 is the default); settings 86: the tables' "no data" mark,
    // 47: the daily challenges.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n47|5|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n"
            + "86|-1|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["AlliancebadgeData"] = "alliancebadgDataID|iconID|value┤\n1|badge_01|1┤\n2|badge_02|0┤\n",
    };

    static PvPNetWorkModule BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables);
        // The player as the game login leaves it.
        Singleton<PlayerModule>.Ins.playerID = 777;
        Singleton<PlayerModule>.Ins.iconClass = new IconClass { leaderRole = new RoleClass() };
        Singleton<PlayerModule>.Ins.Name = "Me";
        Singleton<TeamModule>.Ins.AddPVETeam(1, new[] { -1, -1, -1, -1, -1 }, 1);
        return Singleton<PvPNetWorkModule>.Ins;
    }

    static PvPNetWorkModule.PvP_HomeInfo Home(PvPNetWorkModule pvp)
    {
        PvPNetWorkModule.PvP_HomeRequest request = new PvPNetWorkModule.PvP_HomeRequest();
        bool answered = false;
        request.ResponseAction += () => answered = true;
        pvp.RequestPvPHomepageInfo(request);
        EngineHost.Run(FrameLimit, () => answered);
        Assert.True(answered);
        return request.HomeInfo;
    }

    // The coliseum shows the arena's challenges left of the daily free ones (OtherSettingsData 47); the arena lists the
    // fake server's opponents and the player's own row.
    [Fact]
    public void The_coliseums_arena_button_opens_the_arena_with_its_opponents_and_the_players_own_row()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Assert.Contains("Coliseum_UIView (Fight_Main(Clone))\n  Fight_content_Text: Climb the arena ranks against other players.\n"
            + "  Count_Text: Challenges today <color=#66cc33>1</color>/1\n  buttons: bounce_Btn02\n", Player.Screen());

        Player.Tap("bounce_Btn02");
        PvP_MainUI arena = UnityEngine.Object.FindObjectOfType<PvP_MainUI>();
        PvPHomeListElement_UIComp[] rows = arena.GetComponentsInChildren<PvPHomeListElement_UIComp>();
        Assert.InRange(rows.Length, 15, 16);
        // The player's own row is marked and has no challenge (an opponent of the player's own id counts as the player).
        PvPHomeListElement_UIComp[] mine = rows.Where(r => Scene.Child(r, "Scelect").activeSelf).ToArray();
        Assert.NotEmpty(mine);
        Assert.Equal(mine, rows.Where(r => !Scene.Child(r, "challenge_btn").activeSelf));
        Assert.Contains(rows, r => Scene.Child(r, "PVPname_Text").GetComponent<Text>().text == "玩家0");
        string screen = Player.Screen();
        Assert.Contains("  Frequency_Text: Challenges left\n  Frequency1_Num: 1\n  Frequency2_Num: /1\n", screen);
        Assert.Contains("  Points_Num: " + arena.Get_Score() + "\n", screen);

        // Buying a challenge while none has been used: the code's hint.
        Player.Tap("AddImageON");
        Assert.Equal("You still have all your challenges for today.", Scene.LastHint());
    }

    [Fact]
    public void A_challenge_keeps_its_fight_token_for_the_one_score_that_a_won_fight_sends()
    {
        PvPNetWorkModule pvp = BootOnFakeServer();
        PvPNetWorkModule.PvP_HomeInfo home = Home(pvp);
        int score = pvp.PvP_Score, remain = pvp.PvP_RemainChallengeCount;

        PvPNetWorkModule.PvP_ChallengeAndWorshipRequest challenge = new PvPNetWorkModule.PvP_ChallengeAndWorshipRequest(
            PvPNetWorkModule.PvP_ChallengeAndWorshipRequest.eOperateType.ChallengePlayer, home.PvP_PlayerInfos.First(p => !p.IsMySelfInfo()));
        bool ready = false;
        challenge.ResponseAction += () => ready = true;
        pvp.RequestChallengeAndWorship(challenge);
        EngineHost.Run(FrameLimit, () => ready);
        Assert.True(ready);
        Assert.InRange(pvp.PvPFightToken, 10000, 999999);
        Assert.InRange(pvp.GetScore_Win(), 1, 29);
        Assert.InRange(pvp.GetScore_Lose(), -29, -1);

        bool scored = false;
        pvp.RequestChallengeScore(true, () => scored = true);
        Assert.Equal(-1, pvp.PvPFightToken);
        EngineHost.Run(FrameLimit, () => scored);
        Assert.Equal(score + 10, pvp.PvP_Score);
        Assert.Equal(remain - 1, pvp.PvP_RemainChallengeCount);

        // The token is spent: a second score for the same fight sends nothing and answers at once.
        bool again = false;
        pvp.RequestChallengeScore(false, () => again = true);
        Assert.True(again);
        EngineHost.Run(300);
        Assert.Equal(score + 10, pvp.PvP_Score);
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The PVP arena: from the home screen's coliseum to the arena's opponents; the challenge and its score; on the
// project's fake server VirtualPacket.
[Collection("engine")]
public class PvpTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    // The coliseum shows the arena's challenges left of the daily free ones (OtherSettingsData 47); the arena lists the
    // fake server's opponents and the player's own row; its ranking and rank rewards pages.
    [Fact]
    public void The_coliseums_arena_button_opens_the_arena_with_its_opponents_and_the_players_own_row()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Assert.Contains("Coliseum_UIView (Fight_Main(Clone))\n  Fight_content_Text: Climb the arena ranks against other players.\n"
            + "  Count_Text: Challenges today 1/1\n", Player.Screen());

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

        // The ranking: the fake server's first page of players; the daily rank rewards: PVPRewardData's bands.
        Player.Tap("Rank_Btn");
        PVP_MainUI_RankAndBonus ranks = UnityEngine.Object.FindObjectOfType<PVP_MainUI_RankAndBonus>();
        Assert.True(ranks.GetComponentsInChildren<RankElementHandler_UIComp>().Length > 1);
        Assert.Contains("  Ranking_ListTitleName_Text: 玩家0\n", Player.Screen());
        Player.Tap("Btn_TopScore");
        Assert.Equal(2, ranks.GetComponentsInChildren<PVP_MainUI_RankAndBonus.RankBonusElmt_UIComp>().Length);
        Assert.Contains("  Mail_Text: The daily rank rewards come by mail after the settlement.\n", Player.Screen());
    }

    // A challenge from the arena: an opponent's challenge button, the team screen's arena start button, the fight of the
    // player's team against the opponent's three in the frame loop to its end, the score sent and shown, and back at the
    // arena with the day's challenge used, and one more bought.
    [Fact]
    public void A_challenge_fights_the_opponent_to_the_end_and_shows_the_score_won_or_lost()
    {
        Scene.Home();
        Player.Tap("Fight_Btn");
        Player.Tap("bounce_Btn02");
        PvP_MainUI arena = UnityEngine.Object.FindObjectOfType<PvP_MainUI>();
        int score = arena.Get_Score();
        Player.Tap("challenge_btn");
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<CharacterGrowth_Steam_UIView>());
        Player.Tap("PVP_Btn");

        BattleCenter battle = Singleton<BattleCenter>.Ins;
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<Battle_PVPUIView>() != null && battle.GetBattleState() == BattleState.Fighting);
        Assert.Equal(eBattleType.PVP, battle.thisBattleType);
        Assert.Equal(3, Singleton<ActorController>.Ins.GetActorsByTeamType(eBattleTeam.T_Player, eTargetTeam.Them, -1).Length);
        EngineHost.Run(StageFight.FrameLimit * 5, () => UnityEngine.Object.FindObjectOfType<PVP_BattleResult_UIView>() != null);
        Player.RunUntilIdle();

        bool won = battle.WinTheBattle;
        ChallengeResultPacket sent = StageFight.Sent<ChallengeResultPacket>();
        Assert.Equal(won ? 0 : 1, sent.result);
        Assert.Contains(arena.GetAry_PlayerInfos(), p => p.PID == sent.playerID && !p.IsMySelfInfo());
        Assert.Equal(score + (won ? 10 : -10), Singleton<PvPNetWorkModule>.Ins.PvP_Score);
        // The fight's token is spent: a second score sends nothing and answers at once.
        bool again = false;
        Singleton<PvPNetWorkModule>.Ins.RequestChallengeScore(!won, () => again = true);
        Assert.True(again);
        Assert.Equal(score + (won ? 10 : -10), Singleton<PvPNetWorkModule>.Ins.PvP_Score);
        string shown = won ? "+" + Singleton<PvPNetWorkModule>.Ins.GetScore_Win() : "-" + -Singleton<PvPNetWorkModule>.Ins.GetScore_Lose();
        string screen = Player.Screen();
        Assert.Contains("PVP_BattleResult_UIView (Battle_PVP_Result_Main(Clone))\n" + (won ? "" : "  Title_Text: Defeated! Grow your team and try again.\n")
            + "  ScoreInfo_title: Score\n  ScoreInfo: " + shown + "\n", screen);

        Player.Tap("NextLevel_Btn");
        Assert.Null(UnityEngine.Object.FindObjectOfType<PVP_BattleResult_UIView>());
        Assert.Contains("  Frequency1_Num: 0\n", Player.Screen());

        // With none left, the purchase button offers one for its price (StepTollSystemData store 570000001) and buys it.
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("AddImageON");
        Assert.Contains("  Tilte: Buy a challenge\n", Player.Screen());
        Assert.Contains("  Text_Number: 100\n", Player.Screen());
        Player.Tap("Btn_diamond");
        Assert.Equal(diamonds - 100, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Contains("  Frequency1_Num: 1\n", Player.Screen());
    }
}

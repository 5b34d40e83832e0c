using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The ranking boards from the home's ranking button: the player's own row apart from the board, a tab per board;
// then a board kept per type until the ranking view clears it, on the project's fake server VirtualPacket.
[Collection("engine")]
public class RankingTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static RankingModule BootOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer();
        Singleton<PlayerModule>.Ins.iconClass = new IconClass { leaderRole = new RoleClass() };
        Singleton<PlayerModule>.Ins.Name = "Me";
        RankingModule ranking = Singleton<RankingModule>.Ins;
        // As the ranking view does when it opens.
        ranking.ClearCacheRankData();
        return ranking;
    }

    static RankCacheData Board(RankingModule ranking, eRankType type)
    {
        RankCacheData board = null;
        bool answered = false;
        ranking.RequestRankPacket(type, b => { board = b; answered = true; });
        EngineHost.Run(FrameLimit, () => answered);
        Assert.True(answered);
        return board;
    }

    [Fact]
    public void The_ranking_button_shows_the_team_power_board_with_the_players_row_apart_and_a_tab_switches_boards()
    {
        Scene.Home();
        Player.Tap("Ranking_Btn");
        string screen = Player.Screen();
        Assert.Contains("Ranking_UIView (Rank_main(Clone))", screen);
        Assert.Contains("Text_5: 戰力", screen);
        // The player's own row, 21st (its rank badge), then the board from first place, each a step of 10 lower.
        Ranking_UIView view = UnityEngine.Object.FindObjectOfType<Ranking_UIView>();
        Assert.Equal("21", Child(Child(view, "Root_MyRankInfo").GetComponentInChildren<SimpleIcon>(), "Text").GetComponent<UnityEngine.UI.Text>().text);
        int power = Singleton<PlayerModule>.Ins.fightPower;
        Assert.Contains("Text_Value: " + (power + 200) + "\n  Text_PlayerName: 玩家1", screen);
        Assert.Contains("Text_Value: " + (power + 190) + "\n  Text_PlayerName: 玩家2", screen);

        Player.Tap("Btn_Toggle2");
        screen = Player.Screen();
        Assert.Contains("Text_5: 等級", screen);
        Assert.Contains("Text_Value: " + (Singleton<PlayerModule>.Ins.lv + 200) + "\n  Text_PlayerName: 玩家1", screen);
    }

    [Fact]
    public void A_board_is_kept_per_type_until_cleared_and_then_asked_for_again()
    {
        RankingModule ranking = BootOnFakeServer();
        RankCacheData first = Board(ranking, eRankType.PlayerLv);

        RankCacheData again = null;
        ranking.RequestRankPacket(eRankType.PlayerLv, b => again = b);
        Assert.Same(first, again);

        // Another type is its own board.
        Assert.NotSame(first, Board(ranking, eRankType.OwnedRole));

        ranking.ClearCacheRankData();
        RankCacheData fresh = null;
        ranking.RequestRankPacket(eRankType.PlayerLv, b => fresh = b);
        Assert.Null(fresh);
        EngineHost.Run(FrameLimit, () => fresh != null);
        Assert.NotSame(first, fresh);
    }
}

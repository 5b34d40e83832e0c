using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J50: the ranking boards: a board from the server (the player's own entry first, then the others), kept per type
// until the ranking view clears it; on the project's fake server VirtualPacket.
[Collection("engine")]
public class RankingTests
{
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
    public void A_board_puts_the_players_own_entry_apart_from_the_others_in_rank_order()
    {
        RankingModule ranking = BootOnFakeServer();
        RankCacheData board = Board(ranking, eRankType.PlayerLv);

        Assert.Equal("Me", board.GetMyRank().PlayerName);
        Assert.Equal(21, board.GetMyRank().GetRank());
        Assert.Equal(Singleton<PlayerModule>.Ins.lv, board.GetMyRank().GetValue());
        Assert.True(board.IsExistRankLanrerel());
        Assert.Equal(Enumerable.Range(1, 20), board.GetLanrerel_ServerData().Select(r => r.GetRank()));
        Assert.False(board.GetMyRank().IsExistWorldBattleTeam());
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

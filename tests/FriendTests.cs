using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J21: friends: the lists from the project's fake server VirtualPacket into FriendNetWorkModule, and a friend operation.
[Collection("engine")]
public class FriendTests
{
    // The fake server gives each listed player a leader role from RoleMainData.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["RoleMainData"] = "roleMainID┤\n130000100┤\n",
        // 690000004: the most players a search shows.
        ["FriendData"] = "friendDataID|value┤\n690000004|50┤\n",
    };

    static FriendNetWorkModule LoadOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables, startModules: true);
        UnityEngine.Random.InitState(21);
        return Singleton<FriendNetWorkModule>.Ins;
    }

    static List<FriendNetWorkModule.Friend> List(FriendNetWorkModule friends, FriendNetWorkModule.eListType type)
    {
        List<FriendNetWorkModule.Friend> list = null;
        friends.RequestPlayerList(false, type, l => list = l);
        EngineHost.Run(FrameLimit, () => list != null);
        Assert.NotNull(list);
        return list;
    }

    [Fact]
    public void My_friends_come_newest_login_first_and_a_sent_gift_closes_that_friends_send_state()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> mine = List(friends, FriendNetWorkModule.eListType.MyFriend);
        Assert.Equal(100, mine.Count);
        Assert.Same(mine, friends.Lanrerel_MyFriends);
        Assert.Equal(Enumerable.Range(1, 100), mine.Select(f => f.Player_ID).OrderBy(id => id));
        for (int i = 1; i < mine.Count; i++)
            Assert.True(((IComparable<FriendNetWorkModule.Friend>)mine[i - 1]).CompareTo(mine[i]) <= 0);
        Assert.Equal("ABCDE", friends.MyInviteCode);

        // The gift button of one friend in Friend_MainUI.
        FriendNetWorkModule.Friend friend = mine.First(f => f.Player_Send_State);
        bool failed = false;
        FriendNetWorkModule.OperateFuncData gift = new FriendNetWorkModule.OperateFuncData(FriendNetWorkModule.OperateFuncData.eFuntionType.SendGift, friend);
        gift.ErrorResAction += code => failed = true;
        friends.RequestOperateFuntion(gift);
        EngineHost.Run(FrameLimit, () => !friend.Player_Send_State || failed);
        Assert.False(failed);
        Assert.False(friend.Player_Send_State);
    }

    [Fact]
    public void The_second_part_of_the_recommendations_is_added_to_the_first_and_the_invite_code_is_kept_from_the_first_list()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> first = List(friends, FriendNetWorkModule.eListType.RecomendFriend_Part1);
        Assert.Equal(37, first.Count);
        Assert.Equal("ABCDE", friends.MyInviteCode);
        List(friends, FriendNetWorkModule.eListType.RecomendFriend_Part2);
        Assert.Same(first, friends.Lanrerel_RecommendPlayer);
        Assert.Equal(74, friends.Lanrerel_RecommendPlayer.Count);
        Assert.True(friends.Lanrerel_RecommendPlayer.All(f => f.Player_ID > 100 && !f.Player_Send_State && !f.Player_Gain_State));
    }

    [Fact]
    public void My_friends_load_again_once_the_friend_view_has_closed_the_friend_system()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> before = List(friends, FriendNetWorkModule.eListType.MyFriend);
        friends.CloseFriendSystem();
        List<FriendNetWorkModule.Friend> after = List(friends, FriendNetWorkModule.eListType.MyFriend);
        Assert.NotSame(before, after);
        Assert.Same(after, friends.Lanrerel_MyFriends);
    }

    [Fact]
    public void A_failed_search_keeps_the_players_the_last_successful_search_found()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> found = null;
        bool failedAfterFinding = false;
        // The fake server fails two searches in three, at random.
        for (int i = 0; i < 40 && !failedAfterFinding; i++)
        {
            FriendNetWorkModule.SearchData search = new FriendNetWorkModule.SearchData(FriendNetWorkModule.SearchData.eSearchType.ByName, "player");
            bool answered = false;
            search.ResponseAction += () => answered = true;
            List<FriendNetWorkModule.Friend> before = friends.Lanrerel_SearchPlayer;
            friends.RequestSearchGamePlayer(search);
            EngineHost.Run(300);
            if (answered)
            {
                found = search.Lanrerel_SearchFriends;
                Assert.Same(found, friends.Lanrerel_SearchPlayer);
                Assert.True(found.All(f => f.Player_ID >= 200));
            }
            else if (found != null)
            {
                Assert.Same(before, friends.Lanrerel_SearchPlayer);
                failedAfterFinding = true;
            }
        }
        Assert.True(failedAfterFinding);
    }
}

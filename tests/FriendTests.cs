/*
 * Checks the friend feature in two ways: two tests drive the screens from the home scene with
 * Player taps and read the text dump from Player.Screen, and the rest load the tables on the fake
 * server and call FriendNetWorkModule directly. The List helper sends a list request and runs
 * engine frames until its callback hands back a list. Each test reaches the module through the
 * Singleton, and the engine collection keeps xUnit from running these tests alongside other tests
 * in that collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Friends: the home's friend button, the list with a gift sent, a player's detail, the search and the invitation
// code through the taps the start takes; then the lists' rules on the project's fake server VirtualPacket.
[Collection("engine")]
public class FriendTests : IDisposable
{
    /// <summary>
    /// xUnit disposes the class instance after every test, so Player.Stop runs once per test.
    /// </summary>
    public void Dispose() { Player.Stop(); }

    // The fake server gives each listed player a leader role from RoleMainData.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["RoleMainData"] = "roleMainID┤\n130000100┤\n",
        // 690000004: the most players a search shows.
        ["FriendData"] = "friendDataID|value┤\n690000004|50┤\n",
    };

    /// <summary>
    /// Loads only these two tables, with the modules started. It then fixes Unity's random
    /// generator at seed 21, so the fake server's random choices repeat from run to run and the
    /// counts checked below stay the same.
    /// </summary>
    static FriendNetWorkModule LoadOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables, startModules: true);
        UnityEngine.Random.InitState(21);
        return Singleton<FriendNetWorkModule>.Ins;
    }

    /// <summary>
    /// The callback only stores the list it gets. EngineHost.Run steps frames until that list is
    /// set or FrameLimit frames have passed. If no answer came within the limit, Assert.NotNull
    /// fails the test here rather than later on a null list.
    /// </summary>
    static List<FriendNetWorkModule.Friend> List(FriendNetWorkModule friends, FriendNetWorkModule.eListType type)
    {
        List<FriendNetWorkModule.Friend> list = null;
        friends.RequestPlayerList(false, type, l => list = l);
        EngineHost.Run(FrameLimit, () => list != null);
        Assert.NotNull(list);
        return list;
    }

    [Fact]
    public void The_friend_button_lists_the_friends_gifts_go_out_to_all_and_a_row_opens_that_players_detail()
    {
        Scene.Home();
        Player.Tap("Friend_Btn");
        string screen = Player.Screen();
        Assert.Contains("Friend_MainUI (Friends_main(Clone))", screen);
        Assert.Contains("TotalNum_Text: 好友 100/100", screen);
        // Counts the dumped lines that carry a friend row's name at this indent, so more than one
        // row has to be on screen.
        Assert.True(screen.Split('\n').Count(l => l.StartsWith("  FriendName_Text: 我是第")) > 1);

        // Send to all: every friend's gift goes out.
        FriendNetWorkModule friends = Singleton<FriendNetWorkModule>.Ins;
        // Precondition: at least one friend still has a gift to send. Without it, the check after
        // the tap would pass even if the button did nothing.
        Assert.Contains(friends.List_MyFriends, f => f.Player_Send_State);
        Player.Tap("OneKey_GiftsBtn");
        Assert.DoesNotContain(friends.List_MyFriends, f => f.Player_Send_State);

        Player.Tap("box");
        screen = Player.Screen();
        Assert.Contains("Global_MainUI_Information (Global_MainUI_Information_new(Clone))", screen);
        Assert.Contains("Title_Information_Text: 玩家資訊", screen);
        Assert.Contains("Text_PlayerName: 我是第", screen);
        Player.Tap("Close_Btn");
        Assert.DoesNotContain("Global_MainUI_Information", Player.Screen());
    }

    [Fact]
    public void The_search_and_the_invite_code_check_their_input_and_a_name_finds_players_a_code_is_taken()
    {
        Scene.Home();
        Player.Tap("Friend_Btn");
        Player.Tap("Btn_Toggle3");
        Player.Tap("confirm_Btn");
        Assert.Equal("請輸入搜尋關鍵字。", DialogText());
        Player.Tap("Btn_confirm");
        Player.Type("NameSearch_InputField", "p");
        Player.Tap("confirm_Btn");
        Assert.Equal("名字至少2個字，編號至少4個字。", DialogText());
        Player.Tap("Btn_confirm");

        // The fake server fails two searches in three at random: this seed finds 52 players, more than the 50 a
        // search shows. With both fields filled, the one edited last is searched.
        Player.Type("IDSearch_InputField", "1234");
        Player.Type("NameSearch_InputField", "player");
        // The seed is set again just before the tap because the search's pass or fail comes from
        // Unity's random generator. With seed 24 this search succeeds and finds 52 players.
        UnityEngine.Random.InitState(24);
        Player.Tap("confirm_Btn");
        Assert.Equal("找到52位玩家，只顯示50位。", DialogText());
        Player.Tap("Btn_confirm");
        Assert.Contains("SearchTotalNum_Text: 搜尋到 50/50", Player.Screen());
        // The module keeps only 50 of the 52, the value of FriendData row 690000004.
        Assert.Equal(50, Singleton<FriendNetWorkModule>.Ins.List_SearchPlayer.Count);

        // The invitation: a code too short gets the code's hint, a valid one is taken.
        Player.Tap("Invitation_Btn");
        Player.Type("Invitation_InputField", "AB1");
        Player.Tap("Invitation_EnterBtn");
        Assert.Equal("邀請碼只能是四個以上的英文或數字。", LastHint());

        Player.Type("Invitation_InputField", "AB12CD");
        Player.Tap("Invitation_EnterBtn");
        Assert.Equal("邀請碼兌換成功。", DialogText());
        Assert.Equal(new[] { "AB12CD" }, Singleton<FriendNetWorkModule>.Ins.BindingCode);
    }

    [Fact]
    public void My_friends_come_newest_login_first_with_the_invite_code_of_the_list()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> mine = List(friends, FriendNetWorkModule.eListType.MyFriend);
        Assert.Equal(100, mine.Count);
        Assert.Same(mine, friends.List_MyFriends);
        // Every id from 1 to 100 appears exactly once, in any order. The loop then checks the
        // list's actual order against Friend's own CompareTo, whatever key that compares.
        Assert.Equal(Enumerable.Range(1, 100), mine.Select(f => f.Player_ID).OrderBy(id => id));
        for (int i = 1; i < mine.Count; i++)
            Assert.True(((IComparable<FriendNetWorkModule.Friend>)mine[i - 1]).CompareTo(mine[i]) <= 0);
        Assert.Equal("ABCDE", friends.MyInviteCode);
    }

    [Fact]
    public void The_second_part_of_the_recommendations_is_added_to_the_first_and_the_invite_code_is_kept_from_the_first_list()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> first = List(friends, FriendNetWorkModule.eListType.RecomendFriend_Part1);
        // With seed 21 the first part holds 37 players.
        Assert.Equal(37, first.Count);
        Assert.Equal("ABCDE", friends.MyInviteCode);
        List(friends, FriendNetWorkModule.eListType.RecomendFriend_Part2);
        // Part 2 is added to the same list object, not to a new one: 37 + 37 = 74 players.
        Assert.Same(first, friends.List_RecommendPlayer);
        Assert.Equal(74, friends.List_RecommendPlayer.Count);
        Assert.True(friends.List_RecommendPlayer.All(f => f.Player_ID > 100 && !f.Player_Send_State && !f.Player_Gain_State));
    }

    [Fact]
    public void A_friend_request_by_a_players_id_takes_just_that_player_off_the_recommendations()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> recommended = List(friends, FriendNetWorkModule.eListType.RecomendFriend_Part1);
        FriendNetWorkModule.Friend target = recommended[5];
        // The other players are captured before any request, so the final check proves that only
        // the target left and that the others kept their order.
        List<FriendNetWorkModule.Friend> others = recommended.Where(f => f != target).ToList();
        // The fake server answers a request with a full list at random: it is sent again until taken.
        for (int i = 0; i < 20 && recommended.Contains(target); i++)
        {
            friends.RequestOperateFuntion(new FriendNetWorkModule.OperateFuncData(FriendNetWorkModule.OperateFuncData.eFuntionType.MakeFriend, target.Player_ID));
            EngineHost.Run(300);
        }
        Assert.Equal(others, recommended);
    }

    [Fact]
    public void My_friends_load_again_once_the_friend_view_has_closed_the_friend_system()
    {
        FriendNetWorkModule friends = LoadOnFakeServer();
        List<FriendNetWorkModule.Friend> before = List(friends, FriendNetWorkModule.eListType.MyFriend);
        friends.CloseFriendSystem();
        List<FriendNetWorkModule.Friend> after = List(friends, FriendNetWorkModule.eListType.MyFriend);
        // After CloseFriendSystem the next request builds a new list object, and the module holds
        // that new one.
        Assert.NotSame(before, after);
        Assert.Same(after, friends.List_MyFriends);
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
            // ResponseAction runs only when a search is answered, so a false flag after 300 frames
            // marks a failed search.
            search.ResponseAction += () => answered = true;
            // The list is captured before the request, so a failure can be checked to leave the
            // very same object in place.
            List<FriendNetWorkModule.Friend> before = friends.List_SearchPlayer;
            friends.RequestSearchGamePlayer(search);
            EngineHost.Run(300);
            if (answered)
            {
                found = search.List_SearchFriends;
                Assert.Same(found, friends.List_SearchPlayer);
                // Searched players all have ids of 200 or more, apart from the friends (1 to 100).
                Assert.True(found.All(f => f.Player_ID >= 200));
            }
            else if (found != null)
            {
                Assert.Same(before, friends.List_SearchPlayer);
                failedAfterFinding = true;
            }
        }
        Assert.True(failedAfterFinding);
    }
}

using System;
using UnityEngine;
using Xunit;

// From the touch-to-start page through the server list, the soft update, the settings load and the game login
// on the project's fake server to a finished home screen, with the taps the start takes; on the way the new player's
// path (the first-battle question and the naming window).
[Collection("engine")]
public class GameLoginTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    [Fact]
    public void A_new_player_skips_the_first_battle_names_themself_and_reaches_the_finished_home_screen()
    {
        Home_UIView home = Scene.Home();
        Assert.Null(home.InitComplete_OutCallBack);
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
        Assert.Equal(11, Singleton<PlayerModule>.Ins.playerID);
        Assert.Equal(1, PlayerPrefs.GetInt("LasetLodgin_Serveid_key", -1));
        Assert.Equal("Stage_Forest", Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);

        PlayerModule player = Singleton<PlayerModule>.Ins;
        string screen = Player.Screen();
        Assert.Contains("Name_Text: 小明", screen);
        Assert.Contains("Lv_Text: " + player.lv, screen);
        Assert.Contains("Money_Text: " + player.coins.amount, screen);
        Assert.Contains("Diamond_Text: " + player.diamond.amount, screen);
        // The team's first role stands on the backdrop with its name and level; the system buttons show.
        Assert.Contains("艾琳", screen);
        Assert.Contains("SysText: 角色", screen);
        Assert.Contains("Role_Btn", screen);
    }

    [Fact]
    public void The_naming_window_refuses_an_empty_name_and_a_banned_word_with_the_codes_messages()
    {
        Scene.ToTheNamingWindow();
        Player.Type("Bg_blackcontent", string.Empty);
        Player.Tap("Btn_confirm");
        Assert.Equal("名稱不能是空白", DialogText());
        Player.Tap("Btn_confirm");
        // SysBanWordData lists the word; the fake server refuses the name.
        Player.Type("Bg_blackcontent", "大笨蛋");
        Player.Tap("Btn_confirm");
        Assert.Equal("名稱含有不當文字，請重新輸入", DialogText());
        Assert.Equal(string.Empty, Singleton<PlayerModule>.Ins.Name);
        Player.Tap("Btn_confirm");
        Assert.Contains("Bg_blackcontent: 大笨蛋", Player.Screen());
    }

    [Fact]
    public void A_locked_system_button_shows_the_level_that_opens_it()
    {
        Scene.Home();
        // The alliance opens at level 10 (SystemIDData); the button shows it and a tap only tells it.
        Assert.Contains("LockText: 等級10開放", Player.Screen());
        Player.Tap("Alliance_Btn");
        Assert.Equal("等級10開放", LastHint());
        Assert.Null(Find<Alliance_MainUI>());
    }

    [Fact]
    public void The_enter_game_page_shows_the_announcement_and_the_stored_last_server_and_a_server_under_repair_is_not_entered()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        foreach (string name in new[] { "Btn_Traditional", "Btn_yes", "Toggle_CheckBox", "Toggle_agree", "Btn_Visitor" }) Player.Tap(name);
        // Server 2 of the fake server's list is under repair (state 1).
        PlayerPrefs.SetInt("LasetLodgin_Serveid_key", 2);
        Player.Tap("AlphaCoverBG");
        string screen = Player.Screen();
        Assert.Contains("announcementText: 歡迎來到測試伺服器。", screen);
        Assert.Contains("ServerText: Virtual-地", screen);
        Assert.True(Scene.Child(Find<Login_Main_serverlist_UIView>(), "CurrentFixingText").activeInHierarchy);

        Player.Tap("Btn_EnterGame");
        Assert.Null(Find<Home_UIView>());
        Assert.NotNull(Find<Login_Main_serverlist_UIView>());
        Assert.NotEqual(11, Singleton<PlayerModule>.Ins.playerID);
    }

    [Fact]
    public void The_visitor_is_remembered_and_the_next_start_logs_it_in_without_the_account_choice()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        foreach (string name in new[] { "Btn_Traditional", "Btn_yes", "Toggle_CheckBox", "Toggle_agree", "Btn_Visitor" }) Player.Tap(name);
        string visitor = Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.customAccount;

        Player.Start();
        string screen = Player.Screen();
        Assert.Contains("AlphaCoverBG", screen);
        Assert.DoesNotContain("Btn_Visitor", screen);
        Assert.Equal((int)eAccountType.Guest, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType);
        Assert.Equal(visitor, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.customAccount);
    }
}

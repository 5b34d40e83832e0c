using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J16, J17, J18: from the account choice with the test account, through the server list, the soft update, the settings
// load and the game login on the project's fake server, to a finished home screen; on the way the new player's path
// (the first-battle question, J44, and the naming window).
[Collection("engine")]
public class GameLoginTests
{
    static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    static bool Shown(Component view, string name) { return view != null && Child(view, name).activeInHierarchy; }

    // Boots (the scheduler and the CDN stand-ins running), agrees to the terms and logs in with the test account (no
    // web login): the fake server answers the account login and the touch-to-start page shows.
    static Login_Main_UIView ToTheTouchToStartPage()
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("GAME_HOST", "http://127.0.0.1:18080");
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
        LoginScene.Build();
        EngineHost.Run(FrameLimit, () => Paced(Find<Login_Contract_Page_UIView>() != null
            && Singleton<UIViewStackModule>.Ins.GetActiveUITopest_TwoUI_str(1) == "Login_Contract_Page_UIView"));
        Login_Contract_Page_UIView terms = Find<Login_Contract_Page_UIView>();
        Child(terms, "Toggle_CheckBox").GetComponent<Toggle>().OnPointerClick(new PointerEventData(EventSystem.current));
        Click(terms, "Toggle_CheckBox");
        Click(terms, "Toggle_agree");
        EngineHost.Run(FrameLimit, () => Paced(Shown(Find<Login_Main_UIView>(), "ChooseAccountPage")));

        Login_Main_UIView login = Find<Login_Main_UIView>();
        Click(login, "Btn_TestAccount");
        Child(login, "InputField_TestAccount").GetComponent<InputField>().text = "tester";
        Click(login, "Button_TestAccOK");
        EngineHost.Run(FrameLimit, () => Paced(Shown(login, "TouchToStartPage")));
        Assert.Equal(eAccountType.TestAccount, Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType);
        return login;
    }

    // Then taps the touch-to-start page: the server-list page opens, finds nothing to update on the CDN, loads the
    // settings and shows its enter-game page.
    static Login_Main_serverlist_UIView ToTheEnterGamePage()
    {
        Click(ToTheTouchToStartPage(), "AlphaCoverBG");
        EngineHost.Run(FrameLimit, () => Paced(Shown(Find<Login_Main_serverlist_UIView>(), "EnterGamePage")));
        return Find<Login_Main_serverlist_UIView>();
    }

    static void WithStandIns(Action run)
    {
        SchedulerStandIn scheduler = new SchedulerStandIn();
        CdnStandIn cdn = new CdnStandIn();
        scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);
        cdn.Start(18080);
        try { run(); }
        finally
        {
            scheduler.Stop();
            cdn.Stop();
        }
    }

    // Then enters the game: the home screen opens (its UIInitEnd runs) and, for the fake server's new player, asks about
    // the first battle; skipping it opens the naming window.
    static Global_MainUI_ChangeName ToTheNamingWindow()
    {
        Login_Main_serverlist_UIView serverList = ToTheEnterGamePage();
        Assert.Equal("Virtual-天", Child(serverList, "ServerText").GetComponent<Text>().text);
        Click(serverList, "Btn_EnterGame");
        EngineHost.Run(FrameLimit, () => Paced(Find<SystemDialog_Text_UIView>() != null
            && Child(Find<SystemDialog_Text_UIView>(), "Text_content").GetComponent<Text>().text == "要先打一場教學戰鬥嗎？"));
        Assert.Null(Find<Home_UIView>().InitComplete_OutCallBack);

        Click(Find<SystemDialog_Text_UIView>(), "Btn_cancel");
        EngineHost.Run(FrameLimit, () => Paced(Find<Global_MainUI_ChangeName>() != null
            && Child(Find<Global_MainUI_ChangeName>(), "TitleText").GetComponent<Text>().text != string.Empty));
        return Find<Global_MainUI_ChangeName>();
    }

    static string Name(string name)
    {
        Global_MainUI_ChangeName naming = Find<Global_MainUI_ChangeName>();
        Child(naming, "Bg_blackcontent").GetComponent<InputField>().text = name;
        Click(naming, "Btn_confirm");
        EngineHost.Run(FrameLimit, () => Paced(!string.IsNullOrEmpty(DialogText()) || Find<Global_MainUI_ChangeName>() == null));
        return DialogText();
    }

    // Then names the player: the home screen shows its backdrop scene, roles and buttons, and its loading view hides.
    static Home_UIView ToTheHomeScreen()
    {
        ToTheNamingWindow();
        Assert.Null(Name("小明"));
        EngineHost.Run(FrameLimit, () => Paced(Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene != null && !Singleton<LoadingViewModule>.Ins.isLoading));
        return Find<Home_UIView>();
    }

    [Fact]
    public void A_new_player_skips_the_first_battle_names_themself_and_reaches_the_finished_home_screen()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            Home_UIView home = ToTheHomeScreen();
            Assert.Equal(11, Singleton<PlayerModule>.Ins.playerID);
            Assert.Equal(1, PlayerPrefs.GetInt("LasetLodgin_Serveid_key", -1));
            Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
            Assert.Equal("Stage_Forest", Singleton<UIPreferecneModule>.Ins.CurrentHomeBGScene.name);

            PlayerModule player = Singleton<PlayerModule>.Ins;
            Global_NoneStackUI_All_UIView bar = Find<Global_NoneStackUI_All_UIView>();
            Assert.Equal("小明", Child(bar, "Name_Text").GetComponent<Text>().text);
            Assert.Equal(player.lv.ToString(), Child(bar, "Lv_Text").GetComponent<Text>().text);
            Assert.Equal(player.coins.amount.ToString(), Child(bar, "Money_Text").GetComponent<Text>().text);
            Assert.Equal(player.diamond.amount.ToString(), Child(bar, "Diamond_Text").GetComponent<Text>().text);
            // The team's first role stands on the backdrop with its name and level.
            Assert.Contains("艾琳", Child(home, "Role1").GetComponentsInChildren<Text>().First(t => t.name == "Name_Text").text);
            Assert.True(Child(home, "Role_Btn").activeInHierarchy);
            Assert.Equal("角色", Child(Child(home, "Role_Btn").transform, "SysText").GetComponent<Text>().text);
        });
    }

    [Fact]
    public void The_naming_window_refuses_an_empty_name_and_a_banned_word_with_the_codes_messages()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            ToTheNamingWindow();
            Assert.Equal("名稱不能是空白", Name(string.Empty));
            Click(Find<Global_TextDialog_UIView>(), "Btn_confirm");
            EngineHost.Run(FrameLimit, () => Paced(Find<Global_MainUI_ChangeName>() != null));
            // SysBanWordData lists the word; the fake server refuses the name.
            Assert.Equal("名稱含有不當文字，請重新輸入", Name("大笨蛋"));
            Assert.Equal(string.Empty, Singleton<PlayerModule>.Ins.Name);
            Click(Find<Global_TextDialog_UIView>(), "Btn_confirm");
            EngineHost.Run(FrameLimit, () => Paced(Find<Global_MainUI_ChangeName>() != null));
            Assert.Equal("大笨蛋", Child(Find<Global_MainUI_ChangeName>(), "Bg_blackcontent").GetComponent<InputField>().text);
        });
    }

    [Fact]
    public void A_locked_system_button_shows_the_level_that_opens_it()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            Home_UIView home = ToTheHomeScreen();
            // The alliance opens at level 10 (SystemIDData); the button shows it and a tap only tells it.
            Assert.Equal("等級10開放", Child(home, "LockText").GetComponent<Text>().text);
            Click(home, "Alliance_Btn");
            EngineHost.Run(FrameLimit, () => Paced(Find<Global_MainUI_Simple_Hint_New>() != null
                && Child(Find<Global_MainUI_Simple_Hint_New>(), "Text").GetComponent<Text>().text == "等級10開放"));
            Assert.True(Child(Find<Global_MainUI_Simple_Hint_New>(), "Text").activeInHierarchy);
            Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
        });
    }

    [Fact]
    public void The_stored_last_server_is_chosen_and_a_server_under_repair_is_not_entered()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            // Server 2 of the fake server's list is under repair (state 1).
            PlayerPrefs.SetInt("LasetLodgin_Serveid_key", 2);
            Login_Main_serverlist_UIView serverList = ToTheEnterGamePage();
            Assert.Equal("Virtual-地", Child(serverList, "ServerText").GetComponent<Text>().text);
            Assert.True(Shown(serverList, "CurrentFixingText"));

            Click(serverList, "Btn_EnterGame");
            EngineHost.Run(3000, () => Paced(false));
            Assert.Null(Find<Home_UIView>());
            Assert.NotNull(Find<Login_Main_serverlist_UIView>());
            Assert.False(Singleton<PlayerModule>.Ins.playerID == 11);
        });
    }

    [Fact]
    public void The_test_account_is_remembered_and_the_next_run_logs_it_in_without_the_account_choice()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            ToTheTouchToStartPage();

            EngineHost.Reset();
            LoginScene.Build();
            EngineHost.Run(FrameLimit, () => Paced(Shown(Find<Login_Main_UIView>(), "TouchToStartPage")));
            Login_Main_UIView login = Find<Login_Main_UIView>();
            Assert.True(Shown(login, "TouchToStartPage"));
            Assert.False(Shown(login, "ChooseAccountPage"));
            Assert.Equal((int)eAccountType.TestAccount, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType);
            Assert.Equal("tester", Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccount);
        });
    }
}

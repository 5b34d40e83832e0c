using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J16, J17, J18: from the account choice as a visitor, through the server list, the soft update, the settings
// load and the game login on the project's fake server, to the home screen and the end of its init chain.
[Collection("engine")]
public class GameLoginTests
{
    static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    static bool Shown(Component view, string name) { return view != null && Child(view, name).activeInHierarchy; }

    // Boots (the scheduler, CDN and sign-in stand-ins running), agrees to the terms and logs in as a visitor: the sign-in
    // stand-in makes the visitor's account, the fake server answers the account login and the touch-to-start page shows.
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
        Click(login, "Btn_Visitor");
        EngineHost.Run(FrameLimit, () => Paced(Shown(login, "TouchToStartPage")));
        Assert.Equal(eAccountType.Guest, Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().AccountType);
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

    [Fact]
    public void The_visitor_logs_in_through_the_server_list_and_the_settings_load_to_the_home_screen()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            Login_Main_serverlist_UIView serverList = ToTheEnterGamePage();
            Assert.True(Singleton<SettingsModule>.isSingletonExist());
            Assert.Equal("10", Child(serverList, "InputField_AccountID").GetComponent<InputField>().text);
            Assert.Equal("Virtual-天", Child(serverList, "ServerText").GetComponent<Text>().text);

            Click(serverList, "Btn_EnterGame");
            EngineHost.Run(FrameLimit, () => Paced(Find<Home_UIView>() != null));
            Assert.NotNull(Find<Home_UIView>());
            Assert.Null(Find<Login_Main_UIView>());
            Assert.Equal(11, Singleton<PlayerModule>.Ins.playerID);
            Assert.Equal(1, PlayerPrefs.GetInt("LasetLodgin_Serveid_key", -1));
        });
    }

    [Fact]
    public void The_home_screen_runs_its_init_chain_to_the_end_and_opens_the_broadcasts()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            Click(ToTheEnterGamePage(), "Btn_EnterGame");
            EngineHost.Run(FrameLimit, () => Paced(Singleton<BroadcastResNetWorkModule>.isSingletonExist()
                && Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast));
            Assert.NotNull(Find<Home_UIView>());
            Assert.True(Singleton<BroadcastResNetWorkModule>.Ins.isEnableBroadcast);
            Assert.NotNull(Find<Global_NoneStackUI_All_UIView>());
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
    public void The_visitor_is_remembered_and_the_next_run_logs_it_in_without_the_account_choice()
    {
        WithStandIns(() =>
        {
            PlayerPrefs.DeleteAll();
            ToTheTouchToStartPage();
            string visitor = Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo().TeldatiaWebLoginAccountName;

            EngineHost.Reset();
            LoginScene.Build();
            EngineHost.Run(FrameLimit, () => Paced(Shown(Find<Login_Main_UIView>(), "TouchToStartPage")));
            Login_Main_UIView login = Find<Login_Main_UIView>();
            Assert.True(Shown(login, "TouchToStartPage"));
            Assert.False(Shown(login, "ChooseAccountPage"));
            Assert.Equal((int)eAccountType.Guest, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.socialAccountType);
            Assert.Equal(visitor, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.customAccount);
        });
    }
}

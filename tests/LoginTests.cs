using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J02, J14, J15: the boot from the "Login" scene's DataModuleManager to the login screen, headless.
[Collection("engine")]
public class LoginTests
{
    static bool AccountChoiceShown()
    {
        Login_Main_UIView login = UnityEngine.Object.FindObjectOfType<Login_Main_UIView>();
        return login != null && Child(login, "ChooseAccountPage").activeInHierarchy;
    }

    [Fact]
    public void The_boot_creates_the_modules_in_order_and_opens_the_language_choice()
    {
        PlayerPrefs.DeleteAll();
        Assert.NotNull(Boot<Login_Main_LanguageChoose_UIView>());
        Assert.True(Singleton<AssetRowModule>.isSingletonExist());
        Assert.True(Singleton<LanguageModule>.isSingletonExist());
        Assert.True(Singleton<NetWorkModule>.isSingletonExist());
        Assert.True(Singleton<SoundModule>.isSingletonExist());
        Assert.True(Singleton<LoadingViewModule>.isSingletonExist());
        Assert.True(Singleton<HamiPassModule>.isSingletonExist());
        Assert.True(Singleton<AdModule>.isSingletonExist());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Login_Main_BG_UIView>());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Main_UIView>());
    }

    [Fact]
    public void A_chosen_language_is_stored_opens_the_login_and_is_remembered_on_the_next_run()
    {
        PlayerPrefs.DeleteAll();
        Login_Main_LanguageChoose_UIView choose = Boot<Login_Main_LanguageChoose_UIView>();
        Assert.False(LanguageModule.isAlreadySetLanguage());
        Click(choose, "Btn_English");
        Click(choose, "Btn_yes");
        EngineHost.Run(FrameLimit, () => UnityEngine.Object.FindObjectOfType<Login_Main_UIView>() != null);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Login_Main_UIView>());
        Assert.True(LanguageModule.isAlreadySetLanguage());

        // The next run: the choice closes by itself and the login opens.
        Assert.NotNull(Boot<Login_Main_UIView>());
        Assert.Equal(eLanguageCode.enus, LanguageModule.CurrentLanguageCodeEnum);
    }

    [Fact]
    public void The_scheduler_hands_the_client_on_to_the_projects_fake_game_server()
    {
        SchedulerStandIn scheduler = new SchedulerStandIn();
        scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);
        try
        {
            PlayerPrefs.DeleteAll();
            LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
            Boot<Login_Main_UIView>();
            EngineHost.Run(FrameLimit, () => Paced(scheduler.AnsweredCount > 0 && RPS_ProjectSettings.DefaultHost.IP == NetWorkModule.VirtualServer_IP));
            Assert.Equal(1, scheduler.AnsweredCount);
            Assert.Equal(NetWorkModule.VirtualServer_IP, RPS_ProjectSettings.DefaultHost.IP);
            Assert.Equal(NetWorkModule.VirtualServer_Port, RPS_ProjectSettings.DefaultHost.PORT);
        }
        finally { scheduler.Stop(); }
    }

    [Fact]
    public void With_no_scheduler_the_login_shows_its_network_error_dialog()
    {
        PlayerPrefs.DeleteAll();
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
        Boot<Login_Main_UIView>();
        Func<Text> content = () =>
        {
            SystemDialog_Text_UIView dialog = UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content");
        };
        EngineHost.Run(FrameLimit, () => content() != null && content().text != "");
        Assert.NotNull(content());
        Assert.Equal(GameText_BeforeLoadSettings.login_content_connectError, content().text);
    }

    [Fact]
    public void The_terms_are_agreed_once_then_the_account_choice_opens_and_the_next_run_skips_them()
    {
        SchedulerStandIn scheduler = new SchedulerStandIn();
        CdnStandIn cdn = new CdnStandIn();
        scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);
        cdn.Start(18080);
        try
        {
            PlayerPrefs.DeleteAll();
            LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
            Boot<Login_Contract_Page_UIView>();
            EngineHost.Run(FrameLimit, () => Paced(Singleton<UIViewStackModule>.Ins.GetActiveUITopest_TwoUI_str(1) == "Login_Contract_Page_UIView"));
            Login_Contract_Page_UIView terms = UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>();
            Assert.NotNull(terms);

            // Agreeing needs the check box ticked first.
            Child(terms, "Toggle_CheckBox").GetComponent<Toggle>().OnPointerClick(new PointerEventData(EventSystem.current));
            Click(terms, "Toggle_CheckBox");
            Click(terms, "Toggle_agree");
            EngineHost.Run(FrameLimit, () => Paced(AccountChoiceShown()));
            Assert.True(AccountChoiceShown());
            Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>());

            Boot<Login_Main_UIView>();
            EngineHost.Run(FrameLimit, () => Paced(AccountChoiceShown()));
            Assert.True(AccountChoiceShown());
            Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>());
        }
        finally
        {
            scheduler.Stop();
            cdn.Stop();
        }
    }
}

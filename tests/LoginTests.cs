using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J02, J14, J15, J16: the boot from the "Login" scene's DataModuleManager to the login screen, headless, and every way
// in from the account choice through the sign-in stand-in.
[Collection("engine")]
public class LoginTests
{
    static bool AccountChoiceShown()
    {
        Login_Main_UIView login = UnityEngine.Object.FindObjectOfType<Login_Main_UIView>();
        return login != null && Child(login, "ChooseAccountPage").activeInHierarchy;
    }

    static bool Shown(Component view, string name) { return Child(view, name).activeInHierarchy; }

    static void Enter(Component view, string field, string text) { Child(view, field).GetComponent<InputField>().text = text; }

    // Runs frames until the system dialog shows a text, and gives it.
    static string SystemDialogText()
    {
        Func<Text> content = () =>
        {
            SystemDialog_Text_UIView dialog = UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content");
        };
        EngineHost.Run(FrameLimit, () => Paced(content() != null && content().text != ""));
        return content() == null ? null : content().text;
    }

    // Boots with the servers' stand-ins running (see WithStandIns) and agrees to the terms: the account choice shows.
    static Login_Main_UIView ToTheAccountChoice()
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
        return UnityEngine.Object.FindObjectOfType<Login_Main_UIView>();
    }

    static void FillInTheRegisterPage(Login_Main_UIView login, string mail, string password)
    {
        Enter(login, "InputField_RegistNewTeldatiaAccount", mail);
        Enter(login, "InputField_NewTeldatiaAccount_PW", password);
        Enter(login, "InputField_NewTeldatiaAccount_PW_confirm", password);
        Click(login, "Button_NewTeldatiaAccOK");
    }

    // The e-mail account button, then its register page: the sign-in service makes the account and the login page
    // shows again with the new account filled in.
    static void Register(Login_Main_UIView login, string mail, string password)
    {
        Click(login, "Btn_TeldatiaAccount");
        Click(login, "Regist_Text");
        FillInTheRegisterPage(login, mail, password);
        Assert.Equal(GameText_BeforeLoadSettings.login_message_createTeldatiaAcc_Success, SystemDialogText());
        Click(UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>(), "Btn_confirm");
        EngineHost.Run(FrameLimit, () => UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>() == null);
        Assert.True(Shown(login, "TeldatiaAccountPage"));
    }

    static AccountRecordInfo LoggedIn() { return Singleton<AccountModule>.Ins.GetLastSuccess_AccLogin_AccountInfo(); }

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
        Assert.Equal(GameText_BeforeLoadSettings.login_content_connectError, SystemDialogText());
    }

    [Fact]
    public void The_terms_are_agreed_once_then_the_account_choice_opens_and_the_next_run_skips_them()
    {
        WithStandIns(() =>
        {
            ToTheAccountChoice();
            Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>());

            Boot<Login_Main_UIView>();
            EngineHost.Run(FrameLimit, () => Paced(AccountChoiceShown()));
            Assert.True(AccountChoiceShown());
            Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>());
        });
    }

    [Fact]
    public void A_visitor_gets_a_new_account_from_the_sign_in_service_and_logs_in()
    {
        WithStandIns(() =>
        {
            Login_Main_UIView login = ToTheAccountChoice();
            Click(login, "Btn_Visitor");
            EngineHost.Run(FrameLimit, () => Paced(Shown(login, "TouchToStartPage")));
            Assert.True(Shown(login, "TouchToStartPage"));
            Assert.Equal(eAccountType.Guest, LoggedIn().AccountType);
            Assert.NotEqual("", LoggedIn().TeldatiaWebLogin_token);
            Assert.Equal(LoggedIn().TeldatiaWebLoginAccountName, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.customAccount);
        });
    }

    [Fact]
    public void An_e_mail_account_registers_then_logs_in()
    {
        WithStandIns(() =>
        {
            Login_Main_UIView login = ToTheAccountChoice();
            Register(login, "player@mail.example", "secret");
            Assert.Equal("player@mail.example", Child(login, "InputField_TeldatiaAccount").GetComponent<InputField>().text);
            Enter(login, "InputField_TeldatiaAccount_PW", "secret");
            Click(login, "Button_TeldatiaAccOK");
            EngineHost.Run(FrameLimit, () => Paced(Shown(login, "TouchToStartPage")));
            Assert.Equal(eAccountType.TeldatiaAccount, LoggedIn().AccountType);
            Assert.Equal("player@mail.example", LoggedIn().TeldatiaWebLoginAccountName);
            Assert.Equal("TeldatiaAccount：player@mail.example", Child(login, "LoginType_Text").GetComponent<Text>().text);
        });
    }

    [Fact]
    public void A_wrong_password_shows_the_codes_message_and_logs_nobody_in()
    {
        WithStandIns(() =>
        {
            Login_Main_UIView login = ToTheAccountChoice();
            Register(login, "player@mail.example", "secret");
            Enter(login, "InputField_TeldatiaAccount_PW", "wrong");
            Click(login, "Button_TeldatiaAccOK");
            Assert.Equal(GameText_BeforeLoadSettings.login_message_NO_Acc_or_Pw_error, SystemDialogText());
            Assert.Equal(eAccountType.None, LoggedIn().AccountType);
        });
    }

    [Fact]
    public void An_empty_e_mail_field_shows_the_codes_message()
    {
        WithStandIns(() =>
        {
            Login_Main_UIView login = ToTheAccountChoice();
            Click(login, "Btn_TeldatiaAccount");
            Click(login, "Button_TeldatiaAccOK");
            Assert.Equal(GameText_BeforeLoadSettings.login_message_Email_format_error, SystemDialogText());
            Assert.True(Shown(login, "TeldatiaAccountPage"));
        });
    }

    [Fact]
    public void A_visitor_binds_a_new_e_mail_account_to_its_own_and_logs_in_with_it()
    {
        WithStandIns(() =>
        {
            Login_Main_UIView login = ToTheAccountChoice();
            Click(login, "Btn_Visitor");
            EngineHost.Run(FrameLimit, () => Paced(Shown(login, "TouchToStartPage")));
            string visitorSid = LoggedIn().TeldatiaWebLogin_sid;

            // As a visitor the e-mail button opens the page that makes a new account and binds it.
            Click(login, "Btn_ChangeAccount");
            Click(login, "Btn_TeldatiaAccount");
            FillInTheRegisterPage(login, "player@mail.example", "secret");
            Assert.NotNull(SystemDialogText());
            Click(UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>(), "Btn_ok");
            EngineHost.Run(FrameLimit, () => Paced(LoggedIn().AccountType == eAccountType.TeldatiaAccount));
            Assert.Equal("player@mail.example", LoggedIn().TeldatiaWebLoginAccountName);
            Assert.Equal(visitorSid, LoggedIn().TeldatiaWebLogin_sid);
            Assert.True(Shown(login, "TouchToStartPage"));
        });
    }

    [Fact]
    public void Facebook_opens_no_session_so_the_code_shows_its_failure_dialog()
    {
        WithStandIns(() =>
        {
            Login_Main_UIView login = ToTheAccountChoice();
            Click(login, "Btn_Fb");
            Assert.Equal(GameText_BeforeLoadSettings.login_bindingTitle, SystemDialogText());
            Assert.Equal(eAccountType.None, LoggedIn().AccountType);
        });
    }
}

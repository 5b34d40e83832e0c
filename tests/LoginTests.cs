using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The boot from the "Login" scene's DataModuleManager to the login screen, headless, and every way
// in from the account choice through the sign-in stand-in.
[Collection("engine")]
public class LoginTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test and calls Dispose after each one, so the running game
    /// never leaks into the next test.
    /// </summary>
    public void Dispose() { Player.Stop(); }

    static bool AccountChoiceShown()
    {
        // Before the login view exists this returns false instead of throwing. activeInHierarchy
        // also needs every parent active, so a hidden parent page counts as not shown.
        Login_Main_UIView login = UnityEngine.Object.FindObjectOfType<Login_Main_UIView>();
        return login != null && Child(login, "ChooseAccountPage").activeInHierarchy;
    }

    static bool Shown(Component view, string name) { return Child(view, name).activeInHierarchy; }

    /// <summary>
    /// A property rather than a field, so each use looks the view up again and still finds it after
    /// a later Player.Start replaced it.
    /// </summary>
    static Login_Main_UIView Login { get { return UnityEngine.Object.FindObjectOfType<Login_Main_UIView>(); } }

    // The system dialog's text, or null when none shows.
    static string SystemDialogText()
    {
        SystemDialog_Text_UIView dialog = UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>();
        // Reads the Text component on the dialog's Text_content child; tests compare it against
        // GameText_BeforeLoadSettings strings.
        return dialog == null ? null : Child(dialog, "Text_content").GetComponent<Text>().text;
    }

    // A first start, with the taps the start takes: Traditional Chinese, the terms agreed; the account choice shows.
    static void ToTheAccountChoice()
    {
        // Without this, a stored language or terms agreement would skip the taps below and the
        // next Player.Tap calls would find nothing.
        PlayerPrefs.DeleteAll();
        Player.Start();
        // The order follows the screens: pick the language, confirm it, then tick the terms box
        // and agree.
        foreach (string name in new[] { "Btn_Traditional", "Btn_yes", "Toggle_CheckBox", "Toggle_agree" }) Player.Tap(name);
        Assert.True(AccountChoiceShown());
    }

    static void FillInTheRegisterPage(string mail, string password)
    {
        Player.Type("InputField_RegistNewTeldatiaAccount", mail);
        Player.Type("InputField_NewTeldatiaAccount_PW", password);
        // The same password goes into the confirm field, so the register page's match check
        // passes.
        Player.Type("InputField_NewTeldatiaAccount_PW_confirm", password);
        Player.Tap("Button_NewTeldatiaAccOK");
    }

    // The e-mail account button, then its register page: the sign-in service makes the account and the login page
    // shows again with the new account filled in.
    static void Register(string mail, string password)
    {
        Player.Tap("Btn_TeldatiaAccount");
        Player.Tap("Regist_Text");
        FillInTheRegisterPage(mail, password);
        // The success dialog must be confirmed before the login page with the e-mail account page
        // shows again.
        Assert.Equal(GameText_BeforeLoadSettings.login_message_createTeldatiaAcc_Success, SystemDialogText());
        Player.Tap("Btn_confirm");
        Assert.True(Shown(Login, "TeldatiaAccountPage"));
    }

    /// <summary>
    /// Tests read the account type, name, token and sid from here to see who is logged in; after a
    /// failed login the type is None.
    /// </summary>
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
        // The boot stops at the language choice: the background view exists, but the login view
        // does not yet.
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
        // PlayerPrefs was not cleared before this second Boot, so the English choice stored by the
        // first run is what the language module starts with.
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
        // With no scheduler listening, choosing the language is enough to reach the connect-error
        // dialog.
        Player.Start(scheduler: false);
        Player.Tap("Btn_Traditional");
        Player.Tap("Btn_yes");
        Assert.Equal(GameText_BeforeLoadSettings.login_content_connectError, SystemDialogText());
    }

    [Fact]
    public void The_terms_are_agreed_once_then_the_account_choice_opens_and_the_next_start_skips_them()
    {
        ToTheAccountChoice();
        Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>());

        // No PlayerPrefs reset before this start, so the stored agreement skips the terms and the
        // account choice shows at once.
        Player.Start();
        Assert.True(AccountChoiceShown());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Login_Contract_Page_UIView>());
    }

    [Fact]
    public void A_visitor_gets_a_new_account_from_the_sign_in_service_and_logs_in()
    {
        ToTheAccountChoice();
        Player.Tap("Btn_Visitor");
        Assert.True(Shown(Login, "TouchToStartPage"));
        Assert.Equal(eAccountType.Guest, LoggedIn().AccountType);
        // A non-empty token shows that the sign-in service answered. The next line checks that the
        // login packet carried the same account name.
        Assert.NotEqual("", LoggedIn().TeldatiaWebLogin_token);
        Assert.Equal(LoggedIn().TeldatiaWebLoginAccountName, Singleton<AccountModule>.Ins.LastSend_AccountClientInfoLoginPacket_ClientForm.customAccount);
    }

    [Fact]
    public void An_e_mail_account_registers_then_logs_in()
    {
        ToTheAccountChoice();
        Register("player@mail.example", "secret");
        Assert.Contains("InputField_TeldatiaAccount: player@mail.example", Player.Screen());
        Player.Type("InputField_TeldatiaAccount_PW", "secret");
        Player.Tap("Button_TeldatiaAccOK");
        Assert.True(Shown(Login, "TouchToStartPage"));
        Assert.Equal(eAccountType.TeldatiaAccount, LoggedIn().AccountType);
        Assert.Equal("player@mail.example", LoggedIn().TeldatiaWebLoginAccountName);
        Assert.Contains("LoginType_Text: TeldatiaAccount：player@mail.example", Player.Screen());
    }

    [Fact]
    public void An_e_mail_login_keeps_no_password_on_the_device_the_next_start_logs_in_and_a_switch_back_asks_for_it()
    {
        ToTheAccountChoice();
        Register("player@mail.example", "secret");
        Player.Type("InputField_TeldatiaAccount_PW", "secret");
        Player.Tap("Button_TeldatiaAccOK");
        // Only this one key is checked after a successful login.
        Assert.False(PlayerPrefs.HasKey("m_CBExchangeCodeString_PW_playerPrefKey"));

        Player.Start();
        Assert.True(Shown(Login, "TouchToStartPage"));
        Assert.Contains("LoginType_Text: TeldatiaAccount：player@mail.example", Player.Screen());

        Player.Tap("Btn_ChangeAccount");
        Player.Tap("Btn_TeldatiaAccount");
        Assert.True(Shown(Login, "TeldatiaAccountPage"));
        // After switching back, the password field shows empty, so the player must type it again.
        Assert.Equal("", Child(Login, "InputField_TeldatiaAccount_PW").GetComponent<Text>().text);
        Player.Type("InputField_TeldatiaAccount", "player@mail.example");
        Player.Type("InputField_TeldatiaAccount_PW", "secret");
        Player.Tap("Button_TeldatiaAccOK");
        Assert.True(Shown(Login, "TouchToStartPage"));
        Assert.Equal("player@mail.example", LoggedIn().TeldatiaWebLoginAccountName);
    }

    [Fact]
    public void A_wrong_password_shows_the_codes_message_and_logs_nobody_in()
    {
        ToTheAccountChoice();
        Register("player@mail.example", "secret");
        Player.Type("InputField_TeldatiaAccount_PW", "wrong");
        Player.Tap("Button_TeldatiaAccOK");
        Assert.Equal(GameText_BeforeLoadSettings.login_message_NO_Acc_or_Pw_error, SystemDialogText());
        // The wrong password leaves no successful login behind: the last account type is None.
        Assert.Equal(eAccountType.None, LoggedIn().AccountType);
    }

    [Fact]
    public void An_empty_e_mail_field_shows_the_codes_message()
    {
        ToTheAccountChoice();
        Player.Tap("Btn_TeldatiaAccount");
        Player.Tap("Button_TeldatiaAccOK");
        Assert.Equal(GameText_BeforeLoadSettings.login_message_Email_format_error, SystemDialogText());
        Assert.True(Shown(Login, "TeldatiaAccountPage"));
    }

    [Fact]
    public void A_visitor_binds_a_new_e_mail_account_to_its_own_and_logs_in_with_it()
    {
        ToTheAccountChoice();
        Player.Tap("Btn_Visitor");
        // The sid is kept so the binding step below can be shown to reuse the visitor's account.
        string visitorSid = LoggedIn().TeldatiaWebLogin_sid;

        // As a visitor the e-mail button opens the page that makes a new account and binds it.
        Player.Tap("Btn_ChangeAccount");
        Player.Tap("Btn_TeldatiaAccount");
        FillInTheRegisterPage("player@mail.example", "secret");
        Assert.NotNull(SystemDialogText());
        Player.Tap("Btn_ok");
        Assert.Equal(eAccountType.TeldatiaAccount, LoggedIn().AccountType);
        Assert.Equal("player@mail.example", LoggedIn().TeldatiaWebLoginAccountName);
        // The same sid as the visitor shows the e-mail account was bound to the visitor's account
        // rather than made as a separate login.
        Assert.Equal(visitorSid, LoggedIn().TeldatiaWebLogin_sid);
        Assert.True(Shown(Login, "TouchToStartPage"));
    }

    [Fact]
    public void Facebook_opens_no_session_so_the_code_shows_its_failure_dialog()
    {
        ToTheAccountChoice();
        Player.Tap("Btn_Fb");
        // The dialog text is compared with login_bindingTitle, and no account is logged in
        // afterwards.
        Assert.Equal(GameText_BeforeLoadSettings.login_bindingTitle, SystemDialogText());
        Assert.Equal(eAccountType.None, LoggedIn().AccountType);
    }
}

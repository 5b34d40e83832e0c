global using static Scene;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// What the test classes share to drive the headless scene: the frame limit, the boots, real-time pacing, finding and clicking
// a view's children, the global text dialog's text, the servers' stand-ins and waiting for a request's answer.
static class Scene
{
    // Frames run far faster than real time; the limit is generous so that local network answers can arrive.
    public const int FrameLimit = 200000;

    // Boots the "Login" scene's DataModuleManager with GAME_HOST set as given and runs until a T is made
    // (paced: the frames also wait for real time).
    public static T Boot<T>(string gameHost = "http://127.0.0.1:18080", bool paced = true) where T : Component
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("GAME_HOST", gameHost);
        LoginScene.Build();
        if (paced) EngineHost.Run(FrameLimit, () => Paced(UnityEngine.Object.FindObjectOfType<T>() != null));
        else EngineHost.Run(FrameLimit, () => UnityEngine.Object.FindObjectOfType<T>() != null);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // A first run (no PlayerPrefs) booted to the language choice with its loading screen down: the game idle, as the
    // start waits for it.
    public static Login_Main_LanguageChoose_UIView BootToTheLanguageChoice()
    {
        PlayerPrefs.DeleteAll();
        Boot<Login_Main_LanguageChoose_UIView>("127.0.0.1", paced: false);
        Player.RunUntilIdle();
        Login_Main_LanguageChoose_UIView choice = UnityEngine.Object.FindObjectOfType<Login_Main_LanguageChoose_UIView>();
        Assert.NotNull(choice);
        Assert.False(Singleton<LoadingViewModule>.Ins.isGameLogicLoading);
        return choice;
    }

    // Frames wait a little for real time, so that the code's network time-outs (game time) don't run out before a
    // local answer arrives.
    public static bool Paced(bool done)
    {
        if (!done) System.Threading.Thread.Sleep(1);
        return done;
    }

    public static GameObject Child(Component view, string name)
    {
        return view.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    public static void Click(Component view, string button)
    {
        Child(view, button).GetComponent<BtnClickEvent>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    // The text of the global text dialog (GlobalUIModule.OneBtnOK_Message_TextDialog), or null when none shows.
    public static string DialogText()
    {
        Global_TextDialog_UIView dialog = UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>();
        return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content").text;
    }

    // Runs with the stand-ins of the servers the login asks: the scheduler, the CDN and the sign-in service.
    public static void WithStandIns(Action run)
    {
        SchedulerStandIn scheduler = new SchedulerStandIn();
        CdnStandIn cdn = new CdnStandIn();
        WebLoginStandIn webLogin = new WebLoginStandIn();
        scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);
        cdn.Start(18080);
        webLogin.Start(18080);
        try { run(); }
        finally
        {
            scheduler.Stop();
            cdn.Stop();
            webLogin.Stop();
        }
    }

    // A player's way from a first start of the game to the naming window, with the taps the start takes (Player):
    // Traditional Chinese, the terms agreed, the visitor account, the server list, enter game, and the fake server's new
    // player skipping the first battle. A test class that uses it stops the stand-ins when done (Player.Stop).
    public static void ToTheNamingWindow()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        foreach (string name in new[] { "Btn_Traditional", "Btn_yes", "Toggle_CheckBox", "Toggle_agree", "Btn_Visitor", "AlphaCoverBG", "Btn_EnterGame", "Btn_cancel" })
            Player.Tap(name);
    }

    // ... then names the player: the finished home screen, where a test taps on.
    public static Home_UIView Home(string name = "小明")
    {
        ToTheNamingWindow();
        return Named(name);
    }

    // The naming of a player who has taken the home's lesson (890000001, which the naming starts; TutorialTests follow
    // it): the lesson is recorded done first, on the game and on the fake server, as the game does at a lesson's end.
    public static Home_UIView Named(string name)
    {
        Singleton<TeachingModule>.Ins.AllRepeatableEqualOne_SendComplete(890000001);
        Player.Type("Bg_blackcontent", name);
        Player.Tap("Btn_confirm");
        return UnityEngine.Object.FindObjectOfType<Home_UIView>();
    }

    // The check-in and banner pop-ups that the home queues, closed in turn (each with its reward frame) as a player
    // closes them.
    public static void ClosePopUps()
    {
        for (Player.Wait(90); UnityEngine.Object.FindObjectOfType<LoginReWardActivity_Main_UIView>() != null || UnityEngine.Object.FindObjectOfType<LoginReWardNewPlayer_Main_UIview>() != null
            || UnityEngine.Object.FindObjectOfType<LoginReWardLoop_Main_UIview>() != null || UnityEngine.Object.FindObjectOfType<Global_MainUI_InGame_Banner>() != null
            || UnityEngine.Object.FindObjectOfType<Global_MainUI_FirstIAP_Banner>() != null || UnityEngine.Object.FindObjectOfType<Global_MainUI_GrownUp_Banner>() != null
            || UnityEngine.Object.FindObjectOfType<Global_MainUI_HomeGiftPackage>() != null; Player.Wait(90))
        {
            if (UnityEngine.Object.FindObjectOfType<Global_CongratulationGet_UIView>() != null) Player.Tap("black");
            Player.Tap("Close_Btn");
        }
    }

    // The text of the last short hint (HintViewModule), which hides itself after a while.
    public static string LastHint()
    {
        return GameObject.Find("V_UIView/UI_None_Stack").GetComponentsInChildren<Global_MainUI_Simple_Hint_New>(true)
            .Single().GetComponentsInChildren<Text>(true).Single().text;
    }

    // Sends a request and runs frames until its answer arrives.
    public static void Await(Action<Action> send)
    {
        bool done = false;
        send(() => done = true);
        EngineHost.Run(FrameLimit, () => done);
        Assert.True(done);
    }
}

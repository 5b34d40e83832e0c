using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// From the start: the build's first scene, the splash, loads "Login" by its own code; the
// Login scene boots to the language choice; the player's taps choose a language, agree to the terms and reach the
// account choice (through Player, as the start takes them).
[Collection("engine")]
public class SplashTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    [Fact]
    public void The_splash_shows_its_logo_for_its_time_then_loads_Login_which_boots_to_the_language_choice()
    {
        PlayerPrefs.DeleteAll();
        EngineHost.Reset();
        SceneManager.LoadScene("Splash");
        EngineHost.Run(50);
        Assert.True(GameObject.Find("Splash/Logo").activeInHierarchy);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);

        Player.RunUntilIdle();
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("Splash"));
        Assert.NotNull(GameObject.Find("V_UIView/UI_Stack"));
        Assert.Contains("Login_Main_LanguageChoose_UIView (Login_Main_LanguageChoose(Clone))\n  buttons: Btn_English, Btn_Traditional, Btn_yes", Player.Screen());
    }

    [Fact]
    public void Taps_choose_English_agree_to_the_terms_and_reach_the_account_choice_where_back_changes_nothing()
    {
        PlayerPrefs.DeleteAll();
        Player.Start();
        Player.Tap("Btn_English");
        Player.Tap("Btn_yes");
        // The chosen language's native file translates the texts shown before the settings load.
        Assert.Equal("System Info", GameText_BeforeLoadSettings.login_Title);
        Assert.Equal("Disconnected. Press OK to log in again.", GameText_BeforeLoadSettings.connectError);
        Assert.Contains("Login_Contract_Page_UIView", Player.Screen());
        Assert.Contains("contract_title: Terms of Service", Player.Screen());

        Assert.Equal("", Player.Do("tap Toggle_CheckBox"));
        Player.Do("tap Toggle_agree");
        string choice = Player.Screen();
        Assert.DoesNotContain("Login_Contract_Page_UIView", choice);
        Assert.Contains("Login_Main_UIView (Login_Main(Clone))", choice);
        Assert.Contains("  Text: Guest\\nLogin\n", choice);
        // The Asia edition's bind button (its SDK is not in this one) stays hidden.
        Assert.Contains("buttons: Btn_Visitor, Btn_Fb, Btn_TeldatiaAccount\n", choice);

        // The login's Escape handling does nothing.
        Player.Do("back");
        Assert.Equal(choice, Player.Screen());
        Assert.Equal("no active Toggle_agree in the open views\n", Player.Do("tap Toggle_agree"));
    }
}

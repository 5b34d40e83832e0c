using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The account info screen from the global bar's player icon: the player's data, the settings stored and read back,
// copying the invite code, the rename box's checks, the representative role and the gift code, through the taps the
// start takes.
[Collection("engine")]
public class AccountInfoTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static string OpenAccountInfo()
    {
        Scene.Home();
        Player.Tap("BigHead");
        return Player.Screen();
    }

    [Fact]
    public void The_player_icon_shows_the_players_data_and_a_setting_turned_off_is_stored_and_read_back()
    {
        string screen = OpenAccountInfo();
        Assert.Contains("AccountInfo_UIView (AccountInfo_Main(Clone))", screen);
        // From the fake server's account data.
        Assert.Contains("Text_InviteNumber: EW92X6C", screen);
        Assert.Contains("LV_Update_Text: Lv.1", screen);

        Player.Tap("Btn_Copy_Invite");
        Assert.Equal("EW92X6C", GUIUtility.systemCopyBuffer);

        // The diamond record: the fake server's paid and free diamonds.
        Player.Tap("Btn_DiamondInfo");
        Assert.Contains("Global_DiamondInfo_UIView (AccountInfo_DiamondCkeck(Clone))\n  Text: 付費鑽石 100，免費鑽石 500", Player.Screen());
        Player.Tap("Btn_Close");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_DiamondInfo_UIView>());

        // The settings tab (the code reads Btn_world as that tab): music off, low quality.
        Player.Tap("Btn_world");
        Player.Tap("Btn_GameMusic");
        Player.Tap("Btn_QualityLow");
        Assert.False(Singleton<SoundModule>.Ins.BGM_State);
        Assert.Contains("AccountInfo_Btn (Btn_GameMusic)\n  OffText: 關", Player.Screen());
        Assert.Equal(new[] { false }, PlayerPrefsX.GetBoolArray(RPS_Const.PlayerBGM_Settings_Key, true));
        Assert.Equal(2, PlayerPrefs.GetInt("ScreenQuality_PlayerPrefsKeyss", 0));

        // The next start reads the music setting back before the login.
        Player.Start();
        Assert.False(Singleton<SoundModule>.Ins.BGM_State);
    }

    // The settings tab's switch of the player's own social icon: each flip is sent, and the answer sets the player's icon.
    [Fact]
    public void The_social_icon_switch_is_sent_and_its_answer_sets_the_players_icon()
    {
        OpenAccountInfo();
        Player.Tap("Btn_world");
        Player.Tap("Btn_SocialPic");
        Assert.False(Singleton<PlayerModule>.Ins.iconClass.isShowMySocialIcon);
        Player.Tap("Btn_SocialPic");
        Assert.True(Singleton<PlayerModule>.Ins.iconClass.isShowMySocialIcon);
        Assert.True(PlayerIcon.isShowSocialPic);
    }

    [Fact]
    public void A_rename_checks_an_empty_and_a_banned_name_a_representative_is_set_and_a_gift_code_is_taken_once()
    {
        OpenAccountInfo();
        Player.Tap("Btn_ChangeName");
        Player.Type("Bg_blackcontent", "");
        Player.Tap("Btn_confirm");
        Assert.Equal("名稱不能是空白", DialogText());
        Player.Tap("Btn_confirm");

        // SysBanWordData holds the word.
        Player.Type("Bg_blackcontent", "大笨蛋");
        Player.Tap("Btn_confirm");
        Assert.Equal("名稱含有不當文字，請重新輸入", DialogText());
        Player.Tap("Btn_confirm");

        Player.Tap("Btn_ChangeName");
        Player.Type("Bg_blackcontent", "Hero");
        Player.Tap("Btn_confirm");
        Assert.Equal("Hero", Singleton<PlayerModule>.Ins.Name);
        Assert.Contains("Text_PlayerName: Hero", Player.Screen());

        // A gift code the fake server holds shows its reward once, then the reason it is refused.
        int coins = Singleton<PlayerModule>.Ins.coins.amount;
        Player.Tap("Btn_world");
        Player.Tap("Btn_Exchange");
        Player.Type("Bg_blackcontent", "WELCOME100");
        Player.Tap("Btn_confirm");
        string screen = Player.Screen();
        Assert.Contains("Global_CongratulationGet_UIView (Global_CongratulationGet_Frame(Clone))", screen);
        Assert.Contains("chip_Text_NormalNum: x5000", screen);
        Assert.Equal(coins + 5000, Singleton<PlayerModule>.Ins.coins.amount);

        Player.Tap("black");
        Player.Tap("Btn_Exchange");
        Player.Type("Bg_blackcontent", "WELCOME100");
        Player.Tap("Btn_confirm");
        Assert.Equal("這個序號已經兌換過了。", DialogText());
        Assert.Equal(coins + 5000, Singleton<PlayerModule>.Ins.coins.amount);
        Player.Tap("Btn_confirm");

        // The representative role (the info tab): a role of the picker replaces the login's first role.
        Player.Tap("Btn_system");
        Player.Tap("Btn_Changehero");
        Assert.Contains("Global_MainUI_SelectRole (Global_MainUI_SelectBadge(Clone))\n  Tilte_Text: 選擇代表角色", Player.Screen());
        Player.Tap("Club_CharacterInfo_copy");
        Assert.NotEqual(1222321, Singleton<PlayerModule>.Ins.iconClass.leaderRole.roleSid);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_MainUI_SelectRole>());
    }
}

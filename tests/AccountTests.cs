using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Account info and settings: a gift code and the synced player settings through the project's fake server
// VirtualPacket.
[Collection("engine")]
public class AccountTests
{
    // The base text rows plus the reason the fake server gives for a gift code (-6).
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.title_system|系統┤\negametext.dialogsentence.message_fail_not_receive|尚未領取┤\n",
    };

    static void LoadOnFakeServer()
    {
        SettingsTables.LoadOnFakeServer(s_Tables, startModules: true);
        // As the game login (LoginRes.myIconInfo) leaves it.
        Singleton<PlayerModule>.Ins.iconClass = new IconClass { accNickName = "Tester", leaderRole = new RoleClass() };
    }

    [Fact]
    public void A_gift_code_the_server_refuses_shows_its_reason_and_grants_nothing()
    {
        LoadOnFakeServer();
        // The gift-code button of AccountInfo_UIView.
        bool granted = false;
        Singleton<AccountNetworkModule>.Ins.GiftCode("CODE-1", got => granted = true);
        Func<Text> content = () =>
        {
            Global_TextDialog_UIView dialog = UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<Text>(true).First(t => t.name == "Text_content");
        };
        EngineHost.Run(FrameLimit, () => content() != null && content().text != "");
        Assert.NotNull(content());
        Assert.Equal("尚未領取", content().text);
        Assert.False(granted);
    }

    [Fact]
    public void A_player_setting_is_stored_once_the_server_takes_it_and_a_fresh_sync_keeps_only_what_the_server_holds()
    {
        LoadOnFakeServer();
        PlayerModule player = Singleton<PlayerModule>.Ins;
        bool synced = false;
        player.RequestPlayerSettings(() => synced = true);
        EngineHost.Run(FrameLimit, () => synced);
        Assert.True(synced);
        Assert.False(player.IsHasBeenJoinIG());

        // Joining Instagram from the account view.
        bool stored = false;
        player.RequirePlayerSettings(PlayerModule.ePlayerSetting.Ig, () => stored = true);
        EngineHost.Run(FrameLimit, () => stored);
        Assert.True(player.IsHasBeenJoinIG());
        Assert.False(player.IsHasBeenLineAt());

        // The fake server holds no settings string, so a fresh sync clears the local copy.
        synced = false;
        player.RequestPlayerSettings(() => synced = true);
        EngineHost.Run(FrameLimit, () => synced);
        Assert.False(player.IsHasBeenJoinIG());
    }
}

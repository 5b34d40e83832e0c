using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Sound, server time and energy regeneration; session state (restart, system open).
[Collection("engine")]
public class SessionTests
{
    /// <summary>
    /// Throws if no AudioSource carries the clip, which fails the test. The module keeps one source
    /// per track it has played.
    /// </summary>
    static AudioSource SourceOf(SoundModule sound, string clip)
    {
        return sound.GetComponents<AudioSource>().First(s => s.clip != null && s.clip.name == clip);
    }

    // As the game server does: any packet may carry the server's clock.
    static void ReceiveServerTime(DateTime serverTime, int errorCode = 0)
    {
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = 99022,
            ServerTimeRes = new ServerTimeRes { serverTime = Utility.DateTimeToServerLong(serverTime), errorCode = errorCode }
        });
        // The packet is handled over later frames, so the engine runs before the clock is read.
        EngineHost.Run(60);
    }

    static void AssertClose(DateTime expected, DateTime actual)
    {
        // Five seconds either way allows for the time that passes between taking DateTime.Now and
        // reading the clock.
        Assert.InRange((actual - expected).TotalSeconds, -5, 5);
    }

    [Fact]
    public void The_login_plays_its_music_through_the_mixers_BGM_group_muted_when_the_player_switched_music_off()
    {
        PlayerPrefs.DeleteAll();
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
        // Music is switched off before the boot, so the setting is in place when the login starts
        // its music.
        PlayerPrefsX.SetBoolArray(RPS_Const.PlayerBGM_Settings_Key, new[] { false });
        Boot<Login_Main_UIView>("127.0.0.1", paced: false);
        SoundModule sound = Singleton<SoundModule>.Ins;
        EngineHost.Run(FrameLimit, () => sound.Now_BGM == "Login");

        AudioSource bgm = SourceOf(sound, "Login");
        Assert.Equal("BGM", bgm.outputAudioMixerGroup.name);
        Assert.Equal("SEAudioMixer", bgm.outputAudioMixerGroup.audioMixer.name);
        // With music off, the source still plays but its component is disabled. Both are checked.
        Assert.True(bgm.isPlaying);
        Assert.False(bgm.enabled);
        Assert.False(sound.BGM_State);
        Assert.True(sound.SE_State);
    }

    [Fact]
    public void A_new_track_fades_the_old_one_out_and_going_back_reuses_the_old_tracks_source()
    {
        PlayerPrefs.DeleteAll();
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
        Boot<Login_Main_UIView>("127.0.0.1", paced: false);
        SoundModule sound = Singleton<SoundModule>.Ins;
        EngineHost.Run(FrameLimit, () => sound.Now_BGM == "Login");
        AudioSource login = SourceOf(sound, "Login");
        Assert.True(sound.BGM_State);

        sound.PlayBGM("01_ClickInto");
        EngineHost.Run(FrameLimit, () => sound.Now_BGM == "01_ClickInto");
        // The 30 frames give the crossfade time to finish before the sources are compared.
        EngineHost.Run(30);
        AudioSource click = SourceOf(sound, "01_ClickInto");
        Assert.False(login.isPlaying);
        Assert.True(click.isPlaying);
        Assert.Equal(1f, click.volume);

        // Going back to "Login" must reuse its existing source, so the count must not grow.
        int sources = sound.GetComponents<AudioSource>().Length;
        sound.PlayBGM("Login");
        // Now_BGM changes at once on PlayBGM, before any fade runs.
        Assert.Equal("Login", sound.Now_BGM);
        EngineHost.Run(30);
        Assert.Equal(sources, sound.GetComponents<AudioSource>().Length);
        Assert.True(login.isPlaying);
        Assert.False(click.isPlaying);
    }

    [Fact]
    public void The_clock_follows_the_server_time_in_packets_and_ignores_one_sent_with_an_error()
    {
        PlayerPrefs.DeleteAll();
        Boot<Login_Main_LanguageChoose_UIView>("127.0.0.1", paced: false);
        TimeModule time = Singleton<TimeModule>.Ins;
        // Before any packet arrives, the clock follows the local time.
        AssertClose(DateTime.Now, time.ServerTime);

        ReceiveServerTime(DateTime.Now.AddHours(1));
        AssertClose(DateTime.Now.AddHours(1), time.ServerTime);

        ReceiveServerTime(DateTime.Now.AddDays(-1), errorCode: 1);
        AssertClose(DateTime.Now.AddHours(1), time.ServerTime);

        // A later sample replaces the clock even when it jumps (the jump is only logged).
        ReceiveServerTime(DateTime.Now.AddHours(-2));
        AssertClose(DateTime.Now.AddHours(-2), time.ServerTime);
    }

    [Fact]
    public void Once_energy_use_starts_the_regeneration_clock_one_point_returns_after_the_settings_gap()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());
        PlayerModule player = Singleton<PlayerModule>.Ins;
        AutoRecoverModule recover = Singleton<AutoRecoverModule>.Ins;
        // Level 1 holds 30 energy (PlayerLevelData).
        Singleton<ItemModule>.Ins.SetItemAmmount(-1, (int)eItem.ENERGY, 29);
        // Nothing has started the countdown yet, although energy is below full.
        Assert.False(recover.IsExistEnergyRecoverTime());

        // What ItemModule calls when energy drops from full (it also tells the home screen, which is not shipped).
        recover.TriggerRecover();
        // OtherSettingsData row 21: 360 seconds.
        Assert.InRange(recover.EnergyRecoverCountDown.TotalSeconds, 355, 360);
        EngineHost.Run(30);
        // The countdown runs on server time, so frames alone give nothing back.
        Assert.Equal(29, player.energy.amount);

        // Moving the server clock 365 seconds on passes the 360-second gap. Energy is then full,
        // so no countdown remains.
        ReceiveServerTime(DateTime.Now.AddSeconds(365));
        Assert.Equal(30, player.energy.amount);
        Assert.False(recover.IsExistEnergyRecoverTime());
    }

    [Fact]
    public void A_restart_destroys_the_kept_roots_but_the_background_camera_and_loads_the_login_scene_afresh()
    {
        PlayerPrefs.DeleteAll();
        Boot<Login_Main_LanguageChoose_UIView>("127.0.0.1", paced: false);
        // Additive scene roots as SceneModule keeps them.
        GameObject stage = new GameObject("Stage_01");
        stage.AddComponent<DontDestroyRoot>();
        GameObject background = new GameObject("Camera3D_Bg");
        background.AddComponent<Camera3D_BgScript>();
        background.AddComponent<DontDestroyRoot>();
        GameObject manager = Singleton<DataModuleManager>.Ins.gameObject;

        Singleton<GameProgressModule>.Ins.ReStartGame();
        // Object.Destroy takes effect at the end of a frame, so frames must run before the checks.
        EngineHost.Run(3);

        // Unity's == reports a destroyed object as null.
        Assert.True(stage == null);
        Assert.False(background == null);
        // The background camera is renamed rather than destroyed.
        Assert.Equal("Camera3D_DelayDestroy", background.name);
        Assert.True(manager == null);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void A_system_is_open_at_start_only_without_a_level_limit_and_the_server_opens_the_others()
    {
        // Columns are split by '|', and each row ends in '┤' and a newline. RoleMain needs level 0
        // and Backpack needs level 5.
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: new Dictionary<string, string>
        {
            ["SystemIDData"] = "systemID|systemName|uiName|openSystemLimit|systemUnlockPlayerLv|systemIcon|launchBarNumber|barSectionNumber|sequenceNumber|banner┤\n"
                + "1|角色|RoleMain|NULL|0|NULL|0|0|0|-1┤\n2|背包|Backpack|NULL|5|NULL|0|0|0|-1┤\n",
        }));
        SystemOpenModule open = Singleton<SystemOpenModule>.Ins;

        Assert.True(open.IsSystemOpen(eSystemIDData.RoleMain));
        // Backpack needs level 5: closed, and asking with a hint still answers.
        Assert.False(open.IsSystemOpen(eSystemIDData.Backpack, true));
        // Not in the table: Vip always counts as open, anything else as closed.
        Assert.True(open.IsSystemOpen(eSystemIDData.Vip));
        Assert.False(open.IsSystemOpen(eSystemIDData.Store));

        // Ids from the server open their systems; an id not in the table is skipped.
        open.AddOpenSystem(new List<int> { (int)eSystemIDData.Store, (int)eSystemIDData.Backpack });
        Assert.True(open.IsSystemOpen(eSystemIDData.Backpack));
        Assert.False(open.IsSystemOpen(eSystemIDData.Store));
    }

    [Fact]
    public void A_random_nickname_joins_a_first_and_a_second_word_from_the_rows_of_the_players_language()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());
        NickNameModule names = Singleton<NickNameModule>.Ins;
        // Several draws cover the random choice of words without depending on a seed.
        for (int i = 0; i < 20; i++)
            Assert.Contains(names.GetNickName(), new[] { "王小明", "王大華", "李小明", "李大華" });

        // The next draws use the English rows without loading the tables again.
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.enus;
        for (int i = 0; i < 20; i++)
            Assert.Contains(names.GetNickName(), new[] { "BraveFox", "SwiftFox" });
    }
}

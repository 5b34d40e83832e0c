using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The table-driven story. StoryPlayModule plays a story id found in the StoryData table: it makes the skip
// button and the "Story_PerfromUI" view (its sub managers joined through the view file's references), which steps
// through the rows - background, actors entering and leaving, text typed out, a tap on to the next row - and at the
// end fades out and calls back. Backgrounds and actors are the shipped blank placeholders.
[Collection("engine")]
public class StoryTextTests
{
    const string Header = "id|bg|sceneEffect|left|right|speaker|specailName|admissions|admissionDirection|exits|exitDirection|textBg|text|expression|mood|dynamic|extraEffect|extraEffectType|otherExpression|music|sceneSound|charSound┤\n";

    // A row of story id: the blank background with no effect, the actor (or -1) on the left speaking in the dialog
    // frame, the actors leaving after it (or -1); no name override, sound or extra effect.
    static string Row(string id, int actor, string text, string exits = "-1")
    {
        return id + "|StoryBg_Blank|0|" + actor + "|-1|" + actor + "|-1|-1|0|" + exits + "|0|1|" + text + "|0|0|0|-1|0|0|-1|-1|-1┤\n";
    }

    // Role 9001 "Aria" drawn by the blank actor (columns by position: roleID, name, ..., cg_assetId at 57).
    static readonly string Roles = "roleID|name┤\n9001|Aria|" + string.Concat(Enumerable.Repeat("0|", 55)) + "StoryActor_Blank┤\n";

    static void Boot(string stories)
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: new Dictionary<string, string>
        {
            ["StoryData"] = Header + stories,
            ["RoleInfoData"] = Roles,
        }));
        EngineHost.Run(2);
        // As the game login (LoginRes.myIconInfo) leaves it: stories play for a logged-in player.
        Singleton<PlayerModule>.Ins.iconClass = new IconClass { accNickName = "Tester", leaderRole = new RoleClass() };
    }

    static Story_PerformUI View() { return UnityEngine.Object.FindObjectOfType<Story_PerformUI>(); }

    static Transform Part(string path) { return View().transform.Find(path); }

    static string Said() { return Part("StoryTextManager/Group_TxtFrame/Dialog/Txt").GetComponent<Text>().text; }

    static bool WaitsForTap() { return View() != null && Part("Group_Tip_NextStep").gameObject.activeSelf; }

    static void Tap()
    {
        Part("Scene_Bg").GetComponent<BtnClickEvent>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    static GameObject Actor(string side)
    {
        Transform root = Part("StoryActorManager/" + side);
        return root.childCount == 0 ? null : root.GetChild(0).gameObject;
    }

    [Fact]
    public void A_story_shows_its_background_brings_its_actor_in_types_its_line_waits_for_a_tap_then_ends_with_its_callback()
    {
        EngineHost.Reset();
        Boot(Row("s1", 9001, "Hello ${playername}"));
        bool ended = false;
        Singleton<StoryPlayModule>.Ins.PlayStoryIndependently("s1", () => ended = true);

        EngineHost.Run(300, WaitsForTap);
        Assert.True(WaitsForTap());
        Assert.True(Part("Scene_Bg/Scene01").GetChild(0).gameObject.activeSelf);
        Assert.NotNull(Part("Scene_Bg/Scene01").GetChild(0).GetComponent<Image>());
        Assert.True(Actor("Left").activeSelf);
        Assert.NotNull(Actor("Left").GetComponent<StoryActor>());
        Assert.Equal("Hello Tester", Said());
        Assert.Equal("Aria", Part("StoryTextManager/Group_TxtFrame/Dialog/NamePlate/Name").GetComponent<Text>().text);
        Assert.True(Singleton<StoryPlayModule>.Ins.IsStoryPlaying());

        EngineHost.Run(30);
        Assert.False(ended);
        Tap();
        EngineHost.Run(300, () => ended);
        Assert.True(ended);
        EngineHost.Step();
        Assert.Null(View());
        Assert.False(Singleton<StoryPlayModule>.Ins.IsStoryPlaying());
    }

    [Fact]
    public void The_skip_button_ends_the_story_at_once_without_its_later_rows()
    {
        EngineHost.Reset();
        Boot(Row("s1", 9001, "One") + Row("s1", 9001, "Two"));
        string last = null;
        Singleton<StoryPlayModule>.Ins.PlayStoryIndependently("s1", () => last = Said());

        EngineHost.Run(300, WaitsForTap);
        // The skip button takes taps once its countdown, started when it shows, has run.
        EngineHost.Run(300, () => Part("Root_Skip").GetChild(0).GetComponent<Button>().interactable);
        Part("Root_Skip").GetChild(0).GetComponent<BtnClickEvent>().OnPointerClick(new PointerEventData(EventSystem.current));
        EngineHost.Run(300, () => last != null);
        Assert.Equal("One", last);
        Assert.False(Singleton<StoryPlayModule>.Ins.IsStoryPlaying());
    }

    [Fact]
    public void An_actor_listed_to_leave_goes_out_after_the_tap_before_the_next_row_plays()
    {
        EngineHost.Reset();
        Boot(Row("s2", 9001, "Bye", exits: "9001") + Row("s2", -1, "Alone"));
        Singleton<StoryPlayModule>.Ins.PlayStoryIndependently("s2", () => { });

        EngineHost.Run(300, WaitsForTap);
        GameObject actor = Actor("Left");
        Assert.True(actor.activeSelf);
        Tap();
        // Still on stage while it leaves; a row without actors would hide it at once.
        Assert.True(actor.activeSelf);
        Assert.Equal("Bye", Said());
        EngineHost.Run(300, WaitsForTap);
        Assert.False(actor.activeSelf);
        Assert.Equal("Alone", Said());
        Assert.False(Part("StoryTextManager/Group_TxtFrame/Dialog/NamePlate").gameObject.activeSelf);
    }

    [Fact]
    public void The_three_dialog_frames_count_as_dialog_text_frames_and_no_frame_or_the_shake_does_not()
    {
        Assert.Equal(new[] { false, true, true, true, false }, new[] { 0, 1, 2, 3, 10 }.Select(StoryEnum.IsDialogTextFrame));
    }

    // The second stage names a story before its fight and one after it: the story view steps through the
    // rows by taps and the fight starts; after the result the story after it plays and ends back at the home screen.
    [Fact]
    public void A_stages_stories_play_before_its_fight_and_after_its_result_each_stepped_through_by_taps()
    {
        ShopHome.Home();
        StageFight.Request(102000003);
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Assert.Equal("[b]Quiet.[-] Too quiet.", Said());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Battle_PVEUIView>());
        Player.Tap("Scene_Bg");
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Assert.Equal("Ivo", Part("StoryTextManager/Group_TxtFrame/Dialog/NamePlate/Name").GetComponent<Text>().text);
        Player.Tap("Scene_Bg");

        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<BattleResult_UIView>() != null);
        Player.RunUntilIdle();
        Player.Tap("Btn_Leave");
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Assert.Equal("The road is clear again.", Said());
        Player.Tap("Scene_Bg");
        Player.RunUntilIdle();
        Assert.Null(View());
        ClosePopUps();
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Home_UIView>());
    }

    // A story seen once is not played again until the account's settings turn the replay on (Btn_Story): the
    // second stage fought again goes straight to its fight; with the replay on, its story plays once more.
    [Fact]
    public void A_stages_story_seen_once_plays_again_only_after_the_account_settings_turn_the_replay_on()
    {
        ShopHome.Home();
        StoryPlayModule.IsReplayStory = false;
        StageFight.Request(102000003);
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Player.Tap("Scene_Bg");
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Player.Tap("Scene_Bg");
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<BattleResult_UIView>() != null);
        Player.RunUntilIdle();
        Player.Tap("Btn_Leave");
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Player.Tap("Scene_Bg");
        ClosePopUps();

        // Seen: the fight again starts with no story.
        StageFight.Request(102000003);
        EngineHost.Run(StageFight.FrameLimit, () => View() != null || UnityEngine.Object.FindObjectOfType<Battle_PVEUIView>() != null);
        Assert.Null(View());
        EngineHost.Run(StageFight.FrameLimit, () => UnityEngine.Object.FindObjectOfType<BattleResult_UIView>() != null);
        Player.RunUntilIdle();
        Player.Tap("LeaveBlackBG");
        Player.Tap("Btn_Leave");
        Assert.Null(View());
        ClosePopUps();

        // The account's settings page: the story replay turned on.
        Player.Tap("BigHead");
        Player.Tap("Btn_world");
        Player.Tap("Btn_Story");
        Assert.True(StoryPlayModule.IsReplayStory);
        Assert.Contains("AccountInfo_Btn (Btn_Story)\n  OnText: 開", Player.Screen());
        Player.Tap("Btn_return");
        Player.Wait(60);
        Assert.Null(UnityEngine.Object.FindObjectOfType<AccountInfo_UIView>());

        StageFight.Request(102000003);
        EngineHost.Run(StageFight.FrameLimit, WaitsForTap);
        Assert.Equal("[b]Quiet.[-] Too quiet.", Said());
        StoryPlayModule.IsReplayStory = false;
    }
}

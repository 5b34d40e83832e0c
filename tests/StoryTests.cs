using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The Animator Timeline story player. A tutorial take (JSON as the Animator Timeline exports it) is loaded by
// name, its objects are made from their assets, ParseTakeModule turns its actions into AMTweens, and taps push the
// tutorial on until its end callback.
// The takes ship under Resources/Story; a test's own broken take is added to a copy of the shipped Resources.
// The type writer is tested here; Story_PerformUI stepping through StoryData rows is in StoryTextTests.
[Collection("engine")]
public class StoryTests
{
    // A take whose actor's asset the project does not have (the shipped take is Dialog_2, the purchase-failure
    // dialogue that IAPModule plays: its actor, the blank story actor, placed at the origin, then moved to (5, 0, 0) in
    // one second).
    static readonly Dictionary<string, string> s_Added = new Dictionary<string, string>
    {
        ["Story/broken_take.txt"] = "{\"takeName\":\"broken_take\",\"sceneSeting\":{\"SceneName\":\"\"},"
            + "\"ObjIDs\":[{\"ID\":\"ghost\",\"Asset\":\"no_such_asset\"}],\"inits\":[],\"actions\":[]}",
        // The teaching talk's dialog frame with its line centred (TextAnchor.MiddleCenter, 4).
        ["Story/dialog_take.txt"] = "{\"takeName\":\"dialog_take\",\"sceneSeting\":{\"SceneName\":\"\"},"
            + "\"ObjIDs\":[{\"ID\":\"talk\",\"Asset\":\"Teach_Dialog\"}],\"inits\":[{\"type\":\"Dialog\",\"Identify\":\"talk\"}],"
            + "\"actions\":[{\"method\":\"Dialog\",\"Identify\":\"talk\",\"delay\":0,\"time\":0.5,\"StoryBlock\":0,\"strings\":[\"\",\"\",\"\"],"
            + "\"bools\":[false,false,true],\"ints\":[24,0,4],\"colors\":[{\"r\":1,\"g\":1,\"b\":1,\"a\":1}]}]}",
    };

    const string AddedRows = "broken_take|Story┤\ndialog_take|Story┤\nteach_dialog|Story┤\n";

    // Boots the "Login" scene on a copy of the shipped Resources with these files and loads the settings as the login
    // does; SettingsTables.Restore() ends it.
    static void Boot()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreFiles: s_Added, assetRows: AddedRows));
    }

    static List<TeachDialogue> Dialogue(string take)
    {
        return new List<TeachDialogue> { new TeachDialogue { TakeName = take, TalkStr = "Hello", TalkVoice = RPS_Const.NullSetting } };
    }

    // The take's objects are copies of their assets, named as the asset.
    static GameObject Actor(string asset) { return GameObject.Find(asset); }

    static void Tap()
    {
        // The full-screen tap area lies on the story UI camera's canvas.
        GameObject.Find("StoryUICamera").GetComponentInChildren<BtnClickEvent>(true).OnPointerClick(new PointerEventData(EventSystem.current));
    }

    [Fact]
    public void The_shipped_purchase_failure_take_moves_its_actor_waits_for_a_tap_then_ends_and_clears_up()
    {
        Boot();
        try
        {
            StoryPlayModule story = Singleton<StoryPlayModule>.Ins;
            bool ended = false;
            // As IAPModule plays the purchase's dialogue: its end callback closes the take's objects.
            story.PlayTeachingTakeList(Dialogue(RPS_Const.Dialog_2), () => { ended = true; story.CloseAllTeachingTakeObj(); });

            EngineHost.Run(FrameLimit, () => Actor("StoryActor_Blank") != null && Actor("StoryActor_Blank").transform.position.x >= 5f);
            GameObject hero = Actor("StoryActor_Blank");
            Assert.Equal(new Vector3(5f, 0f, 0f), hero.transform.position);
            Assert.True(story.IsStoryPlaying());

            EngineHost.Run(30);
            Assert.False(ended);
            Tap();
            Assert.True(ended);
            EngineHost.Step();
            Assert.True(hero == null);
            Assert.False(story.IsStoryPlaying());
        }
        finally { SettingsTables.Restore(); }
    }

    [Fact]
    public void A_take_naming_an_asset_the_project_lacks_is_not_played_and_ends_at_once()
    {
        Boot();
        try
        {
            StoryPlayModule story = Singleton<StoryPlayModule>.Ins;
            bool ended = false;
            story.PlayTeachingTakeList(Dialogue("broken_take"), () => { ended = true; story.CloseAllTeachingTakeObj(); });
            EngineHost.Run(FrameLimit, () => ended);
            Assert.True(ended);
            Assert.False(story.IsStoryPlaying());
            Assert.Null(GameObject.Find("no_such_asset"));
        }
        finally { SettingsTables.Restore(); }
    }

    [Fact]
    public void While_a_tutorial_plays_another_is_refused_and_after_it_ends_the_next_one_plays()
    {
        Boot();
        try
        {
            StoryPlayModule story = Singleton<StoryPlayModule>.Ins;
            int firstEnded = 0, secondEnded = 0;
            story.PlayTeachingTakeList(Dialogue(RPS_Const.Dialog_2), () => { firstEnded++; story.CloseAllTeachingTakeObj(); });
            story.PlayTeachingTakeList(Dialogue("broken_take"), () => { secondEnded++; story.CloseAllTeachingTakeObj(); });
            EngineHost.Run(FrameLimit, () => Actor("StoryActor_Blank") != null && Actor("StoryActor_Blank").transform.position.x >= 5f);
            Tap();
            EngineHost.Run(300);
            Assert.Equal((1, 0), (firstEnded, secondEnded));

            story.PlayTeachingTakeList(Dialogue("broken_take"), () => { secondEnded++; story.CloseAllTeachingTakeObj(); });
            EngineHost.Run(FrameLimit, () => secondEnded > 0);
            Assert.Equal((1, 1), (firstEnded, secondEnded));
        }
        finally { SettingsTables.Restore(); }
    }

    [Fact]
    public void A_story_seen_before_is_skipped_with_its_callback_unless_stories_are_replayed()
    {
        Boot();
        try
        {
            StoryPlayModule story = Singleton<StoryPlayModule>.Ins;
            // The login sets the replay setting from the player's preferences (a test that logged in leaves it on).
            StoryPlayModule.IsReplayStory = false;
            Singleton<PlayerPrefsModule>.Ins.SetStringArray("StoryTakeName", "story_a", "story_b");
            bool ended = false;
            story.PlayStoryBeforeBattle("story_b", () => ended = true);
            Assert.True(ended);
            Assert.False(story.IsStoryPlaying());

            StoryPlayModule.IsReplayStory = true;
            ended = false;
            story.PlayStoryAfterBattle("story_a", () => ended = true);
            Assert.False(ended);
            Assert.True(story.IsStoryPlaying());
        }
        finally
        {
            StoryPlayModule.IsReplayStory = false;
            SettingsTables.Restore();
        }
    }

    [Fact]
    public void A_battle_story_asked_for_while_a_tutorial_plays_lets_the_battle_go_on_and_stays_unseen()
    {
        Boot();
        try
        {
            StoryPlayModule story = Singleton<StoryPlayModule>.Ins;
            StoryPlayModule.IsReplayStory = false;
            bool tutorialEnded = false, battleGoesOn = false;
            story.PlayTeachingTakeList(Dialogue(RPS_Const.Dialog_2), () => { tutorialEnded = true; story.CloseAllTeachingTakeObj(); });
            story.PlayStoryBeforeBattle("story_c", () => battleGoesOn = true);
            Assert.True(battleGoesOn);
            Assert.DoesNotContain("story_c", Singleton<PlayerPrefsModule>.Ins.GetStringArray("StoryTakeName"));

            EngineHost.Run(FrameLimit, () => Actor("StoryActor_Blank") != null && Actor("StoryActor_Blank").transform.position.x >= 5f);
            Tap();
            Assert.True(tutorialEnded);
        }
        finally { SettingsTables.Restore(); }
    }

    [Fact]
    public void A_takes_dialog_line_is_shown_with_the_alignment_the_take_gives_it()
    {
        Boot();
        try
        {
            StoryPlayModule story = Singleton<StoryPlayModule>.Ins;
            story.PlayTeachingTakeList(Dialogue("dialog_take"), () => story.CloseAllTeachingTakeObj());
            Func<Text> line = () => GameObject.Find("DialogText")?.GetComponent<Text>();
            EngineHost.Run(FrameLimit, () => line() != null && line().text == "Hello");
            Assert.Equal("Hello", line().text);
            Assert.Equal(TextAnchor.MiddleCenter, line().alignment);
        }
        finally { SettingsTables.Restore(); }
    }

    // A dialog key of the take being edited, played as its action: the key hides the box and centres its line.
    [Fact]
    public void A_dialog_key_played_hides_the_box_and_aligns_its_line_as_its_preview_does()
    {
        EngineHost.Reset();
        GameObject box = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Story/Teach_Dialog"));
        AMTake take = ScriptableObject.CreateInstance<AMTake>();
        take.canvas = new GameObject("Canvas").AddComponent<Canvas>();
        new GameObject("AnimatorData").AddComponent<AnimatorData>().takes.Add(take);
        take.dialog = ScriptableObject.CreateInstance<AMDialogTrack>();
        take.dialog.parentTake = take;
        take.dialog.SetTrackObj(new ObjectForJson(box, string.Empty));
        AMDialogKey key = ScriptableObject.CreateInstance<AMDialogKey>();
        key.content = "Bye";
        key.isActive = false;
        key.anchor = TextAnchor.MiddleCenter;
        take.dialog.keys.Add(key);
        take.dialog.updateCache();

        take.dialog.cache[0].execute(take.frameRate, 0f);
        EngineHost.Run(5);
        Assert.Equal("Bye", take.dialog.DialogText.text);
        Assert.Equal(TextAnchor.MiddleCenter, take.dialog.DialogText.alignment);
        Assert.False(box.transform.Find("root").gameObject.activeSelf);
    }

    // A story line is typed out a character at a time; a formatting tag is never shown cut in half.
    [Fact]
    public void The_type_writer_shows_a_story_line_bit_by_bit_with_tags_whole_then_calls_back_once()
    {
        EngineHost.Reset();
        GameObject line = new GameObject("StoryTxt");
        Text text = line.AddComponent<Text>();
        TeldatiaTypeWriter writer = line.AddComponent<TeldatiaTypeWriter>();
        const string full = "[b]Hi[-] [ff0000]you[-]";
        int finished = 0;
        writer.StartWriter(full, 20, () => finished++);

        List<string> shown = new List<string>();
        EngineHost.Run(10000, () => { shown.Add(text.text); return finished > 0; });
        EngineHost.Run(30);

        Assert.Equal(1, finished);
        Assert.Equal(full, text.text);
        Assert.False(writer.IsWorking);
        Assert.Contains("[b]H", shown);
        Assert.All(shown, s => Assert.True(s.LastIndexOf('[') <= s.LastIndexOf(']'), "half a tag shown: " + s));
    }
}

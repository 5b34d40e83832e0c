using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// J44: from the home screen, a lesson that locks the screens to one button a step, with its spotlight, until it is
// done; skipping a lesson; the record the fake server keeps so that a done or skipped lesson does not come back. The
// record (TeachingRecordPacket, asked for at the game login) and the steps it keeps, against the tables' own lessons.
[Collection("engine")]
public class TutorialTests
{
    // Lesson 890000101: steps 1 and 3 are kept (repeatable 0), step 2 is a repeatable line (1).
    // Lesson 890000102: one step. Lesson 890000103: steps kept as 2 and 0. Lesson 890000104: only repeatable lines.
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["TeachingData"] = "teachingAction_ID|teachingTriggerCheck_ID|takeName|talkStr|talkVoice|touchSmallTalkStr|range|enableInputID|repeatable┤\n"
            + "891000001|890000101|t|說明|NULL|NULL|0|storybtn|0┤\n891000002|890000101|t|說明|NULL|NULL|0|01_11|1┤\n891000003|890000101|t|說明|NULL|NULL|0|01_12|0┤\n"
            + "892000001|890000102|t|說明|NULL|NULL|0|storybtn|0┤\n"
            + "893000001|890000103|t|說明|NULL|NULL|0|storybtn|2┤\n893000002|890000103|t|說明|NULL|NULL|0|02_01|0┤\n"
            + "894000001|890000104|t|說明|NULL|NULL|0|storybtn|1┤\n894000002|890000104|t|說明|NULL|NULL|0|storybtn|1┤\n",
        // One branch lesson (the game's lookups need a row in the table).
        ["TeachingContinueData"] = "teachingAction_ID|teachingTriggerCheck_ID┤\n899000001|890000199┤\n",
    };

    static TeachingModule Teaching { get { return Singleton<TeachingModule>.Ins; } }

    static void ReceiveRecord(TeachingRecordRes record = null)
    {
        bool done = false;
        Singleton<TeachingNetWorkModule>.Ins.RequestTeachingRecordPacket(() => done = true);
        if (record != null)
            Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket { packetID = (int)ePacketFormat_RPS.TeachingRecordRes, TeachingRecordRes = record });
        EngineHost.Run(FrameLimit, () => done);
        Assert.True(done);
        // The fake server's own (empty) record still comes; let it pass.
        if (record != null) EngineHost.Run(300);
    }

    [Fact]
    public void The_fake_servers_empty_record_leaves_every_lesson_to_be_triggered()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        ReceiveRecord();
        Assert.True(Teaching.isTeachingID_CanBeTrigger(890000101));
        Assert.True(Teaching.isTeachingID_CanBeTrigger(890000102));
        Assert.Equal(0, Teaching.GetNowTeachingActionID());
        // An id in neither table never triggers.
        Assert.False(Teaching.isTeachingID_CanBeTrigger(899999999));
    }

    [Fact]
    public void Finished_skipped_and_started_lessons_do_not_trigger_and_the_record_is_corrected_against_the_tables()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        TeachingRecordRes record = new TeachingRecordRes();
        record.finishTriggerTeachingCheckIDList.Add(890000102);
        record.SkipTriggerTeachingCheckIDList_byPlayer.Add(890000102);   // finished wins over skipped
        record.currentTeachingActionIDList.Add(891000001);               // lesson 101 under way
        ReceiveRecord(record);

        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000102));
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000101));
        Assert.Equal(891000001, Teaching.GetNowTeachingActionID());
        Assert.True(Teaching.isTeachingID_CanBeTrigger(890000103));

        // A recorded step on a repeatable line puts its lesson on the skip list; a recorded last kept step finishes it.
        record = new TeachingRecordRes();
        record.currentTeachingActionIDList.Add(891000002);
        record.currentTeachingActionIDList.Add(893000002);
        ReceiveRecord(record);
        Assert.Equal(0, Teaching.GetNowTeachingActionID());
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000101));
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000103));
        Assert.True(Teaching.isTeachingID_CanBeTrigger(890000102));
    }

    [Fact]
    public void A_step_the_server_grants_replaces_the_lessons_earlier_step_and_its_last_kept_step_finishes_the_lesson()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        ReceiveRecord();
        Action<int> grant = actionID =>
        {
            bool done = false;
            Singleton<TeachingNetWorkModule>.Ins.SendTeachingPreGetObjPacket(890000103, actionID, () => done = true);
            EngineHost.Run(FrameLimit, () => done);
        };

        grant(893000001);
        Assert.Equal(893000001, Teaching.GetNowTeachingActionID());
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000103));

        grant(893000002);
        Assert.Equal(0, Teaching.GetNowTeachingActionID());
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000103));

    }

    [Fact]
    public void Only_a_lesson_of_nothing_but_repeatable_lines_is_completed_outright_when_its_choice_is_skipped()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot(s_Tables);
        ReceiveRecord();

        Teaching.AllRepeatableEqualOne_SendComplete(890000103);
        Assert.True(Teaching.isTeachingID_CanBeTrigger(890000103));

        Teaching.AllRepeatableEqualOne_SendComplete(890000104);
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000104));
        // Its completion is sent to the server; the answer changes nothing more.
        EngineHost.Run(300);
        Assert.False(Teaching.isTeachingID_CanBeTrigger(890000104));
    }

    // The texts on screen, the story's and the teaching's included (they are in no view).
    static List<string> ShownTexts()
    {
        return UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.isActiveAndEnabled).Select(t => t.text).ToList();
    }

    // A touch on the story's full-screen tap area, which takes the talk on. (It is in no view, so Player's taps, which
    // look in the open views, do not reach it.)
    static void TapTheStory()
    {
        GameObject.Find("StoryUICamera").GetComponentsInChildren<BtnClickEvent>().Single().OnPointerClick(new PointerEventData(EventSystem.current));
        Player.RunUntilIdle();
    }

    // The record the fake server keeps, asked for as the game login asks for it.
    static void AskForTheRecord()
    {
        bool done = false;
        Singleton<TeachingNetWorkModule>.Ins.RequestTeachingRecordPacket(() => done = true);
        Player.RunUntilIdle();
        Assert.True(done);
    }

    // The adventure lesson 890000001, which the new player's naming starts: its talk, then a step on the home's
    // adventure button and one on the hub's story stages. Not shipped: it would hold every other job's test from the
    // home screen to its steps.
    static readonly Dictionary<string, string> s_Lesson = new Dictionary<string, string>
    {
        ["TeachingData"] = "teachingAction_ID|teachingTriggerCheck_ID|takeName|talkStr|talkVoice|touchSmallTalkStr|range|enableInputID|repeatable┤\n"
            + "891000001|890000101|NULL|NULL|NULL|NULL|0|0|1┤\n"
            + "892000001|890000001|Teach_Talk|名字真好聽！接下來帶你認識冒險。|NULL|-1|100|storybtn|0┤\n"
            + "892000002|890000001|Teach_Talk|點這裡前往冒險|NULL|點這裡前往冒險|150|25_01|0┤\n"
            + "892000003|890000001|Teach_Talk|從主線關卡開始吧|NULL|從主線關卡開始吧|150|10_04|0┤\n",
    };

    // A new player's first run with the lesson: named, the lesson's talk shows; a tap on it, and its first step waits on
    // the home's adventure button. Dispose to stop.
    static IDisposable StartTheAdventureLesson()
    {
        SettingsTables.LoadThroughTheGame(moreTables: s_Lesson, moreFiles: new Dictionary<string, string>());
        IDisposable started = FromTheHome.Start();
        Assert.Equal("storybtn", Teaching.GetCurrentEnableTeachingInputID());
        Assert.Contains("名字真好聽！接下來帶你認識冒險。", ShownTexts());
        TapTheStory();
        Assert.Equal("25_01", Teaching.GetCurrentEnableTeachingInputID());
        return started;
    }

    static void Stop(IDisposable started)
    {
        started.Dispose();
        SettingsTables.Restore();
    }

    [Fact]
    public void A_lesson_locks_the_screens_to_its_button_a_step_and_once_done_the_record_keeps_it_done()
    {
        IDisposable started = StartTheAdventureLesson();
        try
        {
            Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<GuideSpotLight>());
            // Another button is refused.
            Player.Tap("Task_Btn");
            Assert.Equal(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_teaching_warning), Scene.LastHint());
            Assert.Null(FromTheHome.Find<DailyMission_UIView>());

            Player.Tap("Adventure_Btn");
            Assert.Contains("TeachingText: 從主線關卡開始吧", Player.Screen());
            Assert.Equal("10_04", Teaching.GetCurrentEnableTeachingInputID());
            // Neither the back key nor the daily stages leave the lesson's way.
            Player.Back();
            Player.Tap("Day");
            Assert.Null(FromTheHome.Find<DailyMissionArea_OB>());
            Assert.NotNull(FromTheHome.Find<AdventureSystem_UIView>());

            Player.Tap("Level");
            Assert.NotNull(FromTheHome.Until<Area_UIView_OB>());
            // The last step done completes the lesson with the server.
            Assert.Equal("", Teaching.GetCurrentEnableTeachingInputID());
            AskForTheRecord();
            Assert.False(Teaching.isTeachingID_CanBeTrigger(890000001));
            Assert.Equal(0, Teaching.GetNowTeachingActionID());
            Teaching.CheckTeachingPoint_And_Trigger(890000001, null);
            Assert.Equal("", Teaching.GetCurrentEnableTeachingInputID());
        }
        finally { Stop(started); }
    }

    [Fact]
    public void A_skipped_lesson_frees_the_screens_and_the_record_keeps_it_skipped()
    {
        IDisposable started = StartTheAdventureLesson();
        try
        {
            // The skip panel, as the lesson opens it when its button stays out of sight through the player's taps.
            // (The engine stand-in's mouse is never down, so the taps that count toward it can't be given.)
            Singleton<UIPrefabCreatorModule>.Ins.CreateUI_NoneStack<Global_TeachSkip>("Global_TeachSkip", panel => { });
            Player.RunUntilIdle();
            Player.Tap("Btn_confirm");
            Assert.Contains("Text_content: 確定要跳過這段教學嗎？", Player.Screen());
            Player.Tap("Btn_ok");
            Assert.Equal("", Teaching.GetCurrentEnableTeachingInputID());

            Assert.NotNull(FromTheHome.Open<DailyMission_UIView>("Task_Btn"));
            AskForTheRecord();
            Assert.False(Teaching.isTeachingID_CanBeTrigger(890000001));
            Assert.Equal(0, Teaching.GetNowTeachingActionID());
        }
        finally { Stop(started); }
    }
}

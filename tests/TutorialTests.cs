using System;
using System.Collections.Generic;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// From a new player's naming, the home's lesson that locks the screens to one button a step, with its spotlight,
// until it is done; a stuck lesson's way out (a new login, then its skip); the record the fake server keeps so that a
// done or skipped lesson does not come back. The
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

    // The record the fake server keeps, asked for as the game login asks for it.
    static void AskForTheRecord()
    {
        bool done = false;
        Singleton<TeachingNetWorkModule>.Ins.RequestTeachingRecordPacket(() => done = true);
        Player.RunUntilIdle();
        Assert.True(done);
    }

    // A new player named: the home's lesson (890000001, which the naming starts) waits on the home's adventure button,
    // with its spotlight and the guide's line.
    static void NameANewPlayer()
    {
        Scene.ToTheNamingWindow();
        Name();
    }

    static void Name()
    {
        Player.Type("Bg_blackcontent", "小明");
        Player.Tap("Btn_confirm");
        Assert.Equal("25_01", Teaching.GetCurrentEnableTeachingInputID());
        Assert.Contains("TeachingText: 點這裡前往冒險", Player.Screen());
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<GuideSpotLight>());
    }

    [Fact]
    public void A_lesson_locks_the_screens_to_its_button_a_step_and_once_done_the_record_keeps_it_done()
    {
        try
        {
            NameANewPlayer();
            // Another button is refused.
            Player.Tap("Task_Btn");
            Assert.Equal(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_teaching_warning), Scene.LastHint());
            Assert.Null(FromTheHome.Find<DailyMission_UIView>());
            Assert.Null(FromTheHome.Find<LoginReWardActivity_Main_UIView>());

            Player.Tap("Adventure_Btn");
            Assert.Contains("TeachingText: 從主線關卡開始吧", Player.Screen());
            Assert.Equal("10_04", Teaching.GetCurrentEnableTeachingInputID());
            // Neither the back key nor the daily stages leave the lesson's way.
            Player.Back();
            Player.Tap("Day");
            Assert.Null(FromTheHome.Find<DailyMissionArea_OB>());
            Assert.NotNull(FromTheHome.Find<AdventureSystem_UIView>());

            // The last step completes the lesson with the server (SendTeachingTriggerIDCompletePacket).
            Player.Tap("Level");
            Assert.NotNull(FromTheHome.Until<Area_UIView_OB>());
            Assert.False(Teaching.GetTeachingStatus());
            AskForTheRecord();
            Assert.False(Teaching.isTeachingID_CanBeTrigger(890000001));

            // Back home, the home's check starts it no more: the screens are free and the login's pop-ups show.
            Player.Back();
            Player.Back();
            Assert.False(Teaching.GetTeachingStatus());
            Assert.NotNull(FromTheHome.Find<LoginReWardActivity_Main_UIView>());
            Scene.ClosePopUps();
            Assert.NotNull(FromTheHome.Open<DailyMission_UIView>("Task_Btn"));
        }
        finally { Player.Stop(); }
    }

    // The home's lesson with a second step on a control the hub doesn't have (the story stages' first section): the
    // player who followed it to the hub is stuck there.
    static readonly Dictionary<string, string> s_StuckLesson = new Dictionary<string, string>
    {
        ["TeachingData"] = "teachingAction_ID|teachingTriggerCheck_ID|takeName|talkStr|talkVoice|touchSmallTalkStr|range|enableInputID|repeatable┤\n"
            + "891000001|890000101|NULL|NULL|NULL|-1|0|23_01|1┤\n"
            + "892000001|890000001|NULL|NULL|NULL|點這裡前往冒險|150|25_01|1┤\n"
            + "892000002|890000001|NULL|NULL|NULL|點第一關|150|10_02|1┤\n",
    };

    // Taps on the hub, all refused, as a stuck player's: the third, a second after the second, brings the lesson's way
    // out (OtherSettingsData 107: taps, 108: seconds).
    static void TapWhileStuck()
    {
        Player.Tap("Level");
        Player.Tap("Level");
        System.Threading.Thread.Sleep(1100);
        Player.Tap("Level");
    }

    [Fact]
    public void A_stuck_lesson_offers_a_new_login_then_its_skip_which_frees_the_screens_and_the_record_keeps_it_skipped()
    {
        SettingsTables.UseTables(s_StuckLesson);
        try
        {
            NameANewPlayer();
            Player.Tap("Adventure_Btn");
            TapWhileStuck();
            // The first time: a new login, after which the lesson may be skipped (the device keeps it in mind).
            Assert.Contains("Text_content: 教學卡住了嗎？重新登入後可跳過此段教學。", Player.Screen());
            Player.Tap("Btn_ok");
            // The game starts again at its login (the fake server, which the restart ends, with a new account).
            foreach (string name in new[] { "AlphaCoverBG", "Btn_EnterGame", "Btn_cancel" })
                Player.Tap(name);
            Name();
            Player.Tap("Adventure_Btn");
            TapWhileStuck();

            // The second time: the skip panel, its question, and the skip sent.
            Player.Tap("Btn_confirm");
            Assert.Contains("Text_content: 確定要跳過這段教學嗎？", Player.Screen());
            Player.Tap("Btn_ok");
            Assert.False(Teaching.GetTeachingStatus());
            Assert.NotNull(FromTheHome.Open<Area_UIView_OB>("Level"));
            AskForTheRecord();
            Assert.False(Teaching.isTeachingID_CanBeTrigger(890000001));
            Assert.Equal(0, Teaching.GetNowTeachingActionID());
        }
        finally
        {
            Player.Stop();
            SettingsTables.Restore();
        }
    }
}

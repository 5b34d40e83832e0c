using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J44: the tutorial record (TeachingRecordPacket, asked for at the game login) and the steps it keeps, on the fake
// server.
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
}

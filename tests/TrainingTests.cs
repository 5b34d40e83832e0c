using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J43: training (stakes and role training) on the fake server.
[Collection("engine")]
public class TrainingTests
{
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["TrainingSetData"] = "trainingID|unlockPlayerLv|vipLv┤\n112000001|1|0┤\n112000002|1|0┤\n112000003|1|0┤\n112000004|1|0┤\n112000005|20|0┤\n112000006|30|3┤\n",
        ["TrainingData"] = "trainingID|trainingName|coolDown|trainingExpMultiple┤\n110000001|初級|60|1┤\n110000002|中級|240|2┤\n110000003|高級|480|3┤\n",
        ["TrainingBaseData"] = "trainingLV|trainingExp┤\n1|10┤\n2|20┤\n3|30┤\n",
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.title_system|系統┤\negametext.dialogsentence.message_train_room_cant_upgrade|訓練室已無法升級┤\n",
    };

    static TrainingModule.TrainingPuppet[] OpenTraining()
    {
        FakeServerBoot.Boot(s_Tables);
        TrainingModule.TrainingPuppet[] rooms = null;
        Singleton<TrainingNetWorkModule>.Ins.RequestOpenTrainingPacket(r => rooms = r);
        EngineHost.Run(FrameLimit, () => rooms != null);
        return rooms;
    }

    [Fact]
    public void Opening_the_hall_lists_the_servers_rooms_queues_the_unused_ones_and_marks_idle_rooms_on_the_home_page()
    {
        EngineHost.Reset();
        TrainingModule.TrainingPuppet[] rooms = OpenTraining();
        TrainingModule training = Singleton<TrainingModule>.Ins;

        Assert.Equal(new[] { 112000001, 112000002, 112000003, 112000004 }, rooms.Select(r => r.RoomID));
        Assert.Equal(new[] { 6, 2, 4, 6 }, rooms.Select(r => r.PuppetLv));
        Assert.Equal("中級", rooms[1].TrainingType.trainingName);
        // A room with no training type (-1) gets an empty setting, not null.
        Assert.Equal(0, rooms[3].TrainingType.trainingID);
        // The rooms not held by the server's stakes wait in order to be unsealed.
        Assert.Equal(112000005, training.GetQueue_SealTrainingRoom().trainingID);
        Assert.Equal(112000006, training.GetQueue_SealTrainingRoom().trainingID);
        // None of the stakes' roles is owned, so every room counts as idle and the home page shows the dot.
        Assert.Empty(training.GetNoneTrainingRole());
        Assert.True(Singleton<RedDotModule>.Ins.IsNeedRedDot_HomePage(eSystemIDData.Traning));
        Assert.False(Singleton<TrainingNetWorkModule>.Ins.IsCanAccelerateTraining());
    }

    [Fact]
    public void A_stake_upgrade_raises_that_rooms_level_and_reports_the_diamonds_the_reply_took()
    {
        EngineHost.Reset();
        TrainingModule.TrainingPuppet[] rooms = OpenTraining();
        Singleton<ItemModule>.Ins.AddItemInLogin(new ItemClass { itemID = 200000001, itemAmount = 500 });
        int spent = -1;
        Action offLoading = null;
        Singleton<TrainingNetWorkModule>.Ins.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.StakeUpgrade, 112000002,
            (diamonds, off) => { spent = diamonds; offLoading = off; });
        EngineHost.Run(FrameLimit, () => spent >= 0);

        Assert.Equal(100, spent);
        Assert.Equal(400, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Equal(3, rooms[1].PuppetLv);
        Assert.Equal(6, rooms[0].PuppetLv);
        // On success the caller turns the loading off.
        Assert.True(Singleton<LoadingViewModule>.Ins.isLoading);
        offLoading();
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }

    [Fact]
    public void A_refused_stake_action_shows_its_reason_and_leaves_the_room_and_the_callback_alone()
    {
        EngineHost.Reset();
        TrainingModule.TrainingPuppet[] rooms = OpenTraining();
        bool called = false;
        UseStakePacket request = null;
        Singleton<TrainingNetWorkModule>.Ins.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.StakeUpgrade, 112000002, (d, off) => called = true);
        // The server refuses (-5: the room can't level up) before the fake server's own answer comes.
        RootPacket refusal = new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.UseStakeRes,
            UseStakePacket = request = new UseStakePacket { actionType = 1, trainingSetDataID = 112000002 },
            UseStakeRes = new UseStakeRes { errorCode = -5 },
        };
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(refusal);
        EngineHost.Run(FrameLimit, () => DialogText() != null && DialogText() != "");

        Assert.Equal(Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_train_room_cant_upgrade), DialogText());
        Assert.False(called);
        Assert.Equal(2, rooms[1].PuppetLv);
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }
}

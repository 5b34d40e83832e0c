using System;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The training hall from the home's Train_Btn: the stakes, a stake upgraded, a role trained, the alarm rescheduled.
[Collection("engine")]
public class TrainingTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static string Text(object key) { return Singleton<SettingsModule>.Ins.GetGameText(key); }

    static long TrainingAlarm()
    {
        return AndroidDevice.Notifications.Single(n => n.text == "訓練已經結束了！").secondsFromNow;
    }

    [Fact]
    public void The_hall_lists_the_stakes_upgrades_the_empty_one_trains_a_role_in_it_and_leaving_reschedules_the_alarm()
    {
        Home();
        ClosePopUps();
        // This edition keeps the alarms off (RPS_ProjectSettings.isNotifcationState, the account page's switch hidden): on
        // here as that switch would set them.
        Singleton<NotificationModule>.Ins.Notifcation_State = true;
        Player.Tap("Train_Btn");

        // The fake server's four stakes: three roles in training (the soonest first), the empty level 6 stake last.
        string hall = Player.Screen();
        Assert.Contains("TrainingMain_UIView (ActivityTrain(Clone))", hall);
        Assert.Equal(3, hall.Split('\n').Count(l => l.Contains("Text_TimeTitle: " + Text(eGameText.UIPhrase.TrainingUI.remain_coundown_time))));
        Assert.Contains("Text_GainExpPerMinute: 每分鐘經驗+8", hall);
        // The room chosen first is in training, and the server left no speed-ups: the code's hint.
        Player.Tap("Btn_Shortcut");
        Assert.Equal(Text(eGameText.UIPhrase.TrainingUI.tip_accelerate_times), LastHint());

        // The empty stake: its puppet upgraded for the 100 diamonds its level asks.
        Player.Tap("bg");
        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("Btn_WoodUpdate");
        Player.Tap("Btn_diamond");
        Assert.Equal(diamonds - 100, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Contains("Text_evolution_number_01: Lv.7", Player.Screen());
        Player.Tap("LeaveBlackBG");
        Assert.Contains("Name_Text: Lv.7 金木樁", Player.Screen());

        // A role chosen for it and trained on the first course: its cost is the role's level times 10 coins.
        Player.Tap("Btn_Add");
        Player.Tap("Club_CharacterInfo_copy");
        int coins = Singleton<PlayerModule>.Ins.coins.amount;
        Player.Tap("Btn_elementary");
        Assert.Contains("Text_Exp: 600", Player.Screen());
        Player.Tap("Btn_Confirm_Train");
        TrainingModule.TrainingPuppet stake = Singleton<TrainingModule>.Ins.FindTargetTrainingPuppet(112000004);
        Assert.NotNull(stake.RegisterRole);
        Assert.Equal(coins - 10 * stake.RegisterRole.Level, Singleton<PlayerModule>.Ins.coins.amount);
        string trained = Player.Screen();
        Assert.Contains("Text_Name: " + stake.RegisterRole.Name_byQuality + "\n  Text_Lv: Lv." + stake.RegisterRole.Level, trained.Replace("\r", ""));
        Assert.Contains("Text_Time: 00:59:", trained);

        // Leaving the hall sets the alarm for the hour this training ends.
        Player.Tap("Return_Btn");
        Assert.Null(UnityEngine.Object.FindObjectOfType<TrainingMain_UIView>());
        Assert.InRange(TrainingAlarm(), 3500, 3600);
    }

    [Fact]
    public void A_finished_training_is_collected_and_its_frame_shows_the_role_and_the_exp_it_gained()
    {
        Home();
        ClosePopUps();
        Player.Tap("Train_Btn");
        // The room chosen first, the fake server's first stake, ends its training ten seconds after the hall opens.
        TrainingModule.TrainingPuppet stake = Singleton<TrainingModule>.Ins.FindTargetTrainingPuppet(112000001);
        RoleMain role = stake.RegisterRole;
        RoleMain before = role.Clone();
        // Its course's gain: the course's minutes times the stake's exp a minute times the course's multiple.
        int gain = Mathf.RoundToInt(stake.TrainingType.coolDown * Singleton<TrainingModule>.Ins.GetTrainingBaseSetting(stake.PuppetLv).trainingExp
            * stake.TrainingType.trainingExpMultiple / 100f);
        var others = Singleton<RoleMainModule>.Ins.GetAllRole().Where(r => r != role).ToDictionary(r => r, r => (r.Exp, r.Level, r.StarLv));
        EngineHost.Run(FrameLimit, () => Paced(Singleton<TimeModule>.Ins.ServerTime > stake.NextTime.AddSeconds(1)));
        Player.RunUntilIdle();

        Player.Tap("Btn_Confirm");
        string frame = Player.Screen();
        Assert.Contains("Global_Congratulation_UIView (Global_Congratulation_Frame(Clone))\n  Text_name: " + role.Name, frame);
        Assert.Contains("Text_Exp: 經驗+" + gain, frame);
        // The trained role alone rose, by its course's gain; every other role is as it was.
        Assert.Equal(before.Exp + gain, role.Exp);
        Assert.Equal(before.PresumeRoleByExp(gain).Level, role.Level);
        Assert.True(role.Level > before.Level);
        Assert.All(others, o => Assert.Equal(o.Value, (o.Key.Exp, o.Key.Level, o.Key.StarLv)));
        Player.Tap("LeaveBlackBG");
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_Congratulation_UIView>());
        Assert.False(Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading);

        // Back in the hall the collected room is empty as the empty stake is, and the room whose training ends soonest is chosen.
        string hall = Player.Screen();
        Assert.Equal(2, hall.Split('\n').Count(l => l.Contains("Text_TimeTitle: " + Text(eGameText.UIPhrase.TrainingUI.plz_choice_role))));
        Assert.DoesNotContain("Text_Name: " + role.Name, hall);
        TrainingModule.TrainingPuppet next = Singleton<TrainingModule>.Ins.ListToAry_TrainingPuppet().Where(p => p.RegisterRole != null).OrderBy(p => p.NextTime).First();
        Assert.Contains("Name_Text: Lv." + next.PuppetLv + " " + Singleton<TrainingModule>.Ins.GetTrainingBaseSetting(next.PuppetLv).trainingName, hall);
    }

    [Fact]
    public void The_speed_up_cost_counts_the_chosen_rooms_minutes_while_other_rooms_train()
    {
        Home();
        ClosePopUps();
        Player.Tap("Train_Btn");
        // The fake server's second stake (Lv.2) ends its training three minutes after the hall opens, its third in an hour.
        Player.Tap("bg", 3);
        Assert.Contains("Name_Text: Lv.2 ", Player.Screen());
        TrainingModule.TrainingPuppet stake = Singleton<TrainingModule>.Ins.FindTargetTrainingPuppet(112000002);
        int minutes = Mathf.CeilToInt((float)(stake.NextTime - Singleton<TimeModule>.Ins.ServerTime).TotalMinutes);
        Assert.Equal(Math.Min(stake.TrainingType.ratio * minutes, stake.TrainingType.maxToll),
            UnityEngine.Object.FindObjectOfType<TrainingMain_UIView>().GetCost_AccelerationCostDiamond());
    }

    [Fact]
    public void A_refused_stake_action_shows_its_reason_and_leaves_the_room_and_the_callback_alone()
    {
        EngineHost.Reset();
        FakeServerBoot.Boot();
        TrainingModule.TrainingPuppet[] rooms = null;
        Singleton<TrainingNetWorkModule>.Ins.RequestOpenTrainingPacket(r => rooms = r);
        EngineHost.Run(FrameLimit, () => rooms != null);
        bool called = false;
        Singleton<TrainingNetWorkModule>.Ins.RequestUseStakePacket(TrainingNetWorkModule.eUseStake.StakeUpgrade, 112000002, (d, off) => called = true);
        // The server refuses (-5: the room can't level up) before the fake server's own answer comes.
        Singleton<NetWorkModule>.Ins.OnReceive_Virtual_RootPacket(new RootPacket
        {
            packetID = (int)ePacketFormat_RPS.UseStakeRes,
            UseStakePacket = new UseStakePacket { actionType = 1, trainingSetDataID = 112000002 },
            UseStakeRes = new UseStakeRes { errorCode = -5 },
        });
        EngineHost.Run(FrameLimit, () => DialogText() != null && DialogText() != "");

        Assert.Equal(Text(eGameText.DialogSentence.message_train_room_cant_upgrade), DialogText());
        Assert.False(called);
        Assert.Equal(2, rooms[1].PuppetLv);
        Assert.False(Singleton<LoadingViewModule>.Ins.isLoading);
    }
}

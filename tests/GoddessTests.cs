using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// The goddess screen and the goddess wish pool from the home screen, on the shipped tables and the project's fake
// server (summon, change, feed, mood; the last wish); then the rules of exp levels, mood and an empty pool.
[Collection("engine")]
public class GoddessTests : IDisposable
{
    public void Dispose() { Player.Stop(); }

    static GameObject Icon(int goddessID)
    {
        return UnityEngine.Object.FindObjectsOfType<GoddessDataIcon>().Single(i => i.GetGoddessData().goddessID == goddessID).gameObject;
    }

    [Fact]
    public void The_goddess_screen_summons_a_locked_goddess_changes_to_one_feeds_and_lifts_the_mood()
    {
        Scene.Home();
        Player.Tap("Goddess_Btn");
        Assert.Equal(new[] { "天穹女神", "星輝女神", "晨曦女神", "月影女神" }, UnityEngine.Object.FindObjectsOfType<GoddessDataIcon>()
            .Select(i => i.GetGoddessData().GoddessDataSetting.goddessName).OrderBy(n => n));
        Assert.Contains("Text_status: 愉快", Player.Screen());

        // The fourth wants player level 50: the code's dialog, nothing sent.
        HomeScreens.Touch(Icon(190000004));
        Player.Tap("Btn_liberate");
        Assert.Equal("女神尚未解放", DialogText());
        Assert.Equal(eGoddessState.locked, Goddesses.GetGoddess(190000004).goddessState);
        Player.Tap("Btn_confirm");

        HomeScreens.Touch(Icon(190000003));
        Player.Tap("Btn_liberate");
        Assert.Equal(eGoddessState.unlock, Goddesses.GetGoddess(190000003).goddessState);

        HomeScreens.Touch(Icon(190000002));
        Player.Tap("Btn_change");
        Assert.Same(Goddesses.GetGoddess(190000002), Goddesses.GetGoddessInUse());

        // Two goddesses in a row given a crystal each: one crystal a gift, her model dances and nothing is logged (the
        // model list once kept the models it destroyed).
        int exp = Goddesses.GoddessExpSum;
        int crystals = Singleton<ItemModule>.Ins.GetItem(200000060).amount;
        List<string> errors = new List<string>();
        Application.LogCallback keep = (text, stack, type) => { if (type == LogType.Error || type == LogType.Exception) errors.Add(text); };
        Application.logMessageReceivedThreaded += keep;
        Player.Tap("Btn_One");
        HomeScreens.Touch(Icon(190000003));
        Player.Tap("Btn_One");
        Application.logMessageReceivedThreaded -= keep;
        Assert.Equal(new string[0], errors);
        Assert.True(Goddesses.GoddessExpSum > exp);
        Assert.Equal(crystals - 2, Singleton<ItemModule>.Ins.GetItem(200000060).amount);
        Player.Tap("Btn_Update");
        Assert.Contains("Text_status: 歡欣", Player.Screen());

        // All in from 90 of 100: the fake server's 17 gains (51) pass level 2 at the fourth; the bar counts the rest
        // on from the 1 left over: 41 of level 2's 200.
        Goddesses.GoddessExpSum = 90;
        Player.Tap("Btn_Allin");
        Assert.Contains("Bar_Text: 41/200", Player.Screen());
    }

    [Fact]
    public void A_wish_in_the_pool_pays_its_step_and_after_the_last_one_the_pool_offers_no_more()
    {
        Scene.Home();
        Player.Tap("GoddessWish_Btn");
        // The fake server's pool 1 has made 9 of its 10 steps: one wish left, for 100 diamonds.
        string pool = Player.Screen();
        Assert.Contains("Text_chance: 剩餘許願次數：1", pool);
        Assert.Contains("Num_Text: 100", pool);

        int diamonds = Singleton<PlayerModule>.Ins.diamond.amount;
        Player.Tap("btn_on");
        Player.Wait(300);
        Assert.Contains("Global_CongratulationGet_UIView", Player.Screen());
        // The 100 diamonds the button shows are taken, the wish's 769 are added.
        Assert.Equal(diamonds - 100 + 769, Singleton<PlayerModule>.Ins.diamond.amount);
        Assert.Equal(0, Singleton<GoddessWishPoolModule>.Ins.GetLastAmount());

        // Back on the pool: no step left, the spent button instead of the wish button.
        Player.Tap("black");
        pool = Player.Screen();
        Assert.Contains("Text_chance: 剩餘許願次數：0", pool);
        Assert.Contains("btn_off_Text: 已許願", pool);
        Assert.Equal("no active btn_on in the open views\n", Player.Do("tap btn_on"));
    }
    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["GoddessData"] = "goddessID|goddessName|goddessIcon|goddesssPic|unlockgoddessLv|unlockPlayerLv|unlockStage|unlockOwnRoles|goddessBuff1ID|goddessBuff2ID|goddessBuff3ID|goddessBuff4ID┤\n"
            + "1|g1|i|p|0|0|NULL|0|NULL|NULL|NULL|NULL┤\n2|g2|i|p|0|0|NULL|0|NULL|NULL|NULL|NULL┤\n",
        // Level 2 from 10 exp, level 3 from 50; a -1 row is not a level.
        ["GoddessExpData"] = "LV|expSum┤\n1|10┤\n2|50┤\n3|-1┤\n",
        ["GoddessMoodData"] = "moodID|buffPercent|baseValue|barValue┤\n1|0|calm|10┤\n2|5|glad|20┤\n3|10|happy|30┤\n",
        // Wish pool 1 sells from store 4 in eleven steps.
        ["GoddessWishData"] = "goddessID|type|createStartDay|createShowDay|startDate|endDate|goddessStoreID|goddessRewardID|goddessRewardGroup|goddessTxt┤\n"
            + "1|0|0|0|NULL|NULL|4|NULL|NULL|t┤\n",
        ["StepTollSystemData"] = "storeID|purchaseTimes|itemID|itemCost┤\n"
            + string.Concat(Enumerable.Range(1, 11).Select(i => "4|" + i + "|NULL|" + (i * 10) + "┤\n")),
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n"
            + "egametext.dialogsentence.message_goddess_mood_max|已經沒有更高等級了┤\n",
    };

    static GoddessModule Goddesses { get { return Singleton<GoddessModule>.Ins; } }

    static void BootOnFakeServer(IDictionary<string, string> tables = null)
    {
        SettingsTables.LoadOnFakeServer(tables ?? s_Tables);
    }

    // The login reply's goddess part: goddess 1 in use, the mood row 2.
    static void LoginGoddess()
    {
        GoddessClass login = new GoddessClass { goddessExp = 0, goddessMoodID = 2, moodBuffCount = 0 };
        login.goddessStateClass.Add(new GoddessStateClass { goddessID = 1, goddessSid = 7, useState = (int)eGoddessState.useing });
        Goddesses.SetGoddessFromServer(login);
    }

    [Fact]
    public void Feeding_all_adds_the_servers_steps_and_the_level_counts_only_real_rows_reached()
    {
        BootOnFakeServer();
        LoginGoddess();
        Assert.Equal(1, Goddesses.GoddessLV);
        List<int> steps = null;
        Singleton<GoddessNetWorkModule>.Ins.UpGoddessExp(eGoddessExpType.auto, process => steps = process);
        EngineHost.Run(FrameLimit, () => steps != null);

        // The fake server replays 17 steps worth 51 exp: past row 2 (50), and the -1 row is no level.
        Assert.Equal(17, steps.Count);
        Assert.Equal(51, Goddesses.GoddessExpSum);
        Assert.Equal(3, Goddesses.GoddessLV);
        Assert.Equal(1, Goddesses.expCurrent);
    }

    [Fact]
    public void The_mood_rises_one_row_a_time_and_stops_at_the_last_row()
    {
        BootOnFakeServer();
        LoginGoddess();
        Assert.Equal(2, Goddesses.GetGoddessMood().moodID);

        Await(done => Singleton<GoddessNetWorkModule>.Ins.UpGoddesMood(done));
        Assert.Equal(3, Goddesses.GoddessMood.moodID);
        Assert.Equal(1, Goddesses.GoddessMoodBufCount);
        Assert.True(Goddesses.isGetGoddessMoodMaximun());

        // The fake server grants a second step, beyond the table: the module keeps the last row.
        Await(done => Singleton<GoddessNetWorkModule>.Ins.UpGoddesMood(done));
        Assert.Equal(3, Goddesses.GoddessMood.moodID);
        Assert.Equal(1, Goddesses.GoddessMoodBufCount);
    }

    [Fact]
    public void Opening_the_wish_pool_with_no_table_row_for_the_servers_pool_says_so_instead()
    {
        Dictionary<string, string> tables = new Dictionary<string, string>(s_Tables);
        // Only pool 2 is in the table; the fake server opens pool 1.
        tables["GoddessWishData"] = tables["GoddessWishData"].Replace("\n1|0|", "\n2|0|");
        tables["GameTextUIPhrase"] = "enumName|text┤\negametext.uiphrase.global.online|在線上#現在┤\n"
            + "egametext.uiphrase.goddesswishpool.wish_error_title|許願池┤\negametext.uiphrase.goddesswishpool.wish_error_empty|沒有許願池┤\n";
        BootOnFakeServer(tables);

        Singleton<GoddessWishPoolModule>.Ins.OpenGoddessWishPoolWindow(null);
        Func<string> content = () =>
        {
            Global_TextDialog_UIView dialog = UnityEngine.Object.FindObjectOfType<Global_TextDialog_UIView>();
            return dialog == null ? null : dialog.GetComponentsInChildren<UnityEngine.UI.Text>(true).First(t => t.name == "Text_content").text;
        };
        EngineHost.Run(FrameLimit, () => !string.IsNullOrEmpty(content()));
        Assert.Equal("沒有許願池", content());
        Assert.Null(UnityEngine.Object.FindObjectOfType<Global_MainUI_Goddess_Pool>());
    }
}

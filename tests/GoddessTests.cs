using System;
using System.Collections.Generic;
using System.Linq;
using com.teldatia.game.protobuf;
using UnityEngine;
using Xunit;

// J35: the goddess (summon and change, exp and level, mood) and the goddess wish pool, answered by the fake server.
[Collection("engine")]
public class GoddessTests
{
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
    public void A_summoned_goddess_gets_a_serial_and_unlocks_and_changing_to_her_takes_the_place_of_the_one_in_use()
    {
        BootOnFakeServer();
        LoginGoddess();
        Goddess first = Goddesses.GetGoddess(1), second = Goddesses.GetGoddess(2);
        Assert.Equal(eGoddessState.locked, second.goddessState);

        Await(done => Singleton<GoddessNetWorkModule>.Ins.GoddessSummon(eGoddessActionType.Summon, second, done));
        Assert.Equal(eGoddessState.unlock, second.goddessState);
        Assert.InRange(second.goddessSerialID, 300, 499);
        Assert.Same(first, Goddesses.GetGoddessInUse());

        Await(done => Singleton<GoddessNetWorkModule>.Ins.GoddessSummon(eGoddessActionType.Change, second, done));
        Assert.Same(second, Goddesses.GetGoddessInUse());
        Assert.Equal(eGoddessState.unlock, first.goddessState);
        Assert.False(Singleton<LoadingViewModule>.Ins.isGameLogicLoading);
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

    [Fact]
    public void A_synced_wish_pool_counts_down_its_steps_and_the_last_wish_ends_it()
    {
        BootOnFakeServer();
        GoddessWishPoolModule pool = Singleton<GoddessWishPoolModule>.Ins;
        Await(done => pool.SyncGoddessWishPool(done));
        // The fake server reports pool 1 at count 10, kept as 9 made: of 11 steps, 2 are left.
        Assert.True(pool.HasWishActivity());
        Assert.Equal(2, pool.GetLastAmount());
        Assert.Equal(100, pool.GetUsedItemCost());

        BuyGoddessWishRewardRes got = null;
        pool.MakeAWish(res => got = res);
        EngineHost.Run(FrameLimit, () => got != null);
        Assert.Equal(0, got.errorCode);
        Assert.Equal(1, pool.GetLastAmount());
        Assert.Equal(110, pool.GetUsedItemCost());

        got = null;
        pool.MakeAWish(res => got = res);
        EngineHost.Run(FrameLimit, () => got != null);
        Assert.False(pool.HasWishActivity());
        Assert.Equal(-1, pool.GetUsedItemCost());
    }
}

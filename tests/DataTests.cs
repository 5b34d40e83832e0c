/*
 * Loads the game's tables through SettingsTables.LoadThroughTheGame, which returns load progress
 * (1 when complete) and can take added or replaced table texts, an extra listed name or a left-out
 * table, then queries SettingsModule's lookups on what it built. Each lookup test reloads first,
 * since SettingsModule is a shared singleton. The parser tests call SettingsTextParser directly on
 * table text, whose columns split on '|' and whose rows end with '┤'. The "engine" collection
 * keeps these tests from running alongside other tests in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Data tables (Excel settings): the load listed by ExcelList, parsing into the *Data classes, linking by
// DataRelative, the text tables, and the lookups the game makes.
[Collection("engine")]
public class DataTests
{
    static SettingsModule Settings { get { return Singleton<SettingsModule>.Ins; } }

    [Fact]
    public void The_game_loads_the_listed_tables_links_them_builds_its_texts_and_makes_the_modules_that_need_them()
    {
        // A text with the line-break mark '#', and a slot whose colour key has no row.
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame(moreTables: new Dictionary<string, string>
        {
            ["GameTextUIPhrase"] = "enumName|text┤\negametext.uiphrase.global.online|在線上#現在┤\n",
            ["AstrolabeInlayData"] = "inlayHoleID|inlayHoleGroupID|order|colorID┤\n101|1|1|NULL┤\n102|1|2|NULL┤\n201|2|1|NULL┤\n",
            ["DataRelative"] = "AstrolabeInlayData|colorID|AstrolabeColorLimitData|colorID\n2|3|9\n",
        }));

        Assert.Equal(new[] { 1, 2, 3 }, Settings.GetSettingsData<AstrolabeColorLimitData>().ConvertAll(r => r.colorID));
        // DataRelative linked each slot to its colour row; a key with no row leaves the field empty.
        Assert.Equal(2, Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleID, 101).colorID.colorID);
        // By the order checked above, index 2 is the row whose colorID is 3, so slot 102 holds
        // that very object.
        Assert.Same(Settings.GetSettingsData<AstrolabeColorLimitData>()[2],
            Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleID, 102).colorID);
        Assert.Null(Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleID, 201).colorID);
        // The '#' in the table text comes back as Environment.NewLine.
        Assert.Equal("在線上" + Environment.NewLine + "現在", Settings.GetGameText(eGameText.UIPhrase.Global.online));

        // These modules exist only after a complete load; the tests whose load stops short find
        // them missing.
        Assert.True(Singleton<SystemOpenModule>.isSingletonExist());
        Assert.True(Singleton<AutoRecoverModule>.isSingletonExist());
    }

    [Fact]
    public void A_primary_key_finds_one_row_by_its_text_and_misses_duplicates_and_wrong_enums_give_null()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());

        // The key is given as the text "8", which matches because keys are compared as text.
        Assert.Equal(10, Settings.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, "8").systemUnlockPlayerLv);
        Assert.Null(Settings.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, 99));
        // Two slots share group 1: not a primary key.
        Assert.Null(Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleGroupID, 1));
        // The column enum must be the table's own.
        Assert.Null(Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.SystemIDData.systemID, 1));
        // Keys are compared as text, so fractional numbers are refused.
        Assert.Null(Settings.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, 2f));
    }

    [Fact]
    public void A_list_lookup_gives_every_row_with_the_key_in_table_order_and_null_for_a_missing_key()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());

        // Group 1 holds slots 101 and 102 in table order; slot 201 is in group 2.
        List<AstrolabeInlayData> group = Settings.GetSettingsList_ByKey<List<AstrolabeInlayData>>(ExcelEnum.AstrolabeInlayData.inlayHoleGroupID, 1);
        Assert.Equal(new[] { 101, 102 }, group.ConvertAll(r => r.inlayHoleID));
        // A key with no rows gives null, not an empty list.
        Assert.Null(Settings.GetSettingsList_ByKey<List<AstrolabeInlayData>>(ExcelEnum.AstrolabeInlayData.inlayHoleGroupID, 7, false));
        // As with primary keys, a column enum from another table gives null.
        Assert.Null(Settings.GetSettingsList_ByKey<List<AstrolabeInlayData>>(ExcelEnum.SystemIDData.systemID, 1));
    }

    [Fact]
    public void A_listed_table_without_a_file_is_skipped_the_rest_load_but_the_load_never_reports_complete()
    {
        // The skipped table's step is never counted, so progress stops one step short of 1.
        Assert.NotEqual(1f, SettingsTables.LoadThroughTheGame(extraListed: "BBQData"));
        Assert.Null(Settings.GetSettingsData<BBQData>());
        // The other listed tables still load in full, here all 65 SystemIDData rows.
        Assert.Equal(65, Settings.GetSettingsData<SystemIDData>().Count);
        Assert.False(Singleton<SystemOpenModule>.isSingletonExist());
    }

    [Fact]
    public void Without_one_of_the_three_text_tables_the_load_never_completes()
    {
        Assert.NotEqual(1f, SettingsTables.LoadThroughTheGame(leftOut: "GameTextGuideSentence"));
        Assert.False(Singleton<SystemOpenModule>.isSingletonExist());
    }

    [Fact]
    public void Text_columns_are_translated_as_they_are_parsed_when_the_language_is_not_chinese()
    {
        // Starts from a fresh engine and empty prefs, so nothing saved by an earlier test carries
        // in.
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GAME_HOST", "127.0.0.1");
        const string table = "enumName|text┤\n系統資訊|系統資訊┤\nnull_row|NULL┤\n";

        // The language is set before the module is made, so its start-up sees English.
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.enus;
        bool done = false;
        new GameObject("0(singleton)_LanguageModule").AddComponent<LanguageModule>().InitComplete_OutCallBack = () => done = true;
        Singleton<LanguageModule>.InsertSingletonFromHierarchy<LanguageModule>();
        // Runs frames until the module's init callback fires; the parse below needs what the
        // module has loaded.
        EngineHost.Run(200000, () => done);

        GameTextUIPhrase[] rows = SettingsTextParser.Parse<GameTextUIPhrase>(table);
        Assert.Equal(2, rows.Length);
        // The enumName column stays untranslated; only the text column is translated.
        Assert.Equal("系統資訊", rows[0].enumName);
        Assert.Equal("System Info", rows[0].text);
        // A NULL cell stays as the literal text "NULL".
        Assert.Equal("NULL", rows[1].text);

        // Switching back to zhtw, the same table parses with its text unchanged.
        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
        Assert.Equal("系統資訊", SettingsTextParser.Parse<GameTextUIPhrase>(table)[0].text);
    }

    [Fact]
    public void Table_text_splits_on_the_row_mark_ignoring_line_breaks_and_one_trailing_blank_row()
    {
        // Traced: "\r\n" after each mark is dropped, the bare "┤" gives the empty middle row, and
        // the empty piece after the last mark is not kept.
        Assert.Equal(new[] { "a|1", "", "b|2" }, SettingsTextParser.ParseToLines("a|1┤\r\n┤\nb|2┤\r\n"));
        // The "\n" before the mark is removed, and the last piece is kept even though no mark
        // follows it.
        Assert.Equal(new[] { "a", "b" }, SettingsTextParser.ParseToLines("a\n┤b"));
    }
}

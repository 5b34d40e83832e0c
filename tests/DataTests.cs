using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// Tiny settings tables in the plain-text form that AssetCreatorModule reads from Resources/Settings_AssetBundle when no
// downloaded copy exists (downloaded copies are DES-encrypted with a placeholder key and are not tested).
// The project ships no tables; these hold just what the load and the modules made after it need.
static class SettingsTables
{
    // The output's Resources folder (EngineHost's default), whatever another test has set.
    static readonly string s_Shipped = Path.Combine(AppContext.BaseDirectory, "Resources");

    const string ExcelList = "GameTextDialogSentence|GameTextGuideSentence|GameTextUIPhrase|ItemMateiralData|ItemData|PlayerLevelData|OtherSettingsData|SystemIDData|GoddessData|GoddessMoodData|AstrolabeColorLimitData|AstrolabeInlayData";

    static readonly Dictionary<string, string> s_Tables = new Dictionary<string, string>
    {
        ["GameTextDialogSentence"] = "enumName|text┤\negametext.dialogsentence.msg_lv_not_enought_open|等級{0}開放┤\n",
        ["GameTextGuideSentence"] = "enumName|text┤\n",
        ["GameTextUIPhrase"] = "enumName|text┤\negametext.uiphrase.global.online|在線上#現在┤\n",
        ["ItemMateiralData"] = "itemID┤\n",
        // The player's currencies (exp, VIP exp, coins, diamonds, energy, skill points) and level 1 with 3 energy.
        ["ItemData"] = "itemID┤\n200000017┤\n200000048┤\n200000050┤\n200000001┤\n200000002┤\n200000014┤\n",
        ["PlayerLevelData"] = "playerLV|playerEXPSum|maxEnergy┤\n1|100|3┤\n",
        // Row 21: the energy regeneration gap in seconds (AutoRecoverModule); 58: roles in a team; 99: top player level.
        ["OtherSettingsData"] = "otherSettingsID|value|str|str_jp|str_asia┤\n21|360|NULL|NULL|NULL┤\n58|5|NULL|NULL|NULL┤\n99|60|NULL|NULL|NULL┤\n",
        ["SystemIDData"] = "systemID|systemName|uiName|openSystemLimit|systemUnlockPlayerLv|systemIcon|launchBarNumber|barSectionNumber|sequenceNumber|banner┤\n"
            + "1|角色|RoleMain|NULL|0|icon_role|1|1|1|-1┤\n2|背包|Backpack|NULL|5|icon_bag|1|2|1|-1┤\n",
        // Read, header only, by the goddess module as it is made.
        ["GoddessData"] = "goddessID┤\n",
        ["GoddessMoodData"] = "moodID┤\n",
        ["AstrolabeColorLimitData"] = "colorID┤\n1┤\n2┤\n3┤\n",
        ["AstrolabeInlayData"] = "inlayHoleID|inlayHoleGroupID|order|colorID┤\n101|1|1|NULL┤\n102|1|2|NULL┤\n201|2|1|NULL┤\n",
        // One link a line pair: source table|field|target table|field, then one key per source row.
        ["DataRelative"] = "AstrolabeInlayData|colorID|AstrolabeColorLimitData|colorID\n2|3|9\n",
    };

    // Boots to the language choice from a Resources folder holding the shipped files and the tables, asks the
    // DataModuleManager to load the settings as the login does, and runs until it reports 1 (or the frame limit).
    // Returns the last progress reported.
    public static float LoadThroughTheGame(string extraListed = null, string leftOut = null)
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GAME_HOST", "127.0.0.1");
        string root = MakeRoot(extraListed, leftOut);
        string before = EngineHost.ResourcesRoot;
        EngineHost.ResourcesRoot = root;
        try
        {
            LoginScene.Build();
            EngineHost.Run(200000, () => UnityEngine.Object.FindObjectOfType<Login_Main_LanguageChoose_UIView>() != null);
            float progress = 0f;
            Singleton<DataModuleManager>.Ins.CreateSettingsModule_and_LoadSettings(p => progress = p);
            EngineHost.Run(3000, () => progress == 1f);
            return progress;
        }
        finally
        {
            EngineHost.ResourcesRoot = before;
            Directory.Delete(root, true);
        }
    }

    static string MakeRoot(string extraListed, string leftOut)
    {
        string root = Path.Combine(Path.GetTempPath(), "tdata-" + Guid.NewGuid().ToString("N"));
        foreach (string dir in Directory.GetDirectories(s_Shipped, "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(s_Shipped, root));
        Directory.CreateDirectory(root);
        foreach (string file in Directory.GetFiles(s_Shipped, "*", SearchOption.AllDirectories))
            File.Copy(file, file.Replace(s_Shipped, root));
        string settings = Directory.CreateDirectory(Path.Combine(root, "Settings_AssetBundle")).FullName;
        File.WriteAllText(Path.Combine(settings, "ExcelList.bytes"), extraListed == null ? ExcelList : ExcelList + "|" + extraListed);
        foreach (KeyValuePair<string, string> table in s_Tables)
            if (table.Key != leftOut) File.WriteAllText(Path.Combine(settings, table.Key + ".bytes"), table.Value);
        return root;
    }
}

// J05: data tables (Excel settings): the load listed by ExcelList, parsing into the *Data classes, linking by
// DataRelative, the text tables, and the lookups the game makes.
[Collection("engine")]
public class DataTests
{
    static SettingsModule Settings { get { return Singleton<SettingsModule>.Ins; } }

    [Fact]
    public void The_game_loads_the_listed_tables_links_them_builds_its_texts_and_makes_the_modules_that_need_them()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());

        Assert.Equal(new[] { 1, 2, 3 }, Settings.GetSettingsData<AstrolabeColorLimitData>().ConvertAll(r => r.colorID));
        // DataRelative linked each slot to its colour row; a key with no row leaves the field empty.
        Assert.Equal(2, Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleID, 101).colorID.colorID);
        Assert.Same(Settings.GetSettingsData<AstrolabeColorLimitData>()[2],
            Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleID, 102).colorID);
        Assert.Null(Settings.GetSettingsObj_ByPrimaryKey<AstrolabeInlayData>(ExcelEnum.AstrolabeInlayData.inlayHoleID, 201).colorID);
        Assert.Equal("在線上" + Environment.NewLine + "現在", Settings.GetGameText(eGameText.UIPhrase.Global.online));

        Assert.True(Singleton<SystemOpenModule>.isSingletonExist());
        Assert.True(Singleton<AutoRecoverModule>.isSingletonExist());
    }

    [Fact]
    public void A_primary_key_finds_one_row_by_its_text_and_misses_duplicates_and_wrong_enums_give_null()
    {
        Assert.Equal(1f, SettingsTables.LoadThroughTheGame());

        Assert.Equal(5, Settings.GetSettingsObj_ByPrimaryKey<SystemIDData>(ExcelEnum.SystemIDData.systemID, "2").systemUnlockPlayerLv);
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

        List<AstrolabeInlayData> group = Settings.GetSettingsList_ByKey<List<AstrolabeInlayData>>(ExcelEnum.AstrolabeInlayData.inlayHoleGroupID, 1);
        Assert.Equal(new[] { 101, 102 }, group.ConvertAll(r => r.inlayHoleID));
        Assert.Null(Settings.GetSettingsList_ByKey<List<AstrolabeInlayData>>(ExcelEnum.AstrolabeInlayData.inlayHoleGroupID, 7, false));
        Assert.Null(Settings.GetSettingsList_ByKey<List<AstrolabeInlayData>>(ExcelEnum.SystemIDData.systemID, 1));
    }

    [Fact]
    public void A_listed_table_without_a_file_is_skipped_the_rest_load_but_the_load_never_reports_complete()
    {
        // The skipped table's step is never counted, so progress stops one step short of 1.
        Assert.NotEqual(1f, SettingsTables.LoadThroughTheGame(extraListed: "BBQData"));
        Assert.Null(Settings.GetSettingsData<BBQData>());
        Assert.Equal(2, Settings.GetSettingsData<SystemIDData>().Count);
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
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GAME_HOST", "127.0.0.1");
        const string table = "enumName|text┤\n系統資訊|系統資訊┤\nnull_row|NULL┤\n";

        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.enus;
        bool done = false;
        new GameObject("0(singleton)_LanguageModule").AddComponent<LanguageModule>().InitComplete_OutCallBack = () => done = true;
        Singleton<LanguageModule>.InsertSingletonFromHierarchy<LanguageModule>();
        EngineHost.Run(200000, () => done);

        GameTextUIPhrase[] rows = SettingsTextParser.Parse<GameTextUIPhrase>(table);
        Assert.Equal(2, rows.Length);
        Assert.Equal("系統資訊", rows[0].enumName);
        Assert.Equal("System Info", rows[0].text);
        Assert.Equal("NULL", rows[1].text);

        LanguageModule.CurrentLanguageCodeEnum = eLanguageCode.zhtw;
        Assert.Equal("系統資訊", SettingsTextParser.Parse<GameTextUIPhrase>(table)[0].text);
    }

    [Fact]
    public void Table_text_splits_on_the_row_mark_ignoring_line_breaks_and_one_trailing_blank_row()
    {
        Assert.Equal(new[] { "a|1", "", "b|2" }, SettingsTextParser.ParseToLines("a|1┤\r\n┤\nb|2┤\r\n"));
        Assert.Equal(new[] { "a", "b" }, SettingsTextParser.ParseToLines("a\n┤b"));
    }
}

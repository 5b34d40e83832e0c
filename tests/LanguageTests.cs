/*
 * Tests the language module on its own. Each test resets the engine host and PlayerPrefs, sets the
 * language code, builds the module as the module manager would, and pumps frames until its init
 * callback fires. Only then does it read the translation table or the pre-settings texts. One test
 * edits the English native file in place and calls Restore in a finally, so that runs even when an
 * assertion throws.
 */
using System;
using UnityEngine;
using Xunit;

// The language module loads the native translation file of the chosen language; the texts shown before the
// settings load (GameText_BeforeLoadSettings) are translated through it (chosen from the start: SplashTests).
[Collection("engine")]
public class LanguageTests
{
    // As DataModuleManager.CreateSingletonModule makes a module: its own object, registered, then the callback set.
    static T Create<T>(Action done) where T : DataModuleBase
    {
        // The module gets its own GameObject and is registered as the singleton before the
        // callback is set. The callback only raises a flag, so the caller learns the load finished
        // by polling that flag through frames.
        T module = new GameObject("0(singleton)_" + typeof(T)).AddComponent<T>();
        Singleton<T>.InsertSingletonFromHierarchy<T>();
        module.InitComplete_OutCallBack = done;
        return module;
    }

    static LanguageModule LoadLanguage(eLanguageCode code)
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        Environment.SetEnvironmentVariable("GAME_HOST", "127.0.0.1");
        // PlayerPrefs was just cleared, so no stored choice competes with the code set here when
        // the module loads.
        LanguageModule.CurrentLanguageCodeEnum = code;
        bool done = false;
        LanguageModule module = Create<LanguageModule>(() => done = true);
        EngineHost.Run(FrameLimit, () => done);
        // If the frame limit runs out first, done stays false and this assert fails instead of
        // handing back a half-loaded module.
        Assert.True(done);
        return module;
    }

    [Fact]
    public void Chinese_the_source_language_reads_no_file_and_texts_stay_as_written()
    {
        LoadLanguage(eLanguageCode.zhtw);
        Assert.Empty(LanguageModule.CurrentLanguageDictionaryHash);
        Assert.Equal("系統資訊", GameText_BeforeLoadSettings.login_Title);
        Assert.Equal("訪客" + Environment.NewLine + "登入", GameText_BeforeLoadSettings.guestLogin);
    }

    [Fact]
    public void A_language_with_no_native_file_keeps_the_chinese_texts()
    {
        LoadLanguage(eLanguageCode.thth);
        Assert.Empty(LanguageModule.CurrentLanguageDictionaryHash);
        Assert.Equal("系統資訊", GameText_BeforeLoadSettings.login_Title);
    }

    [Fact]
    public void Lookups_ignore_case_surrounding_space_and_line_breaks_and_a_miss_returns_the_text_as_given()
    {
        LanguageModule module = LoadLanguage(eLanguageCode.enus);
        // The key is found despite the leading and trailing spaces and the bare \n. The
        // translation comes back joined with Environment.NewLine.
        Assert.Equal("Guest" + Environment.NewLine + "Login", module.ConvertToTargetLanguage(" 訪客\n登入 "));
        Assert.Equal("OK", module.ConvertToTargetLanguage("確認"));
        Assert.Equal("The 4G/Wi-Fi connection is unstable. Please check your connection!",
            module.ConvertToTargetLanguage("4g/WIFI連線不穩，請勇者大人確認一下連線噢！"));
        Assert.Equal("沒有這句", module.ConvertToTargetLanguage("沒有這句"));
    }

    [Fact]
    public void A_row_short_of_the_language_column_is_skipped_and_the_rows_after_it_still_load()
    {
        SettingsTables.UseTables(null);
        try
        {
            string file = System.IO.Path.Combine(EngineHost.ResourcesRoot, "LanguageSettingsNative_enus.txt");
            // Inserts a one-column row right after the header, so the bad row is the first data
            // row. The asserts below check that it comes back untranslated while a later row still
            // loads.
            System.IO.File.WriteAllText(file, System.IO.File.ReadAllText(file).Replace("zhtw|enus┤\n", "zhtw|enus┤\n少一欄┤\n"));
            LanguageModule module = LoadLanguage(eLanguageCode.enus);
            Assert.Equal("少一欄", module.ConvertToTargetLanguage("少一欄"));
            Assert.Equal("OK", module.ConvertToTargetLanguage("確認"));
        }
        finally { SettingsTables.Restore(); }
    }

    [Fact]
    public void After_a_soft_update_a_failed_download_still_calls_back_and_keeps_the_native_texts()
    {
        LanguageModule module = LoadLanguage(eLanguageCode.enus);
        // The count is taken before the soft-update load, to show that the failed download neither
        // adds nor drops entries.
        int count = LanguageModule.CurrentLanguageDictionaryHash.Count;
        bool done = false;
        module.StartCoroutine(module.StartLoadLanguageFile_AfterSoftUpdate(() => done = true));
        EngineHost.Run(FrameLimit, () => done);
        Assert.True(done);
        Assert.Equal(count, LanguageModule.CurrentLanguageDictionaryHash.Count);
        Assert.Equal("System Info", GameText_BeforeLoadSettings.login_Title);
    }
}

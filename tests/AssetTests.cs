/*
 * Drives the asset and scene modules of a booted game and checks what they hand back: prefab
 * copies from AssetCreatorModule, id-to-path rows from AssetRowModule, and scenes that SceneModule
 * loads beside Login. Each test calls Boot. Tests that need a bundle table or a scene file write
 * it to disk first and delete it in finally. Loads finish on later frames, so results are caught
 * in callbacks while EngineHost.Run pumps frames until a condition holds or a frame limit passes.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Asset ids resolved through the asset tables, prefabs loaded and copied, additive scenes loaded and cached;
// run on the modules that the boot from the "Login" scene creates.
[Collection("engine")]
public class AssetTests
{
    /// <summary>
    /// Stops the boot at the language choice, then asserts the scene module exists so that later
    /// Ins calls find a module.
    /// </summary>
    static void Boot()
    {
        BootToTheLanguageChoice();
        Assert.True(Singleton<SceneModule>.isSingletonExist());
    }

    // A scene the engine would load: one root object named like the scene (made here, removed after the test).
    static string MakeScene(string name)
    {
        string file = Path.Combine(EngineHost.ResourcesRoot, "Scenes", name + ".view");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The child line Path_1 is what the scene test later finds under the loaded root.
        File.WriteAllText(file, ".\nPath_1\n");
        return file;
    }

    static GameObject LoadLevel(string name)
    {
        GameObject root = null;
        Singleton<SceneModule>.Ins.LoadLevel(name, go => root = go);
        // Pumps at most 100 frames and stops once the callback has set root; a load that never
        // calls back returns null.
        EngineHost.Run(100, () => root != null);
        return root;
    }

    [Fact]
    public void A_prefab_id_in_any_case_loads_a_fresh_copy_of_its_view_a_frame_later()
    {
        Boot();
        GameObject first = null, second = null;
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("SYSTEM_JumpFrame", go => first = go);
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("system_jumpframe", go => second = go);
        // The ids differ only in case, and neither callback runs during the call itself, so first
        // is still null here.
        Assert.Null(first);

        EngineHost.Run(100, () => first != null && second != null);
        Assert.NotNull(first);
        // Each request makes its own copy, even for the same prefab.
        Assert.NotSame(first, second);
        Assert.NotNull(first.transform.Find("Main/Text_content"));
        Assert.NotNull(first.GetComponent<Canvas>());
    }

    [Fact]
    public void An_unknown_id_calls_back_with_null_only_when_the_caller_asks_for_it()
    {
        Boot();
        bool called = false;
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("No_Such_Asset", go => called = true);
        // Without the third argument, an unknown id never calls back, even after 30 frames.
        EngineHost.Run(30);
        Assert.False(called);

        GameObject got = new GameObject("not yet");
        Singleton<AssetCreatorModule>.Ins.LoadAndCreatePrefab("No_Such_Asset", go => got = go, true);
        // With true, the callback has already run with null during the call, since no frames were
        // run.
        Assert.Null(got);
    }

    // A battle's preload list that names an id with no asset still finishes, so the battle can start.
    [Fact]
    public void A_battle_preload_with_an_unknown_id_still_finishes()
    {
        Boot();
        bool done = false;
        Singleton<AssetCreatorModule>.Ins.PreLoadForBattle(new System.Collections.Generic.List<string> { "system_jumpframe", "No_Such_Asset" }, () => done = true);
        EngineHost.Run(100, () => done);
        Assert.True(done);
    }

    [Fact]
    public void A_bundle_row_wins_over_a_resources_row_for_the_same_id_and_marks_a_bundle_scene()
    {
        string table = null;
        try
        {
            table = Path.Combine(Utility.TeldatiaBundle.AssetBundle_FullPath, AssetRowModule.AssetRowNetNative_FileName + ".txt");
            Directory.CreateDirectory(Path.GetDirectoryName(table));
            // A header row and one row mapping login_main to a bundle name, written before Boot so
            // the boot reads it; finally deletes it so later tests see no bundle row.
            File.WriteAllText(table, "assetID|assetPath┤\nlogin_main|ui_login_bundle┤\n");
            Boot();
            AssetRowModule rows = Singleton<AssetRowModule>.Ins;
            AssetRowModule.eAssetType type;

            // The lookup ignores case: Login_Main matches the row login_main.
            Assert.Equal("ui_login_bundle", rows.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName("Login_Main", out type));
            Assert.Equal(AssetRowModule.eAssetType.AssetBundle, type);
            Assert.True(rows.isAssetBundleScene("LOGIN_MAIN"));

            Assert.Equal("UI", rows.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName("System_JumpFrame", out type));
            Assert.Equal(AssetRowModule.eAssetType.ResourcesLoad, type);
            Assert.False(rows.isAssetBundleScene("System_JumpFrame"));

            // An id in neither table gives an empty string and type None.
            Assert.Equal(string.Empty, rows.AssetID_To_ResourcesDirectoryPath_OrAssetBundleName("No_Such_Asset", out type));
            Assert.Equal(AssetRowModule.eAssetType.None, type);
        }
        finally { if (table != null) File.Delete(table); }
    }

    [Fact]
    public void A_scene_loads_beside_Login_hands_back_its_root_and_is_reactivated_from_the_cache_on_the_next_visit()
    {
        string file = MakeScene("J04_Map_01");
        try
        {
            Boot();
            // Counted before the load, so the test can check that exactly one scene is added
            // beside Login.
            int scenes = SceneManager.sceneCount;
            GameObject root = LoadLevel("J04_Map_01");
            Assert.NotNull(root);
            Assert.Equal("J04_Map_01", root.name);
            Assert.NotNull(root.transform.Find("Path_1"));
            Assert.NotNull(root.GetComponent<DontDestroyRoot>());
            Assert.Equal(scenes + 1, SceneManager.sceneCount);
            Assert.Equal("J04_Map_01", SceneManager.GetActiveScene().name);
            Assert.True(SceneManager.GetSceneByName("Login").isLoaded);

            root.SetActive(false);
            // A second load of a cached scene returns the same root and activates it again, with
            // no new scene.
            Assert.Same(root, LoadLevel("J04_Map_01"));
            Assert.True(root.activeSelf);
            Assert.Equal(scenes + 1, SceneManager.sceneCount);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void A_deleted_scene_leaves_the_scene_list_and_loads_afresh_and_Login_is_never_loaded_again()
    {
        string file = MakeScene("J04_Map_02");
        try
        {
            Boot();
            int scenes = SceneManager.sceneCount;
            GameObject first = LoadLevel("J04_Map_02");
            Singleton<SceneModule>.Ins.DeleteSceneObj("J04_Map_02");
            EngineHost.Step();
            // A destroyed Unity object compares equal to null through ==, which Assert.Null would
            // not see.
            Assert.True(first == null);
            Assert.Equal(scenes, SceneManager.sceneCount);

            GameObject again = LoadLevel("J04_Map_02");
            Assert.NotNull(again);
            Assert.NotSame(first, again);

            bool called = false;
            Singleton<SceneModule>.Ins.LoadLevel("Login", go => called = true);
            EngineHost.Run(30);
            Assert.False(called);
            // Loading Login never calls back, and the count stays at one scene beyond the start,
            // which is the reloaded map.
            Assert.Equal(scenes + 1, SceneManager.sceneCount);
        }
        finally { File.Delete(file); }
    }
}

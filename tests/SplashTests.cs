using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J01: the splash scene shows each enabled splash for its time, then loads the next scene.
[Collection("engine")]
public class SplashTests
{
    [Fact]
    public void Splashes_show_in_turn_skipping_disabled_ones_then_the_next_scene_loads()
    {
        EngineHost.Reset();
        SceneManager.LoadScene("Splash");
        EngineHost.Step();
        GameObject[] splashes = { new GameObject("Logo"), new GameObject("Skipped"), new GameObject("Rating") };
        SplashSceneManager splash = new GameObject("SplashSceneManager").AddComponent<SplashSceneManager>();
        splash.splashList = splashes;
        splash.splashTimeList = new[] { 0.5f, 0.5f, 0.5f };
        splash.splashDisabledList = new[] { false, true, false };
        splash.nextSceneName = "Login";

        EngineHost.Step();
        Assert.True(splashes[0].activeSelf);
        Assert.False(splashes[1].activeSelf);
        Assert.False(splashes[2].activeSelf);

        EngineHost.Run(30, () => splashes[2].activeSelf);
        Assert.False(splashes[0].activeSelf);
        Assert.False(splashes[1].activeSelf);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);

        EngineHost.Run(60, () => SceneManager.GetActiveScene().name == "Login");
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
    }
}

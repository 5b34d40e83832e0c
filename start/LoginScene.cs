using UnityEngine;

// Loads the "Login" scene as the splash does (Application.LoadLevel); the engine fills it from
// Resources/Scenes/Login.view on the next frame. For tests that begin at the Login scene, skipping the splash.
public static class LoginScene
{
    public static void Build()
    {
        Application.LoadLevel(SceneModule.const_FirstSceneName);
    }
}

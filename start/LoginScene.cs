using UnityEngine;
using UnityEngine.EventSystems;

// What the "Login" scene holds, built by hand as the engine would load it (shared by the start and the tests).
public static class LoginScene
{
    public static GameObject Build()
    {
        new GameObject("Camera2D").AddComponent<Camera>();
        new GameObject("Camera3D").AddComponent<Camera>();
        GameObject uiView = new GameObject("V_UIView");
        foreach (string name in new[] { "UI_Stack", "UI_Stack_Temp", "UI_None_Stack", "RTCamera_Root" })
            new GameObject(name).transform.SetParent(uiView.transform, false);
        new GameObject("TeldatiaDefineStatic").AddComponent<TeldatiaDefineStatic>();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("ToggleComponentCollector").AddComponent<ToggleComponentCollector>();

        GameObject manager = new GameObject("DataModuleManager");
        foreach (string name in new[] { "SystemModules", "GameLogicModules", "MessageModules", "BattleModules" })
            new GameObject(name).transform.SetParent(manager.transform, false);
        manager.AddComponent<DataModuleManager>();
        return manager;
    }
}

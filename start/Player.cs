using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The player's side of the host, shared by the start and the tests: starts the game at the build's first scene, the
// splash, with the stand-ins it needs; delivers taps, typing and the back key as the engine would; prints what is on
// screen. After each tap, typing, back key or wait the frames run until the game is idle.
public static class Player
{
    // At most this many frames (100 s of game time) run after a command for the game to become idle.
    public const int FrameLimit = 3000;

    // Idle: no loading view showing and no request awaiting its answer (the game server's or HTTP), for this many frames
    // on end (on its way to a screen the code hides and shows the loading view more than once).
    const int IdleFrames = 30;

    static readonly FieldInfo s_AwaitedRequest = typeof(NetWorkModule).GetField("m_LastSendRequestID_waittingReturn", BindingFlags.Instance | BindingFlags.NonPublic);
    static SchedulerStandIn s_Scheduler;
    static CdnStandIn s_Cdn;
    static WebLoginStandIn s_WebLogin;

    // A new start of the game (PlayerPrefs are kept, as on the device). GAME_HOST points the code's fixed addresses at
    // this machine: the sockets at its host, where the scheduler stand-in answers, and the HTTP requests at its
    // origin, where the CDN and sign-in stand-ins answer. The servers start with the first start and run on, with the
    // accounts they keep, until Stop; scheduler: false leaves the scheduler off (the login's network error path).
    public static void Start(bool scheduler = true)
    {
        EngineHost.Reset();
        Environment.SetEnvironmentVariable("GAME_HOST", "http://127.0.0.1:18080");
        if (s_Cdn == null)
        {
            s_Scheduler = new SchedulerStandIn();
            if (scheduler) s_Scheduler.Start(RPS_ProjectSettings.FirstConnect_SchedulerServer_PORT);
            s_Cdn = new CdnStandIn();
            s_Cdn.Start(18080);
            // The sign-in service's pages, on the CDN's origin.
            s_WebLogin = new WebLoginStandIn();
            s_WebLogin.Start(18080);
        }
        // The build's first scene: the splash loads "Login" by its own code (Resources/Scenes/Splash.view, Login.view).
        SceneManager.LoadScene("Splash");
        RunUntilIdle();
    }

    // Stops the stand-ins that Start started; the next start finds new ones, with no accounts.
    public static void Stop()
    {
        if (s_Scheduler != null) s_Scheduler.Stop();
        if (s_Cdn != null) s_Cdn.Stop();
        if (s_WebLogin != null) s_WebLogin.Stop();
        s_Scheduler = null;
        s_Cdn = null;
        s_WebLogin = null;
    }

    // A touch on the active object named name on screen (see Screen), topmost view first; n: the nth of that name, in the
    // order Screen lists them. As the EventSystem does, the touch reaches only what the engine's raycast hits (not an
    // object whose Graphic is no raycast target); the pointer down goes in one frame, the up and click in the next, each
    // to the first object from the touched one up through its parents that handles them; a handler's exception is
    // logged and the game goes on. The engine's Input sees the touch as the left mouse button, down for a frame and then up.
    public static void Tap(string name, int n = 1)
    {
        Touch(name, n, (touched, touch) =>
        {
            Send<IPointerUpHandler>(touched, h => h.OnPointerUp(touch));
            Send<IPointerClickHandler>(touched, h => h.OnPointerClick(touch));
        });
    }

    // A finger drawn up from the object named name (the nth of that name) as the EventSystem delivers a drag: the pointer
    // down in one frame; in the next the drag begins, moves a quarter of the screen up, ends, and the finger lifts away
    // from the object (no click).
    public static void Swipe(string name, int n = 1)
    {
        Touch(name, n, (touched, touch) =>
        {
            Send<IBeginDragHandler>(touched, h => h.OnBeginDrag(touch));
            touch.position += new Vector2(0, UnityEngine.Screen.height / 4f);
            Send<IDragHandler>(touched, h => h.OnDrag(touch));
            Send<IEndDragHandler>(touched, h => h.OnEndDrag(touch));
            Send<IPointerUpHandler>(touched, h => h.OnPointerUp(touch));
        });
    }

    // The touch of Tap and Swipe: the pointer down on the object found in one frame, then the rest of it in the next.
    static void Touch(string name, int n, Action<GameObject, PointerEventData> rest)
    {
        GameObject touched = Find(name, n);
        EngineHost.PressKey(KeyCode.Mouse0);
        PointerEventData touch = new PointerEventData(EventSystem.current);
        Send<IPointerDownHandler>(touched, h => h.OnPointerDown(touch));
        EngineHost.Step();
        rest(touched, touch);
        RunUntilIdle();
    }

    // The active input field named name gets text as the keyboard gives it: its change, then its end of editing.
    public static void Type(string name, string text)
    {
        InputField field = Find(name).GetComponent<InputField>();
        if (field == null) throw new InvalidOperationException(name + " is no input field");
        field.text = text;
        field.onEndEdit.Invoke(field.text);
        RunUntilIdle();
    }

    // The Android back key: Escape is down for one frame.
    public static void Back()
    {
        EngineHost.PressKey(KeyCode.Escape);
        RunUntilIdle();
    }

    public static void Wait(int frames)
    {
        EngineHost.Run(frames, () => Paced(Idle(), false));
        RunUntilIdle();
    }

    // Frames run until the game is idle or FrameLimit frames have run; until it is idle each frame waits a millisecond
    // of real time (the code's time-outs count game time; the stand-ins answer in real time).
    public static void RunUntilIdle()
    {
        int idle = 0;
        EngineHost.Run(FrameLimit, () =>
        {
            bool now = Idle();
            idle = now ? idle + 1 : 0;
            return Paced(now, idle > IdleFrames);
        });
    }

    // What is on screen, topmost first: each open view (class and prefab name) and plain prefab (its name), then its
    // active texts and input fields (object name: text) and the names of its active buttons (the objects that take a touch).
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Transform root in Screens())
        {
            UIViewBase view = root.GetComponent<UIViewBase>();
            screen.AppendLine(view == null ? root.name : view.GetType().Name + " (" + view.name + ")");
            List<string> buttons = new List<string>();
            foreach (Transform t in Objects(root))
            {
                InputField field = t.GetComponent<InputField>();
                Text text = t.GetComponent<Text>();
                string shown = field != null ? field.text : text != null && text.enabled ? text.text : null;
                if (!string.IsNullOrEmpty(shown)) screen.AppendLine("  " + t.name + ": " + shown.Replace("\r", "").Replace("\n", "\\n"));
                if (Touched(t) && (Handlers<IPointerClickHandler>(t).Any() || Handlers<IPointerDownHandler>(t).Any())) buttons.Add(t.name);
            }
            if (buttons.Count > 0) screen.AppendLine("  buttons: " + string.Join(", ", buttons));
        }
        return screen.ToString();
    }

    // One command line, as the start reads them: tap NAME [N], swipe NAME [N], type NAME TEXT, back, screen, wait N. Returns
    // what it prints (the screen, or why the command could not be done).
    public static string Do(string commandLine)
    {
        string line = commandLine.Trim();
        int space = line.IndexOf(' ');
        string command = space < 0 ? line : line.Substring(0, space), rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        int frames, n;
        try
        {
            switch (command)
            {
                case "": return "";
                case "tap":
                case "swipe":
                    space = rest.LastIndexOf(' ');
                    string name = rest;
                    if (space > 0 && int.TryParse(rest.Substring(space + 1), out n)) name = rest.Substring(0, space).TrimEnd();
                    else n = 1;
                    if (command == "tap") Tap(name, n);
                    else Swipe(name, n);
                    return "";
                case "type":
                    space = rest.IndexOf(' ');
                    Type(space < 0 ? rest : rest.Substring(0, space), space < 0 ? "" : rest.Substring(space + 1));
                    return "";
                case "back": Back(); return "";
                case "screen": return Screen();
                case "wait":
                    if (!int.TryParse(rest, out frames)) break;
                    Wait(frames);
                    return "";
            }
        }
        catch (InvalidOperationException e) { return e.Message + Environment.NewLine; }
        return "unknown command: " + line + " (tap NAME [N], swipe NAME [N], type NAME TEXT, back, screen, wait N)" + Environment.NewLine;
    }

    static bool Paced(bool idle, bool done)
    {
        if (!idle) Thread.Sleep(1);
        return done;
    }

    static bool Idle()
    {
        if (EngineHost.HttpInFlight > 0) return false;
        // The loading view showing: idle only where a dialog over it awaits the player's answer.
        if ((!Singleton<LoadingViewModule>.isSingletonExist() || Singleton<LoadingViewModule>.Ins.isGameLogicLoading) && Screens().FirstOrDefault()?.GetComponent<SystemDialog_Text_UIView>() == null) return false;
        return !Singleton<NetWorkModule>.isSingletonExist() || (int)s_AwaitedRequest.GetValue(Singleton<NetWorkModule>.Ins) == -1;
    }

    // What is on screen, topmost first (the higher canvas sorting order, then the later in the hierarchy, drawn later): the
    // active views, and the plain prefabs that the UI creator leaves at the scene's root, each with its own canvas
    // (UIPrefabCreatorModule.CreateSimplePrefab with no parent).
    static List<Transform> Screens()
    {
        IEnumerable<Transform> screens = UnityEngine.Object.FindObjectsOfType<GameObject>().Where(go => go.transform.parent == null).SelectMany(go => Walk(go.transform))
            .Where(t => t.GetComponent<UIViewBase>() is UIViewBase v ? v.isActiveAndEnabled : t.parent == null && t.GetComponent<Canvas>() != null).Reverse();
        return screens.OrderByDescending(t => { Canvas c = t.GetComponentInParent<Canvas>(); return c == null ? 0 : c.sortingOrder; }).ToList();
    }

    // The active objects of a view or plain prefab on screen, less those of the views inside it.
    static IEnumerable<Transform> Objects(Transform root)
    {
        UIViewBase view = root.GetComponent<UIViewBase>();
        return Walk(root).Where(t => t.GetComponentInParent<UIViewBase>() == view);
    }

    // name is an object's name, or a path to it (PARENT/NAME: the NAME below an object named PARENT, where names repeat);
    // the nth of the objects so named that the engine's raycast hits.
    static GameObject Find(string name, int n = 1)
    {
        string[] path = name.Split('/');
        Transform found = Screens().SelectMany(Objects).Where(t => t.name == path[path.Length - 1] && Below(t.parent, path, path.Length - 2) && Touched(t)).Skip(n - 1).FirstOrDefault();
        if (found == null) throw new InvalidOperationException("no active " + name + (n == 1 ? "" : " " + n) + " in the open views");
        return found.gameObject;
    }

    // Whether the engine's raycast hits the object: not where its Graphic is no raycast target.
    static bool Touched(Transform t)
    {
        Graphic graphic = t.GetComponent<Graphic>();
        return graphic == null || graphic.raycastTarget;
    }

    // Whether the path's names up to index last stand above t, in order.
    static bool Below(Transform t, string[] path, int last)
    {
        if (last < 0) return true;
        while (t != null && t.name != path[last]) t = t.parent;
        return t != null && Below(t.parent, path, last - 1);
    }

    // The object and its active descendants, depth first.
    static IEnumerable<Transform> Walk(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) yield break;
        yield return t;
        foreach (Transform child in t)
            foreach (Transform below in Walk(child)) yield return below;
    }

    // The object's components that handle T, as the EventSystem takes them (behaviours only when active and enabled).
    static IEnumerable<T> Handlers<T>(Transform t) where T : class
    {
        return t.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>();
    }

    // The event to the first object from the touched one up through its parents that handles it; a handler's exception
    // is logged, as the EventSystem logs it, and the next handler and command go on.
    static void Send<T>(GameObject touched, Action<T> send) where T : class
    {
        for (Transform t = touched.transform; t != null; t = t.parent)
        {
            T[] handlers = Handlers<T>(t).ToArray();
            if (handlers.Length == 0) continue;
            foreach (T h in handlers)
            {
                try { send(h); }
                catch (Exception e) { Debug.LogError(e); }
            }
            return;
        }
    }
}

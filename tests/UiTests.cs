/*
 * Tests for the UI modules that run each case frame by frame through EngineHost after booting to
 * the language choice. Views are opened through UIPrefabCreatorModule while the loading screen
 * shows, and frames are then stepped until a callback or condition holds. Assertions check the
 * stack's order and visibility, the messages each view was told, button callbacks, the loading
 * counter, dialogs and hints. The module singletons are shared state across the "engine"
 * collection, so each test relies on the boot resetting them. NotingView records every framework
 * callback as a string, so the order and timing of deliveries can be compared directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The UI framework: views created on the stack, beside it and under a view, the stack's refresh, Escape and
// go-home, view messages, buttons, the loading screen, the hint and the system dialog; run on the modules that the boot
// from the "Login" scene creates.
[Collection("engine")]
public class UiTests
{
    // A view as the game writes one (prefabs carry no script; the creator adds it), that notes what it is told.
    public class NotingView : MainUIBase
    {
        /// <summary>
        /// Each callback appends "kind:arguments", so OnCreateUISend("first") records
        /// "create:first" and a test can compare the whole sequence.
        /// </summary>
        public readonly List<string> told = new List<string>();
        public override void OnCreateUISend(params object[] iObject) { told.Add("create:" + string.Join(",", iObject)); }
        /// <summary>
        /// The closed view's type name comes first. With no arguments the entry ends in a colon, as
        /// in the "update:Home_UIView:" the go-home test expects.
        /// </summary>
        public override void OnUpdateUI(Type iDestroyUIClassTyps, params object[] iObject) { told.Add("update:" + iDestroyUIClassTyps.Name + ":" + string.Join(",", iObject)); }
        public override void OnEscKeyCalled() { told.Add("esc"); }
        public override void OnUIMessage(params object[] iObject) { told.Add("message:" + string.Join(",", iObject)); }
        /// <summary>
        /// Unity's Destroy completes at the end of the frame, so checks for a destroyed view come
        /// after a step.
        /// </summary>
        public override void OnDirectlyCloseThisUI() { Destroy(gameObject); }
        /// <summary>
        /// The first test shows the creator hands a view back only after UIInitEnd. Without this
        /// call, OpenOnStack's wait would never end.
        /// </summary>
        void Start() { UIInitEnd(); }
        /// <summary>
        /// Lets a test open a sub view through this view's CreateSubUI, which fills in the sub
        /// view's main view.
        /// </summary>
        public void OpenSubView<T>(string assetId, Action<T> done) where T : SubUIBase { CreateSubUI(assetId, done); }
    }

    public class NotingSubView : SubUIBase
    {
        /// <summary>
        /// Exposes m_underWhichMainUI so the sub view test can check which main view the sub view
        /// was opened under.
        /// </summary>
        public MainUIBase Main { get { return m_underWhichMainUI; } }
    }

    // Opens a stack view behind the loading screen, as the game does.
    static T OpenOnStack<T>(string assetId, params object[] args) where T : MainUIBase
    {
        // Set by the creator's callback. It stays null until the view has finished its init.
        T opened = null;
        // The loading screen goes up before the create call and comes down after it, as the game
        // does. The back-key test shows Escape is ignored while it shows.
        Singleton<LoadingViewModule>.Ins.Loading(true, true);
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<T>(assetId, v => opened = v, args);
        // Runs up to 1000 frames until the callback fires. If it never does, the NotNull check
        // below fails.
        EngineHost.Run(1000, () => opened != null);
        Singleton<LoadingViewModule>.Ins.Loading(false, true);
        Assert.NotNull(opened);
        return opened;
    }

    static void Click(GameObject go)
    {
        // Calls the handler directly without any raycast. A GameObject lacking BtnClickEvent
        // throws here.
        go.GetComponent<BtnClickEvent>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    [Fact]
    public void A_view_created_on_the_stack_gets_its_script_then_after_UIInitEnd_is_pushed_fitted_and_handed_back()
    {
        BootToTheLanguageChoice();
        Singleton<LoadingViewModule>.Ins.Loading(true, true);
        Login_Main_BG_UIView opened = null;
        Singleton<UIPrefabCreatorModule>.Ins.CreateUI_OnStack<Login_Main_BG_UIView>("Login_Main_BG", v => opened = v);
        // Only the copy with no parent matches, which is the fresh copy before it is moved under
        // UI_Stack.
        Func<Login_Main_BG_UIView> added = () => UnityEngine.Object.FindObjectsOfType<Login_Main_BG_UIView>().FirstOrDefault(v => v.transform.parent == null);

        // The prefab copy carries the script and waits, children parked off screen, until the view's UIInitEnd.
        EngineHost.Run(1000, () => added() != null);
        Login_Main_BG_UIView view = added();
        Assert.NotNull(view);
        // Before UIInitEnd the view exists but has not been handed back.
        Assert.Null(opened);
        // Until init ends, the first child sits at the off-screen offset.
        Assert.Equal(RPSUtility.UI.Const_RectTransform_OutScreen_localPosition, ((RectTransform)view.transform.GetChild(0)).offsetMin);

        // Start runs UIInitEnd within these frames, and only then is the view pushed and handed
        // back.
        EngineHost.Run(10, () => opened != null);
        Assert.Same(view, opened);
        Assert.Equal("UI_Stack", opened.transform.parent.name);
        Assert.Equal(typeof(Login_Main_BG_UIView), Singleton<UIViewStackModule>.Ins.GetStackToppestMainUI());
        Assert.Same(Singleton<CameraModule>.Ins.Camera2D, opened.GetComponent<Canvas>().worldCamera);
        // Both offsets back at zero mean the parked child was fitted into place on push.
        Assert.Equal(Vector2.zero, ((RectTransform)opened.transform.GetChild(0)).offsetMin);
        Assert.Equal(Vector2.zero, ((RectTransform)opened.transform.GetChild(0)).offsetMax);
    }

    [Fact]
    public void Closing_the_top_view_shows_the_one_under_it_and_tells_it_on_the_next_frame_what_closed()
    {
        BootToTheLanguageChoice();
        NotingView under = OpenOnStack<NotingView>("Login_Main_BG", "first");
        Assert.Equal(new[] { "create:first" }, under.told);
        Login_Main_BG_UIView top = OpenOnStack<Login_Main_BG_UIView>("Login_Main_BG");
        // Opening a view on top deactivates the one under it.
        Assert.False(under.gameObject.activeSelf);

        Singleton<UIViewStackModule>.Ins.DesrtoyUI(top.gameObject, "back");
        // The refresh is not delivered inside the destroy call; the list still holds only the
        // create entry.
        Assert.Single(under.told);
        EngineHost.Step();
        // Unity's overloaded equality makes a destroyed view compare equal to null.
        Assert.True(top == null);
        Assert.True(under.gameObject.activeSelf);
        // The refresh names the closed type and passes along the "back" argument given to
        // DesrtoyUI.
        Assert.Equal("update:Login_Main_BG_UIView:back", under.told.Last());
        Assert.Equal(typeof(NotingView), Singleton<UIViewStackModule>.Ins.GetStackToppestMainUI());
    }

    [Fact]
    public void The_back_key_reaches_the_top_view_only_while_no_loading_screen_shows()
    {
        BootToTheLanguageChoice();
        NotingView top = OpenOnStack<NotingView>("Login_Main_BG");

        Singleton<LoadingViewModule>.Ins.Loading(true, true);
        EngineHost.PressKey(KeyCode.Escape);
        // Two frames are enough for the key to be handled, so its absence here shows it was
        // dropped, not delayed.
        EngineHost.Run(2);
        Assert.DoesNotContain("esc", top.told);

        Singleton<LoadingViewModule>.Ins.Loading(false, true);
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(2);
        Assert.Equal("esc", top.told.Last());
    }

    [Fact]
    public void A_view_message_reaches_the_open_view_of_that_type_on_the_next_frame()
    {
        BootToTheLanguageChoice();
        // Passing true also searches inactive children.
        Login_Main_BG_UIView background = GameObject.Find("V_UIView/UI_Stack").GetComponentInChildren<Login_Main_BG_UIView>(true);
        Assert.NotNull(background);

        // The login background closes on any message.
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Login_Main_BG_UIView>();
        // The message is asynchronous: right after sending, the view still exists.
        Assert.False(background == null);
        EngineHost.Step();
        Assert.True(background == null);
    }

    [Fact]
    public void A_view_message_reaches_every_open_view_of_the_type_and_none_of_another()
    {
        BootToTheLanguageChoice();
        NotingView first = OpenOnStack<NotingView>("Login_Main_BG");
        NotingView second = OpenOnStack<NotingView>("Login_Main_BG");
        // Later asserts skip the entries recorded before the messages, such as each view's create
        // entry.
        int before = first.told.Count;

        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<NotingView>(7, "x");
        // Sent to a type with no open instance, this must not reach either NotingView.
        Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<Home_UIView>(8);
        EngineHost.Step();
        Assert.Equal(new[] { "message:7,x" }, first.told.Skip(before));
        Assert.Equal("message:7,x", second.told.Last());
        // A second frame adds nothing, so each message is delivered once.
        EngineHost.Step();
        Assert.Equal(new[] { "message:7,x" }, first.told.Skip(before));
    }

    [Fact]
    public void A_view_closed_in_the_frame_a_message_to_it_was_sent_is_not_told_but_the_other_view_is()
    {
        BootToTheLanguageChoice();
        NotingView closed = OpenOnStack<NotingView>("Login_Main_BG");
        NotingView open = OpenOnStack<NotingView>("Login_Main_BG");
        int before = closed.told.Count;

        // After this frame's messages went out, a message is sent and one of its receivers closes.
        open.StartCoroutine(AfterAFrame(() =>
        {
            Singleton<UIViewMessage>.Ins.SendUIMessageToActiveUI_AsyncOneToOne<NotingView>(7);
            closed.OnDirectlyCloseThisUI();
        }));
        EngineHost.Run(2);
        Assert.True(closed == null);
        // The managed list outlives the destroyed GameObject, so it can still be read to prove no
        // message arrived.
        Assert.Equal(before, closed.told.Count);
        Assert.Equal("message:7", open.told.Last());
    }

    static System.Collections.IEnumerator AfterAFrame(Action act)
    {
        // Yielding null resumes on the next frame.
        yield return null;
        act();
    }

    [Fact]
    public void A_name_lookup_gives_each_name_its_own_place_and_null_for_a_missing_or_repeated_name()
    {
        // Plain GameObjects need no boot; GetGOs only searches the transform's children.
        GameObject root = new GameObject("Root");
        foreach (string name in new[] { "A", "Twin", "Twin", "B" })
            new GameObject(name).transform.SetParent(root.transform);

        GameObject[] found = root.transform.GetGOs("A", "Missing", "Twin", "B");
        // One slot is returned per asked name, in order: "Missing" has no child and "Twin" has
        // two, so both give null.
        Assert.Equal(new[] { "A", null, null, "B" }, found.Select(g => g == null ? null : g.name));
    }

    [Fact]
    public void A_click_calls_the_buttons_action_unless_it_ends_a_long_press()
    {
        BootToTheLanguageChoice();
        GameObject button = new GameObject("Btn_Test");
        int clicks = 0;
        // The new object has no BtnClickEvent, so this call adds one.
        ExtendFunction.GetorAddComponent<BtnClickEvent>(button).OnBtnClickCall = () => clicks++;
        Click(button);
        Assert.Equal(1, clicks);

        LongPressEvent press = button.AddComponent<LongPressEvent>();
        press.OnPointerDown(new PointerEventData(EventSystem.current));
        // Holds the pointer down for up to 30 frames until the press turns into a long press.
        EngineHost.Run(30, () => press.LongPressStatus == LongPressEvent.eStatus.LongPressing);
        Assert.Equal(LongPressEvent.eStatus.LongPressing, press.LongPressStatus);
        press.OnPointerUp(new PointerEventData(EventSystem.current));
        Click(button);
        // The click that ends a long press is swallowed, so the count stays at 1.
        Assert.Equal(1, clicks);

        // The step lets the press state clear before a fresh press begins.
        EngineHost.Step();
        press.OnPointerDown(new PointerEventData(EventSystem.current));
        EngineHost.Step();
        Click(button);
        // A press held only one frame does not block the click, so the count rises to 2.
        Assert.Equal(2, clicks);

        // A quick tap, down and up in one frame: no long press follows.
        press.OnPointerUp(new PointerEventData(EventSystem.current));
        EngineHost.Step();
        press.OnPointerDown(new PointerEventData(EventSystem.current));
        press.OnPointerUp(new PointerEventData(EventSystem.current));
        EngineHost.Run(30);
        // After down and up in the same frame, 30 frames pass without the status leaving None.
        Assert.Equal(LongPressEvent.eStatus.None, press.LongPressStatus);
    }

    [Fact]
    public void A_button_with_a_custom_object_passes_it_with_true_and_a_toggle_passes_its_state()
    {
        BootToTheLanguageChoice();
        List<string> got = new List<string>();
        GameObject button = new GameObject("Btn_Item");
        // A plain button passes true together with its object, giving "True:42".
        button.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj(42, (bool on, int item) => got.Add(on + ":" + item));
        Click(button);

        GameObject toggleGo = new GameObject("Toggle_Item");
        Toggle toggle = toggleGo.AddComponent<Toggle>();
        toggle.isOn = false;
        toggleGo.AddComponent<BtnClickEvent>().SetBtnClick_CallWithCustomObj("tab", (bool on, string item) => got.Add(on + ":" + item));
        // Click calls BtnClickEvent directly and does not flip the Toggle, so the state it passes
        // is the false set above.
        Click(toggleGo);

        Assert.Equal(new[] { "True:42", "False:tab" }, got);
    }

    [Fact]
    public void The_system_dialog_shows_its_text_and_its_confirm_button_runs_the_command_and_closes_it()
    {
        BootToTheLanguageChoice();
        bool confirmed = false;
        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView("Title", "Content", () => confirmed = true);
        // The alpha loading flag goes up as soon as the dialog is asked for. The wait below also
        // waits for it to drop.
        Assert.True(Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading);
        Func<SystemDialog_Text_UIView> dialog = () => UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>();
        EngineHost.Run(1000, () => dialog() != null && !Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading);

        SystemDialog_Text_UIView view = dialog();
        Assert.Equal("UI_None_Stack", view.transform.parent.name);
        // "Tilte" and "ConfrimBtn_Text" are the prefab's own child names.
        Assert.Equal("Title", Child(view, "Tilte").GetComponent<Text>().text);
        Assert.Equal("Content", Child(view, "Text_content").GetComponent<Text>().text);
        Assert.Equal(GameText_BeforeLoadSettings.confirm_text, Child(view, "ConfrimBtn_Text").GetComponent<Text>().text);
        Assert.True(Child(view, "Btn_confirm").activeSelf);
        Assert.False(Child(view, "Btn_cancel").activeSelf);

        Click(Child(view, "Btn_confirm"));
        EngineHost.Step();
        Assert.True(confirmed);
        Assert.True(view == null);
    }

    [Fact]
    public void The_two_button_dialog_runs_only_the_chosen_side_and_the_back_key_means_the_right_one()
    {
        BootToTheLanguageChoice();
        List<string> chosen = new List<string>();
        Func<SystemDialog_Text_UIView> open = () =>
        {
            Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView("T", "C", () => chosen.Add("left"), () => chosen.Add("right"));
            // Right after the show call, the module already reports the full dialog as existing.
            Assert.True(Singleton<SystemDialogModule>.Ins.isShowDialogTextUIViewFull_exist());
            EngineHost.Run(1000, () => UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>() != null && !Singleton<LoadingViewModule>.Ins.isSystemGlobalDialog_AlphaLoading);
            return UnityEngine.Object.FindObjectOfType<SystemDialog_Text_UIView>();
        };

        SystemDialog_Text_UIView dialog = open();
        Assert.True(Child(dialog, "Btn_ok").activeSelf);
        // The final list shows Btn_cancel runs the first (left) command.
        Click(Child(dialog, "Btn_cancel"));
        EngineHost.Step();
        Assert.True(dialog == null);

        dialog = open();
        EngineHost.PressKey(KeyCode.Escape);
        // Escape runs the second (right) command and closes the dialog.
        EngineHost.Run(3);
        Assert.True(dialog == null);
        Assert.Equal(new[] { "left", "right" }, chosen);
    }

    [Fact]
    public void Going_home_closes_every_stack_view_but_the_kept_ones_and_then_refreshes_the_top()
    {
        BootToTheLanguageChoice();
        Login_Main_LanguageChoose_UIView choice = UnityEngine.Object.FindObjectOfType<Login_Main_LanguageChoose_UIView>();
        NotingView kept = OpenOnStack<NotingView>("Login_Main_BG");
        Login_Main_BG_UIView top = OpenOnStack<Login_Main_BG_UIView>("Login_Main_BG");

        Singleton<UIViewStackModule>.Ins.Call_RetainedUI_OthersDirectlyDestroy(new List<Type> { typeof(NotingView) });
        // The kept view becomes the top as soon as the call returns.
        Assert.Equal(typeof(NotingView), Singleton<UIViewStackModule>.Ins.GetStackToppestMainUI());
        // The kept view's refresh comes within three frames and names Home_UIView as the closed
        // type, with no arguments.
        EngineHost.Run(3, () => kept.told.Last().StartsWith("update"));
        Assert.True(top == null);
        Assert.True(choice == null);
        // Passing true also counts inactive copies, so no background is left hidden on the stack.
        Assert.Null(GameObject.Find("V_UIView/UI_Stack").GetComponentInChildren<Login_Main_BG_UIView>(true));
        Assert.True(kept.gameObject.activeSelf);
        Assert.Equal("update:Home_UIView:", kept.told.Last());
    }

    [Fact]
    public void The_counted_loading_shows_until_every_Add_has_its_Sub()
    {
        BootToTheLanguageChoice();
        LoadingViewModule loading = Singleton<LoadingViewModule>.Ins;
        GameObject counted = Child(UnityEngine.Object.FindObjectOfType<LaowdingUI>(), "NormalLoadingCount");
        Assert.False(loading.isGameLogicLoading);

        loading.LoadingCount_Add();
        loading.LoadingCount_Add();
        loading.LoadingCount_Sub();
        // Two Adds and one Sub leave a count of one, so loading still shows.
        Assert.True(loading.isGameLogicLoading);
        Assert.True(counted.activeSelf);

        loading.LoadingCount_Sub();
        // The last Sub brings the count to zero and hides the counted loading.
        Assert.False(loading.isGameLogicLoading);
        Assert.False(counted.activeSelf);
    }

    [Fact]
    public void A_sub_view_gets_its_script_on_its_own_prefab_copy_and_knows_its_main_view()
    {
        BootToTheLanguageChoice();
        NotingView main = OpenOnStack<NotingView>("Login_Main_BG");
        NotingSubView sub = null;
        main.OpenSubView<NotingSubView>("System_JumpFrame", v => sub = v);
        EngineHost.Run(100, () => sub != null);
        Assert.NotNull(sub);
        Assert.Same(main, sub.Main);
        // The script sits on the "System_JumpFrame" copy itself, which carries its own Main/Btn_ok
        // children.
        Assert.NotNull(sub.transform.Find("Main/Btn_ok"));
    }

    [Fact]
    public void A_hint_shows_its_text_hides_itself_after_its_time_and_the_next_hint_reuses_the_view()
    {
        BootToTheLanguageChoice();
        // Passing true also finds a hidden hint, which the reuse check below needs.
        Func<Global_MainUI_Simple_Hint_New[]> hints = () => GameObject.Find("V_UIView/UI_None_Stack").GetComponentsInChildren<Global_MainUI_Simple_Hint_New>(true);
        Singleton<HintViewModule>.Ins.ShowText("Saved");
        EngineHost.Run(100, () => hints().Length > 0 && Child(hints()[0], "Text").GetComponent<Text>().text == "Saved");
        Global_MainUI_Simple_Hint_New hint = hints()[0];
        Assert.Equal("Saved", Child(hint, "Text").GetComponent<Text>().text);
        Assert.True(Child(hint, "Tip_animation").activeSelf);

        int shownAt = EngineHost.Frame;
        EngineHost.Run(300, () => !hint.gameObject.activeSelf);
        Assert.False(hint.gameObject.activeSelf);
        // The hint hides itself 60 to 66 frames after it is shown.
        Assert.InRange(EngineHost.Frame - shownAt, 60, 66);

        Singleton<HintViewModule>.Ins.ShowText("Again");
        // ShowText reactivates the existing hint within the same call, without a frame.
        Assert.True(hint.gameObject.activeSelf);
        Assert.Equal("Again", Child(hint, "Text").GetComponent<Text>().text);
        // No second hint view is created; the hidden one is reused.
        Assert.Single(hints());
    }
}

/*
 * Plays a story sequence by stepping through a list of StoryData rows, loaded by id, with a status
 * machine. Scene, actor, text, screen and audio sub-managers do the visible work. SetStatus runs
 * UpdateStatus at once, so a handler that sets another status chains synchronously. Sub-managers
 * report back through the ToState_* methods, and parallel pairs (scene/actor showing, actor/text
 * exiting) are joined by flags so a step moves on only after both report. OnCreateUISend must run
 * before Play. PlayStory polls until StoryEnd, then tears the UI down.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using ExcelEnum;

/// <summary>
/// 劇情表演UI
/// </summary>
public class Story_PerformUI : MainUIBase
{
    /// <summary>
    /// Base-class hooks are left empty, so Esc and direct close requests have no effect here.
    /// </summary>
    public override void OnDirectlyCloseThisUI() { }
    public override void OnEscKeyCalled() { }
    public override void OnUIMessage(params System.Object[] iObject) { }
    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params System.Object[] iObject) { }
    /// <summary>
    /// Each value is an index into m_layout_MainGO, so the names passed to GetGOs in Awake must
    /// follow this order.
    /// </summary>
    enum eMain
    {
        Root_SkipGO,
        UI_NextTip,
        Click_Group_Background,

        Root_Scene01,
        Root_Scene02,
        Root_Scene03,

        Group_SceneManager,
        Group_ActorManager,
        Group_TextManager,
        Group_ScreenManager,

        Click_HideMode,
        Click_EndHideMode,
    }

    GameObject[] m_layout_MainGO;

    StoryTextManager m_storyTextManager;
    StoryActorManager m_storyActorManager;
    StorySceneManager m_storySceneManager;
    StoryScreenManager m_storyScreenManager;
    StoryAudioManager m_storyAudioManager;

    StageSectionData m_sectionData;
    List<StoryData> m_list_storyData;

    int m_index_nowDialogue;                    // 當前讀取到的行位置
    const float FF_TIME_SCALE = 4f;             // 快轉時是原速度的多少倍
    const float TEXT_END_DELAY_TIME = 0.8f;     // 快轉時顯示文字結束後，到進入下一步的時間

    /// <summary>
    /// The scene/char and actor-exit/text-exit flags are join flags: the first report of a pair
    /// sets its flag, and the second, seeing it set, advances the status.
    /// </summary>
    bool m_isOpenFFMode,                        // 快轉功能開關
        m_isFFMode,                             // 是否快轉中
        m_isSceneEnd,                           // 場景是否播完
        m_isCharEnd,                            // 角色是否播完

        m_isActorExitEnd,                       // 角色結束播放
        m_isTextExitEnd,                        // 文字結束播放
        m_isShowCgOnlyModeNow;                  // 只顯示CG（隱藏介面）

    Image m_image_Background;
    List<SubUIBase> m_list_WaitSubUIPrepareOver; // 等待子UI初始化

    public enum eStatus
    {
        Start,
        InitText,
        InitTextEnd,
        Play,
        SceneEnd,
        ActorEnd,
        Text,
        TextEnd,
        Exit,
        ActorExitEnd,
        TextExitEnd,
        StepEnd,
        StoryEnd,
        PacketEnd
    }

    /// <summary>現在劇情播放狀態</summary>
    eStatus m_eStatus;

    GameObject m_clickGO_Skip;          // 點擊-跳過劇情時觸控的範圍物件
    Action m_playOverCallback;           // 播放完成的Callback

    /// <summary>
    /// Expects iObject[0] to be the story id string and iObject[1] the skip GameObject. The skip
    /// object is attached first because the Start status toggles it. The actor and scene managers
    /// are registered before their OnInitialSetting runs, because ReduceWaitSystem logs an error
    /// for any sub-UI not already in the list.
    /// </summary>
    public override void OnCreateUISend(params object[] iObject)
    {
        SetSkipGO(iObject[1] as GameObject);
        m_list_storyData = SettingsModule.Ins.GetSettingsList_ByKey<List<StoryData>>(ExcelEnum.StoryData.id, (string)iObject[0], true);
        // 等待初始化
        AddWaitSystem(StoryActorManager, StorySceneManager);
        SetStatus(eStatus.Start);
        // 初始化
        StorySceneManager.OnInitialSetting();
        StoryActorManager.OnInitialSetting();
        StoryTextManager.OnInitialSetting();
    }


    GameObject Layout(eMain ieMain)
    {
        return m_layout_MainGO[(int)ieMain];
    }
    #region 屬性區
    /// <summary>
    /// 劇情文字系統
    /// </summary>
    StoryTextManager StoryTextManager
    {
        get { return m_storyTextManager; }
    }
    /// <summary>
    /// 演員系統
    /// </summary>
    StoryActorManager StoryActorManager
    {
        get { return m_storyActorManager; }
    }
    /// <summary>
    /// 場景系統
    /// </summary>
    StorySceneManager StorySceneManager
    {
        get { return m_storySceneManager; }
    }
    /// <summary>
    /// 所有螢幕特效的系統
    /// </summary>
    StoryScreenManager StoryScreenManager
    {
        get { return m_storyScreenManager; }
    }
    /// <summary>
    /// 所有音效的系統
    /// </summary>
    StoryAudioManager StoryAudioManager
    {
        get { return m_storyAudioManager; }
    }
    #endregion
    #region Mono
    void Awake()
    {
        // "Scene_Bg" is the clickable background (Click_Group_Background); each other name maps to
        // the enum value at the same position.
        m_layout_MainGO = GetGOs(
            "Root_Skip",
            "Group_Tip_NextStep",
            "Scene_Bg",
            "Scene01",
            "Scene02",
            "Scene03",
            "StorySceneManager",
            "StoryActorManager",
            "StoryTextManager",
            "FullScreenManager");

        Layout(eMain.Click_Group_Background).AddComponent<BtnClickEvent>().OnBtnClickCall = OnClick_FullScreen;
        m_image_Background = Layout(eMain.Click_Group_Background).GetComponent<Image>();
        m_list_WaitSubUIPrepareOver = new List<SubUIBase>(5);
        // The audio manager is a plain object, not a component; it plays through an AudioSource
        // added to the actor manager's GameObject.
        m_storyAudioManager = new StoryAudioManager(Layout(eMain.Group_ActorManager).AddComponent<AudioSource>());
        m_storyTextManager = GetManager<StoryTextManager>(eMain.Group_TextManager);
        m_storyActorManager = GetManager<StoryActorManager>(eMain.Group_ActorManager);
        m_storySceneManager = GetManager<StorySceneManager>(eMain.Group_SceneManager);
        m_storyScreenManager = GetManager<StoryScreenManager>(eMain.Group_ScreenManager);
    }
    void Start()
    {
        // Casting to Vector2 drops z, so writing it back sets local z to 0 and y to -2, keeping x.
        var tVect2 = (Vector2)Layout(eMain.UI_NextTip).transform.localPosition;
        tVect2.y = -2f;
        Layout(eMain.UI_NextTip).transform.localPosition = tVect2;
    }
    private T GetManager<T>(eMain ieMain) where T : SubUIBase
    {
        var tManager = Layout(ieMain).GetComponent<T>();
        tManager.SetUnderWhichMainUI(this);
        return tManager;
    }
    #endregion
    #region 劇情播放
    /// <summary>
    /// 播放劇情直到結束
    /// </summary>
    IEnumerator PlayStory()
    {
        SetStatus(eStatus.InitText);
        // Polls once per frame; StoryEnd is reached either after the last StepEnd or from the skip
        // button.
        while (m_eStatus != eStatus.StoryEnd) { yield return null; }
        OnStoryEnd();
    }

    /// <summary>
    /// 等待顯示文字後進入下一步
    /// </summary>
    IEnumerator TextEndDelay() {
        // WaitForSeconds uses scaled time, and this runs only in fast-forward where timeScale is
        // 4, so the 0.8 s lasts about 0.2 s of real time.
        yield return new WaitForSeconds(TEXT_END_DELAY_TIME);
        SetStatus(eStatus.Exit);
    }

    /// <summary>
    /// 設定 SkipGO
    /// </summary>
    public void SetSkipGO(GameObject iClickGO_Skip) {
        m_clickGO_Skip = iClickGO_Skip;
        m_clickGO_Skip.transform.SetParent(Layout(eMain.Root_SkipGO).transform, false);
    }

    /// <summary>
    /// 播放劇情
    /// </summary>
    public void Play( Action iPlayOverCallback) {
        // The callback must be non-null; OnStoryEnd invokes it without a check.
        m_playOverCallback = iPlayOverCallback;
        LoadingViewModule.Ins.TipLoading(false, -1);
        StartCoroutine(PlayStory());
    }

    /// <summary>
    /// 設定快轉狀態
    /// </summary>
    void SetSkipStatus(bool iIsActive) {
        m_isFFMode = iIsActive;
        // Time.timeScale is global, so fast-forward speeds up everything in the game; StoryEnd
        // turns it back off.
        Time.timeScale = iIsActive ? FF_TIME_SCALE : 1f;
    }

    /// <summary>
    /// 設定劇情播放狀態
    /// </summary>
    public void SetStatus(eStatus ieStatus) {
        m_eStatus = ieStatus;
        UpdateStatus();
    }

    /// <summary>
    /// 處理狀態切換
    /// </summary>
    void UpdateStatus() {
        switch (m_eStatus) {
            case eStatus.Start: // 開始顯示
                // Resets to the first row and normal speed, and hides the next-step tip and skip
                // button until playback begins.
                m_index_nowDialogue = 0;
                SetSkipStatus(false);
                Layout(eMain.UI_NextTip).SetActive(false);
                m_clickGO_Skip.SetActive(false);
                StoryScreenManager.OnStartSetpSetting();
                break;
            case eStatus.InitText:
                // Background clicks are blocked while the text manager prepares the row; Text
                // re-enables them.
                m_image_Background.raycastTarget = false;
                m_clickGO_Skip.SetActive(true);
                StoryTextManager.OnInitTextStepSetting();
                break;
            case eStatus.InitTextEnd:
                SetStatus(eStatus.Play);
                break;
            case eStatus.Play:
                // The first step reads row 0, so the list must hold at least one row.
                m_isSceneEnd = m_isCharEnd = false;
                StoryAudioManager.PlayBg(CurrentStory);
                StoryAudioManager.PlayScene(CurrentStory);
                StorySceneManager.ShowScene();
                StoryActorManager.ShowActor();
                break;
            case eStatus.SceneEnd:
                // If ActorEnd arrives first, it only sets m_isCharEnd; SceneEnd then sees that
                // flag and enters Text. The return skips setting a flag once the step has
                // advanced.
                if (m_isCharEnd) { SetStatus(eStatus.Text); return; }
                m_isSceneEnd = true;
                break;
            case eStatus.ActorEnd:
                if (m_isSceneEnd) { SetStatus(eStatus.Text); return; }
                m_isCharEnd = true;
                break;
            case eStatus.Text:
                m_image_Background.raycastTarget = true;
                StoryAudioManager.PlayActor(CurrentStory, ()=> { StoryActorManager.PlaySpeaker(); });
                StoryTextManager.ShowText();
                break;
            case eStatus.TextEnd:
                // In fast-forward the step advances by itself after the delay; otherwise the tip
                // is shown and a click in OnClick_FullScreen advances it.
                if (m_isFFMode) { StartCoroutine(TextEndDelay()); }
                else { Layout(eMain.UI_NextTip).SetActive(true); }
                break;
            case eStatus.Exit:
                m_isActorExitEnd = m_isTextExitEnd = false;
                StoryActorManager.ActorExit();
                StoryTextManager.TextExit();
                break;
            case eStatus.ActorExitEnd:
                if (m_isTextExitEnd) { SetStatus(eStatus.StepEnd); return; }
                m_isActorExitEnd = true;
                break;
            case eStatus.TextExitEnd:
                if (m_isActorExitEnd) { SetStatus(eStatus.StepEnd); return; }
                m_isTextExitEnd = true;
                break;
            case eStatus.StepEnd:
                m_index_nowDialogue++;
                // With 3 rows, finishing index 2 makes it 3, which is not below 3, so the story
                // ends.
                if (m_index_nowDialogue >= m_list_storyData.Count) { SetStatus(eStatus.StoryEnd); return; }
                SetStatus(eStatus.InitText);
                break;
            case eStatus.StoryEnd:
                // Restores timeScale to 1 before teardown; PlayStory then sees StoryEnd and runs
                // OnStoryEnd.
                if (m_isFFMode) { SetSkipStatus(false); }
                m_clickGO_Skip.SetActive(false);
                break;
            case eStatus.PacketEnd:
                OnClick_FullScreen();
                break;
            default:
                throw new NotSupportedException("未知的劇情進行狀態類型：" + m_eStatus);
        }
    }

    /// <summary>
    /// 點擊背景動作
    /// </summary>
    void OnClick_FullScreen()
    {
        // Clicks act only in Text (speeds up the text) and TextEnd (advances); other statuses
        // ignore them.
        switch (m_eStatus) {
            case eStatus.Text: // 若文字顯示中，通知文字開始「快轉」
                StoryTextManager.TextFF();
                break;
            case eStatus.TextEnd: // 前往下一狀態
                SetStatus(eStatus.Exit);
                Layout(eMain.UI_NextTip).SetActive(false);
                break;
            case eStatus.PacketEnd:
                if (m_sectionData == null) {
                    Debug.Log("StorySystem.OnFullScreenClick()：純看劇情");
                    return;
                }
                break;
            default: break;
        }
    }

    /// <summary>
    /// 點擊快轉時觸發
    /// </summary>
    public void OnClickEvent_SkipStory() {
        if (m_isShowCgOnlyModeNow) {
            Debug.Log("StorySystem.OnFullScreenClick()：目前為拍照模式，不能操作快轉！");
            return;
        }
        // With fast-forward available, the button turns fast-forward off if it is on, or else
        // advances a step waiting at TextEnd. Without it, the button jumps straight to StoryEnd,
        // and PlayStory ends the story on its next check.
        if (m_isOpenFFMode) {
            if (m_isFFMode) {
                SetSkipStatus(false);
                return;
            }
            if (m_eStatus.Equals(eStatus.TextEnd))
                SetStatus(eStatus.Exit);
            Layout(eMain.UI_NextTip).SetActive(false);
        }
        else if (!m_eStatus.Equals(eStatus.StoryEnd)) {
            Layout(eMain.UI_NextTip).SetActive(false);
            SetStatus(eStatus.StoryEnd);
        }
    }

    /// <summary>
    /// 點擊隱藏介面功能按鈕
    /// </summary>
    public void OnClick_HideMode() {
        m_isShowCgOnlyModeNow = true;
        SwitchHidModeUI();
    }
    /// <summary>
    /// 關閉隱藏介面功能按鈕
    /// </summary>
    public void OnEndHideModeClick() {
        m_isShowCgOnlyModeNow = false;
        SwitchHidModeUI();
    }

    /// <summary>
    /// 劇情播放結束
    /// </summary>
    void OnStoryEnd()
    {
        // Sub-managers are stopped and hidden first. The rest waits for the screen mask coroutine:
        // BGM resumes, the caller's callback runs, and this UI's GameObject is destroyed.
        StoryActorManager.StopAllCoroutines();
        StoryActorManager.Close();
        StoryTextManager.SetActive(false);
        StoryAudioManager.StopAllAudio();
        StartCoroutine(StoryScreenManager.OpenMask(() =>
        {
            SoundModule.Ins.ResumeBGM();
            m_playOverCallback.Invoke();
            Destroy(this.gameObject);
        }));
    }

    /// <summary>
    /// 是否切換為隱藏模式
    /// </summary>
    void SwitchHidModeUI() {
        StoryTextManager.SetActive(!m_isShowCgOnlyModeNow);
        m_clickGO_Skip.SetActive(!m_isShowCgOnlyModeNow);
        Layout(eMain.UI_NextTip).SetActive(!m_isShowCgOnlyModeNow);
    }
    #endregion
    #region 取得相依物件區
    public GameObject GetRoot_Background()
    {
        return Layout(eMain.Click_Group_Background);
    }
    /// <summary>
    /// 劇情資料
    /// </summary>
    public List<StoryData> List_StorySetting { get { return m_list_storyData; } }

    /// <summary>
    /// 現在執行的劇情資料
    /// </summary>
    public StoryData CurrentStory { get { return List_StorySetting[m_index_nowDialogue]; } }
    #endregion

    #region 初始化區
    void AddWaitSystem(params SubUIBase[] iAry_SubUI) {
        m_list_WaitSubUIPrepareOver.AddRange(iAry_SubUI);
    }
    public void ReduceWaitSystem(SubUIBase iSubUIBase) {
        // A null or unregistered sub-UI, including one reported twice, is logged and does not
        // count toward completion.
        if (iSubUIBase == null) { Debug.LogError("Remove SubUI is Null!"); return; }
        if (!m_list_WaitSubUIPrepareOver.Remove(iSubUIBase)) {
            Debug.LogError("Remove SubUI : " + iSubUIBase + " faild!");
            return;
        }
        InitialEnd();
    }
    void InitialEnd() {
        // With two sub-UIs registered, the first report leaves one in the list and nothing
        // happens; the second empties it and UIInitEnd runs.
        if (m_list_WaitSubUIPrepareOver.Count == 0)
            UIInitEnd();
    }
    #endregion

    #region 系統狀態Call
    /// <summary>
    /// Entry points for the sub-managers to report that their part of the step is done; each only
    /// sets the matching status.
    /// </summary>
    public void ToState_ActorEnd() {
        SetStatus(eStatus.ActorEnd);
    }
    public void ToState_ActorExixtEnd() {
        SetStatus(eStatus.ActorExitEnd);
    }
    public void ToState_SceneEnd() {
        SetStatus(eStatus.SceneEnd);
    }
    public void ToState_InitTextEnd() {
        SetStatus(eStatus.InitTextEnd);
    }
    public void ToState_TextExitEnd() {
        SetStatus(eStatus.TextExitEnd);
    }
    public void ToState_TextEnd() {
        SetStatus(eStatus.TextEnd);
    }
    #endregion
}

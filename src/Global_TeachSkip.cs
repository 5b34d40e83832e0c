/*
 * Offers to skip the current tutorial step. Awake wires the confirm button, and a click hides the
 * pointer and opens a system dialog with two callbacks, then closes this view at once. The first
 * callback resets the skip timer and brings the pointer back. The second sends the skip packet. On
 * success, it ends a battle for one teaching ID, saves the temporary skip list to player prefs,
 * skips the step and removes the loading cover.
 */
using ExcelEnum;
using UnityEngine;

public class Global_TeachSkip : MainUIBase
{
    private GameObject m_btn;

    public override void OnCreateUISend(params object[] iObject)
    {
        //不用更新資料
    }

    public override void OnDirectlyCloseThisUI()
    {
        // A direct close takes the same self-destroy path as Escape.
        OnEscKeyCalled();
    }

    public override void OnEscKeyCalled()
    {
        DesrtoyUIView_MySelf();
    }

    public override void OnUIMessage(params object[] iObject)
    {
        //不會有任何訊息
    }

    public override void OnUpdateUI(System.Type iDestroyUIClassTyps, params object[] iObject)
    {
        //不用UpdateUI
    }

    // Use this for initialization
    void Awake()
    {
        m_btn = GetGO("Btn_confirm");

        m_btn.AddComponent<BtnClickEvent>().OnBtnClickCall = OnSkipClick;
        m_btn.GetComponent<BtnClickEvent>().InputID = "1";
    }

    void Start()
    {
        UIInitEnd();
    }

    void OnSkipClick()
    {
        //放按鈕播放音效
        Singleton<SoundModule>.Ins.PlaySE("01_ClickInto", string.Empty);

        //停止指標顯示
        var _th = Singleton<TeachingModule>.Ins;
        // The pointer stays hidden while the dialog is open. Only the first callback turns it back
        // on.
        _th.SetOnSkipFingerRoot(false);

        Singleton<SystemDialogModule>.Ins.ShowSystemDialogUIView(false, Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_teaching_title), Singleton<SettingsModule>.Ins.GetGameText(eGameText.DialogSentence.message_teaching_skip_process), () =>
        {
            _th.ReSetTempSkipTime();
            _th.SetOnSkipFingerRoot(true);
        }, () =>
        {
            // This loading cover is removed only in the success callback shown below.
            Singleton<LoadingViewModule>.Ins.AlphaLoading(true);

            Singleton<TeachingNetWorkModule>.Ins.SendTriggerTeachingCheckIDSkipPacket(_th.GetCurrentTeachingID(),
            () =>//成功
            {
                if (Singleton<TeachingModule>.Ins.GetCurrentTeachingID() == 890000101)
                {
                    Singleton<BattleCenter>.Ins.ForceEndBattle();
                    //強制終止答題戰鬥

                }
                _th.SetTempSkipListTeachingID(_th.GetCurrentTeachingID());
                // The temporary skip list is written under this key each time a skip succeeds.
                Singleton<PlayerPrefsModule>.Ins.SetIntArray("m_skipTriggerTeachingCheckIDList_Temp", _th.GetTempSkipTriggerTeachingCheckIDList.ToArray());
                _th.SkipTeachingProcess(_th.GetCurrentTeachingID());

                Singleton<LoadingViewModule>.Ins.AlphaLoading(false);
            });
        });

        // The view closes right after opening the dialog. The callbacks use the captured _th and
        // singletons, not this view.
        OnDirectlyCloseThisUI();
    }
}

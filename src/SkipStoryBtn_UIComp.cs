/*
 * Drives a story skip button: a coroutine that restarts itself each second updates a countdown
 * label, then enables the button and shows the skip text. Enabling or resetting stops earlier
 * coroutines and restarts from zero, and OnSkipClick attaches a handler that runs the caller's
 * action only while the button is interactable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SkipStoryBtn_UIComp : SubUIBase
{
    public float DistanceToTop = 0.0f;
    public float DistanceToRight = 0.0f;

    private StoryPlayModule m_storyPlayModule;
    private Text m_txt_countdown;
    private Button m_btn;
    private int m_second;

    private void Awake()
    {
        m_storyPlayModule = Singleton<StoryPlayModule>.Ins;
        // Turning off raycasts on the label lets clicks reach the button.
        m_txt_countdown = transform.Find("Button").GetComponent<Text>();
        m_txt_countdown.raycastTarget = false;
        m_btn = GetComponent<Button>();
        m_second = 0;
        UpdateCountdownTxt();
    }
    IEnumerator TimeCountDown()
    {
        UpdateCountdownTxt();
        yield return new WaitForSeconds(1f);

        if (m_storyPlayModule.IsStoryPlaying())
        {
            m_second--;

            if (m_second > 0)
            {
                // Each tick starts a fresh coroutine rather than looping, so StopAllCoroutines in
                // ResetCountdownTime ends the whole chain.
                StartCoroutine(TimeCountDown());
            }
            else
            {
                // With m_second reset to 0, the first tick drops it to -1, so the button is
                // enabled one second after a reset.
                m_btn.interactable = true;
                UpdateCountdownTxt();
            }
        }
        else
        {
            yield break;
        }
    }
    void UpdateCountdownTxt()
    {
        m_txt_countdown.text = m_second > 0 ?
            string.Format(GetGameText(eGameText.UIPhrase.StoryUI.wait_time_to_skip), m_second) :
            GetGameText(eGameText.UIPhrase.StoryUI.skip);
    }

    // The countdown starts whenever the button shows (the story view hides it until its text starts).
    void OnEnable()
    {
        ResetCountdownTime();
    }

    public void ResetCountdownTime()
    {
        StopAllCoroutines();
        m_second = 0;
        StartCoroutine(TimeCountDown());
    }
    public void OnSkipClick(System.Action iOnSkipClick)
    {
        var l_clickBtn = gameObject.AddComponent<BtnClickEvent>();
        l_clickBtn.OnBtnClickCall = () =>
        {
            PlaySE("01_ClickInto");
            // Disabling first means extra clicks run the action once until the countdown enables
            // it again.
            if (m_btn.interactable)
            {
                m_btn.interactable = false;
                iOnSkipClick.Invoke();
            }
        };
        l_clickBtn.InputID = "1";
    }
}

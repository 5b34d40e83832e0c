/*
 * Drives the text part of each story step for Story_PerformUI. OnInitTextStepSetting must run
 * first: it reads the current story line, decides whether the frame container stays visible,
 * clears the frame in use, and reports that init has finished. ShowText picks a frame prefab by
 * textBg and hands the line to it with OnTextEnd as the finish callback. TextFF skips ahead, and
 * TextExit clears the frame and reports the exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoryTextManager : SubUIBase
{

    #region Unity 序列化欄位

    [SerializeField] private Transform m_Group_TxtFrame;//包含文字框的容器物件
    [SerializeField] private List<StoryTextAbstract> m_lanrerel_TxtFrame;

    #endregion

    #region 參考物件

    private Story_PerformUI m_story_PerformUI;

    #endregion

    #region 一般欄位

    private StoryTextAbstract m_useDialogue;
    private StoryData m_storyData;
    /// <summary>
    /// The index is kept across lines, so a textBg of 10 or more reuses the previous frame. It
    /// starts at 0.
    /// </summary>
    private int m_last_idx_UseDialogue;


    #endregion

    #region 屬性

    private Story_PerformUI PerformUI {
        get {
            if (m_story_PerformUI == null) {
                m_story_PerformUI = m_underWhichMainUI as Story_PerformUI;
            }
            return m_story_PerformUI;
        }
    }

    #endregion

    #region 方法 - 初始設定

    /// <summary>
    /// 初始化 Scene
    /// </summary>
    public void OnInitialSetting()
    {
        m_useDialogue = null;
        ShowTextFrameParent(false);
    }

    #endregion

    #region 方法 - 步驟設定

    /// <summary>
    /// 初始化文字步驟的設定
    /// </summary>
    public void OnInitTextStepSetting()
    {
        m_storyData = PerformUI.CurrentStory;

        //開啟文字外框容器
        if (RPSUtility.Logic.IsFieldNull(m_storyData.text))
        {
            ShowTextFrameParent(false);
        }
        else
        {
            // m_useDialogue is checked before it is reset, so the container stays up only when the
            // previous step showed a frame.
            ShowTextFrameParent(m_useDialogue != null);
        }

        //指於為沒有使用的狀態
        m_useDialogue = null;
        PerformUI.ToState_InitTextEnd();
    }

    #endregion

    #region 方法 - 外部可召喚
    public void ShowText()
    {
        // A line with no text ends at once, so the step still advances.
        if (RPSUtility.Logic.IsFieldNull(m_storyData.text))
        {
            ShowTextFrameParent(false);
            OnTextEnd();
            return;
        }

        ShowTextFrameParent(true);

        //指定文字框演出方式（不同外框 Prefab）
        if (m_storyData.textBg < 10) {
            // Example: textBg 2 gives index 1, and only that frame is activated.
            m_last_idx_UseDialogue = m_storyData.textBg - 1;
            for (int i = 0; i < m_lanrerel_TxtFrame.Count; i++) {
                m_lanrerel_TxtFrame[i].gameObject.SetActive(i == m_last_idx_UseDialogue);
            }
        }

        m_useDialogue = m_lanrerel_TxtFrame[m_last_idx_UseDialogue];

        m_useDialogue.ShowText(m_storyData, OnTextEnd);
    }
    public void TextFF() {
        if (RPSUtility.Logic.IsFieldNull(m_storyData.text))
        {
            // With no text there is no frame to complete, so the step ends directly.
            OnTextEnd();
            return;
        }

        this.m_useDialogue.TextFF();
    }
    #endregion

    #region 關閉

    public void TextExit() {

        m_useDialogue = null;

        //進入下一個步驟
        PerformUI.ToState_TextExitEnd();
    }
    #endregion

    #region 方法 - OnTextEnd()
    private void OnTextEnd()
    {
        PerformUI.ToState_TextEnd();
    }

    /// <summary>
    /// 開啟 - 文字框容器
    /// </summary>
    private void ShowTextFrameParent(bool isActive)
    {
        m_Group_TxtFrame.gameObject.SetActive(isActive);
    }
    #endregion
    public void SetActive(bool iIsActive) {
        this.gameObject.SetActive(iIsActive);
    }

}

/*
 * Base for the story text frames. A subclass's ShowText stores m_storyData and
 * m_action_storyTxtEnd and then calls SetText. SetText formats the line, swaps in the colour tags
 * and starts a typewriter that calls TextEnd when it finishes. TextFF completes the typewriter and
 * calls TextEnd straight away.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class StoryTextAbstract : MonoBehaviour
{
    #region Unity 序列化欄位

    [SerializeField] protected Text m_storyTxt;

    [SerializeField] protected Animation m_anim_ShakeDialogue;
    #endregion

    #region 參考物件

    /// <summary>
    /// Created on the first SetText call and reused after that. TextFF needs SetText to have run
    /// first.
    /// </summary>
    private TeldatiaTypeWriter writer;
    #endregion

    #region 其他欄位

    protected StoryData m_storyData;

    protected System.Action m_action_storyTxtEnd; //當結束時，要做的 function

    #endregion

    #region 常數

    /// <summary>
    /// Characters per second passed to the typewriter.
    /// </summary>
    private const int TYPE_PER_SECOND = 20;
    //抽換 UIStory 的文字標籤用
    protected const string H_TEXT_COLOR_BLACK = "[3E1E30]";
    protected const string TEXT_COLOR_BLACK = "[132426]";
    private const string TEXT_COLOR_WHITE = "[E8E8E8]";

    #endregion

    #region 抽象方法

    public abstract void ShowText(StoryData storyData, System.Action textEndFunc);

    #endregion

    #region 公開方法

    public void TextFF()
    {
        writer.Complete();
        TextEnd();
    }

    #endregion

    #region 信件文字設定

    protected void SetText()
    {
        if (writer == null)
        {
            //新增文字框動畫
            writer = m_storyTxt.gameObject.AddComponent<TeldatiaTypeWriter>();
        }

        string _storyText = Utility.GetTextByNewLineSymbol(StoryTxtParse.TextFormat(m_storyData));
        SetTextColor(ref _storyText);

        writer.StartWriter(_storyText, TYPE_PER_SECOND, TextEnd, false);
        Debug.Log("StoryTextAbstract.SetText()：「文字框文字」=" + _storyText);
    }

    /// <summary>
    /// 設定文字顏色
    /// </summary>
    private void SetTextColor(ref string iRef_StoryText)
    {
        // The base colour is white so that the inline colour tags decide the final tint.
        m_storyTxt.color = Color.white;

        switch ((StoryEnum.eTextFrame)m_storyData.textBg)
        {
            case StoryEnum.eTextFrame.Dialog:
                // Only the Dialog frame (textBg 1) uses H_TEXT_COLOR_BLACK. Every other frame uses
                // TEXT_COLOR_BLACK.
                iRef_StoryText = iRef_StoryText.Replace("[000000]", H_TEXT_COLOR_BLACK);
                break;
            default:
                iRef_StoryText = iRef_StoryText.Replace("[000000]", TEXT_COLOR_BLACK);
                break;
        }
        iRef_StoryText = iRef_StoryText.Replace("[FFFFFF]", TEXT_COLOR_WHITE);
    }

    private void TextEnd()
    {
        // With no stored callback the end goes unreported.
        if (m_action_storyTxtEnd != null)
        {
            m_action_storyTxtEnd();
            Debug.Log("StoryTextAbstract.TextEnd()：對話結束！");
        }
    }

    #endregion

    #region 名牌設定

    protected void SetSpeakerTextColor(Text iSpeakerText)
    {

    }

    #endregion

}

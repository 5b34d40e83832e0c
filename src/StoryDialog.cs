/*
 * Displays one story line in a dialogue frame. It checks the callback and the data, keeps both for
 * the base class, and works out the speaker's side: the speaker counts as right only when it
 * equals the right slot, and as left otherwise. It then sets the name plate's text and position
 * and hands off to the base SetText typewriter, which calls the stored callback when the line
 * finishes. A textBg of 10 also plays the dialogue shake animation before the text starts.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class StoryDialog : StoryTextAbstract
{
    #region Unity 序列化欄位

    [SerializeField] private Text m_speakerName;

    #endregion
    #region 常數

    //左右名牌顯示時的 x 軸距離，依平台調整
    private int NAME_DIS_X
    {
        // The name plate is mirrored around x = 0. It sits at -442 or +442, or at -383 or +383
        // when iPhoneX mode is on.
        get
        {
            //iPhoneX 為 383（故意靠內）
            if (TeldatiaDefineStatic.IsiPhoneXMode)
            {
                return 383;
            }
            else
            {
                return 442;
            }
        }
    }

    #endregion

    #region 公開方法

    public override void ShowText(StoryData iStoryData, System.Action iTextEndFunc)
    {
        Init();

        // With no callback the method returns without advancing anything, so the story step never
        // reports that it has ended.
        if (iTextEndFunc == null)
        {
            Debug.LogError("StoryDialog.ShowText()：沒有傳入textEndFunc！");
            return;
        }

        //沒有劇本資料時，直接播下個劇本
        if (iStoryData == null)
        {
            Debug.LogWarning("StoryDialog.ShowText()：沒有傳入StoryData！");
            // With missing data the callback fires at once and no text is shown, so the performer
            // moves straight to its next state.
            iTextEndFunc();
            return;
        }

        //記下
        m_storyData = iStoryData;
        m_action_storyTxtEnd = iTextEndFunc;

        //由 StoryData.speaker 得知角色方向
        StoryEnum.eDirect eDirect = StoryEnum.eDirect.Left;
        // A speaker that matches neither slot still falls back to Left. It only produces the
        // warning.
        if (iStoryData.right.Equals(iStoryData.speaker))
        {
            eDirect = StoryEnum.eDirect.Right;
        }
        else if (!iStoryData.left.Equals(iStoryData.speaker))
        {
            Debug.LogWarning("StoryDialog.ShowText()：左邊、右邊或者中間角色都不是 speaker！");
        }

        //0. 劇情演出
        if(iStoryData.textBg == 10){
            m_anim_ShakeDialogue.Play();
        }
        //1. 設定名牌
        SetName(eDirect);
        //2. 設定底座
        SetBg(eDirect);
        //3. 設定台詞
        SetText();
    }

    #endregion

    #region 初始設定
    private void Init()
    {

    }
    #endregion

    #region 對話框設定

    /// <summary>
    /// The plate name comes from specailName whenever that is set, and otherwise from the role's
    /// name. When there is no speaker, specailName is required.
    /// </summary>
    private void SetName(StoryEnum.eDirect ieDirect)
    {
        // 名牌與 Text 物件，Text -> 名牌 -> 群組
        GameObject name = m_speakerName.transform.parent.gameObject;

        //□使用 StoryData.speaker
        if (RPSUtility.Logic.IsFieldNull(m_storyData.speaker.ToString()))
        {
            //沒有 speaker 但有指定 specailName 時比較不會 Missing
            if (RPSUtility.Logic.IsFieldNull(m_storyData.specailName))
            {
                Debug.LogWarning("StoryDialog.SetName()：storyData「ID = " + m_storyData.id + "」沒有填 speaker 與 specailNamem。啟動防呆機制：默認不顯示名牌。");
                //不算 Missing，因為沒有指定。但對不會沒有加入 speaker 這動作表示懷疑
                m_speakerName.text = string.Empty;

                //防呆機制：關閉名牌
                name.SetActive(false);
                // The early return skips the colour and position setup as well, so the plate stays
                // hidden until a later line shows a name.
                return;
            }
            else
            {
                m_speakerName.text = StoryTxtParse.SpecailNameFormat(m_storyData);
            }
        }
        //□確定有使用 speaker，且是存在的 ID
        else
        {
            //確認角色存在
            RoleInfoData roleSetting = RPSUtility.Logic.GetRoleInfoData(m_storyData.speaker);
            if (roleSetting == null)
            {
                Debug.LogWarning("StoryDialog.SetName()：storyData.speaker「ID =" + m_storyData.speaker + "」不在 MOM_Settings.PartnerData 內，請檢查 MOM_Story_Settings.IndexGroup.角色名稱 與 MOM_Settings.PartneData 的角色清單是否一致！");
                m_speakerName.text = string.Empty;
                // Only the text is cleared here. The plate keeps its previous active state and
                // position.
                return;
            }

            //確認是否指定名牌名稱
            if (RPSUtility.Logic.IsFieldNull(m_storyData.specailName))
            {
                //確認 MOM_Settings.PartnerData.IndexGroup 角色 name 屬性
                m_speakerName.text = roleSetting.name;
            }
            else
            {
                m_speakerName.text = StoryTxtParse.SpecailNameFormat(m_storyData);
            }
        }
        SetSpeakerTextColor(m_speakerName);

        // 移動名牌的 x 軸距離
        Vector3 pos = name.transform.localPosition;
        switch (ieDirect)
        {
            case StoryEnum.eDirect.Left:
                pos.x = -NAME_DIS_X;
                break;
            case StoryEnum.eDirect.Right:
                pos.x = NAME_DIS_X;
                break;
            default:
                throw new System.NotSupportedException("未知的角色方向：" + ieDirect);
        }
        // The position is set before SetActive(true), so the plate never shows a frame at its old
        // side.
        name.transform.localPosition = pos;

        //□名牌設定完成，開啟顯示
        name.SetActive(true);
    }

    #endregion
    
    private void SetBg(StoryEnum.eDirect ieDirect)
    {
    }
}

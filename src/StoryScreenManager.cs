/*
 * Fades a full-screen mask in, from transparent to fully opaque in the mask image's own colour.
 * Awake records both colours once. OnStartSetpSetting hides the mask, and the OpenMask coroutine
 * fades it in over one second and then runs the caller's callback.
 */
using System.Collections;
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 劇情畫面的遮罩組件，以黑畫面漸入遮住畫面
/// </summary>
public class StoryScreenManager : SubUIBase
{

    #region Unity 序列化欄位

    [SerializeField] private Image m_img_Mask;

    #endregion
    #region 一般欄位

    //遮罩的漸明顏色
    private Color m_color_InitialMask;
    //遮罩的顏色
    private Color m_color_EndMask;

    #endregion

    #region 常數

    private const float MASK_FADE_IN_ANIM_LENGTH = 1f;

    #endregion

    #region Unity 事件函式
    //Unity 事件 - Awake，初始化
    private void Awake()
    {
        //記下顏色
        m_color_InitialMask = m_img_Mask.color;
        // Only the alpha differs between the start and end colours. The RGB comes from the image
        // as set in the scene.
        m_color_InitialMask.a = 0f;
        m_color_EndMask = m_color_InitialMask;
        m_color_EndMask.a = 1f;
    }

    #endregion

    #region 開啟設定

    /// <summary>
    /// 開啟時的設定
    /// </summary>
    public void OnStartSetpSetting()
    {
        // Only the Image is disabled, so OpenMask can enable it again later without reactivating
        // the GameObject.
        m_img_Mask.enabled = false;
    }

    #endregion

    #region 方法 -  遮罩

    /// <summary>
    /// 打開遮罩
    /// </summary>
    public IEnumerator OpenMask(System.Action iCallback)
    {
        m_img_Mask.enabled = true;
        // Resets to transparent on every call, so repeated opens fade in again from the start.
        m_img_Mask.color = m_color_InitialMask;
        // 開遮罩
        HOTween.To(m_img_Mask, MASK_FADE_IN_ANIM_LENGTH, new TweenParms()
                                                        .Prop("color", m_color_EndMask)
                                                        .Ease(Holoville.HOTween.EaseType.EaseInQuad));

        // The wait matches the tween length, so the callback runs when the mask is fully opaque.
        // It must be driven by StartCoroutine.
        yield return new WaitForSeconds(MASK_FADE_IN_ANIM_LENGTH);
        if (iCallback != null)
        {
            iCallback();
        }
    }

    #endregion

    #region 方法 - 觸碰提示

    public void OpenTouchMessage(bool isTouchToBattle)
    {
    }

    private void OnClick()
    {
        
    }
    #endregion

}

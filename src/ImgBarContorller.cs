/*
 * Sizes a bar image along one axis as a fraction of the size it had at Awake, clamping the
 * fraction to 0..1 and keeping the last clamped value for GetRate.
 */
using UnityEngine;

public class ImgBarContorller : SubUIBase
{
    RectTransform m_barImgRectTrans;
    float m_width, m_hight;
    float m_cacheRate;
    private void Awake()
    {
        m_barImgRectTrans = GetComponent<RectTransform>();
        m_width = m_barImgRectTrans.sizeDelta.x;
        m_hight = m_barImgRectTrans.sizeDelta.y;
    }

    /// <summary>
    /// Clamps and caches the rate, so 1.3 becomes 1 and -0.2 becomes 0.
    /// </summary>
    float TranslateInputRateRange(float iRate)
    {
        if (iRate > 1)
        {
            iRate = 1;
        }
        else if (iRate < 0)
        {
            iRate = 0;
        }
        m_cacheRate = iRate;
        return iRate;
    }

    public void SetWidthBy(float iRate)
    {
        m_barImgRectTrans.sizeDelta = new Vector2(TranslateInputRateRange(iRate) * m_width, m_hight);
    }

    public void SetHightBy(float iRate)
    {
        m_barImgRectTrans.sizeDelta = new Vector2(m_width, TranslateInputRateRange(iRate) * m_hight);
    }

    public float GetRate()
    {
        return m_cacheRate;
    }
}

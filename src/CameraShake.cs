using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: Shake(index) moves the local position randomly by the strength of
/// that preset for shakeDuration seconds, then puts it back; StopShakingTheCamera puts it back at once.
/// </summary>
public class CameraShake : MonoBehaviour
{
    /// <summary>
    /// Strength of each shake preset in local units; index 0 is the default shake. Set on the camera prefab.
    /// </summary>
    public float[] shakeAmounts = new float[] { 0.1f };
    public float shakeDuration = 0.3f;

    private bool m_IsShaking;
    private float m_TimeLeft;
    private float m_Amount;
    private Vector3 m_OriginalPosition;

    public void Shake(int iIndex)
    {
        if (!m_IsShaking)
        {
            m_OriginalPosition = transform.localPosition;
        }
        m_Amount = shakeAmounts[Mathf.Clamp(iIndex, 0, shakeAmounts.Length - 1)];
        m_TimeLeft = shakeDuration;
        m_IsShaking = true;
    }

    public void StopShakingTheCamera()
    {
        if (m_IsShaking)
        {
            transform.localPosition = m_OriginalPosition;
            m_IsShaking = false;
        }
    }

    void Update()
    {
        if (!m_IsShaking)
        {
            return;
        }
        m_TimeLeft -= Time.deltaTime;
        if (m_TimeLeft <= 0f)
        {
            StopShakingTheCamera();
            return;
        }
        transform.localPosition = m_OriginalPosition + Random.insideUnitSphere * m_Amount;
    }
}

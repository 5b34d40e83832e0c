using UnityEngine;

/// <summary>
/// Battle camera of the boss battles (global fight, Yimo, co-battle), added to the boss camera or to
/// its rig: it shakes through the CameraShake below it and plays the camera animations.
/// </summary>
public class GlobalCameraCtrl : MonoBehaviour
{
    public Camera ThisCamera;

    private CameraShake m_CameraShake;

    void Awake()
    {
        ThisCamera = GetComponentInChildren<Camera>();
        m_CameraShake = GetComponentInChildren<CameraShake>();
    }

    public void ShakeCamera()
    {
        ShakeCamera(0);
    }

    public void ShakeCamera(int iIndex)
    {
        if (m_CameraShake != null)
        {
            m_CameraShake.enabled = true;
            m_CameraShake.Shake(iIndex);
        }
    }

    public void StopShake()
    {
        if (m_CameraShake != null)
        {
            m_CameraShake.enabled = true;
            m_CameraShake.StopShakingTheCamera();
        }
    }

    /// <summary>
    /// Plays a state on the animator of the camera rig (this object or the nearest one above it).
    /// </summary>
    public void PlayAnimaOnCamera(string iState)
    {
        Animator tAnimator = GetComponentInParent<Animator>();
        if (tAnimator != null)
        {
            tAnimator.Play(iState);
        }
    }

    /// <summary>
    /// Plays a state on the animator of the camera object itself.
    /// </summary>
    public void PlayAnimaOnLocalCamera(string iState)
    {
        if (ThisCamera == null)
        {
            return;
        }
        Animator tAnimator = ThisCamera.GetComponent<Animator>();
        if (tAnimator != null)
        {
            tAnimator.Play(iState);
        }
    }
}

using UnityEngine;

/// <summary>
/// Keeps a UI object (HUD bar, damage number, name plate) over a 3D target: each frame the target's
/// screen point under gameCamera is placed under uiCamera. With OneRun it is placed once and the
/// component disables itself. gameCamera defaults to the main camera, uiCamera to the 2D camera.
/// </summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    public bool OneRun;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        if (gameCamera == null)
        {
            gameCamera = Camera.main;
        }
        if (uiCamera == null)
        {
            uiCamera = Singleton<CameraModule>.Ins.Camera2D;
        }
        if (gameCamera == null || uiCamera == null)
        {
            return;
        }

        Vector3 tScreenPoint = gameCamera.WorldToScreenPoint(target.position);
        Vector3 tPosition = uiCamera.ScreenToWorldPoint(new Vector3(tScreenPoint.x, tScreenPoint.y, 0f));
        tPosition.z = transform.position.z;
        transform.position = tPosition;

        if (OneRun)
        {
            enabled = false;
        }
    }
}

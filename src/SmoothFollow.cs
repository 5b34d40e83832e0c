// Stand-in for the standard-assets SmoothFollow camera script, with the project's own fields
// (distance and height ranges, the FOV settings, drag rotation), worked out from BattleCameraCtrl.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float distanceMin;
    public float distanceMax;
    public float height = 5f;
    public float heightMin;
    public float heightMax;
    public float heightDamping = 2f;
    public float MaxFOV;
    public float MinFOV;
    public float UnitFOV;
    public float ChangeAreaFOV;
    public float CameraZoomInSpeed;
    public float SkillZoomInSpeed;
    public float SkillTargetFOV;
    public bool canDragRotation;
    public float canDragRotationMax = 360f;
    public float canDragRotationMin = 360f;

    void LateUpdate()
    {
        if (target == null) return;
        float currentHeight = Mathf.Lerp(transform.position.y, target.position.y + height, heightDamping * Time.deltaTime);
        Place(currentHeight);
    }

    /// <summary>Moves the camera straight to where it is heading.</summary>
    public void SetFinalPos()
    {
        if (target == null) return;
        Place(target.position.y + height);
    }

    /// <summary>Zooms: moves distance and height inside their ranges by iValue.</summary>
    public void SetHightAndDistance(float iValue)
    {
        distance = Mathf.Clamp(distance - iValue, distanceMin, distanceMax);
        height = Mathf.Clamp(height - iValue, heightMin, heightMax);
    }

    void Place(float iHeight)
    {
        Vector3 pos = target.position - Quaternion.Euler(0, transform.eulerAngles.y, 0) * Vector3.forward * distance;
        transform.position = new Vector3(pos.x, iHeight, pos.z);
        transform.LookAt(target);
    }
}

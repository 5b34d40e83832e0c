using UnityEngine;

/// <summary>
/// 平滑相機 移動組件
/// </summary>
public class SmoothCameraMove : MonoBehaviour
{
    public Transform target;
    public float heightDamping = 0.001f;
    public float rotationDamping = 0.001f;

    private Vector3 m_pos;
    private Vector3 m_rotation;
    private float y_pos;
    private float z_pos;
    private float y_rotation;

    /// <summary>
    /// Stores the targets only. The movement happens over the following LateUpdate calls.
    /// </summary>
    public void SetPosAndRotation(Vector3 i_Pos, Vector3 i_Rota)
    {
        m_pos = i_Pos;
        m_rotation = i_Rota;
    }

    void LateUpdate()
    {
        // The target only acts as an on/off switch; its own position is never read.
        if (!target)
            return;

        float wantedHeight = 0.1f;
        // The velocity restarts at zero every frame and is shared by all three SmoothDamp calls,
        // with a smooth time of 0.1 s.
        float yVelocity = 0.0f;

        float currentHeight = Mathf.SmoothDamp(transform.localPosition.y, m_pos.y, ref yVelocity, wantedHeight);

        // Height, depth and yaw advance while any of them is still changing or off its target.
        // Once all three settle, updating stops.
        if (currentHeight != y_pos || transform.localPosition.z != m_pos.z || y_rotation != m_rotation.y)
        {
            y_pos = currentHeight;
            z_pos = Mathf.SmoothDamp(transform.localPosition.z, m_pos.z, ref yVelocity, wantedHeight);
            y_rotation = Mathf.SmoothDamp(y_rotation, m_rotation.y, ref yVelocity, wantedHeight);

            // Local x is forced to 0 and only yaw is applied, so any local x offset or pitch is
            // overwritten.
            transform.localPosition = new Vector3(0, y_pos, z_pos);
            transform.localRotation = Quaternion.Euler(0, y_rotation, 0);
        }
    }
}

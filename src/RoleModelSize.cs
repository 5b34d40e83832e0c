/*
 * Chooses a camera pose for a 3D role model from its height, measured as the UI root's local y
 * minus the main root's local y. Heights below 1.95 count as small, 1.95 up to 2.15 as middle, and
 * 2.15 or more as large. Middle sizes get the fixed base pose; other sizes scale a per-band offset
 * by how far the height is from 2. For a height of 1.8 the factor is 0.2, giving a y rotation of 2
 * − 0.866 = 1.134 and a position of (0, −0.2354, −0.2086). For a height of 2.5 the factor is 0.5,
 * giving a rotation of 4 and a position of (0, −0.217, −1.03). The modified positions always set x
 * to 0, not 1.1.
 */
using UnityEngine;

public class RoleModelSize
{
    private Vector3 M_Model_position = new Vector3(1.1f, -0.26f, -0.23f);
    private Vector3 M_rotate_Angle = new Vector3(0f, 2f, 0f);

    private float R_Large_delta = 4f;
    private float PY_Large_delta = 0.086f;
    private float PZ_Large_delta = -1.6f;

    private float R_Small_delta = -4.33f;
    private float PY_Small_delta = 0.123f;
    private float PZ_Small_delta = 0.107f;

    private float m_roleHeight;
    private float m_cache_diff = -1f;

    public RoleModelSize(GameObject iRole3DModel)
    {
        ActorRoots actorRoots = iRole3DModel.GetComponent<ActorRoots>();
        m_roleHeight = actorRoots.UI_Root.localPosition.y - actorRoots.Main_Root.localPosition.y;
    }

    public bool IsSamllSize()
    {
        return HeightDiff < 1.95f;
    }
    public bool IsMiddleSize()
    {
        return HeightDiff >= 1.95f && HeightDiff < 2.15f;
    }
    public bool IsLargeSize()
    {
        return HeightDiff >= 2.15f;
    }

    private float HeightDiff
    {
        get
        {
            return m_roleHeight;
        }
    }
    public Vector3 GetModelPos_OutRotate(out Vector3 iOut_Rotation)
    {
        if (IsSamllSize())
        {
            iOut_Rotation = ToModifyRotate(R_Small_delta);
            return ToModifyPos(PY_Small_delta, PZ_Small_delta);
        }
        else if (IsMiddleSize())
        {
            iOut_Rotation = M_rotate_Angle;
            return M_Model_position;
        }
        else
        {
            iOut_Rotation = ToModifyRotate(R_Large_delta);
            return ToModifyPos(PY_Large_delta, PZ_Large_delta);
        }
    }
    private float CoeffDiff
    {
        get
        {
            // A negative value means not yet computed; once it is computed the value is never
            // negative, so it is worked out only once.
            if (m_cache_diff < 0f)
            {
                if (IsMiddleSize())
                {
                    m_cache_diff = 1f;
                }
                else
                {
                    m_cache_diff = Mathf.Abs(HeightDiff - 2f);
                }
            }

            return m_cache_diff;
        }
    }
    private Vector3 ToModifyPos(float iModifyPos_Y, float iModifyPos_Z)
    {
        return new Vector3(0f, M_Model_position.y + CoeffDiff * iModifyPos_Y, M_Model_position.z + CoeffDiff * iModifyPos_Z);
    }
    private Vector3 ToModifyRotate(float iModifyAngle_Y)
    {
        return new Vector3(0f, M_rotate_Angle.y + CoeffDiff * iModifyAngle_Y, 0f);
    }
}

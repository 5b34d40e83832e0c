using UnityEngine;

/// <summary>
/// Stretches a full-screen story object to the screen's width: its x scale is multiplied by the
/// screen's aspect ratio over the design one (RPS_Const.defaulResolution, 1136x640).
/// </summary>
public class AutoAdaptiveScreen : MonoBehaviour
{
    void Start()
    {
        float tDesignRate = RPS_Const.defaulResolution.x / RPS_Const.defaulResolution.y;
        float tScreenRate = (float)Screen.width / (float)Screen.height;
        Vector3 tScale = transform.localScale;
        tScale.x *= tScreenRate / tDesignRate;
        transform.localScale = tScale;
    }
}

/*
 * Each frame, finds the sibling "TeachingLight", maps its position through the 2D camera into a
 * 1136-wide space centred on the screen, and writes that centre and the diameter into the Image
 * material's shader. On destroy, the diameter property is reset to 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class GuideSpotLight : MonoBehaviour
{
    Material m_material;
    public GameObject targetGO;

    public float x;
    public float y;
    private float diameter;

    void Awake()
    {
        m_material = GetComponent<Image>().material;

    }
    public void SetDiameter(float iDiameter)
    {
        diameter = iDiameter;
    }

    void Update()
    {
        if (targetGO == null)
        {
            if (base.gameObject.transform.parent == null)
            {
                Debug.LogError(base.name + " Not Find parent ");
                return;
            }
            else if (base.gameObject.transform.parent.transform.Find("TeachingLight") == null)
            {
                Debug.LogError(base.name + " Not Find TeachingLight ");
                return;
            }
        }
        // The lookup runs every frame, so a targetGO assigned from outside is always replaced by
        // the sibling.
        targetGO = base.gameObject.transform.parent.transform.Find("TeachingLight").gameObject;
        if (targetGO == null)
        {
            return;
        }
        Vector3 tPos = Singleton<CameraModule>.Ins.Camera2D.WorldToViewportPoint(targetGO.transform.position);
        // Viewport x 0.75 gives 0.75 × 1136 − 568 = 284.
        x = tPos.x * 1136 - 1136 / 2;
        // Height is scaled by the same factor as width; on a 1920×1080 screen it is about 639, so
        // viewport y 0.5 gives 0.
        float tempYV2 = (float)Screen.height * 1136f / (float)Screen.width;
        y = tPos.y * tempYV2 - (tempYV2 / 2);
        m_material.SetVector("_Center", new Vector4(x, y, 0, 0));
        m_material.SetFloat("_Silder", diameter);
    }
    void OnDestroy()
    {
        // Resets the shader's diameter so the material no longer shows the spotlight after this
        // object is gone.
        m_material.SetFloat("_Silder", 0);
    }
}

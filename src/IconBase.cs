/*
 * Base for icon views. It shows or hides the debug ID fields according to a global debug flag. It
 * also keeps the quality frame's Image and original material: frames load with no material, and
 * SetHighlightFrame later restores it.
 */
using UnityEngine;

/// <summary>
/// ICON元件的基礎類別
/// </summary>
public class IconBase : UIViewBase
{
    private UnityEngine.UI.Image m_img_QualityFrame;

    private Material m_material_highlightFrame;

    protected void CheckAndSet_IconDebugText(string iIdText, string iIconName)
    {
        if (TeldatiaDefineStatic.IconID_DebugMode)
        {
            GetGO("Debug").SetActive(true);
            GetGO("DebugInputField").GetComponent<UnityEngine.UI.InputField>().text = iIdText;


            GetGO("Debug_icon").SetActive(true);
            GetGO("DebugInputField_icon").GetComponent<UnityEngine.UI.InputField>().text = iIconName;
        }
        else
        {
            GetGO("Debug").SetActive(false);
            GetGO("Debug_icon").SetActive(false);
        }
    }

    protected void SetHighligtMaterial(GameObject iFrameGO)
    {
        // Expects the frame prefab to carry an Image; the original material is kept before it is
        // cleared.
        m_img_QualityFrame = iFrameGO.GetComponent<UnityEngine.UI.Image>();
        m_material_highlightFrame = m_img_QualityFrame.material;
        m_img_QualityFrame.material = null;
    }

    public void SetHighlightFrame()
    {
        // Does nothing before any frame has loaded or after the Image is destroyed.
        if (m_img_QualityFrame)
        {
            m_img_QualityFrame.material = m_material_highlightFrame;
        }
    }
}

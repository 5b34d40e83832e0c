/*
 * Shows one of two child objects to match this object's Toggle: the first when off, the second
 * when on, each time UpdateBtnState is called.
 */
using UnityEngine;

public class AccountInfo_Btn : SubUIBase
{
    enum eAccountInfo_Btn_ObjGroup
    {
        None = -1,
        Normal,
        Pressed,

        MAX
    }
    GameObject[] m_gameObjectList;
    void Start()
    {

    }

    void Awake()
    {
        // Order matters, because index 0 is read as Normal and index 1 as Pressed.
        m_gameObjectList = GetGOs(transform, "Background", "Checkmark");
    }

    public void UpdateBtnState()
    {
        var bIsOn = gameObject.GetComponent<UnityEngine.UI.Toggle>().isOn;
        m_gameObjectList[(int)AccountInfo_Btn.eAccountInfo_Btn_ObjGroup.Normal].SetActive(!bIsOn);
        m_gameObjectList[(int)AccountInfo_Btn.eAccountInfo_Btn_ObjGroup.Pressed].SetActive(bIsOn); 
    }
}

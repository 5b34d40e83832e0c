/*
 * Holds a region ID, a selection flag and an open-area count, and shows the Wind_NoLocksBg child
 * only while not selected.
 */
using UnityEngine;

public class BtnStoryRegion : MonoBehaviour
{
    public int m_regionID;
    public bool m_isSelect;

    public int areaOpenCount
    {
        get;
        set;
    }

    void Start()
    {

    }

    public void Init(int iRegionID, bool iIsSelect)
    {
        m_regionID = iRegionID;
        m_isSelect = iIsSelect;

        gameObject.transform.Find("Wind_NoLocksBg").gameObject.SetActive(!m_isSelect);
    }

    public void SetSelect(bool iIsSelect)
    {
        // Changes only the background; m_isSelect keeps its value from Init.
        gameObject.transform.Find("Wind_NoLocksBg").gameObject.SetActive(!iIsSelect);
    }
}

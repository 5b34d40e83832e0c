/*
 * Caches its Story_Text and Story_Icon children on Awake; Init then stores a section and writes
 * its name into the text, so Init must come after Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnStorySection : SubUIBase {

    /// <summary>
    /// Values index m_gameObjectList in the order the names are passed to GetGOs.
    /// </summary>
    private enum eStage_BtnStorySection_ObjGroup
    {
        None = -1,

        Txt_SectionName,
        Script_EnemyIcon,

        MAX
    }
    private GameObject[] m_gameObjectList;

    private StageSectionData m_sectionData;

    void Start () {

    }

    private void Awake()
    {
        m_gameObjectList = GetGOs(
            this.transform,
            "Story_Text",
            "Story_Icon"
        );
    }

    public void Init(StageSectionData iSectionData)
    {
        m_sectionData = iSectionData;
        m_gameObjectList[(int)eStage_BtnStorySection_ObjGroup.Txt_SectionName].GetComponent<Text>().text = m_sectionData.sectionName;
    }

    public void SetSelect(bool iIsSelect)
    {
    }
}

/*
 * Manages the render-to-texture camera objects kept under the scene object at
 * V_UIView/RTCamera_Root. Added objects are re-parented there and stacked along y, 500 units apart
 * and high above the origin. Cameras can be turned on or off by name, all turned off, and listed
 * as one string. The root is looked up once in Awake, and SetRootActive, AddUIToRTCameraRoot and
 * GetRTCamera_str use it without a null check, so that object must exist.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


//Render To camera
public sealed class UIViewRTCameraModule : DataModuleBase
{
    GameObject m_UIView_RTCamera_Root;
    public GameObject UIView_RTCamera_Root
    {
        get
        {
            return m_UIView_RTCamera_Root;
        }
    }
    /// <summary>
    /// Only objects added through AddUIToRTCameraRoot are in this list and get repositioned. Other
    /// children of the root are toggled and listed but never moved.
    /// </summary>
    List<GameObject> m_RTCameraList = new List<GameObject>();

    Vector3 m_3DCameraPosAnchor = new Vector3(0, 2000, 0);
    Vector3 m_3DCameraOffSet = new Vector3(0, 500, 0);
    // Use this for initialization
    void Awake()
    {
        // GameObject.Find returns only active objects, so the root must be active when Awake runs,
        // or this stays null.
        m_UIView_RTCamera_Root = GameObject.Find("V_UIView/RTCamera_Root");
    }

    void Start()
    {
        if (InitComplete_OutCallBack != null)
        {
            InitComplete_OutCallBack();
        }
    }

    public void SetRootActive(bool iTorF)
    {
        m_UIView_RTCamera_Root.SetActive(iTorF);
    }

    public override void OnDataModuleMessage(params System.Object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    public void SetRTCameraByName(string iName, bool iStatus = true)
    {
        if (m_UIView_RTCamera_Root != null)
        {
            for (int i = 0; i < m_UIView_RTCamera_Root.transform.childCount; i++)
            {
                // A substring match, so one name can turn on or off several cameras.
                if (m_UIView_RTCamera_Root.transform.GetChild(i).name.Contains(iName))
                {
                    m_UIView_RTCamera_Root.transform.GetChild(i).gameObject.SetActive(iStatus);
                }
            }
        }
    }

    public void CloseAllRTCamera()
    {
        if (m_UIView_RTCamera_Root != null)
        {
            for (int i = 0; i < m_UIView_RTCamera_Root.transform.childCount; i++)
            {
                m_UIView_RTCamera_Root.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void AddUIToRTCameraRoot(GameObject iNewUIGameObject)
    {
        // SetParent keeps the world position here, but ReArrange_RTCamera then overwrites the
        // local position and rotation.
        iNewUIGameObject.GetComponent<Transform>().SetParent(m_UIView_RTCamera_Root.transform);

        //Add To List
        m_RTCameraList.Add(iNewUIGameObject);
        // All positions are recomputed on each add, after destroyed entries are dropped, so the
        // remaining cameras close up any gaps.
        ReArrange_RTCamera();
    }

    void ReArrange_RTCamera()
    {
        List<GameObject> rList = new List<GameObject>();
        foreach (var item in m_RTCameraList)
        {
            if (item != null) rList.Add(item);
        }
        m_RTCameraList = rList;

        for (int i = 0; i < m_RTCameraList.Count; i++)
        {
            // The nth camera, counting from 0, sits at y = 2000 + 500·n: the third one is at y
            // 3000.
            m_RTCameraList[i].GetComponent<Transform>().localPosition = m_3DCameraPosAnchor + m_3DCameraOffSet * i;
            m_RTCameraList[i].GetComponent<Transform>().localEulerAngles = Vector3.zero;
        }
    }

    /// <summary>
    /// Example: children named A and B give "rt:A,B". A root with no children gives an empty
    /// string, not "rt:".
    /// </summary>
    public string GetRTCamera_str()
    {
        string rStr = string.Empty;
        foreach (Transform eTransform in m_UIView_RTCamera_Root.transform)
        {
            string r1Str = eTransform.name;

            rStr += rStr == string.Empty ? r1Str : "," + r1Str;
        }

        return rStr == string.Empty ? string.Empty : "rt:" + rStr;
    }
}

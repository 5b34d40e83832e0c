/*
 * Holds UI views that live outside the view stack. Awake finds their root by path, and
 * AddUITo_NoneStack parents each view under it and records it in a list. It can report the root's
 * children as a short string and check whether any recorded view has a given type. Start signals
 * initialization through the module callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public sealed class UIViewNoneStackModule : DataModuleBase
{
    GameObject m_UIView_NoneStack_Root;
    List<GameObject> m_OnStack_UIViewList = new List<GameObject>();
    // Use this for initialization
    void Awake()
    {
        m_UIView_NoneStack_Root = GameObject.Find("V_UIView/UI_None_Stack");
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
        m_UIView_NoneStack_Root.SetActive(iTorF);
    }

    public override void OnDataModuleMessage(params System.Object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    /// <summary>
    /// List.Remove drops only the first null entry, so each call prunes at most one.
    /// </summary>
    public void AddUITo_NoneStack(GameObject iNewUIGameObject)
    {
        iNewUIGameObject.GetComponent<RectTransform>().SetParent(m_UIView_NoneStack_Root.transform);

        //Add To List
        m_OnStack_UIViewList.Remove(null);//移除有可能是null
        m_OnStack_UIViewList.Add(iNewUIGameObject);
    }

    public string GetNonStackUI_str()
    {
        string rStr = string.Empty;
        // e.g. an active view A and an inactive view B give 'nst:T_A,F_B'; a root with no children
        // gives an empty string.
        foreach (Transform eTransform in m_UIView_NoneStack_Root.transform)
        {
            string r1Str = eTransform.gameObject.activeInHierarchy ? "T_" : "F_";

            r1Str += eTransform.GetComponent<MainUIBase>().GetType().ToString();

            rStr += rStr == string.Empty ? r1Str : "," + r1Str;
        }

        return rStr == string.Empty ? string.Empty : "nst:" + rStr;
    }

    /// <summary>
    /// Scans from newest to oldest, skips null entries and compares full type names, so only an
    /// exact type matches, not a subclass.
    /// </summary>
    public bool isExistThisUiType(params System.Type[] iLookUpType)
    {
        for (int i = m_OnStack_UIViewList.Count - 1; i >= 0; i--)
        {
            if (m_OnStack_UIViewList[i] != null)
            {
                MainUIBase rMainUIBase = m_OnStack_UIViewList[i].GetComponent<MainUIBase>();

                foreach (Type rType in iLookUpType)
                {
                    if (rType.ToString() == rMainUIBase.GetType().ToString())
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
}

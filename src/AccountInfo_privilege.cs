/*
 * Shows or hides a privilege indicator: Awake caches the "off" and "on" children and SetPrivilege
 * sets only the "on" one active.
 */
using UnityEngine;
using System;

using com.teldatia.game.protobuf;

public class AccountInfo_privilege : SubUIBase
{
    #region Enum
    enum eAccountInfo_privilege_ObjGroup
    {
        None = -1,
        OFF,
        ON,
        MAX,
    }
    #endregion



    #region Var
    private GameObject[] m_gameObjectList;
    #endregion


    #region Method
    void Start()
    {

    }

    void Awake()
    {
        // Name order must match the enum, so index 0 is OFF and 1 is ON.
        m_gameObjectList = GetGOs("off", "on");
    }

    public void SetPrivilege(bool isOn)
    {
        m_gameObjectList[(int)eAccountInfo_privilege_ObjGroup.ON].SetActive(isOn);
    }
    #endregion
}

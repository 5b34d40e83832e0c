/*
 * Abstract base for every module: a completion callback set by its creator, plus message and
 * restart hooks each module must implement.
 */
using System;
using UnityEngine;
public abstract class DataModuleBase : Singleton<DataModuleBase>
{
    public Action InitComplete_OutCallBack;
    public abstract void OnDataModuleMessage(params object[] iObjects);
    public abstract void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack);
}

/*
 * Holds one public Notifcation_State flag; module messages and restart preparation are handled as
 * no-ops.
 */
using System;
using UnityEngine;

public sealed class NotificationModule : DataModuleBase
{
    public bool Notifcation_State;

    public override void OnDataModuleMessage(params object[] iObjects)
    {
    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }
}

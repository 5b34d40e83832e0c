/*
 * Asks the server for alliance battle states and copies them into CoBattleModule's shared list,
 * then calls back.
 */
using System;
using System.Collections.Generic;
using ExcelEnum;
using with = com.teldatia.game.protobuf;

public class CoBattleNetWorkModule:DataModuleBase
{

    public CoBattleNetWorkModule()
    {

    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }

    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {

    }

    public void RequestCheckAllianceBattleState(Action Callback)
    {
        Singleton<NetWorkModule>.Ins.SendPacket(new with.CheckAllianceBattleState(),
                (with.RootPacket iResPackt) => 
                {
                    // The list is cleared even when an error comes back, so the list is left empty
                    // after a failure. The callback runs in both cases.
                    Singleton<CoBattleModule>.Ins.m_AllianceBattleStateList.Clear();
                    if (iResPackt.CheckAllianceBattleStateRes.errorCode == 0)
                    {
                        Singleton<CoBattleModule>.Ins.m_AllianceBattleStateList.AddRange(iResPackt.CheckAllianceBattleStateRes.allianceBattleStates);
                    }
                    Callback();
                });
    }
}

/*
 * Battle states; Null and NULL equal None (5), and CooperationBattle continues at 6.
 */
using UnityEngine;

public enum BattleState
{
    BeforeBattle,

    StartBattle,

    Fighting,

    ChangeArea,

    AfterBattle,
    None,
    Null = None,
    NULL = None,
    CooperationBattle,
    InitAsset,
}

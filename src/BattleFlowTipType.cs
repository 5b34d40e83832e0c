/*
 * Battle flow tip kinds; the two FT_ names alias EnemyCounter and Counter.
 */
using UnityEngine;

public enum BattleFlowTipType
{
    GameStart,
    GameEnd,
    TimesUp,
    BossCome,
    Counter,
    EnemyCounter,
    BossEvent,
    FT_CounteringYou = EnemyCounter,
    FT_CounteringEnTip = Counter,
}

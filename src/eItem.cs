/// <summary>
/// Item IDs that ItemModule.AddItem keeps on PlayerModule's counters instead of the bag (the IDs
/// PlayerModule gives those counters, as in RPS_Const: DIAMOND_ID, ENERGY_ID, SKILLPOINT_ID,
/// PLAYER_EXP_ID, PLAYER_HV_EXP_ID, COINS_ID), and the dragon treasure's total contribution points
/// (DRAGON_TOTAL_CONTRIBUTEPOINT_ID).
/// </summary>
public enum eItem
{
    DIAMOND = 200000001,
    ENERGY = 200000002,
    SKILL_POINT = 200000014,
    ApEXP = 200000017,
    HISTORY_MAXAP = 200000020,
    VIPEXP = 200000048,
    COIN = 200000050,
}

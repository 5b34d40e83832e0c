/// <summary>
/// Item IDs that ItemModule.AddItem keeps on PlayerModule's counters instead of the bag (the IDs
/// PlayerModule gives those counters), and the dragon treasure's total contribution points.
/// </summary>
public enum eItem
{
    DIAMOND = RPS_Const.DIAMOND_ID,
    ENERGY = RPS_Const.ENERGY_ID,
    SKILL_POINT = RPS_Const.SKILLPOINT_ID,
    ApEXP = RPS_Const.PLAYER_EXP_ID,
    HISTORY_MAXAP = RPS_Const.DRAGON_TOTAL_CONTRIBUTEPOINT_ID,
    VIPEXP = RPS_Const.PLAYER_HV_EXP_ID,
    COIN = RPS_Const.COINS_ID,
}

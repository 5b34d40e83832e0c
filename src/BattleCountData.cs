/*
 * Holds per-battle statistics: damage, healing and tanking totals, counts of interrupts, combos,
 * counters and awakenings, plus two int-keyed dictionaries.
 */
using System.Collections.Generic;


public class BattleCountData
{
	public Dictionary<int, int> ComboSkillType = new Dictionary<int, int>();
	public Dictionary<int, int> InterupSkillType = new Dictionary<int, int>();
	public int TotalDmg;
	public int TotalHeal;
	public int TotalTank;
	public int TotalInterupCount;
	public int TotalComboCount;
	public int TotalCounterCount;
	public int TotalAwakeCount;
	public int ComboKillBossCount;
}

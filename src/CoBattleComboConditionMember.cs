/*
 * Describes one combo condition: the effect types that count toward it, how many are needed, the
 * running tally and the skill to trigger.
 */
using System.Collections.Generic;
using com.teldatia.game.protobuf;


public class CoBattleComboConditionMember
{
	public List<int> FromInfos = new List<int>();
	public List<int> NeedCheckTypes = new List<int>();
	public string SuccessMessage = string.Empty;
	public SkillData TriggerSkill;
	public int Race = -1;
	public eAttributes FromEle;
	public eBattleTeam TargetTeam = eBattleTeam.T_Enemy;
	public int NeedCheckAmount;
	/// <summary>
	/// CoBattleComboMember compares this against NeedCheckAmount and resets it to zero after a
	/// cast.
	/// </summary>
	public int NowAmount;

	private bool mIsFinish;
	/// <summary>
	/// The finish flag can only be changed through SetFinish.
	/// </summary>
	public bool IsFinish => mIsFinish;

	public void SetFinish(bool iStatus)
	{
		mIsFinish = iStatus;
	}
}

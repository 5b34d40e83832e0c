/*
 * Names the consecutive integers 0 to 6 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AchievementData
	{
		subID = 0,
		groupID = 1,
		depiction = 2,
		actionID = 3,
		count = 4,
		rewardItemID = 5,
		rewardItemCount = 6,
	}
}

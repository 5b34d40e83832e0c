/*
 * Names the consecutive integers 0 to 5 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AchievementGroupData
	{
		groupID = 0,
		name = 1,
		depiction = 2,
		medalID = 3,
		undoneHide = 4,
		categoryID = 5,
	}
}

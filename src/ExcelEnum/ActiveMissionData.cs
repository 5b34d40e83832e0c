/*
 * Names the consecutive integers 0 to 17 in declaration order, so each member can index an
 * eighteen-slot zero-based array.
 */
namespace ExcelEnum
{
	public enum ActiveMissionData
	{
		dmID = 0,
		timeGroup = 1,
		misTitle = 2,
		misDescription = 3,
		misSubSorting = 4,
		nextMisSub = 5,
		icon = 6,
		actionID = 7,
		actionTarget = 8,
		count = 9,
		addPoint = 10,
		reward = 11,
		rewardTipItem = 12,
		itemAmount = 13,
		missionVIPRequie = 14,
		activeMissionType = 15,
		goTo = 16,
		goToParameter = 17,
	}
}

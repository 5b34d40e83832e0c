/*
 * Names the consecutive integers 0 to 4 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum ActivityMissionTimeData
	{
		timeGroupID = 0,
		startDate = 1,
		endDate = 2,
		startTime = 3,
		endTime = 4,
	}
}

/*
 * Names the consecutive integers 0 to 5 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum ActivityDeadlineData
	{
		groupID = 0,
		eventDeadlineID = 1,
		startDate = 2,
		endDate = 3,
		startTime = 4,
		endTime = 5,
	}
}

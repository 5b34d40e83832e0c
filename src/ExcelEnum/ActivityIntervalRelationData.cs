/*
 * Names the consecutive integers 0 to 2 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum ActivityIntervalRelationData
	{
		activityDataID = 0,
		excelFile = 1,
		dataNummber = 2,
	}
}

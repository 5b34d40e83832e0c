/*
 * Names the integers 0 and 1 in declaration order, with no gap.
 */
namespace ExcelEnum
{
	public enum AllianceLogData
	{
		allianceLogDataID = 0,
		logString = 1,
	}
}

/*
 * Names the integers 0 and 1 in declaration order, with no gap.
 */
namespace ExcelEnum
{
	public enum AllianceData
	{
		allianceDataID = 0,
		value = 1,
	}
}

/*
 * Names the consecutive integers 0 to 2 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AlliancePitData
	{
		pitDataID = 0,
		number = 1,
		pitRewardID = 2,
	}
}

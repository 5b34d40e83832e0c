/*
 * Names the consecutive integers 0 to 2 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AlliancebadgeData
	{
		alliancebadgDataID = 0,
		iconID = 1,
		value = 2,
	}
}

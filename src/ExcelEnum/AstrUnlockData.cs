/*
 * Names the consecutive integers 0 to 5 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AstrUnlockData
	{
		astrUnlockId = 0,
		unlockItem1 = 1,
		requireCount1 = 2,
		unlockItem2 = 3,
		requireCount2 = 4,
		goldCost = 5,
	}
}

/*
 * Names the consecutive integers 0 to 3 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AstrColorListData
	{
		colorGroup = 0,
		astrolabeLV = 1,
		slotSeriesNumber = 2,
		colorOfSlot = 3,
	}
}

/*
 * Names the consecutive integers 0 to 9 in declaration order, ten members with no gap.
 */
namespace ExcelEnum
{
	public enum AllianceDonateData
	{
		donateID = 0,
		name = 1,
		icon = 2,
		costItemID = 3,
		costAmount = 4,
		creditAmount = 5,
		feebackItemID1 = 6,
		feebackItemAmount1 = 7,
		feebackItemID2 = 8,
		feebackItemAmount2 = 9,
	}
}

/*
 * Names the consecutive integers 0 to 4 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AllianceBoxData
	{
		boxDataID = 0,
		hvLv = 1,
		boxID = 2,
		sendRewardID = 3,
		sendRewardAmount = 4,
	}
}

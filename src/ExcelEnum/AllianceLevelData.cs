/*
 * Names the consecutive integers 0 to 6 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AllianceLevelData
	{
		allianceLV = 0,
		allianceEXP = 1,
		maxPeople = 2,
		allowSystem1 = 3,
		allowSystem2 = 4,
		boxSendLimit = 5,
		pitLimit = 6,
	}
}

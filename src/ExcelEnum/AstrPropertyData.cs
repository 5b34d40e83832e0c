/*
 * Names 0 to 15 in order, with propertyTypeN at 2N-1 and propertyValueN at 2N; for example,
 * propertyType3 is 5 and propertyValue3 is 6.
 */
namespace ExcelEnum
{
	public enum AstrPropertyData
	{
		astrPropertyID = 0,
		propertyType1 = 1,
		propertyValue1 = 2,
		propertyType2 = 3,
		propertyValue2 = 4,
		propertyType3 = 5,
		propertyValue3 = 6,
		propertyType4 = 7,
		propertyValue4 = 8,
		propertyType5 = 9,
		propertyValue5 = 10,
		propertyType6 = 11,
		propertyValue6 = 12,
		skillID = 13,
		triggerCode = 14,
		triggerProbability = 15,
	}
}

/*
 * Names the consecutive integers 0 to 2 in declaration order, one per member.
 */
namespace ExcelEnum
{
	public enum AITextData
	{
		textNum = 0,
		text = 1,
		speaker = 2,
	}
}

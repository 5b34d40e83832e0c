/*
 * Names the integers 0 and 1 in declaration order, with no gap.
 */
namespace ExcelEnum
{
	public enum AchievementCategoryData
	{
		categoryID = 0,
		categoryName = 1,
	}
}

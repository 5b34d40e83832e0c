/*
 * Turns an eFilterGem value into a gem filter that picks a subset of gems and returns them sorted
 * by color, then by TypeID. GetFilter builds a new filter on each call; filters derived from Pick
 * supply only the selection step and share the sort rule of AllGemstoneInBag.
 */
using System.Collections;
using System.Collections.Generic;
using System;

public class FilterGems
{
	public static IGemFilter GetFilter(eFilterGem iSort)
	{
		switch (iSort)
		{
			case eFilterGem.All:
				return new AllGemstoneInBag();
			case eFilterGem.OrignalGroup:
				return new PickOrignalGroup();
			case eFilterGem.TonedGroup:
				return new PickTonedGroup();
			case eFilterGem.ColorfulGroup:
				return new PickColorfulGroup();

			case eFilterGem.Red:
				return new PickRedGem();
			case eFilterGem.Blue:
				return new PickBlueGem();
			case eFilterGem.Yellow:
				return new PickYellowGem();
			case eFilterGem.Orange:
				return new PickOrangeGem();
			case eFilterGem.Purple:
				return new PickPurpleGem();
			case eFilterGem.Green:
				return new PickGreenGem();
			case eFilterGem.Colorful:
				return new PickColorfulGem();
			case eFilterGem.Promote:
				return new PickCanPromote();
            // Values without a case yield null, so callers must check the result.
            default:
                return null;
        }
	}
}

#region AllGroup
public class AllGemstoneInBag : IGemFilter
{
	/// <summary>
	/// Orders by Setting.color and breaks ties by TypeID, both ascending: two gems of the same
	/// color with TypeIDs 7 and 3 put 3 first.
	/// </summary>
	public static Comparison<Gem> SortRule = ((iGem_1, iGem_2) =>
	{
		var compare_colorResult = iGem_1.Setting.color.CompareTo(iGem_2.Setting.color);
		if (compare_colorResult == 0)
		{
			return iGem_1.TypeID.CompareTo(iGem_2.TypeID);
		}
		else
		{
			return compare_colorResult;
		}
	});

	Gem[] IGemFilter.GetSortGemsBy(Gem[] iAry_NeedSortGems)
	{
		return GetListSortGemsBy(iAry_NeedSortGems).ToArray();
	}
	public List<Gem> GetListSortGemsBy(Gem[] iAry_NeedSortGems)
	{
		// Sorting a copy leaves the caller's array in its original order.
		List<Gem> gemsList = new List<Gem>(iAry_NeedSortGems);
		gemsList.Sort(SortRule);

		return gemsList;
	}
	public eFilterGem GetFilterType()
	{
		return eFilterGem.All;
	}
}
#endregion

//Color Group------------------------------
#region Color Group
public abstract class Pick : IGemFilter
{
	public abstract eFilterGem GetFilterType();
	/// <summary>
	/// Subclasses return the gems they keep; the base copies and sorts them.
	/// </summary>
	protected abstract IEnumerable<Gem> Implement_SortList(Gem[] iAry_NeedSortGems);

	public List<Gem> GetListSortGemsBy(Gem[] iAry_NeedSortGems)
	{
		List<Gem> gemsList = new List<Gem>(Implement_SortList(iAry_NeedSortGems));
		gemsList.Sort(AllGemstoneInBag.SortRule);
		return gemsList;
	}
	//interface
	Gem[] IGemFilter.GetSortGemsBy(Gem[] iAry_NeedSortGems)
	{
		return GetListSortGemsBy(iAry_NeedSortGems).ToArray();
	}
}
public abstract class PickGroup : Pick
{
	private int GetGroup()
	{
		return GetFilterType().GetHashCode();
	}

	/// <summary>
	/// Returns the input unchanged, so a group filter that does not override this keeps every gem
	/// and only sorts.
	/// </summary>
	protected override IEnumerable<Gem> Implement_SortList(Gem[] iAry_NeedSortGems)
	{
		return iAry_NeedSortGems;
	}
}
#endregion

//詳細篩選內容
#region eFilterGem.OrignalGroup
//原色寶石組(紅/黃/藍)
public class PickOrignalGroup : PickGroup
{
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.OrignalGroup;
	}
}
#endregion

/*
 * Narrows a gem array to the gems tied to a chosen target gem and sorts them by
 * AllGemstoneInBag.SortRule. A caller first sets the target with TargetGem, which returns this
 * same object for chaining, then calls GetSortGemsBy or GetListSortGemsBy; each subclass decides
 * which gems qualify through Implement_SortList.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class SetGemPick : ISetTargetGemFilter, IGemFilter
{

	public abstract eFilterGem GetFilterType ();
	abstract protected IEnumerable<Gem> Implement_SortList (Gem[] iAry_NeedSortGems);

	public List<Gem> GetListSortGemsBy (Gem[] iAry_NeedSortGems)
	{
		if (m_targetGem != null) 
		{
			List<Gem> _candidate = new List<Gem>(Implement_SortList (iAry_NeedSortGems));

			_candidate.Sort (AllGemstoneInBag.SortRule);
			return _candidate;
		} 
		// With no target set, the input comes back as an unfiltered, unsorted copy.
		Debug.LogWarning ("base.m_targetGem can't null, Please Use TargetGem(...) to set value~");
		return new List<Gem> (iAry_NeedSortGems);
	}

	Gem[] IGemFilter.GetSortGemsBy (Gem[] iAry_NeedSortGems)
	{
		return GetListSortGemsBy (iAry_NeedSortGems).ToArray();
	}

	private Gem m_targetGem;

	public IGemFilter TargetGem (Gem iTargetGem)
	{
		m_targetGem = iTargetGem;
		return this;
	}

	protected Gem GetTargetGem ()
	{
		return m_targetGem;
	}

}

public class PickPromoteGem : SetGemPick
{

	protected override IEnumerable<Gem> Implement_SortList (Gem[] iAry_NeedSortGems)
	{
		Gem _targetGem = GetTargetGem ();
		// Keeps gems of the target's color, leaving out the target itself.
		return iAry_NeedSortGems.Where (iGem => iGem.IsSameColor (_targetGem) && iGem != _targetGem);
	}
	#region implemented abstract members of SetGemPick
	public override eFilterGem GetFilterType()
	{
		return eFilterGem.None;
	}
	#endregion
}

/*
 * Supplies a comparer that treats roles as equal when their serialID matches, and one that sorts
 * by eRear, then by RoleInfoID.
 */
using System.Collections.Generic;

public class RoleCompare : IEqualityComparer<RoleMain>
{
	public bool Equals(RoleMain iRole1, RoleMain iRole2)
	{
		if (iRole1 == null || iRole2 == null)
		{
			return false;
		}

		return iRole1.serialID.CompareTo(iRole2.serialID) == 0;
	}

	public int GetHashCode(RoleMain iRole)
	{
		return iRole.serialID;
	}
}

public class RoleRareComparer : IComparer<RoleMain>
{
	private int m_sortUp = 1;

	public RoleRareComparer(int iSortUp = 1)
	{
		m_sortUp = iSortUp;
	}

	public int Compare(RoleMain iRole1, RoleMain iRole2)
	{
		// The multiplier flips only the eRear order (pass -1 to reverse); ties on RoleInfoID
		// always stay ascending.
		int result = m_sortUp * iRole1.eRear.CompareTo(iRole2.eRear);
		if (result != 0)
		{
			return result;
		}
		else
		{
			return iRole1.RoleInfoID.CompareTo(iRole2.RoleInfoID);
		}
	}
}

/*
 * Orders lists of RoleMain by a chosen key. SortHeroOrder and SortRole_QualificationWeighted are
 * IComparer<RoleMain> objects that switch on an eSequenceCondition; the second ranks fighting
 * power with a rarity weight. RoleFilter keeps a norm, a direction and a set of elements, each set
 * through its setters before use. ToSort reorders the caller's list in place. ToPick sorts the
 * same way, then returns a new list holding only roles whose element is selected.
 */
using System;
using System.Collections.Generic	;
using System.Linq;	
using UnityEngine;	



/// <summary>
/// Descending by default: -1 puts A first when A is higher. Ascending flips the sign. Ties return
/// 0, so their order depends on the sort algorithm.
/// </summary>
internal class SortHeroOrder : IComparer<RoleMain>
{
    eSequenceCondition m_sequenceCondition;
    eSequenceOrder m_sequenceOrder;

    /// <summary>
    /// Condition and order are fixed at construction, so a different key or direction needs a new
    /// comparer.
    /// </summary>
    public SortHeroOrder(eSequenceCondition ieSequenceCondition, eSequenceOrder ieSequenceOrder)
    {
        m_sequenceCondition = ieSequenceCondition;
        m_sequenceOrder = ieSequenceOrder;
    }
    #region IComparer
    public int Compare(RoleMain iRoleMain_A, RoleMain iRoleMain_B)
    {
        int value = 0;
        // An eSequenceCondition with no case here leaves value at 0, so every pair ties.
        switch (m_sequenceCondition)
        {
            case eSequenceCondition.FightingPower:
                // Power is fetched for both roles on every comparison, not once per role, so a
                // sort of n roles calls GetRolesPower many times.
                int iPower_A = BattleValueInterFace.GetRolesPower(iRoleMain_A);
                int iPower_B = BattleValueInterFace.GetRolesPower(iRoleMain_B);

                if (iPower_A > iPower_B)
                    value = -1;
                else if (iPower_A < iPower_B)
                    value = 1;
                break;
            case eSequenceCondition.LV:
                if (iRoleMain_A.Level > iRoleMain_B.Level)
                    value = -1;
                else if (iRoleMain_A.Level < iRoleMain_B.Level)
                    value = 1;
                break;
            case eSequenceCondition.Quality:
                if (iRoleMain_A.GetCurrentQuality() > iRoleMain_B.GetCurrentQuality())
                    value = -1;
                else if (iRoleMain_A.GetCurrentQuality() < iRoleMain_B.GetCurrentQuality())
                    value = 1;
                break;
            case eSequenceCondition.Star:
                if (iRoleMain_A.StarLv > iRoleMain_B.StarLv)
                    value = -1;
                else if (iRoleMain_A.StarLv < iRoleMain_B.StarLv)
                    value = 1;
                break;
            // Arguments are swapped so the higher rarity comes first, matching the other
            // descending cases.
            case eSequenceCondition.Rear:
                value = iRoleMain_B.eRear.CompareTo(iRoleMain_A.eRear);
                break;
        }
        // Multiplying by -1 leaves 0 unchanged, so ties stay ties in both directions. Example: A
        // at level 10 and B at level 5 give -1, A first; in Ascending they give 1, B first.
        if (m_sequenceOrder == eSequenceOrder.Ascending)
            value *= -1;
        return value;
    }
    #endregion IComparer
    #region ConditionSortRule

    #endregion ConditionSortRule
}

/// <summary>
/// Same layout as SortHeroOrder, but FightingPower uses the rarity-weighted power from
/// GetRolePower. For example, an SR role with 1600 power scores 2400 and outranks a role below SR
/// with 2000.
/// </summary>
internal class SortRole_QualificationWeighted : IComparer<RoleMain>
{
    eSequenceCondition m_sequenceCondition;
    eSequenceOrder m_sequenceOrder;

    public SortRole_QualificationWeighted(eSequenceCondition ieSequenceCondition, eSequenceOrder ieSequenceOrder)
    {
        m_sequenceCondition = ieSequenceCondition;
        m_sequenceOrder = ieSequenceOrder;
    }

    /// <summary>
    /// Boosts power for ranking only: SP and above ×2.3, SR and above ×1.5, floored. For example
    /// 1000 power becomes 2300 at SP and 1500 at SR.
    /// </summary>
    private int GetRolePower(RoleMain iRole)
    {
        int iOriginalPower = BattleValueInterFace.GetRolesPower(iRole);
        // The first matching branch wins, so a role passing the SP test gets only the ×2.3 and
        // never the ×1.5 as well.
        if (iRole.eRear >= eRear.SP)
            iOriginalPower = Mathf.FloorToInt(iOriginalPower * 2.3f);
        else if (iRole.eRear >= eRear.SR)
            iOriginalPower = Mathf.FloorToInt(iOriginalPower * 1.5f);

        return iOriginalPower;
    }

    #region IComparer
    /// <summary>
    /// No Rare case here, so sorting by rarity with this comparer returns 0 for every pair.
    /// </summary>
    public int Compare(RoleMain iRoleMain_A, RoleMain iRoleMain_B)
    {
        int value = 0;
        switch (m_sequenceCondition)
        {
            case eSequenceCondition.FightingPower:
                int iPower_A = GetRolePower(iRoleMain_A);
                int iPower_B = GetRolePower(iRoleMain_B);

                if (iPower_A > iPower_B)
                    value = -1;
                else if (iPower_A < iPower_B)
                    value = 1;
                break;
            case eSequenceCondition.LV:
                if (iRoleMain_A.Level > iRoleMain_B.Level)
                    value = -1;
                else if (iRoleMain_A.Level < iRoleMain_B.Level)
                    value = 1;
                break;
            case eSequenceCondition.Quality:
                if (iRoleMain_A.GetCurrentQuality() > iRoleMain_B.GetCurrentQuality())
                    value = -1;
                else if (iRoleMain_A.GetCurrentQuality() < iRoleMain_B.GetCurrentQuality())
                    value = 1;
                break;
            case eSequenceCondition.Star:
                if (iRoleMain_A.StarLv > iRoleMain_B.StarLv)
                    value = -1;
                else if (iRoleMain_A.StarLv < iRoleMain_B.StarLv)
                    value = 1;
                break;
        }
        // Same sign flip as SortHeroOrder, so Ascending reverses every key, including the weighted
        // power.
        if (m_sequenceOrder == eSequenceOrder.Ascending)
            value *= -1;
        return value;
    }
    #endregion IComparer
    #region ConditionSortRule

    #endregion ConditionSortRule
}
public class RoleFilter
{
    /// <summary>
    /// Holds the enum's zero value until SetNorm is called.
    /// </summary>
    eRoleNorm m_eNorm;
    /// <summary>
    /// Descending by default, so a fresh filter lists the highest values first.
    /// </summary>
    bool m_isDescending = true;
    /// <summary>
    /// Holds the caller's list itself, not a copy; ToSort reorders it in place, and ToPick builds
    /// its results from it.
    /// </summary>
    System.Collections.Generic.List<RoleMain> m_list_NeedSortRoles;

    HashSet<eAttributes> m_hash_ElementFilter = new HashSet<eAttributes>();

    public RoleFilter()
    { }
    public void SetOrder(bool iIsDescending)
    { m_isDescending = iIsDescending; }
    public void SetNorm(eRoleNorm ieNorm)
    { m_eNorm = ieNorm; }
    /// <summary>
    /// Only the element filter's membership matters; adding an element already present has no
    /// effect.
    /// </summary>
    public void SetFilter_Element(bool iIsNeedThis, eAttributes iHash_ElementFilter)
    {
        if (iIsNeedThis)
        {
            if (!m_hash_ElementFilter.Contains(iHash_ElementFilter))
                m_hash_ElementFilter.Add(iHash_ElementFilter);
        }
        else
        {
                    m_hash_ElementFilter.Remove(iHash_ElementFilter);
        }
    }

    void OnSortList_RoleByFilter()
    {
        // A norm with no case leaves the list in its existing order.
        switch (m_eNorm)
        {
            case eRoleNorm.FightingPower:
                OnSortList_RoleBy(Compare_Fighting);
                break;
            case eRoleNorm.Level:
                OnSortList_RoleBy(Compare_Level);
                break;
            case eRoleNorm.Quality:
                OnSortList_RoleBy(Compare_Quality);
                break;
            case eRoleNorm.Star:
                OnSortList_RoleBy(Compare_Star);
                break;
            case eRoleNorm.Rare:
                OnSortList_RoleBy(Compare_Rare);
                break;
            case eRoleNorm.Team:
                OnSortList_RoleBy(Compare_InTeam);
                break;
        }
    }
    void OnSortList_RoleBy(Func<RoleMain, RoleMain, int> iFunc_Comparable)
    {
        // Descending negates the ascending base comparers, and ties fall back to RoleInfoID
        // ascending so List.Sort, which is unstable, gives a repeatable order.
        int _sort = m_isDescending ? -1 : 1;
        // Example with Level descending: roles at level 7, level 5 with RoleInfoID 1 and level 5
        // with RoleInfoID 2 end up as 7, then ID 1, then ID 2.
        m_list_NeedSortRoles.Sort(
            new Comparison<RoleMain>(
                (RoleMain iRole1, RoleMain iRole2) =>
                {
                    int iComparResult = _sort * iFunc_Comparable(iRole1, iRole2);
                    // The tie-break is not multiplied by _sort, so RoleInfoID stays ascending even
                    // in descending order. Two roles with the same key and the same RoleInfoID
                    // still compare 0.
                    if (iComparResult == 0)
                        iComparResult = iRole1.RoleInfoID.CompareTo(iRole2.RoleInfoID);
                    return iComparResult;
                }));
    }

    /// <summary>
    /// 如當前為由高至低，則以Lzt尾段為優先
    /// </summary>
    public void ToSort(System.Collections.Generic.List<RoleMain> iList_NeedSortRoles)
    {
        // The stored reference is replaced on each call, so only the most recent list is kept.
        m_list_NeedSortRoles = iList_NeedSortRoles;
        OnSortList_RoleByFilter();
    }
    /// <summary>
    /// 如當前為由高至低，則以Lzt尾段為優先
    /// </summary>
    public System.Collections.Generic.List<RoleMain> ToPick(System.Collections.Generic.List<RoleMain> iList_NeedSortRoles)
    {
        // With no element selected, an empty list comes back and the input is left unsorted.
        if (m_hash_ElementFilter.Count > 0)
        {
            ToSort(iList_NeedSortRoles);

            // A count of 6 or more is taken to mean every element is chosen, so all sorted roles
            // are returned without filtering.
            if(m_hash_ElementFilter.Count<6)
            {
                // Where keeps the sorted order, so the filtered result stays sorted.
                Func<RoleMain,bool> exceptWhere = ((RoleMain iRole) => { return m_hash_ElementFilter.Contains(iRole.eElement); });
                return new System.Collections.Generic.List<RoleMain>( m_list_NeedSortRoles.Where<RoleMain>(exceptWhere));
            }
            else//元素全選獨立出來不做Where，因為最後會回傳全部的角色原生Ref
            {
                // A new list is returned even here, so adding to or removing from the result
                // leaves the sorted input list unchanged; the roles inside are the same objects.
                return new System.Collections.Generic.List<RoleMain>(m_list_NeedSortRoles);
            }                
        }
        return new System.Collections.Generic.List<RoleMain>();
    }

    public bool IsDescending()
    {
        return m_isDescending;
    }
    public eRoleNorm eNorm
    {
        get { return m_eNorm; }
    }
    #region Sort
    static int Compare_Fighting(RoleMain iRole1, RoleMain iRole2)
    {
        // Reads the RolePower property instead of calling BattleValueInterFace, unlike the
        // comparers above.
        return iRole1.RolePower.CompareTo(iRole2.RolePower);
    }
    static int Compare_Level(RoleMain iRole1, RoleMain iRole2)
    {
        return iRole1.Level.CompareTo(iRole2.Level);
    }
    static int Compare_Quality(RoleMain iRole1, RoleMain iRole2)
    {
        return iRole1.GetCurrentQuality().CompareTo(iRole2.GetCurrentQuality());
    }
    static int Compare_Star(RoleMain iRole1, RoleMain iRole2)
    {
        return iRole1.StarLv.CompareTo(iRole2.StarLv);
    }
    static int Compare_Rare(RoleMain iRole1, RoleMain iRole2)
    {
        // Compares the underlying enum values in ascending order, so in descending order the
        // higher eRear values come first.
        return iRole1.eRear.CompareTo(iRole2.eRear);
    }
    /// <summary>
    /// An in-team role compares as greater, so descending order lists team members first.
    /// </summary>
    static int Compare_InTeam(RoleMain iRole1, RoleMain iRole2)
    {
        if (iRole1.InGrowth.IsInTeam && !iRole2.InGrowth.IsInTeam)
            return 1;
        if (!iRole1.InGrowth.IsInTeam && iRole2.InGrowth.IsInTeam)
            return -1;
        // Two roles both in the team, or both out, compare 0 here and are then ordered by
        // RoleInfoID within their group.
        return 0;
    }
    #endregion Sort


}

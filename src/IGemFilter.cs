/*
 * Gem filter contract that returns sorted arrays or lists and reports its filter type.
 */
using System.Collections.Generic;

public interface IGemFilter
{
    Gem[] GetSortGemsBy(Gem[] iArr_NeedSortGems);

    List<Gem> GetListSortGemsBy(Gem[] iArr_NeedSortGems);

    eFilterGem GetFilterType();
}

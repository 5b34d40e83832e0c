/*
 * Five asset categories, valued 0 to 4 in declaration order.
 */
using UnityEngine;

public enum AssetType
{
    Character,
    Monster,
    Map,
    Tool,
    Battle
}

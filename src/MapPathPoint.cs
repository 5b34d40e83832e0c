/*
 * Map path points from Start through Part_3; MAX equals 4, the count of entries before it.
 */
using UnityEngine;

public enum MapPathPoint
{
    Start,
    Part_1,
    Part_2,
    Part_3,
    MAX
}

/*
 * Holds only a group ID, which the constructor sets.
 */
using UnityEngine;

public class SWP_InternalTimedList
{
    public int GroupID;

    public SWP_InternalTimedList(int _GroupID)
    {
        this.GroupID = _GroupID;
    }

}

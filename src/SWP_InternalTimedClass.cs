/*
 * Holds a group ID paired with a new speed value, set by the constructor.
 */
using UnityEngine;

public class SWP_InternalTimedClass
{
    public int GroupID;
    public float NewSpeed;

    public SWP_InternalTimedClass(int _GroupID, float _NewSpeed)
    {
        this.GroupID = _GroupID;
        this.NewSpeed = _NewSpeed;
    }

}

/*
 * Three modes with explicit values 0 to 2. MovedFrom lets Unity's updater remap the old namespace.
 */
using UnityEngine.Scripting.APIUpdating;

namespace UnityEngine.AI
{
    [MovedFromAttribute("UnityEngine.Experimental.AI")]
    public enum CollectObjects
    {
        All = 0,
        Volume = 1,
        Children = 2,
    }
}

// Stand-in for the Animator Timeline plugin's scene component (AnimatorData): holds the takes and the current
// one. It lives in the game because it holds the AMTake stand-in there.
using System.Collections.Generic;
using UnityEngine;

public class AnimatorData : MonoBehaviour
{
    public List<AMTake> takes = new List<AMTake>();
    public int currentTake;

    /// <summary>The take being played or edited; null when there is none.</summary>
    public AMTake getCurrentTake()
    {
        if (currentTake < 0 || currentTake >= takes.Count)
            return null;
        return takes[currentTake];
    }
}

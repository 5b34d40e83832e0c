// Stand-in for the Animator Timeline plugin's track base (AMTrack), the base of the game's AM*Track classes: its
// keys, the actions cached from them, and the object it animates. It lives in the game because it holds the
// game's ObjectForJson and AMTake.
using System.Collections.Generic;
using UnityEngine;

public class AMTrack : ScriptableObject
{
    public List<AMKey> keys = new List<AMKey>();
    public List<AMAction> cache = new List<AMAction>();
    public AMTake parentTake;
    public ObjectForJson objforJson;

    public virtual string getTrackType()
    {
        return "Unknown";
    }

    public virtual void SetTrackObj(ObjectForJson iObjforJson)
    {
        objforJson = iObjforJson;
    }

    /// <summary>Rebuilds the actions from the keys (the subclasses fill the cache, then call this).</summary>
    public virtual void updateCache()
    {
    }

    /// <summary>Sorts the keys by frame.</summary>
    public void sortKeys()
    {
        keys.Sort((a, b) => a.frame.CompareTo(b.frame));
    }

    /// <summary>Destroys the cached actions and empties the cache.</summary>
    public void destroyCache()
    {
        if (cache == null)
            return;
        foreach (AMAction action in cache)
        {
            if (action)
                DestroyImmediate(action);
        }
        cache.Clear();
    }

    public virtual void previewFrame(float frame, AMTrack extraTrack = null)
    {
    }

    public virtual JSONInit getJSONInit()
    {
        return null;
    }
}

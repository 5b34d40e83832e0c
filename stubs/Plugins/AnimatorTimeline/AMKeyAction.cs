// Stand-in for the Animator Timeline plugin's key and action bases (AMKey, AMAction), from which the game's
// AM*Key and AM*Action classes derive: a key marks a frame of a track, an action is the span from one key to the next.
using System.Collections.Generic;
using UnityEngine;

public class AMKey : ScriptableObject
{
    public int frame;
    /// <summary>Value of the game's EaseType enum.</summary>
    public int easeType;
    /// <summary>Custom ease curve, 4 floats a keyframe (time, value, in tangent, out tangent); empty for none.</summary>
    public List<float> customEase = new List<float>();
    public bool IsSetting;

    public virtual AMKey CreateClone()
    {
        return null;
    }
}

public class AMAction : ScriptableObject
{
    public int startFrame;
    /// <summary>Value of the game's EaseType enum.</summary>
    public int easeType;
    /// <summary>Custom ease curve, 4 floats a keyframe (time, value, in tangent, out tangent); empty for none.</summary>
    public List<float> customEase = new List<float>();
    public bool IsSetting;

    public virtual void execute(int frameRate, float delay)
    {
    }

    public virtual int getNumberOfFrames()
    {
        return 0;
    }

    /// <summary>Seconds from the take's start to this action's start frame, plus the extra delay.</summary>
    public float getWaitTime(int frameRate, float delay)
    {
        return (float)startFrame / frameRate + delay;
    }

    public virtual JSONAction getJSONAction(int frameRate)
    {
        return null;
    }

    /// <summary>Copies the ease type and custom ease curve into the exported action.</summary>
    public void setupJSONActionEase(JSONAction a)
    {
        a.easeType = easeType;
        a.customEase = customEase.ToArray();
    }
}

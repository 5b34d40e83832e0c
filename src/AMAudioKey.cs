/*
 * Holds one audio keyframe's settings: clip, position, looping, fade-in and fade-out frame counts,
 * and a volume range. Most setters write only when the value differs and return whether it
 * changed. The two fade-flag setters instead return the resulting flag and keep fade-in and
 * fade-out exclusive. SetAudioClip takes the clip from a JSON wrapper and refreshes the owning
 * track's cache. CreateClone builds a new ScriptableObject with this key's frame, clip, loop, JSON
 * object, position, fade frames and volumes.
 */
using UnityEngine;

/// <summary>
/// An audio key is a specific position where an audio track switches
/// to a new audio clip
/// </summary>
[System.Serializable]
public class AMAudioKey : AMKey
{
    public Vector3 position = new Vector3();
    public AudioClip audioClip = null;
    public ObjectForJson JsonObj = null;
    public bool loop = false;

    public bool isFadeIn = false;
    public bool isFadeOut = false;
    public int fadeInFrame = 0;
    public int fadeOutFrame = 0;
    public float MinVolume = 0.0f;
    public float MaxVolume = 1.0f;

    public bool setPosition(Vector3 position){
        if (this.position != position){
            this.position = position;
            return true;
        }
        return false;
    }

    public bool setAudioClip(AudioClip audioClip){
        if (this.audioClip != audioClip){
            this.audioClip = audioClip;
            return true;
        }
        return false;
    }

    public bool setLoop(bool loop){
        if (this.loop != loop){
            this.loop = loop;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Turning fade-in on clears fade-out through setIsFadeOut(false), which also zeroes
    /// fadeOutFrame; turning it off zeroes fadeInFrame. Example: with isFadeOut true and
    /// fadeOutFrame 12, setIsFadeIn(true) leaves isFadeOut false and fadeOutFrame 0, and returns
    /// true. The calls cannot recurse endlessly, because only the "on" branch calls the other
    /// setter, and it passes false.
    /// </summary>
    public bool setIsFadeIn(bool iIsFadeIn)
    {
        if (isFadeIn != iIsFadeIn)
        {
            isFadeIn = iIsFadeIn;
            if (isFadeIn)
            {
                setIsFadeOut(false);
            }
            else
            {
                setFadeIn(0);
            }
        }

        return isFadeIn;
    }

    /// <summary>
    /// Mirrors setIsFadeIn: enabling clears fade-in and its frame count, and disabling resets
    /// fadeOutFrame to 0.
    /// </summary>
    public bool setIsFadeOut(bool iIsFadeOut)
    {
        if (isFadeOut != iIsFadeOut)
        {
            isFadeOut = iIsFadeOut;
            if (isFadeOut)
            {
                setIsFadeIn(false);
            }
            else
            {
                setFadeOut(0);
            }
        }

        return isFadeOut;
    }

    public bool setFadeIn(int frame)
    {
        if (fadeInFrame != frame)
        {
            fadeInFrame = frame;
            return true;
        }

        return false;
    }

    public bool setFadeOut(int frame)
    {
        if (fadeOutFrame != frame)
        {
            fadeOutFrame = frame;
            return true;
        }

        return false;
    }

    public bool setMaxVolume(float volume)
    {
        if (MaxVolume != volume)
        {
            MaxVolume = volume;
            return true;
        }

        return false;
    }

    public bool setMiniVolume(float volume)
    {
        if (MinVolume != volume)
        {
            MinVolume = volume;
            return true;
        }

        return false;
    }

    override public AMKey CreateClone()
    {
        AMAudioKey key = (AMAudioKey)ScriptableObject.CreateInstance("AMAudioKey");
        key.frame = frame;
        key.audioClip = audioClip;
        key.loop = loop;
        key.JsonObj = JsonObj;
        key.position = position; 

        key.fadeInFrame = fadeInFrame;
        key.fadeOutFrame = fadeOutFrame;
        key.MaxVolume = MaxVolume;
        key.MinVolume = MinVolume;
        return key;
    }

    /// <summary>
    /// jsonObj must be non-null; the cast yields null when jsonObj.obj is not an AudioClip, leaving
    /// the key holding the wrapper but no clip.
    /// </summary>
    public void SetAudioClip(ObjectForJson jsonObj , AMAudioTrack track)
    {
        this.JsonObj = jsonObj;
        this.audioClip = jsonObj.obj as AudioClip;
        // Runs after the clip swap so the track's cache reflects the new clip.
        track.updateCache();
    }
}

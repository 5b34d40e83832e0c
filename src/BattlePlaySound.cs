/*
 * Plays sound effects and voice lines named by a string argument through SoundModule. Each request
 * carries debug text naming this object and the clips playing on its Animator layer 0.
 */
using UnityEngine;

public class BattlePlaySound : MonoBehaviour {
    /// <summary>
    /// Does nothing when the SoundModule singleton is absent, and logs an error on an empty name.
    /// The debug text lists each current clip, for example "GameObjName =Hero,  Animation
    /// Name=Attack,".
    /// </summary>
    private void PlaySound(string iSoundName)
    {
        if (Singleton<SoundModule>.Ins == null)
            return;

        if (string.IsNullOrEmpty(iSoundName))
        {
            Debug.LogError(gameObject.name + "該物件上的音效播放為空~!! 請檢察");
            return;
        }

        string debugLog = "GameObjName =" + name + ",  Animation Name=";
        Animator anim = GetComponent<Animator>();
        AnimatorClipInfo[] clip = anim.GetCurrentAnimatorClipInfo(0);
        foreach(AnimatorClipInfo c in clip)
        {
            debugLog += c.clip.name + ",";
        }

        Singleton<SoundModule>.Ins.PlaySE(iSoundName, debugLog);
    }

    /// <summary>
    /// The voice name may hold several options separated by '$', and one is picked at random.
    /// Random.Range with int arguments excludes the upper bound, so "a$b" gives a or b with equal
    /// chance. A name without '$' plays as given.
    /// </summary>
    private void PlayVoice(string iVoiceName)
    {
        if (Singleton<SoundModule>.Ins == null)
            return;

        if (string.IsNullOrEmpty(iVoiceName))
        {
            Debug.LogError(gameObject.name + "該物件上的音效播放為空~!! 請檢察");
            return;
        }
        string addVoiceName = string.Empty;
        string[] voiceNames = iVoiceName.Split('$');
        if (voiceNames.Length > 1)
        {
            int voiceNameIndex = Random.Range(0, voiceNames.Length);
            addVoiceName = voiceNames[voiceNameIndex];
        }
        else
        {
            addVoiceName = iVoiceName;
        }


        string debugLog = "GameObjName =" + name + ",  Animation Name=";
        Animator anim = GetComponent<Animator>();
        AnimatorClipInfo[] clip = anim.GetCurrentAnimatorClipInfo(0);
        foreach (AnimatorClipInfo c in clip)
        {
            debugLog += c.clip.name + ",";
        }

        Singleton<SoundModule>.Ins.PlayVoice(addVoiceName, debugLog);
    }
}

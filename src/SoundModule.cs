/*
 * Plays background music, sound effects and voices through AudioSource components added to this
 * object, routing each through a group of a mixer that is loaded by name at start. Start creates
 * the sources, then waits for the mixer load to set the SE, BGM and Voice groups before reporting
 * init complete, so the groups stay null until then. Every play call loads its clip by asset ID
 * through AssetCreatorModule and plays it inside the load callback. Background music keeps one
 * AudioSource per asset ID in BGM_Map and crossfades between them with two coroutines, while the
 * settings members switch the sources on and off.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Audio;

public sealed class SoundModule : DataModuleBase
{
    /// <summary>
    /// Shortcut to the shared Singleton&lt;SoundModule&gt; instance; new hides a member of the same
    /// name in the base class.
    /// </summary>
    public static new SoundModule Ins => Singleton<SoundModule>.Ins;
    /// <summary>
    /// △--背景撥放的Source
    /// </summary>
    AudioSource BGM_AudioSource;
    /// <summary>
    /// △--SE撥放的Source
    /// </summary>
    AudioSource SoundEffect_AudioSource;
    /// <summary>
    /// △--Voice撥放的Source
    /// </summary>
    AudioSource Voice_AudioSource;
    /// <summary>
    /// △--混音器SE Group
    /// </summary>
    AudioMixerGroup SEMixerGroup;
    /// <summary>
    /// △--混音器BGM Group
    /// </summary>
    AudioMixerGroup BGMMixerGroup;
    /// <summary>
    /// △--混音器Voice Group
    /// </summary>
    AudioMixerGroup VoiceMixerGroup;
    /// <summary>
    /// △--上一次播放時間
    /// </summary>
    float m_lastPlaySE_Time=0f;
    /// <summary>
    /// △--最後撥的音效檔名
    /// </summary>
    string m_lastSE_AssetID = string.Empty;
    /// <summary>
    /// △--以背景音樂檔名為key，加到播放過的背景音樂之比對清單中--△
    /// </summary>
    private Dictionary<string, AudioSource> BGM_Map = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Holds only the latest PlayInteractiveVoice callback; a newer request overwrites it.
    /// </summary>
    System.Action m_playInteractiveVoice_CallBack = null;
    void Start()
    {
        // This first BGM source gets no mixer group and is not added to BGM_Map. The first PlayBGM
        // that loads a clip replaces it with a fresh, mapped source.
        BGM_AudioSource = gameObject.AddComponent<AudioSource>();
        BGM_AudioSource.loop = true;
        SoundEffect_AudioSource = gameObject.AddComponent<AudioSource>();
        SoundEffect_AudioSource.loop = false;
        Voice_AudioSource = gameObject.AddComponent<AudioSource>();
        Voice_AudioSource.loop = false;

        Singleton<AssetCreatorModule>.Ins.LoadSound("SEAudioMixer", (UnityEngine.Object iObj) =>
            {
                // Index 0 takes the first group whose path matches the name. The loaded object is
                // cast to AudioMixer, and init is reported only after all three groups are set.
                SEMixerGroup = (iObj as AudioMixer).FindMatchingGroups("SE")[0];
                BGMMixerGroup = (iObj as AudioMixer).FindMatchingGroups("BGM")[0];
                VoiceMixerGroup = (iObj as AudioMixer).FindMatchingGroups("Voice")[0];
                if (InitComplete_OutCallBack != null)
                {
                    InitComplete_OutCallBack();
                }
            }
        );
    }

    public override void OnDataModuleMessage(params object[] iObjects)
    {

    }


    public override void OnPrepareForGameRestart(Action iPrepareForDestroyEndCallBack)
    {
    }

    #region 音效控行為
    /// <summary>
    /// △--播放SE 若找不到檔則不播放，不log--△
    /// 傳入:要播放音檔的檔名，加到AssetsPath("Sounds/SE/") 後來讀取 回傳:沒有回傳值
    /// 被呼叫:btn_view、SkillItemView、GuideHandView、BattleControllerr
    /// </summary>
    /// <param name="iAssetID"></param>
    public void PlaySE(string iAssetID, string iForShowLog = "")
    {
        PlaySE(iAssetID, SoundEffect_AudioSource, iForShowLog);
    }

    public void PlaySE(AudioClip iAudioClip)
    {
        SoundEffect_AudioSource.PlayOneShot(iAudioClip);
    }

    public void PlaySE(string iAssetID, AudioSource audiosource, string iForShowLog = "")
    {
        // The boss-born effect also switches the music to battle_boss and then still plays as a
        // normal effect; the name test ignores case.
        if (iAssetID != null && iAssetID.ToLower() == "se_battle_boss_born")
        {
            PlayBGM("battle_boss");
        }
        else if (iAssetID.IsFieldNull())
        {
            return;
        }


        Debug.LogWarning("播放SE，檔名：" + iAssetID + ",   " + iForShowLog);
        Singleton<AssetCreatorModule>.Ins.LoadSound(iAssetID, (UnityEngine.Object iObj) =>
        {
            // The group is reassigned at play time, so a source passed in by a caller is also
            // rerouted to the SE group.
            if (audiosource.outputAudioMixerGroup == null || audiosource.outputAudioMixerGroup != SEMixerGroup)
            {
                audiosource.outputAudioMixerGroup = SEMixerGroup;
            }
            // Repeats of the same asset within 0.15 s of its last play are dropped. If it played
            // at 2.00 s, a request landing at 2.10 s is skipped and one at 2.20 s plays. The
            // timestamp is taken when loading finishes and is shared by every source passed in.
            if (Time.time - m_lastPlaySE_Time < 0.15f && m_lastSE_AssetID == iAssetID)
            {
            }
            else
            {
                audiosource.PlayOneShot(iObj as AudioClip);
                m_lastPlaySE_Time = Time.time;
                m_lastSE_AssetID = iAssetID;
            }
        });
    }



    /// <summary>
    /// △--播放Voice 若找不到檔則不播放，不log--△
    /// 傳入:要播放音檔的檔名，加到AssetsPath("Sounds/Voice/") 後來讀取 回傳:沒有回傳值
    /// 被呼叫:btn_view、SkillItemView、HeadQuarterView、BattleControllerr
    /// </summary>
    /// <param name="iAssetID"></param>
    public void PlayVoice(string iAssetID, string iForShowLog = "")
    {
        PlayVoice(iAssetID, Voice_AudioSource, iForShowLog);
    }

    public void PlayVoice(string iAssetID, AudioSource audiosource, string iForShowLog = "")
    {
        Debug.LogWarning("播放Voice，檔名：" + iAssetID + ",   " + iForShowLog);
        Singleton<AssetCreatorModule>.Ins.LoadSound(iAssetID, (UnityEngine.Object iObj) =>
        {
            if (audiosource.outputAudioMixerGroup == null || audiosource.outputAudioMixerGroup != VoiceMixerGroup)
            {
                audiosource.outputAudioMixerGroup = VoiceMixerGroup;
            }
            // PlayOneShot lets voices overlap and applies no repeat filter, unlike PlaySE.
            audiosource.PlayOneShot(iObj as AudioClip);
        }
        );
    }



    /// <summary>
    /// △--播放角色互動時的Voice 若找不到檔則不播放，不log，可指定播泛完成時的CallBack函數
    /// </summary>
    /// <param name="iAssetID"></param>
    /// <param name="iPlayInteractiveVoice_CallBack"></param>
    public void PlayInteractiveVoice(string iAssetID, Action iPlayInteractiveVoice_CallBack = null)
    {
        PlayInteractiveVoice(iAssetID, Voice_AudioSource, iPlayInteractiveVoice_CallBack);
    }

    public void PlayInteractiveVoice(string iAssetID, AudioSource audiosource, Action iPlayInteractiveVoice_CallBack = null)
    {
        Debug.LogWarning("播放角色互動語音Voice，檔名：" + iAssetID);
        Singleton<AssetCreatorModule>.Ins.LoadSound(iAssetID, (UnityEngine.Object iObj) =>
        {
            if (audiosource.outputAudioMixerGroup == null || audiosource.outputAudioMixerGroup != VoiceMixerGroup)
            {
                audiosource.outputAudioMixerGroup = VoiceMixerGroup;
            }
            // Assigning the clip and calling Play cuts off any voice already playing on this
            // source, which PlayOneShot would not do.
            audiosource.clip = iObj as AudioClip;
            audiosource.Play();
            m_playInteractiveVoice_CallBack = iPlayInteractiveVoice_CallBack;
            // Cancelling the pending invoke means only the latest voice's callback fires,
            // clip-length seconds after that voice starts. Earlier callbacks are discarded, and
            // because Invoke runs on scaled time, a changed Time.timeScale shifts the moment it
            // fires.
            CancelInvoke("PlayInteractiveVoice_CallBackInvoke");
            Invoke("PlayInteractiveVoice_CallBackInvoke", audiosource.clip.length);
        }
        );
    }

    void PlayInteractiveVoice_CallBackInvoke()
    {
        if (m_playInteractiveVoice_CallBack != null)
        {
            m_playInteractiveVoice_CallBack();
        }
    }
    #region BGM

    /// <summary>
    /// △- 用檔名-播放BGM檔
    /// 最後被noti_camera的方法PlayBGM呼叫
    /// 傳入:要播放音檔的檔名，加到AssetsPath("Sounds/BGM/") 後來讀取 回傳:沒有回傳值
    /// 被呼叫:btn_view
    /// </summary>
    /// <param name="iAssetID"></param>
    public void PlayBGM(string iAssetID)
    {
        Debug.LogWarning("**************************************播放BGM，檔名：" + iAssetID);
        // Names are compared case-insensitively against the clip name. A track that is already
        // playing is left alone; a stopped or paused one is brought back through ResumeBGM.
        if (BGM_AudioSource != null && BGM_AudioSource.clip != null && BGM_AudioSource.clip.name.ToLower() == iAssetID.ToLower())
        {
            Debug.Log("BGM,同一個背景音樂");
            if (!BGM_AudioSource.isPlaying)
            {
                ResumeBGM();
            }
            return;
        }
        // BGM_Map keys use the asset ID exactly as given, so a different capitalization misses
        // here and loads a second source.
        if (BGM_Map.ContainsKey(iAssetID))
        {
            // The enabled state, which is the settings switch, is read from the outgoing source
            // and copied to the incoming one, so a muted player stays muted.
            bool isCachedEnabled = BGM_AudioSource.enabled;
            // The fade-out receives the outgoing source as a parameter, so it keeps working on
            // that source after the field is switched on the next line.
            StartCoroutine(SmoothStopBGM(BGM_AudioSource, 0.2f));
            BGM_Map.TryGetValue(iAssetID, out BGM_AudioSource);
            BGM_AudioSource.enabled = isCachedEnabled;
            StartCoroutine(SmoothPlayBGM(0.2f));

        }
        else
        {
            // Both fades start only once the clip has loaded, so the old track keeps playing at
            // full volume until then.
            Singleton<AssetCreatorModule>.Ins.LoadSound(iAssetID, (UnityEngine.Object iObj) =>
            {
                if (BGM_AudioSource != null)
                {
                    StartCoroutine(SmoothStopBGM(BGM_AudioSource, 0.2f));
                }
                bool isEnbled = BGM_AudioSource.enabled;
                BGM_AudioSource = gameObject.AddComponent<AudioSource>();
                BGM_AudioSource.loop = true;
                BGM_AudioSource.outputAudioMixerGroup = BGMMixerGroup;
                BGM_AudioSource.enabled = isEnbled;
                BGM_AudioSource.clip = iObj as AudioClip;

                StartCoroutine(SmoothPlayBGM(0.2f));

                // Re-checked inside the callback because two loads of the same ID can both miss
                // BGM_Map before either finishes, and Dictionary.Add throws on a duplicate key.
                if (!BGM_Map.ContainsKey(iAssetID))
                {
                    BGM_Map.Add(iAssetID, BGM_AudioSource);
                }
            }
  );
        }
    }
    /// <summary>
    /// △--慢慢關閉背景音樂
    /// </summary>
    /// <param name="iSpeed"></param>
    /// <returns></returns>
    IEnumerator SmoothStopBGM(AudioSource iAudioSource, float iSpeed)
    {
        Debug.Log("Start SmoothStopBGM");
        // Volume steps down from 1 by iSpeed every 0.1 s; with 0.2 that is about five steps,
        // roughly half a second, before Stop.
        float valu = 1f;
        while (valu > 0)
        {
            if (valu < 0)
            {
                valu = 0;
            }
            iAudioSource.volume = valu;
            yield return new WaitForSeconds(0.1f);
            valu -= iSpeed;
        }

        iAudioSource.Stop();
        Debug.Log("end SmoothStopBGM");
    }
    /// <summary>
    /// △--立刻停止背景音樂
    /// </summary>
    public void StopBGM()
    {
        Debug.LogWarning("馬上停止播放BGM");
        // Stops at once with no fade and leaves BGM_Map unchanged. A later PlayBGM of the same
        // name fades it back in through ResumeBGM.
        BGM_AudioSource.Stop();
    }

    /// <summary>
    /// △--立刻停止SE音樂
    /// </summary>
    public void StopSE()
    {
        if (SoundEffect_AudioSource)
        {
            SoundEffect_AudioSource.Stop();
        }
    }

    /// <summary>
    /// 暫停背景音樂
    /// </summary>
    public void PauseBGM()
    {
        Debug.LogWarning("暫停播放BGM");
        // ResumeBGM brings the track back through SmoothPlayBGM, which calls Play and fades in
        // from volume 0.
        BGM_AudioSource.Pause();
    }

    /// <summary>
    /// 繼續背景音樂
    /// </summary>
    public void ResumeBGM()
    {
        Debug.LogWarning("繼續播放BGM");
        StartCoroutine(SmoothPlayBGM(0.2f));
    }



    /// <summary>
    /// △--慢慢打開背景音樂
    /// </summary>
    /// <param name="iSpeed"></param>
    /// <returns></returns>
    IEnumerator SmoothPlayBGM(float iSpeed)
    {
        Debug.Log("Start SmoothPlayBGM");
        float valu = 0;
        BGM_AudioSource.volume = valu;
        // Works on the BGM_AudioSource field rather than a parameter, so if PlayBGM switches
        // sources mid-fade, this coroutine carries on with the new one. Volume starts at 0 and
        // rises by iSpeed every 0.1 s.
        BGM_AudioSource.Play();
        while (valu < 1)
        {
            BGM_AudioSource.volume = valu;
            yield return new WaitForSeconds(0.1f);
            valu += iSpeed;

        }
        // Sets the final value exactly, since float steps of 0.2 can end slightly past 1.
        BGM_AudioSource.volume = 1;
        Debug.Log("end SmoothPlayBGM");
    }
    #endregion
    #endregion

    #region 音效開關
    /// <summary>
    /// △--檢視音效開關確認--△
    /// 傳入:沒傳入參數. 回傳:bool,回傳AudioSource是否為null 及是否啟用
    /// 被呼叫:BattleSettingView
    /// </summary>
    public bool SE_State
    {
        get
        {
            // False until Start has added the source, then the source's enabled flag.
            return SoundEffect_AudioSource == null ? false : SoundEffect_AudioSource.enabled;
        }
    }

    /// <summary>
    /// △--設定音效與語音AudioSource是否啟用--△
    /// 傳入:iswitch bool. 回傳:沒有回傳值
    /// 被呼叫:BattleSettingView
    /// </summary>
    public void Set_SE_and_Vioce_State(bool iswitch)
    {
        // One switch covers both effects and voices, while SE_State reads only the effect source.
        SoundEffect_AudioSource.enabled = iswitch;
        Voice_AudioSource.enabled = iswitch;
    }

    /// <summary>
    /// △--背景音樂開關確認--△
    /// 傳入:沒傳入參數. 回傳:bool,回傳AudioSource是否為null 及是否啟用
    /// 被呼叫:BattleSettingView
    /// </summary>
    public bool BGM_State
    {
        get
        {
            return BGM_AudioSource == null ? false : BGM_AudioSource.enabled;
        }
    }

    /// <summary>
    /// △--設定背景音樂AudioSource是否啟用--△
    /// 傳入:iswitch bool. 回傳:沒有回傳值
    /// 被呼叫:BattleSettingView
    /// </summary>
    public void Set_BGM_State(bool iswitch)
    {
        // Affects only the current source; PlayBGM carries this state to newly created and cached
        // sources.
        BGM_AudioSource.enabled = iswitch;
    }

    /// <summary>
    /// △--獲取當前背景音樂的檔名--△
    /// 傳入:沒傳入參數. 回傳:string 背景音樂名稱
    /// 被呼叫:bgm_other ,bgm_leader, Bgm_name_01, btn_view ,mainluma, main_ui ,GuldArrow
    /// </summary>
    public string Now_BGM
    {
        get
        {
            // Returns the clip's asset name, or an empty string while no clip is set, which
            // includes the initial source created in Start.
            if (BGM_AudioSource != null && BGM_AudioSource.clip != null)
            {
                return BGM_AudioSource.clip.name;
            }
            else
            {
                return string.Empty;
            }
        }
    }
    #endregion
}

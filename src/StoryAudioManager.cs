/// <summary>
/// story播放過程中的，音效、背景音樂播放的管理器
/// </summary>
using UnityEngine;
/// <summary>
/// Every method goes through the SoundModule singleton captured in the constructor, except actor
/// voice lines, which play on the AudioSource passed in and are loaded through AssetCreatorModule.
/// </summary>
public class StoryAudioManager
{
    #region 常數欄位

    /// <summary>
    /// A charSound equal to this mark counts the same as an empty charSound, so it stops the actor
    /// voice instead of loading a clip.
    /// </summary>
    private const string STOP_MARK = "F";

    #endregion

    #region 一般欄位

    /// <summary>
    /// Name of the BGM last started by PlayBg. It is compared against each new line so the same
    /// track is not restarted, and it is reset to empty whenever BGM is stopped.
    /// </summary>
    private string currentBg = string.Empty;

    #endregion

    #region 參考物件

    private SoundModule m_soundModule;

    #endregion

    #region 建構

    /// <summary>
    /// 建構子
    /// </summary>
    public StoryAudioManager(AudioSource iStoryActorAudioSource)
    {
        ActorAudio = iStoryActorAudioSource;
        m_soundModule = Singleton<SoundModule>.Ins;
    }

    #endregion

    #region 屬性

    /// <summary>
    /// 角色音訊（語音台詞）的 source 物件
    /// </summary>
    public AudioSource ActorAudio { get; private set; }
    private SoundModule SoundModule { get { return m_soundModule; } }

    #endregion

    #region 方法 - 聲音

    /// <summary>
    /// Clears the clip as well as stopping, so the source holds no old voice clip. A null source is
    /// skipped.
    /// </summary>
    private void StopActorAudio()
    {
        if (ActorAudio != null)
        {
            ActorAudio.clip = null;
            ActorAudio.Stop();
        }
    }
    private bool IsNullSetting(string iStoryData)
    {
        return RPSUtility.Logic.IsFieldNull(iStoryData);
    }
    private bool IsNullCharSoundSetting(StoryData iStoryData)
    {
        // True for an empty field or for STOP_MARK. Both cases make PlayActor stop the current
        // voice.
        return RPSUtility.Logic.IsFieldNull(iStoryData.charSound) || iStoryData.charSound.Equals(STOP_MARK);
    }

    #endregion

    #region 方法 - 播放音效

    /// <summary>
    /// 播放背景音樂
    /// </summary>
    public void PlayBg(StoryData iStoryData)
    {
        //清空音檔
        if (IsNullSetting(iStoryData.music))
        {
            SoundModule.StopBGM();
            // Clearing the name means a later line with the same track name starts it again.
            // Example: music "A", "A", "" and then "A" gives play, no-op, stop, play.
            currentBg = string.Empty;
        }
        //當新音檔跟舊音檔名稱不同時
        else if (!currentBg.Equals(iStoryData.music))
        {
            // Only a change of name restarts BGM, so consecutive lines that repeat a track keep it
            // playing without a restart.
            SoundModule.PlayBGM(iStoryData.music);
            currentBg = iStoryData.music;
        }
    }
    /// <summary>
    /// 播放場景音效
    /// </summary>
    public void PlayScene(StoryData iStoryData)
    {
        //清空音檔
        if (IsNullSetting(iStoryData.sceneSound))
        {
            // Unlike PlayBg, no current name is kept here. A non-empty sceneSound is passed to
            // PlaySE on every call, even when it repeats.
            SoundModule.StopSE();
        }
        //進行音檔切換
        else
        {
            SoundModule.PlaySE(iStoryData.sceneSound, string.Empty);
        }
    }
    /// <summary>
    /// 播放角色音效
    /// </summary>
    public void PlayActor(StoryData iStoryData, System.Action iLoadSoundOverCallBack)
    {
        // The stop path and the sound-off path both return without calling iLoadSoundOverCallBack.
        // A caller must not wait on it in those cases.
        if (IsNullCharSoundSetting(iStoryData))
        {
            StopActorAudio();
            return;
        }

        //音效關閉時不播放語音
        if (!SoundModule.SE_State)
        {
            return;
        }

        //透過 AssetCreatorModule 載入語音聲音
        Singleton<AssetCreatorModule>.Ins.LoadSound(iStoryData.charSound, iObj_Clip =>
        {
            // A failed load also ends without calling the callback.
            if (iObj_Clip == null) {
                return;
            }

            ActorAudio.clip = iObj_Clip as AudioClip;
            ActorAudio.loop = false;
            ActorAudio.mute = false;

            if (!ActorAudio.mute)
            {
                ActorAudio.volume = 1f;
            }
            ActorAudio.Play();

            // The callback runs only after the clip has been assigned and Play has been called, so
            // it marks that the voice has started and not that it has finished.
            if (iLoadSoundOverCallBack != null)
            {
                iLoadSoundOverCallBack();
            }
        });
    }

    #endregion

    /// <summary>
    /// 停止所有聲音
    /// </summary>
    public void StopAllAudio()
    {
        SoundModule.StopBGM();
        // Reset so the next PlayBg call with any track name starts it fresh.
        currentBg = string.Empty;

        SoundModule.StopSE();
        StopActorAudio();
    }

}

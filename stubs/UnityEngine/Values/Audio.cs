// Stand-in for the Unity engine: AudioClip, AudioSource and AudioListener; sound is kept track of but never heard.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        // No sample data exists headless; a holder sets the length.
        public float length { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        float m_Start;
        bool m_Playing;
        bool m_Paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public UnityEngine.Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

        // Playing from Play until the clip's length has run on the frame clock (for ever when looping).
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || m_Paused || clip == null) return false;
                return loop || Time.time - m_Start < clip.length;
            }
        }

        public void Play()
        {
            m_Playing = true;
            m_Paused = false;
            m_Start = Time.time;
        }

        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() { m_Paused = true; }
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public sealed class AudioListener : Behaviour
    {
    }
}

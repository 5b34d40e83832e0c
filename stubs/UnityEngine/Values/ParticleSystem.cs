// Stand-in for the Unity engine: ParticleSystem, which keeps its play state; no particles are simulated.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        bool m_Playing;

        public bool enableEmission { get; set; } = true;
        public bool isPlaying { get { return m_Playing; } }
        public bool isStopped { get { return !m_Playing; } }

        public void Play() { m_Playing = true; }
        public void Stop() { m_Playing = false; }
    }
}

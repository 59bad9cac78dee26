// Stand-in for the Unity engine (UnityEngine): audio. A clip is a blank placeholder with a name and
// a length; a source keeps its settings and whether it plays, and nothing is heard.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public partial class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private float m_SpatialBlend;
        [SerializeField] private bool m_Loop;
        private bool m_Paused, m_Playing;
        private float m_PlayedAt, m_PausedAt;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public float spatialBlend { get => m_SpatialBlend; set => m_SpatialBlend = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }

        /// <summary>From Play until Pause, Stop or the end of a clip that does not loop (in real time); a clip
        /// without a length never ends.</summary>
        public bool isPlaying => m_Playing && m_Clip != null && (m_Loop || m_Clip.length == 0f || Time.unscaledTime - m_PlayedAt < m_Clip.length);

        public void Play()
        {
            m_Playing = m_Clip != null && isActiveAndEnabled;
            m_PlayedAt = Time.unscaledTime;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = isPlaying;
            m_Playing = false;
            m_PausedAt = Time.unscaledTime;
        }

        public void UnPause()
        {
            if (m_Paused) m_PlayedAt += Time.unscaledTime - m_PausedAt;
            m_Playing |= m_Paused;
            m_Paused = false;
        }

        public void Stop() => m_Playing = m_Paused = false;
    }
}

// Stand-in for the Unity engine (UnityEngine): audio. A clip is a blank placeholder with a name; a
// source keeps its settings and whether it plays, and nothing is heard.
namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public partial class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private float m_SpatialBlend;
        [SerializeField] private bool m_Loop;
        private bool m_Paused;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public float pitch { get => m_Pitch; set => m_Pitch = value; }
        public float spatialBlend { get => m_SpatialBlend; set => m_SpatialBlend = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }

        /// <summary>From Play until Pause or Stop; a blank clip never ends.</summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = m_Clip != null && isActiveAndEnabled;
            m_Paused = false;
        }

        public void Pause()
        {
            m_Paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= m_Paused;
            m_Paused = false;
        }

        public void Stop() => isPlaying = m_Paused = false;
    }
}

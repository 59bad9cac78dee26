// Stand-in for the Unity engine (UnityEngine): particle systems. Nothing is emitted or drawn; a
// system keeps its settings.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        /// <summary>The main settings, read through to its system as Unity's modules are.</summary>
        public struct MainModule
        {
            internal ParticleSystem m_System;

            public float duration => m_System.m_Duration;
        }

        [SerializeField] private float m_Duration = 5f;

        public MainModule main => new MainModule { m_System = this };

        public void Play() { }
    }
}

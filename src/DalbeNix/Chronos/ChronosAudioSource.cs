/*
 * Keeps an AudioSource's pitch matched to the global time scale, so sound slows down and speeds up
 * with the game.
 */
using DG.Tweening;
using UnityEngine;



namespace DalbeNix.Chronos
{
    [RequireComponent(typeof(AudioSource))]
    public class ChronosAudioSource : MonoBehaviour
	{
        private AudioSource audioSource;
        public AudioSource AudioSource
        {
            get
            {
                if (this.audioSource == null)
                    this.audioSource = GetComponent<AudioSource>();
                return this.audioSource;
            }
        }

        private void OnEnable()
		{
			Chronos.OnTimeScaleChanged += this.Chronos_OnTimeScaleChanged;
			// Applies the current scale at once, since the event only fires on later changes.
			this.Chronos_OnTimeScaleChanged(Chronos.TimeScale);
		}

		private void OnDisable()
		{
			Chronos.OnTimeScaleChanged -= this.Chronos_OnTimeScaleChanged;
		}

		/// <summary>
		/// Eases the pitch to the new scale over 0.05 seconds instead of jumping.
		/// </summary>
		private void Chronos_OnTimeScaleChanged(float timeScale)
		{
			DOVirtual.Float(this.AudioSource.pitch, timeScale, 0.05f, delegate(float value)
			{
				this.AudioSource.pitch = value;
			});
		}
	}
}

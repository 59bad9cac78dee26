/*
 * Plays the attached AudioSource each time this object's collider starts touching another,
 * fetching and caching the AudioSource on first use.
 */
using UnityEngine;



namespace DalbeNix.Chronos
{
    [RequireComponent(typeof(AudioSource))]
    public class PlaySoundOnCollision : MonoBehaviour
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

        private void OnCollisionEnter(Collision collision)
		{
			this.AudioSource.Play();
		}
	}
}

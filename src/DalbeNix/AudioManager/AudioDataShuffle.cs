using System.Collections.Generic;
using UnityEngine;

namespace DalbeNix.AudioManager
{
    public partial class AudioData
    {
        #region Shuffle

        /// <summary>
        /// Every clip becomes available again for the pick without repetition.
        /// </summary>
        public void ResetShuffle()
        {
            _availableAudioClips = new List<AudioClip>(audioClips);
        }

        /// <summary>
        /// The next clip as the shuffle mode says.
        /// </summary>
        public AudioClip GetAudioClip()
        {
            switch (shuffleMode)
            {
                case ShuffleModes.Random:
                    return GetRandomAudioClip();
                case ShuffleModes.RandomWithoutRepetitions:
                    return GetRandomAudioClipWithoutRepetition();
                default:
                    return GetAudioClipInOrder();
            }
        }
        #endregion
    }
}

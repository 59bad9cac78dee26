/*
 * A ScriptableObject asset describing one sound: its clips, channel, and volume, pitch and spatial
 * settings, plus three ways to choose the next clip. OnEnable folds the single audioClip into the
 * audioClips list so every picker works from that list. The no-repetition picker keeps a shrinking
 * pool of clips and the last clip it returned between calls.
 */
using System.Collections.Generic;
using DalbeNix.Core.Extensions;
using UnityEngine;

namespace DalbeNix.AudioManager
{
    [CreateAssetMenu(fileName = "NewAudioData", menuName = "EvviTia/Audio/NewAudioData")]
    public partial class AudioData : ScriptableObject
    {
        public bool multi;
        public AudioClip audioClip;
        
        [Tooltip("Order just play in order, Random just pick at random, RandomWithoutRepetition pick at random with no repetition at all the next session")]
        public ShuffleModes shuffleMode;
        public List<AudioClip> audioClips;
        
        public Channels channel;
        public bool playOnAwake;
        public bool loop;
        [Tooltip("make sure it match with the volume of the audio object")]
        [Range(0, 1)] public float volumeRatio;
        [Range(0, 1)] public float volume;
        [Range(0, 3)] public float pitch;
        [Range(0, 1)] public float spatialBlend;
        
        private int _currentAudioClipIndex;


        private List<AudioClip> _availableAudioClips;
        private AudioClip _previousAudioClip;


        /// <summary>
        /// The asset name is the key AudioManager matches against string IDs and enum names.
        /// </summary>
        public string ID => name;
        
        public enum ShuffleModes
        {
            Order,
            Random,
            RandomWithoutRepetitions,
        }

        private void OnEnable()
        {
            if (audioClips.Count == 0 && audioClip != null)
                audioClips.Add(audioClip);
            
            ResetShuffle();
        }

        #region Clips Handling
        
        public AudioClip GetAudioClipInOrder()
        {
            // Wraps back to 0 once the index has run past the end; after returning the last of 3
            // clips the index is 3 and becomes 0.
            _currentAudioClipIndex = (_currentAudioClipIndex >= audioClips.Count) ? 0 : _currentAudioClipIndex;

            var audioClip = audioClips[_currentAudioClipIndex];

            // With multi the index steps forward one clip; otherwise the next index is drawn at
            // random, which is always 0 for a one-clip list.
            _currentAudioClipIndex = (multi)
                ? _currentAudioClipIndex + 1
                : Random.Range(0, audioClips.Count);

            return audioClip;
        }

        public AudioClip GetRandomAudioClip()
        {
            return audioClips.GetRandomItem();
        }

        // 不能连续捡到两个相同的Clip（多出来的判断条件）
        // available是可选的意思
        public AudioClip GetRandomAudioClipWithoutRepetition()
        {
            if (_availableAudioClips.Count == 0)
                ResetShuffle();
            
            AudioClip randomAudioClip;
            // Redraws while the pick equals the previous clip and the pool holds some other clip:
            // with pool {A, C} and previous A, a draw of A is rejected, but a pool of only {A}
            // returns A.
            do
            {
                var randomIndex = Random.Range(0, _availableAudioClips.Count);
                randomAudioClip = _availableAudioClips[randomIndex];
            } while (randomAudioClip == _previousAudioClip && _availableAudioClips.Exists(clip => clip != _previousAudioClip));

            // Removing the pick means each clip in the pool is returned once before the pool runs
            // empty and is reset.
            _availableAudioClips.Remove(randomAudioClip);
            _previousAudioClip = randomAudioClip;
            return randomAudioClip;
        }
        #endregion
    }
}

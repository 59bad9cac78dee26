/*
 * Plays one AudioData's clips on the AudioSource beside it and registers itself with AudioManager
 * in Start. Play(AudioData) picks a clip, copies pitch, blend, loop and channel, and scales the
 * volume by AudioManager's globalVolume. The other methods pause, resume, stop or rescale that
 * source, while IsAvailable reports whether the object can take a new sound.
 */
using UnityEngine;

namespace DalbeNix.AudioManager
{
    [RequireComponent(typeof(AudioSource))]
    public class AudioObject : MonoBehaviour
    {
        public AudioData currentAudioData;
        [Tooltip("Allow this to be override by other audio")]
        public bool canOverride;
        public Channels channel;

        private AudioSource _audioSource;
        /// <summary>
        /// The source's volume captured on the first Play while this is still 0; Mute(false)
        /// restores it.
        /// </summary>
        private float _baseVolume;
        private float _volume;
        private bool _paused;

        /// <summary>
        /// Free for a new sound: nothing was played, or its sound was stopped or has ended without being paused.
        /// </summary>
        public bool IsAvailable => currentAudioData == null || !_audioSource.isPlaying && !_paused;

        #region Unity Live Cycle

        private void Awake()
        {
            _audioSource = GetComponent<AudioSource>();
            _audioSource.enabled = true;
        }

        private void Start()
        {
            AudioManager.Instance.AddAudioObject(this);
        }
        #endregion
        
        private void Setup(Channels pChannel)
        {
            this.channel = pChannel;
        }

        public void SetOverride(bool pCanOverride)
        {
            this.canOverride = pCanOverride;
        }
        
        #region Play
        
        
        /// <summary>
        /// 999 means "use the AudioData's value". For example, Play(data) with data.volume 0.8 and
        /// globalVolume 0.5 gives a source volume of Lerp(0, 0.8, 0.5) = 0.4.
        /// </summary>
        public void Play(AudioData pAudioData, float pVolume = 999, float pPitch = 999)
        {
            if (_baseVolume == 0)
                _baseVolume = _audioSource.volume;
            
            
            currentAudioData = pAudioData;
            _paused = false;

            _audioSource.clip = pAudioData.GetAudioClip();
            
            _audioSource.pitch = pPitch == 999 ? pAudioData.pitch : pPitch;
            _audioSource.spatialBlend = pAudioData.spatialBlend;
            _audioSource.loop = pAudioData.loop;

            this.channel = pAudioData.channel;

            // 这里就是最终实际波形的调整（播放或者暂停）
            var volume = pVolume == 999 ? pAudioData.volume : pVolume;
            // At 0.01 or less the clip is set but playback does not start.
            if (volume > 0.01f)
                _audioSource.Play();
            
            _volume = volume;
            _audioSource.volume = Mathf.Lerp(0, volume, AudioManager.Instance.globalVolume);
        }

        public void Play(float pVolume = 999, float pPitch = 999)
        {
            _paused = false;
            // Without a loaded clip it replays the current data; with a clip it restarts that
            // clip; with neither it does nothing.
            if (_audioSource.clip == null && currentAudioData != null)
            {
                Play(currentAudioData, pVolume, pPitch);
            }
            else if(_audioSource.clip != null)
                _audioSource.Play();
        }
        #endregion

        #region Pause
        
        public void Pause()
        {
            if(_audioSource.isPlaying)
            {
                _audioSource.Pause();
                // _paused is set only when something was playing, which keeps IsAvailable false
                // while paused.
                _paused = true;
            }
        }
        #endregion

        #region Resume

        public void Resume()
        {
            _audioSource.UnPause();
            _paused = false;
        }
        #endregion

        #region Stop

        public void Stop()
        {
            _audioSource.Stop();

            // Clearing the data makes IsAvailable true.
            currentAudioData = null;
            _paused = false;
        }
        #endregion

        #region Volume

        public void ChangeVolume(float pVolume)
        {
            // Scales the last requested volume, not the current one: with _volume 0.8,
            // ChangeVolume(0.25) gives 0.2.
            _audioSource.volume = Mathf.Lerp(0, _volume, pVolume);
        }

        public void Mute(bool pMute)
        {
            // The pre-mute volume is stored only when above zero, so a second mute does not
            // overwrite it with 0.
            if (pMute && _audioSource.volume > 0f)
                _baseVolume = _audioSource.volume;
            _audioSource.volume = pMute ? 0f : _baseVolume;
        }
        #endregion
    }
}

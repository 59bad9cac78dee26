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
        private float _baseVolume;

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
        
        
        public void Play(AudioData pAudioData, float pVolume = 999, float pPitch = 999)
        {
            if (_baseVolume == 0)
                _baseVolume = _audioSource.volume;
            
            
            currentAudioData = pAudioData;

            _audioSource.clip = pAudioData.GetAudioClip();
            
            _audioSource.pitch = pPitch == 999 ? pAudioData.pitch : pPitch;
            _audioSource.spatialBlend = pAudioData.spatialBlend;
            _audioSource.loop = pAudioData.loop;

            this.channel = pAudioData.channel;

            // 这里就是最终实际波形的调整（播放或者暂停）
            var volume = pVolume;
            if (volume > 0.01f)
                _audioSource.Play();
            
            _audioSource.volume = Mathf.Lerp(0, volume, 1);
        }

        public void Play(float pVolume = 999, float pPitch = 999)
        {
            if (_audioSource.clip == null && currentAudioData != null)
            {
                _audioSource.clip = currentAudioData.GetAudioClip();
                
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
                _audioSource.Pause();
        }
        #endregion

        #region Resume

        public void Resume()
        {
            _audioSource.UnPause();
        }
        #endregion

        #region Stop

        public void Stop()
        {
            _audioSource.Stop();

            currentAudioData = null;
        }
        #endregion

        #region Volume

        public void ChangeVolume(float pVolume)
        {
            _audioSource.volume = pVolume;
        }

        public void Mute(bool pMute)
        {
            if (pMute)
                _baseVolume = _audioSource.volume;
            _audioSource.volume = pMute ? 0f : _baseVolume;
        }
        #endregion
    }
}

/*
 * A scene singleton that plays, pauses, resumes, stops and mutes sounds described by AudioData
 * assets, using the AudioObject players that register with it. On Awake it loads every AudioData
 * from the Resources folder AudioData and builds one queue per Channels value; AudioObjects then
 * join through AddAudioObject. Play looks up data by ID and takes the first available AudioObject.
 * When none is free, it may take over a playing one if that channel is marked canOverride in
 * channelsData. The other controls scan every registered AudioObject and act on those whose
 * current data matches.
 */
using System;
using System.Collections.Generic;
using DalbeNix.Core.DesignPatterns;
using UnityEngine;

namespace DalbeNix.AudioManager
{
    public class AudioManager : Singleton<AudioManager>
    {
        [Range(0, 1)] [Space] public float globalVolume = 1;

        [Space] public List<ChannelData> channelsData;
        /// <summary>
        /// One entry per Channels value, each holding the AudioObjects registered on that channel
        /// in arrival order.
        /// </summary>
        private List<Channel> _channels;

        private List<AudioData> _allAudioData;
        private List<AudioObject> _allAudioObjects;

        [Serializable]
        public struct Channel
        {
            public Channels channel;
            public Queue<AudioObject> audioObjects;
        }

        /// <summary>
        /// Inspector settings for one channel, matched to a Channels value by comparing name with
        /// the enum member's text, so the name must be spelled exactly like the member.
        /// </summary>
        [Serializable]
        public struct ChannelData
        {
            public string name;
            [Tooltip("you need to do change the length of source in the game object AudioObject")]
            [Range(1, 30)] public int maxAudioSources;
            [Tooltip("Allow other audio to override the current audio when the max is exceed")]
            public bool canOverride;
            public List<AudioData> audioDataList;
        }

        #region Unity live cycle

        protected override void Awake()
        {
            base.Awake();

            // Runs after the base singleton Awake; AddAudioObject and every lookup rely on the
            // lists created here.
            Setup();
        }
        
        #endregion

        private void Setup()
        {
            _allAudioData = new List<AudioData>();
            _allAudioObjects = new List<AudioObject>();

            // Only AudioData assets under a Resources folder named AudioData are loaded, so assets
            // stored elsewhere can't be found by ID.
            var audioData = Resources.LoadAll<AudioData>("AudioData");
            _allAudioData.AddRange(audioData);

            _channels = new List<Channel>();
            foreach (Channels channel in Enum.GetValues(typeof(Channels)))
            {
                _channels.Add(new Channel {channel = channel, audioObjects = new Queue<AudioObject>()});
            }
        }

        public void AddAudioObject(AudioObject pAudioObject)
        {
            // Find returns a copy of the Channel struct, but its Queue is a reference, so the
            // enqueue still reaches the stored queue.
            var channel = _channels.Find((obj => obj.channel == pAudioObject.channel));
            channel.audioObjects.Enqueue(pAudioObject);
            _allAudioObjects.Add(pAudioObject);
        }

        #region Play
        
        #region Simple

        public void Play(Enum pAudioEnumValue, float pVolume = 999, float pPitch = 999)
        {
            // The enum member's name is used as the ID, so it has to match an AudioData asset
            // name.
            Play(pAudioEnumValue.ToString(), pVolume, pPitch);
        }

        public void Play(string pID, float pVolume = 999, float pPitch = 999)
        {
            // An unknown ID plays nothing and raises no error.
            if (TryGetAudioDataFromAudioDataList(pID, out var audioData))
                Play(audioData, pVolume, pPitch);
        }

        public void Play(AudioData pAudioData, float pVolume = 999, float pPitch = 999)
        {
            // The channel is only needed for the override path. 999 marks a value as not given:
            // Play(data) uses data.volume, while Play(data, 0.5f) plays at 0.5; pPitch is handed
            // on unchanged, including 999.
            var channel = _channels.Find((obj => obj.channel == pAudioData.channel));

            // 如果pVolume传的数值不是999，那么用pVolume替换掉pAudioData的volume
            var audioVolume = Mathf.Approximately(pVolume, 999) ? pAudioData.volume : pVolume;

            // The first free AudioObject in registration order is used, whatever its channel.
            if (TryGetAvailableAudioObject(out var audioObject))
                audioObject.Play(pAudioData, audioVolume, pPitch);
            else
            {
                // override the current audio
                if (!channelsData.Exists(obj => obj.name == channel.channel.ToString() && obj.canOverride)) return;
                // Takes the first registered AudioObject on the same channel that has its own
                // canOverride set; whatever it was playing is replaced by the new data.
                var audioToOverride = _allAudioObjects.Find((x => x.canOverride == true && x.channel == channel.channel));
                if (audioToOverride == null) return;
                audioObject = audioToOverride;
                audioObject.Play(pAudioData, audioVolume, pPitch);
            }
        }
        
        #endregion

        #region Spatialized
        
        public void PlaySpatialized(Enum pAudioEnumValue, AudioObject pAudioObject, float pVolume = 999, float pPitch = 999)
        {
            PlaySpatialized(pAudioEnumValue.ToString(), pAudioObject, pVolume, pPitch);
        }
        
        public void PlaySpatialized(string pID, AudioObject pAudioObject, float pVolume = 999, float pPitch = 999)
        {
            if (TryGetAudioDataFromAudioDataList(pID, out var audioData))
                PlaySpatialized(audioData, pAudioObject, pVolume, pPitch);
        }

        /// <summary>
        /// Plays on the given AudioObject instead of one from the pool, so the sound stays with
        /// that object; no availability or override check is made.
        /// </summary>
        public void PlaySpatialized(AudioData pAudioData, AudioObject pAudioObject, float pVolume = 999, float pPitch = 999)
        {
            // 如果pVolume传的数值不是999，那么用pVolume替换掉pAudioData的volume
            var audioVolume = Mathf.Approximately(pVolume, 999) ? pAudioData.volume : pVolume;

            // override with the followed AudioObject
            pAudioObject.Play(pAudioData, audioVolume, pPitch);
        }
        #endregion
        #endregion


        #region Pause

        public void Pause(Enum pAudioEnumValue)
        {
            Pause(pAudioEnumValue.ToString());
        }

        public void Pause(string pID)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                // Each match hands its AudioData to the AudioData overload, which pauses every
                // object playing that same asset, so objects sharing it are paused more than once.
                if (audioObject.currentAudioData != null && audioObject.currentAudioData.ID == pID)
                {
                    Pause(audioObject.currentAudioData);
                }
            }
        }

        public void Pause(AudioData pAudioData)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                if (audioObject.currentAudioData == pAudioData && audioObject.currentAudioData.ID == pAudioData.ID)
                {
                    audioObject.Pause();
                }
            }
        }
        #endregion

        #region Resume

        public void Resume(Enum pAudioEnumValue)
        {
            Resume(pAudioEnumValue.ToString());
        }

        public void Resume(string pID)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                if (audioObject.currentAudioData != null && audioObject.currentAudioData.ID == pID)
                {
                    Resume(audioObject.currentAudioData);
                }
            }
        }

        public void Resume(AudioData pAudioData)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                if (audioObject.currentAudioData == pAudioData && audioObject.currentAudioData.ID == pAudioData.ID)
                {
                    audioObject.Resume();
                }
            }
        }
        #endregion

        #region Stops

        public void Stops(Enum pAudioEnumValue)
        {
            Stop(pAudioEnumValue.ToString());
        }

        public void Stop(string pID)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                if (audioObject.currentAudioData != null && audioObject.currentAudioData.ID == pID)
                {
                    Stop(audioObject.currentAudioData);
                }
            }
        }

        public void Stop(AudioData pAudioData)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                if (audioObject.currentAudioData == pAudioData && audioObject.currentAudioData.ID == pAudioData.ID)
                {
                    audioObject.Stop();
                }
            }
        }

        /// <summary>
        /// Stops every registered object regardless of channel or data.
        /// </summary>
        public void StopAll()
        {
            foreach (var audioObject in _allAudioObjects)
            {
                audioObject.Stop();
            }
        }
        #endregion
        
        #region Volume

        public void ChangeVolume(float pVolume)
        {
            // The new value replaces globalVolume and is passed to each registered AudioObject's
            // ChangeVolume.
            globalVolume = pVolume;
            foreach (var audioObject in _allAudioObjects)
            {
                audioObject.ChangeVolume(pVolume);
            }
        }

        public void Mute(Channels pChannel, bool pMute)
        {
            var channelToMute = channelsData.Find((obj) => obj.name == pChannel.ToString());

            foreach (var audioObject in _allAudioObjects)
            {
                // Only objects already registered on the requested channel are muted or unmuted;
                // objects added afterwards are not affected.
                if (audioObject.channel != pChannel)
                    continue;
                
                audioObject.Mute(pMute);
            }
        }
        
        public void MuteAllChannels(bool pMute)
        {
            foreach (var audioObject in _allAudioObjects)
            {
                audioObject.Mute(pMute);
            }
        }

        #endregion
        
        private bool TryGetAudioDataFromAudioDataList(string pID, out AudioData pAudioData)
        {
            // Returns the first asset whose name equals pID; duplicate names resolve to whichever
            // comes first in the loaded list.
            pAudioData = _allAudioData.Find((obj) => obj.ID == pID);

            if (pAudioData != null)
                return true;

            pAudioData = null;
            return false;
        }

        /// <summary>
        /// Reports false with a null object when every registered AudioObject is busy, which sends
        /// Play to its override path.
        /// </summary>
        private bool TryGetAvailableAudioObject(out AudioObject pAudioObject)
        {
            if (_allAudioObjects.Find(obj => obj.IsAvailable))
            {
                pAudioObject = _allAudioObjects.Find(obj => obj.IsAvailable);
                    return true;
            }
            pAudioObject = null;
            return false;
        }
    }
}

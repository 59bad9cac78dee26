/*
 * Base for buttons tied to a rewarded video. While enabled, it passes Advertisement's availability
 * events to the subclass's two abstract handlers. A click first raises OnClickBeforeRewarded, then
 * asks Advertisement to show the video at rewardedPlacement, with OnClickAfterRewarded.Invoke as
 * the callback so its bool reaches the event's listeners. OnClick uses the instance cached in
 * OnEnable.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace DalbeNix.MayoManager.Advertisements.RewardedButtons
{
    public abstract class RewardedButton : MonoBehaviour
    {
        [SerializeField]
        protected string rewardedPlacement = "idle";

        [SerializeField]
        protected UnityEvent OnClickBeforeRewarded;

        [SerializeField]
        protected ClickAfterRewardedEvent OnClickAfterRewarded;

        protected Advertisement advertisement;

        /// <summary>
        /// Hears the rewarded video become available or not (once, however often it is enabled).
        /// </summary>
        protected virtual void OnEnable()
        {
            advertisement = Advertisement.Instance;
            advertisement.OnRewardedVideoAvailable -= this.OnRewardedVideoAvailable;
            advertisement.OnRewardedVideoAvailable += this.OnRewardedVideoAvailable;
            advertisement.OnRewardedVideoNotAvailable -= this.OnRewardedVideoNotAvailable;
            advertisement.OnRewardedVideoNotAvailable += this.OnRewardedVideoNotAvailable;
        }

        protected virtual void OnDisable()
        {
            // The field is still null when OnEnable never ran, so there is nothing to unsubscribe.
            if (advertisement == null) return;
            advertisement.OnRewardedVideoAvailable -= this.OnRewardedVideoAvailable;
            advertisement.OnRewardedVideoNotAvailable -= this.OnRewardedVideoNotAvailable;
        }

        protected bool VideoAvailable()
        {
            // Reads the instance afresh instead of the cached field, so it also works before
            // OnEnable.
            return Advertisement.Instance.IsRewardedVideoAvailable;
        }

        public virtual void OnClick()
        {
            OnClickBeforeRewarded.Invoke();
            advertisement.ShowRewardedVideo(rewardedPlacement, OnClickAfterRewarded.Invoke);
        }

        private void DebugOnRewardedVideoAvailable()
        {
            this.OnRewardedVideoAvailable();
        }

        private void DebugOnRewardedVideoNotAvailable()
        {
            this.OnRewardedVideoNotAvailable();
        }

        protected abstract void OnRewardedVideoAvailable();
        protected abstract void OnRewardedVideoNotAvailable();

        /// <summary>
        /// A serializable subclass of UnityEvent&lt;bool&gt;, so the inspector can show and store
        /// the event.
        /// </summary>
        [Serializable]
        public class ClickAfterRewardedEvent : UnityEvent<bool> { }
    }
}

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

        protected virtual void OnEnable()
        {
        }

        protected virtual void OnDisable()
        {
        }

        public virtual void OnClick()
        {
            this.DebugOnRewardedVideoNotAvailable();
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

        [Serializable]
        public class ClickAfterRewardedEvent : UnityEvent<bool> { }
    }
}

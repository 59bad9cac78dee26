/*
 * Passes yes/no button clicks on to UnityEvents wired in the inspector. Each time the object is
 * enabled, it hides the "no" button's canvas group and reveals it after a delay. The "yes" path
 * has one event before the reward and one after it that carries a bool.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace DalbeNix.MayoManager.Advertisements.RewardedButtons
{
	public class ButtonYesNoRewarded : MonoBehaviour
	{
		[SerializeField]
		protected CanvasGroup noButtonCanvasGroup;

		[SerializeField]
		protected float noButtonDelay = 5.0f;

		[SerializeField]
		protected UnityEvent OnNo;

		[SerializeField]
		protected UnityEvent OnYesBeforeRewarded;

		[SerializeField]
		protected ClickAfterRewardedEvent OnYesAfterRewarded;
		
		void OnEnable()
		{
            // Without an assigned canvas group, nothing is hidden and no coroutine starts.
            if (this.noButtonCanvasGroup)
            {
				void ChangeVisibility(bool _visible)
				{
					this.noButtonCanvasGroup.alpha = _visible ? 1.0f : 0.0f;
					this.noButtonCanvasGroup.interactable = _visible;
					this.noButtonCanvasGroup.blocksRaycasts = _visible;
				}

				ChangeVisibility(false);

				IEnumerator enumerator()
				{
					yield return new WaitForSeconds(this.noButtonDelay);

					ChangeVisibility(true);
				}
				
				// The coroutine belongs to this component, so disabling the object stops it. The
				// next enable hides the group again and restarts the full delay.
				this.StartCoroutine(enumerator());
            }
		}
		
		public void OnClickNo()
		{
			OnNo.Invoke();
		}
		
		public void OnClickYesBeforeRewarded()
		{
			OnYesBeforeRewarded.Invoke();
		}

		public void OnClickYesAfterRewarded(bool _value)
		{
			OnYesAfterRewarded.Invoke(_value);
		}

		[Serializable]
		public class ClickAfterRewardedEvent : UnityEvent<bool> { }
	}
}

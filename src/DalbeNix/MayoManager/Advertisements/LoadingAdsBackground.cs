/*
 * Shows this background object and, when the close button handler runs, hides it and invokes the
 * callback stored by the latest activation.
 */
using System;
using UnityEngine;

namespace DalbeNix.MayoManager.Advertisements
{
    public class LoadingAdsBackground : MonoBehaviour
    {
        protected Action callback;

        public void Activate(Action _callback = null)
        {
            this.gameObject.SetActive(true);

            // Keep the last callback from previous activation and then override by callback
            this.callback = _callback ?? callback;
        }

        public void Deactivate()
        {
            this.gameObject.SetActive(false);
        }

        public void ButtonClose()
        {
            this.Deactivate();

            // Hiding happens first, so a callback that calls Activate again leaves the object
            // shown.
            this.callback?.Invoke();
        }
    }
}

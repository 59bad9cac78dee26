/*
 * Demo driver that pushes the inspector time scale into Chronos when it changes and periodically
 * restarts a scale shake on an item.
 */
using DG.Tweening;
using UnityEngine;



namespace DalbeNix.Chronos
{
    public class ChronosDemo : MonoBehaviour
	{
		[Min(0f)]
		public float timeScale;

		public Transform bouncyItem;

		public Vector3 offset;

		private float previousTimeScale;

		private float time;

		private void Update()
		{
			if (this.timeScale != this.previousTimeScale)
			{
				Chronos.TimeScale = (this.previousTimeScale = this.timeScale);
			}
			if (this.bouncyItem && Chronos.TimeScale > 0f)
			{
				// Dividing by the time scale undoes its effect on deltaTime; at scale 0.5, a delta
				// of 0.01 adds 0.02.
				this.time += Time.deltaTime * (1f / Chronos.TimeScale);
				// The threshold works out to the current fixed step.
				if (this.time >= 1f / (1f / Time.fixedDeltaTime))
				{
					this.time -= 1f / (1f / Time.fixedDeltaTime);
					DOTween.Kill(this.bouncyItem, true);
					this.bouncyItem.DOShakeScale(0.3f, this.offset, 10, 90f, false).SetUpdate(UpdateType.Fixed);
				}
			}
		}
	}
}

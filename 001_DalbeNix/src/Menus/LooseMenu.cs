using DalbeNix;
using DalbeNix.Menus;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace Menus
{
	public class LooseMenu : Menu
	{
		[SerializeField]
		private TextMeshProUGUI currentLevelText;
		[SerializeField]
		private TextMeshProUGUI currentLevelTextProgressBar;
		[SerializeField]
		private TextMeshProUGUI distancePercentageText;
		[SerializeField]
		private Slider distanceRatioSlider;

		public float delayTransitionToRestart;

		protected override void OnShowStart() {
		}

		protected override void OnShowEnd() {
		}

		protected override void OnHideStart() {
		}

		protected override void OnHideEnd() {
		}

		public void Reload() {
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}

		public void SetCurrentLevelText(int _index)
		{
			if (currentLevelText != null)
			{
				currentLevelText.text = "World " + (_index + 1);
			}
		}

		public void UpdateProgressBar(float _ratio)
		{
			currentLevelTextProgressBar.text = "Next World";

			distanceRatioSlider.value = _ratio;
		}
	}
}

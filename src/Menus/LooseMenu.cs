/*
 * Runs the lose screen. When it starts to show, it labels the current player level's world with a
 * one-based number and fills a slider with how far the character is through that world. Reload
 * restarts the game by reloading the active scene by its build index.
 */
using DalbeNix;
using DalbeNix.Menus;
using DalbeNix.LevelManager.Levels.LevelSequences;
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

		/// <summary>
		/// The world of the level lost, and the share of that world's levels won so far.
		/// </summary>
		protected override void OnShowStart() {
			var levelManager = DalbeNix.LevelManager.LevelManager.Instance;
			var world = Game.Level.currentConfig.level.worldRef;

			SetCurrentLevelText(levelManager.SequencesTable.GetSequenceOfType<LevelSequenceByWorld>().GetWorldIndex(levelManager.CurrentPlayerLevel.Level));
			// The float cast keeps this division from truncating to zero. For example, local index
			// 3 in a 10-level world gives 0.3.
			UpdateProgressBar((float)world.LocalIndex(Game.Player.Instance.Character.CurrentIndex) / world.LevelCount);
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
				// Index 0 shows "World 1".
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

/*
 * A HUD menu that holds the in-game widgets for other code to reach. Its show and hide hooks do
 * nothing. Its methods set the level and opponent labels, show or hide the tutorial background and
 * the inputs panel, and reveal the restart button or set whether it can be pressed. Reload passes
 * a restart on to the GameManager singleton.
 */
using DalbeNix;
using DalbeNix.Menus;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Menus
{
	public class GameUI : Menu
	{
		[SerializeField]
		private TextMeshProUGUI  currentLevelText;
		[SerializeField]
		private TextMeshProUGUI opponentName;
		public Button restartButton;
		public GameObject tutoBG;
		public GameObject inputs;
		public GameObject fightInputs;
		public Slider PlayerSlider;
		public Slider OpponentSlider;
		public TextMeshProUGUI combotext;
		public Animator ComboAnimator;
		public GameObject newStyle;

		protected override void OnShowStart ()
		{
		}

		protected override void OnShowEnd ()
		{
		}

		protected override void OnHideStart ()
		{
		}

		protected override void OnHideEnd ()
		{
			
		}

		public void SetCurrentLevelText(string _text)
		{
			currentLevelText.text = _text;
		}

		public void SetOpponentNameText(string _text)
		{
			opponentName.text = _text;
		}


		public void ShowTuto(bool active)
		{
			if (active)
			{
				tutoBG.SetActive(true);
			}
			else
			{
				tutoBG.SetActive(false);
			}
			
		
		}

		public void Reload()
		{
			Game.GameManager.Instance.RestartLevel();
		}

		public void ShowRestartButton()
		{
			// Activating the object is separate from interactable: a button that is still hidden
			// stays hidden whatever ToggleRestartButton sets.
			restartButton.gameObject.SetActive(true);
		}

		public void ToggleRestartButton(bool _interactable)
		{
			restartButton.interactable = _interactable;
		}

		public void ToggleInputs(bool _visible)
		{
			inputs.SetActive(_visible);
		}
	}
}

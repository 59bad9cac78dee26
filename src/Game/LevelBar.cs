/*
 * Lays out a row of level markers for the current world. Awake takes the world from the current
 * config, fetches the world sequence, and calls the world's OnLoad unless the bar is on the win
 * screen. UpdateDisplays then adds completed, active and uncompleted markers in that order, flags
 * uncompleted ones that unlock a style, spaces them along x and shows or hides the new-style
 * label.
 */
using DalbeNix.LevelManager;
using DalbeNix.LevelManager.Levels.LevelSequences;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    public class LevelBar : MonoBehaviour
    {
        [SerializeField] private LevelDisplay LevelDisplayPrefab;
        [SerializeField] private bool winScreen;
        [SerializeField] private Image bossIcon;
        [SerializeField] private GameObject newStyleLabel;

        private List<LevelDisplay> levelDisplays = new List<LevelDisplay>();
        private LevelSequenceByWorld.World currentWord;
        private LevelSequenceByWorld sequence;

        private void Awake()
        {
            currentWord = Level.currentConfig.level.worldRef;
            sequence = LevelManager.Instance.SequencesTable.GetSequenceOfType<LevelSequenceByWorld>();

            if(!winScreen)
                currentWord.OnLoad();
        }

        /// <summary>
        /// Markers are only ever added, never cleared, so each call appends a full row.
        /// </summary>
        public void UpdateDisplays()
        {
            LevelDisplay levelDisplay;

            // The win menu opens before the level won is marked done, so both bars count the
            // world's levels before the one played: for the fifth level, those before the fifth.
            int fixRelativeLevel = 1;
            for (int i = 0; i < currentWord.LocalIndex(Player.Instance.Character.CurrentIndex + 1 - fixRelativeLevel); i++)
            {
                levelDisplay = Instantiate(LevelDisplayPrefab, transform);
                levelDisplay.Setup(LevelDisplay.Completion.COMPLETED, false, false);
                levelDisplays.Add(levelDisplay);
            }

            for (int i = 0; i < currentWord.DistanceToWorld(fixRelativeLevel); i++)
            {
                levelDisplay = Instantiate(LevelDisplayPrefab, transform);
                levelDisplay.Setup(LevelDisplay.Completion.ACTIVE, false, false);
                levelDisplays.Add(levelDisplay);
            }

            // A budget of the world's playable levels that carry a style; each icon shown spends
            // one.
            int _amountLevelWithStyle = sequence.amountOfPlayableLevelsWith(currentWord, (level) =>
            {
                return level.style != null;
            });

            int numberLevelsWithNewStyles = 0;

            // Counts down to 1 and looks up the level at reversed position i + 1, which earns an
            // icon only while budget remains and the placeholder after it has a style; with a
            // budget of 1 and two such levels, only the first one looked at gets the icon.
            for (int i = currentWord.DistanteToLastPlayableLevel(); i > 0; i--)
            {
                bool _unlockedStyle = _amountLevelWithStyle > 0;
                LevelSequenceByWorld.WorldLevel _level = currentWord.PlayableLevelAtRelativePositionReversed(i + 1);
                _unlockedStyle = _unlockedStyle && _level.placeHolderAfter.style != null;

                if (_unlockedStyle)
                {
                    _amountLevelWithStyle--;
                    numberLevelsWithNewStyles++;
                }

                levelDisplay = Instantiate(LevelDisplayPrefab, transform);
                levelDisplay.Setup(LevelDisplay.Completion.UNCOMPLETED, _unlockedStyle, false);
                levelDisplays.Add(levelDisplay);
            }

            for (int i = 0; i < levelDisplays.Count; i++)
            {
                RectTransform rect = levelDisplays[i].transform as RectTransform;
                // Markers sit 100 units apart starting at 50: 50, 150, 250 and so on.
                rect.anchoredPosition = new Vector2(100 * i + 50f, 0);
            }

            // If any icon is shown the label moves to its anchor; otherwise it is hidden.
            if(numberLevelsWithNewStyles > 0 )
            {
                RectTransform rect = newStyleLabel.transform as RectTransform;
                rect.anchoredPosition = new Vector2(0, 0);
            }
            else
            {
                newStyleLabel.SetActive(false);
            }
        }
    }
}

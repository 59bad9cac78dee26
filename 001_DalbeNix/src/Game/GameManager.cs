using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager;

using Menus;
using Telbetor.MayoSDK.Analytics;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;

namespace Game
{
    /// <summary>
    /// Drives the level loop: load, start, win or lose, restart and next level. In standalone mode
    /// LevelManager is skipped and the scene is just reloaded.
    /// </summary>
    public class GameManager : Singleton<GameManager>
    {
        [SerializeField] private bool standalone;
        private GameSaveData save;
        
        private ILevel level;
        private bool running;
        private GameUI gameUI;
        private WinMenu winMenu;
        private LooseMenu looseMenu;
        private StartMenu startMenu;
        private LevelManager levelManager;

        public float levelBottom;
        public float levelTop;

        public bool Running
        {
            get { return running; }
        }

        private void Start()
        {
            // Input stays off until a level has loaded.
            InputManager.singleton.ToggleState(false);
        }

        public int PlayerLevel
        {
            get
            {
                return levelManager.CurrentPlayerLevel.Level;
            }
        }

        private void LoadLevel()
        {
            if (standalone)
            {
                // OnLevelLoaded sets running back to false right after this.
                running = true;
                InputManager.singleton.ToggleState(true);
                OnLevelLoaded();
            }
            else
            {         
                levelManager = LevelManager.Instance;
                // Clearing listeners first keeps repeated loads from calling OnLevelLoaded more
                // than once.
                levelManager.OnLevelLoaded.RemoveAllListeners();
                levelManager.OnLevelLoaded.AddListener(OnLevelLoaded);
                levelManager.LoadCurrentLevel();
            }
        }
      

        private void OnLevelLoaded()
        {
            // Menu references are fetched again on every load.
            startMenu = MenuManager.singleton.GetMenuView<StartMenu>();
            gameUI = MenuManager.singleton.GetMenuView<GameUI>();
            
            startMenu.Open();
            running = false;
            InputManager.singleton.ToggleState(true);
        }

        public void NextLevel()
        {
            if (standalone)
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(
                    UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                // Order: save, report the victory, mark the level done, maybe show an
                // interstitial, then reload the scene.
                Event.SendMessage("SaveGame");

                level.EndLevel(isVictory: true);
                LevelManager.Instance.CurrentLevelDone();

                // The ad is shown only when the ad manager reports it ready.
                if(Ads.AdvertisementManager.GetState("Interstitial"))
                    Ads.AdvertisementManager.ShowAd("Interstitial");

                UnityEngine.SceneManagement.SceneManager.LoadScene(
                   UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

            }
        }

        public void StartGame()
        {
            if (gameUI)
                gameUI.ShowRestartButton();

            // Resets the score to 0 through the "OnScore" event.
            Score(0);

            level = LevelManager.Instance.StartLevel();

            // Each tracked count goes to a handler that sends count + 1 as a custom action.
            level.TrackCount(LevelActions.MULTIPLICATION, MultiplicationEvent);
            level.TrackCount(LevelActions.DIVISION, DivisionEvent);
            level.TrackCount(LevelActions.ADDITION, AdditionEvent);
            level.TrackCount(LevelActions.SUBSTRACTION, SubstractionEvent);
            level.TrackCount(LevelActions.OFFSCREEN, OffScreenDeathEvent);

            var _winLoose = WinLooseManager.singleton;
            // Timeout: shows the losing transition after endDelay unless EndGame stops
            // TimerManager coroutines first.
            TimerManager.Instance.StartCoroutine(ShowEndGameMenu(_victory: false, _winLoose.endDelay));

            if (Ads.AdvertisementManager.GetState("Banner"))
                Ads.AdvertisementManager.ShowAd("Banner");

            ToggleRestart(true);
        }
        public void ToggleRestart(bool active)
        {
            if (gameUI)
                gameUI.restartbutton.SetActive(active);
        }
        public void EndGame(bool _victory, bool _instant = false)
        {
            running = false;
            InputManager.singleton.ToggleState(false);
            // Every object tagged "Enemy" switches to Dance; ones with neither controller are left
            // as they are.
            GameObject[] _enemys = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in _enemys)
            {
                if (enemy.GetComponent<EnemyController>())
                    enemy.GetComponent<EnemyController>().state = EnemyController.EnemyState.Dance;
                else if (enemy.GetComponent<BossController>())
                    enemy.GetComponent<BossController>().state = BossController.BossState.Dance;
            }

            // Cancels the StartGame timeout before a new end coroutine starts; this stops every
            // coroutine running on TimerManager.
            TimerManager.Instance.StopAllCoroutines();

            WinLooseManager _winLoose = WinLooseManager.singleton;

            if (Ads.AdvertisementManager.GetState("Banner"))
                Ads.AdvertisementManager.HideAd("Banner");

            // _instant opens the win or lose menu at once; otherwise the transition comes after
            // endDelay.
            if (_instant)
            {
                if (_victory)
                {
                    HUD.Get.HideHud();
                    winMenu = MenuManager.singleton.GetMenuView<WinMenu>();
                    winMenu.Open();
                }
                else
                {
                    looseMenu = MenuManager.singleton.GetMenuView<LooseMenu>();
                    looseMenu.Open();
                }
            }
            else
            {
                if (_victory)
                {
                    HUD.Get.HideHud();
                    TimerManager.Instance.StartCoroutine(ShowEndGameMenu(true, _winLoose.endDelay));
                }
                else
                    TimerManager.Instance.StartCoroutine(ShowEndGameMenu(false, _winLoose.endDelay));
            }

            // The restart button is hidden only after a loss.
            if (!_victory)
                ToggleRestart(false);
        }

        public void Score(int score)
        {
            Event.SendMessage("OnScore", score);
        }

        /// <summary>
        /// Sends count + 1, so a count of 0 sends "1".
        /// </summary>
        public void MultiplicationEvent(int count)
        {
            level.SendCustomAction("multiplication", (count + 1).ToString());
        }

        public void DivisionEvent(int count)
        {
            level.SendCustomAction("division", (count + 1).ToString());
        }

        public void AdditionEvent(int count)
        {
            level.SendCustomAction("addition", (count + 1).ToString());
        }

        public void SubstractionEvent(int count)
        {
            level.SendCustomAction("subtraction", (count + 1).ToString());
        }

        public void OffScreenDeathEvent(int count)
        {
            level.SendCustomAction("off_screen_death", (count + 1).ToString());
        }

        /// <summary>
        /// After the delay, opens one of three transitions: next world, next level or restart. Each
        /// calls LoadLevel when done.
        /// </summary>
        private IEnumerator ShowEndGameMenu(bool _victory, float delay)
        {
            yield return new WaitForSeconds(delay);
            
            if (_victory)
            {
                // Example: Position 3 gives currentWorld 2, and the check below compares 3 against
                // worlds[3].firstPositionLevel.
                int currentWorld = levelManager.CurrentPlayerLevel.Position - 1;

                var sequenceByWorld = levelManager.SequencesTable.GetSequenceOfType<LevelSequenceByWorld>();
                LevelSequenceByWorld.World[] worlds = sequenceByWorld.worlds;

                // Keeps worlds[currentWorld + 1] inside the array; in the last world the
                // next-level transition is used.
                if (currentWorld < worlds.Length - 1)
                {
                    if (levelManager.CurrentPlayerLevel.Position >= worlds[currentWorld + 1].firstPositionLevel)
                    {
                        yield return new WaitForSeconds(winMenu.delayTransitionToNextWorld);

                        MenuManager.singleton.CloseMenu<GameUI>();
                        MenuManager.singleton.CloseMenu<WinMenu>();

                        (MenuManager.singleton.GetMenuView<TransitionNextWorld>()).Open(() =>
                        {
                            LoadLevel();
                        });
                        // Stops here so the next-level transition is not opened as well.
                        yield break;
                    }
                }

                yield return new WaitForSeconds(winMenu.delayTransitionToNextLevel);

                MenuManager.singleton.CloseMenu<GameUI>();
                winMenu = MenuManager.singleton.GetMenuView<WinMenu>();
                
                (MenuManager.singleton.GetMenuView<TransitionNextLevel>()).Open(() =>
                {
                    LoadLevel();
                 });
             }
            else
            {
                yield return new WaitForSeconds(looseMenu.delayTransitionToRestart);

                MenuManager.singleton.CloseMenu<GameUI>();
                looseMenu = MenuManager.singleton.GetMenuView<LooseMenu>();
                (MenuManager.singleton.GetMenuView<TransitionRestartLevel>()).Open(() =>
                {
                    LoadLevel();
                });
            }
        }

        public void RestartLevel()
        {
            // Does nothing unless a level is running.
            if (!running)
                return;

            // LoadScene completes on the next frame, so EndLevel and EndGame below still run in
            // the current scene.
            UnityEngine.SceneManagement.SceneManager.LoadScene(
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

            GameManager.singleton.level.EndLevel(false);

            EndGame(_victory: false, _instant: true);
        }
  
        [Command]
        public void ResetLevel(int index)
        {
            Level.ResetLevel(index);
            // Reloads the active scene so the level is built again after Level.ResetLevel.
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }
}

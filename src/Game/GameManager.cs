/*
 * Runs a level from load to its result. Start turns input off, restores the saved player level
 * unless standalone, and loads the level; the LevelManager's loaded event calls back
 * OnLevelLoaded, which shows the start and home menus with input on but the game not yet running.
 * StartGame begins the level, wires its action counts to custom actions and schedules a loss after
 * the end delay on the TimerManager; EndGame cancels that by stopping the TimerManager's
 * coroutines and shows the result. Won transitions end in NextLevel, which saves, marks the level
 * done and reloads the active scene, while a lost one calls LoadLevel again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager;
using DalbeNix.Menus;
using DalbeNix.Core.Save;

using Menus;
using Telbetor.MayoSDK.Analytics;
using DalbeNix.LevelManager.Levels;
using DalbeNix.LevelManager.Levels.LevelSequences;
using static DalbeNix.Orion.Orion;
using Ads = Telbetor.MayoSDK.Advertisement;

namespace Game
{
    public class GameManager : Singleton<GameManager>
    {
        /// <summary>
        /// When set, the save file and LevelManager are left out: Start reads no save, LoadLevel
        /// calls OnLevelLoaded directly and NextLevel only reloads the scene.
        /// </summary>
        [SerializeField] private bool standalone;
        private GameSaveData save;
        private const string SaveFile = "GameSave.json";
        
        /// <summary>
        /// Set by StartGame; NextLevel, RestartLevel and the count handlers call into it, so they
        /// need StartGame to have run first.
        /// </summary>
        private ILevel level;
        /// <summary>
        /// True from StartGame until EndGame or the next OnLevelLoaded; RestartLevel does nothing
        /// while it is false.
        /// </summary>
        private bool running;
        private GameUI gameUI;
        private WinMenu winMenu;
        private LooseMenu looseMenu;
        private StartMenu startMenu;
        /// <summary>
        /// Assigned only in LoadLevel's non-standalone branch; SaveGame, PlayerLevel and
        /// ShowEndGameMenu read it.
        /// </summary>
        private LevelManager levelManager;

        public float levelBottom;
        public float levelTop;

        public bool Running
        {
            get { return running; }
        }

        private void Start()
        {
            InputManager.Instance.ToggleState(false);

            if (!standalone)
            {
                save = (GameSaveData)SaveManager<GameSaveData>.Load(SaveFile);
                // Seeds the player level before the first LoadCurrentLevel so the saved level is
                // the one loaded; the stored number goes into Level, while SaveGame takes it from
                // Position.
                LevelManager.Instance.CurrentPlayerLevel = new LevelManager.sPlayerLevel { Level = save.level };
            }

            LoadLevel();
        }

        /// <summary>
        /// Answers "SaveGame", sent when a level is won and before it is marked done: the save keeps
        /// the position reached, which is the index of the level to play next.
        /// </summary>
        private void SaveGame()
        {
            save.level = levelManager.CurrentPlayerLevel.Position;
            SaveManager<GameSaveData>.Save(save, SaveFile);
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
                // Running is set here, but OnLevelLoaded, called right after, sets it back to
                // false until StartGame.
                running = true;
                InputManager.Instance.ToggleState(true);
                OnLevelLoaded();
            }
            else
            {         
                levelManager = LevelManager.Instance;
                // The restart transition calls LoadLevel again; clearing first keeps OnLevelLoaded
                // registered once, so it runs once per load rather than once more for each
                // restart.
                levelManager.OnLevelLoaded.RemoveAllListeners();
                levelManager.OnLevelLoaded.AddListener(OnLevelLoaded);
                levelManager.LoadCurrentLevel();
            }
        }
      

        private void OnLevelLoaded()
        {
            startMenu = MenuManager.Instance.GetMenu<StartMenu>();
            gameUI = MenuManager.Instance.GetMenu<GameUI>();
            // Level's Awake must already have filled its static configs for this lookup to work.
            Level.currentConfig.OnLoaded();
            
            startMenu.Show();
            MenuManager.Instance.GetMenu<HomeScreenMenu>().Show();
            running = false;
            InputManager.Instance.ToggleState(true);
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
                Event.SendMessage("SaveGame");

                // Ends the level as a win before the LevelManager marks it done and the scene
                // reloads.
                level.EndLevel(isVictory: true);
                LevelManager.Instance.CurrentLevelDone();

                // The interstitial is shown only when the advertisement manager reports its state
                // as true.
                if(Ads.AdvertisementManager.GetState("Interstitial"))
                    Ads.AdvertisementManager.ShowAd("Interstitial");

                // Reloading runs Start again, which reads the save just written and loads the
                // level it points to.
                UnityEngine.SceneManagement.SceneManager.LoadScene(
                   UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

            }
        }

        public void StartGame()
        {
            if (gameUI)
                gameUI.ShowRestartButton();

            Score(0);

            // The returned level is kept for EndLevel and the custom actions.
            level = LevelManager.Instance.StartLevel();
            running = true;

            level.TrackCount(LevelActions.MULTIPLICATION, MultiplicationEvent);
            level.TrackCount(LevelActions.DIVISION, DivisionEvent);
            level.TrackCount(LevelActions.ADDITION, AdditionEvent);
            level.TrackCount(LevelActions.SUBSTRACTION, SubstractionEvent);
            level.TrackCount(LevelActions.OFFSCREEN, OffScreenDeathEvent);

            var _winLoose = WinLooseManager.Instance;
            // Acts as a time limit: unless EndGame stops the TimerManager's coroutines first, the
            // lose transition opens after endDelay.
            TimerManager.Instance.StartCoroutine(ShowEndGameMenu(_victory: false, _winLoose.endDelay));

            if (Ads.AdvertisementManager.GetState("Banner"))
                Ads.AdvertisementManager.ShowAd("Banner");

            ToggleRestart(true);
        }
        public void ToggleRestart(bool active)
        {
            // gameUI is set only once OnLevelLoaded has run, so calls before that do nothing.
            if (gameUI)
                gameUI.restartButton.gameObject.SetActive(active);
        }
        public void EndGame(bool _victory, bool _instant = false)
        {
            running = false;
            InputManager.Instance.ToggleState(false);
            // Every Enemy-tagged object is set to dance; one with both controllers gets only the
            // EnemyController change, and one with neither is left alone.
            GameObject[] _enemys = GameObject.FindGameObjectsWithTag("Enemy");
            foreach (GameObject enemy in _enemys)
            {
                if (enemy.GetComponent<EnemyController>())
                    enemy.GetComponent<EnemyController>().state = EnemyController.EnemyState.Dance;
                else if (enemy.GetComponent<BossController>())
                    enemy.GetComponent<BossController>().state = BossController.BossState.Dance;
            }

            // Cancels the time-limit coroutine from StartGame, and any other coroutine running on
            // the TimerManager, so a late loss cannot follow the result.
            TimerManager.Instance.StopAllCoroutines();

            WinLooseManager _winLoose = WinLooseManager.Instance;

            if (Ads.AdvertisementManager.GetState("Banner"))
                Ads.AdvertisementManager.HideAd("Banner");

            // Instant results show the win or lose menu directly with no transition; otherwise
            // ShowEndGameMenu opens a transition after endDelay.
            if (_instant)
            {
                if (_victory)
                {
                    HUD.Instance.HideHud();
                    winMenu = MenuManager.Instance.GetMenu<WinMenu>();
                    winMenu.Show();
                }
                else
                {
                    looseMenu = MenuManager.Instance.GetMenu<LooseMenu>();
                    looseMenu.Show();
                }
            }
            else
            {
                if (_victory)
                {
                    HUD.Instance.HideHud();
                    TimerManager.Instance.StartCoroutine(ShowEndGameMenu(true, _winLoose.endDelay));
                }
                else
                    TimerManager.Instance.StartCoroutine(ShowEndGameMenu(false, _winLoose.endDelay));
            }

            // The restart button stays on after a win and is hidden only after a loss.
            if (!_victory)
                ToggleRestart(false);
        }

        public void Score(int score)
        {
            Event.SendMessage("OnScore", score);
        }

        /// <summary>
        /// Each handler reports the count plus one as text: a count of 2 goes out as "3".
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
        /// After the delay, opens one of three transitions: next world, next level or restart. The
        /// first two go on to the next level as NextLevel does; the restart calls LoadLevel.
        /// </summary>
        private IEnumerator ShowEndGameMenu(bool _victory, float delay)
        {
            yield return new WaitForSeconds(delay);
            
            if (_victory)
            {
                winMenu = MenuManager.Instance.GetMenu<WinMenu>();

                var sequenceByWorld = levelManager.SequencesTable.GetSequenceOfType<LevelSequenceByWorld>();

                // The world of the level won: the next world's transition opens when the next level
                // is that world's first.
                int currentWorld = sequenceByWorld.GetWorldIndex(levelManager.CurrentPlayerLevel.Level);

                LevelSequenceByWorld.World[] worlds = sequenceByWorld.worlds;

                // The last world has no next world, so a win there always takes the next-level
                // transition.
                if (currentWorld < worlds.Length - 1)
                {
                    // Example: if the next world starts at position 10 and the level won is at
                    // position 9, then 9 + 1 equals 10 and the next-world transition opens.
                    if (levelManager.CurrentPlayerLevel.Position + 1 == worlds[currentWorld + 1].firstPositionLevel)
                    {
                        // This wait comes on top of the endDelay already spent at the top of the
                        // coroutine.
                        yield return new WaitForSeconds(winMenu.delayTransitionToNextWorld);

                        MenuManager.Instance.GetMenu<GameUI>().Hide();
                        MenuManager.Instance.GetMenu<WinMenu>().Hide();

                        (MenuManager.Instance.GetMenu<TransitionNextWorld>()).Show(() =>
                        {
                            NextLevel();
                        });
                        // Stops here so the next-level transition below does not open as well.
                        yield break;
                    }
                }

                yield return new WaitForSeconds(winMenu.delayTransitionToNextLevel);

                MenuManager.Instance.GetMenu<GameUI>().Hide();
                
                (MenuManager.Instance.GetMenu<TransitionNextLevel>()).Show(() =>
                {
                    NextLevel();
                 });
             }
            else
            {
                looseMenu = MenuManager.Instance.GetMenu<LooseMenu>();
                // After this delay, the restart transition's callback runs LoadLevel, which brings
                // back the start menu through OnLevelLoaded.
                yield return new WaitForSeconds(looseMenu.delayTransitionToRestart);

                MenuManager.Instance.GetMenu<GameUI>().Hide();
                (MenuManager.Instance.GetMenu<TransitionRestartLevel>()).Show(() =>
                {
                    LoadLevel();
                });
            }
        }

        public void RestartLevel()
        {
            if (!running)
                return;

            // Unity carries out the scene load in a later frame, so the lines below still run in
            // the current scene first.
            UnityEngine.SceneManagement.SceneManager.LoadScene(
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);

            GameManager.Instance.level.EndLevel(false);

            // Shows the lose menu at once, cancels the TimerManager's coroutines and hides the
            // restart button.
            EndGame(_victory: false, _instant: true);
        }
  
        [Command]
        public void ResetLevel(int index)
        {
            // The index is static and outlives the reload below; an index above zero picks that
            // config, and zero goes back to the player's character index.
            Level.ResetLevel(index);
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        }
    }
}

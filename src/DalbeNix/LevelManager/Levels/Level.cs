using System;
using DalbeNix.LevelManager.Levels.LevelSequences;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels
{
    /// <summary>
    /// Represents a loaded level in the game and its activation state.
    /// </summary>
    public abstract class Level : MonoBehaviour
    {
        /// <summary>
        /// The data associated with this level.
        /// </summary>
        public LevelData LevelData { get; internal set; }

        /// <summary>
        /// The root game objects in the level hierarchy.
        /// </summary>
        public GameObject[] RootGameObjects { get; internal set; }

        /// <summary>
        /// Indicates whether the level is currently active.
        /// </summary>
        public bool IsActivated { get; private set; }

        /// <summary>
        /// The world of the player's level when this level was loaded, if the sequence is by world.
        /// </summary>
        [NonSerialized]
        public LevelSequenceByWorld.World worldRef;

        /// <summary>
        /// Called once the level is loaded: takes the world of the player's current level (past the
        /// sequence's end, the first world, as GetWorldIndex gives).
        /// </summary>
        public void OnLoaded()
        {
            var levelManager = LevelManager.Instance;
            var sequence = levelManager.SequencesTable.GetSequenceOfType<LevelSequenceByWorld>();
            worldRef = sequence?.worlds[sequence.GetWorldIndex(levelManager.CurrentPlayerLevel.Level)];
        }

        /// <summary>
        /// Sets the activation state of the level.
        /// </summary>
        /// <param name="value"> The new activation state. </param>
        public void SetActive(bool value)
        {
            if (IsActivated == value)
                return;

            IsActivated = value;

            if (!value)
            {
                gameObject.SetActive(false);
                return;
            }

            gameObject.SetActive(true);
        }
    }
}

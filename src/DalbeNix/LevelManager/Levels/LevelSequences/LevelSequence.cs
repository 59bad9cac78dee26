using System.Collections.Generic;
using DalbeNix.LevelManager.Levels.Scenes;
using UnityEngine;

namespace DalbeNix.LevelManager.Levels.LevelSequences
{
    /// <summary>
    /// Base of the sequences: gives the level data of each index in the sequence.
    /// </summary>
    public abstract class LevelSequence : ScriptableObject
    {
        /// <summary>
        /// Retrieves the level at the specified index in the sequence.
        /// </summary>
        /// <param name="_index"> The index of the level in the sequence. </param>
        /// <returns> Data for the level at the given index. </returns>
        public abstract LevelData GetLevel(int _index);

        /// <summary>
        /// Retrieves the scene level data of the sequence.
        /// </summary>
        /// <returns> A list of the scene level data found. </returns>
        public abstract List<SceneLevelData> GetSceneLevelsData();

        /// <summary>
        /// This sequence as a <typeparamref name="T"/>, or null when it is of another type.
        /// </summary>
        public T GetSequenceOfType<T>() where T : LevelSequence => this as T;
    }
}

/*
 * Hands out level configs by index: Awake copies the inspector array into static storage, so
 * currentConfig and GetConfig work from anywhere, and gives each prefab level in the
 * LevelManager's sequence the config at its index.
 */
using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager;
using DalbeNix.LevelManager.Levels.LevelSequences;
using DalbeNix.LevelManager.Levels.Prefabs;
using Telbetor.MayoSDK.Analytics;
using Menus;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

using Random = UnityEngine.Random;

namespace Game
{
    public partial class Level : MonoBehaviour
    {
        [SerializeField]
        private LevelConfig[] levelConfigs;
        [SerializeField] private int resetindex;

        private static LevelConfig[] configs;
        /// <summary>
        /// Static, so it is kept across scene loads; zero or below leaves currentConfig on the
        /// player's character index.
        /// </summary>
        private static int m_resetIndex;

        public static LevelConfig currentConfig
        {
            get
            {
                // Example: after ResetLevel(3), configs[3] is used whatever the character index;
                // ResetLevel(0) restores the character's own config.
                if (m_resetIndex > 0)
                    return  configs[m_resetIndex];
                else
                    return configs[Player.Instance.Character.CurrentIndex];
            }
        }

        public static LevelConfig GetConfig(int index)
        {
            return configs[index];
        }

        /// <summary>
        /// Sets the reset index that picks the config; it lasts until the next reset, scene loads
        /// included.
        /// </summary>
        public static void ResetLevel(int index)
        {
            m_resetIndex = index;
        }

        private void Awake()
        {
            configs = levelConfigs;            

            // Each level of the sequence gets its config, by index.
            for (int i = 0; i < levelConfigs.Length; i++)
            {
                if (LevelManager.Instance.LevelSequence.GetLevel(i) is PrefabLevelData data)
                    data.Config = levelConfigs[i];
            }
        }
    }
}

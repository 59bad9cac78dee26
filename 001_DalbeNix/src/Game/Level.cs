using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager.Levels.LevelSequences;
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

        /// <summary>
        /// Static copies let currentConfig and GetConfig work without a reference to this
        /// component; they stay null until Awake runs.
        /// </summary>
        private static LevelConfig[] configs;
        private static int m_resetIndex;

        public static LevelConfig currentConfig
        {
            get
            {
                // With no reset index, the character's CurrentIndex picks the config.
                if (m_resetIndex > 0)
                    return  configs[m_resetIndex + 1];
                else
                    return configs[Player.singleton.Character.CurrentIndex];
            }
        }

        /// <summary>
        /// No bounds check; an index outside levelConfigs throws.
        /// </summary>
        public static LevelConfig GetConfig(int index)
        {
            return configs[index];
        }

        private void Awake()
        {
            configs = levelConfigs;            
        }
    }
}

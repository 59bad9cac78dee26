using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager;

namespace Game
{
    /// <summary>
    /// The player. Its character's current index is the level it plays, which picks the level's
    /// config.
    /// </summary>
    public class Player : Singleton<Player>
    {
        public class PlayerCharacter
        {
            public int CurrentIndex => LevelManager.Instance.CurrentPlayerLevel.Level;
        }

        public PlayerCharacter Character { get; } = new PlayerCharacter();
    }
}

using DalbeNix.Core.DesignPatterns;
using DalbeNix.LevelManager;

namespace Game
{
    /// <summary>
    /// The player. Its character's current index is the level it plays, which picks the level's
    /// config: past the sequence's end, the first index of the level that the sequence gives.
    /// </summary>
    public class Player : Singleton<Player>
    {
        public class PlayerCharacter
        {
            public int CurrentIndex
            {
                get
                {
                    var sequence = LevelManager.Instance.LevelSequence;
                    int index = LevelManager.Instance.CurrentPlayerLevel.Level;
                    var level = sequence.GetLevel(index);
                    for (int i = 0; i < index; i++)
                    {
                        if (sequence.GetLevel(i) == level)
                            return i;
                    }
                    return index;
                }
            }
        }

        public PlayerCharacter Character { get; } = new PlayerCharacter();
    }
}

using System;

namespace DalbeNix.LevelManager.Levels
{
    /// <summary>
    /// A started level, as the game reports it: its end, its tracked counts and its custom actions.
    /// </summary>
    public interface ILevel
    {
        /// <summary>
        /// Ends the level as a victory or a defeat.
        /// </summary>
        void EndLevel(bool isVictory);

        /// <summary>
        /// Hands the count of the action to the handler.
        /// </summary>
        void TrackCount(LevelActions _action, Action<int> _onCount);

        /// <summary>
        /// Sends a custom action with its value.
        /// </summary>
        void SendCustomAction(string _action, string _value);
    }
}

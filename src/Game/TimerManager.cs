using DalbeNix.Core.DesignPatterns;

namespace Game
{
    /// <summary>
    /// Runs the game's timed routines, so that stopping all its coroutines cancels them together.
    /// </summary>
    public class TimerManager : Singleton<TimerManager>
    {
    }
}

using DalbeNix.Core.DesignPatterns;

namespace Game
{
    /// <summary>
    /// How the end of a level is paced.
    /// </summary>
    public class WinLooseManager : Singleton<WinLooseManager>
    {
        /// <summary>
        /// Seconds before the end-of-level transition, and before a started level times out.
        /// </summary>
        public float endDelay = 3f;
    }
}

using static DalbeNix.Core.DesignPatterns.EventBus;
using DalbeNix.LevelManager.Levels.Scenes;

namespace DalbeNix.LevelManager.Example
{
    /// <summary>
    /// This is an example of a Scene level.
    /// To use it, create a scene in the Assets > Scenes > Example folder.
    /// Then you can send an event of type "OnFinish" when the level is completed.
    /// </summary>
    public class SceneLevelExample : SceneLevel
    {
        /// <summary>
        /// Carries no data. It is distinct from PrefabLevelExample.OnFinish despite the shared
        /// name.
        /// </summary>
        public class OnFinish : EventBusAction
        {
        }
    }
}

using static DalbeNix.Core.DesignPatterns.EventBus;
using DalbeNix.LevelManager.Levels.Prefabs;

namespace DalbeNix.LevelManager.Example
{
    /// <summary>
    /// This is an example of a prefab level.
    /// To use it, create a new prefab with this script attached to it and drag it in the Example > PrefabLevel_X level resource.
    /// Then you can send an event of type "OnFinish" when the level is completed.
    /// </summary>
    public class PrefabLevelExample : PrefabLevel
    {
        /// <summary>
        /// An empty type, so sending it is the whole signal. It is a separate type from
        /// SceneLevelExample.OnFinish, so listeners must subscribe to this one.
        /// </summary>
        public class OnFinish : EventBusAction
        {
        }
    }
}

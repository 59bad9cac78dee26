using UnityEngine;
using Object = UnityEngine.Object;

namespace DalbeNix.LevelManager.Levels.Prefabs
{
    /// <summary>
    /// Represents a level instantiated from a prefab.
    /// </summary>
    public abstract class PrefabLevel : Level
    {
    }
}

using UnityEngine;
using Object = UnityEngine.Object;

namespace DalbeNix.LevelManager.Levels.Scenes
{
    /// <summary>
    /// Represents a level loaded from a scene.
    /// </summary>
    public abstract class SceneLevel : Level
    {
    }
}

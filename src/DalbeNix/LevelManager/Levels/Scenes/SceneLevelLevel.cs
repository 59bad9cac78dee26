namespace DalbeNix.LevelManager.Levels.Scenes
{
    /// <summary>
    /// The level that SceneLevelData adds to a loaded scene, holding the scene's root objects.
    /// </summary>
    public class SceneLevelLevel : SceneLevel
    {
    }
}

namespace DalbeNix.LevelManager.Levels
{
    /// <summary>
    /// The actions of a level whose counts are tracked.
    /// </summary>
    public enum LevelActions
    {
        MULTIPLICATION,
        DIVISION,
        ADDITION,
        SUBSTRACTION,
        OFFSCREEN
    }
}

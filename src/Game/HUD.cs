using DalbeNix.Core.DesignPatterns;

namespace Game
{
    /// <summary>
    /// The heads-up display shown while a level is played.
    /// </summary>
    public class HUD : Singleton<HUD>
    {
        public void HideHud()
        {
            gameObject.SetActive(false);
        }
    }
}

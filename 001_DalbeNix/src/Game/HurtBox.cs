using UnityEngine;

namespace Game
{
    public class HurtBox : MonoBehaviour
    {
        public Fighter fighter;
        public bool head;
        public bool shield;

        /// <summary>
        /// Forwards to the owning fighter; callers check head and shield themselves.
        /// </summary>
        public void Hurt(float _damage, float knockBack, bool knockDown = false)
        {
            fighter.Hurted(_damage, knockBack, knockDown);
        }
    }
}

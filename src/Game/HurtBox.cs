using UnityEngine;

namespace Game
{
    public class HurtBox : MonoBehaviour
    {
        public Fighter fighter;
        public bool head;
        public bool shield;

        /// <summary>
        /// Forwards to the owning fighter, as a blow to its head or to its body; callers check head
        /// and shield themselves.
        /// </summary>
        public void Hurt(float _damage, float knockBack, bool knockDown = false)
        {
            if (head)
                fighter.HurtHead(_damage, knockBack, knockDown);
            else
                fighter.HurtBody(_damage, knockBack, knockDown);
        }
    }
}

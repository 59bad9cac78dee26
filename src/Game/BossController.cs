using UnityEngine;

namespace Game
{
    /// <summary>
    /// A boss's state; its animator dances once the game is over.
    /// </summary>
    public class BossController : MonoBehaviour
    {
        public enum BossState
        {
            Fight,
            Dance
        }

        public BossState state;

        [SerializeField] private Animator animator;

        private void Update()
        {
            if (animator)
                animator.SetBool("Dance", state == BossState.Dance);
        }
    }
}

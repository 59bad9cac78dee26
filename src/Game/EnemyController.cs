using UnityEngine;

namespace Game
{
    /// <summary>
    /// An enemy's state; its animator dances once the game is over.
    /// </summary>
    public class EnemyController : MonoBehaviour
    {
        public enum EnemyState
        {
            Fight,
            Dance
        }

        public EnemyState state;

        [SerializeField] private Animator animator;

        private void Update()
        {
            if (animator)
                animator.SetBool("Dance", state == EnemyState.Dance);
        }
    }
}

// Stand-in for PuppetMaster (RootMotion.Dynamics): the physical puppet that follows an animated
// character. No ragdoll is simulated here: the weights are kept as they are set.
using UnityEngine;

namespace RootMotion.Dynamics
{
    public partial class PuppetMaster : MonoBehaviour
    {
        /// <summary>How strongly the muscles follow the animation, 0 (limp) to 1.</summary>
        public float muscleWeight = 1f;

        /// <summary>How strongly the puppet is pinned to the animation, 0 (falls freely) to 1.</summary>
        public float pinWeight = 1f;
    }
}

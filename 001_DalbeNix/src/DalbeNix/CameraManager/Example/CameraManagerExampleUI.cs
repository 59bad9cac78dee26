using Telbetor;
using UnityEngine;

namespace DalbeNix.CameraManager.Example
{
    public class CameraManagerExampleUI : MonoBehaviour
    {
        [SerializeField] protected ManagedCamera managedCamera;
        [SerializeField] protected Transition transitionOverride;
        [SerializeField] protected AnimationCurve AnimationCurve;
        [SerializeField] protected Shake shake;
        
        public void ButtonTransitionManagerCamera()
        {
            managedCamera.Transition();
        }
        
        public void ButtonTransitionByIndex()
        {
            managedCamera.Transition(transitionOverride, 0);
        }
        
        public void ButtonTransitionById()
        {
            managedCamera.Transition(transitionOverride, "ExampleId");
        }

        public void ButtonSkipTransition()
        {
            managedCamera.SkipTransition();
        }

        public void ButtonShake()
        {
            managedCamera.Shake(shake);
        }
        
    }
}

/*
 * Example UI handlers, meant for buttons, that drive the camera manager: transitions on a
 * referenced camera or on one looked up by index or ID, an immediate transition, and a camera
 * shake.
 */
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
            // Needs a managed camera registered at index 0, and passes transitionOverride to it.
            CameraManager.Instance.GetManagedCamera(0).Transition(transitionOverride);
        }
        
        public void ButtonTransitionById()
        {
            CameraManager.Instance.GetManagedCamera("ExampleId").Transition(transitionOverride);
        }

        public void ButtonSkipTransition()
        {
            managedCamera.Transition(0f);
        }

        public void ButtonShake()
        {
            CameraManager.Instance.ShakePlay(shake);
        }
        
    }
}

/*
 * Pairs ManagedCamera with a read-only CinemachineStateDrivenCamera reference; editor Reset first
 * fills the base camera reference, then looks up the state-driven camera component on the same
 * GameObject.
 */
using Cinemachine;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    public class ManagedStateDrivenCamera : ManagedCamera
    {
        [SerializeField] protected CinemachineStateDrivenCamera cinemachineStateDrivenCamera = null;

        public CinemachineStateDrivenCamera CinemachineStateDrivenCamera
        {
            get
            {
                return cinemachineStateDrivenCamera;
            }
        }

        protected override void Reset()
        {
            base.Reset();

            cinemachineStateDrivenCamera = GetComponent<CinemachineStateDrivenCamera>();
        }
    }
}

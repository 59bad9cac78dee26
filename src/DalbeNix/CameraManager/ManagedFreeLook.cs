/*
 * Adds a typed CinemachineFreeLook reference to ManagedCamera; editor Reset runs the base lookup
 * first, then fetches the FreeLook component from the same GameObject.
 */
using Cinemachine;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    public class ManagedFreeLook : ManagedCamera
    {
        [SerializeField] protected CinemachineFreeLook cinemachineFreeLook = null;

        public CinemachineFreeLook CinemachineFreeLook
        {
            get
            {
                return cinemachineFreeLook;
            }
        }

        protected override void Reset()
        {
            base.Reset();

            cinemachineFreeLook = GetComponent<CinemachineFreeLook>();
        }
    }
}

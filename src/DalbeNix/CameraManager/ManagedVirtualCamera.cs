/*
 * Extends ManagedCamera with a read-only CinemachineVirtualCamera reference; editor Reset fills
 * the base reference first, then fetches the CinemachineVirtualCamera on the same GameObject.
 */
using Cinemachine;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    public class ManagedVirtualCamera : ManagedCamera
    {
        [SerializeField] protected CinemachineVirtualCamera cinemachineVirtualCamera = null;

        public CinemachineVirtualCamera CinemachineVirtualCamera
        {
            get
            {
                return cinemachineVirtualCamera;
            }
        }

        protected override void Reset()
        {
            base.Reset();

            cinemachineVirtualCamera = GetComponent<CinemachineVirtualCamera>();
        }
    }
}

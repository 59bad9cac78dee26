/*
 * Managed camera variant that holds a Cinemachine blend list camera, whose instruction blend times
 * CameraManager rewrites; Reset also picks it up from the same GameObject.
 */
using UnityEngine;
using Cinemachine;

namespace DalbeNix.CameraManager
{
	public class ManagedBlendListCamera : ManagedCamera
	{
        [SerializeField]
        protected CinemachineBlendListCamera cinemachineBlendListCamera;
        public CinemachineBlendListCamera CinemachineBlendListCamera
        {
            get { return this.cinemachineBlendListCamera; }
        }

        protected override void Reset()
        {
            base.Reset();
            this.cinemachineBlendListCamera = GetComponent<CinemachineBlendListCamera>();
        }
    }
}

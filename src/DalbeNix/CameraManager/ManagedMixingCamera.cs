/*
 * Gives ManagedCamera a read-only CinemachineMixingCamera reference; editor Reset keeps the base
 * lookup, then fetches the mixing camera component from the same GameObject.
 */
using Cinemachine;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    public class ManagedMixingCamera : ManagedCamera
    {
        [SerializeField] protected CinemachineMixingCamera cinemachineMixingCamera = null;

        public CinemachineMixingCamera CinemachineMixingCamera
        {
            get
            {
                return cinemachineMixingCamera;
            }
        }

        protected override void Reset()
        {
            base.Reset();

            cinemachineMixingCamera = GetComponent<CinemachineMixingCamera>();
        }
    }
}

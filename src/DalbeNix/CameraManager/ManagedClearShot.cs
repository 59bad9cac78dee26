/*
 * Exposes a CinemachineClearShot reference on top of ManagedCamera; editor Reset fills the base
 * reference first, then this one from the same GameObject.
 */
using Cinemachine;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    public class ManagedClearShot : ManagedCamera
    {
        [SerializeField] protected CinemachineClearShot cinemachineClearShot = null;

        public CinemachineClearShot CinemachineClearShot
        {
            get
            {
                return cinemachineClearShot;
            }
        }

        protected override void Reset()
        {
            base.Reset();

            cinemachineClearShot = GetComponent<CinemachineClearShot>();
        }
    }
}

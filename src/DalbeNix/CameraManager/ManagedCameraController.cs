/*
 * Tracks the live camera and the target of the latest transition, so that only the newest
 * transition stays in the list. Transition kills every listed transition without callbacks and
 * switches off an abandoned target. It then plays the new transition from the live camera to the
 * requested one.
 */
using System;
using System.Collections.Generic;

namespace DalbeNix.CameraManager
{
    public static class ManagedCameraController
    {
        public static readonly List<Transition> transitions = new List<Transition>();

        private static ManagedCamera managedCamera = null;

        /// <summary>
        /// Set on each Transition call and never cleared here, not even when a transition ends.
        /// </summary>
        private static ManagedCamera target = null;

        public static void SetManagedCamera(ManagedCamera _managedCamera)
        {
            managedCamera = _managedCamera;
        }

        public static void Remove(ManagedCamera _managedCamera)
        {
            if (managedCamera == _managedCamera)
            {
                managedCamera = null;
            }
        }

        public static void Transition(ManagedCamera _managedCamera, Transition _transition, Action _callback = null)
        {
            for (int i = 0; i < transitions.Count; i++)
            {
                transitions[i].Kill();
            }

            // The target of an interrupted transition is switched off, so only the new one goes live.
            if (target != null && target != managedCamera && target != _managedCamera)
            {
                target.Deactivate();
            }

            target = _managedCamera;
            transitions.Clear();
            transitions.Add(_transition);

            // managedCamera is not changed here; it stays whatever SetManagedCamera last gave.
            _transition.Play(managedCamera, _managedCamera, _callback);
        }
    }
}

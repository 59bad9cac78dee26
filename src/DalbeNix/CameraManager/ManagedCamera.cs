/*
 * Wraps a Cinemachine camera so a central camera manager can switch between cameras. In Awake each
 * instance registers with CameraManager.Instance and then either activates itself or starts
 * disabled. The early execution order lets that happen before scripts with a later order run their
 * Awake. Activation hands the camera to ManagedCameraController. The Transition and
 * TransitionBySpeed overloads fill in a default transition, duration, style or maximum duration,
 * then delegate to ManagedCameraController or CameraManager. Subclasses add a typed reference to
 * one Cinemachine component and may override OnActivate and OnDeactivate.
 */
using Cinemachine;
using System;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    [RequireComponent(typeof(CinemachineVirtualCameraBase))]
    [DefaultExecutionOrder(-2500)]
    public class ManagedCamera : MonoBehaviour
    {
        /// <summary>
        /// Used by the parameterless Transition overload and exposed through DefaultTransition.
        /// </summary>
        [SerializeField] private Transition defaultTransition = null;
        protected bool activate = false;
        /// <summary>
        /// When true, Activate skips the clear-and-restart path and only enables the Cinemachine
        /// component and calls OnActivate.
        /// </summary>
        [SerializeField] protected bool stayActivate = false;
        [SerializeField] protected bool setCurrentAtAwake = false;
        /// <summary>
        /// Reset fills this in the editor; Deactivate checks it for null before disabling it.
        /// </summary>
        [SerializeField] protected CinemachineVirtualCameraBase cinemachineVirtualCameraBase = null;

        public Transition DefaultTransition
        {
            get
            {
                return defaultTransition;
            }
        }

        public CinemachineVirtualCameraBase CinemachineVirtualCameraBase
        {
            get
            {
                return cinemachineVirtualCameraBase;
            }
        }

        protected virtual void Awake()
        {
            CameraManager.Instance.AddManagedCamera(this);

            if (setCurrentAtAwake)
            {
                Activate(true);
            }
            else
            {
                Deactivate();
            }
        }

        private void OnDestroy()
        {
            ManagedCameraController.Remove(this);
        }

        /// <summary>
        /// On the normal path, pending controller transitions are cleared and the GameObject is
        /// switched off and on again, so its components run OnDisable and OnEnable again. The awake
        /// call, or a camera with stayActivate, instead enables the Cinemachine component directly
        /// and calls OnActivate. Either way the camera is marked active and passed to
        /// ManagedCameraController.SetManagedCamera.
        /// </summary>
        public void Activate(bool _awake = false)
        {
            if (!_awake && !stayActivate)
            {
                ManagedCameraController.transitions.Clear();

                gameObject.SetActive(false);
                gameObject.SetActive(true);
            }
            else
            {
                cinemachineVirtualCameraBase.enabled = true;
                OnActivate();
            }

            activate = true;

            ManagedCameraController.SetManagedCamera(this);
        }

        public void Deactivate()
        {
            if (cinemachineVirtualCameraBase != null)
            {
                cinemachineVirtualCameraBase.enabled = false;
            }
            
            OnDeactivate();

            activate = false;
        }

        protected virtual void OnActivate() { }

        protected virtual void OnDeactivate() { }

        public void Transition(Action _callback = null)
        {
            Transition(defaultTransition, _callback);
        }

        public void Transition(Transition _transition, Action _callback = null)
        {
            _transition.Kill();

            ManagedCameraController.Transition(this, _transition, _callback);
        }

        /// <summary>
        /// Only the Style of a transition built with the default duration is taken here; the given
        /// _duration is what the new transition uses.
        /// </summary>
        public void Transition(float _duration, Action _callback = null)
        {
            Transition(_duration, DalbeNix.CameraManager.Transition.Create(Defaults.transitionDuration).Style, _callback);
        }

        public void Transition(float _duration, CinemachineBlendDefinition.Style _style, Action _callback = null)
        {
            Transition(DalbeNix.CameraManager.Transition.Create(_duration, _style), _callback);
        }

        public void Transition(float _duration, AnimationCurve _curve, Action _callback = null)
        {
            Transition(DalbeNix.CameraManager.Transition.Create(_duration, _curve), _callback);
        }

        public void TransitionBySpeed(float _speed, Action _callback = null)
        {
            TransitionBySpeed(_speed, Defaults.transitionDurationMax, _callback);
        }

        public void TransitionBySpeed(float _speed, float _maxDuration, Action _callback = null)
        {
            TransitionBySpeed(_speed, _maxDuration, DalbeNix.CameraManager.Transition.Create(Defaults.transitionDuration).Style, _callback);
        }

        public void TransitionBySpeed(float _speed, CinemachineBlendDefinition.Style _style, Action _callback = null)
        {
            TransitionBySpeed(_speed, Defaults.transitionDurationMax, _style, _callback);
        }

        public void TransitionBySpeed(float _speed, float _maxDuration, CinemachineBlendDefinition.Style _style, Action _callback = null)
        {
            CameraManager.Instance.TransitionBySpeed(this, _speed, _maxDuration, _style, _callback);
        }

        public void TransitionBySpeed(float _speed, AnimationCurve _curve, Action _callback = null)
        {
            // Passes this camera to the overload below, which accepts any ManagedCamera and
            // forwards to CameraManager.
            TransitionBySpeed(this, _speed, Defaults.transitionDurationMax, _curve, _callback);
        }

        public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, float _maxDuration, AnimationCurve _curve, Action _callback = null)
        {
            CameraManager.Instance.TransitionBySpeed(_managedCamera, _speed, _maxDuration, _curve, _callback);
        }

        /// <summary>
        /// Unity calls Reset in the editor when the component is added or reset; it picks up the
        /// required Cinemachine component on the same GameObject, and subclasses call it first.
        /// </summary>
        protected virtual void Reset()
        {
            cinemachineVirtualCameraBase = GetComponent<CinemachineVirtualCameraBase>();
        }
    }
}

/*
 * Singleton component on the camera object that keeps a registry of managed cameras, switches
 * between them with timed transitions and layers procedural shakes onto the camera. Every
 * Transition overload ends in the one taking a Transition object. That overload records the target
 * and transition so that UpdateCurrentTransitionDuration can later rewrite blend times on the
 * Cinemachine objects. The speed overloads first turn a speed into a duration from distance.
 * Started shakes go into a static list that LateUpdate walks each frame, dropping finished ones
 * and writing their combined offset to the camera's local position and rotation.
 */
using Cinemachine;
using System;
using System.Collections.Generic;
using UnityEngine;
using DalbeNix.Core.DesignPatterns;



namespace DalbeNix.CameraManager
{
    [RequireComponent(typeof(Camera))]
    [RequireComponent(typeof(CinemachineBrain))]
	public class CameraManager : Singleton<CameraManager>
	{
        [SerializeField]
        protected Camera camera;
        public Camera Camera
        {
            get { return this.camera; }
        }

        [SerializeField]
        protected CinemachineBrain cinemachineBrain;
        public CinemachineBrain CinemachineBrain
        {
            get { return this.cinemachineBrain; }
        }

        [SerializeField]
        protected Transition defaultTransition;
        public Transition DefaultTransition
        {
            get { return this.defaultTransition; }
        }

        /// <summary>
        /// Set only by the main Transition overload; while it is null,
        /// UpdateCurrentTransitionDuration does nothing.
        /// </summary>
        protected Transition currentTransition;
        protected ManagedCamera currentManagedCamera;
        public ManagedCamera CurrentManagedCamera
        {
            get { return this.currentManagedCamera; }
        }
        protected List<ManagedCamera> managedCameras = new List<ManagedCamera>();
        public List<ManagedCamera> ManagedCamera
        {
            get { return this.managedCameras; }
        }

        /// <summary>
        /// Static, so the list of running shakes is shared by every CameraManager instance.
        /// </summary>
        private static List<Shake> shakes = new List<Shake>();

        /// <summary>
        /// Linear search that returns the first entry whose GameObject name matches, skipping
        /// destroyed entries through Unity's object truth test; returns null when nothing matches.
        /// </summary>
        public ManagedCamera GetManagedCamera(string _name)
		{
			if (this.managedCameras != null)
			{
				for (int i = 0; i < this.managedCameras.Count; i++)
				{
					if (this.managedCameras[i] && this.managedCameras[i].name == _name)
					{
						return this.managedCameras[i];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null for an index outside 0..Count-1, or for an entry whose object was
		/// destroyed, instead of throwing.
		/// </summary>
		public ManagedCamera GetManagedCamera(int _index)
		{
			if (this.managedCameras == null || _index < 0 || _index >= this.managedCameras.Count || !this.managedCameras[_index])
			{
				return null;
			}
			return this.managedCameras[_index];
		}

		/// <summary>
		/// Ignores null or destroyed cameras and duplicates, so each camera is listed at most once.
		/// </summary>
		public void AddManagedCamera(ManagedCamera _managedCamera)
		{
			if (_managedCamera && this.managedCameras != null && !this.managedCameras.Contains(_managedCamera))
			{
				this.managedCameras.Add(_managedCamera);
			}
		}

		public void RemoveManagedCamera(ManagedCamera _managedCamera)
		{
			if (_managedCamera && this.managedCameras != null && this.managedCameras.Contains(_managedCamera))
			{
				this.managedCameras.Remove(_managedCamera);
			}
		}

		/// <summary>
		/// Rewrites the blend time of the transition in progress. A virtual camera gets its on-live
		/// transition time set when the type is Both or ToTheSelectedCameraOnly. A blend list
		/// camera gets every instruction's blend time set when the type is Both or
		/// ToTheEntireSequenceOnly. For example, a three-instruction blend list with duration 2
		/// ends with all three blends at 2 seconds.
		/// </summary>
		public void UpdateCurrentTransitionDuration(float _duration, Transition.UpdateDurationTypes _updateDurationType = DalbeNix.CameraManager.Transition.UpdateDurationTypes.Both)
		{
			if (this.currentTransition != null)
			{
				if (this.currentManagedCamera is ManagedVirtualCamera managedVirtualCamera && (_updateDurationType == DalbeNix.CameraManager.Transition.UpdateDurationTypes.Both || _updateDurationType == DalbeNix.CameraManager.Transition.UpdateDurationTypes.ToTheSelectedCameraOnly) && managedVirtualCamera.CinemachineVirtualCamera != null)
				{
					managedVirtualCamera.CinemachineVirtualCamera.m_Transitions.m_OnCameraLive.m_Time = _duration;
				}
				if (this.currentManagedCamera is ManagedBlendListCamera managedBlendListCamera && managedBlendListCamera.CinemachineBlendListCamera != null && managedBlendListCamera.CinemachineBlendListCamera.m_Instructions != null && (_updateDurationType == DalbeNix.CameraManager.Transition.UpdateDurationTypes.Both || _updateDurationType == DalbeNix.CameraManager.Transition.UpdateDurationTypes.ToTheEntireSequenceOnly))
				{
					for (int i = 0; i < managedBlendListCamera.CinemachineBlendListCamera.m_Instructions.Length; i++)
					{
						managedBlendListCamera.CinemachineBlendListCamera.m_Instructions[i].m_Blend.m_Time = _duration;
					}
				}
			}
		}

		/// <summary>
		/// Records the transition and target before delegating, so a later duration update acts on
		/// this camera. A null camera leaves both unchanged, and the callback is handed to the
		/// camera's own Transition.
		/// </summary>
		public void Transition(ManagedCamera _managedCamera, Transition _transition, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.currentTransition = _transition;
				this.currentManagedCamera = _managedCamera;
				_managedCamera.Transition(_transition, _callback);
			}
		}

		public void Transition(ManagedCamera _managedCamera, float _duration, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, DalbeNix.CameraManager.Transition.Create(_duration, this.defaultTransition.Style), _callback);
			}
		}

		public void Transition(ManagedCamera _managedCamera, float _duration, CinemachineBlendDefinition.Style _style, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, DalbeNix.CameraManager.Transition.Create(_duration, _style), _callback);
			}
		}

		public void Transition(ManagedCamera _managedCamera, float _duration, AnimationCurve _curve, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, DalbeNix.CameraManager.Transition.Create(_duration, _curve), _callback);
			}
		}

		/// <summary>
		/// Passing -1 as the maximum tells DurationFromSpeed to apply no cap.
		/// </summary>
		public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, this.DurationFromSpeed(_managedCamera, _speed, -1f), _callback);
			}
		}

		public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, float _maxDuration, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, this.DurationFromSpeed(_managedCamera, _speed, _maxDuration), _callback);
			}
		}

		public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, CinemachineBlendDefinition.Style _style, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, this.DurationFromSpeed(_managedCamera, _speed, -1f), _style, _callback);
			}
		}

		public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, float _maxDuration, CinemachineBlendDefinition.Style _style, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, this.DurationFromSpeed(_managedCamera, _speed, _maxDuration), _style, _callback);
			}
		}

		public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, AnimationCurve _curve, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, this.DurationFromSpeed(_managedCamera, _speed, -1f), _curve, _callback);
			}
		}

		public void TransitionBySpeed(ManagedCamera _managedCamera, float _speed, float _maxDuration, AnimationCurve _curve, Action _callback = null)
		{
			if (_managedCamera != null)
			{
				this.Transition(_managedCamera, this.DurationFromSpeed(_managedCamera, _speed, _maxDuration), _curve, _callback);
			}
		}

		/// <summary>
		/// Divides the distance from this manager's position to the target by the speed, capped by
		/// a positive maximum. For example, 20 units at speed 5 gives 4 seconds, or 3 seconds with
		/// a maximum of 3. A speed of 0.1 or less uses a fixed distance of 100 instead of the
		/// measured one.
		/// </summary>
		protected float DurationFromSpeed(ManagedCamera _managedCamera, float _speed, float _maxDuration)
		{
			float distance = (_speed > 0.1f) ? (_managedCamera.transform.position - this.transform.position).magnitude : 100f;
			if (_maxDuration > 0f)
			{
				return Mathf.Min(_maxDuration, distance / _speed);
			}
			return distance / _speed;
		}

        /// <summary>
        /// Resets the camera's local pose, starts the shake and tracks the object returned by Play,
        /// which is also the object returned to the caller. Returns null when the brain reference
        /// is missing or the shake is null.
        /// </summary>
        public Shake ShakePlay(Shake _shake)
		{
			if (this.cinemachineBrain && _shake != null)
			{
				this.camera.transform.localPosition = Vector3.zero;
				this.camera.transform.localRotation = Quaternion.identity;
				if (CameraManager.shakes != null)
				{
					CameraManager.shakes.Add(_shake = _shake.Play());
				}
				return _shake;
			}
			return null;
		}

		/// <summary>
		/// Builds the shake from the given parameters, then follows the same steps as the overload
		/// taking a Shake.
		/// </summary>
		public Shake ShakePlay(Shake.SmoothTypes _smooth, Shake.NoiseTypes _noise, Vector3 _moveExtent, Vector3 _rotateExtent, float _speed)
		{
			if (this.cinemachineBrain)
			{
				this.camera.transform.localPosition = Vector3.zero;
				this.camera.transform.localRotation = Quaternion.identity;
				Shake shake = Shake.Create(_smooth, _noise, _moveExtent, _rotateExtent, _speed);
				if (CameraManager.shakes != null)
				{
					CameraManager.shakes.Add(shake = shake.Play());
				}
				return shake;
			}
			return null;
		}

		public Shake ShakePlay(Shake.SmoothTypes _smooth, Shake.NoiseTypes _noise, Vector3 _moveExtent, Vector3 _rotateExtent, float _speed, float _duration)
		{
			if (this.cinemachineBrain)
			{
				this.camera.transform.localPosition = Vector3.zero;
				this.camera.transform.localRotation = Quaternion.identity;
				Shake shake = Shake.Create(_smooth, _noise, _moveExtent, _rotateExtent, _speed, _duration);
				if (CameraManager.shakes != null)
				{
					CameraManager.shakes.Add(shake = shake.Play());
				}
				return shake;
			}
			return null;
		}

		/// <summary>
		/// After a non-immediate stop, entries stay in the list until LateUpdate sees them report
		/// done, so they can still move the camera after this reset.
		/// </summary>
		public void ShakeStopAll(bool _immediate = false)
		{
			this.camera.transform.localPosition = Vector3.zero;
			this.camera.transform.localRotation = Quaternion.identity;
			if (CameraManager.shakes != null)
			{
				for (int i = 0; i < CameraManager.shakes.Count; i++)
				{
					if (_immediate)
					{
						CameraManager.shakes[i].Stop(true);
					}
					else
					{
						CameraManager.shakes[i].Stop();
					}
				}
			}
		}

		protected void LateUpdate()
		{
			if (CameraManager.shakes.Count > 0)
			{
				Vector3 position = Vector3.zero;
				Quaternion rotation = Quaternion.identity;
				// Walks backward so RemoveAt does not shift entries that are still to be visited.
				for (int i = CameraManager.shakes.Count - 1; i >= 0; i--)
				{
					if (CameraManager.shakes[i].IsDone())
					{
						CameraManager.shakes.RemoveAt(i);
					}
					else
					{
						Matrix4x4 matrix = CameraManager.shakes[i].ComputeMatrix();
						// Positions are summed and rotations composed, so overlapping shakes add
						// up.
						position += matrix.GetPosition();
						rotation *= matrix.rotation;
					}
				}
				// In the frame where the last shakes finish, the pose written is zero and
				// identity, which clears the offset; after the list empties, nothing is written.
				this.camera.transform.localPosition = position;
				this.camera.transform.localRotation = rotation;
			}
		}
        
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor. It fills both
        /// references from the same GameObject, where RequireComponent guarantees they exist.
        /// </summary>
        protected void Reset()
        {
            this.camera = GetComponent<Camera>();
            this.cinemachineBrain = GetComponent<CinemachineBrain>();
        }
    }
}

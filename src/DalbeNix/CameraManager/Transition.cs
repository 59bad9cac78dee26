/*
 * A blend asset (duration, Cinemachine style, optional curve) that also drives one camera switch.
 * With zero duration, Play deactivates the outgoing camera, activates the incoming one and calls
 * back at once. Otherwise a coroutine on CameraManager deactivates the outgoing camera, enables
 * the incoming one, and advances progression with unscaled time. When progression reaches 1 it
 * activates the incoming camera and calls back. Kill stops that coroutine, optionally invoking the
 * callback.
 */
using Cinemachine;
using System;
using System.Collections;
using UnityEngine;

namespace DalbeNix.CameraManager
{
    [CreateAssetMenu]
    public class Transition : ScriptableObject
    {
        public enum UpdateDurationTypes
        {
            Both,
            Shorter,
            Longer,
            ToTheSelectedCameraOnly,
            ToTheEntireSequenceOnly
        }

        [SerializeField] protected float duration = Defaults.transitionDuration;
        [SerializeField] protected CinemachineBlendDefinition.Style style = Defaults.transitionStyle;
        [SerializeField] protected AnimationCurve curve = null;

        protected ManagedCamera managedCameraOut = null;
        protected ManagedCamera managedCameraIn = null;
        protected Action callback = null;
        protected Coroutine callbackEndCinemachineBlend = null;
        protected float progression = 0f;
        protected bool isKilled = false;

        public float Duration
        {
            get
            {
                return duration;
            }
        }

        public CinemachineBlendDefinition.Style Style
        {
            get
            {
                return style;
            }
        }

        public AnimationCurve Curve
        {
            get
            {
                return curve;
            }
        }

        /// <summary>
        /// This overload leaves the curve null; the other sets a curve with the default style.
        /// </summary>
        public static Transition Create(float _duration, CinemachineBlendDefinition.Style _style = CinemachineBlendDefinition.Style.EaseInOut)
        {
            Transition transition = CreateInstance<Transition>();
            transition.duration = _duration;
            transition.style = _style;

            return transition;
        }

        public static Transition Create(float _duration, AnimationCurve _curve)
        {
            Transition transition = CreateInstance<Transition>();
            transition.duration = _duration;
            transition.style = Defaults.transitionStyle;
            transition.curve = _curve;

            return transition;
        }

        /// <summary>
        /// StopCoroutine goes through CameraManager, which started the coroutine; with _callback
        /// true the stored callback fires at once.
        /// </summary>
        public void Kill(bool _callback = false)
        {
            isKilled = true;

            if (callbackEndCinemachineBlend != null)
            {
                CameraManager.Instance.StopCoroutine(callbackEndCinemachineBlend);
            }

            if (_callback)
            {
                callback?.Invoke();
            }
        }

        /// <summary>
        /// Shorter keeps the minimum and Longer the maximum: from 1, Shorter with 0.5 gives 0.5,
        /// while Longer keeps 1. ToTheSelectedCameraOnly and ToTheEntireSequenceOnly leave the
        /// duration unchanged.
        /// </summary>
        public void UpdateDuration(float _duration, UpdateDurationTypes _updateDurationType = UpdateDurationTypes.Both)
        {
            switch (_updateDurationType)
            {
                case UpdateDurationTypes.Both:
                    duration = _duration;
                    break;

                case UpdateDurationTypes.Shorter:
                    duration = Mathf.Min(duration, _duration);
                    break;

                case UpdateDurationTypes.Longer:
                    duration = Mathf.Max(duration, _duration);
                    break;
            }
        }

        public void Play(ManagedCamera _managedCameraOut, ManagedCamera _managedCameraIn, Action _callback = null)
        {
            managedCameraOut = _managedCameraOut;
            managedCameraIn = _managedCameraIn;
            callback = _callback;

            // A zero-length switch completes inside Play, and isKilled marks it finished.
            if (duration == 0f)
            {
                if (managedCameraOut != null)
                {
                    managedCameraOut.Deactivate();
                }

                if (managedCameraIn != null)
                {
                    managedCameraIn.CinemachineVirtualCameraBase.enabled = true;
                    managedCameraIn.Activate();
                }

                isKilled = true;

                callback?.Invoke();
            }
            else
            {
                // Replaying stops the previous coroutine first.
                if (callbackEndCinemachineBlend != null)
                {
                    Kill(false);
                }

                isKilled = false;
                progression = 0f;
                // A ScriptableObject cannot run coroutines, so the CameraManager instance runs it.
                callbackEndCinemachineBlend = CameraManager.Instance.StartCoroutine(CallbackEndCinemachineBlend(duration, callback));
            }
        }

        private IEnumerator CallbackEndCinemachineBlend(float _duration, Action _callback)
        {
            // The first yield delays the switch by one frame.
            yield return 0f;

            if (managedCameraOut != null)
            {
                managedCameraOut.Deactivate();
            }

            if (managedCameraIn != null)
            {
                managedCameraIn.CinemachineVirtualCameraBase.enabled = true;
            }

            while (progression < 1f)
            {
                if (isKilled)
                {
                    progression = -1f;
                    callback = null;
                }
                else
                {
                    if (_duration == 0f)
                    {
                        progression = 1f;
                    }
                    else
                    {
                        // Unscaled time lets the blend advance while the time scale is 0. With a
                        // duration of 0.5 and 1/60 s frames, it takes 30 frames.
                        progression += Time.unscaledDeltaTime / _duration;
                    }
                }

                yield return 0f;
            }

            // The incoming camera is activated only after the blend completes.
            if (managedCameraIn != null)
            {
                managedCameraIn.Activate();
            }

            // Invokes the callback passed in at start, not the field, so nulling the field above
            // does not affect it.
            _callback?.Invoke();

            progression = 0f;
        }
    }
}

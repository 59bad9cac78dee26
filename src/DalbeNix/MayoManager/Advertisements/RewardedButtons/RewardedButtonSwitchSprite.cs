/*
 * Drives a rewarded-video button's look from its RewardedButton overrides. When a video is
 * available, it enables the button, stops the spinner and shows one sprite. When none is, it
 * disables the button, spins the image and can fill a progress image. Rotation and fill are
 * DOTween tweens kept in fields, so each handler pauses, kills or reuses what the other left, and
 * all of them run independent of Time.timeScale.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DalbeNix.MayoManager.Advertisements.RewardedButtons
{
    public class RewardedButtonSwitchSprite : RewardedButton
    {
        [SerializeField]
        protected Button button;
        [SerializeField]
        protected Image image;
        [SerializeField]
        protected Sprite spriteVideoAvailable;
        [SerializeField]
        protected Sprite spriteVideoNotAvailable;

        [SerializeField]
        protected bool rotateVideoNotAvailable;
        protected Tweener rotateTweener;
        [SerializeField]
        protected float rotateSpeed;
        [SerializeField]
        protected int rotateStep;
        [SerializeField]
        protected RotationDirections rotationDirection;

        [SerializeField]
        protected Image imageProgression;
        [SerializeField]
        protected bool autoProgression;
        [SerializeField]
        protected float autoProgressionDuration;
        protected Tween progressionTween;
        protected bool showProgression;

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!rotateVideoNotAvailable)
                return;
            if (VideoAvailable())
            {
                if (rotateTweener != null && rotateTweener.IsPlaying())
                    rotateTweener.Kill();
            }
            else
            {
                // rotateStep splits a full turn into equal steps, for example 8 steps gives 45
                // degrees.
                float angleStep = 360f / rotateStep;
                switch (rotationDirection)
                {
                    case RotationDirections.Right:
                        // Each loop turns by minus one step around world z over rotateSpeed
                        // seconds, so rotateSpeed is a duration, not a speed.
                        rotateTweener = image.rectTransform.DORotate(new Vector3(0f, 0f, -angleStep), rotateSpeed, RotateMode.WorldAxisAdd).SetLoops(int.MaxValue, LoopType.Restart)
                            .SetEase(Ease.Linear).SetUpdate(true);
                        break;
                    case RotationDirections.Left:
                        // The Left tween runs from the current z down to 0, so a z near 0 is first
                        // set to one step to leave a range to animate.
                        if (image.rectTransform.rotation.eulerAngles.z < 2f)
                            image.rectTransform.rotation = Quaternion.Euler(0f, 0f, angleStep);
                        rotateTweener = DOTween.To(() => image.rectTransform.rotation.eulerAngles.z, (float _rotation) =>
                        {
                            // Values snap to the nearest step: with 45-degree steps, 30 rounds to
                            // 1 and the image shows 45, so Left turns in ticks rather than
                            // smoothly.
                            float newAngle = Mathf.RoundToInt(_rotation / angleStep) * angleStep;
                            image.rectTransform.rotation = Quaternion.Euler(0f, 0f, newAngle);
                        }, 0f, rotateSpeed).SetLoops(int.MaxValue, LoopType.Restart);
                        rotateTweener.SetEase(Ease.Linear).SetUpdate(true);
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (!rotateVideoNotAvailable)
                return;
            if (rotateTweener != null && rotateTweener.IsPlaying())
                rotateTweener.Kill();
        }

        /// <summary>
        /// Only sets the flag; the fill starts on the next OnRewardedVideoNotAvailable and is
        /// cleared by OnRewardedVideoAvailable.
        /// </summary>
        public void ShowProgression() { showProgression = true; }

        public void StartProgression(float _duration)
        {
            showProgression = true;
            imageProgression.fillAmount = 0f;
            progressionTween?.Kill();
            progressionTween = DOTween.To(() =>
            {
                return imageProgression.fillAmount;
            }, x => {
                imageProgression.fillAmount = x;
            }, 1f, _duration);
            progressionTween.SetUpdate(true);
        }

        protected override void OnRewardedVideoAvailable()
        {
            if (rotateVideoNotAvailable && rotateTweener != null) {
                if (rotateTweener.IsPlaying()) {
                    rotateTweener.Pause();
                }
                image.rectTransform.eulerAngles = Vector3.zero;
            }
            if (showProgression)
            {
                showProgression = false;
                imageProgression.fillAmount = 0f;
                progressionTween?.Kill();
            }
            button.enabled = true;
            if (spriteVideoAvailable != null)
            {
                if (image != null)
                {
                    // The sprite goes on the separate image when one is assigned, else on the
                    // button's own image.
                    image.sprite = spriteVideoAvailable;
                }
                else
                {
                    button.image.sprite = spriteVideoAvailable;
                }
            }
        }

        protected override void OnRewardedVideoNotAvailable()
        {
            if (rotateVideoNotAvailable)
            {
                // A paused tween is still active and resumes where it stopped; a killed one is
                // not, so OnEnable is rerun to build a new one, which also reruns base.OnEnable.
                if (rotateTweener != null && rotateTweener.IsActive()) {
                    rotateTweener.Play();
                }
                else {
                    OnEnable();
                }
            }
            if (showProgression)
            {
                // A flag set earlier by ShowProgression restarts the fill from 0 over
                // autoProgressionDuration; otherwise the fill starts only when autoProgression is
                // on and the duration is above zero.
                StartProgression(autoProgressionDuration);
            }
            else
            {
                if (autoProgression && autoProgressionDuration > 0f)
                {
                    showProgression = true;
                    StartProgression(autoProgressionDuration);
                }
            }
            // Disabling the Button component stops it from handling clicks while no video is
            // available.
            button.enabled = false;
            if (spriteVideoNotAvailable != null)
            {
                if (image != null)
                {
                    image.sprite = spriteVideoNotAvailable;
                }
                else
                {
                    button.image.sprite = spriteVideoNotAvailable;
                }
            }
        }

        public enum RotationDirections
        {
            Right,
            Left
        }
    }
}

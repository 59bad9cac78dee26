/*
 * Fades a menu's canvas group alpha between two configured values. Play starts a coroutine that
 * snaps alpha to the start value, tweens it with DOTween along the curve and then calls the
 * callback. SetToFrom and SetToTo jump straight to either end without animating.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	[CreateAssetMenu(fileName = nameof(Fade), menuName = nameof(DalbeNix) + "/" + nameof(Menu) + "/" + nameof(Transitions) + "/" + nameof(Fade))]
	public class Fade : Transition
	{
		[SerializeField] private float _duration;
		[SerializeField] private float _fromAlpha;
		[SerializeField] private float _toAlpha;
		[SerializeField] private AnimationCurve _curve;
		
		
		public override void Play(Menu menu, Action callback = null) 
            => StartCoroutine(Fading(menu.Animator.MenuCanvasGroup, _duration, _fromAlpha, _toAlpha, _curve, callback));
		
		public override void SetToFrom(Menu menu) 
			=> menu.Animator.MenuCanvasGroup.alpha = _fromAlpha;

		public override void SetToTo(Menu menu) 
			=> menu.Animator.MenuCanvasGroup.alpha = _toAlpha;

		public static IEnumerator Fading(CanvasGroup canvasGroup, float duration, float from, float to, AnimationCurve curve, Action onEnd = null)
		{
			// Setting alpha first makes the fade begin at from, even if an earlier tween left
			// alpha somewhere else.
			canvasGroup.alpha = from;
			
			yield return canvasGroup.DOFade(to, duration).SetEase(curve).WaitForCompletion();
			
			onEnd?.Invoke();
		}
	}
}

/*
 * Pops a menu in by scaling its container and fading its canvas group together, each part with its
 * own delay, duration and curve from a serializable properties object. Play starts a coroutine
 * that sets the start scale and alpha, runs both tweens in parallel and calls the callback after
 * both end. SetToFrom and SetToTo apply either end state directly.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace DalbeNix.Menus.Transitions
{
	[CreateAssetMenu(fileName = nameof(Pop), menuName = nameof(DalbeNix) + "/" + nameof(Menu) + "/" + nameof(Transitions) + "/" + nameof(Pop))]
	public class Pop : Transition
	{
		[SerializeField] private PopProperties _popProperties;
		
		public override void Play(Menu menu, Action callback = null) 
			=> StartCoroutine(Poping(menu.Animator, _popProperties, callback));

		public override void SetToFrom(Menu menu)
		{
			menu.Animator.MenuContainer.localScale = _popProperties.FromScale;
			menu.Animator.MenuCanvasGroup.alpha = _popProperties.FromAlpha;
		}

		public override void SetToTo(Menu menu)
		{
			menu.Animator.MenuContainer.localScale = _popProperties.ToScale;
			menu.Animator.MenuCanvasGroup.alpha = _popProperties.ToAlpha;
		}

		public static IEnumerator Poping(Body body, PopProperties properties, Action onEnd = null)
		{
			body.MenuContainer.localScale = properties.FromScale;
			body.MenuCanvasGroup.alpha = properties.FromAlpha;
			
			// Both tweens start here and overlap. Waiting on fade and then scale means the
			// callback waits for whichever finishes last.
			Tween fadeTween = body.MenuCanvasGroup.DOFade(properties.ToAlpha, properties.FadeDuration).SetDelay(properties.FadeDelay).SetEase(properties.FadeCurve);
			Tween scaleTween = body.MenuContainer.DOScale(properties.ToScale, properties.ScaleDuration).SetDelay(properties.ScaleDelay).SetEase(properties.ScaleCurve);
			yield return fadeTween.WaitForCompletion();
			yield return scaleTween.WaitForCompletion();
			
			onEnd?.Invoke();
		}

		[Serializable]
		public class PopProperties
		{
			[Header("Fade")]
			public float FromAlpha;
			public float ToAlpha;
			public float FadeDelay;
			public float FadeDuration;
			public AnimationCurve FadeCurve;

			[Header("Scale")] 
			public float ScaleDelay;
			public float ScaleDuration;
			public AnimationCurve ScaleCurve;
			public Vector3 FromScale;
			public Vector3 ToScale;
			
			/// <summary>
			/// Follows the same rule as the coroutine's finish. For example, a scale of 0.1 plus
			/// 0.4 gives 0.5, and a fade of 0 plus 0.25 gives 0.25, so the result is 0.5.
			/// </summary>
			public float TotalDuration => Mathf.Max(ScaleDuration + ScaleDelay, FadeDuration + FadeDelay);
		}
	}
}
